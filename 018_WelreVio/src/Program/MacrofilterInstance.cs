using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using WelreVio.Repository;

namespace WelreVio.Program
{
    [DebuggerDisplay("{ToString()}")]
    public class MacrofilterInstance : StaticRepoItem
    {
        public const int ExecutorIdNotAssignedFlag = -1;
        public const int InstanceIdNotAssignedFlag = -1;
        /// <summary>
        /// List of static instances in the Initialize section.
        /// </summary>
        public readonly List<StaticRepoItem> InitializeSectionInstances = new List<StaticRepoItem>();

        public int ExecutionUnit { get; set; } = -1;

        /// <summary>
        /// Collection of variants of this instance.
        /// </summary>
        public readonly Dictionary<VariantLabel, List<StaticRepoItem>> Variants = new Dictionary<VariantLabel, List<StaticRepoItem>>();

        /// <summary>
        /// Ports of instances located into macro or variant of this instance.
        /// </summary>
        private readonly List<InstancedPort> portsOfInstances = new List<InstancedPort>();

        public readonly Dictionary<VariantLabel, InstanceExecutionResult> OutputsBlockExecutionResults = new Dictionary<VariantLabel, InstanceExecutionResult>();

        private bool instanceReleased;

        private Macrofilter startingMacrofilter;

        private double _totalHmiReadTime = 0;
        private int _hmiReadCount = 0;
        private double _totalHmiUpdateTime = 0;
        private int _hmiUpdateCount = 0;

        public MacrofilterInstance(Macrofilter macro, FilterInstance instance, bool isGhostInstance, bool isStartingInstance)
            : base(instance)
        {
            Macrofilter = macro;
            IsGhostInstance = isGhostInstance;
            IsStartingInstance = isStartingInstance;
            InstanceId = InstanceIdNotAssignedFlag;
            ExecutorId = ExecutorIdNotAssignedFlag;
        }

        public static void Assert(bool b)
        {
#if DEBUG
            if (!b)
            #pragma warning disable S3928
                throw new ArgumentException("Assertion failed");
                #pragma warning restore S3928
#endif
        }

        public override IRepoItem RepoItemType => Macrofilter;

        #region Properties

        /// <summary>
        /// Identificator of instance of all instance executors (discretes slots).
        /// </summary>
        public int InstanceId { get; private set; }

        /// <summary>
        /// Identificator of instance of their executors (register inputs, outputs and initialization for variants).
        /// </summary>
        public int ExecutorId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this macrofilter instance has an executor identifier assigned.
        /// </summary>
        /// <value>
        /// <c>true</c> if this macrofilter instance has an executor identifier; otherwise, <c>false</c>.
        /// </value>
        public bool InitializedInExecutor => ExecutorId != ExecutorIdNotAssignedFlag;

        /// <summary>
        /// Gets the macrofilter instance.
        /// </summary>
        /// <value>
        /// The macrofilter instance.
        /// </value>
        public Macrofilter Macrofilter { get; }

        /// <summary>
        /// A ghost instance is instantiated during runtime execution only and not exists in the Composition of Filters.
        /// </summary>
        public bool IsGhostInstance { get; private set; }

        /// <summary>
        /// An instance of Start macrofilter.
        /// </summary>
        public bool IsStartingInstance { get; private set; }

        /// <summary>
        /// Gets whether instance is neither a ghost instance nor a starting instance.
        /// </summary>
        public bool IsBasicInstance => !IsGhostInstance && !IsStartingInstance;

        /// <summary>
        /// Gets a value indicating whether instance is active in current execution.
        /// </summary>
        public bool IsActive { get; private set; }

        public InstanceExecutionResult InputsBlockExecutionResults { get; private set; }
        public InstanceExecutionResult RegisterInputsBlockExecutionResults { get; private set; }

        public IList<InstancedPort> InstancePorts => portsOfInstances.AsReadOnly();

