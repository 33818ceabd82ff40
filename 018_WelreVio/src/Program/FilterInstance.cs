/*
 * Models one placed use of a filter type inside a macrofilter variant section: one input and one
 * output object per port of that type, plus virtual property ports and zombie ports for data that
 * no longer fits the type. Loading runs FromAmr to resolve the type or put a placeholder in its
 * place, then InitPortsFromAmr to restore values, connections and property ports, and ToAmr writes
 * the same shape back. The instance's ConnectionMode combines its inputs' modes with its own
 * flags. Changes of type or type parameter go through ResyncFilterType, which rebuilds both port
 * lists while keeping matched ports. Edits run inside ChangeService transactions, with undo
 * actions recorded when the undo engine is active.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TallaRo;
using WelreVio;
using WelreVio.Expressions;
using WelreVio.ProgramAnalysis;
using WelreVio.Program.Problems;
using WelreVio.Repository;
using WelreVio.UndoEngine;
using ZENLEVIO.Common;

namespace WelreVio.Program;

[DebuggerDisplay("{FullLocationDescription} ({GetType().Name, nq})")]
public class FilterInstance : IAmrInputsContainer, IDescribedItem, ISiblingFinder<FilterInstance>, IValidatableItem
{
	/// <summary>
	/// Shape of bool.TryParse and similar parsers, so HasAttribute can turn an attribute's string
	/// value into a typed value before comparing it.
	/// </summary>
	private delegate bool TryParse<T>(string text, out T value);

	/// <summary>
	/// Name of the Amr struct type that ToAmr looks up to build the serialized form of an instance.
	/// </summary>
	internal const string AmrTypeName = "Instance";

	/// <summary>
	/// Repo type behind this instance. It can be an UnknownRepoItem placeholder when the name or
	/// type parameter could not be resolved, and for a CustomFilterType it is a clone owned by this
	/// instance rather than the shared repo item.
	/// </summary>
	private IRepoItem filterType;

	/// <summary>
	/// Null for non-template types. For template types the constructor requires a value, and
	/// ResyncFilterType puts PinDataType.Uninstantiated in place of a missing one.
	/// </summary>
	private PinDataType typeParam;

	/// <summary>
	/// Kept non-null: the Comment setter maps null to an empty string.
	/// </summary>
	private string comment = string.Empty;

	/// <summary>
	/// Cached result of CalculateInstanceMode, read through InstanceMode and updated only by
	/// RefreshInstanceMode, by the constructors and by the clone constructor's copy.
	/// </summary>
	private ConnectionMode resultingInstanceMode;

	/// <summary>
	/// Zero means the instance has no executor item; PrepareForExecution fills it, and
	/// ResetExecutionState and comment blocks set it back to zero.
	/// </summary>
	private IntPtr executorInstancePtr = IntPtr.Zero;

	private ExecutionBreakPointLocation executionBreakPointLocation;

	/// <summary>
	/// Folded into the instance mode as the Disabled flag by CalculateInstanceMode, and also
	/// checked directly by IsEffectivelyDisabled.
	/// </summary>
	private bool isManuallyDisabled;

	/// <summary>
	/// Folded into the instance mode as the Diagnostic flag; toggling it causes RefreshInstanceMode
	/// to notify outputs of their diagnostic mode.
	/// </summary>
	private bool isMarkedAsDiagnostic;

	/// <summary>
	/// After ResyncFilterType the order is: repo-declared inputs in repo order, then virtual
	/// property inputs of expanded ports, then zombie inputs left over from a previous type.
	/// </summary>
	protected List<FilterInstanceInput> inputs;

	/// <summary>
	/// Repo-declared outputs come first in repo order, followed by virtual property outputs and
	/// zombies; ResyncInstanceToRepoType and AddVirtualOutputInternal re-sort the list with
	/// FilterOutputsComparer.
	/// </summary>
	protected List<FilterInstanceOutput> outputs;

	/// <summary>
	/// Cached answer to whether any virtual output is a status port; recomputed by
	/// UpdateHasStatusPorts after the output list changes.
	/// </summary>
	private bool hasStatusPorts;

	/// <summary>
	/// Set by BeforeInstanceRemove and not cleared anywhere in this class.
	/// </summary>
	internal bool IsBeingRemoved { get; private set; }

	public ExecutionBreakPointLocation ExecutionBreakPointLocation
	{
		get
		{
			return executionBreakPointLocation;
		}
		set
		{
			// Notifies the change service only on a real change, passing both the previous and the
			// new location so listeners can update both spots.
			if (executionBreakPointLocation != value)
			{
				ExecutionBreakPointLocation thisLocation = executionBreakPointLocation;
				executionBreakPointLocation = value;
				ChangeService.OnExecutionBreakPointChanged(ModelElementHostProvider.ToElementHost(this), thisLocation, value);
			}
		}
	}

	/// <summary>
	/// Template instances show their type argument, e.g. filter "Add" with a type parameter named
	/// "Real" yields "Add&lt;Real&gt;"; otherwise the repo name alone.
	/// </summary>
	public virtual string Name
	{
		get
		{
			if (typeParam != null)
			{
				return string.Format("{0}<{1}>", filterType.Name, typeParam.GetTypeName());
			}
			return filterType.Name;
		}
	}

	/// <summary>
	/// Prefixes the instance index in parentheses, e.g. index 3 of "Add" gives "(3)Add".
	/// </summary>
	public virtual string ShortLocationDescription => string.Format("({0}){1}", FindInstanceIndex(), Name);

	/// <summary>
	/// Instances outside the initialization section with no variant fall back to the short form;
	/// otherwise the section path is prefixed with an arrow separator, and the index is omitted
	/// when FindInstanceIndex returns a negative value.
	/// </summary>
	public virtual string FullLocationDescription
	{
		get
		{
			if (!ParentSection.IsInitialize && ParentVariant == null)
			{
				return ShortLocationDescription;
			}
			int instanceIndex = FindInstanceIndex();
			if (instanceIndex >= 0)
			{
				return $"{ParentSection.FullLocationDescription} → ({instanceIndex}){Name}";
			}
			return ParentSection.FullLocationDescription + " → " + Name;
		}
	}

	public IDescribedItem ParentDescription => ParentSection;

	public string ItemType => Translator.Tr("Filter instance");

	public MacrofilterVariantSection ParentSection { get; internal set; }

	/// <summary>
	/// Dereferences ParentSection without a null check, unlike the neighbouring parent properties;
	/// FullLocationDescription and FindInstanceIndex treat a null variant outside the
	/// initialization section as an instance placed in no variant.
	/// </summary>
	public MacrofilterVariant ParentVariant => ParentSection.ParentVariant;

	/// <summary>
	/// Returns null when the instance has no parent section; several members below call it without
	/// a null check and so need a parented instance.
	/// </summary>
	internal ProgramChangeService ChangeService
	{
		get
		{
			if (ParentSection == null)
			{
				return null;
			}
			return ParentSection.ChangeService;
		}
	}

	public Macrofilter ParentMacro => ParentSection?.ParentMacro;

	public ProgramModel ParentProgram => ParentSection?.ParentProgram;

	public ProgramModule ParentModule => ParentMacro?.ParentModule;

	/// <summary>
	/// True for both plain and IO loop generators, so IO loop generators are also handled as loop
	/// generators by the array-execution rules and by NotifyConnectionModeChanged.
	/// </summary>
	public bool IsLoopGenerator
	{
		get
		{
			if (FilterType.FilterType != WelreVio.Repository.FilterType.LoopGenerator)
			{
				return FilterType.FilterType == WelreVio.Repository.FilterType.IOLoopGenerator;
			}
			return true;
		}
	}

	public bool IsLoopAccumulator => FilterType.FilterType == WelreVio.Repository.FilterType.LoopAccumulator;

	public bool IsIOFunction => FilterType.FilterType == WelreVio.Repository.FilterType.IOFunction;

	public bool IsIOLoopGenerator => FilterType.FilterType == WelreVio.Repository.FilterType.IOLoopGenerator;

	/// <summary>
	/// The manual flag wins outright; otherwise the computed mode decides, and an invalid mode
	/// counts as not disabled.
	/// </summary>
	public bool IsEffectivelyDisabled
	{
		get
		{
			if (!IsManuallyDisabled)
			{
				if (InstanceMode.IsValid)
				{
					return InstanceMode.IsDisabled;
				}
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// The repo type's own permission wins; without it, loop generators, loop accumulators, IO
	/// functions and parameter access blocks are refused and every other kind is allowed.
	/// </summary>
	public bool IsArrayExecutionAllowed
	{
		get
		{
			if (FilterType.IsArrayExecutionAllowed)
			{
				return true;
			}
			if (IsLoopGenerator)
			{
				return false;
			}
			if (IsLoopAccumulator)
			{
				return false;
			}
			if (IsIOFunction)
			{
				return false;
			}
			if (FilterType.FilterKind == FilterKind.ParameterAccessBlock)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Mirrors IsArrayExecutionAllowed but without the parameter access block case, so only loop
	/// generators, accumulators and IO functions whose repo type forbids array execution block it
	/// for the whole macrofilter.
	/// </summary>
	public bool IsPreventingMacroFromArrayExecution
	{
		get
		{
			if (FilterType.IsArrayExecutionAllowed)
			{
				return false;
			}
			if (IsLoopGenerator)
			{
				return true;
			}
			if (IsLoopAccumulator)
			{
				return true;
			}
			if (IsIOFunction)
			{
				return true;
			}
			return false;
		}
	}

	public bool IsManuallyDisabled
	{
		get
		{
			return isManuallyDisabled;
		}
		// The undo action is built before the field changes, so it is constructed while the
		// previous value is still in place. RefreshInstanceMode must run after the assignment
		// because CalculateInstanceMode reads the flag. Everything happens in one transaction so
		// listeners see a single change.
		set
		{
			if (isManuallyDisabled == value)
			{
				return;
			}
			ChangeService.BeginTransaction();
			try
			{
				if (ChangeService.IsUndoEngineActive)
				{
					ChangeService.UndoEngine.AddUndoAction(new FilterInstancePropertiesChangeUndoAction(this));
				}
				isManuallyDisabled = value;
				RefreshInstanceMode();
				ChangeService.OnFilterInstanceIsManuallyDisabledChanged(this);
				ChangeService.OnInstanceChanged(this);
			}
			finally
			{
				ChangeService.EndTransaction();
			}
		}
	}

	/// <summary>
	/// Only inside an acquire section: channel access blocks always qualify, IO functions and IO
	/// loop generators qualify only when their native or macro type does not enable offline
	/// execution, and any other kind does not.
	/// </summary>
	public bool CanBindOfflineChannels
	{
		get
		{
			if (!ParentSection.IsAcquire)
			{
				return false;
			}
			if (FilterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				return true;
			}
			if (!IsIOFunction && !IsIOLoopGenerator)
			{
				return false;
			}
			if (FilterType is NativeFilterRepoItem nativeFilterRepoItem)
			{
				return !nativeFilterRepoItem.IsOfflineExecutionEnabled;
			}
			if (FilterType is Macrofilter macrofilter)
			{
				return !macrofilter.IsOfflineExecutionEnabled;
			}
			return false;
		}
	}

	/// <summary>
	/// Only IO functions and IO loop generators that are neither channel nor queue access blocks
	/// and whose type does not enable offline execution can be online-only. Outside an acquire
	/// section they always are; inside one they are online-only only while none of their outputs is
	/// bound to a channel.
	/// </summary>
	public bool IsOnlineOnly
	{
		get
		{
			if (FilterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				return false;
			}
			if (!IsIOFunction && !IsIOLoopGenerator)
			{
				return false;
			}
			if (FilterType.FilterKind == FilterKind.QueueAccessBlock)
			{
				return false;
			}
			if (FilterType is NativeFilterRepoItem nativeFilterRepoItem)
			{
				if (nativeFilterRepoItem.IsOfflineExecutionEnabled)
				{
					return false;
				}
			}
			else if (FilterType is Macrofilter macrofilter && macrofilter.IsOfflineExecutionEnabled)
			{
				return false;
			}
			if (!ParentSection.IsAcquire)
			{
				return true;
			}
			return Outputs.All((FilterInstanceOutput o) => !o.HasChannel);
		}
	}

	/// <summary>
	/// Channel access blocks are the only offline-only kind, and IsOnlineOnly returns false for
	/// them, so CalculateInstanceMode never sets both flags.
	/// </summary>
	public bool IsOfflineOnly => FilterType.FilterKind == FilterKind.ChannelAccessBlock;

	public bool IsMarkedAsDiagnostic
	{
		get
		{
			return isMarkedAsDiagnostic;
		}
		set
		{
			// Same sequence as IsManuallyDisabled: undo action before the assignment, mode refresh
			// after it, all inside one transaction.
			if (isMarkedAsDiagnostic != value)
			{
				ChangeService.BeginTransaction();
				try
				{
					if (ChangeService.IsUndoEngineActive)
					{
						ChangeService.UndoEngine.AddUndoAction(new FilterInstancePropertiesChangeUndoAction(this));
					}
					isMarkedAsDiagnostic = value;
					RefreshInstanceMode();
					ChangeService.OnInstanceChanged(this);
				}
				finally
				{
					ChangeService.EndTransaction();
				}
			}
		}
	}

	public IRepoItem FilterType => filterType;

	public PinDataType TypeParam => typeParam;

	public string Comment
	{
		get
		{
			return comment;
		}
		set
		{
			// Null and empty are treated as the same comment, so assigning null to an empty
			// comment records no undo action and raises no change.
			if (value == null)
			{
				value = string.Empty;
			}
			if (comment != value)
			{
				if (ChangeService.IsUndoEngineActive)
				{
					ChangeService.UndoEngine.AddUndoAction(new FilterInstancePropertiesChangeUndoAction(this));
				}
				comment = value;
				ChangeService.OnInstanceChanged(this);
			}
		}
	}

	public ConnectionMode InstanceMode => resultingInstanceMode;

	public IntPtr ExecutorInstancePtr
	{
		get
		{
			return executorInstancePtr;
		}
		private set
		{
			executorInstancePtr = value;
		}
	}

	/// <summary>
	/// True once PrepareForExecution has stored a non-zero executor pointer; GetExecutorStatistics
	/// relies on this before asking the executor for stats.
	/// </summary>
	public bool InitializedInExecutor => ExecutorInstancePtr != IntPtr.Zero;

	/// <summary>
	/// A read-only wrapper over the current list; ResyncFilterType replaces the list, so a wrapper
	/// obtained earlier keeps showing the previous list.
	/// </summary>
	public IList<FilterInstanceInput> Inputs => inputs.AsReadOnly();

	IEnumerable<AmrTypedInput> IAmrInputsContainer.Inputs => Inputs;

	/// <summary>
	/// Sorts inputs with FilterInputsComparer, then groups by working name, which for a virtual
	/// property input is its base port's name. GroupBy keeps the order in which keys first appear,
	/// so each base input is followed by its property inputs, e.g. "inBox" then "inBox.Width" and
	/// "inBox.Height".
	/// </summary>
	public IEnumerable<AmrTypedInput> SortedInputsWithVirtualPorts => Ports.OfType<FilterInstanceInput>().OrderBy(delegate(FilterInstanceInput p)
	{
		return p;
	}, new FilterInputsComparer()).GroupBy(delegate(FilterInstanceInput p)
	{
		return WorkingNameFor(p.InputType);
	}, (FilterInstanceInput p) => p, (string repo, IEnumerable<FilterInstanceInput> inputs) => inputs)
		.SelectMany((IEnumerable<FilterInstanceInput> inputs) => inputs);

	public IList<FilterInstanceOutput> Outputs => outputs.AsReadOnly();

	/// <summary>
	/// Yields inputs before outputs, lazily, over the current lists.
	/// </summary>
	public IEnumerable<Port> Ports
	{
		get
		{
			foreach (FilterInstanceInput input in inputs)
			{
				yield return input;
			}
			foreach (FilterInstanceOutput output in outputs)
			{
				yield return output;
			}
		}
	}

	public MacrofilterVariant ContainingVariant => ParentVariant;

	public bool HasStatusPorts => hasStatusPorts;

	/// <summary>
	/// A template instance whose type argument is still generic, such as the Uninstantiated value
	/// ResyncFilterType uses when no argument is given.
	/// </summary>
	public bool IsUninstantiatedGenericFilter
	{
		get
		{
			if (filterType.IsTemplate)
			{
				return TypeParam.IsGeneric;
			}
			return false;
		}
	}

	/// <summary>
	/// A queue access block whose repo item has no queue assigned.
	/// </summary>
	public bool IsUninstantiatedQueueFilter
	{
		get
		{
			if (filterType.FilterKind == FilterKind.QueueAccessBlock)
			{
				return ((QueueAccessRepoItem)filterType).Queue == null;
			}
			return false;
		}
	}

	/// <summary>
	/// A channel access block whose channel is empty, i.e. not yet bound.
	/// </summary>
	public bool IsUnbindedChannelAccessor
	{
		get
		{
			if (filterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				return ((ChannelAccessRepoItem)filterType).Channel.IsEmpty;
			}
			return false;
		}
	}

	/// <summary>
	/// Channel access blocks are only accepted inside macrofilters used as worker tasks.
	/// </summary>
	public bool IsChannelAccessorNotInWorkerTask
	{
		get
		{
			if (filterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				return ParentMacro.UseType != MacroUseType.WorkerTask;
			}
			return false;
		}
	}

	/// <summary>
	/// Channel access blocks are only accepted in the acquire section of their variant.
	/// </summary>
	public bool IsChannelAccessorNotInAcquisitionSection
	{
		get
		{
			if (filterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				return !ParentSection.IsAcquire;
			}
			return false;
		}
	}

	private bool IsChannelReused
	{
		get
		{
			// Only a channel accessor bound to a non-empty channel in an acquire section can be
			// reused; anything else answers false immediately.
			if (FilterType.FilterKind != FilterKind.ChannelAccessBlock || !(FilterType is ChannelAccessRepoItem thisAccessor) || thisAccessor.Channel.IsEmpty || ParentSection.SectionType != MacrofilterVariantSectionType.Acquire)
			{
				return false;
			}
			// Another accessor bound to the same channel, or any other instance with an output
			// routed to this channel's name, counts as reuse.
			foreach (FilterInstance instance in ParentSection.Instances)
			{
				if (instance == this)
				{
					continue;
				}
				if (instance.FilterType.FilterKind == FilterKind.ChannelAccessBlock)
				{
					if (((ChannelAccessRepoItem)instance.filterType).Channel == thisAccessor.Channel)
					{
						return true;
					}
				}
				else if (instance.Outputs.Where((FilterInstanceOutput output) => output.Channel == thisAccessor.ChannelName).Any())
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Looks the accessor's channel name up in the parent macrofilter's data set; accessors of
	/// other kinds answer false.
	/// </summary>
	public bool IsBindedToUnknownChannel
	{
		get
		{
			if (filterType.FilterKind == FilterKind.ChannelAccessBlock)
			{
				string name = ((ChannelAccessRepoItem)filterType).Channel.Name;
				return !ParentMacro.DataSet.HasChannel(name);
			}
			return false;
		}
	}

	/// <summary>
	/// Resolves the repo type, builds one port object per repo port in repo order, then computes
	/// the instance mode and status-port cache. ParentSection is assigned first because the
	/// custom-type clone, the port constructors and CalculateInstanceMode (via IsOnlineOnly) can
	/// reach the parent.
	/// </summary>
	internal FilterInstance(IRepoItem repoType, PinDataType typeParam, MacrofilterVariantSection parentSection)
	{
		if (repoType == null)
		{
			throw new ArgumentNullException("repoType");
		}
		if (parentSection == null)
		{
			throw new ArgumentNullException("parentSection");
		}
		ParentSection = parentSection;
		// A concrete type argument the template rejects does not throw; the instance gets a
		// template UnknownRepoItem with the same name, so it loads as invalid instead of failing
		// the whole load.
		if (repoType.IsTemplate && typeParam != null && !typeParam.IsGeneric && !RepoItemExtensions.IsValidTypeParam(repoType, typeParam))
		{
			filterType = new UnknownRepoItem(repoType.Name, isTemplate: true);
		}
		else if (repoType is CustomFilterType customFilterType)
		{
			// Custom types are cloned per instance so edits to one instance's interface do not
			// affect others sharing the repo item.
			filterType = customFilterType.Clone(this);
		}
		else
		{
			filterType = repoType;
		}
		if (filterType.IsTemplate)
		{
			// Template types need a type argument; callers such as FromAmr build a non-template
			// placeholder first when none was stored, so this throw is reached only by direct
			// misuse.
			if (typeParam == null)
			{
				throw new InvalidOperationException($"Unable to create filter instance of template filter \"{repoType.Name}\" without valid type parameter.");
			}
			this.typeParam = typeParam;
		}
		else
		{
			this.typeParam = null;
		}
		// Capacity is preset to the repo count since exactly one port is added per repo port here;
		// virtual and zombie ports are added later by InitPortsFromAmr.
		inputs = new List<FilterInstanceInput>(filterType.Inputs.Count);
		for (int i = 0; i < filterType.Inputs.Count; i++)
		{
			inputs.Add(new FilterInstanceInput(this, filterType.Inputs[i]));
		}
		outputs = new List<FilterInstanceOutput>(filterType.Outputs.Count);
		for (int j = 0; j < filterType.Outputs.Count; j++)
		{
			outputs.Add(new FilterInstanceOutput(this, filterType.Outputs[j]));
		}
		// Must follow port creation because the mode is combined from each input's connection
		// mode.
		resultingInstanceMode = CalculateInstanceMode();
		UpdateHasStatusPorts();
	}

	/// <summary>
	/// Copy constructor used by CloneDeep to place a copy into another section, possibly of a
	/// cloned program.
	/// </summary>
	private FilterInstance(FilterInstance stencil, MacrofilterVariantSection parentSection)
	{
		ParentSection = parentSection;
		if (stencil.filterType is Macrofilter)
		{
			// Macrofilter types are looked up by name in the target program so the copy refers to
			// that program's counterpart, not the source program's macrofilter.
			filterType = ParentSection.ParentProgram.FindMacrofilter(stencil.Name);
			if (filterType == null)
			{
				throw new InvalidOperationException($"Counterpart macrofilter not found for macrofilter \"{stencil.Name}\".");
			}
		}
		else if (stencil.filterType is CustomFilterType customFilterType)
		{
			filterType = customFilterType.Clone(this);
		}
		else
		{
			// Only native and unknown items are shared between source and copy; any other
			// non-custom, non-macro kind is refused.
			if (!(stencil.filterType is NativeFilterRepoItem) && !(stencil.filterType is UnknownRepoItem))
			{
				throw new InvalidOperationException("Unknown filter kind while cloning filter instance.");
			}
			filterType = stencil.filterType;
		}
		typeParam = stencil.typeParam;
		comment = stencil.comment;
		inputs = new List<FilterInstanceInput>(stencil.inputs.Count);
		for (int i = 0; i < stencil.inputs.Count; i++)
		{
			// Each port is deep-cloned with the new instance as parent.
			inputs.Add(stencil.inputs[i].CloneDeep(this));
		}
		outputs = new List<FilterInstanceOutput>(stencil.outputs.Count);
		for (int j = 0; j < stencil.outputs.Count; j++)
		{
			outputs.Add(stencil.outputs[j].CloneDeep(this));
		}
		// The mode is copied rather than recalculated, and the executor pointer starts at zero
		// because the copy has no executor item yet.
		resultingInstanceMode = stencil.resultingInstanceMode;
		ExecutorInstancePtr = IntPtr.Zero;
		isManuallyDisabled = stencil.isManuallyDisabled;
		isMarkedAsDiagnostic = stencil.isMarkedAsDiagnostic;
		hasStatusPorts = stencil.hasStatusPorts;
	}

	/// <summary>
	/// Logs a warning for native filters whose name ends with "Deprecated" or whose category
	/// contains it; other kinds are ignored. GetIssues applies the same test to report a
	/// DeprecatedFilterProblem.
	/// </summary>
	public void MaybeWarnAboutDeprecation()
	{
		if (filterType.FilterKind != FilterKind.Native)
		{
			return;
		}
		if (filterType.Name.EndsWith("Deprecated") || filterType.Category.Contains("Deprecated"))
		{
			Log.Instance.WriteMessage(LogLevel.Warning, Translator.Tr("{0} is deprecated (its use is discouraged). Please refer to the documentation.", filterType.Name));
		}
	}

	/// <summary>
	/// Creates an instance from the "Kind" union of a serialized instance and applies comment and
	/// flags; ports beyond the defaults are restored later by InitPortsFromAmr. When a placeholder
	/// type had to be used, the prepared message is logged only if the finished instance turns out
	/// invalid.
	/// </summary>
	internal static FilterInstance FromAmr(Amr.Struct data, MacrofilterVariantSection parentSection, int hashCode = -1)
	{
		PinDataType typeParam = null;
		IRepoItem filterType = null;
		string errorMessage = string.Empty;
		Amr.Union kind = data["Kind"].asUnion();
		if (kind.TypeName == "BasicFilter")
		{
			Amr.Struct basicFilter = kind.Value.asStruct();
			// A stored type argument is used only when non-empty after trimming; ToAmr writes an
			// empty string for non-template types, which reads back here as no argument.
			if (basicFilter.HasField("TypeParam"))
			{
				string typeParamText = basicFilter["TypeParam"].asString().Value.Trim();
				if (!string.IsNullOrEmpty(typeParamText))
				{
					typeParam = new PinDataType(typeParamText);
				}
			}
			string filterName = basicFilter["Name"].asString().Value;
			filterType = parentSection.ParentProgram.Repository.FindItem(filterName);
			// With a hash supplied (not -1), a macrofilter found by name but with a different hash
			// is treated as a different macrofilter: the match is dropped and the name is made
			// unique so the placeholder cannot collide with the existing one.
			if (filterType != null && hashCode != -1 && hashCode != filterType.GetHashCode() && filterType.FilterKind == FilterKind.MacroFilter)
			{
				filterType = null;
				filterName = DataHelper.MakeUniqueIdentifier(filterName, (string str) => parentSection.ParentProgram.Repository.FindItem(str) != null);
			}
			// Missing types become an UnknownRepoItem, marked as a template when a type argument
			// was stored, so the constructor does not throw for lack of one.
			if (filterType == null)
			{
				filterType = new UnknownRepoItem(filterName, typeParam != null);
				errorMessage = Translator.Tr("Filter or macrofilter '{0}' does not exist or there is no valid license for it.", filterType.Name);
			}
			else if (filterType.IsTemplate && typeParam == null)
			{
				string repoName = filterType.Name + "_NonGeneric";
				if (parentSection.ParentProgram.Repository.FindItem(repoName) != null)
				{
					repoName = DataHelper.MakeUniqueIdentifier(repoName, (string str) => parentSection.ParentProgram.Repository.FindItem(str) != null);
				}
				filterType = new UnknownRepoItem(repoName);
				errorMessage = Translator.Tr("Unable to create non-generic instance of the generic filter \"{0}\".", filterType.Name);
			}
		}
		else if (kind.TypeName == "Expression")
		{
			filterType = ExpressionRepoItem.FromAmr(kind.Value.asStruct());
		}
		else if (kind.TypeName == "CommentBlock")
		{
			filterType = new CommentBlockRepoItem();
		}
		else if (kind.TypeName == "GlobalParameterAccess")
		{
			filterType = GlobalParameterAccessRepoItem.FromAmr(parentSection.ParentModule, kind.Value.asStruct());
		}
		else if (kind.TypeName == "QueueAccess")
		{
			filterType = QueueAccessRepoItem.FromAmr(parentSection.ParentModule, kind.Value.asStruct());
			// A queue access that cannot be resolved becomes an "Queue_Unknown" placeholder
			// instead of a null type, which the constructor would reject.
			if (filterType == null)
			{
				filterType = new UnknownRepoItem("Queue_Unknown");
				errorMessage = "Unknown queue filter type";
			}
		}
		else
		{
			// ChannelAccess is the last accepted kind; any other union name throws.
			if (!(kind.TypeName == "ChannelAccess"))
			{
				throw new InvalidOperationException($"Unknown filter item class \"{kind.TypeName}\".");
			}
			filterType = ChannelAccessRepoItem.FromAmr(kind.Value.asStruct());
		}
		FilterInstance filterInstance = new FilterInstance(filterType, typeParam, parentSection);
		// These go through the property setters, so they run through ChangeService with its
		// transactions and undo recording.
		filterInstance.Comment = data["Comment"].asString().Value;
		filterInstance.IsManuallyDisabled = data["Disabled"].asBool().Value;
		filterInstance.IsMarkedAsDiagnostic = data["Diagnostic"].asBool().Value;
		if (!filterInstance.IsValid && !string.IsNullOrEmpty(errorMessage))
		{
			Log.Instance.WriteMessage(LogLevel.Error, errorMessage, new ConsoleSelectionObject(filterInstance));
		}
		return filterInstance;
	}

	/// <summary>
	/// True when the list holds an "Attribute" struct whose Name equals the attribute type's enum
	/// name and whose Parameter matches, and whose value either equals the expected value after
	/// parsing or cannot be parsed at all. With bool.TryParse and true: "True" matches, "False"
	/// does not, "abc" matches.
	/// </summary>
	private static bool HasAttribute<T>(Amr.List attributes, AttributeType attributeType, string parameter, TryParse<T> parse, T value)
	{
		return (from str in from data in attributes
				where data.TypeKind == Amr.TypeKind.Struct && data.TypeName == "Attribute"
				select data.asStruct()
			where str["Name"].asString().Value == attributeType.ToString()
			where str["Parameter"].asString().Value == parameter
			select str).Any(delegate(Amr.Struct str)
		{
			if (!parse(str["Value"].asString().Value, out var parsedValue))
			{
				return true;
			}
			return object.Equals(parsedValue, value);
		});
	}

	/// <summary>
	/// Two passes share one list of defined port names: inputs first, then outputs, and a name
	/// already defined is skipped with a message. With restoreFromErrors set, a failing port is
	/// logged and skipped instead of aborting the whole load.
	/// </summary>
	internal void InitPortsFromAmr(Amr.Struct instanceData, Dictionary<string, OutputPort> identifiers, bool restoreFromErrors)
	{
		Amr.List inputsData = instanceData["Inputs"].asList();
		Amr.List outputsData = instanceData["Outputs"].asList();
		Amr.List attributes = instanceData["Attributes"].asList();
		List<string> definedPorts = new List<string>();
		for (int i = 0; i < inputsData.Count; i++)
		{
			Amr.Struct inputData = inputsData[i].asStruct();
			string baseName = inputData["Name"].asString().Value;
			string property = inputData["Property"].asString().Value;
			// Property inputs are addressed as "base.property", e.g. "inBox" with property "Width"
			// becomes "inBox.Width".
			string portName = (string.IsNullOrEmpty(property) ? baseName : (baseName + "." + property));
			FilterInstanceInput input = FindInput(portName);
			if (input != null)
			{
				// The InternalPort attribute is keyed by the base name, so a property input
				// inherits its base port's internal flag through the shared lookup.
				input.IsInternal = HasAttribute(attributes, AttributeType.InternalPort, baseName, bool.TryParse, value: true);
			}
			if (definedPorts.Contains(portName))
			{
				string message = string.Format(Translator.Tr("Input \"{0}\" of filter \"{1}\" is defined more than once. Redefinition skipped."), portName, filterType.Name);
				Log.Instance.WriteMessage(LogLevel.Warning, message);
				continue;
			}
			try
			{
				try
				{
					SetupInputFromAmr(baseName, property, inputData, identifiers);
					definedPorts.Add(portName);
				}
				catch (Amr.UnrecognizedIdentifierException ex)
				{
					if (!restoreFromErrors)
					{
						throw;
					}
					string identifierName = DataHelper.SanitizeIdentifier(ex.Identifier);
					if (ParentProgram.FindExternal(identifierName) != null)
					{
						identifierName = DataHelper.MakeUniqueIdentifier(identifierName, (string idName) => ParentProgram.FindExternal(idName) != null);
					}
					ZombieGlobalParameterPort zombieGlobalParameterPort = new ZombieGlobalParameterPort(ParentModule, identifierName, input.DataType);
					ParentProgram.AddExternal(zombieGlobalParameterPort);
					identifiers.Add(ex.Identifier, zombieGlobalParameterPort);
					i--;
				}
			}
			catch (Exception inputException)
			{
				if (!restoreFromErrors)
				{
					throw;
				}
				string inputFailureMessage = string.Format(Translator.Tr("Unable to initialize input \"{0}\" of filter \"{1}\" instantiated in macrofilter \"{2}\". {3} Connection or input value may be lost."), portName, ShortLocationDescription, ParentSection, inputException.Message);
				Log.Instance.WriteMessage(LogLevel.Error, inputFailureMessage);
			}
		}
		// Collects status-stats names that must exist but were not written; each Status entry adds
		// one, and a matching StatusStats entry later in the data removes it again.
		List<PortPropertyName> statusStatsPorts = new List<PortPropertyName>();
		// Full "base.property" names of every stored output, passed to StructOutputAnalyzer so it
		// can judge property ports against the siblings present in the data.
		List<string> outputNames = outputsData.Select((Amr.Data o) => o.asStruct()["Name"].asString().Value + PortPropertyName.Parse(o.asStruct()["Property"].asString().Value)).Select((PortPropertyName n) => n.ToString()).ToList();
		for (int j = 0; j < outputsData.Count; j++)
		{
			Amr.Struct outputData = outputsData[j].asStruct();
			string outputBaseName = outputData["Name"].asString().Value;
			PortPropertyName portPropertyName = PortPropertyName.Parse(outputData["Property"].asString().Value);
			string outputPortName = string.Format("{0}.{1}", outputBaseName, portPropertyName.ToString());
			if (definedPorts.Contains(outputPortName))
			{
				string duplicateOutputMessage = string.Format(Translator.Tr("Output \"{0}\" of filter \"{1}\" is defined more than once. Redefinition skipped."), outputPortName, filterType.Name);
				Log.Instance.WriteMessage(LogLevel.Error, duplicateOutputMessage);
				continue;
			}
			try
			{
				SetupOutputFromAmr(outputBaseName, portPropertyName, outputData, outputNames, attributes);
				definedPorts.Add(outputPortName);
				if (!portPropertyName.IsEmpty)
				{
					if (string.Equals(portPropertyName.Last(), OutputProperty.Status.Name))
					{
						// For base "outValue" and property "Status", the pending entry is the path
						// outValue, StatusStats; the final loop splits it back into base name and
						// property.
						statusStatsPorts.Add(outputBaseName + portPropertyName.TrimEnd(1) + OutputProperty.StatusStats.Name);
					}
					else if (string.Equals(portPropertyName.Last(), OutputProperty.StatusStats.Name))
					{
						statusStatsPorts.Remove(outputBaseName + portPropertyName);
					}
				}
			}
			catch (Exception outputException)
			{
				if (!restoreFromErrors)
				{
					throw;
				}
				string outputFailureMessage = string.Format(Translator.Tr("Unable to initialize output \"{0}\" of filter \"{1}\" instantiated in macrofilter \"{2}\". {3} Outgoing connections may be lost."), outputPortName, filterType.Name, ParentSection.ShortLocationDescription, outputException.Message);
				Log.Instance.WriteMessage(LogLevel.Error, outputFailureMessage);
			}
		}
		// Still-pending status-stats outputs are created as virtual ports and hidden.
		foreach (PortPropertyName item in statusStatsPorts)
		{
			FilterInstanceOutput filterInstanceOutput = AddVirtualOutput(item.First(), item.TrimStart(1));
			if (filterInstanceOutput != null)
			{
				filterInstanceOutput.IsHidden = true;
			}
		}
		UpdateHasStatusPorts();
	}

	/// <summary>
	/// Counts only virtual outputs, so a zombie status output does not set the flag.
	/// </summary>
	private void UpdateHasStatusPorts()
	{
		hasStatusPorts = outputs.Where((FilterInstanceOutput o) => o.IsVirtual && o.IsStatusPort).Any();
	}

	/// <summary>
	/// Resolves the target input, creating a zombie for unknown names, then applies the stored
	/// right-hand value: either a connection to a known identifier or default data. For property
	/// entries the base input is expanded first so the property input exists to receive the value.
	/// </summary>
	private void SetupInputFromAmr(string portName, string portProperty, Amr.Struct inputData, Dictionary<string, OutputPort> identifiers)
	{
		string fullPortName = (string.IsNullOrEmpty(portProperty) ? portName : (portName + "." + portProperty));
		FilterInstanceInput input = FindInput(portName);
		if (input != null && !string.IsNullOrEmpty(portProperty))
		{
			if (StructInputAnalyzer.HasPortProperty(input, portProperty))
			{
				if (!input.IsExpanded)
				{
					InternalExpandPort(input);
				}
				input = FindInput(fullPortName);
			}
			else
			{
				// A property the base input's type does not offer leaves no target, so the entry
				// becomes a zombie input below.
				input = null;
			}
		}
		if (input == null)
		{
			FilterRepoZombieInput inputType = FilterRepoZombieInput.FromAmr(inputData);
			input = new FilterInstanceInput(this, inputType);
			// The error is logged only when the filter type itself is valid, so an unknown filter
			// does not also report each of its ports.
			if (filterType.IsValid)
			{
				Log.Instance.WriteMessage(LogLevel.Error, Translator.Tr("Input '{0}' not found in filter \"{1}\".", input.Name, FullLocationDescription), new ConsoleSelectionObject(input));
			}
			inputs.Add(input);
		}
		Amr.Struct rValue = inputData["RValue"].asStruct();
		Amr.Union literal = rValue["Literal"].asUnion();
		// An identifier literal is either a reference to a source port or an enum value written
		// without quotes.
		if (literal.TypeName == "Identifier")
		{
			string identifier = literal.Value.asString().Value;
			bool isIdentifier = true;
			// A leading "@" forces the reference reading and is stripped before lookup.
			if (identifier.StartsWith("@"))
			{
				identifier = identifier.Substring(1);
				isIdentifier = true;
			}
			else if (input.DataType.IsValid && !input.DataType.IsGeneric)
			{
				Amr.Type rootType = input.DataType.ToAmrType().GetRootType();
				if (rootType.Kind == Amr.TypeKind.Enum)
				{
					if (rootType.asEnumType().HasIdent(identifier))
					{
						isIdentifier = false;
					}
				}
				else if (rootType.Kind == Amr.TypeKind.Conditional && rootType.asConditionalType().ItemType.GetRootType().Kind == Amr.TypeKind.Enum)
				{
					if (rootType.asConditionalType().ItemType.GetRootType().asEnumType().HasIdent(identifier))
					{
						isIdentifier = false;
					}
				}
				else if (rootType.Kind == Amr.TypeKind.Optional && rootType.asOptionalType().ItemType.GetRootType().Kind == Amr.TypeKind.Enum && rootType.asOptionalType().ItemType.GetRootType().asEnumType().HasIdent(identifier))
				{
					isIdentifier = false;
				}
			}
			if (isIdentifier && identifiers != null && identifiers.TryGetValue(identifier, out var source))
			{
				// In a variant whose label is not nil and whose fork nillability can be dropped, a
				// source taken from the fork start port is redirected to the section's fork port,
				// and a property of it to its non-nullable counterpart, so the connection carries
				// the non-nil type.
				if (ParentVariant != null && ParentVariant.CanDropForkNillability && !ParentVariant.Label.IsNil)
				{
					if (source is VariantStartPort variantStartPort)
					{
						if (variantStartPort.Parent == ParentMacro.ForkVariantableStartPort)
						{
							source = ParentMacro.GetForkForSection(ParentSection);
						}
						else if (variantStartPort.Parent is MacrofilterStartPortProperty macrofilterStartPortProperty && macrofilterStartPortProperty.BasePort == ParentMacro.ForkVariantableStartPort)
						{
							source = variantStartPort.Parent.PortWithDroppedNullability;
						}
					}
				}
				Connection.MakeConnection(source, input, ParentSection.ParentProgram);
				// The connection is kept even to an invalid source, with an error naming the
				// variant, or "Initialization" outside any variant.
				if (!source.IsValid)
				{
					string message = string.Format(Translator.Tr("Found invalid data source for input \"{0}\" of filter \"{1}\" instantiated in macrofilter \"{2}\"."), fullPortName, filterType.Name, ParentVariant?.Name ?? "Initialization");
					Log.Instance.WriteMessage(LogLevel.Error, message);
				}
			}
			else
			{
				input.DefaultData = Amr.Type.CreateDataFromRValue(input.DataType.ToAmrType(), rValue);
			}
		}
		else if (!input.IsHidden || input.DefaultData == null)
		{
			if (input.IsValid && !input.DataType.IsGeneric)
			{
				input.DefaultData = Amr.Type.CreateDataFromRValue(input.DataType.ToAmrType(), rValue);
				// For list literals the external value is taken from the hash of the first
				// element.
				if (literal.Value.TypeKind == Amr.TypeKind.List)
				{
					input.ExternalValue = DataHelper.GetHashFromFirstElement(literal.Value.asList(), 0);
				}
			}
		}
		// External data literals store their hash as the input's external value, on top of any
		// default data set above.
		if (literal.TypeName == "ExternalData")
		{
			input.ExternalValue = literal.Value.asStruct()["Hash"].asString().ToString();
		}
	}

	/// <summary>
	/// Matches a stored output to a port, creating a zombie for unknown base outputs or property
	/// ports, and finally records the stored identifier on it. An unknown base output stored with
	/// identifier "Nil" has nothing worth keeping, so no zombie is made for it.
	/// </summary>
	private void SetupOutputFromAmr(string outputName, PortPropertyName outputProperty, Amr.Struct outputData, IEnumerable<string> outputNames, Amr.List instanceAttributes)
	{
		FilterInstanceOutput output = FindOutput(outputName);
		if (output == null)
		{
			if (outputData["LValue"].asString().Value != "Nil")
			{
				FilterRepoZombieOutput outputType = FilterRepoZombieOutput.FromAmr(outputData);
				output = new FilterInstanceOutput(this, outputType);
				outputs.Add(output);
			}
			if (filterType.IsValid)
			{
				ConsoleSelectionObject context = new ConsoleSelectionObject((output == null) ? this : output);
				Log.Instance.WriteMessage(LogLevel.Error, Translator.Tr("Output '{0}' not found in filter \"{1}\".", outputName, FullLocationDescription), context);
			}
		}
		if (output == null)
		{
			return;
		}
		// Property outputs are created as separate virtual ports under their base output.
		if (!outputProperty.IsEmpty)
		{
			FilterInstanceOutput propertyOutput;
			if (StructOutputAnalyzer.HasPortProperty(output, outputProperty.ToString(), outputNames))
			{
				// A property port stored as hidden, not listed as persistent and with identifier
				// "Nil" is dropped with an info message instead of being recreated.
				if (HasAttribute(instanceAttributes, AttributeType.HiddenPort, $"{output.Name}.{outputProperty}", bool.TryParse, value: true))
				{
					string[] persistentProperties = output.OutputType.PersistentProperties;
					if ((persistentProperties == null || !persistentProperties.Contains(outputProperty.ToString())) && outputData["LValue"].asString().Value == "Nil")
					{
						Log.Instance.WriteMessage(LogLevel.Info, Translator.Tr("Output '{0}.{1}' removed from filter {2}.", output.Name, outputProperty, FullLocationDescription), new ConsoleSelectionObject(this, default(SelectionType), editModeAvailable: false));
						return;
					}
				}
				IRepoOutput virtualType = new FilterInstanceVirtualRepoOutput(output.OutputType, outputProperty, output.ParentFilter.TypeParam);
				propertyOutput = new FilterInstanceOutput(this, virtualType);
			}
			else
			{
				IRepoOutput zombieType = new FilterRepoZombieOutput(outputName, outputProperty);
				propertyOutput = new FilterInstanceOutput(this, zombieType);
				Log.Instance.WriteMessage(LogLevel.Error, Translator.Tr("Output '{0}' not found in filter \"{1}\".", zombieType.Name, FullLocationDescription), new ConsoleSelectionObject(propertyOutput));
			}
			outputs.Add(propertyOutput);
			output = propertyOutput;
		}
		output.SetIdentifier(outputData["LValue"].asString().Value);
	}

	/// <summary>
	/// Builds the serialized form FromAmr and InitPortsFromAmr read back. Expanded base inputs are
	/// skipped because their property inputs are written instead, and loading expands the base
	/// again when it meets a property entry.
	/// </summary>
	internal Amr.Struct ToAmr(Predicate<Connection> connectionMatch, bool storeAttributes = true)
	{
		Amr.Struct kind;
		if (filterType is CustomFilterType customFilterType)
		{
			kind = customFilterType.ToAmr();
		}
		else
		{
			kind = Amr.Type.Env.NewData("BasicFilter").asStruct();
			kind["Name"].asString().Value = filterType.Name;
			// Non-template instances store an empty type parameter, which FromAmr reads back as
			// none.
			kind["TypeParam"].asString().Value = ((typeParam != null) ? typeParam.GetFullTypeExpression() : string.Empty);
		}
		Amr.Struct instance = new Amr.Struct(Amr.Type.Env.GetType(AmrTypeName));
		instance["Kind"].asUnion().Set(kind.TypeName, kind);
		instance["Comment"].asString().Value = Comment;
		instance["Disabled"].asBool().Value = IsManuallyDisabled;
		instance["Diagnostic"].asBool().Value = IsMarkedAsDiagnostic;
		Amr.List inputList = instance["Inputs"].asList();
		foreach (FilterInstanceInput input in inputs)
		{
			if (!input.IsExpanded)
			{
				inputList.Add(input.ToAmr(connectionMatch));
			}
		}
		Amr.List outputList = instance["Outputs"].asList();
		foreach (FilterInstanceOutput output in outputs)
		{
			outputList.Add(output.ToAmr());
		}
		Amr.List attributeList = instance["Attributes"].asList();
		// Without full attributes, only LimitedPort and LimitedPortArrayElement attributes of
		// outputs are kept.
		if (storeAttributes)
		{
			foreach (FilterInstanceInput input in inputs)
			{
				input.WriteAttributes(attributeList);
			}
			foreach (FilterInstanceOutput output in outputs)
			{
				output.WriteAttributes(attributeList);
			}
		}
		else
		{
			AttributeType[] limitedAttributes = new AttributeType[2]
			{
				AttributeType.LimitedPort,
				AttributeType.LimitedPortArrayElement
			};
			foreach (FilterInstanceOutput output in outputs)
			{
				foreach (Attribute attribute in output.Attributes)
				{
					if (limitedAttributes.Contains(attribute.Type))
					{
						attributeList.Add(attribute.ToStruct());
					}
				}
			}
		}
		return instance;
	}

	/// <summary>
	/// Gives virtual inputs the attributes whose parameter equals their full name and removes those
	/// entries from the caller's list, then lets every port read the rest. The backward loop lets
	/// removals happen without skipping unvisited entries.
	/// </summary>
	internal void ApplyAttributesForPorts(Amr.Struct instanceData)
	{
		Amr.List attributes = instanceData["Attributes"].asList();
		foreach (FilterInstanceInput input in Inputs)
		{
			if (input == null || !input.IsVirtual)
			{
				continue;
			}
			for (int i = attributes.Count - 1; i >= 0; i--)
			{
				Attribute attribute = Attribute.FromStruct(attributes[i].asStruct());
				if (input.Name == attribute.Parameter)
				{
					input.ParseAttribute(attribute);
					attributes.Remove(i);
				}
			}
		}
		// Expression items have their interface automation suspended while ports read attributes
		// and resumed without refreshing the instance, which keeps attribute reading from changing
		// the port set mid-loop.
		ExpressionRepoItem expressionRepoItem = this.FilterType as ExpressionRepoItem;
		expressionRepoItem?.SuspendInterfaceAutomation();
		try
		{
			foreach (IPortAttributesContainer item in Ports.OfType<IPortAttributesContainer>())
			{
				item.ReadAttributes(attributes);
			}
		}
		finally
		{
			expressionRepoItem?.ResumeInterfaceAutomation(refreshInstance: false);
		}
	}

	/// <summary>
	/// Only macrofilter types have a forkable input; every other type answers null.
	/// </summary>
	public IForkablePort GetForkableInput()
	{
		if (FilterType is Macrofilter macrofilter)
		{
			return macrofilter.Fork;
		}
		return null;
	}

	/// <summary>
	/// Yields the virtual property inputs generated from the given base input, matched through the
	/// virtual repo input's BaseRepo; an unexpanded base yields nothing.
	/// </summary>
	public IEnumerable<AmrTypedInput> ExpandedPorts(AmrTypedInput basePort)
	{
		if (!basePort.IsExpanded)
		{
			yield break;
		}
		foreach (FilterInstanceInput input in inputs)
		{
			if (input != basePort && input.IsVirtual && input.InputType is FilterInstanceVirtualRepoInput { BaseRepo: var baseRepo } && baseRepo == basePort.InputType)
			{
				yield return input;
			}
		}
	}

	AmrTypedInput IAmrInputsContainer.FindInput(string name)
	{
		return FindInput(name);
	}

	public FilterInstanceInput FindInput(string name)
	{
		return inputs.Find((FilterInstanceInput input) => input.Name == name);
	}

	AmrTypedInput IAmrInputsContainer.FindInput(IRepoInput repoType)
	{
		return FindInput(repoType);
	}

	public FilterInstanceInput FindInput(IRepoInput repoType)
	{
		return inputs.Find((FilterInstanceInput input) => input.InputType == repoType);
	}

	public FilterInstanceOutput FindOutput(string name)
	{
		return outputs.Find((FilterInstanceOutput output) => output.Name == name);
	}

	public FilterInstanceOutput FindOutput(IRepoOutput repoType)
	{
		return outputs.Find((FilterInstanceOutput output) => output.OutputType == repoType);
	}

	/// <summary>
	/// Routes by prefix: names starting with "in" are searched among inputs and the rest among
	/// outputs, so "inImage" finds an input and "outImage" an output.
	/// </summary>
	public Port FindPort(string portName)
	{
		if (portName.StartsWith("in"))
		{
			return FindInput(portName);
		}
		return FindOutput(portName);
	}

	public FilterInstanceOutput FindOutputByIdentifier(string identifier)
	{
		return outputs.Find((FilterInstanceOutput output) => output.Identifier == identifier);
	}

	/// <summary>
	/// Position within the parent section alone, or -1 when the instance has no section.
	/// </summary>
	public int FindSectionScopeIndex()
	{
		return ParentSection?.FindInstanceIndex(this) ?? (-1);
	}

	/// <summary>
	/// Numbers continue across sections: initialization instances come first, then variant
	/// instances. With four initialization instances, the variant instance at position 2 gets index
	/// 6.
	/// </summary>
	public int FindInstanceIndex()
	{
		if (ParentSection.IsInitialize)
		{
			return FindSectionScopeIndex();
		}
		return ParentMacro.SectionInitialization.Instances.Count + ParentVariant.FindInstanceIndex(this);
	}

	public int FindExecutorInstanceIndex()
	{
		return ExecutorMapping.FindInstanceIndex(this);
	}

	/// <summary>
	/// Virtual property inputs report their base port's name, so sorting and grouping treat them as
	/// part of that port.
	/// </summary>
	internal static string WorkingNameFor(IRepoInput rinput)
	{
		if (rinput is FilterInstanceVirtualRepoInput virtualRepoInput)
		{
			return virtualRepoInput.BaseRepo.Name;
		}
		return rinput.Name;
	}

	/// <summary>
	/// Tears the instance down before removal: connections go first, then each port is notified,
	/// and each output identifier is removed from every attributes container in the program so none
	/// still refers to it. The expression interface automation suspended here is not resumed in
	/// this method.
	/// </summary>
	internal virtual void BeforeInstanceRemove()
	{
		IsBeingRemoved = true;
		(this.FilterType as ExpressionRepoItem)?.SuspendInterfaceAutomation();
		RemoveAllConnections();
		foreach (FilterInstanceInput input in inputs)
		{
			input.BeforePortRemoved();
		}
		foreach (FilterInstanceOutput output in outputs)
		{
			output.BeforePortRemoved();
			if (string.IsNullOrEmpty(output.Identifier))
			{
				continue;
			}
			foreach (IPortAttributesContainer container in PortAttributesContainer.AllContainers(ParentProgram))
			{
				if (container.ContainsIdentifier(output.Identifier))
				{
					PortAttributesContainer.RemoveIdentifier(container, output.Identifier);
				}
			}
		}
		ResetExecutionState();
		ChangeService.OnBeforeInstanceRemove(this);
	}

	internal void RefreshInputModes()
	{
		foreach (FilterInstanceInput input in inputs)
		{
			input.RefreshInputMode();
		}
	}

	/// <summary>
	/// Starts from Normal and combines each input's mode in list order. Instance-level flags are
	/// added only while the combined mode is valid, so an invalid mode stays invalid with no extra
	/// flags.
	/// </summary>
	private ConnectionMode CalculateInstanceMode()
	{
		ConnectionMode result = ConnectionMode.Normal;
		foreach (FilterInstanceInput input in inputs)
		{
			result = result.CombineInputToInstanceMode(input.ConnectionMode);
		}
		if (result.IsValid && isManuallyDisabled)
		{
			result.SetFlags(ConnectionMode.ModeFlags.Disabled);
		}
		if (result.IsValid && isMarkedAsDiagnostic)
		{
			result.SetFlags(ConnectionMode.ModeFlags.Diagnostic);
		}
		if (result.IsValid && IsOnlineOnly)
		{
			result.SetFlags(ConnectionMode.ModeFlags.OnlineOnly);
		}
		if (result.IsValid && IsOfflineOnly)
		{
			result.SetFlags(ConnectionMode.ModeFlags.OfflineOnly);
		}
		return result;
	}

	/// <summary>
	/// Stores the new mode even while the parent macrofilter suspends mode automation, but then
	/// skips the follow-up; ResyncInstanceToRepoType relies on this and refreshes outputs after
	/// resuming.
	/// </summary>
	internal void RefreshInstanceMode()
	{
		ConnectionMode newMode = CalculateInstanceMode();
		if (resultingInstanceMode == newMode)
		{
			return;
		}
		ConnectionMode oldMode = resultingInstanceMode;
		resultingInstanceMode = newMode;
		if (ParentMacro.IsModeAutomationSuspended)
		{
			return;
		}
		RefreshOutputTypes(instanceModeChange: true);
		// Execution state is reset unless both modes are valid and differ only by the Unready
		// flag. Going from Unready to ready alone, the XOR is exactly Unready, so results are
		// kept.
		if (!oldMode.IsValid || !newMode.IsValid || (oldMode.GetFlags() ^ newMode.GetFlags()) != ConnectionMode.ModeFlags.Unready)
		{
			ResetExecutionState();
		}
		// Notifications are sent only between two valid modes; a change to or from invalid already
		// reset execution state above.
		if (oldMode.IsValid && newMode.IsValid)
		{
			if (oldMode.IsDiagnostic != newMode.IsDiagnostic)
			{
				NotifyOutputDiagnosticModesChanged();
			}
			if (oldMode.IsDisabled != newMode.IsDisabled || oldMode.IsUnready != newMode.IsUnready || oldMode.IsOnlineOnly != newMode.IsOnlineOnly || oldMode.IsOfflineOnly != newMode.IsOfflineOnly)
			{
				NotifyConnectionModeChanged();
			}
		}
	}

	internal void RefreshOutputTypes(bool instanceModeChange)
	{
		// Wraps all output type refreshes in one change transaction and one undo transaction, when
		// an undo engine exists, so they count as a single step.
		try
		{
			ChangeService.BeginTransaction();
			ChangeService.UndoEngine?.BeginTransaction();
			for (int i = 0; i < outputs.Count; i++)
			{
				outputs[i].RefreshPortType(instanceModeChange);
			}
		}
		finally
		{
			ChangeService.UndoEngine?.EndTransaction();
			ChangeService.EndTransaction();
		}
	}

	internal void NotifyOutputDiagnosticModesChanged()
	{
		foreach (FilterInstanceOutput output in outputs)
		{
			output.NotifyDiagnosticModeChange();
		}
	}

	/// <summary>
	/// Loop generators also make the parent macrofilter refresh its own type, since its interface
	/// depends on them.
	/// </summary>
	internal void NotifyConnectionModeChanged()
	{
		foreach (FilterInstanceOutput output in outputs)
		{
			output.NotifyConnectionModeChanged();
		}
		if (IsLoopGenerator)
		{
			ParentMacro.RefreshFilterType();
		}
	}

	/// <summary>
	/// Comment blocks have no executor item and get a zero pointer; an instance placed in no
	/// variant is reset instead. Otherwise the pointer is looked up by macrofilter name, variant id
	/// and executor index, static state is deactivated, and each port prepares itself.
	/// </summary>
	internal void PrepareForExecution(int variantId)
	{
		if (this.FilterType is CommentBlockRepoItem)
		{
			ExecutorInstancePtr = IntPtr.Zero;
			return;
		}
		if (!ParentSection.IsInitialize && ParentVariant == null)
		{
			ResetExecutionState();
			return;
		}
		int instanceIndex = FindExecutorInstanceIndex();
		ExecutorInstancePtr = Executor.GetItemPointer(ParentMacro.Name, variantId, instanceIndex);
		DeactivateExecutionState();
		foreach (FilterInstanceInput input in inputs)
		{
			input.PrepareForExecution();
		}
		foreach (FilterInstanceOutput output in outputs)
		{
			output.PrepareForExecution();
		}
	}

	private void ValidateExecutorPointers(int variantId, int itemIndex)
	{
		if (!ParentMacro.Instances.Where((MacrofilterInstance i) => i.ExecutorId != -1).ToList().Any())
		{
			return;
		}
		Executor.ItemType itemType = Executor.GetItemType(ParentMacro.Name, variantId, itemIndex);
		if (itemType != Executor.ItemType.FILTER && itemType != Executor.ItemType.UNKNOWN)
		{
			throw new InvalidFilterInstanceException(this, "Invalid index of filter pointer in " + FullLocationDescription);
		}
		for (int i = 0; i < inputs.Count; i++)
		{
			FilterInstanceInput input = inputs[i];
			if (Executor.GetInstanceInputIndex(ExecutorInstancePtr, input.Name) == -1)
			{
				throw new InvalidFilterInstanceException(this, "Invalid input index. Invalid instance pointer in " + FullLocationDescription + ".");
			}
		}
		for (int j = 0; j < outputs.Count; j++)
		{
			FilterInstanceOutput output = outputs[j];
			int instanceOutputIndex = Executor.GetInstanceOutputIndex(ExecutorInstancePtr, output.Name);
			if (instanceOutputIndex == -1)
			{
				throw new InvalidFilterInstanceException(this, "Invalid output index. Invalid instance pointer in " + FullLocationDescription + ".");
			}
			string outputType = Executor.GetOutputType(ExecutorInstancePtr, instanceOutputIndex);
			if (outputType != output.DataType.GetTypeName())
			{
				throw new InvalidFilterInstanceException(this, "Invalid output type for " + output.Name + ". Invalid instance pointer in " + FullLocationDescription + ". Executor: " + outputType + " Studio: " + output.DataType.GetTypeName() + ".");
			}
		}
	}

	/// <summary>
	/// Re-prepares outputs only, leaving the executor pointer and inputs untouched.
	/// </summary>
	public void UpdateOutputsExecutionState()
	{
		foreach (FilterInstanceOutput output in outputs)
		{
			output.PrepareForExecution();
		}
	}

	internal void ResetExecutionState()
	{
		ExecutorInstancePtr = IntPtr.Zero;
		DeactivateExecutionState();
		foreach (FilterInstanceInput input in inputs)
		{
			input.ResetExecutionState();
		}
		foreach (FilterInstanceOutput output in outputs)
		{
			output.ResetExecutionState();
		}
	}

	/// <summary>
	/// Resets, for each instance of the parent macrofilter, the static item holding this filter's
	/// results; instances in no variant are skipped.
	/// </summary>
	public void DeactivateExecutionState()
	{
		if (!ParentSection.IsInitialize && ParentVariant == null)
		{
			return;
		}
		foreach (MacrofilterInstance instance in ParentMacro.Instances)
		{
			StaticRepoItem filterStaticItem = instance.GetFilterStaticItem(this);
			if (filterStaticItem != null)
			{
				filterStaticItem.ResetExecutionState();
			}
		}
	}

	/// <summary>
	/// Marks this filter as out of sync for one macrofilter instance. Negative ids answer false;
	/// otherwise the executor's flag is written with false when a pointer exists, and an ACTIVE
	/// static result is replaced by ACTIVE_DESYNCHRONIZED keeping its counts. True is returned only
	/// in that last case.
	/// </summary>
	public bool SetDesynchronizationState(int instanceExecutorId)
	{
		if (instanceExecutorId < 0)
		{
			return false;
		}
		if (ExecutorInstancePtr != IntPtr.Zero)
		{
			Executor.SetDesyncFilterFlag(ExecutorInstancePtr, instanceExecutorId, false);
		}
		if (ParentMacro != null)
		{
			MacrofilterInstance macrofilterInstance = ParentMacro.Instances.FirstOrDefault((MacrofilterInstance i) => i.ExecutorId == instanceExecutorId);
			if (macrofilterInstance != null)
			{
				StaticRepoItem filterStaticItem = macrofilterInstance.GetFilterStaticItem(this);
				if (filterStaticItem != null && filterStaticItem.ExecutionResults.Status == Executor.ItemStatus.ACTIVE)
				{
					filterStaticItem.ExecutionResults = new InstanceExecutionResult(Executor.ItemStatus.ACTIVE_DESYNCHRONIZED, filterStaticItem.ExecutionResults.ArrayExecutionCount, filterStaticItem.ExecutionResults.Passed);
					return true;
				}
			}
		}
		return false;
	}

	public FilterInstance CloneDeep(MacrofilterVariantSection clonedParentSection)
	{
		if (clonedParentSection == null)
		{
			throw new NullReferenceException("Parent section can't be null");
		}
		return new FilterInstance(this, clonedParentSection);
	}

	/// <summary>
	/// Relies on the cloned section holding its instances in the same order, so the same
	/// section-scope index points at the counterpart.
	/// </summary>
	public FilterInstance FindSibling(ProgramModel clonedModel)
	{
		return ParentSection.FindSibling(clonedModel).Instances[FindSectionScopeIndex()];
	}

	/// <summary>
	/// Builds an instance from clipboard data inside the temporary macrofilter's default section,
	/// passing the hash so a mismatched macrofilter becomes a placeholder. Port errors throw here
	/// since restoring is off. Each output identifier moves into the shared map, so later pasted
	/// instances can connect to it, and is cleared on the output; Dictionary.Add throws if the same
	/// identifier is already there.
	/// </summary>
	public static FilterInstance DeserializeFromClipboard(Amr.Struct descr, TempMacrofilter tempMacro, Dictionary<string, OutputPort> identifiers, int hashCode)
	{
		FilterInstance filterInstance = FromAmr(descr, tempMacro.Variants[0].DefaultSection, hashCode);
		if (filterInstance.FilterType.FilterKind != FilterKind.UnknownFilter)
		{
			filterInstance.InitPortsFromAmr(descr, identifiers, restoreFromErrors: false);
			foreach (FilterInstanceInput input in filterInstance.Inputs)
			{
				input.ExternalValue = null;
			}
			foreach (FilterInstanceOutput output in filterInstance.Outputs)
			{
				if (!string.IsNullOrEmpty(output.Identifier))
				{
					identifiers.Add(output.Identifier, output);
					output.SetIdentifier(null);
				}
			}
		}
		// Attributes are read and unique names recreated for every instance, including unknown
		// ones whose ports were never restored.
		foreach (FilterInstanceInput input in filterInstance.Inputs)
		{
			input.ReadAttributesAfterPaste(descr["Attributes"].asList());
			PortAttributesContainer.RecreateUniqueNames(input);
		}
		foreach (FilterInstanceOutput output in filterInstance.Outputs)
		{
			output.ReadAttributesAfterPaste(descr["Attributes"].asList());
			PortAttributesContainer.RecreateUniqueNames(output);
		}
		foreach (FilterInstanceOutput output in filterInstance.Outputs)
		{
			output.DataSourceLabel = "";
		}
		return filterInstance;
	}

	/// <summary>
	/// Null both when the instance has no executor item and when the executor returns no stats for
	/// that macrofilter instance.
	/// </summary>
	public FilterInstanceExecutionStatistics GetExecutorStatistics(MacrofilterInstance macrofilterInstance)
	{
		FilterInstanceExecutionStatistics filterInstanceExecutionStatistics = null;
		if (InitializedInExecutor)
		{
			Amr.Struct itemStats = Executor.GetItemStats(ExecutorInstancePtr, macrofilterInstance.ExecutorId);
			if (itemStats == null)
			{
				return null;
			}
			filterInstanceExecutionStatistics = new FilterInstanceExecutionStatistics(itemStats);
		}
		return filterInstanceExecutionStatistics;
	}

	public IEnumerable<IProgramProblem> GetIssues()
	{
		return GetIssues(ProgramProblemLevelCollection.All);
	}

	/// <summary>
	/// Macrofilter types skip the type-level checks. An invalid type yields one problem and ends
	/// the whole enumeration, so its ports are not reported. The channel checks are chained, so an
	/// accessor reports at most one channel problem, in order of precedence.
	/// </summary>
	public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
	{
		if (filterType.FilterKind != FilterKind.MacroFilter)
		{
			if (levels.Contains(ProgramProblemLevel.Error))
			{
				if (!filterType.IsValid)
				{
					yield return GetProblemDescription();
					yield break;
				}
				if (filterType.IsTemplate && !typeParam.IsValid)
				{
					yield return new InvalidGenericTypeProblem(this);
				}
				if (IsUninstantiatedQueueFilter)
				{
					yield return new InvalidQueueProblem(this);
				}
				if (IsUninstantiatedGenericFilter)
				{
					yield return new UninstantiatedGenericFilterProblem(this);
				}
				if (IsChannelAccessorNotInWorkerTask)
				{
					yield return new ChannelAccessorNotInWorkerTask(this);
				}
				else if (IsChannelAccessorNotInAcquisitionSection)
				{
					yield return new ChannelAccessorNotInAcquisitionSection(this);
				}
				else if (IsUnbindedChannelAccessor)
				{
					yield return new FilterChannelNotSet(this);
				}
				else if (IsBindedToUnknownChannel)
				{
					yield return new FilterChannelNotFound(this);
				}
				else if (IsChannelReused)
				{
					yield return new FilterChannelReusedProblem(this);
				}
			}
			if (levels.Contains(ProgramProblemLevel.Info) && filterType.FilterKind == FilterKind.Native)
			{
				if (filterType.Name.EndsWith("Deprecated") || filterType.Category.Contains("Deprecated"))
				{
					yield return new DeprecatedFilterProblem(this);
				}
			}
		}
		// Mode and port problems are listed for every kind, macrofilters included, after the
		// type-level ones.
		if (!resultingInstanceMode.IsValid)
		{
			yield return new InvalidFilterInstanceDescription(this);
		}
		foreach (FilterInstanceInput input in Inputs)
		{
			foreach (IProgramProblem issue in input.GetIssues(levels))
			{
				yield return issue;
			}
		}
		foreach (FilterInstanceOutput output in Outputs)
		{
			foreach (IProgramProblem issue in output.GetIssues(levels))
			{
				yield return issue;
			}
		}
	}

	/// <summary>
	/// Only meaningful for invalid instances; calling it on a valid one throws.
	/// </summary>
	public IProgramProblem GetProblemDescription()
	{
		if (IsValid)
		{
			throw new ApplicationException("Valid object can't return the problem description.");
		}
		return new InvalidFilterInstanceDescription(this);
	}

	/// <summary>
	/// A macrofilter type is not checked itself; every other type must be valid, and then all ports
	/// and the combined mode must be valid too.
	/// </summary>
	public bool IsValid
	{
		get
		{
			if (filterType.FilterKind != FilterKind.MacroFilter && !filterType.IsValid)
			{
				return false;
			}
			foreach (FilterInstanceInput input in Inputs)
			{
				if (!input.IsValid)
				{
					return false;
				}
			}
			foreach (FilterInstanceOutput output in Outputs)
			{
				if (!output.IsValid)
				{
					return false;
				}
			}
			if (!InstanceMode.IsValid)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Any invalid port counts as a zombie here, whatever its repo type.
	/// </summary>
	public bool HasAnyZombiePorts
	{
		get
		{
			foreach (FilterInstanceInput input in Inputs)
			{
				if (!input.IsValid)
				{
					return true;
				}
			}
			foreach (FilterInstanceOutput output in Outputs)
			{
				if (!output.IsValid)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Checks outputs only; expanded input properties are not counted.
	/// </summary>
	public bool HasVirtualPorts
	{
		get
		{
			foreach (FilterInstanceOutput output in Outputs)
			{
				if (output.IsVirtual)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Walks the native type's DefaultEditor path from the full path towards its first segment
	/// until an input matches, collecting dropped segments as the property. For "inRoi.Origin.X"
	/// with only "inRoi" present: property becomes X, then Origin.X, and input is inRoi. Editable
	/// only when that input is found and unconnected.
	/// </summary>
	public bool IsEditable(out FilterInstanceInput input, out PortPropertyName property)
	{
		input = null;
		property = PortPropertyName.Empty;
		if (!(FilterType is NativeFilterRepoItem nativeFilterRepoItem))
		{
			return false;
		}
		PortPropertyName editorPath = PortPropertyName.Parse(nativeFilterRepoItem.DefaultEditor);
		do
		{
			input = FindInput(editorPath.ToString());
			if (editorPath.Size > 1)
			{
				property = editorPath.LastOrDefault() + property;
			}
			editorPath = editorPath.TrimEnd(1);
		}
		while (!editorPath.IsEmpty && input == null);
		return input != null && !input.IsConnected;
	}

	/// <summary>
	/// Holds only when both port counts equal the repo's counts and each input and each non-virtual
	/// output refers to the repo port at the same position; any zombie or extra property port
	/// changes a count and fails it.
	/// </summary>
	internal bool ValidateInstanceConsistency_ReadTheWarningInComment()
	{
		if (filterType == null)
		{
			return false;
		}
		if (inputs.Count != filterType.Inputs.Count || outputs.Count != filterType.Outputs.Count)
		{
			return false;
		}
		for (int i = 0; i < inputs.Count; i++)
		{
			if (inputs[i].InputType != filterType.Inputs[i])
			{
				return false;
			}
		}
		for (int j = 0; j < outputs.Count; j++)
		{
			if (!outputs[j].IsVirtual && outputs[j].OutputType != filterType.Outputs[j])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Appends a zombie input after the existing ports without resyncing the rest.
	/// </summary>
	internal FilterInstanceInput AddInvalidInput(FilterRepoZombieInput type)
	{
		FilterInstanceInput filterInstanceInput = new FilterInstanceInput(this, type);
		inputs.Add(filterInstanceInput);
		ChangeService.OnInstanceChanged(this);
		return filterInstanceInput;
	}

	/// <summary>
	/// Only a zombie input belonging to this instance is accepted. Its DropWhenDisconnected flag is
	/// saved for the undo action and cleared before BeforePortRemoved; the resync afterwards relays
	/// out the remaining ports.
	/// </summary>
	public void RemoveInvalidInput(FilterInstanceInput inputToRemove)
	{
		if (inputToRemove == null)
		{
			throw new ArgumentNullException("inputToRemove");
		}
		if (inputToRemove.IsValid)
		{
			throw new ArgumentException("Only invalid inputs can be removed", "inputToRemove");
		}
		if (!Inputs.Contains(inputToRemove))
		{
			throw new ArgumentException("Invalid input not found in filter instance", "inputToRemove");
		}
		ChangeService.BeginTransaction();
		try
		{
			bool dropWhenDisconnected = inputToRemove.DropWhenDisconnected;
			inputToRemove.DropWhenDisconnected = false;
			inputToRemove.BeforePortRemoved();
			if (ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(new InstanceZombieInputRemovedUndoAction(inputToRemove, dropWhenDisconnected));
			}
			inputs.Remove(inputToRemove);
			ResyncInstanceToRepoType(filterType, typeParam);
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	internal FilterInstanceOutput AddInvalidOutput(FilterRepoZombieOutput type)
	{
		FilterInstanceOutput filterInstanceOutput = new FilterInstanceOutput(this, type);
		outputs.Add(filterInstanceOutput);
		ChangeService.OnInstanceChanged(this);
		return filterInstanceOutput;
	}

	/// <summary>
	/// Accepts zombie outputs and virtual property outputs only; a valid repo-declared output is
	/// refused.
	/// </summary>
	public void RemoveOutput(FilterInstanceOutput outputToRemove)
	{
		if (outputToRemove == null || (outputToRemove.IsValid && !outputToRemove.IsVirtual))
		{
			throw new ArgumentException("Only invalid outputs and port members can be removed");
		}
		if (!outputs.Contains(outputToRemove))
		{
			throw new ArgumentException("Invalid output not found in filter instance");
		}
		ChangeService.BeginTransaction();
		try
		{
			bool dropWhenDisconnected = outputToRemove.DropWhenDisconnected;
			// Removing a regular output first removes its Status, StatusStats, ElementStatus and
			// Statistics properties without undo of their own, so no orphaned status ports remain.
			if (!outputToRemove.IsStatusPort && !outputToRemove.IsStatisticsPort)
			{
				TryRemoveProperty(outputToRemove, OutputProperty.Status, allowUndo: false);
				TryRemoveProperty(outputToRemove, OutputProperty.StatusStats, allowUndo: false);
				TryRemoveProperty(outputToRemove, OutputProperty.ElementStatus, allowUndo: false);
				TryRemoveProperty(outputToRemove, OutputProperty.Statistics, allowUndo: false);
			}
			outputToRemove.DropWhenDisconnected = false;
			outputToRemove.BeforePortRemoved();
			if (ChangeService.IsUndoEngineActive)
			{
				if (outputToRemove.OutputType is FilterInstanceVirtualRepoOutput)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstancePropertyRemoveUndoAction(outputToRemove));
				}
				else if (outputToRemove.OutputType is FilterRepoZombieOutput)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstanceZombieOutputRemovedUndoAction(outputToRemove, dropWhenDisconnected));
				}
			}
			outputs.Remove(outputToRemove);
			ChangeService.OnInstanceChanged(this);
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Collapses an expanded input back into one port. Property inputs are disconnected and their
	/// values merged into base default data before collapsing removes them; if merging fails the
	/// base keeps its previous default data.
	/// </summary>
	public void Collapse(FilterInstanceInput input)
	{
		if (!input.IsExpanded)
		{
			return;
		}
		ChangeService.BeginTransaction();
		try
		{
			foreach (AmrTypedInput item in ExpandedPorts(input))
			{
				item.Disconnect();
			}
			Amr.Data data;
			try
			{
				data = StructInputAnalyzer.GenerateBasePortDefaultData(input);
			}
			catch
			{
				data = null;
			}
			InternalCollapsePort(input);
			if (ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(new InstancePortCollapseUndoAction(input));
			}
			if (data != null)
			{
				input.InternalSetDefaultData(data);
			}
			ChangeService.OnInstanceChanged(this);
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Expanding drops the base input's connection and constant value, each recorded for undo,
	/// before property inputs are created.
	/// </summary>
	public void Expand(FilterInstanceInput input)
	{
		if (input.IsExpanded || !StructInputAnalyzer.IsPortCreatable(input))
		{
			return;
		}
		ChangeService.BeginTransaction();
		try
		{
			input.Disconnect();
			if (ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(new InputConstValueLostUndoAction(input));
			}
			InternalExpandPort(input);
			if (ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(new InstancePortExpandUndoAction(input));
			}
			ChangeService.OnInstanceChanged(this);
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Setting the flag and resyncing is what creates the property inputs; sorting then places them
	/// after their base, and the base's own attributes are cleared.
	/// </summary>
	private void InternalExpandPort(FilterInstanceInput input)
	{
		if (StructInputAnalyzer.IsPortCreatable(input) && !input.IsExpanded)
		{
			input.IsExpanded = true;
			ResyncFilterType(filterType, typeParam);
			inputs.Sort(new FilterInputsComparer());
			PortAttributesContainer.ClearAttributes(input);
		}
	}

	/// <summary>
	/// The resync drops the now-unwanted property inputs when unconnected instead of keeping them
	/// as zombies; the base is also made visible.
	/// </summary>
	internal void InternalCollapsePort(FilterInstanceInput input)
	{
		input.IsExpanded = false;
		input.IsHidden = false;
		ResyncFilterType(filterType, typeParam, removeInvalidUnconnectedPorts: true);
		PortAttributesContainer.ClearAttributes(input);
	}

	/// <summary>
	/// Adds ports expanded by default, then applies the visibility level's hiding rules to every
	/// input and to outputs other than status and statistics ports.
	/// </summary>
	internal void AutomaticExpandHidePorts(PortVisibilityLevel visibilityLevel, bool expandDefaultExpandedPorts)
	{
		AddPortsExpandedByDefault(!expandDefaultExpandedPorts);
		foreach (FilterInstanceInput input in inputs)
		{
			input.PerformAutomaticHide(visibilityLevel);
		}
		foreach (FilterInstanceOutput item in outputs.Where((FilterInstanceOutput o) => !o.IsStatusPort && !o.IsStatisticsPort))
		{
			item.PerformAutomaticHide(visibilityLevel);
		}
	}

	private void AddPortsExpandedByDefault(bool persistentOnly)
	{
		foreach (IRepoOutput output in filterType.Outputs)
		{
			// Without persistent properties and with persistentOnly set, or with no defaults
			// either, the output is skipped; otherwise persistent properties, or none, start the
			// set. E.g. no persistent properties, defaults {"Status"}, persistentOnly false gives
			// {"Status"}.
			string[] properties = ((output.PersistentProperties == null && (persistentOnly || output.PortsExpandedByDefault == null)) ? null : (output.PersistentProperties ?? new string[0]));
			if (!persistentOnly)
			{
				properties = properties?.Union(output.PortsExpandedByDefault ?? new string[0]).ToArray();
			}
			if (properties == null)
			{
				continue;
			}
			FilterInstanceOutput basePort = FindOutput(output.Name);
			foreach (string property in properties)
			{
				AddVirtualOutputInternal(basePort, property)?.PerformAutomaticHide(PortVisibilityLevel.Any);
			}
		}
		// Inputs marked as expanded by default are expanded whether or not persistentOnly is set,
		// but only while unconnected.
		foreach (IRepoInput input in filterType.Inputs)
		{
			if (!input.IsExpandedByDefault)
			{
				continue;
			}
			FilterInstanceInput filterInstanceInput = FindInput(input.Name);
			if (filterInstanceInput != null && !filterInstanceInput.IsConnected)
			{
				InternalExpandPort(filterInstanceInput);
			}
		}
	}

	/// <summary>
	/// Creates a virtual property output under a non-virtual base, when the base type offers the
	/// property and the port does not exist yet; otherwise null. The list is then replaced by a
	/// sorted copy so the new port sits next to its base.
	/// </summary>
	private FilterInstanceOutput AddVirtualOutputInternal(FilterInstanceOutput basePort, PortPropertyName property)
	{
		if (basePort == null || basePort.IsVirtual)
		{
			return null;
		}
		if (basePort.HasProperty(property, out var _) && FindOutput((basePort.Name + property).ToString()) == null)
		{
			IRepoOutput type = new FilterInstanceVirtualRepoOutput(basePort.OutputType, property, basePort.ParentFilter.TypeParam);
			FilterInstanceOutput filterInstanceOutput = new FilterInstanceOutput(this, type);
			outputs.Add(filterInstanceOutput);
			List<FilterInstanceOutput> sortedOutputs = new List<FilterInstanceOutput>(outputs);
			sortedOutputs.Sort(new FilterOutputsComparer());
			UpdateHasStatusPorts();
			outputs = sortedOutputs;
			return filterInstanceOutput;
		}
		return null;
	}

	public FilterInstanceOutput AddVirtualOutput(FilterInstanceOutput baseOutput, PortPropertyName property)
	{
		return AddVirtualOutput(baseOutput, property, recoverZombie: false);
	}

	/// <summary>
	/// Adds or restores one property output and brings back zombie status and statistics ports
	/// beneath it whose property became valid again. With recoverZombie, an existing zombie of that
	/// name is turned back into a virtual output.
	/// </summary>
	private FilterInstanceOutput AddVirtualOutput(FilterInstanceOutput baseOutput, PortPropertyName property, bool recoverZombie)
	{
		if (baseOutput == null || property.IsEmpty)
		{
			return null;
		}
		// A virtual base is rebased onto its root output with the paths joined: virtual
		// "outBox.Origin" plus "X" becomes base "outBox" with property "Origin.X".
		if (baseOutput.IsVirtual)
		{
			property = baseOutput.Property + property;
			baseOutput = FindOutput(baseOutput.PropertyBaseName);
		}
		string fullPropertyName = $"{baseOutput.Name}.{property}";
		UndoAction undoAction = null;
		FilterInstanceOutput output = FindOutput(fullPropertyName);
		if (output != null)
		{
			if (recoverZombie && output.OutputType is FilterRepoZombieOutput)
			{
				FilterInstanceVirtualRepoOutput newType = new FilterInstanceVirtualRepoOutput(baseOutput.OutputType, property, TypeParam);
				output.ResyncPinType(newType);
				output.RefreshPortType(instanceModeChange: false);
				if (ChangeService.IsUndoEngineActive)
				{
					undoAction = new InstanceOutputDezombiedUndoAction(output, output.Name, revertVirtual: true);
				}
			}
			else
			{
				// An existing port that is not being recovered is just made visible again.
				output.IsHidden = false;
			}
		}
		else if (!baseOutput.HasProperty(property, out DataTypeProperty _))
		{
			return null;
		}
		ChangeService.BeginTransaction();
		try
		{
			if (output == null)
			{
				output = AddVirtualOutputInternal(baseOutput, property);
				if (ChangeService.IsUndoEngineActive)
				{
					undoAction = new InstancePropertyCreateUndoAction(baseOutput, property);
				}
				ChangeService.OnOutputPropertyAdded(FindOutput(fullPropertyName));
				ChangeService.OnInstanceChanged(this);
				RefreshInputModes();
			}
			// Picks virtual status or statistics zombies whose parent property is the port just
			// added or restored and whose property the base type now supports, and turns each back
			// into a virtual output.
			foreach (FilterInstanceOutput item in outputs.Where(delegate(FilterInstanceOutput o)
				{
					if (o.IsVirtual && string.Equals(o.PropertyBaseName, baseOutput.PropertyBaseName))
					{
						return o.Property.GetAncestorName().Equals(output.Property);
					}
					return false;
				}).Where((FilterInstanceOutput o) => o.IsStatusPort || o.IsStatisticsPort)
				.Where((FilterInstanceOutput o) => o.OutputType is FilterRepoZombieOutput)
				.Where((FilterInstanceOutput o) => baseOutput.HasProperty(o.Property, out DataTypeProperty _))
				.ToList())
			{
				if (ChangeService.IsUndoEngineActive)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstanceOutputDezombiedUndoAction(item, item.Name, item.IsStatusPort || item.IsStatisticsPort));
				}
				FilterInstanceVirtualRepoOutput virtualRepoOutput = new FilterInstanceVirtualRepoOutput(baseOutput.OutputType, item.Property, TypeParam);
				item.ResyncPinType(virtualRepoOutput);
				item.RefreshPortType(instanceModeChange: false);
			}
			// The creation or recovery undo action is added after the children's actions so it is
			// undone first.
			if (undoAction != null)
			{
				ChangeService.UndoEngine.AddUndoAction(undoAction);
			}
			return output;
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	public FilterInstanceOutput AddVirtualOutput(string basePortName, string fullPropertyName)
	{
		return AddVirtualOutput(basePortName, PortPropertyName.Parse(fullPropertyName));
	}

	public FilterInstanceOutput AddVirtualOutput(string basePortName, PortPropertyName propertyName)
	{
		if (basePortName == null)
		{
			throw new ArgumentNullException("basePortName");
		}
		return AddVirtualOutput(FindOutput(basePortName), propertyName);
	}

	/// <summary>
	/// Monitoring means having a Statistics property port, hidden while unconnected; turning it off
	/// removes or zombifies that port. The change notification runs in the finally block, so it is
	/// raised even when the change throws.
	/// </summary>
	public void ModifyOutputMonitored(FilterInstanceOutput output, bool monitor)
	{
		try
		{
			ChangeService.BeginTransaction();
			ChangeService.UndoEngine?.BeginTransaction();
			if (monitor)
			{
				if (output.IsValid && output.IsMonitorable)
				{
					FilterInstanceOutput statisticsOutput = AddVirtualOutput(output, OutputProperty.Statistics.Name, recoverZombie: true);
					if (!statisticsOutput.IsConnected)
					{
						statisticsOutput.PerformAutomaticHide(PortVisibilityLevel.Any);
					}
				}
			}
			else
			{
				TryRemoveProperty(output, OutputProperty.Statistics, allowUndo: true);
			}
			RefreshOutputTypes(instanceModeChange: false);
		}
		finally
		{
			ChangeService.OnOutputMonitoredChanged(output);
			ChangeService.EndTransaction();
			ChangeService.UndoEngine?.EndTransaction();
		}
	}

	/// <summary>
	/// Checking adds Status and StatusStats property ports, plus ElementStatus for array outputs or
	/// generic outputs whose type argument is an array; each is hidden while unconnected. Status
	/// ports themselves cannot be checked.
	/// </summary>
	public void ModifyOutputChecked(FilterInstanceOutput output, bool check)
	{
		if (output == null)
		{
			throw new ArgumentNullException("output");
		}
		if (output.IsVirtual && output.IsStatusPort)
		{
			throw new ArgumentException("Cannot check Status ports");
		}
		try
		{
			ChangeService.BeginTransaction();
			if (check)
			{
				if (output.IsValid && output.IsCheckable)
				{
					FilterInstanceOutput statusOutput = AddVirtualOutput(output, OutputProperty.Status.Name, recoverZombie: true);
					if (!statusOutput.IsConnected)
					{
						statusOutput.PerformAutomaticHide(PortVisibilityLevel.Any);
					}
					FilterInstanceOutput statusStatsOutput = AddVirtualOutput(output, OutputProperty.StatusStats.Name, recoverZombie: true);
					if (!statusStatsOutput.IsConnected)
					{
						statusStatsOutput.PerformAutomaticHide(PortVisibilityLevel.Any);
					}
					if (output.OutputType.Type.IsArray || (output.OutputType.Type.IsGeneric && TypeParam?.IsArray == true))
					{
						FilterInstanceOutput elementStatusOutput = AddVirtualOutput(output, OutputProperty.ElementStatus.Name, recoverZombie: true);
						if (!elementStatusOutput.IsConnected)
						{
							elementStatusOutput.PerformAutomaticHide(PortVisibilityLevel.Any);
						}
					}
				}
			}
			else
			{
				TryRemoveProperty(output, OutputProperty.Status, allowUndo: true);
				TryRemoveProperty(output, OutputProperty.StatusStats, allowUndo: true);
				TryRemoveProperty(output, OutputProperty.ElementStatus, allowUndo: true);
			}
			RefreshOutputTypes(instanceModeChange: false);
		}
		finally
		{
			ChangeService.OnOutputCheckedChanged(output);
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Appends the property to the output's own property path: base "outA" with Status gives
	/// "outA.Status", virtual "outA.Item" gives "outA.Item.Status".
	/// </summary>
	internal FilterInstanceOutput FindPropertyOutput(FilterInstanceOutput output, string property)
	{
		PortPropertyName fullProperty = output.Property + property;
		string fullPortName = $"{output.PropertyBaseName}.{fullProperty}";
		return outputs.Find((FilterInstanceOutput o) => o.Name == fullPortName);
	}

	private void TryRemoveProperty(FilterInstanceOutput output, OutputProperty property, bool allowUndo)
	{
		FilterInstanceOutput propertyOutput = FindPropertyOutput(output, property.Name);
		if (propertyOutput == null)
		{
			return;
		}
		// A connected property port is turned into a zombie marked to drop once disconnected, so
		// its connections survive the change; an unconnected one is removed outright.
		if (propertyOutput.IsConnected)
		{
			if (allowUndo && ChangeService != null && ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(new InstanceVirtualOutputManuallyZombifiedUndoAction(propertyOutput));
			}
			FilterRepoZombieOutput newType = FilterRepoZombieOutput.FromOutput(propertyOutput.OutputType, propertyOutput.Name);
			propertyOutput.ResyncPinType(newType);
			propertyOutput.DropWhenDisconnected = true;
			propertyOutput.RefreshPortType(instanceModeChange: false);
		}
		else
		{
			RemoveOutput(propertyOutput);
		}
	}

	/// <summary>
	/// Connections are collected first because removing one changes the ports' connection
	/// collections; the input list is also copied before iterating.
	/// </summary>
	public void RemoveAllConnections()
	{
		ChangeService.BeginTransaction();
		try
		{
			List<Connection> connections = new List<Connection>();
			foreach (FilterInstanceOutput output in outputs)
			{
				if (output.IsConnected)
				{
					connections.AddRange(output.Connections);
				}
			}
			foreach (FilterInstanceInput input in inputs.ToArray())
			{
				if (input.IsConnected)
				{
					connections.Add(input.Connection);
				}
			}
			foreach (Connection connection in connections)
			{
				connection.Remove();
			}
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// After leaving the section, the parent macrofilter refreshes its type, drops a data set no
	/// longer needed and rechecks its instances, all in the same transaction.
	/// </summary>
	public void Remove()
	{
		ChangeService.BeginTransaction();
		try
		{
			ParentSection.RemoveInstance(this);
			ParentMacro.RefreshFilterType();
			ParentMacro.RemoveRedundantDataSet();
			ParentMacro.CheckMacrofilterInstancesConsistency();
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Checks that data only flows forward: each source must have a lower index and each
	/// destination a higher one than thisIndex; instances mapped to -1 are ignored. With thisIndex
	/// 5, a source at 5 or 7 or a destination at 3 fails.
	/// </summary>
	internal bool ValidateConnectionDirections(int thisIndex, Func<FilterInstance, int> otherIndexes)
	{
		foreach (FilterInstanceInput input in inputs)
		{
			if (!input.IsConnected || !(input.Connection.SourcePort is FilterInstanceOutput sourceOutput))
			{
				continue;
			}
			int sourceIndex = otherIndexes(sourceOutput.ParentFilter);
			if (sourceIndex != -1 && thisIndex <= sourceIndex)
			{
				return false;
			}
		}
		foreach (FilterInstanceOutput output in outputs)
		{
			foreach (Connection connection in output.Connections)
			{
				if (!(connection.DestinationPort is FilterInstanceInput destinationInput))
				{
					continue;
				}
				int destinationIndex = otherIndexes(destinationInput.ParentFilter);
				if (destinationIndex != -1 && thisIndex >= destinationIndex)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// The type argument is kept only if the new type is a template. Unmatched unconnected ports
	/// are dropped, except when leaving a channel accessor, where they are kept as zombies. The
	/// undo action is built before the resync and added after it in the same transaction.
	/// </summary>
	public void ChangeRepoType(IRepoItem newFilterType, PortVisibilityLevel visibilityLevel)
	{
		if (filterType == newFilterType)
		{
			return;
		}
		ChangeService.BeginTransaction();
		try
		{
			FilterClassTypeChangeUndoAction filterClassTypeChangeUndoAction = null;
			if (ChangeService.IsUndoEngineActive)
			{
				filterClassTypeChangeUndoAction = new FilterClassTypeChangeUndoAction(this, false, visibilityLevel);
			}
			ResyncInstanceToRepoType(newFilterType, newFilterType.IsTemplate ? TypeParam : null, !(filterType is ChannelAccessRepoItem));
			AutomaticExpandHidePorts(visibilityLevel, expandDefaultExpandedPorts: false);
			if (filterClassTypeChangeUndoAction != null)
			{
				ChangeService.UndoEngine.AddUndoAction(filterClassTypeChangeUndoAction);
			}
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Mode automation is suspended so per-port changes during the resync do not each recompute
	/// modes; when a caller had already suspended it, the refreshes are left to that caller.
	/// </summary>
	internal void ResyncInstanceToRepoType(IRepoItem newFilterType, PinDataType newTypeParam, bool removeInvalidUnconnectedPorts = false, bool tryMatchTypes = false)
	{
		ChangeService.BeginTransaction();
		try
		{
			bool isModeAutomationSuspended = ParentMacro.IsModeAutomationSuspended;
			ParentMacro.SuspendModeAutomation();
			try
			{
				ResyncFilterType(newFilterType, newTypeParam, removeInvalidUnconnectedPorts, tryMatchTypes);
				if (!isModeAutomationSuspended)
				{
					RefreshInputModes();
					RefreshInstanceMode();
				}
			}
			finally
			{
				ParentMacro.ResumeModeAutomation();
			}
			if (!isModeAutomationSuspended)
			{
				RefreshOutputTypes(instanceModeChange: false);
			}
			// Outputs are re-sorted so added virtual ports end up beside their bases.
			outputs = outputs.OrderBy((FilterInstanceOutput output) => output, new FilterOutputsComparer()).ToList();
			ChangeService.OnInstanceChanged(this);
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Switches to a related filter type, matching outputs by similar names and types, then adds
	/// default property outputs and expands default inputs through the public methods so each step
	/// gets its own undo. An instance with index -1 is left unchanged.
	/// </summary>
	public void ChangeFilterVariant(IRepoItem newFilterType, PinDataType newTypeParam, PortVisibilityLevel visibilityLevel)
	{
		int instanceIndex = FindInstanceIndex();
		if (newFilterType == null)
		{
			throw new Exception("Invalid filter type to change.");
		}
		if (instanceIndex == -1)
		{
			return;
		}
		ChangeService.BeginTransaction("Change Filter Variant");
		try
		{
			FilterClassTypeChangeUndoAction filterClassTypeChangeUndoAction = null;
			if (ChangeService.IsUndoEngineActive)
			{
				filterClassTypeChangeUndoAction = new FilterClassTypeChangeUndoAction(this, true, visibilityLevel);
			}
			ResyncInstanceToRepoType(newFilterType, newTypeParam, removeInvalidUnconnectedPorts: true, tryMatchTypes: true);
			if (filterClassTypeChangeUndoAction != null && ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(filterClassTypeChangeUndoAction);
			}
			foreach (IRepoOutput repoOutput in filterType.Outputs)
			{
				if (repoOutput.PortsExpandedByDefault == null)
				{
					continue;
				}
				foreach (PortPropertyName property in repoOutput.PortsExpandedByDefault.Select((string name) => PortPropertyName.Parse(name)))
				{
					AddVirtualOutput(FindOutput(repoOutput.Name), property);
				}
			}
			foreach (IRepoInput repoInput in filterType.Inputs)
			{
				if (repoInput.IsExpandedByDefault)
				{
					FilterInstanceInput input = FindInput(repoInput.Name);
					if (input.IsValid && !input.IsConnected)
					{
						Expand(input);
					}
				}
			}
			AutomaticExpandHidePorts(visibilityLevel, expandDefaultExpandedPorts: false);
			ParentMacro.CheckMacrofilterInstancesConsistency();
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	public void ChangeFilterTypeParam(PinDataType newTypeParam)
	{
		if (!FilterType.IsTemplate)
		{
			throw new InvalidOperationException("Cannot change type of non-generic filter.");
		}
		if (newTypeParam == null || newTypeParam.IsGeneric)
		{
			throw new ArgumentException("Invalid new type argument for generic filter instance.");
		}
		// Ranged types are reduced to their plain form before use.
		newTypeParam = newTypeParam.GetNonRangedType();
		ChangeService.BeginTransaction();
		try
		{
			FilterClassTypeChangeUndoAction filterClassTypeChangeUndoAction = null;
			if (ChangeService.IsUndoEngineActive)
			{
				filterClassTypeChangeUndoAction = new FilterClassTypeChangeUndoAction(this, true, null);
			}
			ResyncInstanceToRepoType(filterType, newTypeParam, removeInvalidUnconnectedPorts: true);
			ChangeService.OnFilterTypeChanged(this);
			if (filterClassTypeChangeUndoAction != null && ChangeService.IsUndoEngineActive)
			{
				ChangeService.UndoEngine.AddUndoAction(filterClassTypeChangeUndoAction);
			}
		}
		finally
		{
			ChangeService.EndTransaction();
		}
	}

	/// <summary>
	/// Rebuilds both port lists for a new type or type argument, reusing old ports by repo
	/// identity, then by name, then by optional fuzzy matching, and turning leftovers into zombies
	/// or dropping them. Returns whether anything changed, which also triggers an execution-state
	/// reset.
	/// </summary>
	internal bool ResyncFilterType(IRepoItem newType, PinDataType newTypeParam, bool removeInvalidUnconnectedPorts = false, bool tryDeduceNames = false)
	{
		bool changed = false;
		if (newType == null)
		{
			throw new ArgumentNullException("newType");
		}
		if (newType != filterType || newTypeParam != typeParam)
		{
			changed = true;
		}
		// Normalizes the type argument: non-templates lose it, templates without one get
		// PinDataType.Uninstantiated.
		if (!newType.IsTemplate && newTypeParam != null)
		{
			newTypeParam = null;
			changed = true;
		}
		else if (newType.IsTemplate && newTypeParam == null)
		{
			newTypeParam = PinDataType.Uninstantiated;
			changed = true;
		}
		IRepoItem previousType = filterType;
		filterType = newType;
		typeParam = newTypeParam;
		// Old lists and names are snapshotted because ports get renamed and retyped below, while
		// undo actions and unique-name checks need the names they had before.
		List<FilterInstanceInput> oldInputs = new List<FilterInstanceInput>();
		List<FilterInstanceOutput> oldOutputs = new List<FilterInstanceOutput>();
		Dictionary<FilterInstanceInput, string> oldInputNames = new Dictionary<FilterInstanceInput, string>();
		Dictionary<FilterInstanceOutput, string> oldOutputNames = new Dictionary<FilterInstanceOutput, string>();
		oldInputs.AddRange(inputs);
		oldOutputs.AddRange(outputs);
		foreach (FilterInstanceInput input in inputs)
		{
			oldInputNames.Add(input, input.Name);
		}
		foreach (FilterInstanceOutput output in outputs)
		{
			oldOutputNames.Add(output, output.Name);
		}
		List<FilterInstanceInput> newInputs = new List<FilterInstanceInput>();
		List<FilterInstanceInput> expandedInputs = new List<FilterInstanceInput>();
		// One null slot per repo input, so slot i always corresponds to repo input i; matched
		// entries in the old list are set to null so each port is reused at most once.
		newInputs.AddRange(Enumerable.Repeat<FilterInstanceInput>(null, newType.Inputs.Count));
		for (int i = 0; i < newType.Inputs.Count; i++)
		{
			IRepoInput type = newType.Inputs[i];
			int oldIndex = oldInputs.FindIndex((FilterInstanceInput input) => input != null && input.InputType == type);
			if (oldIndex >= 0)
			{
				newInputs[i] = oldInputs[oldIndex];
				oldInputs[oldIndex] = null;
				if (i != oldIndex)
				{
					changed = true;
				}
			}
		}
		// Second pass: slots still empty take an unused old input of the same name, e.g. a zombie
		// left from a previous change.
		for (int i = 0; i < newType.Inputs.Count; i++)
		{
			if (newInputs[i] == null)
			{
				string name = newType.Inputs[i].Name;
				int oldIndex = oldInputs.FindIndex((FilterInstanceInput input) => input != null && input.Name == name);
				if (oldIndex >= 0)
				{
					newInputs[i] = oldInputs[oldIndex];
					oldInputs[oldIndex] = null;
					changed = true;
				}
			}
		}
		// Third pass: empty slots get fresh ports; reused ones are retyped, and a zombie becoming
		// valid records a dezombify undo action before retyping.
		for (int i = 0; i < newType.Inputs.Count; i++)
		{
			IRepoInput repoInput = newType.Inputs[i];
			if (newInputs[i] == null)
			{
				newInputs[i] = new FilterInstanceInput(this, repoInput);
				changed = true;
			}
			else
			{
				if (newInputs[i].IsExpanded)
				{
					expandedInputs.Add(newInputs[i]);
				}
				if (newInputs[i].InputType is FilterRepoZombieInput && ChangeService != null && ChangeService.IsUndoEngineActive)
				{
					InstanceInputDezombiedUndoAction undoAction = new InstanceInputDezombiedUndoAction(newInputs[i]);
					newInputs[i].ResyncPinType(repoInput, newTypeParam);
					changed = true;
					ChangeService.UndoEngine.AddUndoAction(undoAction);
				}
				else if (newInputs[i].ResyncPinType(repoInput, newTypeParam))
				{
					changed = true;
				}
			}
		}
		// Each still-expanded input gets one virtual input per property of its type, appended
		// after all repo inputs. An input whose type no longer supports expansion is simply
		// collapsed.
		foreach (FilterInstanceInput expandedInput in expandedInputs)
		{
			if (!expandedInput.IsExpanded)
			{
				continue;
			}
			if (!StructInputAnalyzer.IsPortCreatable(expandedInput))
			{
				changed = true;
				expandedInput.IsExpanded = false;
				continue;
			}
			foreach (string portProperty in StructInputAnalyzer.GetPortProperties(expandedInput.DataType))
			{
				// An old property input is reused by matching base repo and property first, then
				// by the name "base.property".
				int existingIndex = oldInputs.FindIndex((FilterInstanceInput i) => i != null && i.InputType is FilterInstanceVirtualRepoInput oldVirtualInput && oldVirtualInput.BaseRepo == expandedInput.InputType && oldVirtualInput.Property.Equals(portProperty));
				if (existingIndex < 0)
				{
					string propertyPortName = expandedInput.Name + "." + portProperty;
					existingIndex = oldInputs.FindIndex((FilterInstanceInput i) => i != null && i.InputType.Name == propertyPortName);
				}
				FilterInstanceVirtualRepoInput virtualRepoInput = new FilterInstanceVirtualRepoInput(expandedInput.InputType, portProperty, expandedInput.ParentFilter.TypeParam);
				Amr.Data propertyDefaultData;
				try
				{
					propertyDefaultData = StructInputAnalyzer.GetPortPropertyDefaultData(expandedInput, portProperty);
				}
				catch (InvalidOperationException)
				{
					propertyDefaultData = null;
				}
				// Default data for the property comes from the struct analyzer; failures leave the
				// virtual repo input without it.
				if (propertyDefaultData != null)
				{
					virtualRepoInput.SetDefaultData(propertyDefaultData);
				}
				FilterInstanceInput propertyInput;
				bool dataTypeChanged = false;
				if (existingIndex >= 0)
				{
					dataTypeChanged = oldInputs[existingIndex].DataType != virtualRepoInput.Type;
					propertyInput = oldInputs[existingIndex];
					oldInputs[existingIndex] = null;
					if (existingIndex != newInputs.Count)
					{
						changed = true;
					}
					if (propertyInput.InputType is FilterRepoZombieInput && ChangeService != null && ChangeService.IsUndoEngineActive)
					{
						string oldName = (oldInputNames.ContainsKey(expandedInput) ? (oldInputNames[expandedInput] + "." + portProperty) : propertyInput.Name);
						InstanceInputDezombiedUndoAction propertyInputUndoAction = new InstanceInputDezombiedUndoAction(propertyInput, oldName);
						propertyInput.ResyncPinType(virtualRepoInput, TypeParam);
						changed = true;
						ChangeService.UndoEngine.AddUndoAction(propertyInputUndoAction);
					}
					else if (propertyInput.ResyncPinType(virtualRepoInput, TypeParam))
					{
						changed = true;
					}
				}
				else
				{
					propertyInput = new FilterInstanceInput(this, virtualRepoInput);
					dataTypeChanged = true;
					changed = true;
				}
				// When the property type changed, the value is taken from the base input's default
				// data; failures keep the input's current value.
				if (dataTypeChanged)
				{
					try
					{
						propertyInput.InternalSetDefaultData(StructInputAnalyzer.GetDataProperty(expandedInput.DefaultData, portProperty, propertyInput.DataType.ToAmrType()));
					}
					catch (InvalidOperationException)
					{
					}
				}
				newInputs.Add(propertyInput);
			}
		}
		// Outputs follow the same repo-identity then name matching as inputs.
		List<FilterInstanceOutput> newOutputs = new List<FilterInstanceOutput>();
		newOutputs.AddRange(Enumerable.Repeat<FilterInstanceOutput>(null, newType.Outputs.Count));
		for (int i = 0; i < newType.Outputs.Count; i++)
		{
			IRepoOutput type = newType.Outputs[i];
			int oldIndex = oldOutputs.FindIndex((FilterInstanceOutput output) => output != null && output.OutputType == type);
			if (oldIndex >= 0)
			{
				newOutputs[i] = oldOutputs[oldIndex];
				oldOutputs[oldIndex] = null;
				if (i != oldIndex)
				{
					changed = true;
				}
			}
		}
		for (int i = 0; i < newType.Outputs.Count; i++)
		{
			if (newOutputs[i] == null)
			{
				string name = newType.Outputs[i].Name;
				int oldIndex = oldOutputs.FindIndex((FilterInstanceOutput output) => output != null && output.Name == name);
				if (oldIndex >= 0)
				{
					newOutputs[i] = oldOutputs[oldIndex];
					oldOutputs[oldIndex] = null;
					changed = true;
				}
			}
		}
		// Fuzzy matching accepts a name within two edits and a type differing only by array rank,
		// e.g. "outValue" of Integer for "outValues" of Integer array.
		if (tryDeduceNames)
		{
			for (int i = 0; i < newType.Outputs.Count; i++)
			{
				if (newOutputs[i] != null)
				{
					continue;
				}
				IRepoOutput type = newType.Outputs[i];
				int oldIndex = oldOutputs.FindIndex((FilterInstanceOutput output) => output != null && StringExtension.LevenshteinDistance(output.Name, type.Name) <= 2 && DataHelper.AreTypesDifferentByArrayRank(output.DataType, type.Type));
				if (oldIndex >= 0)
				{
					newOutputs[i] = oldOutputs[oldIndex];
					oldOutputs[oldIndex] = null;
					changed = true;
				}
			}
		}
		Lazy<Dictionary<string, string>> renamedOutputs = new Lazy<Dictionary<string, string>>();
		// Switching to or from a channel accessor matches remaining outputs by type, allowing the
		// basic type on the accessor's side. Renames are recorded for the virtual-port pass, and
		// outputs leaving an accessor keep its channel name.
		if (previousType != newType && (previousType is ChannelAccessRepoItem || newType is ChannelAccessRepoItem))
		{
			List<IRepoOutput> unmatchedRepoOutputs = new List<IRepoOutput>(newType.Outputs);
			ChannelAccessRepoItem prevAccess = previousType as ChannelAccessRepoItem;
			ChannelAccessRepoItem newAccess = newType as ChannelAccessRepoItem;
			for (int outputIndex = 0; outputIndex < oldOutputs.Count; outputIndex++)
			{
				if (oldOutputs[outputIndex] == null || oldOutputs[outputIndex].IsVirtual)
				{
					continue;
				}
				IRepoOutput matchingOutput = unmatchedRepoOutputs.Where((IRepoOutput o) => o.Type == oldOutputs[outputIndex].DataType || (prevAccess != null && o.Type.GetBasicType() == oldOutputs[outputIndex].DataType) || (newAccess != null && o.Type == oldOutputs[outputIndex].DataType.GetBasicType())).FirstOrDefault();
				if (matchingOutput != null)
				{
					unmatchedRepoOutputs.Remove(matchingOutput);
					renamedOutputs.Value.Add(oldOutputs[outputIndex].Name, matchingOutput.Name);
					oldOutputs[outputIndex].ResyncPinType(matchingOutput);
					int newIndex = newType.Outputs.IndexOf(matchingOutput);
					if (newIndex != -1)
					{
						newOutputs[newIndex] = oldOutputs[outputIndex];
					}
					if (prevAccess != null)
					{
						oldOutputs[outputIndex].SetChannelInternal(prevAccess.Channel.Name);
					}
					oldOutputs[outputIndex] = null;
				}
			}
		}
		// New outputs are hidden according to default rules; zombies becoming valid again record
		// undo.
		for (int i = 0; i < newType.Outputs.Count; i++)
		{
			IRepoOutput repoOutput = newType.Outputs[i];
			if (newOutputs[i] == null)
			{
				newOutputs[i] = new FilterInstanceOutput(this, repoOutput);
				changed = true;
				newOutputs[i].PerformAutomaticHide(PortVisibilityLevel.Any);
			}
			else if (newOutputs[i].OutputType is FilterRepoZombieOutput && ChangeService != null && ChangeService.IsUndoEngineActive)
			{
				InstanceOutputDezombiedUndoAction outputUndoAction = new InstanceOutputDezombiedUndoAction(newOutputs[i], newOutputs[i].Name, newOutputs[i].IsStatusPort || newOutputs[i].IsStatisticsPort);
				newOutputs[i].ResyncPinType(repoOutput);
				changed = true;
				ChangeService.UndoEngine.AddUndoAction(outputUndoAction);
			}
			else if (newOutputs[i].ResyncPinType(repoOutput))
			{
				changed = true;
			}
		}
		// Old virtual outputs are attached to new bases in stages: by base repo identity, by base
		// name, by fuzzy name when enabled, and through recorded channel-accessor renames. Each
		// match keeps its old index so moves can be detected.
		if (oldOutputs.Any((FilterInstanceOutput output) => output != null && output.IsVirtual))
		{
			List<Tuple<FilterInstanceOutput, FilterInstanceOutput, int>> newVirtualOutputs = new List<Tuple<FilterInstanceOutput, FilterInstanceOutput, int>>();
			Func<FilterInstanceOutput, string, bool> isVirtualPortHandled = (FilterInstanceOutput baseOutput, string propertyName) => newVirtualOutputs.Any((Tuple<FilterInstanceOutput, FilterInstanceOutput, int> o) => o.Item2 == baseOutput && o.Item1.Property.Equals(propertyName));
			for (int i = 0; i < oldOutputs.Count; i++)
			{
				if (oldOutputs[i] == null || !oldOutputs[i].IsVirtual || !(oldOutputs[i].OutputType is FilterInstanceVirtualRepoOutput oldVirtualRepoOutput))
				{
					continue;
				}
				IRepoOutput baseRepoType = oldVirtualRepoOutput.BaseRepo;
				FilterInstanceOutput matchedBase = newOutputs.Find((FilterInstanceOutput o) => o.OutputType == baseRepoType);
				if (matchedBase != null && matchedBase.HasProperty(oldOutputs[i].OutputType.Property, out var _) && !isVirtualPortHandled(matchedBase, oldVirtualRepoOutput.Property.ToString()))
				{
					newVirtualOutputs.Add(new Tuple<FilterInstanceOutput, FilterInstanceOutput, int>(oldOutputs[i], matchedBase, i));
					oldOutputs[i] = null;
				}
			}
			for (int i = 0; i < oldOutputs.Count; i++)
			{
				if (oldOutputs[i] == null || !oldOutputs[i].IsVirtual)
				{
					continue;
				}
				string propertyBasePortName = RepoItemExtensions.GetPropertyBasePortName(oldOutputs[i].OutputType);
				FilterInstanceOutput namedBase = newOutputs.Find((FilterInstanceOutput o) => o.Name == propertyBasePortName);
				if (namedBase != null && namedBase.HasProperty(oldOutputs[i].OutputType.Property, out var _) && !isVirtualPortHandled(namedBase, oldOutputs[i].OutputType.Property.ToString()))
				{
					newVirtualOutputs.Add(new Tuple<FilterInstanceOutput, FilterInstanceOutput, int>(oldOutputs[i], namedBase, i));
					oldOutputs[i] = null;
				}
			}
			if (tryDeduceNames)
			{
				List<string> availableNames = newOutputs.Select((FilterInstanceOutput o) => o.Name).Concat(newVirtualOutputs.Select((Tuple<FilterInstanceOutput, FilterInstanceOutput, int> o) => $"{o.Item2.PropertyBaseName}.{o.Item1.Property}")).ToList();
				bool anyFound;
				bool anyMissed;
				// Repeats while a pass both matched something and missed something, since each
				// match adds a name that later property checks may need.
				do
				{
					anyFound = false;
					anyMissed = false;
					for (int i = 0; i < oldOutputs.Count; i++)
					{
						if (oldOutputs[i] == null || !oldOutputs[i].IsVirtual)
						{
							continue;
						}
						string basePortName = RepoItemExtensions.GetPropertyBasePortName(oldOutputs[i].OutputType);
						string deducedProperty = oldOutputs[i].OutputType.Property.ToString();
						FilterInstanceOutput deducedBase = newOutputs.Find((FilterInstanceOutput o) => StringExtension.LevenshteinDistance(basePortName, o.Name) <= 2 && StructOutputAnalyzer.HasPortProperty(o, deducedProperty, availableNames) && !isVirtualPortHandled(o, deducedProperty));
						if (deducedBase != null)
						{
							anyFound = true;
							newVirtualOutputs.Add(new Tuple<FilterInstanceOutput, FilterInstanceOutput, int>(oldOutputs[i], deducedBase, i));
							availableNames.Add($"{deducedBase.PropertyBaseName}.{oldOutputs[i].Property}");
							oldOutputs[i] = null;
						}
						else
						{
							anyMissed = true;
						}
					}
				}
				while (anyFound && anyMissed);
			}
			if (renamedOutputs.IsValueCreated)
			{
				for (int i = 0; i < oldOutputs.Count; i++)
				{
					if (oldOutputs[i] != null && oldOutputs[i].IsVirtual && renamedOutputs.Value.TryGetValue(oldOutputs[i].PropertyBaseName, out var newBaseOutputName))
					{
						FilterInstanceOutput renamedBase = newOutputs.Where((FilterInstanceOutput o) => o.PropertyBaseName == newBaseOutputName).FirstOrDefault();
						if (renamedBase != null)
						{
							newVirtualOutputs.Add(new Tuple<FilterInstanceOutput, FilterInstanceOutput, int>(oldOutputs[i], renamedBase, i));
							oldOutputs[i] = null;
						}
					}
				}
			}
			// Processed in name order so parents are placed before their status or statistics
			// children.
			foreach (Tuple<FilterInstanceOutput, FilterInstanceOutput, int> virtualOutput in from vo in newVirtualOutputs
				orderby vo.Item1.Name
				select vo)
			{
				FilterInstanceOutput movedOutput = virtualOutput.Item1;
				FilterInstanceOutput newBaseOutput = virtualOutput.Item2;
				PortPropertyName movedProperty = movedOutput.OutputType.Property;
				PinDataType propertyType = DataTypePropertyExtensions.GetProperty(newBaseOutput, movedProperty)?.Type;
				if (movedOutput.IsStatusPort || movedOutput.IsStatisticsPort)
				{
					PortPropertyName ancestorPropertyName = movedProperty.GetAncestorName();
					FilterInstanceOutput ancestorOutput = newOutputs.Where((FilterInstanceOutput o) => string.Equals(o.PropertyBaseName, newBaseOutput.PropertyBaseName) && o.Property.Equals(ancestorPropertyName)).FirstOrDefault();
					// A status or statistics port stays as it is when its parent property is
					// missing or a zombie, or when it is unchanged and no undo is being recorded.
					if (ancestorOutput == null || ancestorOutput.OutputType is FilterRepoZombieOutput || ((ChangeService == null || !ChangeService.IsUndoEngineActive) && movedOutput.PropertyBaseName == ancestorOutput.PropertyBaseName && movedOutput.OutputType.Type == propertyType && !(movedOutput.OutputType is FilterRepoZombieOutput)))
					{
						newOutputs.Add(movedOutput);
						continue;
					}
				}
				FilterInstanceVirtualRepoOutput virtualRepoOutput = movedOutput.OutputType as FilterInstanceVirtualRepoOutput;
				// The virtual repo output is rebuilt whenever its validity, type, base or property
				// no longer matches the new base.
				if (virtualRepoOutput == null || !virtualRepoOutput.IsValid || !virtualRepoOutput.Type.IsValid || virtualRepoOutput.Type != propertyType || virtualRepoOutput.BaseRepo != newBaseOutput.OutputType || virtualRepoOutput.Property != movedProperty)
				{
					virtualRepoOutput = new FilterInstanceVirtualRepoOutput(newBaseOutput.OutputType, movedProperty, newBaseOutput.ParentFilter.TypeParam);
					changed = true;
				}
				if (movedOutput.OutputType is FilterRepoZombieOutput && ChangeService != null && ChangeService.IsUndoEngineActive)
				{
					string oldName = (oldOutputNames.ContainsKey(newBaseOutput) ? (oldOutputNames[newBaseOutput] + "." + movedProperty.ToString()) : movedOutput.Name);
					InstanceOutputDezombiedUndoAction movedOutputUndoAction = new InstanceOutputDezombiedUndoAction(movedOutput, oldName, movedOutput.IsStatusPort || movedOutput.IsStatisticsPort);
					movedOutput.ResyncPinType(virtualRepoOutput);
					changed = true;
					ChangeService.UndoEngine.AddUndoAction(movedOutputUndoAction);
				}
				else if (movedOutput.ResyncPinType(virtualRepoOutput))
				{
					changed = true;
				}
				if (virtualOutput.Item3 != newOutputs.Count)
				{
					changed = true;
				}
				newOutputs.Add(movedOutput);
			}
		}
		// Leftover inputs the new type does not declare. Unconnected ones are dropped when removal
		// is requested, recording lost values for undo; the rest become zombies, collapsed,
		// visible and marked to drop once disconnected.
		foreach (FilterInstanceInput oldInput in oldInputs)
		{
			if (oldInput == null)
			{
				continue;
			}
			FilterRepoZombieInput zombieInputRepo = oldInput.InputType as FilterRepoZombieInput;
			if (zombieInputRepo == null)
			{
				changed = true;
				if (!oldInput.IsConnected && removeInvalidUnconnectedPorts)
				{
					oldInput.BeforePortRemoved();
					if (ChangeService == null || !ChangeService.IsUndoEngineActive)
					{
						continue;
					}
					if (!oldInput.IsExpanded)
					{
						if (oldInput.IsHidden)
						{
							ChangeService.UndoEngine.AddUndoAction(new PortVisibilityLostUndoAction(oldInput));
						}
						ChangeService.UndoEngine.AddUndoAction(new InputConstValueLostUndoAction(oldInput));
					}
					if (oldInput.ArraysSynchronizedMarkedManually)
					{
						ChangeService.UndoEngine.AddUndoAction(new InstanceInputArrayMarkLostUndoAction(oldInput));
					}
					continue;
				}
				// Warnings are skipped for cloned models so clones do not repeat messages about
				// the source program.
				if (oldInput.IsValid && !ParentProgram.IsClonedModel)
				{
					Log.Instance.WriteMessage(LogLevel.Warning, Translator.Tr("Input '{0}' not found in filter \"{1}\".", oldInput.Name, FullLocationDescription), new ConsoleSelectionObject(oldInput));
				}
				zombieInputRepo = FilterRepoZombieInput.FromInput(oldInput.InputType, oldInput.Name);
				if (oldInput.IsExpanded)
				{
					expandedInputs.Add(oldInput);
					oldInput.IsExpanded = false;
				}
				oldInput.IsHidden = false;
				oldInput.DropWhenDisconnected = true;
			}
			// A zombie clashing with a new port's name is renamed to a unique base name, avoiding
			// both new names and names the old ports had, e.g. "inValue" may become "inValue2";
			// the rename is recorded for undo.
			if (newInputs.Any((FilterInstanceInput input) => input != null && input.Name == zombieInputRepo.Name))
			{
				string uniqueName = DataHelper.MakeUniqueIdentifier(RepoItemExtensions.GetPropertyBasePortName(zombieInputRepo), delegate(string name)
				{
					string portName = (zombieInputRepo.Property.IsEmpty ? name : $"{name}.{zombieInputRepo.Property}");
					return newInputs.Any((FilterInstanceInput i) => i != null && i.Name == portName) || oldInputNames.Values.Contains(portName);
				});
				if (ChangeService != null && ChangeService.IsUndoEngineActive)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstanceZombieInputRenamedUndoAction(this, zombieInputRepo, uniqueName));
				}
				zombieInputRepo.SetName(uniqueName);
				changed = true;
			}
			if (oldInput.ResyncPinType(zombieInputRepo, newTypeParam))
			{
				changed = true;
			}
			newInputs.Add(oldInput);
		}
		// Leftover outputs are handled like leftover inputs, in descending name order.
		foreach (FilterInstanceOutput oldOutput in from o in oldOutputs.Where((FilterInstanceOutput o) => o != null)
			orderby o.Name descending
			select o)
		{
			FilterRepoZombieOutput zombieOutputRepo = oldOutput.OutputType as FilterRepoZombieOutput;
			if (zombieOutputRepo == null)
			{
				changed = true;
				if (!oldOutput.IsConnected && removeInvalidUnconnectedPorts)
				{
					oldOutput.BeforePortRemoved();
					if (ChangeService == null || !ChangeService.IsUndoEngineActive)
					{
						continue;
					}
					if (oldOutput.IsHidden && oldOutput.OutputType.DefaultHiddenState != PortDefaultHiddenState.Hidden)
					{
						ChangeService.UndoEngine.AddUndoAction(new PortVisibilityLostUndoAction(oldOutput));
					}
					if (oldOutput.IsVirtual && oldOutput.OutputType is FilterInstanceVirtualRepoOutput lostVirtualRepoOutput)
					{
						string basePortName = RepoItemExtensions.GetPropertyBasePortName(oldOutputNames[oldOutput], lostVirtualRepoOutput.Property);
						ChangeService.UndoEngine.AddUndoAction(new InstancePropertyLostUndoAction(this, basePortName, lostVirtualRepoOutput.Property));
					}
					continue;
				}
				if (oldOutput.IsValid && !ParentProgram.IsClonedModel)
				{
					string message = ((previousType is ChannelAccessRepoItem) ? Translator.Tr("Couldn't match output '{0}' in filter \"{1}\".", oldOutput.Name, FullLocationDescription) : Translator.Tr("Output '{0}' not found in filter \"{1}\".", oldOutput.Name, FullLocationDescription));
					Log.Instance.WriteMessage(LogLevel.Warning, message, new ConsoleSelectionObject(oldOutput));
				}
				zombieOutputRepo = FilterRepoZombieOutput.FromOutput(oldOutput.OutputType, oldOutput.Name);
				oldOutput.IsHidden = false;
				oldOutput.DropWhenDisconnected = true;
			}
			if (newOutputs.Any((FilterInstanceOutput output) => output != null && output.Name == zombieOutputRepo.Name))
			{
				string uniqueName = DataHelper.MakeUniqueIdentifier(RepoItemExtensions.GetPropertyBasePortName(zombieOutputRepo), delegate(string name)
				{
					string portName = (zombieOutputRepo.Property.IsEmpty ? name : $"{name}.{zombieOutputRepo.Property}");
					return newOutputs.Any((FilterInstanceOutput o) => o != null && o.Name == portName) || oldOutputNames.Values.Contains(portName);
				});
				if (ChangeService != null && ChangeService.IsUndoEngineActive)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstanceZombieOutputRenamedUndoAction(this, zombieOutputRepo, uniqueName));
				}
				zombieOutputRepo.SetName(uniqueName);
				changed = true;
			}
			if (oldOutput.ResyncPinType(zombieOutputRepo))
			{
				changed = true;
			}
			newOutputs.Add(oldOutput);
		}
		// Regroups status and statistics ports under their parent output and makes sure each
		// checkable or monitorable, valid parent has its full set; ElementStatus is required only
		// for array outputs.
		if (ChangeService == null || ChangeService.IsUndoEngineActive)
		{
			foreach (IGrouping<FilterInstanceOutput, FilterInstanceOutput> statusGroup in (from output in newOutputs
				where StructOutputAnalyzer.IsStatusName(output.Property)
				select output).ToLookup((FilterInstanceOutput output) => newOutputs.Where((FilterInstanceOutput o) => string.Equals(o.PropertyBaseName, output.PropertyBaseName) && output.Property.TrimEnd(1).Equals(o.Property)).FirstOrDefault()).ToList())
			{
				if (statusGroup.Key != null && statusGroup.Key.IsCheckable && statusGroup.Key.IsValid && (!statusGroup.Key.OutputType.Type.IsGeneric || TypeParam == null || TypeParam.IsValid))
				{
					Touch(statusGroup.Key, OutputProperty.Status, shouldBePresent: true);
					Touch(statusGroup.Key, OutputProperty.StatusStats, shouldBePresent: true);
					Touch(statusGroup.Key, OutputProperty.ElementStatus, statusGroup.Key.OutputType.Type.IsArray || (statusGroup.Key.OutputType.Type.IsGeneric && TypeParam?.IsArray == true));
				}
			}
			foreach (IGrouping<FilterInstanceOutput, FilterInstanceOutput> statisticsGroup in (from output in newOutputs
				where StructOutputAnalyzer.IsStatisticsName(output.Property)
				select output).ToLookup((FilterInstanceOutput output) => newOutputs.Where((FilterInstanceOutput o) => string.Equals(o.PropertyBaseName, output.PropertyBaseName) && output.Property.TrimEnd(1).Equals(o.Property)).FirstOrDefault()).ToList())
			{
				if (statisticsGroup.Key != null && statisticsGroup.Key.IsMonitorable && statisticsGroup.Key.IsValid && (!statisticsGroup.Key.OutputType.Type.IsGeneric || TypeParam == null || TypeParam.IsValid))
				{
					Touch(statisticsGroup.Key, OutputProperty.Statistics, shouldBePresent: true);
				}
			}
		}
		// Records lost expansions: inputs collapsed above and dropped inputs that were still
		// expanded.
		if (ChangeService != null && ChangeService.IsUndoEngineActive)
		{
			foreach (FilterInstanceInput collapsedInput in expandedInputs)
			{
				if (collapsedInput != null && !collapsedInput.IsExpanded)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstancePortExpandLostUndoAction(this, oldInputNames[collapsedInput]));
				}
			}
			foreach (FilterInstanceInput droppedInput in oldInputs)
			{
				if (droppedInput != null && droppedInput.IsExpanded)
				{
					ChangeService.UndoEngine.AddUndoAction(new InstancePortExpandLostUndoAction(this, oldInputNames[droppedInput]));
				}
			}
		}
		// The new lists replace the old ones only now, so everything above could read the previous
		// ports.
		inputs = newInputs;
		outputs = newOutputs;
		UpdateHasStatusPorts();
		if (changed)
		{
			ResetExecutionState();
		}
		return changed;
		// Creates the named property port, hidden, when it should be present and is missing, or
		// refreshes the type of an existing one; shouldBePresent false never removes a port.
		void Touch(FilterInstanceOutput output, OutputProperty property, bool shouldBePresent)
		{
			FilterInstanceOutput propertyOutput = newOutputs.Where((FilterInstanceOutput o) => o.Name.Equals(output.Name + "." + property.Name)).FirstOrDefault();
			if (propertyOutput == null)
			{
				if (shouldBePresent)
				{
					PortPropertyName fullProperty = output.Property + property.Name;
					FilterInstanceVirtualRepoOutput virtualType = new FilterInstanceVirtualRepoOutput(output.IsVirtual ? ((FilterInstanceVirtualRepoOutput)output.OutputType).BaseRepo : output.OutputType, fullProperty, TypeParam);
					propertyOutput = new FilterInstanceOutput(this, virtualType);
					propertyOutput.PerformAutomaticHide(PortVisibilityLevel.Any);
					newOutputs.Add(propertyOutput);
				}
			}
			else if (shouldBePresent)
			{
				propertyOutput.RefreshPortType(instanceModeChange: false);
			}
		}
	}
}
