using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// A section of a macrofilter variant (ACQUIRE, PROCESS, FINALIZE) or of the macrofilter itself
    /// (INITIALIZE): the filter instances it runs, in order.
    /// </summary>
    public class MacrofilterVariantSection : IDescribedItem
    {
        internal const string AmrTypeName = "Section";

        protected readonly List<FilterInstance> instances = new List<FilterInstance>();
        private readonly MacrofilterVariant parentVariant;
        private readonly Macrofilter parentMacro;

        public MacrofilterVariantSection(MacrofilterVariant parentVariant, Macrofilter parentMacro, MacrofilterVariantSectionType sectionType)
        {
            this.parentVariant = parentVariant;
            this.parentMacro = parentMacro ?? throw new ArgumentNullException(nameof(parentMacro));
            SectionType = sectionType;
        }

        /// <summary>
        /// A copy of <paramref name="stencil"/> for a cloned variant; the connections are cloned afterwards.
        /// </summary>
        public MacrofilterVariantSection(MacrofilterVariantSection stencil, MacrofilterVariant parentVariant, Macrofilter parentMacro)
            : this(parentVariant, parentMacro, stencil.SectionType)
        {
            foreach (var instance in stencil.instances)
                instances.Add(instance.CloneDeep(this));
        }

        public MacrofilterVariantSectionType SectionType { get; }

        public IList<FilterInstance> Instances => instances.AsReadOnly();

        public bool HasParentVariant => parentVariant != null;

        public MacrofilterVariant ParentVariant => parentVariant;

        public Macrofilter ParentMacro => parentMacro;

        public ProgramModule ParentModule => parentMacro.ParentModule;

        public ProgramModel ParentProgram => parentMacro.ParentProgram;

        public ProgramChangeService ChangeService => parentMacro.ChangeService;

        public bool IsInitialize => SectionType == MacrofilterVariantSectionType.Initialize;

        public bool IsAcquire => SectionType == MacrofilterVariantSectionType.Acquire;

        public bool IsExecute => SectionType == MacrofilterVariantSectionType.Process;

        public bool IsFinalize => SectionType == MacrofilterVariantSectionType.Finalize;

        /// <summary>
        /// PROCESS is always shown; the other sections where the macrofilter shows its sections or they hold instances.
        /// </summary>
        public bool Visible => IsExecute || instances.Count > 0 || parentMacro.SectionsVisibility == SectionsVisibility.Visible;

        public string Name => SectionType.ToString().ToUpperInvariant();

        public string ItemType => "Section";

        public string ShortLocationDescription => SectionType.ToString().ToUpperInvariant();

        public string FullLocationDescription => (HasParentVariant ? parentVariant.FullLocationDescription : parentMacro.FullLocationDescription) + " / " + ShortLocationDescription;

        /// <summary>
        /// Connections that end in the instances of this section.
        /// </summary>
        public IEnumerable<Connection> Connections => instances.SelectMany(i => i.Inputs).Where(i => i.IsConnected).Select(i => i.Connection).ToList();

        public bool ContainedByVariant(MacrofilterVariant variant) => parentVariant == variant;

        public int FindInstanceIndex(FilterInstance instance) => instances.IndexOf(instance);

        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels) =>
            instances.SelectMany(i => i.GetIssues(levels)).Concat(Connections.SelectMany(c => c.GetIssues(levels))).ToList();

        /// <summary>
        /// Whether an instance of <paramref name="item"/> may stand here; <paramref name="error"/> tells why not.
        /// </summary>
        public bool CanAddInstance(IRepoItem item, out string error)
        {
            error = string.Empty;
            if (item == null)
            {
                error = "No filter type.";
                return false;
            }
            if (!item.CanUseInSection(SectionType))
            {
                error = $"Filter {item.Name} cannot be used in the {ShortLocationDescription} section.";
                return false;
            }
            if (item is Macrofilter macro && parentMacro.CheckInstanceMacroLoop(macro))
            {
                error = $"Macrofilter {macro.Name} cannot be used inside itself.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Creates an instance of <paramref name="item"/> at <paramref name="index"/> (the end where out of range).
        /// </summary>
        public FilterInstance AddInstanceAt(IRepoItem item, PinDataType typeParam, int index, bool autoconnect, PortVisibilityLevel visibility)
        {
            var instance = new FilterInstance(item, typeParam, this);
            InternalAddInstance(instance, index, null);
            if (autoconnect)
                Autoconnect.AutoconnectExtensions.Autoconnect(instance, out _);
            return instance;
        }

        /// <summary>
        /// Puts an instance into the section and reports it; <paramref name="instanceModesMap"/> (macrofilter instances moved by a conversion) is not needed here.
        /// </summary>
        internal void InternalAddInstance(FilterInstance instance, int index, Dictionary<MacrofilterInstance, MacrofilterInstance> instanceModesMap)
        {
            InternalInsertInstance(instance, index);
            ChangeService?.OnInstanceAdded(instance);
            ChangeService?.AddAffectedMacro(parentMacro);
        }

        internal void InternalInsertInstance(FilterInstance instance, int index)
        {
            if (index < 0 || index > instances.Count)
                index = instances.Count;
            instance.ParentSection = this;
            instances.Insert(index, instance);
        }

        /// <summary>
        /// Appends instances made for this section (code generation moves them in).
        /// </summary>
        public void AddRangeFilters(IEnumerable<FilterInstance> filters)
        {
            foreach (var filter in filters.ToList())
                InternalInsertInstance(filter, instances.Count);
        }

        public void RemoveInstance(FilterInstance instance)
        {
            if (!instances.Contains(instance)) return;
            ChangeService?.OnBeforeInstanceRemove(instance);
            instance.RemoveAllConnections();
            instances.Remove(instance);
            ChangeService?.OnInstanceRemoved(instance);
            ChangeService?.AddAffectedMacro(parentMacro);
        }

        internal void InternalRemoveInstance(FilterInstance instance) => instances.Remove(instance);

        public void Clear() => instances.Clear();

        public void RefreshInstanceModes()
        {
            foreach (var instance in instances)
                instance.RefreshInstanceMode();
        }

        public void InvalidateBreakpoints()
        {
            foreach (var instance in instances)
                instance.ExecutionBreakPointLocation = ExecutionBreakPointLocation.None;
        }

        /// <summary>
        /// The same section in a deep copy of the program.
        /// </summary>
        public MacrofilterVariantSection FindSibling(ProgramModel clonedModel)
        {
            var macro = parentMacro.FindSibling(clonedModel);
            return HasParentVariant ? FindSibling(macro.FindVariant(parentVariant.Label), this) : macro.SectionInitialization;
        }

        /// <summary>
        /// The section of <paramref name="variant"/> that matches <paramref name="section"/> (the macrofilter's INITIALIZE for an INITIALIZE section).
        /// </summary>
        public MacrofilterVariantSection FindSibling(MacrofilterVariant variant, MacrofilterVariantSection section) =>
            section.IsInitialize ? variant.ParentMacro.SectionInitialization : variant.Sections.First(s => s.SectionType == section.SectionType);

        internal Struct ToAmr(Predicate<Connection> connectionMatch, bool storeAttributes)
        {
            var result = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            var list = result["Instances"].asList();
            foreach (var instance in instances)
                list.Add(instance.ToAmr(connectionMatch, storeAttributes));
            return result;
        }

        /// <summary>
        /// Loads the instances of a stored section; <paramref name="identifiers"/> maps the identifiers of outputs already loaded, for connecting inputs.
        /// </summary>
        internal void LoadSectionInstances(Struct section, Dictionary<string, OutputPort> identifiers)
        {
            foreach (var item in section["Instances"].asList())
            {
                var instance = FilterInstance.FromAmr(item.asStruct(), this);
                InternalInsertInstance(instance, instances.Count);
                instance.InitPortsFromAmr(item.asStruct(), identifiers, true);
            }
        }

        public override string ToString() => FullLocationDescription;
    }

    /// <summary>
    /// The INITIALIZE section of a macrofilter: shared by all its variants.
    /// </summary>
    public class MacrofilterInitializeSection : MacrofilterVariantSection
    {
        public MacrofilterInitializeSection(Macrofilter parentMacro) : base(null, parentMacro, MacrofilterVariantSectionType.Initialize) { }

        public MacrofilterInitializeSection(MacrofilterInitializeSection stencil, Macrofilter parentMacro) : base(stencil, null, parentMacro) { }

        public bool IsValid() => instances.All(i => i.IsValid);

        /// <summary>
        /// Repeats the connections of the <paramref name="stencil"/> section between the cloned instances.
        /// </summary>
        internal void CloneConnections(MacrofilterInitializeSection stencil)
        {
            for (int i = 0; i < stencil.instances.Count && i < instances.Count; i++)
                foreach (var input in stencil.instances[i].Inputs.Where(input => input.IsConnected))
                {
                    var source = stencil.instances.IndexOf((input.Connection.SourcePort as FilterInstanceOutput)?.ParentFilter);
                    if (source < 0) continue;
                    var output = instances[source].FindOutput(input.Connection.SourcePort.Name);
                    var destination = instances[i].FindInput(input.Name);
                    if (output != null && destination != null)
                        Connection.CloneConnection(input.Connection, output, destination, ParentProgram);
                }
        }

        /// <summary>
        /// Removes the connections that come into this section from outside it (INITIALIZE runs before any variant).
        /// </summary>
        internal void RemoveForeignConnections()
        {
            foreach (var connection in Connections.Where(c => c.SourcePort.ParentMacroSection != this && !(c.SourcePort is GlobalParameterBase)).ToList())
                connection.Remove();
        }
    }

    /// <summary>
    /// The label of a macrofilter variant: the fork value that selects it, Nil, or the default variant.
    /// </summary>
    public struct VariantLabel : IEquatable<VariantLabel>
    {
        private readonly Data value;
        private readonly bool isDefault;

        public static readonly VariantLabel Default = new VariantLabel(null, true);

        public static readonly VariantLabel Nil = new VariantLabel(new Amr.Null(), false);

        private VariantLabel(Data value, bool isDefault)
        {
            this.value = value;
            this.isDefault = isDefault;
        }

        public VariantLabel(Data value, PinDataType forkType) : this(value, false) { }

        /// <summary>
        /// The same label for a fork of another type: the value converted by its text where it can be.
        /// </summary>
        public VariantLabel(ref VariantLabel label, PinDataType newForkType)
        {
            isDefault = label.isDefault;
            value = label.value;
            if (!isDefault && value != null && !value.IsNil && newForkType != null && newForkType.IsValid && label.TryGetAmrValue(newForkType, out var converted, out _))
                value = converted;
        }

        public bool IsDefault => isDefault;

        public bool IsNil => !isDefault && (value == null || value.IsNil);

        public bool HasValue => !isDefault && !IsNil;

        /// <summary>
        /// The label as text ("default", "Nil" or the value).
        /// </summary>
        public string Value => isDefault ? "default" : IsNil ? "Nil" : value.ToString();

        public Data GetAmrValue(PinDataType forkType)
        {
            if (!TryGetAmrValue(forkType, out var data, out var error))
                throw new InvalidOperationException(error);
            return data;
        }

        public bool TryGetAmrValue(PinDataType forkType, out Data data, out string exception)
        {
            data = null;
            exception = null;
            if (isDefault)
            {
                exception = "The default variant has no value.";
                return false;
            }
            try
            {
                var type = forkType.GetBasicType().ToAmrType();
                if (IsNil)
                    data = forkType.ToAmrType().NewData();
                else if (value.Type.Name == type.Name)
                    data = value.CloneDepth();
                else
                    data = ParseValue(type, value.ToString());
                return true;
            }
            catch (Exception ex)
            {
                exception = ex.Message;
                return false;
            }
        }

        private static Data ParseValue(Amr.Type type, string text)
        {
            var data = type.NewData();
            switch (data)
            {
                case Amr.Bool b: b.Value = bool.Parse(text); return data;
                case Amr.Int i: i.Value = int.Parse(text); return data;
                case Amr.Long l: l.Value = long.Parse(text); return data;
                case Amr.String s: s.Value = text; return data;
                case Amr.Enum _: return new Amr.Enum(type, text);
                default: throw new FormatException($"Value '{text}' is not a label of type {type.Name}.");
            }
        }

        public bool IsValidForType(PinDataType forkType) => isDefault || (IsNil ? forkType.IsNillable : TryGetAmrValue(forkType, out _, out _));

        public Data ToAmr(PinDataType forkType) => Amr.Type.WriteDataToRValue(isDefault ? new Amr.String(Value) : GetAmrValue(forkType));

        public static VariantLabel FromAmr(Struct rvalue, PinDataType forkType)
        {
            try
            {
                return new VariantLabel(Amr.Type.CreateDataFromRValue(forkType.ToAmrType(), rvalue), forkType);
            }
            catch (Exception)
            {
                return Default;
            }
        }

        public bool Equals(VariantLabel other) => isDefault == other.isDefault && Value == other.Value;

        public override bool Equals(object obj) => obj is VariantLabel other && Equals(other);

        public override int GetHashCode() => Value.GetHashCode();

        public static bool operator ==(VariantLabel a, VariantLabel b) => a.Equals(b);

        public static bool operator !=(VariantLabel a, VariantLabel b) => !a.Equals(b);

        /// <summary>
        /// Compares the label with its text (see Value).
        /// </summary>
        public static bool operator ==(VariantLabel a, string b) => a.Value == b;

        public static bool operator !=(VariantLabel a, string b) => a.Value != b;

        public override string ToString() => Value;
    }

    public static class MacrofilterExtensions
    {
        /// <summary>
        /// The filter instances of a macrofilter: INITIALIZE first, then each variant's; with <paramref name="recursive"/> also those of the macrofilters it calls.
        /// </summary>
        public static IEnumerable<FilterInstance> EnumerateInstances(this Macrofilter macrofilter, bool recursive)
        {
            var own = macrofilter.SectionInitialization.Instances.Concat(macrofilter.Variants.SelectMany(v => v.Instances)).ToList();
            if (!recursive)
                return own;
            var visited = new HashSet<Macrofilter> { macrofilter };
            var result = new List<FilterInstance>(own);
            foreach (var called in own.Select(i => i.FilterType).OfType<Macrofilter>())
                if (visited.Add(called))
                    result.AddRange(called.EnumerateInstances(true));
            return result;
        }
    }
}
