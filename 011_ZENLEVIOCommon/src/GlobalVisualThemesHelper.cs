using System.Collections.Generic;
using System.Drawing;

namespace ZENLEVIO.Common
{
    public enum SkinPartState
    {
        Normal,
        Hover,
        Disabled
    }

    /// <summary>
    /// One drawable part of a visual theme, such as a scroll bar's track or thumb.
    /// </summary>
    public interface ISkinPartRenderer
    {
        void DrawBackground(Graphics g, Rectangle rect, SkinPartState state);
    }

    /// <summary>
    /// A control that reloads its theme parts when the theme changes.
    /// </summary>
    public interface IThemeChangeListener
    {
        void ThemeChanged();
    }

    /// <summary>
    /// The program's visual theme. No theme (skin) is installed with this program, so the theme
    /// stays off and controls draw themselves with their fallback code.
    /// </summary>
    public static class GlobalVisualThemesHelper
    {
        private static readonly List<IThemeChangeListener> listeners = new List<IThemeChangeListener>();

        public static bool IsDRAMEVANThemeEnabled => false;

        /// <summary>
        /// The part of the current theme with the given name; with no theme there is none.
        /// </summary>
        public static ISkinPartRenderer GetThemePart(string name) => null;

        public static void RegisterThemeChangeListener(IThemeChangeListener listener)
        {
            lock (listeners)
                listeners.Add(listener);
        }

        public static void UnregisterThemeChangeListener(IThemeChangeListener listener)
        {
            lock (listeners)
                listeners.Remove(listener);
        }
    }
}
