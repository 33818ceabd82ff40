using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Repository;
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;

namespace WelreVio.Program
{
    /// <summary>
    /// A filter instance as it stands in the executed (static) tree of macrofilter instances.
    /// </summary>
    public class StaticRepoItem
    {
        public StaticRepoItem(FilterInstance instance) { FilterInstance = instance; }

        public FilterInstance FilterInstance { get; }

        /// <summary>
        /// The macrofilter instance that holds this item.
        /// </summary>
        public MacrofilterInstance ParentInstance { get; internal set; }

        public virtual IRepoItem RepoItemType => FilterInstance?.FilterType;

        public virtual Macrofilter StartingMacrofilter { get; internal set; }

        public virtual void UpdateStartingInstance(Macrofilter newStartingInstance) => StartingMacrofilter = newStartingInstance;

        public virtual void ResetExecutionState() => ExecutionResults = InstanceExecutionResult.Empty;

        /// <summary>
        /// What the engine reported for this item in its last run.
        /// </summary>
        public InstanceExecutionResult ExecutionResults { get; set; } = InstanceExecutionResult.Empty;

        public bool Executed => ExecutionResults.Executed;

        public FilterInstance GetCorrespondingFilterInstance() => FilterInstance;

        /// <summary>
        /// Stores the engine's result; true when it differs from the one stored.
        /// </summary>
        public bool SetExecutionStatus(InstanceExecutionResult result)
        {
            if (ExecutionResults.Equals(result)) return false;
            ExecutionResults = result;
            return true;
        }

        /// <summary>
        /// The label of the variant of the parent macrofilter instance that holds this item; null for INITIALIZE items.
        /// </summary>
        public VariantLabel? ParentVariantLabel =>
            ParentInstance?.Variants.Where(v => v.Value.Contains(this)).Select(v => (VariantLabel?)v.Key).FirstOrDefault();
    }

    /// <summary>
    /// Base of the queue access blocks (push, pop, peek, size, flush): a program block bound to one queue of the module.
    /// </summary>
    public abstract class QueueAccessRepoItem : CustomFilterType
    {
        internal const string AmrTypeName = "QueueAccess";

        protected QueuePort port;

        protected QueueAccessRepoItem(QueuePort port) { this.port = port; }

        public QueuePort Queue => port;

        public abstract QueueAccessKind AccessKind { get; }

        public override FilterKind FilterKind => FilterKind.QueueAccessBlock;

        /// <summary>
        /// Rebuilds the ports that follow the queue's data type.
        /// </summary>
        protected abstract void SyncToQueuePortChange();

        protected override IList<IRepoInput> InternalGetInputs() => new List<IRepoInput>();

        protected override IList<IRepoOutput> InternalGetOutputs() => new List<IRepoOutput>();

        /// <summary>
        /// Binds the block to another queue, recording the change for undo.
        /// </summary>
        public void SetQueue(QueuePort queue)
        {
            if (ChangeService != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new QueueAccessPortChangeCreateUndoAction(this, port));
            InternalSetQueue(queue);
        }

        internal void InternalSetQueue(QueuePort queue)
        {
            port = queue;
            SyncToQueuePortChange();
            ResyncInstance();
        }

        protected internal override void ChangeUserType(PinDataType oldType, PinDataType newType)
        {
            if (port != null && port.DataType.GetTypeName() == oldType.GetTypeName())
            {
                SyncToQueuePortChange();
                ResyncInstance();
            }
        }

        /// <summary>
        /// The queue of the same name in the model of <paramref name="newInstance"/> (for copies of the program).
        /// </summary>
        protected QueuePort FindSiblingQueue(FilterInstance newInstance)
        {
            if (port == null) return null;
            return newInstance?.ParentProgram?.FindQueue(port.Name) ?? port;
        }

        public override Amr.Struct ToAmr()
        {
            var str = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            str["Kind"].asString().Value = AccessKind.ToString();
            str["Queue"].asString().Value = port?.Name ?? string.Empty;
            return str;
        }

