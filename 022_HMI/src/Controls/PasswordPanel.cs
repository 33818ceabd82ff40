using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace HMI.Controls
{
	/// <summary>
	/// A panel that knows the user logged in to it; it is unlocked while a user name is set.
	/// </summary>
	[HMIToolbox("Containers")]
	public class PasswordPanel : Panel
	{
		private string userName = string.Empty;

		[Browsable(false)]
		public event EventHandler Unlocked;

		[Browsable(false)]
		public event EventHandler Locked;

		[HMIBrowsable(true)]
		[HMIPortProperty(HMIPortDirection.Out)]
		[DefaultValue("")]
		public string UserName
		{
			get { return userName; }
			set
			{
				value = value ?? string.Empty;
				if (value == userName)
					return;
				userName = value;
				EventHandler handler = userName.Length > 0 ? Unlocked : Locked;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public bool IsLocked
		{
			get { return userName.Length == 0; }
		}
	}
}
