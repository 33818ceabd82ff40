using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Xml.Serialization;

using HMI;

namespace HMI.Controls
{
	/// <summary>
	/// Class representing CheckBox controll.
	/// Extents Microsoft.NET CheckBox class.
	/// </summary>
	[ToolboxBitmap(typeof(System.Windows.Forms.CheckBox))]
	public class CheckBox : System.Windows.Forms.CheckBox, IBooleanSourceControl
	{
		/// <summary>
		/// Initialize a new instance of the <see cref="CheckBox"/> class.
		/// </summary>
		public CheckBox()
		{
		}

		[HMIBrowsable(true)]
		[HMIPortProperty(HMIPortDirection.InOut), HMIStatePort]
		[Category("Appearance")]
		public new bool Checked
		{
			get { return base.Checked; }
			set { base.Checked = value; }
		}

		[HMIBrowsable(true)]
		[HMIPortProperty((HMIPortDirection)9)]
		public new bool Enabled
		{
			get { return base.Enabled; }
			set { base.Enabled = value; }
		}

		/// <summary>
		/// Maps the boolean source change event onto CheckedChanged, so the logger sees every check
		/// state change, including ones set by code.
		/// </summary>
		event EventHandler IBooleanSourceControl.ValueChanged
		{
			add { CheckedChanged += value; }
			remove { CheckedChanged -= value; }
		}

		/// <summary>
		/// Reads base.Checked directly so the logged value matches the event source.
		/// </summary>
		bool IBooleanSourceControl.GetValue()
		{
			return base.Checked;
		}
	}
}