        /// <summary>
        /// The block stored as "QueueAccess {Kind, Queue}"; null for an unknown kind.
        /// </summary>
        public static QueueAccessRepoItem FromAmr(ProgramModule module, Amr.Struct desc)
        {
            string queueName = desc["Queue"].asString().Value;
            QueuePort queue = string.IsNullOrEmpty(queueName) ? null : module?.ParentProgram?.FindQueue(queueName);
            if (!Enum.TryParse(desc["Kind"].asString().Value, out QueueAccessKind kind))
                return null;
            switch (kind)
            {
                case QueueAccessKind.Push: return new QueuePushRepoItem(queue);
                case QueueAccessKind.Pop_Timeout: return new QueuePop_TimeoutRepoItem(queue);
                case QueueAccessKind.Peek_Timeout: return new QueuePeek_TimeoutRepoItem(queue);
                case QueueAccessKind.Size: return new QueueSizeRepoItem(queue);
                case QueueAccessKind.Flush: return new QueueFlushRepoItem(queue);
                default: return null;
            }
        }
    }

    /// <summary>
    /// Creating and removing a queue are each other's undo.
    /// </summary>
    internal abstract class QueueCreateRemoveUndoAction : UndoAction
    {
        private readonly UndoProgramModuleLocator module;
        private readonly Amr.Data description;
        private readonly string name;

        protected QueueCreateRemoveUndoAction(QueuePort queue)
        {
            module = new UndoProgramModuleLocator(queue.ParentModule);
            description = queue.ToAmr();
            name = queue.Name;
        }

        protected object Remove()
        {
            var program = module.GetProgram();
            program.RemoveExternal(program.FindQueue(name));
            return module.GetModule();
        }

        protected object Create()
        {
            var queue = QueuePort.FromAmr(module.GetModule(), description);
            module.GetProgram().AddExternal(queue);
            return queue;
        }
    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// A macrofilter made for a while (e.g. while extracting instances into a new macrofilter, or for pasting), not added to the program.
    /// </summary>
    public class TempMacrofilter : Macrofilter
    {
        public TempMacrofilter(string name, ProgramModule module, MacroStructure structure, Repository.MacroAccess access)
            : base(name, module, structure, access) { }
    }

    /// <summary>
    /// What extracting instances into a new macrofilter would give: the macrofilter, which outputs feed its inputs, and the connection modes of its inputs.
    /// </summary>
    public class MacroExtractDescriptor
    {
        public MacroExtractDescriptor(Macrofilter macro, System.Collections.Generic.Dictionary<OutputPort, MacrofilterInput> inputMap,
            ConnectionMode.ModeFlags inputMode, ConnectionMode.ModeFlags arrayInputMode)
        {
            Macro = macro;
            InputMap = inputMap;
            InputMode = inputMode;
            ArrayInputMode = arrayInputMode;
        }

        public Macrofilter Macro { get; }
        public System.Collections.Generic.Dictionary<OutputPort, MacrofilterInput> InputMap { get; }
        public ConnectionMode.ModeFlags InputMode { get; }
        public ConnectionMode.ModeFlags ArrayInputMode { get; }
    }

    /// <summary>
    /// The fork of a variant step macrofilter to be made by an extraction: its port's name and type.
    /// </summary>
    public class VariantMacroExtractDescriptor
    {
        public VariantMacroExtractDescriptor(string forkName, PinDataType forkDataType)
        {
            ForkName = forkName;
            ForkDataType = forkDataType;
        }

        public string ForkName { get; }
        public PinDataType ForkDataType { get; }
    }

    /// <summary>
    /// A port as one instance of its macrofilter sees it (e.g. a data preview of one call).
    /// </summary>
    public class InstancedPort
    {
        public InstancedPort(Port originalPort, MacrofilterInstance parentInstance)
        {
            OriginalPort = originalPort;
            ParentInstance = parentInstance;
        }

        public Port OriginalPort { get; }

        public MacrofilterInstance ParentInstance { get; set; }

        public string FullLocationDescription => OriginalPort.FullLocationDescription + (ParentInstance == null ? string.Empty : " #" + ParentInstance.InstanceId);

        public override string ToString() => FullLocationDescription;
    }
}