        /// <summary>
        /// Gets the Start macrofilter which instance is directly or indirectly child to.
        /// </summary>
        /// <value>
        /// The Start macrofilter.
        /// </value>
        public override Macrofilter StartingMacrofilter
        {
            get => startingMacrofilter;
            internal set
            {
                UpdateChildrenStartingMacrofilter(value);
                startingMacrofilter = value;
            }
        }

        /// <summary>
        /// Gets whether instance is in the Start macrofilter.
        /// </summary>
        /// <value>
        /// <c>true</c> if instance is in Start macrofilter; otherwise <c>false</c>.
        /// </value>
        public bool IsInStartMacrofilter => startingMacrofilter.IsStart;

        public bool IsEffectivelyDisabled
        {
            get
            {
                var correspondingFilter = GetCorrespondingFilterInstance();
                if (correspondingFilter != null && correspondingFilter.IsEffectivelyDisabled)
                    return true;
                if (ParentInstance != null && ParentInstance.IsEffectivelyDisabled)
                    return true;
                return false;
            }
        }

        #endregion

        public override string ToString() => (IsGhostInstance ? "Ghost " : IsStartingInstance ? "Start " : "") + "Instance:  " + MacrofilterClass.Name + " Id:" + InstanceId + " VCnt: " + Variants.Count;

        public Macrofilter MacrofilterClass => RepoItemType as Macrofilter;

        #region Methods

        public void SetInstanceId(int id)
        {
            InstanceId = id;
        }

        private void UpdateChildrenStartingMacrofilter(Macrofilter newMacrofilter)
        {
            foreach (var item in InitializeSectionInstances)
                item.StartingMacrofilter = newMacrofilter;
            foreach (var label in Variants.Keys)
                foreach (var item in Variants[label])
                    item.StartingMacrofilter = newMacrofilter;
        }

        public void CalculateInstanceId()
        {
            Assert(InstanceId == InstanceIdNotAssignedFlag);
            InstanceId = MacrofilterClass.InstanceIdCounter++;
            foreach (var childInstance in InitializeSectionInstances.OfType<MacrofilterInstance>())
                childInstance.CalculateInstanceId();
            foreach (var childrenList in Variants)
                foreach (MacrofilterInstance childInstance in childrenList.Value.OfType<MacrofilterInstance>())
                    childInstance.CalculateInstanceId();
        }
        public void CalculateExecutorId()
        {
            Assert(ExecutorId == ExecutorIdNotAssignedFlag);
            ExecutorId = MacrofilterClass.InstanceExecutorIdCounter++;
            foreach (var childInstance in InitializeSectionInstances.OfType<MacrofilterInstance>())
                childInstance.CalculateExecutorId();
            foreach (var childrenList in Variants)
                foreach (MacrofilterInstance childInstance in childrenList.Value.OfType<MacrofilterInstance>())
                    childInstance.CalculateExecutorId();
        }

        internal void ReleaseInstances()
        {
            foreach (var item in InitializeSectionInstances.OfType<MacrofilterInstance>())
            {
                item.MacrofilterClass.RemoveInstance(item);
            }
            foreach (var item in Variants.Keys)
                foreach (var filter in Variants[item].OfType<MacrofilterInstance>())
                    filter.MacrofilterClass.RemoveInstance(filter);
        }

        public void RemovePortInstance(Port p)
        {
            portsOfInstances.RemoveAll(port => port.OriginalPort == p);
        }

