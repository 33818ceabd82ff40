/*
 * Four score kinds; Error is 0 and thus the default, not None.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    public enum ScoreType
    {
        Error,
        LogError,
        Accuracy,
        None
    }
}
