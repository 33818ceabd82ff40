// Stand-in for the maker's typed data library AmrLibrary.dll (see README): r-values, the way a
// program stores a value as a literal: nil, a number, a string, an identifier (an enum item or a
// name the program resolves), an array or structure of r-values, or external data (the value's
// binary form, used where the value holds blobs).
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Amr
{
    public abstract partial class Type
    {
        public static Struct WriteDataToRValue(Data data) => WriteDataToRValue(data, null);

        /// <summary>With an external value (the hash the program stores the value under), a value is written as external data.</summary>
        public static Struct WriteDataToRValue(Data data, string externalValue)
        {
            var rValue = Env.NewData("RValue").asStruct();
            rValue["Type"].asString().Value = data is Null ? "" : data.Type.Name;
            WriteLiteral(rValue["Literal"].asUnion(), data, externalValue);
            return rValue;
        }

        static void WriteLiteral(Union literal, Data data, string externalValue = null)
        {
            switch (data)
            {
                case Nillable n when !n.IsNil: WriteLiteral(literal, n.Value, externalValue); break;
                case Data _ when !data.IsNil && !string.IsNullOrEmpty(externalValue): WriteExternal(literal, data, externalValue); break;
                case Nillable _:
                case Null _: literal.Set("Null", new Null()); break;
                case Bool b: literal.Set("Bool", new Bool(b.Value)); break;
                case Int i: literal.Set("Integer", new Int(i.Value)); break;
                case Long l: literal.Set("Long", new Long(l.Value)); break;
                case Float f: literal.Set("Real", new Float(f.Value)); break;
                case Double d: literal.Set("Double", new Double(d.Value)); break;
                case String t: literal.Set("String", new String(t.Value)); break;
                case Enum e: literal.Set("Identifier", new String(e.SelectedIdent)); break;
                case List l when !CheckForBlobs(l): WriteItems(literal.Set("Array").asList(), l); break;
                case Struct s when !CheckForBlobs(s): WriteItems(literal.Set("Structure").asList(), s); break;
                default: WriteExternal(literal, data, null); break;
            }
        }

        static void WriteExternal(Union literal, Data data, string hash)
        {
            var writer = new Writer();
            data.Type.WriteDataToBinary(writer, data);
            var bytes = writer.ExportData();
            var external = literal.Set("ExternalData").asStruct();
            if (hash == null)
                using (var sha = SHA1.Create())
                    hash = string.Concat(sha.ComputeHash(bytes).Select(b => b.ToString("x2")));
            external["Hash"] = new String(hash);
            external["Content"] = new Blob(bytes);
        }

        static void WriteItems(List rValues, System.Collections.Generic.IEnumerable<Data> items)
        {
            foreach (var item in items)
                rValues.Add(WriteDataToRValue(item));
        }

        /// <summary>The value of the given type that the r-value holds.</summary>
        public static Data CreateDataFromRValue(Type type, Data rValue)
        {
            var literal = rValue.asStruct()["Literal"].asUnion();
            var root = type.GetRootType();
            if (root is NillableType nillable)
                return nillable.Make(type, literal.TypeName == "Null" ? null : CreateDataFromRValue(nillable.ItemType, rValue));
            var value = literal.Value;
            switch (literal.TypeName)
            {
                case "Null":
                    return new Null();
                case "Identifier":
                    string ident = value.asString().Value;
                    if (root is EnumType enumType && enumType.HasIdent(ident))
                        return new Enum(type, ident);
                    throw new UnrecognizedIdentifierException(ident);
                case "ExternalData":
                    return type.ReadDataFromBinary(new ArrayReader(value.asStruct()["Content"].asBlob().Data));
                case "Array":
                    var list = new List(type);
                    foreach (Struct item in value.asList())
                        list.Add(CreateDataFromRValue(root.asListType().ItemType, item));
                    return list;
                case "Structure":
                    var fields = root.asStructType().Fields;
                    return new Struct(type, value.asList().Select((item, i) => CreateDataFromRValue(fields[i].Type, item.asStruct())));
            }
            object raw = value is Bool b ? b.Value : value is Int n ? n.Value : value is Long l ? l.Value
                : value is Float f ? f.Value : value is Double d ? d.Value : (object)value.asString().Value;
            var result = type.NewData();
            switch (result)
            {
                case Bool r: r.Value = Convert.ToBoolean(raw); break;
                case Int r: r.Value = Convert.ToInt32(raw); break;
                case Long r: r.Value = Convert.ToInt64(raw); break;
                case Float r: r.Value = Convert.ToSingle(raw); break;
                case Double r: r.Value = Convert.ToDouble(raw); break;
                case String r: r.Value = Convert.ToString(raw, System.Globalization.CultureInfo.InvariantCulture); break;
                default: throw new InvalidCastException($"A {literal.TypeName} literal is no value of {type.Name}.");
            }
            return result;
        }
    }

    /// <summary>Thrown where an r-value names an identifier that is no item of the value's type.</summary>
    public class UnrecognizedIdentifierException : Exception
    {
        public UnrecognizedIdentifierException(string identifier) : base($"Unrecognized identifier '{identifier}'.")
        {
            Identifier = identifier;
        }

        public string Identifier { get; }
    }
}
