/*
 * Supplies a base for repository items that exist only to generate code. Subclasses give the
 * inputs, outputs, name and the GenerateInstance step, and every other IRepoItem member returns a
 * fixed neutral answer. Most members are implemented explicitly, so they are reachable only
 * through the interface, not through the class type. The nested DummyRepoInput and DummyRepoOutput
 * do the same for ports, and each finds its counterpart in another item by matching Name.
 */
using WelreVio.Program;
using WelreVio.Repository;

using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace WelreVio.CodeGeneration
{
    internal abstract class DummyRepoItem : IRepoItem
    {
        #region IRepoItem Members

        public abstract IList<IRepoInput> Inputs { get; }

        public abstract IList<IRepoOutput> Outputs { get; }

        public abstract string Name { get; }

        public abstract CodeNode GenerateInstance(FilterInstance instance, StructureNode parent);

        /// <summary>
        /// An iterator with only yield break, so callers always get an empty sequence, never null.
        /// </summary>
        IEnumerable<IRepoInput> IRepoItem.AutoconnectableInputs
        {
            get { yield break; }
        }

        /// <summary>
        /// No section restriction: the item is accepted in every section type.
        /// </summary>
        bool IRepoItem.CanUseInSection(MacrofilterVariantSectionType sectionType)
        {
            return true;
        }

        string IRepoItem.Category
        {
            get { return string.Empty; }
        }

        RepoGroupDescription IRepoItem.Group
        {
            get { return RepoGroupDescription.Empty; }
        }

        MacroAccess IRepoItem.Access
        {
            get { return MacroAccess.Private; }
        }

        string IRepoItem.Tip
        {
            get { return string.Empty; }
        }

        string IRepoItem.UsageTip
        {
            get { return string.Empty; }
        }

        public string Hints
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Unlike Category, Tip and UsageTip, which return empty strings, Tags and
        /// LibraryCategoryName return null, so readers of these must handle null.
        /// </summary>
        string IRepoItem.Tags
        {
            get { return null; }
        }

        string IRepoItem.LibraryCategoryName
        {
            get { return null; }
        }

        bool IRepoItem.CanRerun
        {
            get { return false; }
        }

        bool IRepoItem.IsTemplate
        {
            get { return false; }
        }

        /// <summary>
        /// Reported as a pure function with an unknown filter kind, an undefined user level and no
        /// default section.
        /// </summary>
        FilterType IRepoItem.FilterType
        {
            get { return FilterType.PureFunction; }
        }

        FilterKind IRepoItem.FilterKind
        {
            get { return FilterKind.UnknownFilter; }
        }

        UserLevel IRepoItem.UserLevel
        {
            get { return UserLevel.Undefined; }
        }

        MacrofilterVariantSectionType? IRepoItem.DefaultSection
        {
            get { return null; }
        }

        public bool IsGrabImage => false;

        public bool IsReversible => false;
        /// <summary>
        /// Get-only auto-property with no initializer: it reads false unless a constructor of this
        /// class assigns it.
        /// </summary>
        public bool IsArrayExecutionAllowed { get; }

        /// <summary>
        /// No icon is provided at any size; all four getters return null.
        /// </summary>
        Image IRepoItem.Icon16
        {
            get { return null; }
        }

        Image IRepoItem.Icon24
        {
            get { return null; }
        }

        Image IRepoItem.Icon32
        {
            get { return null; }
        }

        Image IRepoItem.Icon48
        {
            get { return null; }
        }

        bool IRepoItem.IsValid
        {
            get { return true; }
        }

        #endregion

        #region helper classes

        public abstract class DummyRepoInput : IRepoInput
        {
            #region IRepoInput Members

            public abstract PinDataType Type { get; }

            public abstract string Name { get; }

            Amr.Data IRepoInput.DefaultData
            {
                get { return null; }
            }

            bool IRepoInput.IsMandatory
            {
                get { return false; }
            }

            bool IRepoInput.IsExpandedByDefault
            {
                get { return false; }
            }

            /// <summary>
            /// The setter discards its value, so AllowedSingleton stays true whatever is assigned.
            /// </summary>
            bool IRepoInput.AllowedSingleton
            {
                get { return true; }
                set { }
            }

            PortPropertyName IRepoPort.Property
            {
                get { return PortPropertyName.Empty; }
            }

            string IRepoPort.Tip
            {
                get { return null; }
            }

            bool IRepoPort.IsValid
            {
                get { return true; }
            }

            /// <summary>
            /// The setter is a no-op here too, and the value is always false.
            /// </summary>
            public bool RequiresConditionalData
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            PortDefaultHiddenState IRepoPort.DefaultHiddenState
            {
                get { return PortDefaultHiddenState.Visible; }
            }

            /// <summary>
            /// Matches by Name using Enumerable.First, which throws InvalidOperationException when
            /// the other item has no input of that name; if names repeat, the first match wins.
            /// </summary>
            IRepoPort IRepoPort.GetCounterpartInOtherRepoItem(IRepoItem repoItem)
            {
                return repoItem.Inputs.First((input) => (input.Name == this.Name));
            }

            AutoconnectHint IRepoInput.AutoconnectHint
            {
                get { return AutoconnectHint.None; }
            }

            #endregion
        }

        public abstract class DummyRepoOutput : IRepoOutput
        {
            #region IRepoOutput Members

            public abstract PinDataType Type { get; }

            public abstract string Name { get; }

            bool IRepoOutput.IsDiagnostic
            {
                get { return false; }
            }

            /// <summary>
            /// Null rather than an empty array, here and for PersistentProperties.
            /// </summary>
            string[] IRepoOutput.PortsExpandedByDefault
            {
                get { return null; }
            }

            string[] IRepoOutput.PersistentProperties
            {
                get { return null; }
            }

            bool IRepoOutput.CanHideInResults
            {
                get { return true; }
            }

            PortPropertyName IRepoPort.Property
            {
                get { return PortPropertyName.Empty; }
            }

            string IRepoPort.Tip
            {
                get { return null; }
            }

            bool IRepoPort.IsValid
            {
                get { return true; }
            }

            PortDefaultHiddenState IRepoPort.DefaultHiddenState
            {
                get { return PortDefaultHiddenState.Visible; }
            }

            IRepoPort IRepoPort.GetCounterpartInOtherRepoItem(IRepoItem repoItem)
            {
                // Same lookup over outputs, with the same exception when no output has this Name.
                return repoItem.Outputs.First((output) => (output.Name == this.Name));
            }

            #endregion
        }

        #endregion
    }
}
