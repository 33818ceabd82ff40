// Stand-in for the maker's typed data library AmrLibrary.dll (see README): the system types the
// callers name, and types described as data. A definition reads "Name = T;" where T is a type
// name, "{Field: T, ...}" a struct, "<Alt: T, ...>" a union (a bare "Alt" stands for "Alt: Alt")
// or "enum(A, B, ...)". Names inside definitions are looked up when used, so they may recurse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Amr
{
    internal static class Catalog
    {
        internal const string Definitions = @"
TypeDescription = <NamedType: String, BoolType: Null, IntegerType: Null, LongType: Null, RealType: Null,
    DoubleType: Null, StringType: Null, BlobType: Null, StructType: {Fields: TypeFieldArray},
    UnionType: {Alternatives: TypeFieldArray}, EnumType: {Items: StringArray},
    ListType: TypeDescription, OptionalType: TypeDescription, ConditionalType: TypeDescription>;
TypeField = {Name: String, Type: TypeDescription};
TypeDef = {Name: String, BaseType: TypeDescription};
FileList = {Files: StringArray};
";

        internal static IEnumerable<TypeDef> Parse(string text)
        {
            var tokens = new Queue<string>(Regex.Matches(text, @"[A-Za-z_][A-Za-z0-9_]*[*?]*|[{}<>():,;=]").Cast<Match>().Select(m => m.Value));
            while (tokens.Count > 0)
            {
                string name = tokens.Dequeue();
                Expect(tokens, "=");
                var type = ParseType(tokens);
                Expect(tokens, ";");
                yield return new TypeDef(name, type);
            }
        }

        static Type ParseType(Queue<string> tokens)
        {
            string token = tokens.Dequeue();
            switch (token)
            {
                case "{": return new StructType(ParseFields(tokens, "}"));
                case "<": return new UnionType(ParseFields(tokens, ">"));
                case "enum":
                    Expect(tokens, "(");
                    return new EnumType(ParseFields(tokens, ")").Select(f => f.Key));
                default: return new TypeRef(token);
            }
        }

        static List<KeyValuePair<string, Type>> ParseFields(Queue<string> tokens, string end)
        {
            var fields = new List<KeyValuePair<string, Type>>();
            while (tokens.Peek() != end)
            {
                string name = tokens.Dequeue();
                Type type = new TypeRef(name);
                if (tokens.Peek() == ":")
                {
                    tokens.Dequeue();
                    type = ParseType(tokens);
                }
                fields.Add(new KeyValuePair<string, Type>(name, type));
                if (tokens.Peek() == ",")
                    tokens.Dequeue();
            }
            tokens.Dequeue();
            return fields;
        }

        static void Expect(Queue<string> tokens, string token)
        {
            if (tokens.Dequeue() != token)
                throw new FormatException("Amr catalog: '" + token + "' expected.");
        }
    }

    /// <summary>Types written as data of the type "TypeDescription" and read back.</summary>
    internal static class TypeData
    {
        static readonly string[] PrimitiveAlternatives = { "BoolType", "IntegerType", "LongType", "RealType", "DoubleType", "StringType", "BlobType" };
        static readonly string[] PrimitiveNames = { "Bool", "Integer", "Long", "Real", "Double", "String", "Blob" };

        internal static Type DescriptionType => Type.Env.GetType("TypeDescription");

        internal static TypeKind ReadKind(string alternative)
        {
            switch (alternative)
            {
                case "NamedType": return TypeKind.Named;
                case "StructType": return TypeKind.Struct;
                case "UnionType": return TypeKind.Union;
                case "EnumType": return TypeKind.Enum;
                case "ListType": return TypeKind.List;
                case "OptionalType": return TypeKind.Optional;
                case "ConditionalType": return TypeKind.Conditional;
            }
            int index = Array.IndexOf(PrimitiveAlternatives, alternative);
            return index < 0 ? TypeKind.Invalid : Type.Env.GetType(PrimitiveNames[index]).Kind;
        }

        internal static Type Read(Data data)
        {
            var union = data.asUnion();
            var value = union.Value;
            switch (union.TypeName)
            {
                case "NamedType": return new TypeRef(value.asString().Value);
                case "StructType": return new StructType(ReadFields(value.asStruct()["Fields"]));
                case "UnionType": return new UnionType(ReadFields(value.asStruct()["Alternatives"]));
                case "EnumType": return new EnumType(value.asStruct()["Items"].asList().Select(i => i.asString().Value));
                case "ListType": return new ListType(Read(value));
                case "OptionalType": return new OptionalType(Read(value));
                case "ConditionalType": return new ConditionalType(Read(value));
            }
            return Type.Env.GetType(PrimitiveNames[Array.IndexOf(PrimitiveAlternatives, union.TypeName)]);
        }

        static IEnumerable<KeyValuePair<string, Type>> ReadFields(Data list) =>
            list.asList().Select(f => new KeyValuePair<string, Type>(f.asStruct()["Name"].asString().Value, Read(f.asStruct()["Type"])));

        /// <summary>Describes a type; a named type inside it is written as its name (top: a named type itself is expanded).</summary>
        internal static Union Write(Type type, bool top)
        {
            var union = DescriptionType.NewData().asUnion();
            if (type is TypeDef def && top)
                return Write(def.GetBaseType(), false);
            switch (type)
            {
                case TypeDef _:
                case TypeRef _:
                    union.Set("NamedType", new String(type.Name));
                    break;
                case StructType s:
                    WriteFields(union.Set("StructType").asStruct()["Fields"].asList(), s.Fields);
                    break;
                case UnionType u:
                    WriteFields(union.Set("UnionType").asStruct()["Alternatives"].asList(), u.Alternatives);
                    break;
                case EnumType e:
                    var items = union.Set("EnumType").asStruct()["Items"].asList();
                    foreach (var item in e.Items)
                        items.Add(new String(item));
                    break;
                case WrapperType w:
                    union.Set(w.Kind == TypeKind.List ? "ListType" : w.Kind == TypeKind.Optional ? "OptionalType" : "ConditionalType", Write(w.ItemType, false));
                    break;
                default:
                    int index = Array.IndexOf(PrimitiveNames, type.Name);
                    if (index < 0)
                        throw new ArgumentException($"Type '{type.Name}' cannot be described.");
                    union.Set(PrimitiveAlternatives[index], new Null());
                    break;
            }
            return union;
        }

        static void WriteFields(List list, IEnumerable<KeyValuePair<string, Type>> fields)
        {
            foreach (var field in fields)
            {
                var item = list.AddNew().asStruct();
                item["Name"] = new String(field.Key);
                item["Type"] = Write(field.Value, false);
            }
        }
    }
}
