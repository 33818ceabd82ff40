using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Amr;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// An input of a native filter, as the filter library describes it: "{Name, Type, Default, Tip}", the default as an r-value.
    /// </summary>
    public class FilterRepoInput : IRepoInput
    {
        public string Name { get; protected set; }
        public string Tip { get; protected set; }
        public PinDataType Type { get; protected set; }
        public PortPropertyName Property { get; protected set; } = PortPropertyName.Empty;
        public PortDefaultHiddenState DefaultHiddenState { get; private set; } = PortDefaultHiddenState.Visible;
        public virtual bool IsValid => Type != null && Type.IsValid;
        public Data DefaultData { get; protected set; }
        public bool IsMandatory => DefaultData == null;
        public bool IsExpandedByDefault { get; set; }
        public bool AllowedSingleton { get; set; }
        public bool RequiresConditionalData { get; set; }
        public AutoconnectHint AutoconnectHint { get; set; } = AutoconnectHint.Default;

        public void SetDefaultHiddenState(PortDefaultHiddenState state) => DefaultHiddenState = state;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Inputs.FirstOrDefault(i => i.Name == Name && i.Property.Equals(Property));

        public static FilterRepoInput FromAmr(Struct data)
        {
            var input = new FilterRepoInput { Name = data["Name"].asString().Value, Type = new PinDataType(data["Type"].asString().Value) };
            input.Tip = data.HasField("Tip") ? data["Tip"].asString().Value : string.Empty;
            if (data.HasField("Default") && !data["Default"].IsNil && input.Type.IsValid && !input.Type.IsGeneric)
                input.DefaultData = Amr.Type.CreateDataFromRValue(input.Type.ToAmrType(), data["Default"].asStruct());
            return input;
        }

        public override string ToString() => Name;
    }

    /// <summary>
    /// An output of a native filter, as the filter library describes it: "{Name, Type, Tip}".
    /// </summary>
    public class FilterRepoOutput : IRepoOutput
    {
        public string Name { get; protected set; }
        public string Tip { get; protected set; }
        public PinDataType Type { get; protected set; }
        public PortPropertyName Property { get; protected set; } = PortPropertyName.Empty;
        public PortDefaultHiddenState DefaultHiddenState { get; private set; } = PortDefaultHiddenState.Visible;
        public virtual bool IsValid => Type != null && Type.IsValid;
        public bool IsDiagnostic => Name.StartsWith("diag");
        public string[] PortsExpandedByDefault { get; set; } = new string[0];
        public string[] PersistentProperties { get; set; } = new string[0];
        public bool CanHideInResults => true;
        public bool LabeledByDefault { get; set; }

        public void SetDefaultHiddenState(PortDefaultHiddenState state) => DefaultHiddenState = state;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Outputs.FirstOrDefault(o => o.Name == Name && o.Property.Equals(Property));

        public static FilterRepoOutput FromAmr(Struct data) => new FilterRepoOutput
        {
            Name = data["Name"].asString().Value,
            Type = new PinDataType(data["Type"].asString().Value),
            Tip = data.HasField("Tip") ? data["Tip"].asString().Value : string.Empty
        };

        public override string ToString() => Name;
    }

    /// <summary>
    /// An input that a saved instance has but its filter type no longer does: it keeps the value until the user removes it.
    /// </summary>
    public class FilterRepoZombieInput : FilterRepoInput
    {
        public FilterRepoZombieInput(string name, PortPropertyName property, PinDataType type, Data defaultData)
        {
            Name = name;
            Property = property;
            Type = type ?? PinDataType.UnknownType;
            DefaultData = defaultData;
            Tip = string.Empty;
        }

        public override bool IsValid => false;

        public void SetName(string name) => Name = name;

        public static FilterRepoZombieInput FromInput(IRepoInput input, string name) => new FilterRepoZombieInput(name, input.Property, input.Type, input.DefaultData);

        public static FilterRepoZombieInput FromAmr(Struct data) =>
            new FilterRepoZombieInput(data["Name"].asString().Value, (PortPropertyName)(data.HasField("Property") ? data["Property"].asString().Value : string.Empty), null, null);
    }

    /// <summary>
    /// An output that a saved instance has but its filter type no longer does: it keeps its connections until the user removes it.
    /// </summary>
    public class FilterRepoZombieOutput : FilterRepoOutput
    {
        public FilterRepoZombieOutput(string name, PortPropertyName property, PinDataType type = null)
        {
            Name = name;
            Property = property;
            Type = type ?? PinDataType.UnknownType;
            Tip = string.Empty;
        }

        public override bool IsValid => false;

        public void SetName(string name) => Name = name;

        public static FilterRepoZombieOutput FromOutput(IRepoOutput output, string name) => new FilterRepoZombieOutput(name, output.Property, output.Type);

        public static FilterRepoZombieOutput FromAmr(Struct data) =>
            new FilterRepoZombieOutput(data["Name"].asString().Value, (PortPropertyName)(data.HasField("Property") ? data["Property"].asString().Value : string.Empty));
    }

    /// <summary>
    /// The input of one field of an expanded structure input ("inPoint.X").
    /// </summary>
    public class FilterInstanceVirtualRepoInput : IRepoInput
    {
        public FilterInstanceVirtualRepoInput(IRepoInput baseRepo, string property, PinDataType parentFilterTypeParam)
        {
            BaseRepo = baseRepo;
            Property = (PortPropertyName)property;
            var baseType = StructAnalyzer.GetBasePortType(baseRepo.Type, parentFilterTypeParam);
            Type = baseType.GetProperty(Property)?.Type ?? PinDataType.UnknownType;
        }

        public IRepoInput BaseRepo { get; }
        public string Name => BaseRepo.Name + "." + Property.ToString();
        public string Tip => BaseRepo.Tip;
        public PinDataType Type { get; }
        public PortPropertyName Property { get; }
        public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.Visible;
        public bool IsValid => BaseRepo.IsValid && Type.IsValid;
        public Data DefaultData { get; private set; }
        public bool IsMandatory => false;
        public bool IsExpandedByDefault => false;
        public bool AllowedSingleton { get; set; }
        public bool RequiresConditionalData => false;
        public AutoconnectHint AutoconnectHint => AutoconnectHint.None;

        /// <summary>
        /// The field's value taken from the base input's value.
        /// </summary>
        public void SetDefaultData(Data data) => DefaultData = data;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem)
        {
            var baseInput = BaseRepo.GetCounterpartInOtherRepoItem(repoItem) as IRepoInput;
            return baseInput == null ? null : new FilterInstanceVirtualRepoInput(baseInput, Property.ToString(), null);
        }
    }

    /// <summary>
    /// The filter type of an instance whose filter is not in the repository: it keeps the instance and its values so the program still loads.
    /// </summary>
    public class UnknownRepoItem : IRepoItem
    {
        public UnknownRepoItem(string name, bool isTemplate = false)
        {
            Name = name;
            IsTemplate = isTemplate;
        }

        public UnknownRepoItem(IRepoItem lost) : this(lost.Name, lost.IsTemplate) { }

        public string Name { get; }
        public string Tip => string.Empty;
        public string UsageTip => string.Empty;
        public string Hints => string.Empty;
        public string Category => string.Empty;
        public string LibraryCategoryName => string.Empty;
        public string Tags => string.Empty;
        public RepoGroupDescription Group => RepoGroupDescription.Empty;
        public MacroAccess Access => MacroAccess.Public;
        public FilterType FilterType => FilterType.Undefined;
        public FilterKind FilterKind => FilterKind.UnknownFilter;
        public UserLevel UserLevel => UserLevel.Undefined;
        public MacrofilterVariantSectionType? DefaultSection => null;
        public bool CanRerun => false;
        public bool IsTemplate { get; }
        public bool IsValid => false;
        public bool IsGrabImage => false;
        public bool IsReversible => false;
        public bool IsArrayExecutionAllowed => false;
        public Image Icon16 => null;
        public Image Icon24 => null;
        public Image Icon32 => null;
        public Image Icon48 => null;
        public IList<IRepoInput> Inputs { get; } = new List<IRepoInput>();
        public IList<IRepoOutput> Outputs { get; } = new List<IRepoOutput>();
        public IEnumerable<IRepoInput> AutoconnectableInputs => Enumerable.Empty<IRepoInput>();
        public bool CanUseInSection(MacrofilterVariantSectionType sectionType) => true;
        public override string ToString() => Name;
    }

    /// <summary>
    /// A comment block: a note in a section, with no ports.
    /// </summary>
    public class CommentBlockRepoItem : CustomFilterType
    {
        internal const string AmrTypeName = "CommentBlock";

        public override string Name => "Comment";

        public override FilterKind FilterKind => FilterKind.CommentBlock;

        public override FilterType FilterType => FilterType.Other;

        protected override IList<IRepoInput> InternalGetInputs() => new List<IRepoInput>();

        protected override IList<IRepoOutput> InternalGetOutputs() => new List<IRepoOutput>();

        protected internal override void ChangeUserType(PinDataType oldType, PinDataType newType) { }

        public override Struct ToAmr() => Amr.Type.Env.NewData(AmrTypeName).asStruct();

        public override CustomFilterType Clone(FilterInstance newInstance)
        {
            var clone = new CommentBlockRepoItem();
            clone.SetParentInstance(newInstance, true);
            return clone;
        }
    }

    /// <summary>
    /// A module whose file could not be loaded: it keeps its place (path) in the program.
    /// </summary>
    public class NotLoadedProgramModuleDummy : ProgramModule
    {
        public NotLoadedProgramModuleDummy(ProgramModel program, string path) : base(program, path, null) { }
    }
}
