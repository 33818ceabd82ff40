using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
    /// <summary>
    /// A property that an output offers as an output of its own: a field of its type, its status, statistics or an extension.
    /// </summary>
    public class OutputProperty
    {
        public const string StatisticsPropertyName = "Statistics";

        public static readonly OutputProperty Empty = new OutputProperty(string.Empty, null, OutputPropertyFamily.TypeFields, PropertyFlags.None);
        public static readonly OutputProperty Status = new OutputProperty("Status", new PinDataType("Bool"), OutputPropertyFamily.Status, PropertyFlags.Persistent);
        public static readonly OutputProperty StatusStats = new OutputProperty("StatusStats", new PinDataType("Integer"), OutputPropertyFamily.Status, PropertyFlags.Persistent);
        public static readonly OutputProperty ElementStatus = new OutputProperty("ElementStatus", new PinDataType("BoolArray"), OutputPropertyFamily.Status, PropertyFlags.Persistent);
        public static readonly OutputProperty Statistics = new OutputProperty(StatisticsPropertyName, new PinDataType("Integer"), OutputPropertyFamily.Statistics, PropertyFlags.Persistent);
        public static readonly OutputProperty IsConditionalNil = new OutputProperty("IsConditionalNil", new PinDataType("Bool"), OutputPropertyFamily.NilExtensions, PropertyFlags.None);
        public static readonly OutputProperty IsArrayEmpty = new OutputProperty("IsArrayEmpty", new PinDataType("Bool"), OutputPropertyFamily.ArrayExtensions, PropertyFlags.None);
        public static readonly OutputProperty IsNestedArrayEmpty = new OutputProperty("IsNestedArrayEmpty", new PinDataType("Bool"), OutputPropertyFamily.ArrayExtensions, PropertyFlags.None);
        public static readonly OutputProperty IsArrayConditionalNil = new OutputProperty("IsArrayConditionalNil", new PinDataType("Bool"), OutputPropertyFamily.ArrayExtensions, PropertyFlags.None);
        public static readonly OutputProperty IsArrayElementConditionalNil = new OutputProperty("IsArrayElementConditionalNil", new PinDataType("BoolArray"), OutputPropertyFamily.ArrayExtensions, PropertyFlags.None);

        public OutputProperty(string name, PinDataType type, OutputPropertyFamily family, PropertyFlags flags)
        {
            Name = name;
            Type = type;
            Family = family;
            Flags = flags;
        }

        public string Name { get; }

        public PinDataType Type { get; }

        public OutputPropertyFamily Family { get; }

        public PropertyFlags Flags { get; }

        public bool IsHidden => Flags.HasFlag(PropertyFlags.Hidden);

        public bool IsStatus => Family == OutputPropertyFamily.Status;

        public bool IsStatistics => Family == OutputPropertyFamily.Statistics;

        public override string ToString() => Name;
    }

    /// <summary>
    /// Walks the properties of a type: MoveNext goes to the next property at the current level, MoveToProperty descends into the current one.
    /// </summary>
    public class PropertyEnumerator
    {
        public static readonly IList<OutputProperty> StatusProperties = new[] { OutputProperty.Status, OutputProperty.StatusStats, OutputProperty.ElementStatus };

        private OutputPropertyFamily family;
        private List<OutputProperty> level;
        private int index = -1;
        private PortPropertyName path = PortPropertyName.Empty;
        private PinDataType levelType;

        public PropertyEnumerator(PinDataType type, OutputPropertyFamily family)
        {
            this.family = family;
            levelType = type;
            level = PropertiesOf(type);
        }

        public OutputProperty Current => index >= 0 && index < level.Count ? level[index] : OutputProperty.Empty;

        public PortPropertyName CurrentPropertyName => path + Current.Name;

        public bool MoveNext() => ++index < level.Count;

        /// <summary>
        /// Descends into the current property (into the top level before the first MoveNext); false where it has none.
        /// </summary>
        public bool MoveToProperty()
        {
            if (index < 0) { index = -1; return level.Count > 0; }
            if (index >= level.Count) return false;
            path = CurrentPropertyName;
            levelType = Current.Type;
            // Status and statistics belong to a port itself: properties inside it have none.
            family &= ~(OutputPropertyFamily.Status | OutputPropertyFamily.Statistics);
            level = PropertiesOf(levelType);
            index = -1;
            return level.Count > 0;
        }

        /// <summary>The fields of a structure type (read from the type library, as the property sources are built on this).</summary>
        private static IEnumerable<Amr.FieldType> StructFields(PinDataType type)
        {
            Amr.Type amrType;
            try
            {
                amrType = type.ToAmrType();
            }
            catch (KeyNotFoundException)
            {
                return Enumerable.Empty<Amr.FieldType>();
            }
            return amrType.GetRootType().Kind == Amr.TypeKind.Struct ? amrType.asStructType().Fields : Enumerable.Empty<Amr.FieldType>();
        }

        private List<OutputProperty> PropertiesOf(PinDataType type)
        {
            var result = new List<OutputProperty>();
            if (type == null || !type.IsValid || type.IsGeneric)
                return result;
            if (family.HasFlag(OutputPropertyFamily.TypeFields))
                result.AddRange(StructFields(type).Select(f => new OutputProperty(f.Name, new PinDataType(f.Type.Name), OutputPropertyFamily.TypeFields, PropertyFlags.None)));
            if (family.HasFlag(OutputPropertyFamily.Status))
                result.AddRange(StatusProperties);
            if (family.HasFlag(OutputPropertyFamily.Statistics))
                result.Add(OutputProperty.Statistics);
            if (family.HasFlag(OutputPropertyFamily.NilExtensions) && type.IsConditional)
                result.Add(OutputProperty.IsConditionalNil);
            if (family.HasFlag(OutputPropertyFamily.ArrayExtensions) && type.IsArray)
            {
                result.Add(OutputProperty.IsArrayEmpty);
                if (type.GetArrayItemType().IsArray) result.Add(OutputProperty.IsNestedArrayEmpty);
                if (type.GetArrayItemType().IsConditional) result.Add(OutputProperty.IsArrayElementConditionalNil);
            }
            return result;
        }
    }

    /// <summary>
    /// What input and output structure analysis share: the type of a port with its filter's type parameter put in.
    /// </summary>
    public class StructAnalyzer
    {
        public static PinDataType GetBasePortType(PinDataType portType, PinDataType typeParam) =>
            portType.IsGeneric && typeParam != null && !typeParam.IsGeneric ? portType.Concretize(typeParam) : portType;
    }

    /// <summary>
    /// Splitting an input of a structure type into inputs of its fields ("inPoint" into "inPoint.X" and "inPoint.Y") and joining them again.
    /// </summary>
    public class StructInputAnalyzer : StructAnalyzer
    {
        /// <summary>
        /// Whether the input's type is a plain structure that can be given field by field.
        /// </summary>
        public static bool IsPortCreatable(AmrTypedInput input) =>
            input.DataType.IsValid && !input.DataType.IsGeneric && !input.DataType.IsArray && !input.DataType.IsNillable && GetPortProperties(input.DataType).Any();

        /// <summary>
        /// The field names of a structure type, in order.
        /// </summary>
        public static IEnumerable<string> GetPortProperties(PinDataType type)
        {
            if (!type.IsValid || type.IsGeneric || !Amr.Type.Env.HasType(type.GetTypeName()))
                return Enumerable.Empty<string>();
            var amrType = type.ToAmrType();
            if (amrType.GetRootType().Kind != TypeKind.Struct)
                return Enumerable.Empty<string>();
            var structType = amrType.asStructType();
            return Enumerable.Range(0, structType.FieldCount).Select(structType.GetFieldName).ToList();
        }

        public static bool HasPortProperty(FilterInstanceInput input, string property) => GetPortProperties(input.DataType).Contains(property);

        /// <summary>
        /// The field <paramref name="property"/> (a dotted path) of <paramref name="data"/>, as a value of <paramref name="type"/>.
        /// </summary>
        public static Data GetDataProperty(Data data, string property, Amr.Type type)
        {
            var value = data;
            foreach (var name in property.Split('.'))
                value = value.asStruct()[name];
            var result = type.NewData();
            result.AssignFrom(value);
            return result;
        }

        public static Data GetPortPropertyDefaultData(FilterInstanceInput input, string property)
        {
            var data = input.DefaultData;
            if (data == null || data.IsNil)
                throw new InvalidOperationException($"Input {input.Name} has no value to split.");
            var structType = input.DataType.ToAmrType().asStructType();
            var fieldType = structType.GetFieldType(structType.IndexOf(property));
            return GetDataProperty(data, property, fieldType);
        }

        /// <summary>
        /// The value of an expanded port made again from the values of its field ports.
        /// </summary>
        public static Data GenerateBasePortDefaultData(AmrTypedInput basePort)
        {
            var result = basePort.DataType.ToAmrType().NewData().asStruct();
            var fields = basePort.ParentContainer?.Inputs.Where(i => i.Name.StartsWith(basePort.Name + ".")) ?? Enumerable.Empty<AmrTypedInput>();
            foreach (var field in fields)
            {
                var name = field.Name.Substring(basePort.Name.Length + 1);
                if (result.HasField(name) && field.DefaultData != null)
                    result[name].AssignFrom(field.DefaultData);
            }
            if (basePort is VariantEndPort endPort)
                foreach (var field in endPort.VariantProperties)
                    if (result.HasField(field.Property.ToString()) && field.DefaultData != null)
                        result[field.Property.ToString()].AssignFrom(field.DefaultData);
            return result;
        }

        /// <summary>
        /// The place of a field input among the fields of its base input.
        /// </summary>
        public static int GetSortValue(FilterInstanceInput input)
        {
            var baseInput = input.ParentFilter.FindInput(input.PropertyBaseName);
            var fields = baseInput == null ? new List<string>() : GetPortProperties(baseInput.DataType).ToList();
            var index = fields.IndexOf(input.Name.Substring(Math.Min(input.Name.Length, input.PropertyBaseName.Length + 1)));
            return index < 0 ? int.MaxValue : index;
        }
    }
}

namespace WelreVio.Program
{
    public enum VariantStructure { Basic, ErrorHandler, Task = Basic }

    public enum IdentifierValidationResult { Valid, InvalidFormat, AlreadyInUse }
}

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// The kind of a generated line, which decides the blank lines between lines.
    /// </summary>
    public enum CodeClass { NoSpacing, Normal, Structuring, StructuringPause }
}
