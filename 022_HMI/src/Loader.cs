using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using HMI.Controls;
using HMI.Data;
using System.Drawing;
using System.Reflection;
using System.Xml.Serialization;
using Amr;
using String = System.String;
using HMI.Properties;
using System.Globalization;
using TallaRo.Controls;

namespace HMI
{
	public static class Loader
	{
		private static HmiIcon defaultHmiIcon;

		public static HmiIcon DefaultHmiIcon
		{
			get
			{
				if (defaultHmiIcon == null)
				{
					Icon icon = Resources.AvseIcon;
					using (MemoryStream ms = new MemoryStream())
					{
						icon.Save(ms);
						defaultHmiIcon = new HmiIcon(icon, ms.ToArray());
					}
				}
				return defaultHmiIcon;
			}
		}

		public const string DefaultWindowTitle = "Inspection Studio - %projectpath%";

		public static void LoadHMI(XmlDocument data, Control parentControl, HMIDeserializationBase deserializer, ref HMIGlobalOptions options)
		{
			options = default(HMIGlobalOptions);
			XmlElement root = data.DocumentElement;
			if (root == null || root.Name != "HMI")
				throw new ApplicationException("No main \"HMI\" element in hmi definition file.");
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(parentControl);
			options.ClientSize = getSetting(root, "ClientSize", HMIGlobalOptions.DefaultClientSize);
			options.WindowMode = getSetting(root, "WindowMode", HMIWindowMode.WindowedSizeable);
			options.WindowTitle = getStringSetting(root, "WindowTitle", DefaultWindowTitle);
			options.WindowIcon = getIconSetting(root, "WindowIcon", DefaultHmiIcon);
			options.ToolsPanel = getBoolSetting(root, "ToolbarVisible", true);
			options.ProgramController = getBoolSetting(root, "ProgramControllerVisible", true);
			options.Console = getBoolSetting(root, "ConsoleEnabled", true);
			options.PreventWindowClose = getBoolSetting(root, "PreventWindowClose", false);
#if !AVSE_COMMON_CONTROL_SCALING
			options.ScaleControlsOnDifferentDPI = getBoolSetting(root, "ScaleControlsOnDifferentDPI", true);
#endif

			deserializer.DeserializeProperty(props["Font"], parentControl, root["Font"]);
			deserializer.DeserializeProperty(props["BackColor"], parentControl, root["BackColor"]);
			deserializer.DeserializeProperty(props["ForeColor"], parentControl, root["ForeColor"]);
			deserializer.DeserializeProperty(props["BackgroundImage"], parentControl, root["BackgroundImage"]);
			deserializer.DeserializeProperty(props["BackgroundImageLayout"], parentControl, root["BackgroundImageLayout"]);



			XmlElement controlsNode = root["Controls"];
			if (controlsNode != null)
			{
				deserializer.DeserializeControls(parentControl, controlsNode);
			}
		}


#if !AVSE_COMMON_CONTROL_SCALING

		/// <summary>
		/// The function reads the "RelativeDPI" attribute value of provided <paramref name="hmiNode"/> and rescales
		/// children of the <paramref name="parentControl"/> according to the recorded non-zero "RelativeDPI". If the
		/// attribute is not found, does nothing.
		/// </summary>
		/// <param name="hmiNode">The 'HMI' node with "RelativeDPI" attribute present.</param>
		/// <param name="parentControl">The parent control expected to have positioned children.</param>
		public static float PerformDPIScaling(XmlElement hmiNode, Control parentControl)
		{
			float dpiScale = 1.0f;
			// Calculate DPI scale.
			XmlAttribute relativeDPIAttribute = hmiNode.Attributes["RelativeDPI"];
			if (relativeDPIAttribute != null)
			{
				try
				{
					float savedDPI = float.Parse(relativeDPIAttribute.InnerXml, CultureInfo.InvariantCulture);
					dpiScale = HighDPIHelper.RelativeDPI / savedDPI;
				}
				catch (Exception) { }
			}
			// Scale controls only on mismatched non empty HMI.
			if (dpiScale != 1.0f)
				parentControl.Scale(new SizeF(dpiScale, dpiScale));
			return dpiScale;
		}

#endif

		#region HMI Setting Utils

		private static T getSetting<T>(XmlElement node, string name, T defaultValue)
		{
			XmlNode n = node[name];
			if (n == null)
				return defaultValue;
			TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
			if (converter == null || !converter.CanConvertFrom(typeof(string)))
				return defaultValue;
			try
			{
				return (T)converter.ConvertFromInvariantString(n.InnerText);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		private static string getStringSetting(XmlElement node, string name, string defaultValue)
		{
			XmlNode n = node[name];
			return n == null ? defaultValue : n.InnerText;
		}

		private static Icon getIconSetting(XmlElement node, string name, HmiIcon defaultValue)
		{
			XmlElement n = node[name];
			if (n == null)
				return defaultValue.Icon;
			HmiIcon icon = (HmiIcon)SerializationCommon.BinaryDeserializeObject(n, typeof(HmiIcon));
			if (icon == null)
				return defaultValue.Icon;
			return icon.Icon;
		}

		private static bool getBoolSetting(XmlElement node, string name, bool defaultValue)
		{
			XmlNode n = node[name];
			if (n == null)
				return defaultValue;
			bool val;
			if (!bool.TryParse(n.InnerText, out val))
				return defaultValue;
			return val;
		}

		#endregion

		public static HMIRuntimeBindingManager CreateAutoViewHMI(Control parent, string desc, ProgramAnalyzer programAnalyzer)
		{
			if (String.IsNullOrEmpty(desc))
				throw new ArgumentException("Empty auto view description string.");
			if (programAnalyzer == null)
				throw new ArgumentNullException("programAnalyzer");

			string[] identifiers = desc.Split(';');
			int usedCount = Math.Min(identifiers.Length, 17);

			// Create view 2d control
			View2DBox view2d = new View2DBox();
			List<InputPropertyBinder> inputBinders = new List<InputPropertyBinder>();
			for (int i = 0; i < usedCount; ++i)
			{
				int filterIndex;
				string portName;
				programAnalyzer.FindIdentifierSource("Main", identifiers[i].Trim(), 0, out filterIndex, out portName);
				InputPropertyBinder binder = new InputPropertyBinder("Main", 0, filterIndex, portName);
				string property = (i == 0) ? "Image" : String.Format("Data{0}", i);
				binder.AddComponent(view2d, property, null);
				inputBinders.Add(binder);
			}

			// Configure view
			view2d.BackColor = Color.FromArgb(20, 20, 20);
			view2d.Dock = DockStyle.Fill;
			view2d.InitialSizeMode = ZoomingVideoBoxSizeMode.FullSize;

			parent.SuspendLayout();
			parent.Controls.Add(view2d);
			parent.ResumeLayout(false);
			parent.PerformLayout();

			return new HMIRuntimeBindingManager(
				inputBinders,
				new OutputPropertyBinder[0]
			);
		}
	}
}
