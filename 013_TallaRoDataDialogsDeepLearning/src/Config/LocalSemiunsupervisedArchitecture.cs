/*
 * Five architecture identifiers numbered 0 to 4; DetectAnomalies1LocalLow is the default.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum LocalSemiunsupervisedArchitecture
    {
        DetectAnomalies1LocalLow,
        DetectAnomalies1LocalMedium,
        DetectAnomalies1LocalHigh,
        DetectAnomalies3,
        DetectAnomalies4
    }

}
