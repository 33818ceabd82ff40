/*
 * Provides a base for filter types that build their own ports. It maps IRepoItem onto abstract
 * members for inputs, outputs, serialization and cloning, plus fixed defaults such as public
 * access and empty tips. An item is tied to one FilterInstance, and through that instance it
 * reaches the change service, resyncing and change notification. The autoconnectable inputs are
 * computed once and cached until ResyncInterface with ModifyInputs or OnInputsChanged clears them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using WelreVio.Program.Autoconnect;
using WelreVio.ProgramAnalysis;
using WelreVio.Expressions;
using WelreVio.Repository;

namespace WelreVio.Program
{
    public abstract class CustomFilterType : IRepoItem
    {
        public abstract WelreVio.Repository.FilterKind FilterKind { get; }
        protected abstract IList<IRepoInput> InternalGetInputs();
        protected abstract IList<IRepoOutput> InternalGetOutputs();
        protected internal abstract void ChangeUserType(PinDataType oldType, PinDataType newType);
        public abstract Amr.Struct ToAmr();
        public abstract CustomFilterType Clone(FilterInstance newInstance);

        /// <summary>
        /// Computed on first use and kept until cleared. A subclass that changes its inputs must
        /// clear the cache, or autoconnect works from the old set.
        /// </summary>
        IEnumerable<IRepoInput> IRepoItem.AutoconnectableInputs => autoconnectableInputs ??= InternalGetInputs().GetMainInputs();
        IList<IRepoInput> IRepoItem.Inputs => InternalGetInputs();
        IList<IRepoOutput> IRepoItem.Outputs => InternalGetOutputs();
        MacroAccess IRepoItem.Access => MacroAccess.Public;
        string IRepoItem.UsageTip => string.Empty;
        string IRepoItem.Hints => string.Empty;
        public RepoGroupDescription Group => RepoGroupDescription.Empty;
        public bool IsGrabImage => false;
        public bool IsReversible => false;
        public FilterInstance Instance => instance;

        /// <summary>
        /// Is null while no instance is attached, which is why callers use null-conditional calls
        /// for transactions.
        /// </summary>
        public ProgramChangeService ChangeService => instance?.ChangeService;

        /// <summary>
        /// Does nothing without an instance or when the instance has no filter type. Otherwise it
        /// asks the instance to rebuild its ports from its current type and type parameter.
        /// </summary>
        protected internal void ResyncInstance()
        {
            if (instance?.FilterType != null)
                instance.ResyncInstanceToRepoType(instance.FilterType, instance.TypeParam);
        }

        /// <summary>
        /// Unlike ResyncInstance, this checks only the instance and not its change service.
        /// </summary>
        protected internal void NotifyInstanceChange()
        {
            if (instance != null)
                instance.ChangeService.OnInstanceChanged(instance);
        }

        /// <summary>
        /// Setting the same instance again is accepted. Replacing an existing parent, or clearing
        /// it with null, throws unless allowOverwrite is true.
        /// </summary>
        internal void SetParentInstance(FilterInstance instance, bool allowOverwrite)
        {
            if (!allowOverwrite && this.instance != null && !ReferenceEquals(this.instance, instance))
                throw new InvalidOperationException("Attempt was made to set the repo item parent on an item with parent instance already set.");
            this.instance = instance;
        }

        /// <summary>
        /// Looks in the Filters folder under the application base directory. A missing file or any
        /// load error gives null instead of an exception.
        /// </summary>
        protected internal static Image LoadFilterIcon(String imageFileName)
        {
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                        "Filters",
                                        imageFileName);
                return File.Exists(path) ? Image.FromFile(path) : null;
            }
            catch
            {
                return null;
            }
        }

        public virtual String Name => String.Empty;
        public virtual String Tip => String.Empty;
        public virtual String Category => String.Empty;
        public virtual String LibraryCategoryName => String.Empty;
        public virtual String Tags => String.Empty;
        public virtual UserLevel UserLevel => UserLevel.Basic;
        public virtual MacrofilterVariantSectionType? DefaultSection => null;
        public virtual bool CanRerun => true;
        public virtual bool IsTemplate => false;

        public virtual WelreVio.Repository.FilterType FilterType => WelreVio.Repository.FilterType.PureFunction;

        bool IRepoItem.CanUseInSection(MacrofilterVariantSectionType sectionType)
        {
            return CanUseInSection(sectionType);
        }

        protected virtual bool CanUseInSection(MacrofilterVariantSectionType sectionType)
        {
            return true;
        }

        /// <summary>
        /// Valid only if every input and every output reports valid; an item with no ports is
        /// valid.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                foreach (var input in InternalGetInputs())
                {
                    if (!input.IsValid)
                        return false;
                }
                foreach (var output in InternalGetOutputs())
                {
                    if (!output.IsValid)
                        return false;
                }
                return true;
            }
        }

        public virtual bool IsArrayExecutionAllowed { get; }

        public virtual IList<SingleFilterSynchroRepoPortsSet> SynchonizedArraysPortSets => new List<SingleFilterSynchroRepoPortsSet>();

        public virtual Image Icon16 => null;

        public virtual Image Icon24 => null;

        public virtual Image Icon32 => null;

        public virtual Image Icon48 => null;

        /// <summary>
        /// Only the ModifyInputs flag clears the cached autoconnectable inputs; other flags change
        /// nothing here.
        /// </summary>
        public virtual void ResyncInterface(InterfaceChanges allowedChanges)
        {
            if ((allowedChanges & InterfaceChanges.ModifyInputs) != 0)
                autoconnectableInputs = null;
        }

        protected void OnInputsChanged()
        {
            autoconnectableInputs = null;
        }

        /// <summary>
        /// Set by SetParentInstance, or directly by subclasses, as Clone does.
        /// </summary>
        protected FilterInstance instance;
        private IList<IRepoInput> autoconnectableInputs;
    }
}
