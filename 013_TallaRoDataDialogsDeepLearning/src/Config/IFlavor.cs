/*
 * Read-only description of a flavor: its name, a grayscale flag and an integer downsample level.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public interface IFlavor
    {
        string Name { get; }
        bool ToGrayscale { get; }
        int Downsample { get; }
    }
}
