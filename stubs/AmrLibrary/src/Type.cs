// Stand-in for the maker's typed data library AmrLibrary.dll (see README): types.
// A type makes, reads and writes the data of its kind; named types live in Type.Env.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Amr
{
    public abstract partial class Type
    {
        public static TypeEnvironment Env { get; } = new TypeEnvironment();

        readonly HashSet<TypeSettings> settings = new HashSet<TypeSettings>();

        public abstract TypeKind Kind { get; }
        public abstract string Name { get; }
        public virtual Type GetRootType() => this;
        /// <summary>A name AddTypeDef gave, or the struct or enum it defined under that name.</summary>
        public bool IsUserType => (Kind == TypeKind.Alias || Kind == TypeKind.Struct || Kind == TypeKind.Enum) && GetSetting(TypeSettings.TypeDef);
        public bool IsNamed => Kind == TypeKind.Alias || Kind == TypeKind.Named;

        public bool GetSetting(TypeSettings setting) => settings.Contains(setting);

        public void SetSetting(TypeSettings setting, bool value)
        {
            if (value) settings.Add(setting); else settings.Remove(setting);
        }

        internal void CopySettings(Type from)
        {
            settings.UnionWith(from.settings);
        }

        /// <summary>A new value of this type: zero, empty, nil or the first item, field by field.</summary>
        public Data NewData() => GetRootType().Create(this);

        public Data ReadDataFromBinary(IBinaryReader reader) => GetRootType().Read(this, reader);

        /// <summary>Reads data of this type's layout that names the given type.</summary>
        public Data ReadDataFromBinary(IBinaryReader reader, Type declared) => GetRootType().Read(declared, reader);

        public void WriteDataToBinary(IBinaryWriter writer, Data data) => GetRootType().Write(writer, data);

        /// <summary>The root type makes the value; declared is the type the value names.</summary>
        internal abstract Data Create(Type declared);
        internal abstract Data Read(Type declared, IBinaryReader reader);
        internal abstract void Write(IBinaryWriter writer, Data data);

        /// <summary>The binary size of every value of the type, where it is fixed.</summary>
        internal virtual int? Size => GetRootType() == this ? null : GetRootType().Size;
        public bool HasConstBinarySize => Size.HasValue;
        public int GetDataSize() => Size ?? throw new InvalidOperationException($"{Name} has no fixed binary size.");

        public StructType asStructType() => (StructType)GetRootType();
        public ListType asListType() => (ListType)GetRootType();
        public OptionalType asOptionalType() => (OptionalType)GetRootType();
        public ConditionalType asConditionalType() => (ConditionalType)GetRootType();
        public EnumType asEnumType() => (EnumType)GetRootType();
        public UnionType asUnionType() => (UnionType)GetRootType();
        public TypeRef asTypeRef() => (TypeRef)this;
        public TypeDef asTypeDef() => (TypeDef)this;

        public override string ToString() => Name;

        /// <summary>Two types are one when their names and shapes agree.</summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is Type other) || other.Name != Name)
                return false;
            try
            {
                return TypeData.Write(GetRootType(), true).Equals(TypeData.Write(other.GetRootType(), true));
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        public override int GetHashCode() => Name.GetHashCode();

        /// <summary>The kind a type description names ("StructType", "ListType", ...).</summary>
        public static TypeKind ReadKind(string typeName) => TypeData.ReadKind(typeName);

        /// <summary>The type a description made by WriteTypeToData holds.</summary>
        public static Type ReadTypeFromData(Data data) => TypeData.Read(data);

        /// <summary>Describes a type as data (a union naming its kind), so it can be stored and read back.</summary>
        public static Union WriteTypeToData(Type type) => TypeData.Write(type, true);

        public static Type ReadTypeFromBinary(IBinaryReader reader) => ReadTypeFromData(TypeData.DescriptionType.ReadDataFromBinary(reader));

        public static void WriteTypeToBinary(IBinaryWriter writer, Type type) => TypeData.DescriptionType.WriteDataToBinary(writer, WriteTypeToData(type));

        /// <summary>True when the data holds a blob anywhere in it.</summary>
        public static bool CheckForBlobs(Data data) => data != null && data.Walk().Any(d => d is Blob);
    }

    /// <summary>Bool, Integer, Long, Real, Double, String and Blob.</summary>
    public class PrimitiveType : Type
    {
        readonly TypeKind kind;
        readonly string name;

        protected internal PrimitiveType(TypeKind kind, string name)
        {
            this.kind = kind;
            this.name = name;
        }

        public override TypeKind Kind => kind;
        public override string Name => name;
        /// <summary>A range bound as type names write it.</summary>
        protected static string Text(double bound) =>
            double.IsPositiveInfinity(bound) || bound >= int.MaxValue ? "INF" : double.IsNegativeInfinity(bound) || bound <= int.MinValue ? "-INF"
            : ((float)bound).ToString(System.Globalization.CultureInfo.InvariantCulture);

        internal override int? Size => kind == TypeKind.Bool ? 1 : kind == TypeKind.Integer || kind == TypeKind.Real ? 4 : kind == TypeKind.Long || kind == TypeKind.Double ? 8 : kind == TypeKind.Nil ? 0 : (int?)null;

        internal override Data Create(Type declared)
        {
            switch (kind)
            {
                case TypeKind.Bool: return new Bool(false) { DeclaredType = declared };
                case TypeKind.Integer: return new Int(0) { DeclaredType = declared };
                case TypeKind.Long: return new Long(0) { DeclaredType = declared };
                case TypeKind.Real: return new Float(0) { DeclaredType = declared };
                case TypeKind.Double: return new Double(0) { DeclaredType = declared };
                case TypeKind.String: return new String("") { DeclaredType = declared };
                case TypeKind.Blob: return new Blob(new byte[0]) { DeclaredType = declared };
                default: return new Null();
            }
        }

        internal override Data Read(Type declared, IBinaryReader r)
        {
            Data data;
            switch (kind)
            {
                case TypeKind.Bool: data = new Bool(BinaryIO.ReadBool(r)); break;
                case TypeKind.Integer: data = new Int(BinaryIO.ReadI32(r)); break;
                case TypeKind.Long: data = new Long(BinaryIO.ReadI64(r)); break;
                case TypeKind.Real: data = new Float(BinaryIO.ReadF32(r)); break;
                case TypeKind.Double: data = new Double(BinaryIO.ReadF64(r)); break;
                case TypeKind.String: data = new String(BinaryIO.ReadString(r)); break;
                case TypeKind.Blob: data = new Blob(BinaryIO.ReadBlob(r)); break;
                default: return new Null();
            }
            data.DeclaredType = declared;
            return data;
        }

        internal override void Write(IBinaryWriter w, Data data)
        {
            switch (kind)
            {
                case TypeKind.Bool: BinaryIO.WriteBool(w, data.asBool().Value); break;
                case TypeKind.Integer: BinaryIO.WriteI32(w, data.asInt().Value); break;
                case TypeKind.Long: BinaryIO.WriteI64(w, data.asLong().Value); break;
                case TypeKind.Real: BinaryIO.WriteF32(w, data.asFloat().Value); break;
                case TypeKind.Double: BinaryIO.WriteF64(w, data.asDouble().Value); break;
                case TypeKind.String: BinaryIO.WriteString(w, data.asString().Value); break;
                case TypeKind.Blob: BinaryIO.WriteBlob(w, data.asBlob().Data); break;
            }
        }
    }

    /// <summary>The String type, as a type object of its own.</summary>
    public class StringType : PrimitiveType
    {
        public StringType() : base(TypeKind.String, "String") { }
    }

    /// <summary>An Integer limited to a range; its new value is the nearest to zero in range.</summary>
    public class IntType : PrimitiveType
    {
        public IntType(int min, int max) : base(TypeKind.Integer, "Integer<" + Text(min) + ", " + Text(max) + ">")
        {
            Min = min;
            Max = max;
        }

        public int Min { get; }
        public int Max { get; }
        internal override Data Create(Type declared) => new Int(Math.Min(Math.Max(0, Min), Max)) { DeclaredType = declared };
    }

    /// <summary>A Real limited to a range, with the step an editor moves it by.</summary>
    public class FloatType : PrimitiveType
    {
        public FloatType(float min, float max, float step = 0)
            : base(TypeKind.Real, "Real<" + Text(min) + ", " + Text(max) + (step != 0 ? ", " + Text(step) : "") + ">")
        {
            Min = min;
            Max = max;
            Step = step;
        }

        public float Min { get; }
        public float Max { get; }
        public float Step { get; }
        internal override Data Create(Type declared) => new Float(Math.Min(Math.Max(0, Min), Max)) { DeclaredType = declared };
    }

    /// <summary>A name given to a type (a system type or a user type).</summary>
    public class TypeDef : Type
    {
        readonly string name;
        Type baseType;

        public TypeDef(string name, Type baseType)
        {
            this.name = name;
            this.baseType = baseType;
        }

        public override TypeKind Kind => TypeKind.Alias;
        public override string Name => name;
        public Type GetBaseType() => baseType;
        internal void SetBaseType(Type type) => baseType = type;
        public override Type GetRootType() => baseType.GetRootType();
        internal override Data Create(Type declared) => GetRootType().Create(declared);
        internal override Data Read(Type declared, IBinaryReader reader) => GetRootType().Read(declared, reader);
        internal override void Write(IBinaryWriter writer, Data data) => GetRootType().Write(writer, data);
    }

    /// <summary>A reference to a named type, looked up in Type.Env when used.</summary>
    public class TypeRef : Type
    {
        internal string RefName;

        public TypeRef(string name)
        {
            RefName = name;
        }

        public override TypeKind Kind => TypeKind.Named;
        public override string Name => RefName;
        public Type DirectType() => Env.GetType(RefName);
        public override Type GetRootType() => DirectType().GetRootType();
        internal override Data Create(Type declared) => GetRootType().Create(declared);
        internal override Data Read(Type declared, IBinaryReader reader) => GetRootType().Read(declared, reader);
        internal override void Write(IBinaryWriter writer, Data data) => GetRootType().Write(writer, data);
    }

    /// <summary>A type that holds one item type (list, optional, conditional).</summary>
    public abstract class WrapperType : Type
    {
        protected WrapperType(Type itemType)
        {
            ItemType = itemType;
        }

        public Type ItemType { get; }
        public Type ItemsType => ItemType;
    }

    public class ListType : WrapperType
    {
        public ListType(Type itemType) : base(itemType) { }
        public ListType(string itemTypeName) : base(new TypeRef(itemTypeName)) { }

        public override TypeKind Kind => TypeKind.List;
        public override string Name => ItemType.Name + "Array";
        internal override Data Create(Type declared) => new List(declared);

        internal override Data Read(Type declared, IBinaryReader r)
        {
            var list = new List(declared);
            int count = BinaryIO.ReadI32(r);
            for (int i = 0; i < count; i++)
                list.Add(ItemType.ReadDataFromBinary(r));
            return list;
        }

        internal override void Write(IBinaryWriter w, Data data)
        {
            var list = data.asList();
            BinaryIO.WriteI32(w, list.Count);
            foreach (var item in list)
                ItemType.WriteDataToBinary(w, item);
        }
    }

    /// <summary>Optional ("T*") and conditional ("T?") types: a value or nil.</summary>
    public abstract class NillableType : WrapperType
    {
        protected NillableType(Type itemType) : base(itemType) { }

        internal abstract Nillable Make(Type declared, Data value);
        internal override Data Create(Type declared) => Make(declared, null);

        internal override Data Read(Type declared, IBinaryReader r) =>
            Make(declared, BinaryIO.ReadBool(r) ? ItemType.ReadDataFromBinary(r) : null);

        internal override void Write(IBinaryWriter w, Data data)
        {
            Data value = data is Nillable n ? n.Value : data;
            BinaryIO.WriteBool(w, !value.IsNil);
            if (!value.IsNil)
                ItemType.WriteDataToBinary(w, value);
        }
    }

    public class OptionalType : NillableType
    {
        public OptionalType(Type itemType) : base(itemType) { }
        public OptionalType(string itemTypeName) : base(new TypeRef(itemTypeName)) { }

        public override TypeKind Kind => TypeKind.Optional;
        public override string Name => ItemType.Name + "*";
        internal override Nillable Make(Type declared, Data value) => new Optional(declared, value);
    }

    public class ConditionalType : NillableType
    {
        public ConditionalType(Type itemType) : base(itemType) { }
        public ConditionalType(string itemTypeName) : base(new TypeRef(itemTypeName)) { }

        public override TypeKind Kind => TypeKind.Conditional;
        public override string Name => ItemType.Name + "?";
        internal override Nillable Make(Type declared, Data value) => new Conditional(declared, value);
    }

    /// <summary>A field of a struct type, or an alternative of a union type.</summary>
    public class FieldType
    {
        public FieldType(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; }
        public Type Type { get; }
        public string Tip { get; set; } = "";

        /// <summary>The default as an r-value; a nil literal where none is given.</summary>
        public Struct Default { get; set; }
    }

    /// <summary>Named fields of given types, in order.</summary>
    public class StructType : Type
    {
        public StructType() { }

        public StructType(IEnumerable<FieldType> fields)
        {
            Fields.AddRange(fields);
        }

        public List<FieldType> Fields { get; } = new List<FieldType>();
        public override TypeKind Kind => TypeKind.Struct;
        public override string Name => "Struct";
        public int FieldCount => Fields.Count;
        public void AddField(string name, Type type) => Fields.Add(new FieldType(name, type));
        public string GetFieldName(int index) => Fields[index].Name;
        public Type GetFieldType(int index) => Fields[index].Type;
        public string GetFieldTip(int index) => Fields[index].Tip;
        public Struct GetFieldDefault(int index) => Fields[index].Default ?? WriteDataToRValue(Fields[index].Type.NewData());
        public int IndexOf(string name) => Fields.FindIndex(f => f.Name == name);

        internal override Data Create(Type declared) => new Struct(declared, Fields.Select(f => f.Type.NewData()));
        internal override Data Read(Type declared, IBinaryReader r) => new Struct(declared, Fields.Select(f => f.Type.ReadDataFromBinary(r)).ToList());

        internal override void Write(IBinaryWriter w, Data data)
        {
            var str = data.asStruct();
            for (int i = 0; i < Fields.Count; i++)
                Fields[i].Type.WriteDataToBinary(w, str[i]);
        }

        internal override int? Size => Fields.All(f => f.Type.GetRootType().Size.HasValue) ? Fields.Sum(f => f.Type.GetRootType().Size) : null;
    }

    /// <summary>One of several named alternatives, each of its own type.</summary>
    public class UnionType : Type
    {
        public UnionType() { }

        public UnionType(IEnumerable<FieldType> alternatives)
        {
            Alternatives.AddRange(alternatives);
        }

        internal List<FieldType> Alternatives { get; } = new List<FieldType>();
        public override TypeKind Kind => TypeKind.Union;
        public override string Name => "Union";
        public int TypeCount => Alternatives.Count;
        public void AddAlternative(string name, Type type) => Alternatives.Add(new FieldType(name, type));
        public string GetTypeName(int index) => Alternatives[index].Name;
        public Type GetType(int index) => Alternatives[index].Type;
        public int IndexOf(string name) => Alternatives.FindIndex(f => f.Name == name);

        internal override Data Create(Type declared) => new Union(declared, 0, Alternatives[0].Type.NewData());

        internal override Data Read(Type declared, IBinaryReader r)
        {
            int index = BinaryIO.ReadI32(r);
            return new Union(declared, index, Alternatives[index].Type.ReadDataFromBinary(r));
        }

        internal override void Write(IBinaryWriter w, Data data)
        {
            var union = data.asUnion();
            BinaryIO.WriteI32(w, union.Index);
            Alternatives[union.Index].Type.WriteDataToBinary(w, union.Value);
        }
    }

    /// <summary>A choice of named items, each with a number; a value is stored as the item's index.</summary>
    public class EnumType : Type
    {
        internal readonly List<KeyValuePair<string, int>> Items = new List<KeyValuePair<string, int>>();

        public EnumType() { }

        public override TypeKind Kind => TypeKind.Enum;
        public override string Name => "Enum";
        public int ItemCount => Items.Count;
        public void AddItem(string ident) => AddItem(ident, Items.Count == 0 ? 0 : Items[Items.Count - 1].Value + 1);
        public void AddItem(string ident, int value) => Items.Add(new KeyValuePair<string, int>(ident, value));
        public string GetItemIdent(int index) => Items[index].Key;
        public int GetItemValue(int index) => Items[index].Value;
        public int IndexOf(string ident) => Items.FindIndex(i => i.Key == ident);
        public bool HasIdent(string ident) => IndexOf(ident) >= 0;
        internal override Data Create(Type declared) => new Enum(declared, 0);

        /// <summary>A value of the given enum type with the item at index selected.</summary>
        public Data NewData(Type type, int selected) => new Enum(type, selected);

        internal override Data Read(Type declared, IBinaryReader r) => new Enum(declared, BinaryIO.ReadI32(r));
        internal override void Write(IBinaryWriter w, Data data) => BinaryIO.WriteI32(w, data.asEnum().Selected);
        internal override int? Size => 4;
    }
}
