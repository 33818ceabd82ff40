using System.Collections.Generic;
using System.Drawing;
using WelreVio.Program;

namespace WelreVio.Repository
{
    /// <summary>
    /// A filter type of the repository: native filters, macrofilters, formulas and the program's own blocks.
    /// </summary>
    public interface IRepoItem
    {
        string Name { get; }
        string Tip { get; }
        string UsageTip { get; }
        string Hints { get; }
        string Category { get; }
        string LibraryCategoryName { get; }
        string Tags { get; }
        RepoGroupDescription Group { get; }
        MacroAccess Access { get; }
        FilterType FilterType { get; }
        FilterKind FilterKind { get; }
        UserLevel UserLevel { get; }
        MacrofilterVariantSectionType? DefaultSection { get; }
        bool CanRerun { get; }
        bool IsTemplate { get; }
        bool IsValid { get; }
        bool IsGrabImage { get; }
        bool IsReversible { get; }
        bool IsArrayExecutionAllowed { get; }
        Image Icon16 { get; }
        Image Icon24 { get; }
        Image Icon32 { get; }
        Image Icon48 { get; }
        IList<IRepoInput> Inputs { get; }
        IList<IRepoOutput> Outputs { get; }
        IEnumerable<IRepoInput> AutoconnectableInputs { get; }
        bool CanUseInSection(MacrofilterVariantSectionType sectionType);
    }

    /// <summary>
    /// A port of a repository item.
    /// </summary>
    public interface IRepoPort
    {
        string Name { get; }
        string Tip { get; }
        PinDataType Type { get; }
        PortPropertyName Property { get; }
        PortDefaultHiddenState DefaultHiddenState { get; }
        bool IsValid { get; }
        IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem);
    }

    public interface IRepoInput : IRepoPort
    {
        Amr.Data DefaultData { get; }
        bool IsMandatory { get; }
        bool IsExpandedByDefault { get; }
        bool AllowedSingleton { get; set; }
        bool RequiresConditionalData { get; }
        AutoconnectHint AutoconnectHint { get; }
    }

    public interface IRepoOutput : IRepoPort
    {
        bool IsDiagnostic { get; }
        string[] PortsExpandedByDefault { get; }
        string[] PersistentProperties { get; }
        bool CanHideInResults { get; }
    }

    /// <summary>
    /// A filter group ("Name &lt;Option&gt;"): filters that differ only in one option and are shown as one.
    /// </summary>
    public class RepoGroupDescription
    {
        public static readonly RepoGroupDescription Empty = new RepoGroupDescription(string.Empty, string.Empty, false, string.Empty, string.Empty, string.Empty);

        public RepoGroupDescription(string name, string option, bool isDefault, string description, string shortName, string shortOption)
        {
            Name = name; Option = option; IsDefault = isDefault; Description = description; ShortName = shortName; ShortOption = shortOption;
        }

        public string Name { get; }
        public string Option { get; }
        public bool IsDefault { get; }
        public string Description { get; }
        public string ShortName { get; }
        public string ShortOption { get; }
        public bool IsEmpty => string.IsNullOrEmpty(Name);
    }
}
