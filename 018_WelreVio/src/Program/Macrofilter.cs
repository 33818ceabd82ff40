using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using TallaRo;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    using Expressions;
    
    [System.Diagnostics.DebuggerDisplay("{FullLocationDescription} ({GetType().Name, nq})")]
    public class Macrofilter : IDescribedItem, IRepoItem, ISiblingFinder<Macrofilter>
    {
        internal const string AmrTypeName = "Macrofilter";

        // <summary> Data type used to add variant input error ports in error handling macrofilter. </summary>
        public static readonly PinDataType ErrorHandlerDataType = new PinDataType("ErrorType");

        #region Name and convenience properties

        string IRepoItem.Name
        {
            get { return name; }
        }

        string IRepoItem.Category
        {
            get { return Translator.Tr("This program"); }
        }

        MacroAccess IRepoItem.Access
        {
            get { return access; }
        }

        string IRepoItem.Tip
        {
            get
            {
                var tipBuilder = new System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(help))
                {
                    tipBuilder.AppendLine(help);
                    tipBuilder.AppendLine();
                }
                
                if (useType == MacroUseType.Normal)
                    tipBuilder.Append(access == MacroAccess.Public ? Translator.Tr("Public") : Translator.Tr("Private")).Append(' ');
                
                switch (structure)
                {
                    case MacroStructure.Task:
                        if (useType == MacroUseType.EventHandler)
                        {
                            tipBuilder.Append(Translator.Tr("Event handling macrofilter"));
                        }
                        else if (useType == MacroUseType.WorkerTask)
                        {
                            tipBuilder.Append(IsStart 
                                ? Translator.Tr("Primary Worker Task")
                                : Translator.Tr("Worker Task"));
                        }
                        else
                        {
                            tipBuilder.Append(Translator.Tr("Task macrofilter"));
                        }
                        break;
                    case MacroStructure.Step:
                        tipBuilder.Append(Translator.Tr("Step macrofilter"));
                        break;
                    case MacroStructure.VariantStep:
                        tipBuilder.Append(Translator.Tr("Variant macrofilter"));
                        break;
                }

                if (useType == MacroUseType.WorkerTask && workerDisabled)
                    tipBuilder.Append(" (").Append(Translator.Tr("Disabled")).Append(')');

                tipBuilder.Append('.');
                
                if (IsWorkerTask || IsEventHandler)
                {
                    var requiresThreadLicense = MacrofilterHelper.ComputeFactorUsage(this);
                    if (IsWorkerTask)
                    {
                        tipBuilder.AppendLine();
                        tipBuilder.AppendLine();
                        if (requiresThreadLicense)
                        {
                            tipBuilder.Append(Translator.Tr("This worker task requires a thread license."));
                        }
                        else
                        {
                            tipBuilder.Append(Translator.Tr("This worker task does not need any additional thread license."));
                        }
                    }
                    else if (requiresThreadLicense)
                    {
                        tipBuilder.AppendLine();
                        tipBuilder.AppendLine();
                        tipBuilder.Append(Translator.Tr("This event handler requires a thread license."));
                    }
                }
                
                return tipBuilder.ToString();
            }
        }

        string IRepoItem.UsageTip
        {
            get { return string.Empty; }
        }

        string IRepoItem.Tags
        {
            get { return string.Empty; }
        }

        public RepoGroupDescription Group
        {
            get { return RepoGroupDescription.Empty; }
        }

        string IRepoItem.LibraryCategoryName
        {
            get { return "Macrofilters"; }
        }

        bool IRepoItem.CanUseInSection(MacrofilterVariantSectionType sectionType)
        {
            return true;
        }

        public DataSetInfo DataSet
        {
            get { return dataSet; }
            set
            {
                if (dataSet.Equals(value))
                    return;

                var oldDataSet = DataSet;
                ChangeService.BeginTransaction();
                try
                {
                    dataSet = value;
                    ReassignChannels(value);
                    if (ChangeService.UndoEngine != null && !ChangeService.UndoEngine.IsSuspended)
                        ChangeService.UndoEngine.AddUndoAction(new DataSetChangeUndoAction(this, oldDataSet));
                }
                finally
                {
                    ChangeService.EndTransaction();
                }
                ChangeService.OnMacrofilterDataSetChanged(this);
            }
        }

        public bool IsOfflineExecutionEnabled
        {
            get
            {
                var ioItems = this.EnumerateInstances(false)
                    .Select(instance => instance.FilterType)
                    .Where(type => type.FilterType == FilterType.IOLoopGenerator || type.FilterType == FilterType.IOFunction)
                    .Where(type => type.FilterKind == FilterKind.MacroFilter || type.FilterKind == FilterKind.NativeFilter)
                    .Distinct(new RepoItemEqualityComparer())
                    .OrderBy(item => item.FilterKind == FilterKind.MacroFilter ? 1 : 0)
                    .ToArray();

                foreach (var item in ioItems)
                {
                    if (item.FilterKind == FilterKind.NativeFilter)
                    {
                        if (!(item as NativeFilterRepoItem).IsOfflineExecutionEnabled)
                            return false;
                    }
                    else if (item.FilterKind == FilterKind.MacroFilter)
                    {
                        if (!(item as Macrofilter).IsOfflineExecutionEnabled)
                            return false;
                    }
                }
                return true;
            }
        }

        public IList<ChannelInfo> GetReferencedChannels()
        {
            var channels = new HashSet<ChannelInfo>();
            foreach (var instance in variants.SelectMany(v => v.AvailableSections).SelectMany(s => s.Instances).ToArray())
            {
                if (instance.FilterType.FilterKind == FilterKind.ChannelAccessBlock)
                {
                    var channelAccess = instance.FilterType as ChannelAccessRepoItem;
                    if (channelAccess != null)
                    {
                        if (!channelAccess.Channel.IsEmpty)
                            channels.Add(channelAccess.Channel);
                        continue;
                    }
                }

                foreach (var output in instance.Outputs.Where(o => !o.IsVirtual && o.HasChannel))
                {
                    ChannelInfo channel;
                    if (DataSet.HasChannel(output.Channel, out channel))
                        channels.Add(channel);
                    else
                        channels.Add(new ChannelInfo(output.Channel));
                }
            }
            return channels.ToArray();
        }

        public bool HasReferencedChannels()
        {
            return GetReferencedChannels().Any();
        }

        private void ReassignChannels(DataSetInfo newDataSet)
        {
            var channelAccessItems = variants.SelectMany(v => v.AvailableSections)
                .Where(s => s.SectionType == MacrofilterVariantSectionType.Acquire)
                .SelectMany(s => s.Instances)
                .Select(i => i.FilterType)
                .OfType<ChannelAccessRepoItem>()
                .ToArray();

            foreach (var channelAccess in channelAccessItems)
            {
                ChannelInfo channel;
                if (!channelAccess.Channel.IsEmpty && newDataSet.HasChannel(channelAccess.Channel.Name, out channel))
                    channelAccess.Channel = channel;
            }
        }
        
        /// <summary>
        /// Removes the underlying <see cref="DataSet"/> of this Macrofilter if its not used by regular connections.
        /// </summary>
        public void RemoveRedundantDataSet()
        {
            if (!HasReferencedChannels())
                DataSet = DataSetInfo.Empty;
        }

        /// <summary>
        /// Updates the FilterType to reflect its current contents.
        /// </summary>
        /// <remarks>
        /// After the FilterType is recalculated, all referencing macrofilters are recalculated too.
        /// </remarks>
        internal void RefreshFilterType()
        {
            FilterType newFilterType = FilterType.PureFunction;
            var newIsArrayExecutionAllowed = isArrayExecutionAllowed;
            if (structure != MacroStructure.Task)
            {
                if (registers.Count > 0)
                    newFilterType = FilterType.LoopAccumulator;

                foreach (var instance in this.EnumerateInstances(false))
                {
                    if (instance.IsEffectivelyDisabled)
                        continue;

                    if (instance.FilterType.FilterType == FilterType.Other)
                        continue;

                    if (instance.IsIOLoopGenerator)
                    {
                        newFilterType = FilterType.IOLoopGenerator;
                        break;
                    }
                    else if (instance.IsIOFunction && newFilterType == FilterType.LoopGenerator ||
                        instance.IsLoopGenerator && newFilterType == FilterType.IOFunction)
                    {
                        newFilterType = FilterType.IOLoopGenerator;
                        break;
                    }
                    else if (instance.FilterType.FilterType > newFilterType)
                    {
                        newFilterType = instance.FilterType.FilterType;
                    }
                }

                newIsArrayExecutionAllowed = true;
                foreach (var instance in this.EnumerateInstances(false))
                {
                    if (instance.IsPreventingMacroFromArrayExecution)
                    {
                        newIsArrayExecutionAllowed = false;
                        break;
                    }
                }
            }
            else
            {
                foreach (var instance in this.EnumerateInstances(false))
                {
                    if (instance.IsEffectivelyDisabled)
                        continue;

                    if (instance.IsIOFunction || instance.IsIOLoopGenerator)
                    {
                        newFilterType = FilterType.IOFunction;
                        break;
                    }
                }
            }

            if (filterType != newFilterType || newIsArrayExecutionAllowed != isArrayExecutionAllowed)
            {
                filterType = newFilterType;
                isArrayExecutionAllowed = newIsArrayExecutionAllowed;

                parent.SyncToMacroModification(this);
                foreach (var macro in MacrofiltersDependenciesHelper.FindMacrofiltersContaingMacrofilter(this))
                {
                    macro.RefreshFilterType();
                }
            }
        }

        FilterType IRepoItem.FilterType
        {
            get { return filterType; }
        }

        FilterKind IRepoItem.FilterKind
        {
            get { return FilterKind.MacroFilter; }
        }

        UserLevel IRepoItem.UserLevel
        {
            get { return Structure == MacroStructure.Task ? UserLevel.Basic : UserLevel.Expert; }
        }

        MacrofilterVariantSectionType? IRepoItem.DefaultSection
        {
            get { return null; }
        }

        public bool IsGrabImage
        {
            get { return false; }
        }

        public bool IsReversible
        {
            get { return false; }
        }

        public bool IsArrayExecutionAllowed
        {
            get { return isArrayExecutionAllowed; }
        }

        public bool RequiresNonConditionalData
        {
            get { return false; }
        }

        bool IRepoItem.CanRerun
        {
            get { return ((IRepoItem)this).FilterType == FilterType.PureFunction; }
        }

        bool IRepoItem.IsTemplate
        {
            get { return false; }
        }

        Image IRepoItem.Icon16
        {
            get 
            {                
                if (icon48 != null)
                {
                    if (Access == MacroAccess.Public)
                        return icon48;
                    return privateIcon;
                }
                else if (useType == MacroUseType.EventHandler)
                {
                    return Properties.Resources.macro_event;
                }
                else if (useType == MacroUseType.WorkerTask)
                {
                    return Properties.Resources.project_explorer_macro_bg_task;
                }
                else
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Access == MacroAccess.Public ? Properties.Resources.macro_step_16px : Properties.Resources.macro_step_locked_16px;
                        case MacroStructure.Task:
                            return Access == MacroAccess.Public ? Properties.Resources.macro_task_16px : Properties.Resources.macro_task_locked_16px;
                        case MacroStructure.VariantStep:
                            return Access == MacroAccess.Public ? Properties.Resources.macro_variant_16px : Properties.Resources.macro_variant_locked_16px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
            }
        }

        Image IRepoItem.Icon24
        {
            get 
            {
                if (icon48 != null)
                    return icon48;
                else if (useType == MacroUseType.EventHandler)
                    return Properties.Resources.macro_event;
                else if (ParentModule.IsLocked)
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_locked_24px;
                        case MacroStructure.Task:
                            return Properties.Resources.macro_task_locked_24px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_locked_24px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
                else
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_24px;
                        case MacroStructure.Task:
                            return useType == MacroUseType.Normal
                                ? Properties.Resources.macro_task_24px
                                : Properties.Resources.macro_background_task_24px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_24px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
            }
        }

        Image IRepoItem.Icon32
        {
            get 
            {
                if (icon48 != null)
                    return icon48;
                else if (useType == MacroUseType.EventHandler)
                    return Properties.Resources.macro_event;
                else if (ParentModule.IsLocked)
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_locked_32px;
                        case MacroStructure.Task:
                            return Properties.Resources.macro_task_locked_32px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_locked_32px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
                else
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_32px;
                        case MacroStructure.Task:
                            return useType == MacroUseType.Normal
                                ? Properties.Resources.macro_task_32px
                                : Properties.Resources.macro_background_task_32px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_32px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
            }
        }

        Image IRepoItem.Icon48
        {
            get 
            {                
                if (icon48 != null)
                    return icon48;
                else if (useType == MacroUseType.EventHandler)
                    return Properties.Resources.macro_event;
                else if (ParentModule.IsLocked)
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_locked_48px;
                        case MacroStructure.Task:
                            return Properties.Resources.macro_task_locked_48px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_locked_48px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
                else
                {
                    switch (structure)
                    {
                        case MacroStructure.Step:
                            return Properties.Resources.macro_step_48px;
                        case MacroStructure.Task:
                            return useType == MacroUseType.Normal
                                ? Properties.Resources.macro_task_48px
                                : Properties.Resources.project_explorer_macro_bg_task_48px;
                        case MacroStructure.VariantStep:
                            return Properties.Resources.macro_variant_48px;
                        default:
                            throw new ApplicationException("Invalid structure.");
                    }
                }
            }
        }

        IList<IRepoInput> IRepoItem.Inputs
        {
            get { return ListExtension<IRepoInput>.CastAsReadOnly<MacrofilterInput>(inputs); }
        }

        IList<IRepoOutput> IRepoItem.Outputs
        {
            get { return ListExtension<IRepoOutput>.CastAsReadOnly<MacrofilterOutput>(outputs); }
        }

        IEnumerable<IRepoInput> IRepoItem.AutoconnectableInputs
        {
            get { yield break; }
        }
        #endregion

        #region Public properties

        public bool ReleaseMemory
        {
            get { return releaseMemory; }
        }

        public MacroAccess Access
        {
            get { return access; }
        }

        public bool IsCloning
        {
            get { return isCloning; }
        }

        public virtual bool IsTemporary
        {
            get { return false; }
        }

        public bool IsBrowsable
        {
            get { return !ParentModule.IsLocked; }
        }

        public MacrofilterVariantSection SectionInitialization
        {
            get { return initializeSection; }
        }

        public string IconPath
        {
            get { return iconPath; }
        }

        public string Help
        {
            get { return help; }
            set
            {
                value = (value ?? string.Empty).Trim();
                if (help == value)
                    return;

                ChangeService.BeginTransaction();
                try
                {
                    if (ChangeService.IsUndoEngineActive)
                        ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this, name));
                    help = value;

                    ChangeService.MacrofilterAffected(this);
                }
                finally
                {
                    ChangeService.EndTransaction();
                }
            }
        }

        public string Hints
        {
            get { return string.Empty; }
        }

        public IntPtr ExecutorInputsBlockPtr
        {
            get { return executorInputsBlockPtr; }
        }

        public IntPtr ExecutorRegisterInputsBlockPtr
        {
            get { return executorRegisterInputsBlockPtr; }
        }

        public ProgramModule ParentModule
        {
            get { return parentModule; }
        }

        public ProgramModel ParentProgram
        {
            get { return parent; }
        }

        public bool IsMain
        {
            get { return parent.Main == this; }
        }

        public bool IsRoot
        {
            get { return IsMain || useType != MacroUseType.Normal; }
        }

        public bool IsStart
        {
            get { return parent.StartMacrofilter == this; }
        }

        public bool IsEntryPoint
        {
            get { return IsMain || useType == MacroUseType.WorkerTask; }
        }

        public bool IsStartable
        {
            get
            {
                return structure == MacroStructure.Task && useType == MacroUseType.WorkerTask &&
                       inputs.Count == 0 && outputs.Count == 0 &&
                       (!ParentModule.IsLocked || Access == MacroAccess.Public);
            }
        }

        public bool IsWorkerTask
        {
            get { return useType == MacroUseType.WorkerTask; }
        }

        public bool IsEventHandler
        {
            get { return useType == MacroUseType.EventHandler; }
        }

        public MacroStructure Structure
        {
            get { return structure; }
        }

        public MacroUseType UseType
        {
            get { return useType; }
        }

        public bool WorkerTaskDisabled
        {
            get { return workerDisabled; }
        }

        #endregion Public properties
       
        #region Instances

        public static bool DisableInstancesConsistencyChecking = false;
        public static bool ReportInstanceErrorsAsExceptions = false;
        
        public static bool CheckingMacrofilterInstancesDisabledInRelease = true;

        private void ReportInstancesProblem(string msg)
        {
            if (ReportInstanceErrorsAsExceptions)
            {
                throw new Exception("Instances mismatch: " + msg);
            }
            Log.Instance.WriteMessage(LogLevel.Warning, msg);
        }

        internal void CheckMacrofilterInstancesConsistency()
        {
            #if !DEBUG
            if (CheckingMacrofilterInstancesDisabledInRelease)
                return;
            #endif
            
            if (DisableInstancesConsistencyChecking)
                return;
            
            if (Instances.Count(i => i.IsGhostInstance) > 1)
            {
                ReportInstancesProblem(string.Format("Instance of {0} has invalid number of ghost instances.", Name));
            }

            foreach (var instance in Instances)
            {
                if (instance.IsGhostInstance)
                {
                    if (instance.InstancePorts.Count > 0)
                    {
                        ReportInstancesProblem(string.Format("Ghost instance of {0} has instanced ports.", Name));
                    }
                }
                else
                {
                    foreach (var port in instance.InstancePorts)
                    {
                        if (port.ParentInstance == null)
                        {
                            ReportInstancesProblem(string.Format(
                                "Instance {0} has instanced port {1} with null parent.",
                                instance, port.FullLocationDescription));
                        }
                        else if (port.ParentInstance != instance)
                        {
                            ReportInstancesProblem(string.Format(
                                "Instance {0} has instanced port {1} with invalid parent.",
                                instance, port.FullLocationDescription));
                        }
                    }
                }

                if (instance.Variants.Count != Variants.Count)
                {
                    ReportInstancesProblem(string.Format(
                        "Instance of {0} has different variants count.",
                        Name));
                }

                foreach (var variant in Variants)
                {
                    if (!instance.Variants.ContainsKey(variant.Label))
                    {
                        ReportInstancesProblem(string.Format(
                            "Instance of {0} has no variant label: {1}.",
                            Name,
                            variant.Label));
                    }
                }

                foreach (var label in instance.Variants.Keys)
                {
                    if (FindVariant(label) == null)
                    {
                        ReportInstancesProblem(string.Format(
                            "Instance of {0} has variant label: {1} that does not exist in macrofilter.",
                            Name,
                            label.ToString()));
                    }
                }

                foreach (var variant in Variants)
                {
                    if (variant.InstancesCount != instance.Variants[variant.Label].Count)
                    {
                        ReportInstancesProblem(string.Format(
                            "Instance of {0} has different instances count for label: {1}. Has {2} should be {3}.",
                            Name,
                            variant.Label.ToString(),
                            instance.Variants[variant.Label].Count,
                            variant.InstancesCount));
                        return;
                    }
                }

                foreach (var label in instance.Variants.Keys)
                {
                    foreach (var item in instance.Variants[label])
                    {
                        if (item is MacrofilterInstance)
                        {
                            var macroItem = (MacrofilterInstance)item;
                            if (instance.IsGhostInstance && !macroItem.IsGhostInstance)
                            {
                                ReportInstancesProblem(string.Format(
                                    "Ghost instance {0} has non-ghost macro instance element {1}.",
                                    instance.ToString(), macroItem.ToString()));
                            }

                            if (!instance.IsGhostInstance && macroItem.IsGhostInstance)
                            {
                                ReportInstancesProblem(string.Format(
                                    "Non-ghost instance {0} has ghost macro instance element {1}.",
                                    instance.ToString(), macroItem.ToString()));
                            }
                        }

                        if (instance.IsGhostInstance)
                        {
                            if (item.ParentInstance != null)
                            {
                                ReportInstancesProblem(string.Format(
                                    "Instance {0} has ghost element {1} with non-null parent.",
                                    instance, item));
                            }
                        }
                        else
                        {
                            if (item.ParentInstance == null)
                            {
                                ReportInstancesProblem(string.Format(
                                    "Instance {0} has element {1} with null parent.",
                                    instance, item));
                            }
                            else if (item.ParentInstance != instance)
                            {
                                ReportInstancesProblem(string.Format(
                                    "Instance {0} has element {1} with invalid parent.",
                                    instance, item));
                            }
                        }
                    }
                }

                foreach (var variant in this.Variants)
                {
                    var repoItems = instance.Variants[variant.Label];
                    var counter = 0;
                    foreach (var variantInstance in variant.Instances)
                    {
                        if (variantInstance.FilterType != repoItems[counter].RepoItemType)
                        {
                            ReportInstancesProblem(string.Format(
                                "Instance of {0} has different item type.",
                                Name));
                            break;
                        }

                        if (!instance.IsGhostInstance)
                        {
                            for (var i = counter + 1; i < repoItems.Count; i++)
                            {
                                if (repoItems[counter] == repoItems[i])
                                {
                                    ReportInstancesProblem(string.Format(
                                        "Instance of {0} has same element multiple times.",
                                        Name));
                                    break;
                                }
                            }
                        }

                        counter++;
                    }
                }

                if (instance.InitializeSectionInstances.Count != instance.MacrofilterClass.SectionInitialization.Instances.Count)
                {
                    ReportInstancesProblem(string.Format(
                        "Instance of {0} has different initialize section elements.",
                        Name));
                }
            }
        }

        /// <summary>
        /// Updates the order of instances of a specified variant. 
        /// </summary>
        /// <param name="label">The label of the variant whose instances need reordering.</param>
        /// <param name="newOrder">The new order of the variant items.</param>
        /// <param name="initCount">The number of items in the variant's <seealso cref="MacrofilterVariantSectionType.Initialize" /> section.</param>
        internal void UpdateInstancesOrder(VariantLabel label, int[] newOrder, int initCount)
        {
            foreach (var instance in instances)
            {
                instance.ReorderInstances(label, newOrder, initCount);
            }
        }
        #endregion Instances

        #region Instances

        
        /// <summary>
        /// Macrofilters instances 
        /// </summary>
        private readonly List<MacrofilterInstance> instances = new List<MacrofilterInstance>();

        /// <summary>
        /// Indicates if macrofilter has ghost instance. 
        /// </summary>
        public bool HasGhostInstance
        {
            get { return Instances.Any(i => i.IsGhostInstance); }
        }

        /// <summary>
        /// Gets macrofilter ghost instance. 
        /// </summary>
        /// <returns>Returns macrofilter ghost instance</returns>
        public MacrofilterInstance GhostInstance
        {
            get { return Instances.FirstOrDefault(i => i.IsGhostInstance); }
        }

        /// <summary>
        /// Gets macrofilter instance which is in entry point of macrofilter 
        /// </summary>
        /// <returns>Macrofilter instance which is in entry point of macrofilter</returns>
        public MacrofilterInstance LastInstance()
        {
            return Instances.LastOrDefault(i => !i.IsGhostInstance && i.StartingMacrofilter == ParentProgram.StartMacrofilter);
        }

        /// <summary>
        /// Gets macrofilter first instance which is not in entry point of macrofilter 
        /// </summary>
        /// <returns>Macrofilter instance which is not in entry point of macrofilter</returns>
        public MacrofilterInstance FirstInstance()
        {
            return Instances.FirstOrDefault(i => !i.IsGhostInstance && i.StartingMacrofilter == ParentProgram.StartMacrofilter);
        }

        /// <summary>
        /// Indicates if macrofilter has starting instance.
        /// E.g. in entry point of task macrofilter. 
        /// </summary>
        public bool HasStartingInstance
        {
            get { return Instances.Any(i => i.IsStartingInstance); }
        }

        /// <summary>
        /// Creates instance of starting macrofilter instance
        /// E.g. in entry point of task macrofilter  
        /// </summary>
        /// <returns>Starting macrofilter instance</returns>
        public MacrofilterInstance CreateStartingInstance()
        {
            var instance = Instances.FirstOrDefault(i => i.IsStartingInstance);
            if (instance == null)
            {
                instance = CreateInstance(null, false, true);
                instance.UpdateStartingInstance(this);
            }
            return instance;
        }

        /// <summary>
        /// Gets macrofilter starting instance.
        /// E.g. in entry point of task macrofilter 
        /// </summary>
        public MacrofilterInstance StartingInstance
        {
            get
            {
                return CreateStartingInstance();
            }
        }

        /// <summary>
        /// Gets all macrofilter instances 
        /// </summary>
        /// <returns>Returns all macrofilter instances</returns>
        public IList<MacrofilterInstance> Instances
        {
            get
            {
                return instances.AsReadOnly();
            }
        }

        public void AddInstance(MacrofilterInstance newInstance)
        {
            newInstance.SetInstanceId(InstanceIdCounter++);
            if (newInstance.IsGhostInstance)
                instances.Insert(0, newInstance);
            else
                instances.Add(newInstance);
            ChangeService.OnMacrofilterInstanceAdded(newInstance);
        }

        internal void RemoveAllMacrofilterInstances()
        {
            foreach (var instance in instances)
            {
                ChangeService.OnMacrofilterInstanceRemoved(instance);
                if (!instance.IsGhostInstance)
                {
                    instance.ReleaseInstances();
                    ChangeService.OnMacrofilterInstanceRemoved(instance);
                }
            }
            instances.Clear();
        }

        internal void RemoveInstance(MacrofilterInstance instance)
        {
            if (instance.IsGhostInstance)
            {
                ChangeService.OnMacrofilterInstanceRemoved(instance);
                return;
            }

            ChangeService.OnBeforeMacrofilterInstanceRemove(instance);
            if (!instances.Contains(instance))
            {
                Log.Instance.WriteMessage(LogLevel.Fatal, "Unable to remove instance from macrofilter. Invalid macrofilter.");
                return;
            }

            instance.ReleaseInstances();
            instances.Remove(instance);
            ChangeService.OnMacrofilterInstanceRemoved(instance);
        }

        /// <summary>
        /// Clears all macrofilter instances. Doesn't need to check instances 
        /// </summary>
        public void ClearInstances()
        {
            InstanceIdCounter = 0;
            InstanceExecutorIdCounter = 0;

            instances.Clear();
        }

        /// <summary>
        /// Resets id instances 
        /// </summary>
        internal void ResetInstancesId()
        {
            InstanceIdCounter = 0;

            foreach (var i in Instances)
            {
                i.SetInstanceId(-1);
            }
        }

        /// <summary>
        /// Resets ExecutorId instances 
        /// </summary>
        internal void ResetInstancesExecutorId()
        {
            InstanceExecutorIdCounter = 0;
            
            foreach (var i in Instances)
            {
                i.ResetExecutorId();
            }
        }
        #endregion Instances

        #region Constructors

        internal Macrofilter(
            string name,
            ProgramModule parentmodule,
            MacroStructure structure = MacroStructure.Task,
            MacroAccess access = MacroAccess.Public,
            MacroUseType useType = MacroUseType.Normal,
            bool releaseMemory = false,
            string help = null)
        {
            if (string.IsNullOrEmpty(name) || parentmodule == null)
                throw new ArgumentException();

            this.name = name;
            this.parent = parentmodule.ParentProgram;
            this.access = access;
            this.releaseMemory = releaseMemory;
            this.structure = structure;
            this.useType = useType;
            this.fork = null;
            parentModule = parentmodule;
            this.workerDisabled = false;

            this.help = (help ?? string.Empty).Trim();

            initializeSection = new MacrofilterInitializeSection(this);

            if (structure != MacroStructure.VariantStep)
            {
                this.variants.Add(new MacrofilterVariant(this, VariantLabel.Nil, VariantStructure.Basic));
            }
        }
        
        private Macrofilter(ProgramModel parent)
        {
            if (parent == null)
                throw new ArgumentException();

            this.parent = parent;

            initializeSection = new MacrofilterInitializeSection(this);
        }


        /// <summary>
        /// Constructor is used for cloning another macrofilter 
        /// </summary>
        /// <param name="stencil">Parameters are taken from this macrofilter</param>
        /// <param name="parentModule">Parent module</param>
        private Macrofilter(Macrofilter stencil, ProgramModule parentModule)
        {
            isCloning = true;

            this.parent = parentModule.ParentProgram;
            this.parentModule = parentModule;
            this.name = stencil.name;
            this.iconPath = stencil.iconPath;
            if (!string.IsNullOrEmpty(this.iconPath) && stencil.icon48 != null && stencil.privateIcon != null)
            {
                this.icon48 = (Image)stencil.icon48.Clone();
                this.privateIcon = (Image) stencil.privateIcon.Clone();
            }
            this.access = stencil.access;
            this.releaseMemory = stencil.releaseMemory;
            this.structure = stencil.structure;
            this.useType = stencil.useType;
            this.workerDisabled = stencil.workerDisabled;
            this.help = stencil.help;
            this.dataSet = stencil.dataSet;
            this.modeAutomationSuspensionCounter = 1;
            this.executorInputsBlockPtr = IntPtr.Zero;
            this.executorRegisterInputsBlockPtr = IntPtr.Zero;
            this.filterType = stencil.filterType;
            this.isArrayExecutionAllowed = stencil.isArrayExecutionAllowed;
            this.sectionsVisible = stencil.sectionsVisible;

            // clone variants and deep init, but do not establish connections yet to avoid side effects
            foreach (var variant in stencil.variants)
            {
                this.variants.Add(variant.CloneDeepWithoutConnections(this));
            }

            // clone all
            // (1) macrofilter inputs
            foreach (var input in stencil.inputs)
            {
                this.inputs.Add(input.CloneDeep(this));
            }
            // (2) input start port properties
            foreach (var property in stencil.startPortProperties.Where(p => p.BasePort is MacrofilterInput))
            {
                this.startPortProperties.Add(property.CloneDeep(this));
            }
            // (3) macrofilter outputs
            foreach (var output in stencil.outputs)
            {
                this.outputs.Add(output.CloneDeep(this));
            }
            // (4) macrofilter registers
            foreach (var reg in stencil.registers)
            {
                this.registers.Add(reg.CloneDeep(this));
            }
            // (4) register start port properties
            foreach (var property in stencil.startPortProperties.Where(p => !(p.BasePort is MacrofilterInput)))
            {
                this.startPortProperties.Add(property.CloneDeep(this));
            }
            // (5) section initialize
            this.initializeSection = new MacrofilterInitializeSection(stencil.initializeSection, this);
            // (6) fork
            if (stencil.fork != null)
            {
                if (stencil.fork is MacrofilterInput)
                {
                    this.fork = inputs.Find(inp => inp.Name == stencil.fork.Name);
                    if (this.fork == null)
                        throw new Exception("Fork not found among inputs during cloning macrofilter");
                }
                else if (stencil.fork is MacrofilterRegister)
                {
                    this.fork = registers.Find(reg => reg.Name == stencil.fork.Name);
                    if (this.fork == null)
                        throw new Exception("Fork not found among registers during cloning macrofilter");
                }
                else
                {
                    throw new Exception("Unknown fork type in cloning macrofilter");
                }
                if (this.fork == null)
                    throw new Exception("Unable to find fork in cloning macrofilter");
                AssignForkPort();
            }
            else
            {
                this.fork = null;
            }

            // clone connections
            for (int i = 0; i < this.Variants.Count; i++)
            {
                this.variants[i].CloneConnections(stencil.variants[i]);
            }
            this.initializeSection.CloneConnections(stencil.initializeSection);

            RefreshInstanceModes();
            this.modeAutomationSuspensionCounter = 0;

            isCloning = false;
        }

        private void AssignForkPort()
        {
            if (fork is MacrofilterInput)
            {
                // port belongs to macro itself, assign just nullability-dropping port
                ((MacrofilterInput)fork).PortWithDroppedNullability = new DroppedNullabilityInputPort(fork);
            }
            else if (fork is MacrofilterRegister)
            {
                // port belongs to macro itself, assign just nullability-dropping port
                var fork = (MacrofilterRegister) this.fork;
                fork.StartPort.PortWithDroppedNullability = new DroppedNullabilityInputPort(this.fork);
            }
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Creates an instance of MacrofilterClass, based on parameters from macrofilter
        /// </summary>
        /// <param name="macrofilter">Macrofilter from which necessary information is collected</param>
        /// <param name="parent">Program model in which macrofilter is used</param>
        /// <param name="programModule">Program module in which macrofilter is located</param>
        /// <returns>Instance of MacrofilterClass</returns>
        internal static Macrofilter CreateMacroClassFromAmr(Amr.Struct macrofilter, ProgramModel parent, ProgramModule programModule, bool loadHashes = true)
        {
            var newClass = new Macrofilter(parent) { name = macrofilter["Name"].ToString(), parentModule = programModule, useType =  MacroUseType.Normal};

            switch (macrofilter["Access"].asString().Value.ToLowerInvariant())
            {
                case "private":
                    newClass.access = MacroAccess.Private;
                    break;
                case "public":
                default:
                    newClass.access = MacroAccess.Public;
                    break;
            }

            var amrInputs = macrofilter["Inputs"].asList();
            var amrAttributes = macrofilter["Attributes"].asList();
            for (var i = 0; i < amrInputs.Count; i++)
            {
                var macrofilterInput = MacrofilterInput.FromAmr(newClass, amrInputs[i].asStruct(), loadHashes);
                newClass.InternalInsertInput(macrofilterInput);
                macrofilterInput.ReadAttributes(amrAttributes);
            }

            var amrInputPropertyNames = macrofilter["InputProperties"].asList();        
            for (var i = 0; i < amrInputPropertyNames.Count; i++)
            {
                Amr.Struct amrStartPortPropertyName = amrInputPropertyNames[i].asStruct();
                if (amrStartPortPropertyName["Name"].asString().Value.StartsWith("in")) // processing only properties with base port being macrofilter instance
                {
                    try
                    {
                        var macrofilterStartProperty = MacrofilterStartPortProperty.FromAmr(newClass, amrStartPortPropertyName);
                        newClass.InternatlInsertStartPortProperty(macrofilterStartProperty);
                        macrofilterStartProperty.ReadAttributes(amrAttributes);
                    }
                    catch (Exception e)
                    {
                        Log.Instance.WriteMessage(LogLevel.Error,
                            Translator.Tr("Can not load property {0}.{1}. {2}",
                                amrStartPortPropertyName["Name"].asString(),
                                amrStartPortPropertyName["Property"].asString(),
                                e.Message));
                    }
                }
            }

            var amrRegisters = macrofilter["Registers"].asList();
            for (var i = 0; i < amrRegisters.Count; i++)
            {
                var reg = MacrofilterRegister.FromAmr(newClass, amrRegisters[i].asStruct(), loadHashes);
                newClass.InternalInsertRegister(reg);
                reg.ReadAttributes(amrAttributes);
            }
            
            newClass.RefreshFilterType();

            for (var i = 0; i < amrInputPropertyNames.Count; i++)
            {
                Amr.Struct amrStartPortPropertyName = amrInputPropertyNames[i].asStruct();
                if (amrStartPortPropertyName["Name"].asString().Value.StartsWith("reg")) // processing only properties with base port being macrofilter register
                {
                    try
                    {
                        var macrofilterStartProperty = MacrofilterStartPortProperty.FromAmr(newClass, amrStartPortPropertyName);
                        newClass.InternatlInsertStartPortProperty(macrofilterStartProperty);
                        macrofilterStartProperty.ReadAttributes(amrAttributes);
                    }
                    catch (Exception e)
                    {
                        Log.Instance.WriteMessage(LogLevel.Error,
                            Translator.Tr("Can not load property {0}.{1}. {2}",
                                amrStartPortPropertyName["Name"].asString(),
                                amrStartPortPropertyName["Property"].asString(),
                                e.Message));
                    }
                }
            }

            var structureUnion = macrofilter["Structure"].asUnion();
            switch (structureUnion.TypeName)
            {
                case "TaskStructure":
                    newClass.structure = MacroStructure.Task;
                    break;
                case "StepStructure":
                    newClass.structure = MacroStructure.Step;
                    break;
                case "ForkStructure":
                    newClass.structure = MacroStructure.VariantStep;
                    newClass.InternalSetFork(structureUnion.Value.asString().Value);
                    break;
                default:
                    throw new ApplicationException("Unknown macro structure.");
            }

            var amrOutputs = macrofilter["Outputs"].asList();
            for (var i = 0; i < amrOutputs.Count; i++)
            {
                var macrofilterOutput = MacrofilterOutput.FromAmr(newClass, amrOutputs[i].asStruct(), loadHashes);
                newClass.InternalInsertOutput(macrofilterOutput);
                macrofilterOutput.ReadAttributes(amrAttributes);
            }

            newClass.InitAttributes(amrAttributes);
            newClass.loadIcon();
            
            return newClass;
        }

        public Macrofilter CloneDeep(ProgramModule clonedParentModule)
        {
            if (clonedParentModule == null)
                throw new NullReferenceException("Parent module can't be null");
            return new Macrofilter(this, clonedParentModule);
        }

        #endregion

        #region Port Attributes

        public void LoadAttributesData(String path)
        {
            foreach (var instance in SectionInitialization.Instances)
            {
                foreach (var input in instance.Inputs)
                    PortAttributesContainer.LoadAttributeData(input, path);
            }

            foreach (var variant in Variants)
            {
                foreach (var output in variant.Outputs)
                {
                    PortAttributesContainer.LoadAttributeData(output, path);
                }
                
                foreach (var endPort in variant.RegisterEndPorts)
                    PortAttributesContainer.LoadAttributeData(endPort, path);
                
                foreach (var section in variant.Sections)
                {
                    foreach (var instance in section.Instances)
                        foreach (var input in instance.Inputs)
                            PortAttributesContainer.LoadAttributeData(input, path);
                }
            }
            
            foreach (var input in Inputs)
                PortAttributesContainer.LoadAttributeData(input, path);
            foreach (var output in Outputs)
                PortAttributesContainer.LoadAttributeData(output, path);
            foreach (var register in Registers)
                PortAttributesContainer.LoadAttributeData(register, path);
        }

        public void SaveAttributes(string path)
        {
            foreach (var instance in SectionInitialization.Instances)
            {
                foreach (var input in instance.Inputs)
                    PortAttributesContainer.SaveAttributeData(input, path, ParentModule.Name);
            }
            foreach (var variant in Variants)
            {
                foreach (var output in variant.Outputs)
                {
                    PortAttributesContainer.SaveAttributeData(output, path, ParentModule.Name);
                }
                foreach (var endPort in variant.RegisterEndPorts)
                    PortAttributesContainer.SaveAttributeData(endPort, path, ParentModule.Name);

                foreach (var instance in variant.Instances)
                {
                    foreach (var input in instance.Inputs)
                    {
                        PortAttributesContainer.SaveAttributeData(input, path, ParentModule.Name);
                    }
                }
            }

            foreach (var input in Inputs)
                PortAttributesContainer.SaveAttributeData(input, path, ParentModule.Name);
            foreach (var output in Outputs)
                PortAttributesContainer.SaveAttributeData(output, path, ParentModule.Name);
            foreach (var register in Registers)
                PortAttributesContainer.SaveAttributeData(register, path, ParentModule.Name);
        }
        
        #endregion Port Attributes

        #region Attributes

        internal void InitAttributes(Amr.List rawAttributes)
        {
            if (rawAttributes == null)
                return;

            if (rawAttributes.Count > 0)
            {
                attributesCopy = rawAttributes.CloneDepth().asList();
            }
            
            for (var i = 0; i < rawAttributes.Count; i++)
            {
                var attr = Attribute.FromStruct(rawAttributes[i].asStruct());
                if (attr.Type == AttributeType.Icon)
                {
                    iconPath = attr.Value;
                }
                else if (attr.Type == AttributeType.MacroHelp)
                {
                    help = attr.Value;
                }
                else if (attr.Type == AttributeType.MacroUseType)
                {
                    if (string.Equals(attr.Value, "EVENTHANDLER", StringComparison.OrdinalIgnoreCase))
                    {
                        useType = MacroUseType.EventHandler;
                    }
                    else if (string.Equals(attr.Value, "WORKERTASK", StringComparison.OrdinalIgnoreCase))
                    {
                        useType = MacroUseType.WorkerTask;
                        workerDisabled = false;
                    }
                    else if (string.Equals(attr.Value, "DISABLEDWORKER", StringComparison.OrdinalIgnoreCase))
                    {
                        useType = MacroUseType.WorkerTask;
                        workerDisabled = true;
                    }
                    else
                    {
                        useType = MacroUseType.Normal;
                    }
                }
                else if (attr.Type == AttributeType.ReleaseMemory)
                {
                    if (string.Equals(attr.Value, "TRUE", StringComparison.OrdinalIgnoreCase))
                    {
                        releaseMemory = true;
                    }
                    else
                    {
                        releaseMemory = false;
                    }
                }
                else if (attr.Type == AttributeType.InputHelp)
                {
                    var input = FindInput(attr.Parameter);
                    input?.SetProperties(input.Name, input.DataType, attr.Value, input.DefaultData);
                }
                else if (attr.Type == AttributeType.OutputHelp)
                {
                    var output = FindOutput(attr.Parameter);
                    output?.SetProperties(output.Name, output.DataType, attr.Value, output.DefaultData, output.DefaultSourceInput);
                }
                else if (attr.Type == AttributeType.RegisterHelp)
                {
                    var reg = FindRegister(attr.Parameter);
                    reg?.SetProperties(reg.Name, reg.DataType, attr.Value, reg.DefaultData, reg.DefaultSourceInput);
                }
                else if (attr.Type == AttributeType.SectionsVisible)
                {
                    SectionsVisibility sectionsState;
                    if (Enum.TryParse(attr.Value, out sectionsState))
                    {
                        sectionsVisible = sectionsState;
                    }
                }
                else if (attr.Type == AttributeType.DataSet)
                {
                    DataSet = new DataSetInfo(attr.Value);
                }
            }
        }

        #endregion Attributes

        #region Variant computation

        public MacrofilterVariant AddEmptyDefaultVariant()
        {
            if (HasDefaultVariant)
                throw new InvalidOperationException(Translator.Tr("This macrofilter already has default variant."));
            return AddEmptyVariant(VariantLabel.Default, VariantStructure.Basic);
        }

        public MacrofilterVariant AddEmptyVariant(VariantLabel label, VariantStructure structure)
        {
            if (Structure == MacroStructure.Step && variants.Count == 1)
                throw new InvalidOperationException("Cannot add variants to non-variant macrofilters.");
            if (HasVariant(label))
            {
                if (label.IsNil)
                    throw new ArgumentException("Nil variant already exists.");
                else if (label.IsDefault)
                    throw new ArgumentException("Default variant already exists.");
                else
                    throw new ArgumentException(string.Format("Variant \"{0}\" already exists.", label));
            }

            
            MacrofilterVariant variant = null;


            ChangeService.BeginTransaction();
            try
            {
                variant = new MacrofilterVariant(this, label, structure);
                InternalAddVariant(variant);
                InitVariantMacroInstances(variant);
                ChangeService.OnMacrofilterVariantAdded(variant);
                ChangeService.OnMacrofilterChanged(this);
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterVariantCreateUndoAction(variant));
            }
            finally
            {
                ChangeService.EndTransaction();
            }

            return variant;
        }

        /// <summary>
        /// Creates collections of macrofilter instances for a given variant label 
        /// </summary>
        /// <param name="variant">Variant</param>
        internal void InitVariantMacroInstances(MacrofilterVariant variant)
        {
            foreach (var instance in Instances)
            {
                if (!instance.Variants.ContainsKey(variant.Label))
                    instance.Variants[variant.Label] = CreateInstanceVariantItemsList(variant, instance);
            }
        }

        #endregion Variant computation

        #region AMR save & load

        internal void LoadInstancesFromAmr(Amr.Struct macrofilter)
        {
            RemoveAllVariants();

            var linkers = PrepareConnectionIdentifiersDictionary();

            initializeSection.LoadSectionInstances(macrofilter["InitializeSection"].asStruct(), linkers);
            var amrVariants = macrofilter["Variants"].asList();
            for (int i = 0; i < amrVariants.Count; i++)
            {
                var variantStruct = amrVariants[i].asStruct();
                var newVariant = MacrofilterVariant.CreateEmptyVariantFromAmr(variantStruct, this);
                InternalAddVariant(newVariant);
                newVariant.LoadInstancesFromAmr(variantStruct, linkers);
                newVariant.DeserializeAttributes(variantStruct);
            }
        }

        internal Dictionary<string, OutputPort> PrepareConnectionIdentifiersDictionary()
        {
            var linkers = new Dictionary<string, OutputPort>();
            foreach (var input in Inputs)
                linkers.Add(input.Identifier, input.Port);
            foreach (var reg in Registers)
                linkers.Add(reg.StartPort.Identifier, reg.StartPort.Port);
            foreach (var startPortProperty in StartPortProperties)
                linkers.Add(startPortProperty.Identifier, startPortProperty.Port);
            foreach (var glob in ParentProgram.Externals)
            {
                if (!linkers.ContainsKey(glob.Identifier))
                    linkers.Add(glob.Identifier, glob);
            }
            return linkers;
        }

        private string help = string.Empty;
        private readonly bool isCloning;

        #endregion AMR save & load

        #region Backward compatibility corrections

        internal void DoBackwardCompatibilityCorrections()
        {
            // old implementation of macrofilters had label-less non-default non-nill variants and had
            // "connected by default" special out_test output ports.
            // we try to connect these outputs to their non-default variants here
            foreach (var variant in variants)
            {
                foreach (var output in variant.Outputs)
                {
                    string errormsg;
                    if (output.DefaultDataUndefined && !output.IsConnected && output.DefaultSourceInputVariant != null &&
                        output.CanConnectWith(output.DefaultSourceInputVariant, out errormsg))
                    {
                        Connection.MakeConnection(output.DefaultSourceInputVariant /*source input port*/, output /*target output port*/, output.ParentProgram);
                    }
                }

                foreach (var endPort in variant.RegisterEndPorts)
                {
                    if (!endPort.IsConnected && !endPort.HasConstValueMapped && 
                        !endPort.IsExpanded && !endPort.IsHidden)
                    {
                        Log.Instance.WriteMessage(LogLevel.Error, "Register end port '" + endPort.Name + "' doesn't have a value assigned but it's not hidden. Creating connection from 'prev' port.");
                    }
                }
            }

            if (attributesCopy != null)
            {
                BackwardFicheCompatibility(attributesCopy);
                attributesCopy.Clear();
            }

            ReValidateSourcePorts();
        }

        private Amr.List attributesCopy = null;

        private void BackwardFicheCompatibility(Amr.List attributes)
        {
            if (attributes == null)
                return;
            
            for (var i = 0; i < attributes.Count; i++)
            {
                var attr = Attribute.FromStruct(attributes[i].asStruct());
                if (attr.Type == AttributeType.Hidden)
                {
                    string name = null;
                    MacrofilterVariant variant = null;
                    if (variants.Count > 0)
                    {
                        if (attr.Parameter.Contains(":"))
                        {
                            var variantLabel = attr.Parameter.Substring(0, attr.Parameter.IndexOf(':'));
                            name = attr.Parameter.Substring(attr.Parameter.IndexOf(':') + 1);
                            variant = FindVariant(variantLabel);
                        }
                        else
                        {
                            variant = variants.First();
                            name = attr.Parameter;
                        }

                        if (variant != null)
                        {
                            var output = variant.Outputs.FirstOrDefault(o => o.Name == name);
                            if (output != null && output.IsConnected)
                            {
                                var labelSource = DataSourceHelper.GetLabelSource(output.Connection.SourcePort);
                                if (labelSource != null && !labelSource.HasLabel)
                                    labelSource.DataSourceLabel = attr.Value;
                                output.Connection.UseLabel();
                            }

                            var endPort = variant.RegisterEndPorts.FirstOrDefault(o => o.Name == name);
                            if (endPort != null && endPort.IsConnected)
                            {
                                var labelSource = DataSourceHelper.GetLabelSource(endPort.Connection.SourcePort);
                                if (labelSource != null && !labelSource.HasLabel)
                                    labelSource.DataSourceLabel = attr.Value;
                                endPort.Connection.UseLabel();
                            }
                        }
                    }
                }
            }
        }

        #endregion Backward compatibility corrections

        #region Instance creation, connecting and removing

        public MacrofilterInstance CreateInstance(FilterInstance instance,
            bool isGhostInstance, bool isStartingInstance)
        {
            var macroInstance = new MacrofilterInstance(this, instance, isGhostInstance, isStartingInstance);

            foreach (var variant in Variants)
            {
                macroInstance.Variants[variant.Label] = CreateInstanceVariantItemsList(variant, macroInstance);
            }

            foreach (var initInstance in SectionInitialization.Instances)
            {
                macroInstance.InitializeSectionInstances.Add(CreateStaticItemForFilterInstance(macroInstance, initInstance));
            }

            AddInstance(macroInstance);

            return macroInstance;
        }

        private List<StaticRepoItem> CreateInstanceVariantItemsList(MacrofilterVariant variant, MacrofilterInstance parentInstance)
        {
            var variantInstanceItems = new List<StaticRepoItem>();

            foreach (var variantInstance in variant.Instances)
            {
                var staticItem = CreateStaticItemForFilterInstance(parentInstance, variantInstance);
                variantInstanceItems.Add(staticItem);
            }

            return variantInstanceItems;
        }

        /// <summary>
        /// Creates static item (which can be either instance of static AV filter or a macrofilter) used in given macrofilter instance
        /// </summary>
        /// <param name="parentInstance">macrofilter instance in which static item will be created</param>
        /// <param name="macroItem">instance from which static item will be created</param>
        /// <returns></returns>
        private static StaticRepoItem CreateStaticItemForFilterInstance(MacrofilterInstance parentInstance, FilterInstance macroItem)
        {
            StaticRepoItem newItem;

            var m = macroItem.FilterType as Macrofilter;
            if (m != null)
            {
                if (parentInstance.IsGhostInstance)
                {
                    if (m.HasGhostInstance)
                        newItem = m.GhostInstance;
                    else
                        newItem = m.CreateInstance(null, true, false);
                }
                else
                {
                    newItem = m.CreateInstance(macroItem, false, false);
                }
            }
            else
            {
                newItem = new StaticRepoItem(macroItem);
            }

            if (!parentInstance.IsGhostInstance)
                newItem.ParentInstance = parentInstance;

            return newItem;
        }

        public MacrofilterVariantSection GetSection(MacrofilterVariantSectionType sectionType, MacrofilterVariant variant)
        {
            return variant.AvailableSections.First(s => s.SectionType == sectionType);
        }

        public bool CanAddVariant()
        {
            if (Structure == MacroStructure.VariantStep && UseType == MacroUseType.Normal)
            {
                if (HasDefaultVariant && (HasVariant(VariantLabel.Nil) || !Fork.DataType.IsNillable))
                    return DataHelper.IsForkLabellable(Fork.DataType);
                return true;
            }
            return false;
        }

        #endregion Variant Sections

        #region Macro ports computation

        public bool IsMacroPortNameInUse(string name)
        {
            if (IsIdentifierInUse(name))
                return true;
            if (variants.Exists(variant => variant.ParentMacro.IsIdentifierInUse(name)))
                return true;
            if (inputs.Exists(input => input.Name == name))
                return true;
            if (outputs.Exists(output => output.Name == name))
                return true;
            if (registers.Exists(reg => reg.Name == name || reg.EndPort.Name == name || reg.StartPort.Name == name))
                return true;
            if (startPortProperties.Exists(prop => prop.Name == name))
                return true;
            return false;
        }

        public MacrofilterInput FindInput(string name)
        {
            return inputs.Find(i => i.Name == name);
        }
        
        public MacrofilterOutput FindOutput(string name)
        {
            return outputs.Find(i => i.Name == name);
        }

        public MacrofilterRegister FindRegister(string name)
        {
            return registers.Find(r => r.Name == name);
        }

        public MacrofilterRegister FindRegisterByPrevPort(string name)
        {
            var regName = "reg" + name.Substring(4);
            return registers.Find(r => r.Name == regName);
        }

        public MacrofilterStartPortProperty FindStartPortProperty(string name)
        {
            return startPortProperties.Find(i => i.Name == name);
        }

        public bool CanAddPorts(out string error)
        {
            error = "";
            if (parentModule.IsLocked)
            {
                error = Translator.Tr("Unable to add ports to locked macrofilter.");
                return false;
            }
            return true;
        }

        public bool IsIdentifierInUse(string identifier)
        {
            foreach (var variant in variants)
            {
                if (variant.Inputs.Any(input => input.Identifier == identifier))
                    return true;
                if (variant.RegisterStartPorts.Any(regStartPort => regStartPort.Identifier == identifier))
                    return true;
                if (variant.VariantStartProperties.Any(startPort => startPort.Identifier == identifier))
                    return true;
            }

            foreach (var instance in this.EnumerateInstances(false))
            {
                foreach (var output in instance.Outputs)
                {
                    if (output.Identifier == identifier)
                        return true;
                }
            }

            foreach (var external in parent.Externals)
            {
                if (external.Identifier == identifier)
                    return true;
            }
            return false;
        }

        #endregion Macro ports computation

        #region Port and variant collections

        public bool HasDefaultVariant
        {
            get { return DefaultVariant != null; }
        }

        public bool HasNilVariant
        {
            get { return NilVariant != null; }
        }

        public MacrofilterVariant DefaultVariant
        {
            get { return variants.FirstOrDefault(variant => variant.Label.IsDefault); }
        }

        public MacrofilterVariant NilVariant
        {
            get { return variants.FirstOrDefault(variant => variant.Label.IsNil); }
        }

        public IList<MacrofilterVariant> Variants
        {
            get { return variants.AsReadOnly(); }
        }

        public IList<MacrofilterInput> Inputs
        {
            get { return inputs.AsReadOnly(); }
        }

        public IList<MacrofilterOutput> Outputs
        {
            get { return outputs.AsReadOnly(); }
        }

        public IList<MacrofilterRegister> Registers
        {
            get { return registers.AsReadOnly(); }
        }

        public IList<MacrofilterStartPortProperty> StartPortProperties
        {
            get { return startPortProperties.AsReadOnly(); }
        }

        public IList<VariantableStartPort> DefaultSourceInputs
        {
            get
            {
                var inputs = new List<VariantableStartPort>();
                inputs.AddRange(this.inputs);
                inputs.AddRange(this.StartPortProperties.Where(p => p.BasePort is MacrofilterInput));
                return inputs.AsReadOnly();
            }
        }
        #endregion Port and variant collections

        #region Ports' modifications

        private void InternalInsertInput(MacrofilterInput input, int index = -1)
        {
            if (input == null || input.ParentMacro != this || input.IsConnected)
                throw new ArgumentException();

            if (IsMacroPortNameInUse(input.Name))
                throw new InvalidPortOperationException(string.Format(Translator.Tr("Port with name '{0}' already exists."), input.Name), input.Name, input.DataType.GetTypeName());

            if (IsStart)
                throw new InvalidPortOperationException(Translator.Tr("Can't add inputs to startup macrofilter. "), input.Name, input.DataType.GetTypeName());

            if (index < 0 || index >= inputs.Count)
            {
                inputs.Add(input);
            }
            else
            {
                inputs.Insert(index, input);
            }
        }

        private void InternalInsertRegister(MacrofilterRegister register, int index = -1)
        {
            if (register == null || register.ParentMacro != this || register.HasConnectedStartPort || register.HasConnectedEndPort)
                throw new ArgumentException();

            if (IsMacroPortNameInUse(register.Name) || IsMacroPortNameInUse(register.StartPort.Name) || IsMacroPortNameInUse(register.EndPort.Name))
                throw new InvalidPortOperationException(string.Format(Translator.Tr("Port with name '{0}' already exists."), register.Name), register.Name, register.DataType.GetTypeName());

            if (index < 0 || index >= registers.Count)
            {
                registers.Add(register);
            }
            else
            {
                registers.Insert(index, register);
            }

            InvalidateBreakpoints();
        }

        internal void InvalidateBreakpoints()
        {
            foreach (var variant in variants)
            {
                variant.InvalidateBreakpoints();
            }
        }

        private void InternatlInsertStartPortProperty(MacrofilterStartPortProperty property, int index = -1)
        {
            if (property == null || property.ParentMacro != this || property.IsConnected)
                throw new ArgumentException();

            if (IsMacroPortNameInUse(property.Name))
                throw new InvalidPortOperationException(string.Format(Translator.Tr("Port property with name '{0}' already exists."), property.Name), property.Name, property.DataType.GetTypeName());

            if (index < 0 || index >= startPortProperties.Count)
            {
                startPortProperties.Add(property);
            }
            else startPortProperties.Insert(index, property);
        }

        private void InternalInsertOutput(MacrofilterOutput output, int index = -1)
        {
            if (output == null || output.ParentMacro != this || output.IsConnected)
                throw new ArgumentException();

            if (IsMacroPortNameInUse(output.Name))
                throw new InvalidPortOperationException(string.Format(Translator.Tr("Port with name '{0}' already exists."), output.Name), output.Name, output.DataType.GetTypeName());
            
            if (IsStart)
                throw new InvalidPortOperationException(Translator.Tr("Can't add outputs to startup macrofilter. "), output.Name, output.DataType.GetTypeName());

            if (index < 0 || index >= outputs.Count)
            {
                outputs.Add(output);
            }
            else
            {
                outputs.Insert(index, output);
            }
        }

        internal bool RemoveVariant(MacrofilterVariant variant)
        {
            if (variant == null)
                throw new ArgumentNullException("Variant to remove can't be null");

            if (structure != MacroStructure.VariantStep && variant.Structure != VariantStructure.ErrorHandler)
                throw new InvalidOperationException("Cannot remove variants from non-variant macrofilter.");

            if (!variants.Contains(variant))
                return false;

            ChangeService.BeginTransaction();
            try
            {
                variant.BeforeRemoved();

                foreach (var output in outputs)
                    output.RemoveVariant(variant);

                foreach (var reg in registers)
                    reg.RemoveVariant(variant);

                foreach (var output in outputs)
                    foreach (var prop in output.PortProperties)
                        prop.RemoveVariant(variant);
                foreach (var reg in registers)
                    foreach (var prop in reg.EndPort.PortProperties)
                        prop.RemoveVariant(variant);

                foreach (var instance in instances)
                {
                    instance.RemoveVariant(variant.Label);
                }

                variants.Remove(variant);

                CheckMacrofilterInstancesConsistency();
                RefreshFilterType();

                if (variant.Label.IsNil)
                {
                    RevalidateForkTypes();
                }

                ChangeService.OnMacrofilterVariantRemoved();
                ChangeService.OnMacrofilterChanged(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }

            return true;
        }

        internal void RevalidateForkTypes()
        {
            if (Fork != null)
                Fork.NotifyForkChange();
        }

        internal void BeforeRemoved()
        {
            RemoveForeignConnections();
            ChangeService.OnBeforeMacrofilterRemoved(this);
            if (ChangeService.UndoEngine != null)
            {
                if (!ChangeService.UndoEngine.IsSuspended)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterRemoveUndoAction(this));
                ChangeService.UndoEngine.Suspend();
            }
            try
            {
                RemoveAllVariants();
                foreach (var register in Registers)
                    register.BeforeRegisterRemoved();
                foreach (var input in Inputs)
                    input.BeforeRemoved();
                foreach (var output in Outputs)
                    output.BeforeRemoved();
            }
            finally
            {
                if (ChangeService.UndoEngine != null)
                    ChangeService.UndoEngine.Resume();
            }
        }
        #endregion Ports' modifications

        #region AMR export

        public Amr.Struct ToAmr(Predicate<Connection> connectionMatch = null, bool storeAttributes = true)
        {
            var macro = new Amr.Struct(Amr.Type.Env.GetType(AmrTypeName));

            macro["Name"].asString().Value = Name;
            macro["Access"].asString().Value = access.ToString().ToLower();
            
            switch (structure)
            {
                case MacroStructure.Task:
                    macro["Structure"].asUnion().Set("TaskStructure", new Amr.Null());
                    break;
                case MacroStructure.Step:
                    macro["Structure"].asUnion().Set("StepStructure", new Amr.String(""));
                    break;
                case MacroStructure.VariantStep:
                    macro["Structure"].asUnion().Set("ForkStructure", new Amr.String(fork.Name));
                    break;
                default:
                    throw new ApplicationException("Unknown macro structure.");
            }

            var amrAttributes = macro["Attributes"].asList();
            var amrInputs = macro["Inputs"].asList();
            foreach (var input in inputs)
            {
                amrInputs.Add(input.ToAmr());
                if (storeAttributes)
                {
                    if (!string.IsNullOrEmpty(input.Tip))
                        amrAttributes.Add(Attribute.MakeStruct(AttributeType.InputHelp, input.Name, input.Tip));
                    input.WriteAttributes(amrAttributes);
                }
            }

            var amrOutputs = macro["Outputs"].asList();
            foreach (var output in outputs)
            {
                amrOutputs.Add(output.ToAmr());
                if (storeAttributes)
                {
                    if (!string.IsNullOrEmpty(output.Tip))
                        amrAttributes.Add(Attribute.MakeStruct(AttributeType.OutputHelp, output.Name, output.Tip));
                    output.WriteAttributes(amrAttributes);
                }
            }

            var amrRegisters = macro["Registers"].asList();
            foreach (var reg in registers)
            {
                amrRegisters.Add(reg.ToAmr());
                if (storeAttributes)
                {
                    if (!string.IsNullOrEmpty(reg.Tip))
                        amrAttributes.Add(Attribute.MakeStruct(AttributeType.RegisterHelp, reg.Name, reg.Tip));
                    reg.WriteAttributes(amrAttributes);
                }
            }

            var amrInputPropertiesName = macro["InputProperties"].asList();
            foreach (var prop in startPortProperties)
            {
                amrInputPropertiesName.Add(prop.ToAmr());
                if (storeAttributes)
                    prop.WriteAttributes(amrAttributes);
            }

            if (storeAttributes)
            {
                if (!string.IsNullOrEmpty(iconPath))
                    amrAttributes.Add(Attribute.MakeStruct(AttributeType.Icon, "", iconPath));
                if (!string.IsNullOrEmpty(help))
                    amrAttributes.Add(Attribute.MakeStruct(AttributeType.MacroHelp, "", help));
                if (SectionsVisibility != SectionsVisibility.Autodetect)
                {
                    var visibleAttr = Attribute.MakeStruct(AttributeType.SectionsVisible, "", SectionsVisibility.ToString());
                    amrAttributes.Add(visibleAttr);
                }
            }
            if (useType == MacroUseType.EventHandler)
            {
                amrAttributes.Add(Attribute.MakeStruct(AttributeType.MacroUseType, "", "EVENTHANDLER"));
            }
            else if (useType == MacroUseType.WorkerTask)
            {
                amrAttributes.Add(Attribute.MakeStruct(AttributeType.MacroUseType, "", workerDisabled ? "DISABLEDWORKER" : "WORKERTASK"));
            }
            if (releaseMemory)
            {
                amrAttributes.Add(Attribute.MakeStruct(AttributeType.ReleaseMemory, "", "TRUE"));
            }
            if (!DataSet.IsEmpty)
            {
                amrAttributes.Add(Attribute.MakeStruct(AttributeType.DataSet, "", DataSet.Name));
            }

            macro["InitializeSection"] = initializeSection.ToAmr(connectionMatch, storeAttributes);

            var amrVariants = macro["Variants"].asList();
            foreach (var variant in variants)
            {
                amrVariants.Add(variant.ToAmr(connectionMatch, storeAttributes));
            }

            return macro;
        }
        #endregion AMR export

        #region Sync with git code changes made

        /// <summary>
        /// Updates the macrofilter based on changes made to the macrofilter filter type used as an instance in some variants.
        /// </summary>
        /// <param name="macro">The macrofilter whose changes need to be reflected.</param>
        /// <returns><c>true</c> if some instances were updated; <c>false</c> otherwise.</returns>
        internal bool SyncToMacroModification(Macrofilter macro)
        {
            var initialized = IsModeAutomationSuspended;
            var changed = false;
            SuspendModeAutomation();
            try
            {
                if (SectionInitialization != null)
                {
                    foreach (var instance in SectionInitialization.Instances)
                    {
                        if (instance.FilterType == macro)
                        {
                            instance.ResyncFilterType(instance.FilterType, instance.TypeParam);
                            changed = true;
                        }
                    }
                }
                foreach (var variant in variants)
                {
                    foreach (var instance in variant.Instances)
                    {
                        if (instance.FilterType == macro)
                        {
                            instance.ResyncFilterType(instance.FilterType, instance.TypeParam);
                            changed = true;
                        }
                    }
                }
                if (changed && !initialized)
                    RefreshInstanceModes();
            }
            finally
            {
                ResumeModeAutomation();
            }
            return changed;
        }

        /// <summary>
        /// Updates the macrofilter based on changes made to the repository.
        /// Assumes that all instances only contain items of legitimate types.
        /// </summary>
        /// <param name="repository">The repository that has changed.</param>
        internal bool SyncToRepositoryModification(IRepository repository)
        {
            var changed = false;
            SuspendModeAutomation();
            try
            {
                foreach (var instance in this.EnumerateInstances(false))
                {
                    ResyncInstance(instance, repository, ref changed);
                }
                RefreshInstanceModes();
            }
            finally
            {
                ResumeModeAutomation();
            }
            return changed;
        }

        private void ResyncInstance(FilterInstance instance, IRepository repository, ref bool affected)
        {
            // Not synchronizing macrofilters from low level module
            var m = instance.FilterType as Macrofilter;
            if (m != null && m.ParentProgram == ParentProgram)
                return;

            if (instance.FilterType is CustomFilterType)
                return;

            var newFilterType = repository.FindItem(instance.FilterType.Name);

            // If nothing changed - no need to resync
            if (newFilterType == instance.FilterType || (newFilterType == null && instance.FilterType.FilterKind == FilterKind.UnknownFilter))
                return;

            if (newFilterType == null)
            {
                newFilterType = new UnknownRepoItem(instance.FilterType);
                Log.Instance.WriteMessage(LogLevel.Warning, string.Format(Translator.Tr("Filter '{0}' is unknown."), instance.FilterType.Name));
            }

            if (instance.ResyncFilterType(newFilterType, instance.TypeParam))
                affected = true;
        }

        #endregion Sync with git code changes made

        #region Register modifications

        public void InsertRegister(MacrofilterRegister register, int index = -1)
        {
            InternalInsertRegister(register, index);
            RefreshFilterType();
            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterRegisterCreateUndoAction(register));
            ChangeService.OnMacrofilterChanged(this);
        }

        public MacrofilterRegister AddRegister(string name, PinDataType dataType,
            string tip, Amr.Data defaultData, VariantableStartPort defaultSourceInput, IList<MacrofilterVariant> variantsModifingRegister)
        {
            if (!dataType.IsValid)
                throw new InvalidOperationException("Can't add invalid macrofilter register");

            var reg = new MacrofilterRegister(this, name, dataType, tip, defaultData, defaultSourceInput);
            InsertRegister(reg);
            reg.VariantsModifingRegister = variantsModifingRegister;
            return reg;
        }

        public MacrofilterRegister AddRegister(string name, PinDataType dataType,
            string tip, Amr.Data defaultData, MacrofilterInput defaultSourceInput)
        {
            return AddRegister(name, dataType, tip, defaultData, defaultSourceInput, Variants);
        }

        internal bool RemoveRegister(MacrofilterRegister reg)
        {
            var index = registers.IndexOf(reg);
            if (index < 0)
                return false;

            if (structure == MacroStructure.VariantStep && fork == reg)
                throw new InvalidPortOperationException(Translator.Tr("Cannot remove fork register."), reg.Name, reg.DataType.GetTypeName());

            var propertiesToRemove = new List<MacrofilterStartPortProperty>();

            propertiesToRemove.AddRange(StartPortProperties.Where(property => property.BasePort == reg.StartPort));
            propertiesToRemove.ForEach(property => property.Remove());

            // Some variant output may have register as its default source
            // and hence should be expanded if there's no variant that has connected register input
            // within its variant branch.
            foreach (var endPort in reg.EndPort.Variants)
            {
                if (endPort.IsExpanded)
                {
                    endPort.ParentMacroVariant.UnExpandEndPort(endPort);
                }
            }

            var portInName = reg.Name.Replace("reg", "prev");
            foreach (var container in PortAttributesContainer.AllContainers(ParentProgram))
            {
                if (container.ContainsIdentifier(portInName))
                    PortAttributesContainer.RemoveIdentifier(container, portInName);
                
                if (container.ContainsIdentifier(PortAttributesContainer.MacroInputPreffix + portInName))
                    PortAttributesContainer.RemoveIdentifier(container, PortAttributesContainer.MacroInputPreffix + portInName);
            }
            
            reg.BeforeRegisterRemoved();
            registers.Remove(reg);

            ChangeService.OnMacrofilterChanged(this);
            RefreshFilterType();

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterRegisterRemoveUndoAction(reg, index));

            return true;
        }

        internal bool MoveRegister(MacrofilterRegister register, int delta)
        {
            var index = registers.IndexOf(register);
            var newIndex = GetNewIndex(index, delta, registers.Count);
            if (newIndex < 0 || newIndex == index)
                return false;

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterRegisterMoveUndoAction(register));

            registers.RemoveAt(index);
            registers.Insert(newIndex, register);

            ChangeService.OnMacrofilterChanged(this);

            return true;
        }

        internal bool ReValidateSourcePorts()
        {
            var changed = false;
            foreach (var reg in registers)
            {
                if (reg.ReValidateSourcePorts())
                    changed = true;
            }
            foreach (var output in outputs)
            {
                if (output.ReValidateSourcePorts())
                    changed = true;
            }
            return changed;
        }

        #endregion Register modifications

        #region Start Property modifications

        public void InsertStartPortProperty(MacrofilterStartPortProperty property, int index = -1)
        {
            InternatlInsertStartPortProperty(property, index);
            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterStartPortPropertyCreateUndoAction(property));
            ChangeService.OnMacrofilterChanged(this);
        }

        public MacrofilterStartPortProperty AddStartPortProperty(VariantableStartPort basePort, PortPropertyName property)
        {
            var type = basePort.DataType.GetProperty(property)?.Type;
            if (type == null)
                throw new InvalidOperationException(string.Format("{0} does not have the {1} property.", basePort.FullLocationDescription, property));

            var macrofilterStartPortProperty = new MacrofilterStartPortProperty(basePort, type, property);
            InsertStartPortProperty(macrofilterStartPortProperty);
            return macrofilterStartPortProperty;
        }
        
        public MacrofilterStartPortProperty AddStartPortProperty(VariantableStartPort basePort, string property)
        {
            return AddStartPortProperty(basePort, PortPropertyName.Parse(property));
        }

        internal bool RemoveStartPortProperty(MacrofilterStartPortProperty startPortProperty)
        {
            var index = startPortProperties.IndexOf(startPortProperty);
            if (index < 0)
                return false;

            startPortProperty.BeforeRemoved();
            startPortProperties.Remove(startPortProperty);
            ReValidateSourcePorts();
            ChangeService.OnMacrofilterChanged(this);

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterStartPortPropertyRemoveUndoAction(startPortProperty, index));

            return true;
        }

        internal bool MoveStartPortProperty(MacrofilterStartPortProperty property, int delta)
        {
            var index = startPortProperties.IndexOf(property);
            var newIndex = GetNewIndex(index, delta, startPortProperties.Count);
            if (newIndex < 0 || newIndex == index)
                return false;

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterStartPortPropertyMoveUndoAction(property));

            startPortProperties.RemoveAt(index);
            startPortProperties.Insert(newIndex, property);

            ChangeService.OnMacrofilterChanged(this);

            return true;
        }
        #endregion Start Property modifications

        #region Input modifications

        internal void InsertInput(MacrofilterInput input, int index = -1)
        {
            InternalInsertInput(input, index);

            MacrofilterInputCreateUndoAction undoGoHelper = null;
            if (ChangeService.IsUndoEngineActive)
                undoGoHelper = new MacrofilterInputCreateUndoAction(input);
            parent.SyncToMacroModification(this);
            if (undoGoHelper != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(undoGoHelper);
        }
        
        public MacrofilterInput AddInput(string name, PinDataType dataType, string tip, Amr.Data defaultData)
        {
            if (!dataType.IsValid)
                throw new InvalidOperationException("Can't add invalid macrofilter input");
            if (ParentModule.IsLocked)
                throw new InvalidOperationException("Unable to add new input to locked macrofilter.");

            ChangeService.BeginTransaction();
            try
            {
                var input = new MacrofilterInput(this, name, dataType, tip, defaultData);
                InsertInput(input);
                return input;
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        internal bool RemoveInput(MacrofilterInput input)
        {
            var index = inputs.IndexOf(input);
            if (index < 0)
                return false;

            if (structure == MacroStructure.VariantStep && fork == input)
                throw new InvalidPortOperationException(Translator.Tr("Cannot remove fork input."), input.Name, input.DataType.GetTypeName());

            var propertiesToRemove = new List<MacrofilterStartPortProperty>();

            propertiesToRemove.AddRange(StartPortProperties.Where(property => property.BasePort == input));
            propertiesToRemove.ForEach(property => property.Remove());

            input.BeforeRemoved();
            inputs.Remove(input);

            ReValidateSourcePorts();
            parent.SyncToMacroModification(this);

            foreach (var container in PortAttributesContainer.AllContainers(ParentProgram))
            {
                if (container.ContainsIdentifier(input.Name))
                    PortAttributesContainer.RemoveIdentifier(container, input.Name);

                if (container.ContainsIdentifier(PortAttributesContainer.MacroInputPreffix + input.Name))
                    PortAttributesContainer.RemoveIdentifier(container, PortAttributesContainer.MacroInputPreffix + input.Name);
            }

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterInputRemoveUndoAction(input, index));

            return true;
        }

        internal bool MoveInput(MacrofilterInput input, int delta)
        {
            var index = inputs.IndexOf(input);
            var newIndex = GetNewIndex(index, delta, inputs.Count);
            if (newIndex < 0 || newIndex == index)
                return false;

            MacrofilterInputMoveUndoAction undoGoHelper = null;
            if (ChangeService.IsUndoEngineActive)
                undoGoHelper = new MacrofilterInputMoveUndoAction(input);
            inputs.RemoveAt(index);
            inputs.Insert(newIndex, input);
            parent.SyncToMacroModification(this);
            if (undoGoHelper != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(undoGoHelper);
            return true;
        }

        #endregion Input modifications

        #region Output modifications

        internal void InsertOutput(MacrofilterOutput output, int index = -1)
        {
            InternalInsertOutput(output, index);
            MacrofilterOutputCreateUndoAction undoGoHelper = null;
            if (ChangeService.IsUndoEngineActive)
                undoGoHelper = new MacrofilterOutputCreateUndoAction(output);
            parent.SyncToMacroModification(this);
            if (undoGoHelper != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(undoGoHelper);
            ChangeService?.OnOutputCreated(output);
        }

        public MacrofilterOutput AddOutput(string name, PinDataType dataType,
            string tip, Amr.Data defaultData, VariantableStartPort defaultSourceInput)
        {
            if (!dataType.IsValid)
                throw new InvalidOperationException("Can't add invalid macrofilter output");
            if (ParentModule.IsLocked)
                throw new InvalidOperationException("Unable to add new output to locked macrofilter.");

            ChangeService.BeginTransaction();
            try
            {
                var output = new MacrofilterOutput(this, name, dataType, tip, defaultData, defaultSourceInput);
                InsertOutput(output);
                return output;
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        internal bool RemoveOutput(MacrofilterOutput output)
        {
            var index = outputs.IndexOf(output);
            if (index < 0)
                return false;

            // Some variant output may have register as its default source
            // and hence should be expanded if there's no variant that has connected register input
            // within its variant branch.
            foreach (var endPort in output.Variants)
            {
                if (endPort.IsExpanded)
                {
                    endPort.ParentMacroVariant.UnExpandEndPort(endPort);
                }
            }

            output.BeforeRemoved();
            outputs.Remove(output);

            parent.SyncToMacroModification(this);

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterOutputRemoveUndoAction(output, index));

            ChangeService?.OnOutputRemoved(output);
            return true;
        }

        private static int GetNewIndex(int index, int delta, int max)
        {
            if (index < 0)
                return -1;
            var newIndex = index + delta;
            if (newIndex < 0)
                newIndex = 0;
            else if (newIndex >= max)
                newIndex = max - 1;
            return newIndex == index ? -1 : newIndex;
        }

        internal bool MoveOutput(MacrofilterOutput output, int delta)
        {
            var index = outputs.IndexOf(output);
            var newIndex = GetNewIndex(index, delta, outputs.Count);
            if (newIndex < 0 || newIndex == index)
                return false;

            MacrofilterOutputMoveUndoAction undoGoHelper = null;
            if (ChangeService.IsUndoEngineActive)
                undoGoHelper = new MacrofilterOutputMoveUndoAction(output);
            outputs.RemoveAt(index);
            outputs.Insert(newIndex, output);
            parent.SyncToMacroModification(this);
            if (undoGoHelper != null && ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(undoGoHelper);
            return true;
        }

        #endregion Output modifications

        #region Variant and structure modifications

        internal void InternalAddVariant(MacrofilterVariant variant)
        {
            if (variant == null)
                throw new ArgumentNullException("variant");
            
            if (variant.ParentMacro != this)
                throw new ArgumentException("Invalid macrofilter variant parenting.");
            
            if (Structure == MacroStructure.VariantStep)
            {
                if (variant.Structure != VariantStructure.Basic)
                {
                    throw new ArgumentException("Unable to add non-basic variant to macrofilter.");
                }
            }
            else if (Structure == MacroStructure.Task)
            {
                if (variant.Structure != VariantStructure.ErrorHandler && (variants.Count > 0 || variant.Structure != VariantStructure.Basic))
                {
                    throw new ArgumentException("Unable to add non-error handling variant to Task macrofilter.");
                }
            }
            else
            {
                if (variants.Count > 0 || variant.Structure != VariantStructure.Basic)
                {
                    throw new ArgumentException("Unable to add variant to non-variant macrofilter.");
                }
            }

            if (HasVariant(variant.Label))
                throw new ArgumentException(string.Format("Variant \"{0}\" already exists.", variant.Label));

            if (variants.Contains(variant))
                return;

            variants.Add(variant);
            SortVariants();

            foreach (var reg in registers)
                reg.AddVariant(variant);
            foreach (var output in outputs)
                output.AddVariant(variant);

            RefreshFilterType();

            if (variant.Label.IsNil)
            {
                if (Fork != null && !Fork.DataType.IsBasicType)
                {
                    VariantableStartPort forkPort = ForkVariantableStartPort;

                    if (forkPort.Port.IsConnected)
                    {
                        foreach (var connection in forkPort.Port.Connections.ToList())
                        {
                            if (connection.DestinationPort.ParentSectionType != MacrofilterVariantSectionType.Initialize)
                                parent.ConnectPorts(forkPort.PortWithDroppedNullability, connection.DestinationPort);
                        }
                    }
                }

                RevalidateForkTypes();
            }
        }

        internal void SortVariants()
        {
            variants.Sort((v1, v2) =>
            {
                if (v1.Structure != v2.Structure)
                    return v1.Structure == VariantStructure.Basic ? -1 : 1;
                if (v1.Structure == VariantStructure.ErrorHandler && v2.Structure == VariantStructure.ErrorHandler)
                    return v1.Label.ToString().CompareTo(v2.Label.ToString());
                if (v1.Label.IsDefault)
                    return 1;
                if (v2.Label.IsDefault)
                    return -1;
                return v1.Label.ToString().CompareTo(v2.Label.ToString());
            });
        }

        public bool Remove()
        {
            if (ParentProgram == null)
                return false;
            
            ChangeService.BeginTransaction();
            try
            {
                if (!ParentProgram.RemoveMacrofilter(this))
                    return false;
                ParentProgram.UpdateAllGlobalParametersWriteState();
            }
            finally
            {
                ChangeService.EndTransaction();
            }
            return true;
        }

        private void RemoveAllVariants()
        {
            SuspendModeAutomation();
            ChangeService.BeginTransaction();
            try
            {
                foreach (var variant in variants)
                {
                    variant.BeforeRemoved();
                }
                variants.Clear();
            }
            finally
            {
                ChangeService.EndTransaction();
                ResumeModeAutomation();
            }
            RefreshFilterType();
        }

        internal void RemoveForeignConnections()
        {
            initializeSection.RemoveForeignConnections();
            foreach (var variant in variants)
            {
                variant.RemoveForeignConnections();
            }
        }

        internal bool RemoveAllInstances(Func<FilterInstance, bool> predicate)
        {
            var changed = false;
            SuspendModeAutomation();

            try
            {
                foreach (var instance in this.EnumerateInstances(false).ToList())
                {
                    if (predicate(instance))
                    {
                        instance.Remove();
                        changed = true;
                    }
                }

                if (changed)
                {
                    RefreshInstanceModes();
                    RefreshFilterType();

                    CheckMacrofilterInstancesConsistency();
                }
            }
            finally
            {
                ResumeModeAutomation();
            }

            return changed;
        }

        #endregion Variant and structure modifications

        #region Macro property modifications

        public void SetName(string name)
        {
            if (this.name == name)
                return;

            string error;

            if (!MacrofilterHelper.CanRename(this, name, out error))
                throw new ArgumentException(error);

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this, name));
                var originalName = this.name;
                this.name = name;
                ChangeService.OnMacrofilterRenamed(this, originalName);
                parent.NotifyChangeOfMacroInstances(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public void GetDependentsAfterModuleAccessChange(ProgramModule newParentModule, MacroAccess newAccess, out List<Macrofilter> dependingMacros, out List<Macrofilter> dependantMacros, out List<GlobalParameterBase> dependantGlobals, out List<QueuePort> dependantQueues)
        {
            dependingMacros = new List<Macrofilter>();
            dependantMacros = new List<Macrofilter>();
            dependantGlobals = new List<GlobalParameterBase>();
            dependantQueues = new List<QueuePort>();

            if (ParentModule == newParentModule && Access == newAccess)
                return;

            foreach (var macro in ParentProgram.AllMacrofilters)
            {
                if (macro.ParentModule != newParentModule)
                {
                    if (newAccess == MacroAccess.Private && macro.HasInstanceOf(this))
                        dependingMacros.Add(macro);
                    if (macro.Access == MacroAccess.Private && HasInstanceOf(macro))
                        dependantMacros.Add(macro);
                }
            }

            foreach (var connection in AllConnections)
            {
                var param = connection.SourcePort as GlobalParameterPort;
                if (param != null && param.Access == GlobalParameterAccess.Private && param.ParentModule != newParentModule)
                    dependantGlobals.Add(param);
            }
            
            foreach (var instance in this.EnumerateInstances(false))
            {
                var paramFilter = instance.FilterType as GlobalParameterAccessRepoItem;
                if (paramFilter != null)
                    dependantGlobals.AddRange(paramFilter.FindMissingParametersOnModuleChange(newParentModule));
                else
                {
                    var queueFilter = instance.FilterType as QueueAccessRepoItem;
                    if (queueFilter != null && queueFilter.Queue != null && queueFilter.Queue.Access == GlobalParameterAccess.Private)
                        dependantQueues.Add(queueFilter.Queue);
                }
            }
        }

        internal void InternalSetModule(ProgramModule newModule)
        {
            if (parentModule == newModule)
                return;

            // Replacing old references of link parameters
            foreach (var connection in AllConnections)
            {
                var param = connection.SourcePort as LinkParameterPort;
                if (param != null && param.ParentModule == parentModule)
                    param.SetModule(newModule);
            }

            parentModule = newModule;
        }

        public void SetModule(ProgramModule newModule)
        {
            if (parentModule == newModule)
                return;
            
            if (newModule == null || newModule.ParentProgram != ParentProgram)
                throw new ArgumentException("Invalid module specified as parent of macrofilter.");
            
            if (useType == MacroUseType.EventHandler)
                throw new InvalidOperationException("Unable to change parent module of event handling macrofilter.");

            List<GlobalParameterBase> dependantGlobals;
            List<Macrofilter> dependingMacros, dependantMacros;
            List<QueuePort> dependantQueues;
            GetDependentsAfterModuleAccessChange(newModule, Access, out dependingMacros, out dependantMacros, out dependantGlobals, out dependantQueues);

            if (dependingMacros.Count > 0)
                throw new InvalidOperationException("Cannot change module because macrofilter is set as private and used in this module.");
            
            if (dependantMacros.Count > 0)
                throw new InvalidOperationException("Cannot change module because macrofilter contains some private macrofilters.");
            
            if (dependantGlobals.Count > 0)
                throw new InvalidOperationException("Cannot change module because macrofilter contains some private global parameters.");
            
            if (dependantQueues.Count > 0)
                throw new InvalidOperationException("Cannot change module because macrofilter contains some private queues.");

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this));

                InternalSetModule(newModule);
                parent.NotifyChangeOfMacroInstances(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public void SetReleaseMemory(bool newReleaseMemory)
        {
            if (releaseMemory == newReleaseMemory)
                return;

            if (structure != MacroStructure.Task)
                throw new InvalidOperationException("Unable to change releaseMemory property for non Task macrofilter.");

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this));
                releaseMemory = newReleaseMemory;
                parent.NotifyChangeOfMacroInstances(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }
        public void SetAccess(MacroAccess newAccess)
        {
            if (access == newAccess)
                return;
            
            if (IsRoot)
                throw new InvalidOperationException("Unable to change access to top level macrofilter.");
            
            if (useType == MacroUseType.EventHandler)
                throw new InvalidOperationException("Unable to change access of event handling macrofilter.");
            
            List<Macrofilter> dependingMacros, dependantMacros;
            List<GlobalParameterBase> dependantGlobals;
            List<QueuePort> dependantQueues;
            GetDependentsAfterModuleAccessChange(ParentModule, newAccess, out dependingMacros, out dependantMacros, out dependantGlobals, out dependantQueues);

            if (dependingMacros.Count > 0)
                throw new InvalidOperationException("Unable to change access to macrofilter, because it is used in macrofilters of another module.");

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this));

                access = newAccess;
                parent.NotifyChangeOfMacroInstances(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public void SetIcon(string path)
        {
            if (IconPath == path)
                return;

            if (string.IsNullOrWhiteSpace(path))
                path = null;

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this, name));
                iconPath = path ?? string.Empty;
                loadIcon();
                parent.NotifyChangeOfMacroInstances(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public bool CanBeConvertedToTask()
        {
            if (!IsValid)
                throw new InvalidOperationException(Translator.Tr("Cannot convert macrofilter containing invalid items."));
            if (IsRoot)
                throw new InvalidOperationException(Translator.Tr("Cannot perform macrofilter structure conversion on top level macrofilter."));
            if (structure != MacroStructure.Step)
                throw new InvalidOperationException(Translator.Tr("Only Step macrofilters can be converted to Task."));
            return true;
        }

        public void ConvertToTask()
        {
            CanBeConvertedToTask();

            ChangeService.BeginTransaction("Convert Macrofilter to Task");
            try
            {
                SetStructure(MacroStructure.Task);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public bool CanBeConvertedToStep()
        {
            if (!IsValid)
                throw new InvalidOperationException(Translator.Tr("Cannot convert macrofilter containing invalid items."));
            if (IsStart)
                throw new InvalidOperationException(Translator.Tr("Cannot convert startup macrofilter to Step Macrofilter."));
            if (IsRoot)
                throw new InvalidOperationException(Translator.Tr("Cannot perform macrofilter structure conversion on top level macrofilter."));
            if (structure != MacroStructure.Task)
                throw new InvalidOperationException(Translator.Tr("Only Task macrofilters can be converted to Step."));
            if (variants.Any(variant => variant.Outputs.Any(output => output.IsConnected && output.ConnectionMode.IsConditionalOrOptional)))
                throw new InvalidOperationException(Translator.Tr("Conditional and optional connections are not allowed for outputs of Step macrofilters."));
            var firstVariant = variants.First();
            var badSection = firstVariant.Sections.Any(s => s != firstVariant.SectionProcessing && s.Instances.Count != 0);
            if (badSection)
                throw new InvalidOperationException(Translator.Tr("Unable to convert macrofilter which contains filters in sections other than execution."));

            return true;
        }

        public void ConvertToStep()
        {
            CanBeConvertedToStep();

            ChangeService.BeginTransaction("Convert Macrofilter to Step");
            try
            {
                SetStructure(MacroStructure.Step);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        public bool CanBeConvertedToVariantStep()
        {
            if (!IsValid)
                throw new InvalidOperationException(Translator.Tr("Cannot convert macrofilter containing invalid items."));
            if (IsStart)
                throw new InvalidOperationException(Translator.Tr("Cannot convert startup macrofilter to Variant Step Macrofilter."));
            if (IsRoot)
                throw new InvalidOperationException(Translator.Tr("Cannot perform macrofilter structure conversion on top level macrofilter."));
            if (structure != MacroStructure.Task && structure != MacroStructure.Step)
                throw new InvalidOperationException(Translator.Tr("Only Task and Step macrofilters can be converted to Step."));
            if (variants.Any(variant => variant.Outputs.Any(output => output.IsConnected && output.ConnectionMode.IsConditionalOrOptional)))
                throw new InvalidOperationException(Translator.Tr("Conditional and optional connections are not allowed for outputs of Variant Step macrofilters."));
            var firstVariant = variants.First();
            var badSection = firstVariant.Sections.Any(s => s != firstVariant.SectionProcessing && s.Instances.Count != 0);
            if (badSection)
                throw new InvalidOperationException(Translator.Tr("Unable to convert macrofilter which contains filters in sections other than execution."));
            return true;
        }

        public void ConvertToVariantStep(IForkablePort fork)
        {
            if (fork == null)
                throw new ArgumentNullException("fork");
            if (fork.ParentMacro != this || (!inputs.Contains(fork) && !registers.Contains(fork)))
                throw new ArgumentException("Invalid fork port specified.");

            CanBeConvertedToVariantStep();

            ChangeService.BeginTransaction();
            try
            {
                SetStructure(MacroStructure.VariantStep);
                SetFork(fork);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }
        
        internal void SetStructure(MacroStructure newStructure)
        {
            if (structure == newStructure)
                return;

            if (IsStart)
                throw new InvalidOperationException("Cannot convert structure type of a startup macrofilter.");
            if (IsRoot)
                throw new InvalidOperationException("Cannot convert structure type of a top level macrofilter.");

            var mainVariants = new List<MacrofilterVariant>();
            var errorVariants = new List<MacrofilterVariant>();
            foreach (var variant in variants)
            {
                if (variant.Structure == VariantStructure.ErrorHandler)
                    errorVariants.Add(variant);
                else
                    mainVariants.Add(variant);
            }

            if ((errorVariants.Count > 0 && structure != MacroStructure.Task) ||
                (mainVariants.Count != 1 && structure != MacroStructure.VariantStep))
            {
                throw new InvalidOperationException("Inconsistent variants state in macrofilter.");
            }

            if (mainVariants.Count != 1 ||
                (structure == MacroStructure.VariantStep && mainVariants[0].Label.IsDefault == false || Fork != null))
            {
                throw new InvalidOperationException("Cannot change type of variant step macrofilter.");
            }

            MacrofilterStructureChangeUndoAction undoHelper = null;
            if (ChangeService.IsUndoEngineActive)
                undoHelper = new MacrofilterStructureChangeUndoAction(this);

            if (newStructure == MacroStructure.VariantStep)
            {
                if (mainVariants[0].Label != VariantLabel.Default)
                    mainVariants[0].InternalSetLabel(VariantLabel.Default);
            }
            else
            {
                if (mainVariants[0].Label != VariantLabel.Nil)
                    mainVariants[0].InternalSetLabel(VariantLabel.Nil);
            }

            if (newStructure == MacroStructure.Task)
            {
                CreateStartingInstance();
            }
            else
            {
                if (HasStartingInstance)
                    RemoveInstance(StartingInstance);
                foreach (var variant in errorVariants)
                    RemoveVariant(variant);
            }

            structure = newStructure;
            ReValidateSourcePorts();
            RefreshFilterType();

            ParentProgram.CheckAllMacrofilterInstancesConsistency();
            ParentProgram.UpdateAllGlobalParametersWriteState();
            parent.NotifyChangeOfMacroInstances(this);

            if (undoHelper != null && ChangeService.IsUndoEngineActive)
            {
                ChangeService.UndoEngine.AddUndoAction(undoHelper);
            }
        }

        public void SetUseType(MacroUseType type)
        {
            if (useType == type)
                return;

            if (!Enum.IsDefined(typeof(MacroUseType), type))
                throw new ArgumentException("Invalid value of macrofilter use type.");

            if (type != MacroUseType.Normal && structure != MacroStructure.Task)
                throw new ArgumentException("Unable to change the use type of a non task macrofilter.");

            if ((IsMain || IsStart) && type != MacroUseType.WorkerTask)
                throw new ArgumentException("Unable to change the use type of a start or main macrofilter.");

            if (type != MacroUseType.Normal && Instances.Any(instance => !instance.IsGhostInstance && !instance.IsStartingInstance))
            {
                if (type == MacroUseType.WorkerTask)
                    throw new ArgumentException("Unable to convert a macrofiltrer with active instances in the program to Worker Task.");
                throw new ArgumentException("Unable to change the use type of a macrofiltrer with active instances in the program.");
            }

            if (type == MacroUseType.WorkerTask && (inputs.Count != 0 || outputs.Count != 0))
                throw new ArgumentException("Unable to convert a macrofilter with input/output ports to Worker Task.");

            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new MacrofilterUseTypeChangeUndoAction(this));

            useType = type;
            ChangeService.OnMacrofilterChanged(this);
        }

        public void SetWorkerTaskDisabled(bool disabled)
        {
            if (workerDisabled == disabled)
                return;

            if (disabled && (structure != MacroStructure.Task || useType != MacroUseType.WorkerTask))
                throw new InvalidOperationException("Unable to disable non worker task macrofilter.");

            ChangeService.BeginTransaction();
            try
            {
                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterPropertiesChangeUndoAction(this));
                workerDisabled = disabled;
                ChangeService.OnMacrofilterChanged(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        /// <summary>
        /// Sets the fork port of the macrofilter.
        /// </summary>
        /// <param name="port"></param>
        /// <exception cref="ArgumentException">The port does not belong to this Macrofilter.</exception>
        /// <exception cref="ArgumentException">Attempt to set fork of a non variant step macrofilter.</exception>
        public void SetFork(IForkablePort port)
        {
            if (fork == port)
                return;

            if ((port != null) && (port.ParentMacro != this))
                throw new ArgumentException("Cannot use a port from a different macrofilter as fork.");
            if (structure != MacroStructure.VariantStep && port != null)
                throw new ArgumentException("Cannot set fork port in non variant macrofilter.");
            
            ChangeService.BeginTransaction();
            try
            {
                MacrofilterPropertiesChangeUndoAction undoHelper = null;
                if (ChangeService.IsUndoEngineActive)
                    undoHelper = new MacrofilterPropertiesChangeUndoAction(this);

                IForkablePort oldFork = fork;
                InternalSetFork(port);
                if (oldFork != null)
                    oldFork.NotifyForkChange();
                RevalidateForkTypes();

                AssignForkPort();

                if (port != null)
                    SyncToForkTypeChange(port.DataType);

                if (undoHelper != null && ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(undoHelper);
                ChangeService.OnMacrofilterChanged(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        internal void SyncToForkTypeChange(PinDataType dataType)
        {
            foreach (var variant in variants)
            {
                variant.SyncToForkTypeChange(dataType);
            }
        }

        #endregion Macro property modifications

        #region Collecting hashes

        public void CollectHashes(List<string> hashList)
        {
            foreach (var instance in initializeSection.Instances)
            {
                foreach (var input in instance.Inputs)
                {
                    if (!string.IsNullOrEmpty(input.ExternalValue))
                        hashList.Add(input.ExternalValue);
                }
            }

            foreach (var variant in variants)
            {
                foreach (var inputsContainer in variant.InputsContainers)
                {
                    foreach (var input in inputsContainer.Inputs)
                    {
                        if (!string.IsNullOrEmpty(input.ExternalValue))
                            hashList.Add(input.ExternalValue);
                    }
                }
            }

            hashList.AddRange(inputs.Where(input => !string.IsNullOrEmpty(input.ExternalValue)).Select(input => input.ExternalValue));
            hashList.AddRange(outputs.Where(output => !string.IsNullOrEmpty(output.ExternalValue)).Select(output => output.ExternalValue));
            hashList.AddRange(registers.Where(register => !string.IsNullOrEmpty(register.ExternalValue)).Select(register => register.ExternalValue));
        }

        public void GenerateHashes(List<string> hashList, string filename)
        {
            foreach (var instance in initializeSection.Instances)
            {
                foreach (var input in instance.Inputs)
                {
                    if (!input.IsConnected && string.IsNullOrEmpty(input.ExternalValue) &&
                        input.DataType.IsValid && Amr.Type.CheckForBlobs(input.DefaultData))
                    {
                        input.ExternalValue = DataHelper.GenerateHash(hashList, filename, input.DataType);
                        hashList.Add(input.ExternalValue); // update list of already taken hashes
                    }
                }
            }
            
            foreach (var variant in variants)
            {
                foreach (var inputContainer in variant.InputsContainers)
                {
                    foreach (var input in inputContainer.Inputs)
                    {
                        if (!input.IsConnected && string.IsNullOrEmpty(input.ExternalValue) &&
                            input.DataType.IsValid && Amr.Type.CheckForBlobs(input.DefaultData))
                        {
                            input.ExternalValue = DataHelper.GenerateHash(hashList, filename, input.DataType);
                            hashList.Add(input.ExternalValue); // update list of already taken hashes
                        }
                    }
                }    
            }

            foreach (var input in inputs)
            {
                if (string.IsNullOrEmpty(input.ExternalValue) &&
                    input.DataType.IsValid && Amr.Type.CheckForBlobs(input.DefaultData))
                {
                    input.ExternalValue = DataHelper.GenerateHash(hashList, filename, input.DataType);
                    hashList.Add(input.ExternalValue); // update list of already taken hashes
                }
            }

            foreach (var register in registers)
            {
                if (register.DefaultData != null && string.IsNullOrEmpty(register.ExternalValue) &&
                    register.DataType.IsValid && Amr.Type.CheckForBlobs(register.DefaultData))
                {
                    register.ExternalValue = DataHelper.GenerateHash(hashList, filename, register.DataType);
                    hashList.Add(register.ExternalValue); // update list of already taken hashes
                }
            }

            foreach (var output in outputs)
            {
                if (string.IsNullOrEmpty(output.ExternalValue) && output.DefaultData != null &&
                    output.DataType.IsValid && Amr.Type.CheckForBlobs(output.DefaultData))
                {
                    output.ExternalValue = DataHelper.GenerateHash(hashList, filename, output.DataType);
                    hashList.Add(output.ExternalValue); // update list of already taken hashes
                }
            }
        }

        #endregion Collecting data for regenerating hashes

        #region Validity checks

        public IEnumerable<Connection> AllConnections
        {
            get { return variants.SelectMany(v => v.AllConnections);}
        }
        public IEnumerable<Connection> ForeignConnections
        {
            get { return variants.SelectMany(v => v.ForeignConnections); }
        }

        public bool IsValid
        {
            get
            {
                if (!initializeSection.IsValid())
                    return false;
                foreach (var variant in variants)
                {
                    if (!variant.IsValid)
                        return false;
                }
                return true;
            }
        }

        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
        {
            foreach (var input in inputs)
                foreach (var problem in input.GetIssues(levels))
                    yield return problem;
            foreach (var property in startPortProperties)
                foreach (var problem in property.GetIssues(levels))
                    yield return problem;
            foreach (var output in outputs)
                foreach (var problem in output.GetIssues(levels))
                    yield return problem;
            foreach (var variant in variants)
            {
                foreach (var issue in variant.GetIssues(levels))
                    yield return issue;
            }
            foreach (var issue in initializeSection.GetIssues(levels))
                yield return issue;
            foreach (var issue in initializeSection.Connections.SelectMany(issue => issue.GetIssues(levels)))
                yield return issue;
            foreach (var register in registers)
                foreach (var problem in register.GetIssues(levels))
                    yield return problem;
        }

        public bool HasExternalPorts()
        {
            foreach (var instance in this.EnumerateInstances(false))
            {
                foreach (var input in instance.Inputs)
                {
                    if (input.IsConnected && input.Connection.SourcePort is GlobalParameterBase &&
                        !(input.Connection.SourcePort is GlobalParameterPort) && !(input.Connection.SourcePort is LinkParameterPort))
                    {
                        return true;
                    }
                }
                foreach (var output in instance.Outputs)
                {
                    if (output.Connections.FirstOrDefault(c => c.DestinationPort is ExternalInputPort) != null)
                        return true;
                }
            }
            return false;
        }

        public bool HasIoInstances()
        {
            foreach (var instance in this.EnumerateInstances(false))
            {
                var macroClass = instance.FilterType as Macrofilter;
                if (macroClass != null)
                    continue;
                if (instance.IsIOFunction || instance.IsIOLoopGenerator)
                    return true;
            }
            return false;
        }

        public IEnumerable<IProgramProblem> InvalidItems
        {
            get { return GetIssues(ProgramProblemLevel.Question.AndHigher()); }
        }
        
        public IEnumerable<FilterInstance> UninstantiatedEnabledFilterInstances
        {
            get
            {
                foreach (var instance in this.EnumerateInstances(false))
                {
                    if (instance.IsUninstantiatedGenericFilter && !instance.IsEffectivelyDisabled)
                        yield return instance;
                }
            }
        }
        #endregion Validity checks
        
        #region Port accessors

        public IEnumerable<ILabelablePort> GetAvailableDataSources(FilterInstance filterInstance)
        {
            foreach (var port in
                    Variants.Distinct().SelectMany(variant => variant.LabelableStartPorts)
                        .Where(port => port.HasLabel))
            {
                bool duplicate = false;
                
                var expressionRepoItem = filterInstance?.FilterType as ExpressionRepoItem;
                if (expressionRepoItem != null && expressionRepoItem.Inputs.Where(i => !i.IsInternal)
                                                    .Select(i => i.AliasOrName.ToLower())
                                                        .Contains(port.DataSourceLabel))
                {
                    //hidden input for C or Runnable type, as they all have labels assigned
                    //while they don't use labelled ports for condition port
                    continue;
                }
                if (filterInstance != null)
                {
                    foreach (var prevPort in (
                                filterInstance.ParentVariant != null
                                    ? filterInstance.ParentVariant.InstancesWithInitialization.TakeWhile(
                                        instance => instance != filterInstance)
                                    : filterInstance.ParentSection.Instances.TakeWhile(
                                        instance => instance != filterInstance))
                                    .SelectMany(
                                        instance => instance.Outputs.Where(output => output.IsValid).Where(
                                                        output => output.IsConnected)))
                    {
                        if (port.DataSourceLabel == prevPort.DataSourceLabel)
                        {
                            duplicate = true;
                            break;
                        }
                    }
                }
                if (!duplicate)
                    yield return port;
            }
            if (filterInstance != null)
            {
                foreach (var port in
                        filterInstance.ParentSection.Instances.TakeWhile(instance => instance != filterInstance)
                            .SelectMany(instance => instance.Outputs.Where(output => output.IsValid))
                            .Where(output => output.IsConnected).Where(output => output.HasLabel))
                {
                    yield return port;
                }
            }
            else
            {
                foreach (var port in SectionInitialization.Instances.SelectMany(instance => instance.Outputs)
                    .Where(output => output.IsValid).Where(output => output.IsConnected)
                    .Where(output => output.HasLabel))
                {
                    yield return port;
                }
                foreach (var port in variants.SelectMany(variant => variant.Instances)
                    .SelectMany(instance => instance.Outputs.Where(output => output.IsValid))
                    .Where(output => output.IsConnected).Where(output => output.HasLabel))
                {
                    yield return port;
                }
            }
        }
        
        public VariantStartPort FindStartPort(string name)
        {
            var input = Inputs.FirstOrDefault(item => item.Name == name)?.Port;
            if (input != null)
                return input;
            var reg = registers.Find(register=> register.StartPort.Name == name);
            if (reg != null)
                return reg.StartPort.Port;
            var startPortProperty = FindStartPortProperty(name);
            if (startPortProperty != null)
                return startPortProperty.Port;
            return null;
        }

        public InputPort FindEndPort(string name, int variantIndex=0)
        {
            InputPort output = variants[variantIndex].Outputs.FirstOrDefault(item => item.Name == name);
            if (output != null)
                return output;
            var reg = registers.Find(register=> register.EndPort.Name == name);
            if (reg != null)
                return reg.EndPort.Variants[variantIndex];
            output = Variants[variantIndex].FindEndPortProperty(name);
            if (output != null)
                return output;
            return null;
        }

        #endregion Port accessors

        #region Identifier manipulation

        /// <summary>Ensures that the out port's identifier is generated if needed.</summary>
        /// <remarks>
        /// This method doesn't automatically generate the variable so that newly created objects don't use up anything.
        /// Identifiers are necessary for connections in macrofilters. Forcing this information improves interaction
        /// between various parts of the software.
        /// </remarks>
        public void EnsureIdentifiersPresent()
        {
            foreach (var instance in this.EnumerateInstances(false))
            {
                foreach (var output in instance.Outputs)
                {
                    if (output.IsConnected)
                        output.EnsureHasIdentifier();
                }
            }
        }

        /// <summary>
        /// Returns the source port with given identifier, assuming it's in the macrofilter
        /// Returns null if not found.
        /// </summary>
        public OutputPort FindIdentifierSourcePort(string identifier)
        {

            foreach (var filterInstance in initializeSection.Instances)
            {
                var port = filterInstance.FindOutputByIdentifier(identifier);
                if (port != null)
                    return port;
            }
            
            foreach (var variant in variants)
            {
                var startPort = variant.Inputs.FirstOrDefault(_input => _input.Identifier == identifier);
                if (startPort != null)
                    return startPort;
                var startRegister = variant.RegisterStartPorts.FirstOrDefault(_register=> _register.Identifier == identifier);
                if (startRegister != null)
                    return startRegister;
                
                var startPortProp = variant.FindStartPortProperty(identifier);
                if (startPortProp != null)
                    return startPortProp;

                foreach (var instance in variant.Instances)
                {
                    var port = instance.FindOutputByIdentifier(identifier);
                    if (port != null)
                        return port;
                }

                var endPort = Outputs.FirstOrDefault(_output => _output.Name == identifier);
                if (endPort != null)
                {
                    var inputPort = endPort.Variants[0];
                    if (inputPort != null && inputPort.Connection != null)
                        return inputPort.Connection.SourcePort;
                }
            }
            
            return null;
        }

        #endregion Identifier manipulation

        /// <summary>
        /// Indicates to upper layers that Program has been modified.
        /// </summary>
        internal ProgramChangeService ChangeService
        {
            get
            {
                if (parent == null)
                    return null;
                return parent.ChangeService;
            }
        }

        public void ValidateMacroAccess(IRepoItem item)
        {
            var macro = item as Macrofilter;
            if (macro != null && macro.Access == MacroAccess.Private && ParentModule != macro.ParentModule)
                throw new InvalidOperationException(string.Format(
                    "Adding private macrofilter \"{0}\" from module \"{1}\" to another module (\"{2}\") is not allowed.",
                    macro.Name, macro.ParentModule, ParentModule));
        }

        public bool CheckInstanceMacroLoop(IRepoItem item)
        {
            var macro = item as Macrofilter;
            if (macro == null)
                return false;
            if (macro == this)
                return true;
            return macro.IsUsingMacro(this);
        }

        #region Icon loading

        private Image LoadImageById(string id)
        {
            if (id == "@green")
            {
                if (IsWorkerTask)
                    return Properties.Resources.green_background_task_48px;
                if (Structure == MacroStructure.Step)
                    return Properties.Resources.green_macro_step_48px;
                if (Structure == MacroStructure.VariantStep)
                    return Properties.Resources.green_macro_variant_48px;
                if (Structure == MacroStructure.Task)
                    return Properties.Resources.green_macro_task_48px;
            }
            else if (id == "@red")
            {
                if (IsWorkerTask)
                    return Properties.Resources.red_macro_background_task_48px;
                if (Structure == MacroStructure.Step)
                    return Properties.Resources.red_macro_step_48px;
                if (Structure == MacroStructure.VariantStep)
                    return Properties.Resources.red_macro_variant_48px;
                if (Structure == MacroStructure.Task)
                    return Properties.Resources.red_macro_task_48px;
            }
            else if (id == "@blue")
            {
                if (IsWorkerTask)
                    return Properties.Resources.blue_macro_background_task_48px;
                if (Structure == MacroStructure.Step)
                    return Properties.Resources.blue_macro_step_48px;
                if (Structure == MacroStructure.VariantStep)
                    return Properties.Resources.blue_macro_variant_48px;
                if (Structure == MacroStructure.Task)
                    return Properties.Resources.blue_macro_task_48px;
            }
            return null;
        }

        private void loadIcon()
        {
            if (icon48 != null)
            {
                icon48.Dispose();
                icon48 = null;
            }
            if (privateIcon != null)
            {
                privateIcon.Dispose();
                privateIcon = null;
            }
            try
            {
                var image = LoadImageById(iconPath);
                if (image == null)
                {
                    if (string.IsNullOrEmpty(iconPath) || !File.Exists(iconPath))
                        return;
                    icon48 = Image.FromFile(iconPath);
                }
                else
                {
                    icon48 = image;
                }
                privateIcon = new Bitmap(icon48, new Size(16, 16));
                using (var g = Graphics.FromImage(privateIcon))
                {
                    g.DrawImage(
                        Properties.Resources._lock,
                        privateIcon.Width - Properties.Resources._lock.Width,
                        privateIcon.Height - Properties.Resources._lock.Height,
                        Properties.Resources._lock.Width,
                        Properties.Resources._lock.Height);
                }
            }
            catch
            {
                icon48 = null;
                privateIcon = null;
            }
        }
        #endregion Icon loading

        #region Fork support

        private void InternalSetFork(IForkablePort port)
        {
            if (port != null)
            {
                if (structure != MacroStructure.VariantStep)
                    throw new InvalidOperationException("Cannot set fork port in non variant macrofilter.");

                if (!inputs.Contains(port) && !registers.Contains(port))
                    throw new ArgumentException("Invalid fork. Only this macrofilter's inputs or registers are allowed.");

                if (!DataHelper.IsForkValid(port))
                {
                    throw new InvalidPortOperationException(
                            string.Format(Translator.Tr("{0} input of type {1} is not valid fork input."), port.Name,
                                    port.DataType.GetTypeName()), port.Name, port.DataType.GetTypeName());
                }
            }
            fork = port;
            AssignForkPort();
        }

        private void InternalSetFork(string forkName)
        {
            var forkPort = (IForkablePort)Inputs.FirstOrDefault(input => input.Name == forkName);
            if (forkPort == null)
            {
                forkPort = Registers.FirstOrDefault(register => register.Name == forkName);
            }
            if (forkPort == null)
            {
                throw new InvalidOperationException(string.Format(
                    "Invalid fork port name. " +
                    "Neither macrofilter port nor macrofilter register was found with name \"{0}\".", forkName));
            }
            InternalSetFork(forkPort);
        }

        #endregion Fork support

        #region Variant port computations

        public VariantableStartPort ForkVariantableStartPort
        {
            get
            {
                if (fork is MacrofilterInput)
                    return (MacrofilterInput)fork;
                if (fork is MacrofilterRegister)
                    return ((MacrofilterRegister) fork).StartPort;
                return null;
            }
        }

        public VariantStartPort ForkWithDroppedNullability
        {
            get
            {
                return ForkVariantableStartPort.PortWithDroppedNullability;
            }
        }

        public VariantStartPort GetForkForSection(MacrofilterVariantSection connectedSection)
        {
            if (connectedSection == null || connectedSection.SectionType != MacrofilterVariantSectionType.Initialize)
                return ForkWithDroppedNullability;
            if (fork == null)
                return null;
            return ForkVariantableStartPort.Port;
        }
        #endregion Variant port computations

        #region Fork data type and typed reinterpretation

        public IForkablePort Fork
        {
            get { return fork; }
        }

        public PinDataType ForkDataType
        {
            get
            {
                if (fork == null)
                    return null;
                return fork.DataType;
            }
        }

        public bool IsMultiVariant
        {
            get { return Structure == MacroStructure.VariantStep || variants.Count > 1; }
        }

        public MacrofilterVariant FindVariant(int index)
        {
            if (index < 0 || index >= variants.Count)
                return null;
            return variants[index];
        }

        public MacrofilterVariant FindVariant(string label)
        {
            return variants.FirstOrDefault(v => v.Label == label ||
                                                !v.Label.IsDefault && ForkDataType != null && v.Label.GetAmrValue(ForkDataType).ToString() == label);
        }
        
        public MacrofilterVariant FindVariant(VariantLabel label)
        {
            return variants.FirstOrDefault(v => v.Label == label);
        }

        public MacrofilterVariant FindActiveVariant()
        {
            foreach (var instance in Instances)
            {
                if (instance.ExecutorId != -1)
                {
                    if (instance.InitializeSectionInstances.Any(item => item.ExecutionResults.Executed))
                        return Variants.First();
                    foreach (var variant in Variants)
                    {
                        if (instance.OutputsBlockExecutionResults.Keys.Contains(variant.Label))
                        {
                            if (instance.OutputsBlockExecutionResults[variant.Label].Executed)
                                return variant;
                            if (instance.Variants[variant.Label].Any(item => item.ExecutionResults.Executed))
                                return variant;
                        }
                    }
                }
            }
            return null;
        }
        #endregion Variant support
        
        #region Utilities

        public bool IsUsingMacro(Macrofilter macro)
        {
            foreach (var instance in this.EnumerateInstances(false))
            {
                var instanceMacro = instance.FilterType as Macrofilter;
                if (instanceMacro != null)
                {
                    if (instanceMacro == this)
                        throw new InvalidOperationException(
                            string.Format("Program state error - macro \"{0}\" is using itself as instance.",
                                          Name));
                    if (instanceMacro == macro)
                        return true;
                    if (instanceMacro.IsUsingMacro(macro))
                        return true;
                }
            }
            return false;
        }

        public bool HasInstanceOf(IRepoItem type)
        {
            return
                this.EnumerateInstances(false).Any(filter => filter.FilterType == type);
        }

        public bool HasVariant(VariantLabel label)
        {
            return variants.Any(v => v.Label == label);
        }

        public PinDataType GetForkDataType(MacrofilterVariant variant, PinDataType testType = null)
        {
            var type = testType ?? fork.DataType;
            if (structure == MacroStructure.VariantStep && type.IsNillable)
            {
                if (!variant.Label.IsNil)
                {
                    if (!variant.Label.IsDefault || HasVariant(VariantLabel.Nil))
                        return type.GetBasicType();
                }
            }
            return type;
        }

        #endregion Utilities

        #region Deserialization

        public static Macrofilter DeserializeFromClipboard(Amr.Struct macroStruct, ProgramModule module)
        {
            var originalName = macroStruct["Name"].asString().ToString();
            if (!module.ParentProgram.IsMacroNameUnique(originalName))
                originalName = module.ParentProgram.GetNewUniqueMacroName(originalName);
            
            Macrofilter macro;
            var oldExternals = module.ParentProgram.Externals.ToList();

            module.ParentProgram.ChangeService.Suspend();
            try
            {
                macro = CreateMacroClassFromAmr(macroStruct, module.ParentProgram, module, false);

                macro.SetName(originalName);

                macro.LoadInstancesFromAmr(macroStruct);

                foreach (var variant in macro.Variants)
                {
                    foreach (var instance in variant.Instances)
                    {
                        foreach (var input in instance.Inputs)
                        {
                            input.ExternalValue = null; //ensure all hashes are regenerated
                            PortAttributesContainer.RecreateUniqueNames(input);
                        }
                    }
                }
                foreach (var input in macro.Inputs)
                    input.ExternalValue = null; //ensure all hashes are regenerated
                foreach (var reg in macro.Registers)
                {
                    reg.ExternalValue = null; //ensure all hashes are regenerated
                    foreach (var endPort in reg.EndPort.Variants)
                        endPort.ExternalValue = null; //ensure all hashes are regenerated
                }
                foreach (var output in macro.Outputs)
                {
                    output.ExternalValue = null; //ensure all hashes are regenerated
                    foreach (var endPort in output.Variants)
                        endPort.ExternalValue = null; //ensure all hashes are regenerated
                }
                
                macro.CreateInstance(null, true, false);
            }
            finally
            {                               
                module.ParentProgram.ChangeService.Resume();
            }
            
            foreach (var global in module.ParentProgram.Externals)
            {
                var globalParameter = global as GlobalParameterPort;
                if (globalParameter != null && !oldExternals.Contains(globalParameter))
                    module.ChangeService.OnGlobalParameterAdded(globalParameter);
            }

            module.ParentProgram.AddMacrofilter(macro);

            foreach (var conn in macro.ForeignConnections)
                module.ChangeService.OnConnectionAdded(conn);

            foreach (var input in macro.Inputs)
                PortAttributesContainer.RecreateUniqueNames(input);
            foreach (var output in macro.Outputs)
                PortAttributesContainer.RecreateUniqueNames(output);
            foreach (var reg in macro.Registers)
                PortAttributesContainer.RecreateUniqueNames(reg);

            return macro;
        }
        #endregion Deserialization

        #region Sections Visibility State

        private SectionsVisibility sectionsVisible;
        
        public SectionsVisibility SectionsVisibility
        {
            get { return sectionsVisible; }
            set
            {
                if (sectionsVisible == value) return;

                if (value != SectionsVisibility.Visible && !CanHideSections())
                {
                    throw new InvalidOperationException("Unable to hide sections with filters.");
                }

                InternalSetSectionVisibility(value);
            }
        }

        internal bool HasInstancesInSection(MacrofilterVariantSectionType type)
        {

            if (type == MacrofilterVariantSectionType.Initialize)
                return SectionInitialization.Instances.Any();

            return Variants.SelectMany(v => v.Sections.First(s => s.SectionType == type).Instances).Any();
        }

        internal void InternalSetSectionVisibility(SectionsVisibility newState)
        {
            ChangeService.BeginTransaction();
            ChangeService.OnMacrofilterSectionInitializeVisibleChanged(this);
            sectionsVisible = newState;
            ChangeService.EndTransaction();
        }

        public bool CanHideSections()
        {
            return
                !new[] {MacrofilterVariantSectionType.Initialize, MacrofilterVariantSectionType.Finalize}.Any(
                    HasInstancesInSection);
        }

        internal bool IsSectionVisible(MacrofilterVariantSectionType type)
        {
            if (HasInstancesInSection(type))
                return true;

            if (this.SectionsVisibility == SectionsVisibility.Disabled)
                return type == MacrofilterVariantSectionType.Process;
            
            if (this.SectionsVisibility == SectionsVisibility.Autodetect)
            {
                if (Structure == MacroStructure.Task && type == MacrofilterVariantSectionType.Acquire)
                    return true;
                return type == MacrofilterVariantSectionType.Process;
            }
            
            return true;
        }

        #endregion Sections Visibility State

        #region ISiblingFinder Members

        public Macrofilter FindSibling(ProgramModel clonedModel)
        {
            return clonedModel.AllMacrofilters.First(macrofilter => macrofilter.Name == Name);
        }

        #endregion ISiblingFinder Members

        #region IDescribedItem Members

        public string Name { get { return name; } }

        public string ShortLocationDescription { get { return name; } } 

        public string FullLocationDescription
        {
            get { return name; }
        }

        public IDescribedItem ParentDescription
        {
            get { return parent; }
        }

        public string ItemType
        {
            get { return Translator.Tr(AmrTypeName); }
        }

        #endregion IDescribedItem Members

        #region Instance auto-mode control        

        private int modeAutomationSuspensionCounter = 0;
        internal bool IsModeAutomationSuspended
        {
            get
            {
                return modeAutomationSuspensionCounter > 0;
            }
        }

        public void SuspendModeAutomation()
        {
            if (modeAutomationSuspensionCounter < 0)
                modeAutomationSuspensionCounter = 0;
            modeAutomationSuspensionCounter++;
        }

        public void ResumeModeAutomation()
        {
            if (modeAutomationSuspensionCounter > 0)
                modeAutomationSuspensionCounter--;
        }

        public void RefreshInstanceModes()
        {
            SuspendModeAutomation();
            try
            {
                initializeSection.RefreshInstanceModes();
                foreach (var item in variants)
                {
                    item.RefreshInstanceModes();
                }
            }
            finally
            {
                ResumeModeAutomation();
            }
        }


        internal void SuspendFormulaInterfaceAutomations()
        {
            ModifyFormulaInterfaceAutomations(true);
        }

        internal void ResumeFormulaInterfaceAutomations()
        {
            ModifyFormulaInterfaceAutomations(false);
        }

        private void ModifyFormulaInterfaceAutomations(bool suspend)
        {
            foreach (var expressionFilter in SectionInitialization.Instances.Concat(Variants.SelectMany(v => v.Instances))
                    .Select(instance => instance.FilterType)
                    .OfType<ExpressionRepoItem>())
            {
                if (suspend)
                    expressionFilter.SuspendInterfaceAutomation();
                else
                    expressionFilter.ResumeInterfaceAutomation();
            }
        }
        #endregion Instance auto-mode control

        #region Execution support

        public void PrepareForExecution()
        {
            executorInputsBlockPtr = Executor.GetItemPointer(
                                        Name,
                                        0,
                                        ExecutorMapping.GetMacrofilterInputsIndex(this));
            executorRegisterInputsBlockPtr = Executor.GetItemPointer(
                Name,
                0,
                ExecutorMapping.GetRegisterInputsIndex(this));


            for (int i = 0; i < inputs.Count; i++)
            {
                inputs[i].PrepareForExecution(i);
            }
            for (int i = 0; i < registers.Count; i++)
            {
                registers[i].StartPort.PrepareForExecution(i);
            }

            var regStartProperties =
                startPortProperties.Where(sp => sp.BasePortType == MacrofilterStartPortProperty.StartPortSourceType.Register).ToList();
            var inputStartProperties =
                startPortProperties.Where(sp => sp.BasePortType == MacrofilterStartPortProperty.StartPortSourceType.Input).ToList();
            for (var i = 0; i < startPortProperties.Count; i++)
            {
                var index = -1;
                var macroClassProperty = startPortProperties[i];
                if (macroClassProperty.BasePortType ==
                    MacrofilterStartPortProperty.StartPortSourceType.Register)
                {
                    index = regStartProperties.IndexOf(macroClassProperty);
                    if (index != -1)
                        index += registers.Count;
                }
                else
                {
                    index = inputStartProperties.IndexOf(macroClassProperty);
                    if (index != -1)
                        index += inputs.Count;
                }
                macroClassProperty.PrepareForExecution(index);
            }
            for (int variantIndex = 0; variantIndex < variants.Count; variantIndex++)
            {
                variants[variantIndex].PrepareForExecution(variantIndex);
            }
            for (int j = 0; j < SectionInitialization.Instances.Count; j++)
            {
                SectionInitialization.Instances[j].PrepareForExecution(0);
            }
            for (int j = 0; j < instances.Count; j++)
            {
                instances[j].PrepareForExecution();
            }
        }

        internal void ResetExecutionState()
        {
            executorInputsBlockPtr = IntPtr.Zero;
            executorRegisterInputsBlockPtr = IntPtr.Zero;
            foreach (var instance in Instances)
            {
                instance.ResetPortsExecutionState();
                
            }
            foreach (var input in inputs)
            {
                input.ResetExecutionState();
            }
            foreach (var reg in registers)
            {
                reg.StartPort.ResetExecutionState();
            }
            foreach (var prop in startPortProperties)
            {
                prop.ResetExecutionState();
            }
            foreach (var variant in variants)
            {
                variant.ResetExecutionState();
            }
            foreach (var filter in SectionInitialization.Instances)
            {
                filter.ResetExecutionState();
            }
        }

        public static void DesynchronizeMacroInstanceResults(MacrofilterInstance macroInstance)
        {
            if (macroInstance == null || macroInstance.ExecutorId < 0)
                return;

            // Detaches all instances within macro from  direct inputs
            macroInstance.ResetPortsExecutionState();

            // Detaches instances within macro from outputs
            macroInstance.DesynchronizeOutputs();

            //Detach all external instances

            if (macroInstance.ParentInstance == null)
                return;

            if (macroInstance.MacrofilterClass.Outputs.Count == 0)
                return;

            if (macroInstance.ExecutionResults.Status != Executor.ItemStatus.INACTIVE)
                return;

            var variantLabel = macroInstance.ParentVariantLabel;

            foreach (var variant in macroInstance.ParentInstance.MacrofilterClass.Variants)
            {
                if (variantLabel.HasValue && variant.Label != variantLabel.Value)
                    continue;
                var allInstances =
                    variant.InstancesWithInitialization.SkipWhile(i => i != macroInstance.FilterInstance).ToList(); // take next variant instances

                if (allInstances.Count == 0)
                    continue;

                // Marks first instance to be desynchronized
                allInstances[0].SetDesynchronizationState(macroInstance.ParentInstance.ExecutorId);

                // checks if there are connected outputs in marked instance
                if (!allInstances[0].Outputs.Any(o => o.IsConnected))
                    continue;

                // all other instances (only if needed for desynchronization)
                foreach (var skippedInstance in allInstances.Skip(1))
                {
                    if (!skippedInstance.SetDesynchronizationState(macroInstance.ParentInstance.ExecutorId))
                        continue;
                    
                    var macro = skippedInstance.FilterType as Macrofilter;
                    if (macro == null)
                        continue;
                    
                    var innerInstance =
                        macro.Instances.FirstOrDefault(i => i.FilterInstance == skippedInstance);
                    
                    if (innerInstance != null)
                    {
                        DesynchronizeMacroInstance(innerInstance);
                    }
                }
            }

            DesynchronizeMacroInstanceResults(macroInstance.ParentInstance);

        }

        internal static void DesynchronizeMacroInstance(MacrofilterInstance instance)
        {
            if (instance == null || instance.ExecutorId < 0)
                return;

            // Detaches all instances within macro from  direct inputs
            instance.DesynchronizeInputs();
            
            instance.ResetPortsExecutionState();

            // Detaches instances within macro from outputs
            instance.DesynchronizeOutputs();

            instance.GetCorrespondingFilterInstance().SetDesynchronizationState(instance.ParentInstance.ExecutorId);

            //Detach all external instances
            foreach (var filter in instance.MacrofilterClass.EnumerateInstances(false))
            {
                if (filter.SetDesynchronizationState(instance.ExecutorId)) // do not propagate further, if filter already detach
                {
                    var macro = filter.FilterType as Macrofilter;
                    if (macro == null)
                        continue;
                    var macroInstance =
                        macro.Instances.FirstOrDefault(i => i.ParentInstance == instance);
                    if (macroInstance != null)
                    {
                        DesynchronizeMacroInstance(macroInstance);
                    }
                }
            }
        }

        public bool SyncExecutionResults()
        {
            bool result = false;
            foreach (var item in instances)
            {
                if (!item.IsGhostInstance && item.InitializedInExecutor)
                {
                    var macroClass = item.StartingMacrofilter;
                    if (macroClass != null)
                    {
                        if (macroClass.IsStart || macroClass.UseType != MacroUseType.Normal)
                        {
                            result |= item.SyncExecutionResults();
                        }
                    }
                }
            }
            return result;
        }

        #endregion Execution support

        #region Annotations: definition

        private string name;
        private ProgramModel parent;
        private string iconPath;
        private MacroAccess access;
        private bool releaseMemory;
        private MacroStructure structure;
        private MacroUseType useType;
        private IForkablePort fork = null;
        private ProgramModule parentModule;
        private bool workerDisabled;
        private DataSetInfo dataSet;

        internal int InstanceIdCounter = 0;
        internal int InstanceExecutorIdCounter = 0;
        
        /// <summary> 
        /// Ports of macrofilter internal closure
        /// </summary>
        private readonly List<MacrofilterInput> inputs = new List<MacrofilterInput>();
        private readonly List<MacrofilterOutput> outputs = new List<MacrofilterOutput>();

        private readonly List<MacrofilterRegister> registers = new List<MacrofilterRegister>();

        private readonly List<MacrofilterStartPortProperty> startPortProperties = new List<MacrofilterStartPortProperty>();

        /// <summary>
        /// Macrofilter variants collection
        /// </summary>
        private readonly List<MacrofilterVariant> variants = new List<MacrofilterVariant>();

        private Image icon48 = null;
        private Image privateIcon = null;

        private MacrofilterInitializeSection initializeSection;

        private IntPtr executorInputsBlockPtr = IntPtr.Zero;
        private IntPtr executorRegisterInputsBlockPtr = IntPtr.Zero;
        
        #endregion Annotations: definition

        private FilterType filterType;
        private bool isArrayExecutionAllowed = true;

        private class RepoItemEqualityComparer : IEqualityComparer<IRepoItem>
        {
            public bool Equals(IRepoItem x, IRepoItem y)
            {
                if (x == y)
                    return true;
                if (x == null || y == null)
                    return false;
                return x.Name == y.Name;
            }

            public int GetHashCode(IRepoItem obj)
            {
                return (obj?.Name?.GetHashCode()).GetValueOrDefault();
            }
        }
    }
}