        public void MoveInstanceItemTo(VariantLabel variant, FilterInstance filterInstance, MacrofilterInstance destinationInstance, VariantLabel destinationVariant)
        {
            if (MacrofilterClass.FindVariant(variant) == null)
                throw new ArgumentException("Invalid macrofilter variant label specified.");

            var instances = Variants[variant];
            var item = GetFilterStaticItem(filterInstance);
            if (!instances.Remove(item))
                InitializeSectionInstances.Remove(item);
            item.ResetExecutionState();
            if (!destinationInstance.IsGhostInstance)
            {
                item.StartingMacrofilter = destinationInstance.StartingMacrofilter;
                item.ParentInstance = destinationInstance;
            }
            destinationInstance.Variants[destinationVariant].Add(item);

            for (int i = 0; i < portsOfInstances.Count;)
            {
                var originalPort = portsOfInstances[i].OriginalPort;
                if (filterInstance.Inputs.Any(p => p == originalPort) || filterInstance.Outputs.Any(p => p == originalPort))
                {
                    InstancedPort port = portsOfInstances[i];
                    portsOfInstances.RemoveAt(i);
                    port.ParentInstance = destinationInstance;
                    destinationInstance.portsOfInstances.Add(port);
                }
                else
                    i++;
            }
        }

        public InstancedPort GetInstancePort(Port currentPort)
        {
            foreach (var p in portsOfInstances)
                if (p.OriginalPort == currentPort)
                    return p;
            var newPort = new InstancedPort(currentPort, this);
            portsOfInstances.Add(newPort);
            return newPort;
        }

        public void ReorderInstances(VariantLabel label, int[] newOrder, int count)
        {
            var insertedItemsList = new List<StaticRepoItem>();
            var itemsList = new List<StaticRepoItem>(InitializeSectionInstances);
            itemsList.AddRange(Variants[label]);
            for (int i = 0; i < itemsList.Count; i++)
            {
                var newIndex = newOrder[i];
                var item = itemsList[newIndex];
                insertedItemsList.Add(item);
            }

            InitializeSectionInstances.Clear();
            Variants[label].Clear();
            InitializeSectionInstances.AddRange(insertedItemsList.Take(count).ToArray());
            AddFiltersRange(label, insertedItemsList.Skip(count).ToList());
        }
        internal void ReorderInitIsntances(int[] newOrder)
        {
            var insertedItemsList = new List<StaticRepoItem>();
            for (int i = 0; i < InitializeSectionInstances.Count; i++)
            {
                var newIndex = newOrder[i];
                var item = InitializeSectionInstances[newIndex];
                insertedItemsList.Add(item);
            }
            InitializeSectionInstances.Clear();
            InitializeSectionInstances.AddRange(insertedItemsList);
        }

        internal void RemoveVariant(VariantLabel variantLabel)
        {
            if (!Variants.Keys.Contains(variantLabel))
                throw new Exception("Unable to delete variant. Invalid label.");
            foreach (var item in Variants[variantLabel].OfType<MacrofilterInstance>())
                item.MacrofilterClass.RemoveInstance(item);
            Variants.Remove(variantLabel);
        }

        internal void RemoveInstances(VariantLabel label, Predicate<StaticRepoItem> instances)
        {
            for (int i = 0; i < Variants[label].Count; i++)
            {
                var instance = Variants[label][i];
                if (instances(instance))
                {
                    var macrofilterInstance = instance as MacrofilterInstance;
                    if (macrofilterInstance != null && !IsGhostInstance)
                        macrofilterInstance.MacrofilterClass.RemoveInstance(macrofilterInstance);
                    RemoveRepoItem(label, i + InitializeSectionInstances.Count, false);
                }
            }
            Variants[label].RemoveAll(instances);
        }

        internal void ReleasePorts(VariantLabel? variantLabel, int index)
        {
            if (MacrofilterClass == null)
                return;
            FilterInstance filterInstance;
            if (!variantLabel.HasValue)
                filterInstance = MacrofilterClass.SectionInitialization.Instances[index];
            else
            {
                var variant = MacrofilterClass.FindVariant(variantLabel.Value);
                if (variant == null)
                    return;
                var instanceIndex = index - ExecutorMapping.GetRegisterInputsIndex(variant.ParentMacro);
                if (instanceIndex >= variant.InstancesCount)
                    throw new Exception("Invalid instance to delete.");
                filterInstance = variant.GetInstance(instanceIndex);
            }

            foreach (var p in filterInstance.Inputs)
                RemovePortInstance(p);
            foreach (var p in filterInstance.Outputs)
                RemovePortInstance(p);
        }

