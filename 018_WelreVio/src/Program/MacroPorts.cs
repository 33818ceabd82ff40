using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// The fork of a variant step: the input or register whose value selects the variant.
    /// </summary>
    public interface IForkablePort
    {
        string Name { get; }
        PinDataType DataType { get; }
        Macrofilter ParentMacro { get; }
        void NotifyForkChange();
    }

    /// <summary>
    /// A macrofilter-level port whose value is given inside the macrofilter by one start port shared by all variants
    /// (inputs, register start ports and their properties).
    /// </summary>
    public abstract class VariantableStartPort : ILabelablePort, IPortAttributesContainer
    {
        public string BackgroundImage { get; set; }

        public string CoordinateSystem { get; set; }

        public Attribute PluginConfig { get; set; }

        public List<PortChildrenData> ChildrenAttributes { get; set; } = new List<PortChildrenData>();

        public void ParseAttribute(Attribute attribute) => PortAttributesContainer.ParseAttribute(this, attribute);

        public void CopyAttributesFrom(IPortAttributesContainer container) => PortAttributesContainer.CopyAttributesFrom(this, container);

        public bool ContainsIdentifier(string identifier) => PortAttributesContainer.ContainsIdentifier(this, identifier);

        public void InitAttributes() => PortAttributesContainer.InitAttributes(this);

        public virtual void ReadAttributes(Amr.List attributes) => PortAttributesContainer.ReadAttributes(this, Name, attributes);

        public virtual void WriteAttributes(Amr.List attributes) => PortAttributesContainer.WriteAttributes(this, Name, attributes);

        protected string name;
        protected PinDataType dataType;
        private VariantStartPort port;
        private VariantStartPort droppedNullabilityPort;

        protected VariantableStartPort(Macrofilter parentMacro, string name, PinDataType dataType)
        {
            ParentMacro = parentMacro;
            this.name = name;
            this.dataType = dataType;
        }

        public Macrofilter ParentMacro { get; protected set; }

        public ProgramModel ParentProgram => ParentMacro?.ParentProgram;

        public virtual string Name => name;

        public virtual PinDataType DataType => dataType;

        public virtual string ItemType => "Macrofilter input";

        public virtual string FullLocationDescription => ParentMacro.Name + "." + Name;

        public virtual bool IsValid => DataType != null && DataType.IsValid;

        public virtual bool IsFork => ParentMacro?.Fork != null && ReferenceEquals(ParentMacro.ForkVariantableStartPort, this);

        /// <summary>
        /// The port inside the macrofilter that gives the value.
        /// </summary>
        public VariantStartPort Port => port ?? (port = CreatePort());

        /// <summary>
        /// The same value as not nillable, for the variants that run only when the fork is not Nil.
        /// </summary>
        public VariantStartPort PortWithDroppedNullability
        {
            get => droppedNullabilityPort ?? (droppedNullabilityPort = CreateDroppedNullabilityPort());
            internal set => droppedNullabilityPort = value;
        }

        public bool IsConnected => Port.IsConnected || (droppedNullabilityPort?.IsConnected ?? false);

        public string Identifier => Port.Identifier;

        public string DataSourceLabel { get; set; }

        public bool HasLabel => !string.IsNullOrEmpty(DataSourceLabel);

        public virtual string Tip => string.Empty;

        public PinDataType Type => DataType;

        /// <summary>
        /// The port a property port is a field of; null for other ports.
        /// </summary>
        public virtual VariantableStartPort BasePort => null;

        public MacrofilterStartPortProperty.StartPortSourceType BasePortType =>
            (BasePort ?? this) is RegisterVariantableStartPort ? MacrofilterStartPortProperty.StartPortSourceType.Register : MacrofilterStartPortProperty.StartPortSourceType.Input;

        /// <summary>
        /// Gives the port another name, type, help and default value, and updates the macrofilter's instances.
        /// </summary>
        public virtual void SetProperties(string newName, PinDataType newType, string newTip, Data newDefaultData)
        {
            name = newName;
            dataType = newType;
            ParentMacro?.ParentProgram?.SyncToMacroModification(ParentMacro);
        }

        protected abstract VariantStartPort CreatePort();

        protected virtual VariantStartPort CreateDroppedNullabilityPort() => new DroppedNullabilityInputPort(this);

        public virtual IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels) => Port.GetIssues(levels);

        public abstract VariantableStartPort FindSibling(ProgramModel clonedModel);

        /// <summary>
        /// Ready for a run in which the engine holds the port at <paramref name="index"/>.
        /// </summary>
        public virtual void PrepareForExecution(int index) => ExecutorIndex = index;

        public int ExecutorIndex { get; private set; } = -1;

        public virtual void ResetExecutionState() => ExecutorIndex = -1;

        /// <summary>
        /// Removes the connections of the start ports before the port is removed.
        /// </summary>
        public virtual void BeforeRemoved()
        {
            foreach (var connection in Port.Connections.Concat(droppedNullabilityPort?.Connections ?? Enumerable.Empty<Connection>()).ToList())
                connection.Remove();
        }

        public override string ToString() => FullLocationDescription;
    }

    /// <summary>
    /// An input of a macrofilter: an input of its instances outside, a start port inside.
    /// </summary>
    public class MacrofilterInput : VariantableStartPort, IRepoInput, IForkablePort
    {
        private string tip;
        private Data defaultData;

        public MacrofilterInput(Macrofilter parentMacro, string name, PinDataType dataType, string tip, Data defaultData)
            : base(parentMacro, name, dataType)
        {
            this.tip = tip ?? string.Empty;
            this.defaultData = defaultData;
        }

        public override string Tip => tip;

        public Data DefaultData => defaultData;

        public string ExternalValue { get; set; }

        public new PinDataType Type => DataType;

        public PortPropertyName Property => PortPropertyName.Empty;

        public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.None;

        /// <summary>
        /// An input without a default value must be set in each instance.
        /// </summary>
        public bool IsMandatory => defaultData == null;

        public bool IsExpandedByDefault => false;

        public bool AllowedSingleton { get; set; }

        public bool RequiresConditionalData => false;

        public AutoconnectHint AutoconnectHint => AutoconnectHint.Default;

        protected override VariantStartPort CreatePort() => new MacrofilterVariantInput(this);

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Inputs.FirstOrDefault(i => i.Name == Name);

        public override void SetProperties(string newName, PinDataType newType, string newTip, Data newDefaultData)
        {
            name = newName;
            dataType = newType;
            tip = newTip ?? string.Empty;
            defaultData = newDefaultData;
            ParentMacro?.ParentProgram?.SyncToMacroModification(ParentMacro);
        }

        public void NotifyForkChange() => ParentMacro?.ChangeService?.OnMacrofilterChanged(ParentMacro);

        public override VariantableStartPort FindSibling(ProgramModel clonedModel) => ParentMacro.FindSibling(clonedModel).FindInput(Name);

        public MacrofilterInput CloneDeep(Macrofilter parent) =>
            new MacrofilterInput(parent, Name, DataType, tip, defaultData?.CloneDepth()) { ExternalValue = ExternalValue, DataSourceLabel = DataSourceLabel, AllowedSingleton = AllowedSingleton };

        internal Struct ToAmr() => MacroPortAmr.Write("InputArg", Name, DataType, defaultData, ExternalValue);

        internal static MacrofilterInput FromAmr(Macrofilter parent, Struct data, bool loadHashes)
        {
            MacroPortAmr.Read(data, loadHashes, out var portName, out var type, out var value, out var external);
            return new MacrofilterInput(parent, portName, type, string.Empty, value) { ExternalValue = external };
        }

        public override void ReadAttributes(Amr.List attributes)
        {
            foreach (var attribute in attributes.Select(a => Attribute.FromStruct(a.asStruct())).Where(a => a != null && a.Parameter == Name))
                if (attribute.Type == AttributeType.InputHelp) tip = attribute.Value;
                else if (attribute.Type == AttributeType.LabelDataSource) DataSourceLabel = attribute.Value;
                else ParseAttribute(attribute);
        }

        public override void WriteAttributes(Amr.List attributes)
        {
            base.WriteAttributes(attributes);
            if (!string.IsNullOrEmpty(tip)) attributes.Add(Attribute.MakeStruct(AttributeType.InputHelp, Name, tip));
            if (!string.IsNullOrEmpty(DataSourceLabel)) attributes.Add(Attribute.MakeStruct(AttributeType.LabelDataSource, Name, DataSourceLabel));
        }
    }

    /// <summary>
    /// A property of a start port (e.g. "inPoint.X") given inside the macrofilter as a port of its own.
    /// </summary>
    public class MacrofilterStartPortProperty : MacrofilterInput
    {
        public enum StartPortSourceType { Input, Register }

        public MacrofilterStartPortProperty(VariantableStartPort basePort, PinDataType type, PortPropertyName property)
            : base(basePort.ParentMacro, basePort.Name + "." + property.ToString(), type, string.Empty, null)
        {
            this.basePort = basePort;
            Property = property;
        }

        private readonly VariantableStartPort basePort;

        public override VariantableStartPort BasePort => basePort;

        public PortPropertyName Property { get; }

        public override bool IsFork => false;

        protected override VariantStartPort CreatePort() => new MacrofilterVariantStartPortProperty(this);

        protected override VariantStartPort CreateDroppedNullabilityPort() => new DroppedNullabilityPropertyPort(this);

        public void Remove()
        {
            BeforeRemoved();
            ParentMacro.RemoveStartPortProperty(this);
        }

        public override VariantableStartPort FindSibling(ProgramModel clonedModel) => ParentMacro.FindSibling(clonedModel).FindStartPortProperty(Name);

        public new MacrofilterStartPortProperty CloneDeep(Macrofilter parent)
        {
            var basePort = BasePort is RegisterVariantableStartPort register ? (VariantableStartPort)parent.FindRegister(register.Register.Name).StartPort : parent.FindInput(BasePort.Name);
            return new MacrofilterStartPortProperty(basePort, DataType, Property);
        }

        internal new Struct ToAmr()
        {
            var result = Amr.Type.Env.NewData("InputProperty").asStruct();
            result["Name"].asString().Value = BasePort.Name;
            result["Property"].asString().Value = Property.ToString();
            return result;
        }

        internal static MacrofilterStartPortProperty FromAmr(Macrofilter parent, Struct data)
        {
            var baseName = data["Name"].asString().Value;
            VariantableStartPort basePort = (VariantableStartPort)parent.FindInput(baseName) ?? parent.FindRegister(baseName)?.StartPort;
            if (basePort == null) throw new ArgumentException($"Port {baseName} not found.");
            var property = (PortPropertyName)data["Property"].asString().Value;
            var type = basePort.DataType.GetProperty(property)?.Type ?? throw new ArgumentException($"Port {baseName} has no property {property}.");
            return new MacrofilterStartPortProperty(basePort, type, property);
        }

    }

    /// <summary>
    /// The start side of a register: the value of the previous iteration (or the default) inside the macrofilter.
    /// </summary>
    public class RegisterVariantableStartPort : VariantableStartPort
    {
        public RegisterVariantableStartPort(MacrofilterRegister register) : base(register.ParentMacro, register.Name, register.DataType) { Register = register; }

        public MacrofilterRegister Register { get; }

        public MacrofilterRegister Parent => Register;

        public override string Name => Register.Name;

        public override PinDataType DataType => Register.DataType;

        public override string ItemType => "Register";

        protected override VariantStartPort CreatePort() => new RegisterVariantStartPort(this);

        public override VariantableStartPort FindSibling(ProgramModel clonedModel) => ParentMacro.FindSibling(clonedModel).FindRegister(Name).StartPort;
    }

    /// <summary>
    /// A macrofilter-level port whose value each variant sets with its own end port (outputs and register end ports).
    /// </summary>
    public abstract class VariantableEndPort : IPortAttributesContainer
    {
        public string BackgroundImage { get; set; }

        public string CoordinateSystem { get; set; }

        public Attribute PluginConfig { get; set; }

        public List<PortChildrenData> ChildrenAttributes { get; set; } = new List<PortChildrenData>();

        public void ParseAttribute(Attribute attribute) => PortAttributesContainer.ParseAttribute(this, attribute);

        public void CopyAttributesFrom(IPortAttributesContainer container) => PortAttributesContainer.CopyAttributesFrom(this, container);

        public bool ContainsIdentifier(string identifier) => PortAttributesContainer.ContainsIdentifier(this, identifier);

        public void InitAttributes() => PortAttributesContainer.InitAttributes(this);

        protected readonly List<VariantEndPort> variants = new List<VariantEndPort>();
        protected string name;
        protected PinDataType dataType;
        protected string tip;
        protected Data defaultData;

        protected VariantableEndPort(Macrofilter parentMacro, string name, PinDataType dataType, string tip, Data defaultData, VariantableStartPort defaultSourceInput)
        {
            ParentMacro = parentMacro;
            this.name = name;
            this.dataType = dataType;
            this.tip = tip ?? string.Empty;
            this.defaultData = defaultData;
            DefaultSourceInput = defaultSourceInput;
        }

        public Macrofilter ParentMacro { get; protected set; }

        public ProgramModel ParentProgram => ParentMacro?.ParentProgram;

        public virtual string Name => name;

        public virtual PinDataType DataType => dataType;

        public string Tip => tip;

        public Data DefaultData => defaultData;

        public string ExternalValue { get; set; }

        /// <summary>
        /// The macrofilter input whose value an end port takes where no variant sets it.
        /// </summary>
        public VariantableStartPort DefaultSourceInput { get; protected set; }

        public virtual string ItemType => "Macrofilter output";

        public virtual string FullLocationDescription => ParentMacro.Name + "." + Name;

        public virtual bool IsValid => DataType != null && DataType.IsValid;

        public IList<VariantEndPort> Variants => variants.AsReadOnly();

        public bool IsConnected => variants.Any(v => v.IsConnected);

        protected readonly List<MacrofilterEndPortProperty> portProperties = new List<MacrofilterEndPortProperty>();

        /// <summary>
        /// The properties of the port (e.g. "outPoint.X") that a variant sets separately when it expands its end port.
        /// </summary>
        public IList<MacrofilterEndPortProperty> PortProperties
        {
            get
            {
                if (portProperties.Count == 0 && IsExpandable)
                    foreach (var property in DataType.GetProperties())
                        portProperties.Add(new MacrofilterEndPortProperty(this, property.Type, (PortPropertyName)property.Name));
                return portProperties;
            }
        }

        /// <summary>
        /// Whether the port's type is a structure whose fields can be set one by one.
        /// </summary>
        public bool IsExpandable => DataType != null && DataType.IsValid && !DataType.IsGeneric && DataType.GetProperties().Any();

        protected abstract VariantEndPort CreateVariantPort(MacrofilterVariant variant);

        /// <summary>
        /// The default source input of this port in a copy <paramref name="parent"/> of the macrofilter.
        /// </summary>
        protected VariantableStartPort SiblingSource(Macrofilter parent) =>
            DefaultSourceInput == null ? null : (VariantableStartPort)parent.FindInput(DefaultSourceInput.Name) ?? parent.FindRegister(DefaultSourceInput.Name)?.StartPort;

        public VariantEndPort GetVariantPort(MacrofilterVariant variant) => variants.FirstOrDefault(v => v.ParentMacroVariant == variant);

        public void AddVariant(MacrofilterVariant variant)
        {
            if (GetVariantPort(variant) == null)
                variants.Add(CreateVariantPort(variant));
        }

        public void RemoveVariant(MacrofilterVariant variant)
        {
            var port = GetVariantPort(variant);
            if (port == null) return;
            port.Disconnect();
            variants.Remove(port);
        }

        /// <summary>
        /// Checks the connections into the end ports again; true where some broke.
        /// </summary>
        public bool ReValidateSourcePorts()
        {
            bool broken = false;
            foreach (var connection in variants.Where(v => v.IsConnected).Select(v => v.Connection).ToList())
            {
                connection.Resync();
                broken |= connection.IsBroken;
            }
            return broken;
        }

        public virtual IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels) => variants.SelectMany(v => v.GetIssues(levels)).ToList();

        public void BeforeRemoved()
        {
            foreach (var port in variants)
                port.Disconnect();
        }

        public void SetProperties(string newName, PinDataType newType, string newTip, Data newDefaultData, VariantableStartPort newDefaultSourceInput)
        {
            name = newName;
            dataType = newType;
            tip = newTip ?? string.Empty;
            defaultData = newDefaultData;
            DefaultSourceInput = newDefaultSourceInput;
            foreach (var port in variants)
                port.RefreshType();
            ParentMacro?.ParentProgram?.SyncToMacroModification(ParentMacro);
        }

        public void ReadAttributes(Amr.List attributes)
        {
            foreach (var attribute in attributes.Select(a => Attribute.FromStruct(a.asStruct())).Where(a => a != null && a.Parameter == Name))
                if (attribute.Type == AttributeType.OutputHelp || attribute.Type == AttributeType.RegisterHelp) tip = attribute.Value;
                else ParseAttribute(attribute);
        }

        public void WriteAttributes(Amr.List attributes)
        {
            PortAttributesContainer.WriteAttributes(this, Name, attributes);
            if (!string.IsNullOrEmpty(tip))
                attributes.Add(Attribute.MakeStruct(this is MacrofilterOutput ? AttributeType.OutputHelp : AttributeType.RegisterHelp, Name, tip));
        }

        /// <summary>
        /// The same port in a deep copy of the program.
        /// </summary>
        public VariantableEndPort FindSibling(ProgramModel clonedModel)
        {
            var macro = ParentMacro.FindSibling(clonedModel);
            return (VariantableEndPort)macro.Outputs.FirstOrDefault(o => o.Name == Name) ?? macro.Registers.FirstOrDefault(r => r.Name == Name);
        }

        public override string ToString() => FullLocationDescription;
    }

    /// <summary>
    /// An output of a macrofilter: an output of its instances outside, one end port in each variant inside.
    /// </summary>
    public class MacrofilterOutput : VariantableEndPort, IRepoOutput
    {
        public MacrofilterOutput(Macrofilter parentMacro, string name, PinDataType dataType, string tip, Data defaultData, VariantableStartPort defaultSourceInput)
            : base(parentMacro, name, dataType, tip, defaultData, defaultSourceInput)
        {
            foreach (var variant in parentMacro.Variants)
                AddVariant(variant);
        }

        public PinDataType Type => DataType;
        public PortPropertyName Property => PortPropertyName.Empty;
        public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.None;
        public bool IsDiagnostic => Name.StartsWith("diag");
        public string[] PortsExpandedByDefault => new string[0];
        public string[] PersistentProperties => new string[0];
        public bool CanHideInResults => true;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Outputs.FirstOrDefault(o => o.Name == Name);

        protected override VariantEndPort CreateVariantPort(MacrofilterVariant variant) => new MacrofilterVariantOutput(this, variant);

        public MacrofilterOutput CloneDeep(Macrofilter parent) =>
            new MacrofilterOutput(parent, Name, DataType, Tip, DefaultData?.CloneDepth(), SiblingSource(parent)) { ExternalValue = ExternalValue };

        internal Struct ToAmr() => MacroPortAmr.Write("OutputArg", Name, DataType, DefaultData, ExternalValue);

        internal static MacrofilterOutput FromAmr(Macrofilter parent, Struct data, bool loadHashes)
        {
            MacroPortAmr.Read(data, loadHashes, out var portName, out var type, out var value, out var external);
            return new MacrofilterOutput(parent, portName, type, string.Empty, value, null) { ExternalValue = external };
        }
    }

    /// <summary>
    /// A register of a macrofilter: a value kept from one iteration to the next; its start port gives the kept value, the variants set the next one.
    /// </summary>
    public class MacrofilterRegister : VariantableEndPort, IForkablePort, ILabelablePort
    {
        public MacrofilterRegister(Macrofilter parentMacro, string name, PinDataType dataType, string tip, Data defaultData, VariantableStartPort defaultSourceInput)
            : base(parentMacro, name, dataType, tip, defaultData, defaultSourceInput)
        {
            StartPort = new RegisterVariantableStartPort(this);
            foreach (var variant in parentMacro.Variants)
                AddVariant(variant);
        }

        public RegisterVariantableStartPort StartPort { get; }

        public MacrofilterRegister EndPort => this;

        public override string ItemType => "Register";

        public bool IsFork => ReferenceEquals(ParentMacro?.Fork, this);

        public string DataSourceLabel { get => StartPort.DataSourceLabel; set => StartPort.DataSourceLabel = value; }

        public bool HasLabel => StartPort.HasLabel;

        /// <summary>
        /// The variants that set the register; the others keep its value.
        /// </summary>
        public IEnumerable<MacrofilterVariant> VariantsModifingRegister { get; set; }

        public bool HasConnectedStartPort => StartPort.IsConnected;

        public bool HasConnectedEndPort => IsConnected;

        protected override VariantEndPort CreateVariantPort(MacrofilterVariant variant) => new RegisterVariantEndPort(this, variant);

        public new RegisterVariantEndPort GetVariantPort(MacrofilterVariant variant) => (RegisterVariantEndPort)base.GetVariantPort(variant);

        public void NotifyForkChange() => ParentMacro?.ChangeService?.OnMacrofilterChanged(ParentMacro);

        public void BeforeRegisterRemoved()
        {
            StartPort.BeforeRemoved();
            BeforeRemoved();
        }

        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels, bool includeStartPort) => base.GetIssues(levels);

        public new MacrofilterRegister FindSibling(ProgramModel clonedModel) => ParentMacro.FindSibling(clonedModel).FindRegister(Name);

        public MacrofilterRegister CloneDeep(Macrofilter parent) =>
            new MacrofilterRegister(parent, Name, DataType, Tip, DefaultData?.CloneDepth(), SiblingSource(parent)) { ExternalValue = ExternalValue };

        internal Struct ToAmr() => MacroPortAmr.Write("InputArg", Name, DataType, DefaultData, ExternalValue);

        internal static MacrofilterRegister FromAmr(Macrofilter parent, Struct data, bool loadHashes)
        {
            MacroPortAmr.Read(data, loadHashes, out var portName, out var type, out var value, out var external);
            return new MacrofilterRegister(parent, portName, type, string.Empty, value, null) { ExternalValue = external };
        }
    }

    /// <summary>
    /// The stored form of a macrofilter port: "{Name, Type, Default}", the default as an r-value.
    /// </summary>
    internal static class MacroPortAmr
    {
        public static Struct Write(string typeName, string name, PinDataType type, Data defaultData, string externalValue)
        {
            var result = Amr.Type.Env.NewData(typeName).asStruct();
            result["Name"].asString().Value = name;
            result["Type"].asString().Value = type.GetFullTypeExpression();
            if (defaultData != null)
                result["Default"] = Amr.Type.WriteDataToRValue(defaultData, externalValue);
            return result;
        }

        public static void Read(Struct data, bool loadHashes, out string name, out PinDataType type, out Data value, out string externalValue)
        {
            name = data["Name"].asString().Value;
            type = new PinDataType(data["Type"].asString().Value);
            var rvalue = data["Default"];
            value = rvalue.IsNil || !type.IsValid ? null : Amr.Type.CreateDataFromRValue(type.ToAmrType(), rvalue.asStruct());
            externalValue = null;
        }
    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// A field of an output or register that the variants which expanded its end port set on their own.
    /// </summary>
    public class MacrofilterEndPortProperty : VariantableEndPort
    {
        public MacrofilterEndPortProperty(VariantableEndPort basePort, PinDataType type, PortPropertyName property)
            : base(basePort.ParentMacro, basePort.Name + "." + property.ToString(), type, string.Empty, null, null)
        {
            BasePort = basePort;
            Property = property;
        }

        public new VariantableEndPort BasePort { get; }

        public PortPropertyName Property { get; }

        protected override VariantEndPort CreateVariantPort(MacrofilterVariant variant) => new MacrofilterVariantEndPortProperty(this, variant);

        /// <summary>
        /// Gives <paramref name="variant"/> its end port of this property, listed with the variant's base end port.
        /// </summary>
        public void AddToVariant(MacrofilterVariant variant)
        {
            AddVariant(variant);
            var port = (MacrofilterVariantEndPortProperty)GetVariantPort(variant);
            var basePort = BasePort.GetVariantPort(variant);
            if (!basePort.VariantProperties.Contains(port))
                basePort.VariantProperties.Add(port);
        }

        public new void RemoveVariant(MacrofilterVariant variant)
        {
            var port = GetVariantPort(variant) as MacrofilterVariantEndPortProperty;
            if (port != null)
                BasePort.GetVariantPort(variant)?.VariantProperties.Remove(port);
            base.RemoveVariant(variant);
        }
    }
}
