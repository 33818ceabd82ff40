using System;
using System.Drawing;

namespace TallaRo.Colors
{
    /// <summary>
    /// Colour arithmetic of the views: mixing two colours, darkening or lightening one, and the
    /// HTML form of a colour.
    /// </summary>
    public static class RGBColor
    {
        /// <summary>
        /// The colour that is the given share of the way from the first colour to the second.
        /// </summary>
        public static Color Blend(Color from, Color to, float amount)
        {
            int Mix(int a, int b) => (int)Math.Round(a + (b - a) * amount);
            return Color.FromArgb(Mix(from.A, to.A), Mix(from.R, to.R), Mix(from.G, to.G), Mix(from.B, to.B));
        }

        /// <summary>
        /// Multiplies the colour's channels by the factor (below 1 darkens), keeping them in range.
        /// </summary>
        public static Color Scale(this Color color, float factor)
        {
            int S(int v) => Math.Max(0, Math.Min(255, (int)Math.Round(v * factor)));
            return Color.FromArgb(color.A, S(color.R), S(color.G), S(color.B));
        }

        public static string AsHTMLColor(Color color) => string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
    }
}