        internal void RemoveRepoItem(VariantLabel? variantLabel, int no, bool deleteFromList = true)
        {
            if (!instanceReleased)
                ReleasePorts(variantLabel, no);
            if (!deleteFromList)
                return;
            if (!variantLabel.HasValue)
            {
                InitializeSectionInstances.RemoveAt(no);
                return;
            }
            var index = no - InitializeSectionInstances.Count;
            Variants[variantLabel.Value].RemoveAt(index);
        }

        internal void BeforeInstanceRemove(VariantLabel? variantLabel, int instanceId)
        {
            ReleasePorts(variantLabel, instanceId);
            instanceReleased = true;
        }

        internal void RemoveFromVariant(VariantLabel? variantLabel, int instanceId)
        {
            MacrofilterInstance item;
            if (!variantLabel.HasValue)
                item = InitializeSectionInstances[instanceId] as MacrofilterInstance;
            else
            {
                var index = instanceId - InitializeSectionInstances.Count();
                item = Variants[variantLabel.Value][index] as MacrofilterInstance;
            }
            if (item != null)
                item.MacrofilterClass.RemoveInstance(item);
            RemoveRepoItem(variantLabel, instanceId);
        }

        internal void AddFiltersRange(VariantLabel label, List<StaticRepoItem> items)
        {
            foreach (StaticRepoItem item in items)
                Variants[label].Add(item);
        }
        internal void AddFilterInstance(VariantLabel label, int index, StaticRepoItem newItem)
        {
            if (!IsGhostInstance)
            {
                if (ParentInstance == null)
                    newItem.StartingMacrofilter = MacrofilterClass;
                else
                    newItem.StartingMacrofilter = ParentInstance.StartingMacrofilter;
            }
            Variants[label].Insert(index, newItem);
        }
        internal void AddInstanceToInitializeSection(int index, StaticRepoItem newItem)
        {
            if (!IsGhostInstance)
            {
                if (ParentInstance == null)
                    newItem.StartingMacrofilter = MacrofilterClass;
                else
                    newItem.StartingMacrofilter = ParentInstance.StartingMacrofilter;
            }

            InitializeSectionInstances.Insert(index, newItem);
        }

        public override void UpdateStartingInstance(Macrofilter newStartingInstance)
        {
            foreach (var label in Variants.Keys)
            {
                foreach (var item in Variants[label])
                    item.UpdateStartingInstance(newStartingInstance);
            }
            foreach (var item in InitializeSectionInstances)
                item.UpdateStartingInstance(newStartingInstance);
            base.UpdateStartingInstance(newStartingInstance);
        }

        /// <summary>
        /// Finds corresponding ghost macrofilter static item.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="ignoreInstanceName"></param>
        /// <returns>Instance of ghost macrofilter corresponding to specified filter or null if specified filter doesn't
        /// belong to the ghost macrofilter or it is impossible to find matching filter.</returns>
        public StaticRepoItem GetFilterStaticItem(FilterInstance filter, bool ignoreInstanceName = false)
        {
            StaticRepoItem result = null;
            Macrofilter parentMacro = filter.ParentMacro;
            Assert(parentMacro == MacrofilterClass);

            if (filter.ParentSection.IsInitialize)
            {
                var initializeSectionExecutorIndex = filter.FindSectionScopeIndex();

                Assert(initializeSectionExecutorIndex != -1);
                Assert(InitializeSectionInstances.Count > initializeSectionExecutorIndex);
                // Something bad could happen. If that's the case, return null value and do not crash application
                if (InitializeSectionInstances.Count <= initializeSectionExecutorIndex || initializeSectionExecutorIndex == -1)
                    return null;
                Assert(InitializeSectionInstances[initializeSectionExecutorIndex].RepoItemType.Name == filter.FilterType.Name);
                return InitializeSectionInstances[initializeSectionExecutorIndex];
            }
            var label = filter.ParentVariant.Label;
            int index = filter.FindInstanceIndex() - ExecutorMapping.GetRegisterInputsIndex(parentMacro);

            // Something bad could happen. If that's the case, return null value and do not crash application
            if (index < 0)
                return null;

            List<StaticRepoItem> instances;

            if (parentMacro == MacrofilterClass && Variants.TryGetValue(label, out instances))
            {
                Assert(instances.Count > index);
                if (!ignoreInstanceName)
                    Assert(instances[index].RepoItemType.Name == filter.FilterType.Name);
                if (instances.Count > index)
                {
                    if (ignoreInstanceName
                        || instances[index].RepoItemType.Name == filter.FilterType.Name)
                        result = instances[index];
                }
            }
            return result;
        }

