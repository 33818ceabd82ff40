/*
 * Internal output kinds; NotSpecified is 0, the value a default instance holds.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    internal enum InferenceOutputType
    {
        NotSpecified,
        Single,
        Multiple,
        PerClass
    }
}
