using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelreVio
{
    /// <summary>
    /// The data type of a port, written as a type expression: a core type with an optional range,
    /// "Integer&lt;0, INF&gt;", followed by modifiers from the inside out: "Array" (a list), "*"
    /// (optional) and "?" (conditional); "IntegerArray?" is a conditional list of integers. The core
    /// "T" is the type parameter of a generic filter.
    /// </summary>
    public sealed class PinDataType : IEquatable<PinDataType>
    {
        public enum TypeEquality { FullTypeEquality, BasicTypeEquality, CoreTypeEquality }

        public const string GenericCoreName = "T";

        private static readonly Regex Expression = new Regex(@"^(?<core>[A-Za-z_][A-Za-z0-9_]*?)(?<range><[^<>]*>)?(?<mods>(Array|\*|\?)*)$", RegexOptions.Compiled);
        public static readonly PinDataType BoolType = new PinDataType("Bool");
        public static readonly PinDataType IntegerType = new PinDataType("Integer");
        public static readonly PinDataType UnknownType = new PinDataType(string.Empty);
        public static readonly PinDataType Undefined = UnknownType;
        public static readonly PinDataType Uninstantiated = new PinDataType(GenericCoreName);


        private readonly string core;
        private readonly string range;
        private readonly DataTypePattern modifiers;
        private readonly bool parsed;

        public PinDataType(string typeExpression)
        {
            var text = (typeExpression ?? string.Empty).Replace(" ", string.Empty);
            var match = Expression.Match(text);
            parsed = match.Success;
            core = parsed ? match.Groups["core"].Value : text;
            range = parsed && match.Groups["range"].Success ? match.Groups["range"].Value : string.Empty;
            modifiers = DataTypePattern.Parse(parsed ? match.Groups["mods"].Value : string.Empty);
        }

        private PinDataType(string core, string range, DataTypePattern modifiers)
        {
            this.core = core;
            this.range = range;
            this.modifiers = modifiers;
            parsed = true;
        }

        public static PinDataType FromAmr(Amr.Type type) => new PinDataType(type?.Name);

        public bool IsGeneric => parsed && core == GenericCoreName;

        /// <summary>
        /// A type that the type environment knows, or a generic one.
        /// </summary>
        public bool IsValid => parsed && core.Length > 0 && (IsGeneric || Amr.Type.Env.HasType(core));

        public DataTypePattern CoreModifierPattern => modifiers;

        private DataTypePatternSegment? Outer => modifiers.Size > 0 ? modifiers.Segments[modifiers.Size - 1] : null;

        public bool IsOptional => Outer == DataTypePatternSegment.Optional;

        public bool IsConditional => Outer == DataTypePatternSegment.Conditional;

        public bool IsNillable => IsOptional || IsConditional;

        public Program.Nillability NillabilityModifier => IsOptional ? Program.Nillability.Optional : IsConditional ? Program.Nillability.Conditional : Program.Nillability.None;

        public bool IsArray => Outer == DataTypePatternSegment.Array;

        public int ArrayRank => modifiers.Segments.Count(s => s == DataTypePatternSegment.Array);

        public bool IsArrayWithNils => IsArray && GetArrayItemType().IsNillable;

        public bool ContainsConditionalData => modifiers.Segments.Contains(DataTypePatternSegment.Conditional);

        /// <summary>
        /// No modifiers: the core type (with its range).
        /// </summary>
        public bool IsPlaneCoreType => modifiers.Size == 0;

        /// <summary>
        /// Not nillable at the outside.
        /// </summary>
        public bool IsBasicType => !IsNillable;

        /// <summary>
        /// Whether a value of this type turns into an array by itself: arrays do, and so does a type that converts to an array.
        /// </summary>
        public bool IsAutoConvertableToArray(Program.DataTypeConversionsProvider conversions) =>
            IsArray || (conversions != null && conversions.Converters.Any(c => c.Inputs[0].Type == this && c.Outputs[0].Type.IsArray));

        public bool IsRanged => range.Length > 0;

        /// <summary>
        /// The type without its outer nillability ("Integer?" gives "Integer").
        /// </summary>
        public PinDataType GetBasicType() => IsNillable ? new PinDataType(core, range, modifiers.TrimEnd(1)) : this;

        public string GetBasicTypeName() => GetBasicType().GetTypeName();

        /// <summary>
        /// The item type of a list ("IntegerArray" gives "Integer").
        /// </summary>
        public PinDataType GetArrayItemType() => IsArray ? new PinDataType(core, range, modifiers.TrimEnd(1)) : UnknownType;

        public PinDataType GetCoreType() => new PinDataType(core, range, DataTypePattern.Empty);

        public string GetCoreTypeName() => core;

        public PinDataType GetNonRangedType() => IsRanged ? new PinDataType(core, string.Empty, modifiers) : this;

        public PinDataType MakeArrayType() => new PinDataType(core, range, modifiers.Append(DataTypePatternSegment.Array));

        public PinDataType MakeOptionalType() => IsNillable ? this : new PinDataType(core, range, modifiers.Append(DataTypePatternSegment.Optional));

        public PinDataType MakeConditionalType() => IsConditional ? this : new PinDataType(core, range, GetBasicType().modifiers.Append(DataTypePatternSegment.Conditional));

        /// <summary>
        /// The type name without the range, as the type environment names it.
        /// </summary>
        public string GetTypeName() => core + modifiers;

        public string GetFullTypeExpression() => core + range + modifiers;

        public Amr.Type ToAmrType() => Amr.Type.Env.GetType(GetTypeName());

        /// <summary>
        /// A generic type with its parameter replaced: "TArray" with "Integer?" gives "Integer?Array".
        /// </summary>
        public PinDataType Concretize(PinDataType typeParam) =>
            TryConcretize(typeParam) ?? throw new ArgumentException($"Unable to concretize type {this} with {typeParam}.");

        /// <summary>
        /// Like Concretize, but null where the parameter is missing or generic itself.
        /// </summary>
        public PinDataType TryConcretize(PinDataType typeParam)
        {
            if (!IsGeneric)
                return this;
            if (typeParam == null || typeParam.IsGeneric || !typeParam.parsed)
                return null;
            return new PinDataType(typeParam.core, typeParam.range, typeParam.modifiers.Append(modifiers));
        }

        private string[] RangeParts => range.Length > 2 ? range.Substring(1, range.Length - 2).Split(',') : new[] { "-INF", "INF" };

        private static bool IsInfinity(string text) => text.Trim().TrimStart('-', '+').Equals("INF", StringComparison.OrdinalIgnoreCase);

        public bool IsRangeStartInfinity() => IsInfinity(RangeParts[0]);

        public bool IsRangeEndInfinity() => IsInfinity(RangeParts.Last());

        private double Part(int index) => double.Parse(RangeParts[index == 0 ? 0 : RangeParts.Length - 1].Trim(), CultureInfo.InvariantCulture);

        public int GetRangeStartAsInteger() => (int)Part(0);
        public int GetRangeEndAsInteger() => (int)Part(1);
        public long GetRangeStartAsLong() => (long)Part(0);
        public long GetRangeEndAsLong() => (long)Part(1);
        public float GetRangeStartAsFloat() => (float)Part(0);
        public float GetRangeEndAsFloat() => (float)Part(1);
        public double GetRangeStartAsDouble() => Part(0);
        public double GetRangeEndAsDouble() => Part(1);

        public bool Equals(PinDataType other, TypeEquality equality)
        {
            if (ReferenceEquals(other, null))
                return false;
            switch (equality)
            {
                case TypeEquality.CoreTypeEquality: return core == other.core;
                case TypeEquality.BasicTypeEquality: return GetBasicType().GetTypeName() == other.GetBasicType().GetTypeName();
                default: return GetFullTypeExpression() == other.GetFullTypeExpression();
            }
        }

        /// <summary>
        /// Equal types have the same name; the range is left out (see TypeEquality.FullTypeEquality).
        /// </summary>
        public bool Equals(PinDataType other) => !ReferenceEquals(other, null) && GetTypeName() == other.GetTypeName();

        public override bool Equals(object obj) => Equals(obj as PinDataType);

        public override int GetHashCode() => GetTypeName().GetHashCode();

        public static bool operator ==(PinDataType a, PinDataType b) => ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && a.Equals(b));

        public static bool operator !=(PinDataType a, PinDataType b) => !(a == b);

        public override string ToString() => GetFullTypeExpression();
    }

    public enum DataTypePatternSegment { Array, Optional, Conditional }

    /// <summary>
    /// The modifiers of a type, from the inside out.
    /// </summary>
    public sealed class DataTypePattern
    {
        public static readonly DataTypePattern Empty = new DataTypePattern();

        private readonly DataTypePatternSegment[] segments;

        public DataTypePattern() : this(new DataTypePatternSegment[0]) { }

        private DataTypePattern(IEnumerable<DataTypePatternSegment> segments) { this.segments = segments.ToArray(); }

        public IList<DataTypePatternSegment> Segments => segments;

        public int Size => segments.Length;

        public DataTypePattern Append(DataTypePatternSegment segment) => new DataTypePattern(segments.Concat(new[] { segment }));

        public DataTypePattern Append(DataTypePattern pattern) => new DataTypePattern(segments.Concat(pattern.segments));

        public DataTypePattern TrimEnd(int count) => new DataTypePattern(segments.Take(Math.Max(0, Size - count)));

        /// <summary>
        /// This pattern without the leading <paramref name="prefix"/> (unchanged where it does not start with it).
        /// </summary>
        public DataTypePattern TrimStart(DataTypePattern prefix) =>
            segments.Take(prefix.Size).SequenceEqual(prefix.segments) ? new DataTypePattern(segments.Skip(prefix.Size)) : this;

        /// <summary>
        /// The longest common beginning of two patterns.
        /// </summary>
        public static DataTypePattern Root(DataTypePattern a, DataTypePattern b) => new DataTypePattern(a.segments.Zip(b.segments, (x, y) => new { x, y }).TakeWhile(p => p.x == p.y).Select(p => p.x));

        internal static DataTypePattern Parse(string text)
        {
            var list = new List<DataTypePatternSegment>();
            for (int i = 0; i < text.Length;)
            {
                if (text[i] == '*') { list.Add(DataTypePatternSegment.Optional); i++; }
                else if (text[i] == '?') { list.Add(DataTypePatternSegment.Conditional); i++; }
                else { list.Add(DataTypePatternSegment.Array); i += 5; }
            }
            return new DataTypePattern(list);
        }

        public override bool Equals(object obj) => obj is DataTypePattern other && segments.SequenceEqual(other.segments);

        public override int GetHashCode() => Size;

        public override string ToString() => string.Concat(segments.Select(s => s == DataTypePatternSegment.Array ? "Array" : s == DataTypePatternSegment.Optional ? "*" : "?"));
    }
}

