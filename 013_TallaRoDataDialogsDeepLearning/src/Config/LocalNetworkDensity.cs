/*
 * Three density levels, Low, Medium and High, numbered 0 to 2.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum LocalNetworkDensity
    {
        Low, Medium, High
    }
}
