/*
 * Turns Amr data values into C++ source text for constants and decides how each constant can be
 * initialized. EmitLiteralConst is the central switch: it maps each scalar kind to a literal,
 * recurses into struct fields, and unwraps Conditional and Optional values.
 * EmitNillableLiteralConst and EmitStrictTypeLiteralConst wrap the result further where a String
 * or an explicit type is needed. The type and data predicates inspect values ahead of emission,
 * and EmitConstVariableInit uses them to choose between a literal assignment, element-by-element
 * list setup, or leaving a default-constructed value alone. LiteralConstData wraps one value as an
 * Expression whose text comes from the same switch.
 */
using WelreVio.Properties;
using Amr;
using System;
using System.Globalization;
using System.Text;

namespace WelreVio.CodeGeneration
{
    // An expression with literal const value.
    internal sealed class LiteralConstData : Expression
    {
        /// <summary>
        /// The expression type is derived from the value itself: null or nil gives the Null type,
        /// and anything else gets the basic, non-ranged form of its Amr type. The second base
        /// argument is passed as null.
        /// </summary>
        public LiteralConstData(Amr.Data data)
            : base(ConstGenerator.FindLiteralConstDataType(data), null)
        {
            this.data = data;
        }

        /// <summary>
        /// Text comes from ConstGenerator.EmitLiteralConst, so it follows the same rules, including
        /// throwing CodeGenException for kinds that have no literal form.
        /// </summary>
        public override string EmitExpression()
        {
            return ConstGenerator.EmitLiteralConst(data);
        }

        /// <summary>
        /// Shared ready-made instances for common constants, each built once when the class is
        /// first used.
        /// </summary>
        public static readonly LiteralConstData True = new LiteralConstData(new Amr.Bool(true));
        public static readonly LiteralConstData False = new LiteralConstData(new Amr.Bool(false));
        public static readonly LiteralConstData Nil = new LiteralConstData(new Amr.Null());
        public static readonly LiteralConstData IntZero = new LiteralConstData(new Amr.Int(0));

        /// <summary>
        /// Kept so that emission happens later, when EmitExpression is called.
        /// </summary>
        private Amr.Data data;
    }

    // Literal const generation utils.
    internal static class ConstGenerator
    {
        /// <summary>
        /// Text emitted for every absent value: null data, the None kind, and nil Conditional or
        /// Optional wrappers.
        /// </summary>
        public const string NilLiteral = "atl::NIL";

        public static PinDataType FindLiteralConstDataType(Amr.Data data)
        {
            // Nil data is checked first, so data.Type is never consulted for an absent value.
            if (data == null || data.IsNil)
            {
                return new PinDataType("Null");
            }
            return PinDataType.FromAmr(data.Type).GetNonRangedType().GetBasicType();
        }

        /// <summary>
        /// Recursive: struct fields come back through here, and nillable wrappers send their inner
        /// value through EmitNillableLiteralConst. As a result, a string inside an optional becomes
        /// atl::String(u"...") while a plain string stays a bare u"..." literal.
        /// </summary>
        public static string EmitLiteralConst(Amr.Data data)
        {
            if(data == null)
            {
                return NilLiteral;
            }

            switch(data.TypeKind)
            {
            case TypeKind.None:
                return NilLiteral;
            case TypeKind.Conditional:
                // Only one wrapper level is unwrapped here, and a nil wrapper yields NilLiteral
                // without emitting its type.
                return data.asConditional().IsNil ? NilLiteral : EmitNillableLiteralConst(data.asConditional().Value);
            case TypeKind.Optional:
                return data.asOptional().IsNil ? NilLiteral : EmitNillableLiteralConst(data.asOptional().Value);
            case TypeKind.Bool:
                return data.asBool().Value ? "true" : "false";
            case TypeKind.Int:
                return EmitIntLiteral(data.asInt().Value);
            case TypeKind.Long:
                // Long literals get an LL suffix, and Float and Double share the EmitFloatLiteral
                // name, with the argument type picking the overload.
                return EmitLongLiteral(data.asLong().Value);
            case TypeKind.Float:
                return EmitFloatLiteral(data.asFloat().Value);
            case TypeKind.Double:
                return EmitFloatLiteral(data.asDouble().Value);
            case TypeKind.String:
                return EmitString(data.asString().Value);
            case TypeKind.Enum:
                return EmitEnum(data.asEnum());
            case TypeKind.Struct:
                return EmitStruct(data.asStruct());
            default:
                // Lists, blobs, classes, unions and any other kind end up here;
                // CanEmitLiteralConstFor reports from the type alone which data avoids this.
                throw new CodeGenException(string.Format("Unable to emit literal const expression for type \"{0}\".", data.Type.Name));
            }
        }

