using System.Drawing;

namespace GenicamKit.UI.Tools
{
    /// <summary>
    /// Helpers the device managers share.
    /// </summary>
    internal static class Common
    {
        /// <summary>
        /// A small downward arrow drawn at the right of a dropdown button.
        /// </summary>
        public static Bitmap CreateDropdownArrowImage()
        {
            Bitmap image = new Bitmap(TallaRo.Controls.HighDPIHelper.Rescale(7), TallaRo.Controls.HighDPIHelper.Rescale(4));
            using (Graphics g = Graphics.FromImage(image))
            {
                g.FillPolygon(SystemBrushes.ControlText, new[] { new Point(0, 0), new Point(image.Width, 0), new Point(image.Width / 2, image.Height) });
            }
            return image;
        }

        public static string TextToSafeFileName(string text) => FileInfo.EscapeFileName(text);
    }
}
