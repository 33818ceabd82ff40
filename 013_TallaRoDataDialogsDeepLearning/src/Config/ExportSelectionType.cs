/*
 * Two export choices; AllClasses is an alias equal to All, so both are 0.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum ExportSelectionType
    {
        All,
        SelectedOnly,
        AllClasses = All
    }
}