        /// <summary>
        /// Like EmitLiteralConst, except that a Conditional or Optional value is wrapped in a call
        /// to its C++ type, e.g. TypeName(5) for a conditional holding 5, which gives the
        /// expression an explicit type. A null inner value gives TypeName(atl::NIL), while null or
        /// None data itself is rejected with ArgumentException instead of becoming NilLiteral.
        /// </summary>
        public static string EmitStrictTypeLiteralConst(Amr.Data data)
        {
            if (data == null)
            {
                throw new ArgumentException("Null data provided for emitting literal const of explicit type.");
            }

            switch (data.TypeKind)
            {
            case TypeKind.None:
                throw new ArgumentException("Null data provided for emitting literal const of explicit type.");
            case TypeKind.Conditional:
                return string.Format(@"{0}({1})", TypesTranslator.GetCppTypeName(PinDataType.FromAmr(data.Type)), EmitLiteralConst(data.asConditional().Value));
            case TypeKind.Optional:
                return string.Format(@"{0}({1})", TypesTranslator.GetCppTypeName(PinDataType.FromAmr(data.Type)), EmitLiteralConst(data.asOptional().Value));
            default:
                return EmitLiteralConst(data);
            }
        }

        /// <summary>
        /// Strings are wrapped in an atl::String constructor, e.g. "ab" becomes atl::String(u"ab");
        /// every other kind falls back to EmitLiteralConst.
        /// </summary>
        public static string EmitNillableLiteralConst(Amr.Data data)
        {
            if (data == null)
            {
                return NilLiteral;
            }

            if (data.TypeKind == TypeKind.String)
            {
                return string.Format("atl::String({0})", EmitString(data.asString().Value));
            }
            else
            {
                return EmitLiteralConst(data);
            }
        }