namespace WelreVio
{
    /// <summary>Names of the data types of the type library.</summary>
    public static class PinDataTypesHelper
    {
        /// <summary>
        /// The type names the library defines apart from user types; with includeArrays, array names too.
        /// The library lists no names, so the set answers Contains by asking it, and enumerates the basic types.
        /// </summary>
        public static ICollection<string> GetNonInternalAmrTypeNames(bool includeArrays) => new LibraryTypeNames(includeArrays);

        sealed class LibraryTypeNames : ICollection<string>
        {
            static readonly string[] basic = { "Bool", "Integer", "Long", "Real", "Double", "String" };
            readonly bool includeArrays;
            public LibraryTypeNames(bool includeArrays) { this.includeArrays = includeArrays; }

            public bool Contains(string name)
            {
                if (string.IsNullOrEmpty(name) || (!includeArrays && name.EndsWith("Array")) || !Amr.Type.Env.HasType(name))
                    return false;
                return !Amr.Type.Env.UserTypes.Any(t => t.Name == name);
            }

            public int Count => basic.Length;
            public bool IsReadOnly => true;
            public IEnumerator<string> GetEnumerator() => ((IEnumerable<string>)basic).GetEnumerator();
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
            public void CopyTo(string[] array, int arrayIndex) => basic.CopyTo(array, arrayIndex);
            public void Add(string item) => throw new NotSupportedException();
            public bool Remove(string item) => throw new NotSupportedException();
            public void Clear() => throw new NotSupportedException();
        }
    }
}
