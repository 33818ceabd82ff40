/*
 * Names three kinds of advancement: Iteration, Batch and a catch-all Other.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    public enum AdvancementType
    {
        Iteration, Batch, Other
    }
}
