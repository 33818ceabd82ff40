using System.Drawing;

namespace TallaRo.Data.Dialogs.Properties
{
	/// <summary>The images the designers show, in their plainest form: blank images of the sizes used.</summary>
	internal static class Resources
	{
		/// <summary>The icon of the model definition help.</summary>
		internal static Bitmap CreateModel => new Bitmap(32, 32);

		/// <summary>The icon of the designers' hints.</summary>
		internal static Bitmap info_48px => new Bitmap(48, 48);
	}
}
