using System.Drawing;

namespace DeepLearningEditor.Properties
{
    /// <summary>
    /// The start window's images: blank images of their sizes; the window icon is the system's application icon.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap info_48px => new Bitmap(48, 48);
        internal static Bitmap world_16x16 => new Bitmap(16, 16);
        internal static Icon Icon => (Icon)SystemIcons.Application.Clone();
    }
}
