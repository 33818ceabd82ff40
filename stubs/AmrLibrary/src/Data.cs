// Stand-in for the maker's typed data library AmrLibrary.dll (see README): data values.
// Every value knows its type; nil (Null, or an empty Optional/Conditional) is kept apart from a value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Amr
{
    public abstract class Data
    {
        /// <summary>The type the value was made as (a named type where one was asked for).</summary>
        internal Type DeclaredType;

        public Type Type => DeclaredType ?? DefaultType;
        protected abstract Type DefaultType { get; }
        public TypeKind TypeKind => Type.GetRootType().Kind;
        public virtual string TypeName => Type.Name;
        public virtual bool IsNil => false;
        public Type GetRootType() => Type.GetRootType();

        /// <summary>True when the type is marked as hidden from display.</summary>
        public bool Hidden => Type.GetSetting(TypeSettings.Hidden);

        public Struct asStruct() => (Struct)this;
        public List asList() => (List)this;
        public String asString() => (String)this;
        public Int asInt() => (Int)this;
        public Long asLong() => (Long)this;
        public Float asFloat() => (Float)this;
        public Float asReal() => (Float)this;
        public Double asDouble() => (Double)this;
        public Bool asBool() => (Bool)this;
        public Enum asEnum() => (Enum)this;
        public Blob asBlob() => (Blob)this;
        public Union asUnion() => (Union)this;
        public Optional asOptional() => (Optional)this;
        public Conditional asConditional() => (Conditional)this;

        /// <summary>This value and every value inside it.</summary>
        internal virtual IEnumerable<Data> Walk()
        {
            yield return this;
        }

        /// <summary>A deep copy: nothing is shared with the original.</summary>
        public Data CloneDepth()
        {
            var copy = (Data)MemberwiseClone();
            copy.CopyInner();
            return copy;
        }

        public Data Clone() => CloneDepth();

        /// <summary>Replaces the parts that MemberwiseClone shares with copies of their own.</summary>
        protected virtual void CopyInner() { }

        /// <summary>Takes over the value (a deep copy of it) and the type of the source.</summary>
        public virtual void AssignFrom(Data source)
        {
            if (source is Nillable n && !(this is Nillable))
                source = n.Value;
            if (source.GetType() != GetType())
                throw new InvalidCastException($"Cannot assign {source.TypeName} to {TypeName}.");
            var copy = source.CloneDepth();
            DeclaredType = copy.DeclaredType;
            AssignInner(copy);
        }

        protected abstract void AssignInner(Data copy);

        public override bool Equals(object obj) =>
            obj is Data other && other.GetType() == GetType() && other.IsNil == IsNil && SameValue(other);

        protected abstract bool SameValue(Data other);
        public override int GetHashCode() => ToString().GetHashCode();
    }

    /// <summary>No value at all.</summary>
    public class Null : Data
    {
        internal static Type NilType => Type.Env.GetType("Null");
        protected override Type DefaultType => NilType;
        public override bool IsNil => true;
        public override string TypeName => "Null";
        protected override void AssignInner(Data copy) { }
        protected override bool SameValue(Data other) => true;
        public override string ToString() => "Nil";
    }

    /// <summary>A single value of a primitive type.</summary>
    public abstract class Primitive<T> : Data
    {
        protected Primitive(T value)
        {
            Value = value;
        }

        public T Value { get; set; }
        protected abstract string PrimitiveName { get; }
        protected override Type DefaultType => Type.Env.GetType(PrimitiveName);
        protected override void AssignInner(Data copy) => Value = ((Primitive<T>)copy).Value;
        protected override bool SameValue(Data other) => EqualityComparer<T>.Default.Equals(Value, ((Primitive<T>)other).Value);
        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public class Bool : Primitive<bool>
    {
        public Bool(bool value) : base(value) { }
        protected override string PrimitiveName => "Bool";
    }

    public class Int : Primitive<int>
    {
        public Int(int value) : base(value) { }
        protected override string PrimitiveName => "Integer";
    }

    public class Long : Primitive<long>
    {
        public Long(long value) : base(value) { }
        protected override string PrimitiveName => "Long";
    }

    public class Float : Primitive<float>
    {
        public Float(float value) : base(value) { }
        protected override string PrimitiveName => "Real";
    }

    public class Double : Primitive<double>
    {
        public Double(double value) : base(value) { }
        protected override string PrimitiveName => "Double";
    }

    public class String : Primitive<string>
    {
        public String(string value) : base(value ?? "") { }
        protected override string PrimitiveName => "String";
        public override string ToString() => Value;
    }

    /// <summary>Raw bytes.</summary>
    public class Blob : Data
    {
        public Blob(byte[] data)
        {
            Data = data ?? new byte[0];
        }

        /// <summary>The bytes; they are always held here, so Pointer is zero.</summary>
        public byte[] Data { get; set; }
        public IntPtr Pointer => IntPtr.Zero;
        public long Size => Data.Length;
        protected override Type DefaultType => Type.Env.GetType("Blob");
        protected override void CopyInner() => Data = (byte[])Data.Clone();
        protected override void AssignInner(Data copy) => Data = ((Blob)copy).Data;
        protected override bool SameValue(Data other) => Data.SequenceEqual(((Blob)other).Data);
        public override string ToString() => $"Blob[{Size}]";
    }

    /// <summary>One item of an enum type, kept as its index.</summary>
    public class Enum : Data
    {
        public Enum(Type type, int selected)
        {
            DeclaredType = type;
            Selected = selected;
        }

        public Enum(Type type, string ident) : this(type, type.asEnumType().IndexOf(ident))
        {
            if (Selected < 0)
                throw new ArgumentException($"'{ident}' is no item of {type.Name}.");
        }

        /// <summary>The index of the chosen item.</summary>
        public int Selected { get; set; }
        public string SelectedIdent
        {
            get => Type.asEnumType().GetItemIdent(Selected);
            set => Selected = Type.asEnumType().IndexOf(value) >= 0 ? Type.asEnumType().IndexOf(value) : throw new ArgumentException($"'{value}' is no item of {Type.Name}.");
        }

        public int SelectedValue => Type.asEnumType().GetItemValue(Selected);
        protected override Type DefaultType => DeclaredType;
        protected override void AssignInner(Data copy) => Selected = ((Enum)copy).Selected;
        protected override bool SameValue(Data other) => Selected == ((Enum)other).Selected;
        public override string ToString() => SelectedIdent;
    }

    /// <summary>An optional or conditional value: a value of its item type, or nil.</summary>
    public abstract class Nillable : Data
    {
        Data value;

        protected Nillable(Type type, Data value)
        {
            DeclaredType = type;
            this.value = value ?? new Null();
        }

        /// <summary>The held value, or Null when nil.</summary>
        public Data Value
        {
            get => value;
            set => this.value = value ?? new Null();
        }

        public override bool IsNil => value.IsNil;

        /// <summary>A nillable value takes a plain value (or nil) as well as another nillable one.</summary>
        public override void AssignFrom(Data source)
        {
            if (source is Nillable)
                base.AssignFrom(source);
            else
                value = source.CloneDepth();
        }
        public bool HasValue => !IsNil;
        public void SetNil() => value = new Null();
        protected override Type DefaultType => DeclaredType;
        internal override IEnumerable<Data> Walk() => base.Walk().Concat(value.Walk());
        protected override void CopyInner() => value = value.CloneDepth();
        protected override void AssignInner(Data copy) => value = ((Nillable)copy).value;
        protected override bool SameValue(Data other) => value.Equals(((Nillable)other).value);
        public override string ToString() => value.ToString();
    }

    public class Optional : Nillable
    {
        internal Optional(Type type, Data value) : base(type, value) { }

        /// <summary>A nil optional value of the named item type.</summary>
        public Optional(string itemTypeName) : base(new OptionalType(itemTypeName), null) { }
    }

    public class Conditional : Nillable
    {
        internal Conditional(Type type, Data value) : base(type, value) { }

        /// <summary>A nil conditional value of the named item type.</summary>
        public Conditional(string itemTypeName) : base(new ConditionalType(itemTypeName), null) { }
    }

    /// <summary>One alternative of a union type and its value.</summary>
    public class Union : Data
    {
        public Union(Type type, int index, Data value)
        {
            DeclaredType = type;
            Index = index;
            Value = value;
        }

        public int Index { get; private set; }
        public Data Value { get; private set; }

        /// <summary>The name of the chosen alternative.</summary>
        public override string TypeName => Type.asUnionType().GetTypeName(Index);

        /// <summary>Chooses an alternative by name and gives it a value.</summary>
        public void Set(string alternative, Data value)
        {
            int index = Type.asUnionType().IndexOf(alternative);
            if (index < 0)
                throw new ArgumentException($"'{alternative}' is no alternative of {Type.Name}.");
            Index = index;
            Value = value ?? Type.asUnionType().GetType(index).NewData();
        }

        /// <summary>Chooses an alternative by name with its new (default) value, and returns it.</summary>
        public Data Set(string alternative)
        {
            Set(alternative, null);
            return Value;
        }

        protected override Type DefaultType => DeclaredType;
        internal override IEnumerable<Data> Walk() => base.Walk().Concat(Value.Walk());
        protected override void CopyInner() => Value = Value.CloneDepth();

        protected override void AssignInner(Data copy)
        {
            Index = ((Union)copy).Index;
            Value = ((Union)copy).Value;
        }

        protected override bool SameValue(Data other) => Index == ((Union)other).Index && Value.Equals(((Union)other).Value);
        public override string ToString() => TypeName + ": " + Value;
    }

    /// <summary>The values of a struct type's fields, in order.</summary>
    public class Struct : Data, IEnumerable<Data>
    {
        Data[] fields;

        public Struct(Type type) : this(type, type.asStructType().Fields.Select(f => f.Type.NewData())) { }

        internal Struct(Type type, IEnumerable<Data> fields)
        {
            DeclaredType = type;
            this.fields = fields.ToArray();
        }

        StructType StructType => Type.asStructType();
        public int Count => fields.Length;
        public int FieldCount => fields.Length;

        public Data this[int index]
        {
            get => fields[index];
            set => fields[index] = value;
        }

        public Data this[string name]
        {
            get => fields[FieldIndex(name)];
            set => fields[FieldIndex(name)] = value;
        }

        public void SetField(string name, Data value) => this[name] = value;

        int FieldIndex(string name)
        {
            int index = StructType.IndexOf(name);
            if (index < 0)
                throw new KeyNotFoundException($"{TypeName} has no field '{name}'.");
            return index;
        }

        public bool HasField(string name) => StructType.IndexOf(name) >= 0;
        public string GetFieldName(int index) => StructType.GetFieldName(index);
        protected override Type DefaultType => DeclaredType;
        internal override IEnumerable<Data> Walk() => base.Walk().Concat(fields.SelectMany(f => f.Walk()));
        protected override void CopyInner() => fields = fields.Select(f => f.CloneDepth()).ToArray();
        protected override void AssignInner(Data copy) => fields = ((Struct)copy).fields;
        protected override bool SameValue(Data other) => fields.SequenceEqual(((Struct)other).fields);
        public IEnumerator<Data> GetEnumerator() => ((IEnumerable<Data>)fields).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => TypeName + "(" + string.Join(", ", fields.Select(f => f.ToString())) + ")";
    }

    /// <summary>Items of one type; grows and shrinks.</summary>
    public class List : Data, IEnumerable<Data>
    {
        List<Data> items = new List<Data>();

        /// <summary>An empty list of the given list type, or of lists of the given item type.</summary>
        public List(Type type)
        {
            DeclaredType = type.GetRootType() is ListType ? type : new ListType(type);
        }

        /// <summary>An empty list of the named item type.</summary>
        public List(string itemTypeName) : this(new ListType(itemTypeName)) { }

        protected override Type DefaultType => DeclaredType;
        public Type ItemType => Type.asListType().ItemType;
        public int Count => items.Count;

        public Data this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void Add(Data item) => items.Add(item);
        public void Insert(int index, Data item) => items.Insert(index, item);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public void Remove(int index) => items.RemoveAt(index);
        public void Clear() => items.Clear();

        /// <summary>Adds a new (default) item of the item type and returns it.</summary>
        public Data AddNew()
        {
            var item = ItemType.NewData();
            items.Add(item);
            return item;
        }

        internal override IEnumerable<Data> Walk() => base.Walk().Concat(items.SelectMany(f => f.Walk()));
        protected override void CopyInner() => items = items.Select(f => f.CloneDepth()).ToList();
        protected override void AssignInner(Data copy) => items = ((List)copy).items;
        protected override bool SameValue(Data other) => items.SequenceEqual(((List)other).items);
        public IEnumerator<Data> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => "[" + string.Join(", ", items.Select(f => f.ToString())) + "]";
    }
}
