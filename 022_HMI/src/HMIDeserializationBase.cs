using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using HMI.Data;

namespace HMI
{
	/// <summary>
	/// Reads an HMI definition. Each component is a &lt;Control Type="…" Name="…"&gt; element under
	/// &lt;Controls&gt;; its child elements are its property values (an extender property names its
	/// component in a Provider attribute), its &lt;Binding&gt; elements and its own &lt;Controls&gt;.
	/// A binding names a Property and Macro, Variant and Source (program to control), a Property
	/// and Variable (control to program), or an Event and Handler (a task macrofilter to run).
	/// </summary>
	public abstract class HMIDeserializationBase
	{
		/// <summary>
		/// Created components by name.
		/// </summary>
		protected Dictionary<string, IComponent> components = new Dictionary<string, IComponent>();

		private readonly Dictionary<XmlElement, IComponent> created = new Dictionary<XmlElement, IComponent>();
		private readonly List<Control> suspended = new List<Control>();

		protected abstract void AddComponentInputBinding(IComponent component, string propertyName, IComponent provider, string macroName, int variantIndex, string variable);
		protected abstract void AddComponentOutputBinding(IComponent component, string propertyName, IComponent provider, string variable);
		protected abstract void AddComponentEventBinding(IComponent component, string eventName, string handlerName);
		protected abstract Component CreateComponent(Type controlType, string name);
		protected abstract void LoadComponentDesignerAttributes(IComponent component, XmlNode node);

		public virtual void DeserializeControls(Control rootControl, XmlNode data)
		{
			PreloadControls(rootControl, data);
			InternalDeserializeControls(rootControl, data);
		}

		private static IEnumerable<XmlElement> ControlElements(XmlNode data)
		{
			return data.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Control");
		}

		/// <summary>
		/// Finds a type by its full name in the loaded assemblies (the HMI's own, the framework's and
		/// the user control libraries).
		/// </summary>
		public static Type FindType(string typeName)
		{
			Type type = Type.GetType(typeName, false);
			if (type != null)
				return type;
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Concat(new[] { typeof(Control).Assembly }))
			{
				type = assembly.GetType(typeName, false);
				if (type != null)
					return type;
			}
			throw new InvalidOperationException(String.Format("Unknown HMI control type \"{0}\".", typeName));
		}

		/// <summary>
		/// Creates every component of the definition first, so properties can refer to any of them.
		/// </summary>
		protected void PreloadControls(Control rootControl, XmlNode data)
		{
			foreach (XmlElement element in ControlElements(data))
			{
				string name = element.GetAttribute("Name");
				if (components.ContainsKey(name))
					throw new InvalidOperationException(String.Format("Component with name \"{0}\" already exists in HMI.", name));
				Component component = CreateComponent(FindType(element.GetAttribute("Type")), name);
				created.Add(element, component);
				components.Add(name, component);
				Control control = component as Control;
				if (control != null)
				{
					control.SuspendLayout();
					suspended.Add(control);
				}
				XmlElement children = element["Controls"];
				if (children != null)
					PreloadControls(control, children);
			}
		}

