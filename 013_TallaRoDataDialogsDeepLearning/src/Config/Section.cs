/*
 * Three sections, General, Test and All, numbered 0 to 2.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum Section
    {
        General,
        Test,
        All
    }
}
