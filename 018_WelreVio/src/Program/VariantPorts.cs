using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Program.Problems;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// The output inside a macrofilter that gives the value of one of its inputs, registers or their properties; shared by all variants.
    /// </summary>
    public class VariantStartPort : OutputPort
    {
        public VariantStartPort(VariantableStartPort parent) { Parent = parent; }

        public VariantableStartPort Parent { get; }

        public override string Name => Parent.Name;

        public override PinDataType DataType => Parent.DataType;

        public override string Identifier => ParentMacro.Name + "." + Name;

        public override string ItemType => Parent.ItemType;

        public override string FullLocationDescription => Parent.FullLocationDescription;

        public override bool IsValid => Parent.IsValid;

        public override Macrofilter ParentMacro => Parent.ParentMacro;

        public override ProgramModule ParentModule => ParentMacro?.ParentModule;

        public override MacrofilterVariant ParentMacroVariant => null;

        public override MacrofilterVariantSection ParentMacroSection => null;

        public override ProgramModel ParentProgram => ParentMacro?.ParentProgram;

        /// <summary>
        /// Whether the value comes from outside the macrofilter (an input), not from its own state (a register).
        /// </summary>
        public virtual bool IsVisibleOutsideMacro => !(Parent is RegisterVariantableStartPort);

        public override Port FindSibling(ProgramModel clonedModel) => Parent.FindSibling(clonedModel).Port;
    }

    public class MacrofilterVariantInput : VariantStartPort
    {
        public MacrofilterVariantInput(MacrofilterInput input) : base(input) { }

        public MacrofilterInput Input => (MacrofilterInput)base.Parent;

        public new MacrofilterInput Parent => Input;
    }

    public class RegisterVariantStartPort : VariantStartPort
    {
        public RegisterVariantStartPort(RegisterVariantableStartPort register) : base(register) { }

        public MacrofilterRegister Register => ((RegisterVariantableStartPort)Parent).Register;
    }

    public class MacrofilterVariantStartPortProperty : VariantStartPort
    {
        public MacrofilterVariantStartPortProperty(MacrofilterStartPortProperty property) : base(property) { }

        public new MacrofilterStartPortProperty Parent => (MacrofilterStartPortProperty)base.Parent;

        public VariantableStartPort BasePort => Parent.BasePort;

        public override PortPropertyName Property => Parent.Property;
    }

    /// <summary>
    /// The fork's value without its nillability, in the variants that run only when it is not Nil.
    /// </summary>
    public class DroppedNullabilityInputPort : VariantStartPort
    {
        public DroppedNullabilityInputPort(VariantableStartPort parent) : base(parent) { }

        public DroppedNullabilityInputPort(IForkablePort fork) : base(fork as VariantableStartPort ?? ((MacrofilterRegister)fork).StartPort) { }

        public override PinDataType DataType => Parent.DataType.GetBasicType();

        public override string Identifier => base.Identifier + "!";

        public override Port FindSibling(ProgramModel clonedModel) => Parent.FindSibling(clonedModel).PortWithDroppedNullability;
    }

    /// <summary>
    /// The input inside a variant that sets the variant's value of a macrofilter output, register or their property.
    /// </summary>
    public class VariantEndPort : AmrTypedInput, IPortAttributesContainer
    {
        public string BackgroundImage { get; set; }

        public string CoordinateSystem { get; set; }

        public Attribute PluginConfig { get; set; }

        public List<PortChildrenData> ChildrenAttributes { get; set; } = new List<PortChildrenData>();

        public void ParseAttribute(Attribute attribute) => PortAttributesContainer.ParseAttribute(this, attribute);

        public void CopyAttributesFrom(IPortAttributesContainer container) => PortAttributesContainer.CopyAttributesFrom(this, container);

        public bool ContainsIdentifier(string identifier) => PortAttributesContainer.ContainsIdentifier(this, identifier);

        public void InitAttributes() => PortAttributesContainer.InitAttributes(this);

        private readonly MacrofilterVariant variant;
        private bool isHidden;

        public VariantEndPort(VariantableEndPort parent, MacrofilterVariant variant)
            : base(new EndPortRepoInput(parent), PinDataType.Undefined)
        {
            Parent = parent;
            this.variant = variant;
        }

        public VariantableEndPort Parent { get; }

        public override string Name => Parent.Name;

        public override string ItemType => Parent.ItemType;

        public override string FullLocationDescription => variant.FullLocationDescription + "." + Name;

        public override Macrofilter ParentMacro => Parent.ParentMacro;

        public override ProgramModule ParentModule => ParentMacro?.ParentModule;

        public override MacrofilterVariant ParentMacroVariant => variant;

        public override MacrofilterVariantSection ParentMacroSection => null;

        public override ProgramModel ParentProgram => ParentMacro?.ParentProgram;

        public override IAmrInputsContainer ParentContainer => variant;

        /// <summary>
        /// The ports of the fields this end port is split into when expanded.
        /// </summary>
        public List<MacrofilterVariantEndPortProperty> VariantProperties { get; } = new List<MacrofilterVariantEndPortProperty>();

        /// <summary>
        /// The variant maps a constant value to the port (instead of a connection).
        /// </summary>
        public bool HasConstValueMapped { get; set; }

        public override bool IsExpanded { get; internal set; }

        public override bool IsHiddable => false;

        public override bool IsInternal { get; set; }

        public override bool IsHidden { get => isHidden; set => isHidden = value; }

        public override void OnDefaultDataChanged() => ParentProgram?.ChangeService?.OnVariantEndPortDefaultDataChanged(this);

        internal void RefreshType()
        {
            dataType = Parent.DataType;
            RefreshDefaultDataType();
            Connection?.Resync();
        }

        public void RefreshConnectionMode() => Connection?.Resync();

        public void PrepareForExecution() { }

        public void ResetExecutionState() { }

        public void ReadAttributes(Amr.List attributes) => PortAttributesContainer.ReadAttributes(this, Name, attributes);

        public void WriteAttributes(Amr.List attributes) => PortAttributesContainer.WriteAttributes(this, Name, attributes);

        public override Port FindSibling(ProgramModel clonedModel)
        {
            var macro = ParentMacro.FindSibling(clonedModel);
            var clonedVariant = macro.FindVariant(variant.Label);
            return clonedVariant.VariantEndPorts.FirstOrDefault(p => p.Name == Name);
        }

        /// <summary>
        /// An end port seen as a repository input of its type, with the port's default.
        /// </summary>
        private class EndPortRepoInput : IRepoInput
        {
            private readonly VariantableEndPort port;

            public EndPortRepoInput(VariantableEndPort port) { this.port = port; }

            public string Name => port.Name;
            public string Tip => port.Tip;
            public PinDataType Type => port.DataType;
            public PortPropertyName Property => PortPropertyName.Empty;
            public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.None;
            public bool IsValid => port.IsValid;
            public Data DefaultData => port.DefaultData;
            public bool IsMandatory => false;
            public bool IsExpandedByDefault => false;
            public bool AllowedSingleton { get; set; }
            public bool RequiresConditionalData => false;
            public AutoconnectHint AutoconnectHint => AutoconnectHint.None;
            public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => this;
        }
    }

    public class MacrofilterVariantOutput : VariantEndPort
    {
        public MacrofilterVariantOutput(MacrofilterOutput output, MacrofilterVariant variant) : base(output, variant) { }

        public MacrofilterOutput Output => (MacrofilterOutput)base.Parent;

        public new MacrofilterOutput Parent => Output;

        /// <summary>
        /// The start port of the output's default source input, which gives the value where the variant sets none.
        /// </summary>
        public VariantStartPort DefaultSourceInputVariant => Output.DefaultSourceInput?.Port;
    }

    public class RegisterVariantEndPort : VariantEndPort
    {
        public RegisterVariantEndPort(MacrofilterRegister register, MacrofilterVariant variant) : base(register, variant) { }

        public MacrofilterRegister Register => (MacrofilterRegister)base.Parent;

        public new MacrofilterRegister Parent => Register;
    }

    public class MacrofilterVariantEndPortProperty : VariantEndPort
    {
        public MacrofilterVariantEndPortProperty(MacrofilterEndPortProperty property, MacrofilterVariant variant) : base(property, variant) { }

        public MacrofilterEndPortProperty PropertyPort => (MacrofilterEndPortProperty)Parent;

        public override PortPropertyName Property => PropertyPort.Property;

        /// <summary>
        /// The end port this is a field of, in the same variant.
        /// </summary>
        public VariantEndPort BaseVariantPort => PropertyPort.BasePort.GetVariantPort(ParentMacroVariant);

        public string ParentName => PropertyPort.BasePort.Name;

    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// An input outside the macrofilters (an HMI input) that program outputs connect to.
    /// </summary>
    public class ExternalInputPort : InputPort
    {
        private readonly ProgramModel program;
        private readonly string name;
        private readonly PinDataType dataType;

        public ExternalInputPort(ProgramModel program, string name, PinDataType dataType)
        {
            this.program = program;
            this.name = name;
            this.dataType = dataType;
        }

        public override string Name => name;
        public override PinDataType DataType => dataType;
        public override string ItemType => "HMI input";
        public override Macrofilter ParentMacro => null;
        public override ProgramModule ParentModule => null;
        public override MacrofilterVariant ParentMacroVariant => null;
        public override MacrofilterVariantSection ParentMacroSection => null;
        public override ProgramModel ParentProgram => program;

        /// <summary>
        /// The same input for another program (a deep copy).
        /// </summary>
        public ExternalInputPort CloneDeep(ProgramModel clonedModel) => new ExternalInputPort(clonedModel, name, dataType);

        public override Port FindSibling(ProgramModel clonedModel) => CloneDeep(clonedModel);
    }
}
