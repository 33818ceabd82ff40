using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning.Properties
{
    /// <summary>
    /// The deep-learning editor's icons: blank images of their sizes.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Arrow => new Bitmap(16, 16);
        internal static Bitmap Brush => new Bitmap(16, 16);
        internal static Bitmap Ellipse => new Bitmap(16, 16);
        internal static Bitmap Rectangle => new Bitmap(16, 16);
        internal static Bitmap addPoint => new Bitmap(16, 16);
        internal static Bitmap adjustToContent => new Bitmap(16, 16);
        internal static Bitmap auto_mark => new Bitmap(16, 16);
        internal static Bitmap classes_tool => new Bitmap(32, 32);
        internal static Bitmap classify => new Bitmap(16, 16);
        internal static Bitmap clear => new Bitmap(16, 16);
        internal static Bitmap cumulativeHistogram => new Bitmap(16, 16);
        internal static Bitmap del_24 => new Bitmap(24, 24);
        internal static Bitmap delete => new Bitmap(16, 16);
        internal static Bitmap draw => new Bitmap(16, 16);
        internal static Bitmap export => new Bitmap(16, 16);
        internal static Bitmap heatmap => new Bitmap(16, 16);
        internal static Bitmap heatmap_contour => new Bitmap(16, 16);
        internal static Bitmap import => new Bitmap(16, 16);
        internal static Bitmap importAll => new Bitmap(16, 16);
        internal static Bitmap indicator_cell => new Bitmap(16, 16);
        internal static Bitmap indicator_table => new Bitmap(16, 16);
        internal static Bitmap label_classes => new Bitmap(32, 32);
        internal static Bitmap minus => new Bitmap(16, 16);
        internal static Bitmap none_icon => new Bitmap(16, 16);
        internal static Bitmap open_32 => new Bitmap(32, 32);
        internal static Bitmap plus => new Bitmap(16, 16);
        internal static Bitmap preprocessing => new Bitmap(16, 16);
        internal static Bitmap rectangle_add => new Bitmap(16, 16);
        internal static Bitmap rectangle_remove => new Bitmap(16, 16);
        internal static Bitmap removePoint => new Bitmap(16, 16);
        internal static Bitmap resize => new Bitmap(16, 16);
        internal static Bitmap results_tool => new Bitmap(32, 32);
        internal static Bitmap score_down => new Bitmap(16, 16);
        internal static Bitmap score_equal => new Bitmap(16, 16);
        internal static Bitmap score_up => new Bitmap(16, 16);
        internal static Bitmap score_warning => new Bitmap(16, 16);
        internal static Bitmap select => new Bitmap(16, 16);
        internal static Bitmap select_multiple => new Bitmap(16, 16);
        internal static Bitmap select_none => new Bitmap(16, 16);
        internal static Bitmap select_single => new Bitmap(16, 16);
        internal static Bitmap split => new Bitmap(16, 16);
        internal static Bitmap thresholdHandleLower => new Bitmap(9, 9);
        internal static Bitmap thresholdHandleLowerOff => new Bitmap(9, 9);
        internal static Bitmap thresholdHandleUpper => new Bitmap(9, 9);
        internal static Bitmap thresholdHandleUpperOff => new Bitmap(9, 9);
        internal static Bitmap zoomInIcon => new Bitmap(16, 16);
        internal static Bitmap zoomOutIcon => new Bitmap(16, 16);
    }
}
