using System.Drawing;

namespace WelreVio.GridSearch.Properties
{
    /// <summary>
    /// The grid search window's icons: blank images of their sizes.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap del_16 => new Bitmap(16, 16);
        internal static Bitmap del_24 => new Bitmap(24, 24);
        internal static Bitmap del_all_24 => new Bitmap(24, 24);
        internal static Bitmap program_stop_small => new Bitmap(16, 16);
        internal static Bitmap training_start_small => new Bitmap(16, 16);
        internal static Bitmap training_resume_small => new Bitmap(16, 16);
        internal static Bitmap status_ok => new Bitmap(16, 16);
        internal static Bitmap status_fail => new Bitmap(16, 16);
        internal static Bitmap status_unknown => new Bitmap(16, 16);
    }
}