        private static string EmitIntLiteral(int value)
        {
            // int.MinValue cannot be written as -2147483648 in C++, because 2147483648 does not
            // fit in int and is negated only after getting a wider type, so it is spelled as an
            // expression that stays int.
            if (value == int.MinValue)
            {
                return "(-2147483647-1)";
            }
            // Invariant culture keeps the minus sign and digits independent of the machine's
            // locale.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static string EmitLongLiteral(long value)
        {
            // Same reasoning as the int case; every other value gets the LL suffix, e.g. 42
            // becomes 42LL.
            if (value == long.MinValue)
            {
                return "(-9223372036854775807LL-1LL)";
            }
            return string.Format(CultureInfo.InvariantCulture, @"{0}LL", value);
        }

        private static string EmitFloatLiteral(float value)
        {
            string str;
            // Infinity and NaN have no literal spelling, so they are written through
            // std::numeric_limits, which needs the <limits> header that
            // PrepareModuleForConstInitialization adds when HasSpecialFloat finds such a value.
            if (float.IsInfinity(value))
            {
                str = "std::numeric_limits<float>::infinity()";
                if (value < 0)
                {
                    str = "-" + str;
                }
            }
            else if (float.IsNaN(value))
            {
                str = "std::numeric_limits<float>::quiet_NaN()";
            }
            else
            {
                // The R format round-trips the exact value, and lowering turns an exponent marker
                // like 1E+20 into 1e+20. A value with no point or exponent gets .0, because 3f
                // would not be a valid float literal: 3 becomes 3.0f, 1.5 becomes 1.5f, and 1E+20
                // becomes 1e+20f.
                str = value.ToString("R", CultureInfo.InvariantCulture).ToLower();
                if (-1 == str.IndexOfAny(new char[] { '.', 'e', 'E' }))
                {
                    str += ".0";
                }
                str += "f";
            }
            return str;
        }

        /// <summary>
        /// Same as the float overload except that no suffix is added, so 3 becomes 3.0, which C++
        /// types as double.
        /// </summary>
        private static string EmitFloatLiteral(double value)
        {
            string str;
            if (double.IsInfinity(value))
            {
                str = "std::numeric_limits<double>::infinity()";
                if (value < 0)
                {
                    str = "-" + str;
                }
            }
            else if (double.IsNaN(value))
            {
                str = "std::numeric_limits<double>::quiet_NaN()";
            }
            else
            {
                str = value.ToString("R", CultureInfo.InvariantCulture).ToLower();
                if (-1 == str.IndexOfAny(new char[] { '.', 'e', 'E' }))
                {
                    str += ".0";
                }
            }
            return str;
        }

        private static string EmitEnum(Amr.Enum value)
        {
            // Built-in enums live in the selriren namespace; user enums are emitted by bare type name.
            if (value.Type.IsUserType)
            {
                return string.Format(@"{0}::{1}", value.Type.Name, value.SelectedIdent);
            }
            return string.Format(@"selriren::{0}::{1}", value.Type.Name, value.SelectedIdent);
        }

        /// <summary>
        /// Builds a constructor call from the fields in order, each emitted recursively; e.g. a
        /// user struct Pair with int fields 1 and 2 gives Pair(1, 2), while a built-in struct gets
        /// the selriren:: prefix. A field with no literal form makes the whole call throw.
        /// </summary>
        private static string EmitStruct(Amr.Struct value)
        {
            StringBuilder sb = new StringBuilder();
            if (!value.Type.IsUserType)
            {
                sb.Append("selriren::");
            }
            sb.Append(value.Type.Name);
            sb.Append("(");
            for (int i = 0; i < value.FieldCount; ++i)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(EmitLiteralConst(value[i]));
            }
            sb.Append(")");
            return sb.ToString();
        }

        public static string EmitString(string value)
        {
            // Capacity covers the prefix, the two quotes and the unescaped characters; escapes
            // simply grow the builder.
            StringBuilder sb = new StringBuilder(value.Length + 3);
            sb.Append('u');
            sb.Append('\"');
            for (int i = 0; i < value.Length; ++i)
            {
                char c = value[i];
                switch (c)
                {
                    // continue applies to the for loop, so an escaped character skips the range
                    // checks below.
                    case '\"': sb.Append("\\\""); continue;
                    case '\b': sb.Append("\\b"); continue;
                    case '\n': sb.Append("\\n"); continue;
                    case '\r': sb.Append("\\r"); continue;
                    case '\t': sb.Append("\\t"); continue;
                    case '\v': sb.Append("\\v"); continue;
                    case '\\': sb.Append("\\\\"); continue;
                }

                if (c >= '\x020' && c <= '\x07e' ||
                    c >= '\x0b0' && c <= '\x1fff' ||
                    c >= '\x2070' && c <= '\xd7ff')
                {
                    sb.Append(c);
                }
                else if (char.IsSurrogatePair(value, i))
                {
                    sb.AppendFormat("\\U{0:x8}", char.ConvertToUtf32(value, i));
                    // The low surrogate was already encoded with its pair, so it is skipped.
                    ++i;
                }
                else
                {
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                }
            }
            sb.Append('\"');

            return sb.ToString();
        }

