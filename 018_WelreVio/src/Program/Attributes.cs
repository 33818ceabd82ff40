using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

namespace WelreVio.Program
{
    /// <summary>
    /// One attribute saved with a port or macrofilter: its kind, the port (parameter) it is about and its text value.
    /// </summary>
    public class Attribute
    {
        public Attribute(AttributeType type, string parameter, string value)
        {
            Type = type;
            Parameter = parameter;
            Value = value;
        }

        public AttributeType Type { get; }

        public string Parameter { get; }

        public string Value { get; set; }

        /// <summary>
        /// Extra data of the attribute (e.g. an editor plug-in's configuration); null where there is none.
        /// </summary>
        public Amr.Data Data { get; set; }

        public Attribute Clone() => new Attribute(Type, Parameter, Value) { Data = Data?.CloneDepth() };

        internal const string AmrTypeName = "Attribute";

        /// <summary>
        /// The stored form: "Attribute {Name, Parameter, Value}", the kind's name in Name; the extra data is kept
        /// where the format has a "Data" field.
        /// </summary>
        public static Amr.Struct MakeStruct(AttributeType type, string parameter, string value, Amr.Data data = null)
        {
            var result = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            result["Name"].asString().Value = type.ToString();
            result["Parameter"].asString().Value = parameter ?? string.Empty;
            result["Value"].asString().Value = value ?? string.Empty;
            if (data != null && HasDataField(result))
                result["Data"].AssignFrom(data);
            return result;
        }

        public Amr.Struct ToStruct() => MakeStruct(Type, Parameter, Value, Data);

        /// <summary>
        /// The attribute of a stored struct; null for a kind this version does not know.
        /// </summary>
        public static Attribute FromStruct(Amr.Struct data)
        {
            if (!System.Enum.TryParse(data["Name"].asString().Value, out AttributeType type))
                return null;
            var dataField = HasDataField(data) ? data["Data"] : null;
            return new Attribute(type, data["Parameter"].asString().Value, data["Value"].asString().Value) { Data = dataField == null || dataField.IsNil ? null : dataField.CloneDepth() };
        }