        public bool SyncExecutionResults()
        {
            bool result = true;
            IsActive = false;

            if (ExecutorId == ExecutorIdNotAssignedFlag)
                return false;

            var instanceIdEqual = false;
            var newResult = InstanceExecutionResult.FromExecutor(MacrofilterClass.ExecutorInputsBlockPtr, false, false, ExecutorId);
            if (newResult != InputsBlockExecutionResults)
            {
                instanceIdEqual |= result;
                InputsBlockExecutionResults = newResult;
            }

            newResult = InstanceExecutionResult.FromExecutor(MacrofilterClass.ExecutorRegisterInputsBlockPtr, false, false, ExecutorId);
            if (newResult != RegisterInputsBlockExecutionResults)
            {
                instanceIdEqual |= result;
                RegisterInputsBlockExecutionResults = newResult;
            }

            SynchronizeInstancesBlocks(ref instanceIdEqual, InitializeSectionInstances);

            foreach (var variants in Variants)
                SynchronizeInstancesBlocks(ref instanceIdEqual, variants.Value);

            foreach (var variant in MacrofilterClass.Variants)
            {
                var newOutputResults = InstanceExecutionResult.FromExecutor(variant.ExecutorOutputsBlockPtr, false, false, ExecutorId);
                if (!OutputsBlockExecutionResults.Keys.Contains(variant.Label) || OutputsBlockExecutionResults[variant.Label] != newOutputResults)
                {
                    OutputsBlockExecutionResults[variant.Label] = newOutputResults;
                    instanceIdEqual = true;
                }
            }

            IsActive |= InputsBlockExecutionResults.Executed;

            return instanceIdEqual;
        }

        private void SynchronizeInstancesBlocks(ref bool result, List<StaticRepoItem> list)
        {
            foreach (var innerInstance in list)
            {
                var instance = innerInstance as MacrofilterInstance;
                if (instance != null)
                    result |= instance.SyncExecutionResults();
                var filterInstance = innerInstance.GetCorrespondingFilterInstance();
                var newFilterResult = InstanceExecutionResult.FromExecutor(filterInstance.ExecutorInstancePtr, filterInstance.InstanceMode.IsAnyArray, filterInstance.HasStatusPorts, ExecutorId);
                result |= innerInstance.SetExecutionStatus(newFilterResult);
                IsActive |= innerInstance.ExecutionResults.Executed;

                if (instance != null && instance.ExecutionResults.Executed)
                {
                    instance.IsActive = false;
                }
            }
        }


        public void ResetExecutorId()
        {
            ExecutorId = ExecutorIdNotAssignedFlag;
            ExecutionUnit = ExecutorIdNotAssignedFlag;
        }

        public void ResetPortsExecutionState()
        {
            InputsBlockExecutionResults = InstanceExecutionResult.Empty;
            RegisterInputsBlockExecutionResults = InstanceExecutionResult.Empty;
            foreach (var variant in MacrofilterClass.Variants)
                OutputsBlockExecutionResults[variant.Label] = InstanceExecutionResult.Empty;
        }

