// Stand-in for the maker's typed data library AmrLibrary.dll (see README): the kinds of types.
// The callers spell the kinds in several ways; every spelling they use is one value here.
namespace Amr
{
    public enum TypeKind
    {
        NoType = 0, None = 0, Nil = 0, NIL = 0, Null = 0, Invalid = 0, TYPE_INVALID = 0, Undefined = 0, Unknown = 0,
        Bool = 1, Boolean = 1, BOOL = 1, BoolType = 1,
        Integer = 2, Int = 2, Int32 = 2, INT32 = 2, IntegerType = 2,
        Long = 3, Int64 = 3, INT64 = 3,
        Real = 4, Float = 4, Float32 = 4, FLOAT32 = 4, RealType = 4,
        Double = 5, Float64 = 5, FLOAT64 = 5,
        String = 6, STRING = 6, StringType = 6,
        Enum = 7, ENUM = 7, EnumType = 7,
        Struct = 8, STRUCT = 8, StructType = 8, TYPE_STRUCT = 8,
        List = 9, LIST = 9, Array = 9, TYPE_LIST = 9,
        Optional = 10, OPTIONAL = 10, OptionalType = 10, TYPE_OPTIONAL = 10,
        Conditional = 11, CONDITIONAL = 11, COND = 11, ConditionalType = 11, TYPE_CONDITIONAL = 11,
        Union = 12, UNION = 12,
        Blob = 13, BLOB = 13,
        Class = 14,
        Named = 15, REF = 15, TYPE_REFERENCE = 15,
        Alias = 16, TYPEDEF = 16, TYPE_NAME_DEF = 16, User = 16,
        Int8 = 17, INT8 = 17,
        UINT8 = 18,
        UInt = 19, UINT32 = 19,
        UINT64 = 20,
        PointType = 21, LineType = 22, FuncType = 23, ConstrainedSizeType = 24, Void = 25,
    }

    /// <summary>Settings a type carries (flags the callers set and read).</summary>
    public enum TypeSettings
    {
        TypeDef, Global, Public, Primitive, ComplexType, Structured, RawData, ReferencingType, CControlTypeFlag,
        AllowExpandedPorts, Hidden, TypeCanUseArrays, TypeCanUseNestedReferences, TypeCanUseStructMemberNames,
    }
}
