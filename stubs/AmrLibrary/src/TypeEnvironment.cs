// Stand-in for the maker's typed data library AmrLibrary.dll (see README): the named types.
// Names: "T*" is an optional T, "T?" a conditional T, "TArray" a list of T, "Integer<0, 12>" and
// "Real<0, INF, 0.1>" a ranged number (the last bound its step); the system types
// are read from Catalog.Definitions; user types are added with AddTypeDef.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Amr
{
    public class TypeEnvironment
    {
        readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal TypeEnvironment()
        {
            foreach (var primitive in new[] {
                new PrimitiveType(TypeKind.Bool, "Bool"), new PrimitiveType(TypeKind.Integer, "Integer"),
                new PrimitiveType(TypeKind.Long, "Long"), new PrimitiveType(TypeKind.Real, "Real"),
                new PrimitiveType(TypeKind.Double, "Double"), new PrimitiveType(TypeKind.String, "String"),
                new PrimitiveType(TypeKind.Blob, "Blob"), new PrimitiveType(TypeKind.Nil, "Null") })
                types[primitive.Name] = primitive;
            foreach (var definition in Catalog.Parse(Catalog.Definitions))
                types[definition.Name] = definition;
        }

        public bool HasType(string name)
        {
            try
            {
                return GetType(name) != null;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        public Type GetType(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new KeyNotFoundException("No type name given.");
            if (types.TryGetValue(name, out var type))
                return type;
            if (name.EndsWith("*"))
                return new OptionalType(GetType(name.Substring(0, name.Length - 1)));
            if (name.EndsWith("?"))
                return new ConditionalType(GetType(name.Substring(0, name.Length - 1)));
            if (name.EndsWith("Array") && name.Length > 5)
                return new ListType(GetType(name.Substring(0, name.Length - 5)));
            var range = Regex.Match(name, @"^(Integer|Real)<\s*([^,>]+?)\s*,\s*([^,>]+?)\s*(?:,\s*([^,>]+?)\s*)?>$");
            if (range.Success)
            {
                double min = Bound(range.Groups[2].Value), max = Bound(range.Groups[3].Value);
                if (range.Groups[1].Value == "Integer")
                    return new IntType((int)Math.Max(min, int.MinValue), (int)Math.Min(max, int.MaxValue));
                return new FloatType((float)min, (float)max, range.Groups[4].Success ? (float)Bound(range.Groups[4].Value) : 0);
            }
            throw new KeyNotFoundException($"Unknown type '{name}'.");
        }

        /// <summary>A range bound of a type name: a number, INF or -INF.</summary>
        static double Bound(string text) =>
            text == "INF" ? double.PositiveInfinity : text == "-INF" ? double.NegativeInfinity : double.Parse(text, CultureInfo.InvariantCulture);

        public Data NewData(string name) => GetType(name).NewData();

        /// <summary>Names a user type; the name keeps the settings given to the type. A struct or enum given
        /// as it is (not a named type) becomes a user type too.</summary>
        public void AddTypeDef(string name, Type type)
        {
            if (type is StructType || type is EnumType)
                type.SetSetting(TypeSettings.TypeDef, true);
            var def = type is TypeDef existing && existing.Name == name ? existing : new TypeDef(name, type);
            if (def != type)
                def.CopySettings(type);
            def.SetSetting(TypeSettings.TypeDef, true);
            types[name] = def;
        }

        public IEnumerable<Type> UserTypes => types.Values.Where(t => t.IsUserType).ToList();

        public void RemoveUserType(string name)
        {
            if (types.TryGetValue(name, out var type) && type.IsUserType)
                types.Remove(name);
        }

        public void RemoveUserTypes()
        {
            foreach (var type in UserTypes)
                types.Remove(type.Name);
        }

        /// <summary>Points every reference to the user type oldName at newName.</summary>
        public void ChangeUserTypeUses(string oldName, string newName)
        {
            foreach (var type in UserTypes)
                foreach (var reference in References(((TypeDef)type).GetBaseType()))
                    if (reference.RefName == oldName)
                        reference.RefName = newName;
        }

        static IEnumerable<TypeRef> References(Type type)
        {
            switch (type)
            {
                case TypeRef r: return new[] { r };
                case WrapperType w: return References(w.ItemType);
                case StructType s: return s.Fields.SelectMany(f => References(f.Type));
                case UnionType u: return u.Alternatives.SelectMany(f => References(f.Type));
                default: return Enumerable.Empty<TypeRef>();
            }
        }
    }
}
