using TallaRo.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    /// <summary>
    /// Sizes in pixels written for 96 DPI, scaled to the screen.
    /// </summary>
    internal static class HighDPIExtensions
    {
        public static int Rescale(this int size) => HighDPIHelper.Rescale(size);
    }
}
