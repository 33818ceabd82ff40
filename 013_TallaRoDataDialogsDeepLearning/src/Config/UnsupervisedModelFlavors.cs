/*
 * Single-member flavor list, so Flavor1 (0) is also the default value.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public enum UnsupervisedModelFlavors
    {
        Flavor1
    }
}
