using System.Drawing;

namespace HMI.Properties
{
	/// <summary>
	/// The library's resources, embedded next to this file.
	/// </summary>
	internal class Resources
	{
		/// <summary>
		/// The default HMI window icon.
		/// </summary>
		internal static Icon AvseIcon
		{
			get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("HMI.Properties.AvseIcon.ico")); }
		}
	}
}