		protected void InternalDeserializeControls(Control parentControl, XmlNode data)
		{
			foreach (XmlElement element in ControlElements(data))
			{
				IComponent component = created[element];
				LoadComponentDesignerAttributes(component, element);
				foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
				{
					if (child.Name == "Controls" || child.Name == "Binding")
						continue;
					IComponent provider = child.HasAttribute("Provider") ? components[child.GetAttribute("Provider")] : null;
					PropertyDescriptor property = PropertyHelper.GetProperty(component, child.Name, provider);
					if (property == null)
						throw new InvalidOperationException(String.Format("Component \"{0}\" has no property \"{1}\".", element.GetAttribute("Name"), child.Name));
					DeserializeProperty(property, component, child);
				}
				Control control = component as Control;
				if (control != null && parentControl != null)
					parentControl.Controls.Add(control);
				XmlElement children = element["Controls"];
				if (children != null)
					InternalDeserializeControls(control, children);
				foreach (XmlElement binding in element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "Binding"))
					DeserializeBinding(component, binding);
			}
		}

		private void DeserializeBinding(IComponent component, XmlElement binding)
		{
			IComponent provider = binding.HasAttribute("Provider") ? components[binding.GetAttribute("Provider")] : null;
			string property = binding.GetAttribute("Property");
			if (binding.HasAttribute("Event"))
				AddComponentEventBinding(component, binding.GetAttribute("Event"), binding.GetAttribute("Handler"));
			else if (binding.HasAttribute("Variable"))
				AddComponentOutputBinding(component, property, provider, binding.GetAttribute("Variable"));
			else
				AddComponentInputBinding(component, property, provider,
					binding.HasAttribute("Macro") ? binding.GetAttribute("Macro") : "Main",
					binding.HasAttribute("Variant") ? int.Parse(binding.GetAttribute("Variant"), CultureInfo.InvariantCulture) : 0,
					binding.GetAttribute("Source"));
		}

		/// <summary>
		/// Sets the property from its element; nothing happens when either is missing. A property
		/// that refers to a component holds the component's name.
		/// </summary>
		public void DeserializeProperty(PropertyDescriptor property, object component, XmlElement node)
		{
			if (property == null || node == null)
				return;
			IComponent referenced;
			if (typeof(IComponent).IsAssignableFrom(property.PropertyType) && components.TryGetValue(node.InnerText, out referenced))
				property.SetValue(component, referenced);
			else
				SerializationCommon.DeserializeProperty(property, component, node);
		}

		/// <summary>
		/// Lets the loaded controls lay out, once the host has sized them.
		/// </summary>
		public void ResumeControlsLayout()
		{
			foreach (Control control in suspended)
				control.ResumeLayout(false);
			foreach (Control control in suspended)
				control.PerformLayout();
			suspended.Clear();
		}
	}

	/// <summary>
	/// Property values as XML text: through the property's type converter where it reads and
	/// writes text, otherwise as a base64 binary serialized object (Encoding="Binary").
	/// </summary>
	public static class SerializationCommon
	{
		public static bool SerializeProperty(PropertyDescriptor property, object component, XmlElement node)
		{
			object value = property.GetValue(component);
			if (value == null)
			{
				node.SetAttribute("Null", "True");
				return true;
			}
			TypeConverter converter = property.Converter;
			if (converter != null && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)) && !(value is Image))
			{
				node.InnerText = converter.ConvertToInvariantString(value);
				return true;
			}
			if (!value.GetType().IsSerializable)
				return false;
			BinarySerializeObject(node, value);
			return true;
		}

		public static void DeserializeProperty(PropertyDescriptor property, object component, XmlElement node)
		{
			object value;
			if (node.GetAttribute("Null") == "True")
				value = null;
			else if (node.GetAttribute("Encoding") == "Binary")
				value = BinaryDeserializeObject(node, property.PropertyType);
			else
				value = property.Converter.ConvertFromInvariantString(node.InnerText);
			property.SetValue(component, value);
		}

		public static void BinarySerializeObject(XmlElement node, object value)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(stream, value);
				node.SetAttribute("Encoding", "Binary");
				node.InnerText = Convert.ToBase64String(stream.ToArray());
			}
		}

		/// <summary>
		/// The object in the element's base64 text, or null when it is empty or of another type.
		/// </summary>
		public static object BinaryDeserializeObject(XmlElement node, Type type)
		{
			if (String.IsNullOrWhiteSpace(node.InnerText))
				return null;
			using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(node.InnerText)))
			{
				object value = new BinaryFormatter().Deserialize(stream);
				return type.IsInstanceOfType(value) ? value : null;
			}
		}
	}

	/// <summary>
	/// The HMI window's settings read from its definition.
	/// </summary>
	public struct HMIGlobalOptions
	{
		public static readonly Size DefaultClientSize = new Size(800, 600);

		public Size ClientSize;
		public HMIWindowMode WindowMode;
		public string WindowTitle;
		public Icon WindowIcon;
		public bool ToolsPanel;
		public bool ProgramController;
		public bool Console;
		public bool PreventWindowClose;
		public bool ScaleControlsOnDifferentDPI;
	}

	/// <summary>
	/// A window icon together with the bytes of its file, which is what is stored.
	/// </summary>
	[Serializable]
	public class HmiIcon : ISerializable
	{
		public HmiIcon(Icon icon, byte[] data)
		{
			Icon = icon;
			Data = data;
		}

		protected HmiIcon(SerializationInfo info, StreamingContext context)
		{
			Data = (byte[])info.GetValue("Data", typeof(byte[]));
			Icon = new Icon(new MemoryStream(Data));
		}

		public Icon Icon { get; private set; }
		public byte[] Data { get; private set; }

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Data", Data, typeof(byte[]));
		}
	}
}
