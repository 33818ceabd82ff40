/*
 * Stop reasons, with None (0) as the default value.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    public enum StopReason
    {
        None,
        UserCancelled,
        StopConditionsMet,
        CancelPostTrainingInference,
        Abort
    }
}
