/*
 * Four comparison modes; None is 0 and so is the default value.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum ComparisionMethod
    {
        None,
        LargestIsBetter,
        SmallestIsBetter,
        DifferentAreWarning
    }
}