        private static bool HasDataField(Amr.Struct data)
        {
            try
            {
                return data["Data"] != null;
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The attributes of one owner (a port), at most one of each kind; setting a kind to null removes it.
    /// </summary>
    public class AttributeCollection : IEnumerable<Attribute>
    {
        private readonly List<Attribute> attributes = new List<Attribute>();

        public AttributeCollection(string ownerName) { OwnerName = ownerName; }

        public string OwnerName { get; set; }

        public static AttributeCollection FromAmr(Amr.List attributes, string ownerName)
        {
            var result = new AttributeCollection(ownerName);
            foreach (var item in attributes)
            {
                var attribute = Attribute.FromStruct(item.asStruct());
                if (attribute != null && attribute.Parameter == ownerName)
                    result.Add(attribute);
            }
            return result;
        }

        public void ToAmr(Amr.List attributes)
        {
            foreach (var attribute in this.attributes)
                attributes.Add(new Attribute(attribute.Type, OwnerName, attribute.Value) { Data = attribute.Data }.ToStruct());
        }

        public int Count => attributes.Count;

        public Attribute this[AttributeType type]
        {
            get => attributes.FirstOrDefault(a => a.Type == type);
            set
            {
                attributes.RemoveAll(a => a.Type == type);
                if (value != null)
                    attributes.Add(value);
            }
        }

        public void Add(Attribute attribute) => this[attribute.Type] = attribute;

        public bool Remove(AttributeType type) => attributes.RemoveAll(a => a.Type == type) > 0;

        public void Clear() => attributes.Clear();

        public AttributeCollection Clone()
        {
            var clone = new AttributeCollection(OwnerName);
            clone.attributes.AddRange(attributes.Select(a => a.Clone()));
            clone.BackgroundImage = BackgroundImage;
            clone.CoordinateSystem = CoordinateSystem;
            return clone;
        }

        private string Get(AttributeType type) => this[type]?.Value;

        private void Set(AttributeType type, string value) => this[type] = string.IsNullOrEmpty(value) ? null : new Attribute(type, OwnerName, value);

        public bool IsHidden
        {
            get => string.Equals(Get(AttributeType.HiddenPort), "TRUE", StringComparison.OrdinalIgnoreCase);
            set => Set(AttributeType.HiddenPort, value ? "TRUE" : null);
        }

        /// <summary>
        /// Records the user's choice to show or hide the port, also when it is the default (it then survives later changes of the visibility level).
        /// </summary>
        public void SetExplicitHidden(bool hidden) => this[AttributeType.HiddenPort] = new Attribute(AttributeType.HiddenPort, OwnerName, hidden ? "TRUE" : "FALSE");

        public bool HasValue(AttributeType type) => this[type] != null;

        public string BackgroundImage { get; set; }

        public string CoordinateSystem { get; set; }

        public string LabelDataSource
        {
            get => Get(AttributeType.LabelDataSource);
            set => Set(AttributeType.LabelDataSource, value);
        }

        public Attribute Limit
        {
            get => this[AttributeType.LimitedPort];
            set => this[AttributeType.LimitedPort] = value;
        }

        public Attribute ElementLimit
        {
            get => this[AttributeType.LimitedPortArrayElement];
            set => this[AttributeType.LimitedPortArrayElement] = value;
        }

        public string Channel
        {
            get => Get(AttributeType.Channel);
            set => Set(AttributeType.Channel, value);
        }

        public IEnumerator<Attribute> GetEnumerator() => attributes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// What the ports that keep attributes (filter inputs and outputs, macrofilter ports, port children) share:
    /// the editor plug-in's configuration, a background image and a coordinate system, each under the port's name.
    /// </summary>
    public static class PortAttributesContainer
    {
        /// <summary>
        /// Prefix of the names under which a macrofilter input's attributes are kept.
        /// </summary>
        public const string MacroInputPreffix = "MacroInput_";

        /// <summary>
        /// Every attribute container of the program: the ports of all filter instances and their children.
        /// </summary>
        public static IEnumerable<IPortAttributesContainer> AllContainers(ProgramModel program) =>
            program.AllMacrofilters.SelectMany(m => m.EnumerateInstances(false))
                .SelectMany(i => i.Inputs.Cast<IPortAttributesContainer>().Concat(i.Outputs))
                .SelectMany(c => new[] { c }.Concat(c.ChildrenAttributes ?? Enumerable.Empty<PortChildrenData>()))
                .ToList();

        public static void InitAttributes(IPortAttributesContainer container)
        {
            ClearAttributes(container);
            container.ChildrenAttributes = new List<PortChildrenData>();
        }

        public static void ClearAttributes(IPortAttributesContainer container)
        {
            container.BackgroundImage = null;
            container.CoordinateSystem = null;
            container.PluginConfig = null;
        }

        public static void CopyAttributesFrom(IPortAttributesContainer target, IPortAttributesContainer source)
        {
            if (source == null) return;
            target.BackgroundImage = source.BackgroundImage;
            target.CoordinateSystem = source.CoordinateSystem;
            target.PluginConfig = source.PluginConfig?.Clone();
        }

        /// <summary>
        /// Whether the container refers to <paramref name="identifier"/> (a data source it is bound to).
        /// </summary>
        public static bool ContainsIdentifier(IPortAttributesContainer container, string identifier) =>
            container.BackgroundImage == identifier || container.CoordinateSystem == identifier || container.PluginConfig?.Value == identifier;

        /// <summary>
        /// Drops the container's references to <paramref name="identifier"/>.
        /// </summary>
        public static void RemoveIdentifier(IPortAttributesContainer container, string identifier)
        {
            if (container.BackgroundImage == identifier) container.BackgroundImage = null;
            if (container.CoordinateSystem == identifier) container.CoordinateSystem = null;
            if (container.PluginConfig?.Value == identifier) container.PluginConfig = null;
        }

        /// <summary>
        /// The attribute kinds a container does not handle itself: the plug-in configuration.
        /// </summary>
        public static void ParseAttribute(IPortAttributesContainer container, Attribute attribute) => container.PluginConfig = attribute;

        public static void ReadAttributes(IPortAttributesContainer container, string name, Amr.List attributes) =>
            ReadAttributes(container, name, attributes, container.ParseAttribute, null);

        /// <summary>
        /// Hands each stored attribute about <paramref name="name"/> to <paramref name="parse"/>; <paramref name="other"/> gets the rest.
        /// </summary>
        public static void ReadAttributes(IPortAttributesContainer container, string name, Amr.List attributes, Action<Attribute> parse, Action<Attribute> other)
        {
            foreach (var item in attributes)
            {
                var attribute = Attribute.FromStruct(item.asStruct());
                if (attribute == null) continue;
                if (attribute.Parameter == name) parse(attribute);
                else other?.Invoke(attribute);
            }
        }

        public static void WriteAttributes(IPortAttributesContainer container, string name, Amr.List attributes)
        {
            if (container.PluginConfig != null)
                attributes.Add(new Attribute(container.PluginConfig.Type, name, container.PluginConfig.Value) { Data = container.PluginConfig.Data }.ToStruct());
        }

        /// <summary>
        /// The port's data type changed: its editor configuration no longer fits.
        /// </summary>
        public static void AttributeTypeChanged(IPortAttributesContainer container) => ClearAttributes(container);

        /// <summary>
        /// A pasted port gets its own copy of the attribute references.
        /// </summary>
        public static void RecreateUniqueNames(IPortAttributesContainer container)
        {
            if (container.PluginConfig != null)
                container.PluginConfig = container.PluginConfig.Clone();
        }

        /// <summary>
        /// Makes the image and coordinate system files that the port names relative to the program folder <paramref name="path"/> absolute.
        /// </summary>
        public static void LoadAttributeData(IPortAttributesContainer container, string path)
        {
            container.BackgroundImage = Absolute(container.BackgroundImage, path);
            container.CoordinateSystem = Absolute(container.CoordinateSystem, path);
        }

        /// <summary>
        /// Makes the files that lie in the program folder <paramref name="path"/> relative to it, so the program can be moved.
        /// </summary>
        public static void SaveAttributeData(IPortAttributesContainer container, string path, string moduleName)
        {
            container.BackgroundImage = Relative(container.BackgroundImage, path);
            container.CoordinateSystem = Relative(container.CoordinateSystem, path);
        }

        private static string Absolute(string file, string path) =>
            string.IsNullOrEmpty(file) || string.IsNullOrEmpty(path) || System.IO.Path.IsPathRooted(file) ? file : System.IO.Path.Combine(path, file);

        private static string Relative(string file, string path)
        {
            if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(path)) return file;
            var folder = System.IO.Path.GetFullPath(path).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            var full = System.IO.Path.GetFullPath(file);
            return full.StartsWith(folder) ? full.Substring(folder.Length) : file;
        }
    }
}
