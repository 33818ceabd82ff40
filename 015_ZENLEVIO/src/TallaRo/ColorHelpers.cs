using System.Drawing;

namespace TallaRo.Controls
{
    public static class ColorHelpers
    {
        /// <summary>Mixes two colours: amount 0 gives the first, 1 the second.</summary>
        public static Color Blend(this Color color, Color other, float amount)
        {
            int Mix(int a, int b) => (int)(a + (b - a) * amount);
            return Color.FromArgb(Mix(color.A, other.A), Mix(color.R, other.R), Mix(color.G, other.G), Mix(color.B, other.B));
        }

        /// <summary>The colour with the given transparency in percent (0 opaque, 100 invisible).</summary>
        public static Color SetTransparency(this Color color, int percent)
        {
            return Color.FromArgb((int)(255 * (100 - percent) / 100f), color);
        }
    }
}