        public void DesynchronizeOutputs()
        {
            foreach (var variant in MacrofilterClass.Variants)
            {
                if (variant.ExecutorOutputsBlockPtr != IntPtr.Zero)
                    ZENLEVIO.Common.Executor.SetDesyncFilterFlag(variant.ExecutorOutputsBlockPtr, ExecutorId, false);
            }
        }

        public void DesynchronizeInputs()
        {
            if (MacrofilterClass.ExecutorInputsBlockPtr != IntPtr.Zero)
                ZENLEVIO.Common.Executor.SetDesyncFilterFlag(MacrofilterClass.ExecutorInputsBlockPtr, ExecutorId, false);
            if (MacrofilterClass.ExecutorRegisterInputsBlockPtr != IntPtr.Zero)
                ZENLEVIO.Common.Executor.SetDesyncFilterFlag(MacrofilterClass.ExecutorRegisterInputsBlockPtr, ExecutorId, false);
        }

        public bool IsParentOf(MacrofilterInstance macrofilterInstance)
        {
            MacrofilterInstance item = macrofilterInstance;
            while (item != null)
            {
                item = item.ParentInstance;
                if (item == this)
                    return true;
            }
            return false;
        }

        #region HMI profiling

        public void PrepareForExecution()
        {
            _totalHmiReadTime = 0;
            _hmiReadCount = 0;
            _totalHmiUpdateTime = 0;
            _hmiUpdateCount = 0;
        }

        public float AverageHmiReadTime()
        {
            if (_hmiReadCount == 0)
                return 0;
            return (float)(_totalHmiReadTime / _hmiReadCount);
        }

        public float AverageHmiUpdateTime()
        {
            if (_hmiUpdateCount == 0)
                return 0;
            return (float)(_totalHmiUpdateTime / _hmiUpdateCount);
        }
        public double TotalHmiUpdateTime => _totalHmiUpdateTime;
        public double TotalHmiReadTime => _totalHmiReadTime;
        public double TotalHmiTime => _totalHmiReadTime + _totalHmiUpdateTime;

        public void AddHmiReadTime(double time)
        {
            _totalHmiReadTime += time;
            _hmiReadCount++;
        }

        public void AddHmiUpdateTime(double time)
        {
            _totalHmiUpdateTime += time;
            _hmiUpdateCount++;
        }

        #endregion

        public StaticRepoItem GetStaticItemByExecutorId(int id, MacrofilterVariant variant)
        {
            if (id < InitializeSectionInstances.Count)
                return InitializeSectionInstances[id];
            return Variants[variant.Label][id - InitializeSectionInstances.Count];
        }

        internal void ChangeVariantLabel(VariantLabel label, VariantLabel newLabel)
        {
            if (!Variants.ContainsKey(label))
                return;
            var list = Variants[label];
            Variants.Remove(label);
            Variants[newLabel] = list;
        }

        public int FindExecutorIndexOfStaticItem(VariantLabel? label, StaticRepoItem item)
        {
            if (!label.HasValue)
                return InitializeSectionInstances.IndexOf(item);
            var index = Variants[label.Value].IndexOf(item);
            if (index == -1)
                return -1;
            index = index + InitializeSectionInstances.Count() + 1;
            return index;
        }

        public MacrofilterInstance GetRootWorkerInstance()
        {
            MacrofilterInstance instance = this;
            while (instance.ParentInstance != null)
                instance = instance.ParentInstance;
            return instance;
        }

        public IEnumerable<MacrofilterInstance> EnumerateMacrofilterInstances()
        {
            foreach (var macro in InitializeSectionInstances.OfType<MacrofilterInstance>())
            {
                foreach (var subInstance in macro.EnumerateMacrofilterInstances())
                    yield return subInstance;
                yield return macro;
            }
            foreach (var variant in Variants)
                foreach (var macro in variant.Value.OfType<MacrofilterInstance>())
                {
                    yield return macro;
                    foreach (var subInstance in macro.EnumerateMacrofilterInstances())
                        yield return subInstance;
                }
        }
        #endregion
    }
}