        /// <summary>
        /// Decides from the type alone whether EmitLiteralConst can handle its values: None,
        /// scalar, string and enum kinds pass, wrappers depend on their item type, and structs
        /// depend on all their fields. Every other kind fails, including lists.
        /// </summary>
        public static bool CanEmitLiteralConstFor(Amr.Type type)
        {
            type = type.GetRootType();
            switch (type.Kind)
            {
                case TypeKind.None:
                case TypeKind.Bool:
                case TypeKind.Int:
                case TypeKind.Long:
                case TypeKind.Float:
                case TypeKind.Double:
                case TypeKind.String:
                case TypeKind.Enum:
                    return true;
                case TypeKind.Conditional:
                    return CanEmitLiteralConstFor(type.asConditionalType().ItemType);
                case TypeKind.Optional:
                    return CanEmitLiteralConstFor(type.asOptionalType().ItemType);
                case TypeKind.Struct:
                    return CanEmitLiteralConstFor(type.asStructType());
                default:
                    return false;
            }
        }
        /// <summary>
        /// A struct with no fields counts as emittable.
        /// </summary>
        public static bool CanEmitLiteralConstFor(Amr.StructType type)
        {
            for (int i = 0; i < type.FieldCount; ++i)
            {
                if (!CanEmitLiteralConstFor(type.GetFieldType(i)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds &lt;limits&gt; only when needed, because EmitFloatLiteral spells infinity and NaN
        /// through std::numeric_limits; other data adds no header.
        /// </summary>
        public static void PrepareModuleForConstInitialization(Amr.Data data, ModuleNode module)
        {
            if (HasSpecialFloat(data))
            {
                module.AddIncludeHeder("<limits>", false);
            }
        }

        /// <summary>
        /// Descends through nillable wrappers, list items and struct fields, but unions, classes
        /// and blobs are not searched.
        /// </summary>
        public static bool HasSpecialFloat(Amr.Data data)
        {
            if (data == null)
            {
                return false;
            }

            switch (data.TypeKind)
            {
                case TypeKind.Conditional:
                    return HasSpecialFloat(data.asConditional().Value);
                case TypeKind.Optional:
                    return HasSpecialFloat(data.asOptional().Value);
                case TypeKind.Float:
                    return IsSpecialFloat(data.asFloat().Value);
                case TypeKind.Double:
                    return IsSpecialFloat(data.asDouble().Value);
                case TypeKind.List:
                    {
                        Amr.List listData = data.asList();
                        // The item type is checked first, so a list whose items can never hold a
                        // float or double is rejected without visiting each element.
                        if (!ConstGenerator.ContainsTypeOfKind(listData.ItemType, Amr.TypeKind.Float) && !ConstGenerator.ContainsTypeOfKind(listData.ItemType, Amr.TypeKind.Double))
                        {
                            return false;
                        }

                        for (int i = 0; i < listData.Count; ++i)
                        {
                            if (HasSpecialFloat(listData[i]))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case TypeKind.Struct:
                    {
                        Amr.Struct strData = data.asStruct();
                        for (int i = 0; i < strData.FieldCount; ++i)
                        {
                            if (HasSpecialFloat(strData[i]))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case TypeKind.None:
                case TypeKind.Bool:
                case TypeKind.Int:
                case TypeKind.Long:
                case TypeKind.Blob:
                case TypeKind.String:
                case TypeKind.Enum:
                case TypeKind.Class:
                case TypeKind.Union:
                default:
                    return false;
            }
        }

        private static bool IsSpecialFloat(float value)
        {
            return (float.IsInfinity(value) || float.IsNaN(value));
        }

        private static bool IsSpecialFloat(double value)
        {
            return (double.IsInfinity(value) || double.IsNaN(value));
        }

        /// <summary>
        /// The root kind is compared before descending, so asking for Optional matches an optional
        /// type itself. A float nested in a list of structs is found through the list item type and
        /// then the struct fields.
        /// </summary>
        public static bool ContainsTypeOfKind(Amr.Type type, Amr.TypeKind elementKind)
        {
            type = type.GetRootType();
            if (type.Kind == elementKind)
            {
                return true;
            }

            switch (type.Kind)
            {
                case TypeKind.Conditional:
                    return ContainsTypeOfKind(type.asConditionalType().ItemType, elementKind);
                case TypeKind.Optional:
                    return ContainsTypeOfKind(type.asOptionalType().ItemType, elementKind);
                case TypeKind.List:
                    return ContainsTypeOfKind(type.asListType().ItemsType, elementKind);
                case TypeKind.Struct:
                    {
                        Amr.StructType strType = type.asStructType();
                        for (int i = 0; i < strType.FieldCount; ++i)
                        {
                            if (ContainsTypeOfKind(strType.GetFieldType(i), elementKind))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case TypeKind.None:
                default:
                    return false;
            }
        }

        /// <summary>
        /// IsDefaultEmptyData considers only data of these kinds; scalars, enums, blobs and classes
        /// are excluded.
        /// </summary>
        public static bool HasDefaultConstructor(Amr.Type type)
        {
            switch (type.GetRootType().Kind)
            {
                case TypeKind.String:
                case TypeKind.List:
                case TypeKind.Struct:
                case TypeKind.Union:
                case TypeKind.Conditional:
                case TypeKind.Optional:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// With nonEmptyOnly false, any blob counts, even an empty one; with true, only blobs whose
        /// Size is above zero count. The search descends through lists, struct fields, unions and
        /// nillable wrappers.
        /// </summary>
        private static bool HasBlobs(Amr.Data data, bool nonEmptyOnly)
        {
            if (data == null)
            {
                return false;
            }

            switch (data.TypeKind)
            {
                case TypeKind.None:
                case TypeKind.Bool:
                case TypeKind.Int:
                case TypeKind.Long:
                case TypeKind.Float:
                case TypeKind.Double:
                case TypeKind.String:
                case TypeKind.Enum:
                case TypeKind.Class:
                    return false;
                case TypeKind.Blob:
                    return !nonEmptyOnly || data.asBlob().Size > 0;
                case TypeKind.List:
                    {
                        Amr.List lst = data.asList();
                        for (int i = 0; i < lst.Count; ++i)
                        {
                            if (HasBlobs(lst[i], nonEmptyOnly))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case TypeKind.Struct:
                    {
                        Amr.Struct str = data.asStruct();
                        for (int i = 0; i < str.FieldCount; ++i)
                        {
                            if (HasBlobs(str[i], nonEmptyOnly))
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case TypeKind.Union:
                    return HasBlobs(data.asUnion().Value, nonEmptyOnly);
                case TypeKind.Conditional:
                    return HasBlobs(data.asConditional().Value, nonEmptyOnly);
                case TypeKind.Optional:
                    return HasBlobs(data.asOptional().Value, nonEmptyOnly);
                default:
                    return false;
            }
        }

        public static bool HasBlobs(Amr.Data data) { return HasBlobs(data, false); }

        public static bool HasNonEmptyBlobs(Amr.Data data) { return HasBlobs(data, true); }

        /// <summary>
        /// True only when the type is one of the HasDefaultConstructor kinds, holds no non-empty
        /// blob, and the data equals what its type's NewData produces. EmitConstVariableInit relies
        /// on this to skip an assignment.
        /// </summary>
        public static bool IsDefaultEmptyData(Amr.Data data)
        {
            if (!HasDefaultConstructor(data.Type))
            {
                return false;
            }


            if (HasNonEmptyBlobs(data))
            {
                return false;
            }

            // A fresh default value of the same type is the reference for the comparison.
            Amr.Data empty = data.Type.NewData();

            return data.Equals(empty);
        }

        /// <summary>
        /// Writes statements that set accessExpr to data. One Conditional or Optional level is
        /// unwrapped and remembered, and a null or nil value writes nothing. For example,
        /// accessExpr c.v with an optional list [1, 2] gives c.v.AssignNonNil(); then
        /// c.v.Get().Reset(2); then c.v.Get()[0] = 1; and c.v.Get()[1] = 2;
        /// </summary>
        public static void EmitConstVariableInit(string accessExpr, Amr.Data data, CodeBuilder code)
        {
            if (data == null)
            {
                return;
            }

            bool isNillable = false;

            if (data.TypeKind == Amr.TypeKind.Conditional)
            {
                data = data.asConditional().Value;
                isNillable = true;
            }
            else if (data.TypeKind == Amr.TypeKind.Optional)
            {
                data = data.asOptional().Value;
                isNillable = true;
            }

            if (data == null || data.IsNil)
            {
                return;
            }

            if (data.TypeKind == Amr.TypeKind.List)
            {
                if (isNillable)
                {
                    code.AppendCodeLine(CodeClass.Normal, "{0}.AssignNonNil();", accessExpr);
                    // Element access must go through the held value rather than the wrapper, so
                    // .Get() is appended for the list code below.
                    accessExpr += ".Get()";
                }
                EmitArrayInit(accessExpr, data.asList(), code);
            }
            else if (IsDefaultEmptyData(data) && !CanEmitLiteralConstFor(data.Type))
            {
                // The default-constructed value already matches, so only a nillable wrapper needs
                // switching from nil to present.
                if (isNillable)
                {
                    code.AppendCodeLine(CodeClass.Normal, "{0}.AssignNonNil();", accessExpr);
                }
            }
            else
            {
                // A nillable value is assigned its unwrapped literal, e.g. a conditional int 5
                // gives the statement x = 5; EmitLiteralConst throws if the type has no literal
                // form.
                code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", accessExpr, EmitLiteralConst(data));
            }
        }

        /// <summary>
        /// An empty list emits nothing. Otherwise Reset sizes the array, and each non-nil item is
        /// set through EmitConstVariableInit with an index suffix, so nested lists produce accesses
        /// like a[0][1]. Nil items are left as Reset made them.
        /// </summary>
        private static void EmitArrayInit(string arrayExpr, Amr.List list, CodeBuilder code)
        {
            if (list.Count == 0)
            {
                return;
            }

            code.AppendCodeLine(CodeClass.Normal, "{0}.Reset({1});", arrayExpr, list.Count);

            for (int i = 0; i < list.Count; ++i)
            {
                Amr.Data itemData = list[i];
                if (itemData != null && !itemData.IsNil)
                {
                    EmitConstVariableInit(string.Format("{0}[{1}]", arrayExpr, i), itemData, code);
                }
            }
        }

        /// <summary>
        /// Follows the same unwrapping as EmitConstVariableInit: absent values pass, and lists pass
        /// if their type is literal-emittable or every item passes. Other data passes if its type
        /// is literal-emittable or it equals its default value.
        /// </summary>
        public static bool CanInitConstVariableWith(Amr.Data data)
        {
            if (data == null)
            {
                return true;
            }

            if (data.TypeKind == Amr.TypeKind.Conditional)
            {
                data = data.asConditional().Value;
            }
            else if (data.TypeKind == Amr.TypeKind.Optional)
            {
                data = data.asOptional().Value;
            }

            if (data == null || data.IsNil)
            {
                return true;
            }

            if (data.TypeKind == Amr.TypeKind.List)
            {
                if (CanEmitLiteralConstFor(data.Type.GetRootType().asListType()))
                {
                    return true;
                }

                Amr.List lst = data.asList();
                for (int i = 0; i < lst.Count; ++i)
                {
                    if (!CanInitConstVariableWith(lst[i]))
                    {
                        return false;
                    }
                }
                return true;
            }

            return CanEmitLiteralConstFor(data.Type) || IsDefaultEmptyData(data);
        }
    }
}
