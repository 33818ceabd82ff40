using System.Drawing;

namespace TallaRo.Data.Dialogs.Properties
{
    /// <summary>
    /// The icons of the data dialogs' region editor: blank images of their sizes.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap add => new Bitmap(16, 16);
        internal static Bitmap addAndMark => new Bitmap(16, 16);
        internal static Bitmap auto_mark => new Bitmap(16, 16);
        internal static Bitmap change_roi => new Bitmap(16, 16);
        internal static Bitmap copy => new Bitmap(16, 16);
        internal static Bitmap del_image => new Bitmap(16, 16);
        internal static Bitmap delete_16px => new Bitmap(16, 16);
        internal static Bitmap draw => new Bitmap(16, 16);
        internal static Bitmap export => new Bitmap(16, 16);
        internal static Bitmap export2 => new Bitmap(16, 16);
        internal static Bitmap exportAll => new Bitmap(16, 16);
        internal static Bitmap find => new Bitmap(16, 16);
        internal static Bitmap find_on => new Bitmap(16, 16);
        internal static Bitmap ghost_contour => new Bitmap(16, 16);
        internal static Bitmap grid_search => new Bitmap(16, 16);
        internal static Bitmap help_16px => new Bitmap(16, 16);
        internal static Bitmap import2 => new Bitmap(16, 16);
        internal static Bitmap importAll => new Bitmap(16, 16);
        internal static Bitmap label_classes => new Bitmap(32, 32);
        internal static Bitmap open_16 => new Bitmap(16, 16);
        internal static Bitmap results_tool => new Bitmap(32, 32);
        internal static Bitmap roi_tool => new Bitmap(32, 32);
        internal static Bitmap save_report => new Bitmap(16, 16);
        internal static Bitmap select_multiple => new Bitmap(16, 16);
        internal static Bitmap separator => new Bitmap(16, 16);
        internal static Bitmap split => new Bitmap(16, 16);
        internal static Bitmap warning_48px => new Bitmap(48, 48);
    }
}
