using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace HMI
{
	/// <summary>
	/// Tracks named components and saves or loads their HMIStatePortAttribute properties as XML.
	/// Each component gets one element under "HMIState", named after it.
	/// </summary>
	public class HMIStateManager: IStateManager
	{
		#region State saving and loading
		private class ComponentEntry
		{
			public string Name;
			public object Component;
		}

		/// <summary>
		/// All HMI components which are to be saved
		/// </summary>
		private List<ComponentEntry> components = new List<ComponentEntry>();

		/// <summary>
		/// Creates new instance of <see cref="HMIStateManager"/> for given HMI environment.
		/// </summary>
		/// <param name="projectFilePath">Path of the project file, used to determine the project directory.</param>
		/// <param name="rootControl">Root control of hosting HMI.</param>
		public HMIStateManager(string projectFilePath, Control rootControl)
		{
			if (rootControl == null)
				throw new ArgumentNullException("rootControl");
			this.rootControl = rootControl;
			try
			{
				// A blank path counts as none. Any failure resolving it also leaves
				// projectDirectory null.
				if (projectFilePath != null)
				{
					projectFilePath = projectFilePath.Trim();
					if (projectFilePath == String.Empty)
						projectFilePath = null;
				}
				if (projectFilePath != null)
					this.projectDirectory = Path.GetDirectoryName(Path.GetFullPath(projectFilePath));
				else
					this.projectDirectory = null;
			}
			catch
			{
				this.projectDirectory = null;
			}
		}

		public void AddComponent(string name, object component)
		{
			// Components without a name are never tracked, so their state is neither saved nor
			// loaded. A duplicate name throws.
			if (!String.IsNullOrEmpty(name))
			{
				if (components.Exists(i => i.Name == name))
					throw new InvalidOperationException(String.Format("Component with name \"{0}\" already exists in HMI.", name));
				components.Add(new HMIStateManager.ComponentEntry { Name = name, Component = component });
			}
		}

		/// <summary>
		/// Saves state of single component in given store node.
		/// </summary>
		private void SaveComponentState(string componentName, object component, XmlElement parentNode)
		{
			XmlElement targetNode = null;
			// Iterate over component's properties, save all properties marked with HMIStatePortAttribute.
			foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(component))
			{
				if (prop.Attributes[typeof(HMIStatePortAttribute)] != null)
				{
					// Create component node only when any port needs to be saved.
					if (targetNode == null)
					{
						targetNode = parentNode.OwnerDocument.CreateElement(componentName);
					}
					XmlElement propNode = targetNode.OwnerDocument.CreateElement(prop.Name);
					if (!SerializationCommon.SerializeProperty(prop, component, propNode))
						throw new InvalidOperationException(String.Format("Unable to store state of property \"{0}\" in component \"{1}\".", prop.Name, componentName));
					targetNode.AppendChild(propNode);
				}
			}
			if (targetNode != null && !targetNode.IsEmpty)
				parentNode.AppendChild(targetNode);
		}

		private void LoadComponentSate(object component, XmlElement componentNode)
		{
			foreach (PropertyDescriptor prop in TypeDescriptor.GetProperties(component))
			{
				if (prop.Attributes[typeof(HMIStatePortAttribute)] != null)
				{
					try
					{
						XmlElement propNode = null;
						if (componentNode != null)
							propNode = componentNode[prop.Name];
						// If the property element or the whole component element is missing, the
						// property is reset to its default rather than left unchanged.
						if (propNode != null)
							SerializationCommon.DeserializeProperty(prop, component, propNode);
						else
							prop.ResetValue(component);
					}
					catch (Exception e)
					{
						throw new InvalidOperationException(String.Format("Unable to load value of property \"{0}\". {1}", prop.Name, e.Message), e);
					}
				}
			}
		}

		/// <summary>
		/// Returns true when parent is an ancestor of control at any depth, and false for a null
		/// control. The walk stops at rootControl. For control→panel→root, parent root gives true
		/// on the second step, while root's own parent gives false.
		/// </summary>
		private bool IsParentedBy(Control control, Control parent)
		{
			while (control != null)
			{
				if (control.Parent == parent)
					return true;
				control = control.Parent;
				if (control == rootControl)
					break;
			}
			return false;
		}

		private bool IsParentedBy(object component, Control parent)
		{
			// Non-Control components give null here and so false. When a container is given, they
			// are skipped on save and load.
			return IsParentedBy(component as Control, parent);
		}

		/// <summary>
		/// Saves state of all managed components for given HMI.
		/// </summary>
		private XmlDocument SaveState(Control container)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("HMIState");
			document.AppendChild(root);
			// A null container means the whole HMI, so every tracked component is saved, Control
			// or not.
			if (container == null)
			{
				foreach (var entry in components)
					SaveComponentState(entry.Name, entry.Component, root);
			}
			else
			{
				foreach (var entry in components)
					// Save state of every component's port, but only when it is child of given container.
					if (IsParentedBy(entry.Component, container))
						SaveComponentState(entry.Name, entry.Component, root);
			}
			return document;
		}

		/// <summary>
		/// Loads state of previously saved components in given HMI.
		/// </summary>
		private void LoadState(XmlDocument document, Control container)
		{
			XmlElement root = document.DocumentElement;
			if (root == null || root.Name != "HMIState")
				throw new InvalidOperationException("HMI state document does not contain root element \"HMIState\".");
			// Components load in the order they were added. A failure stops the loop, and
			// components already loaded keep their new values.
			foreach (var entry in components)
			{
				if (container == null || IsParentedBy(entry.Component, container))
				{
					try
					{
					// The indexer returns null when the component has no element, which resets all
					// of its state ports.
					LoadComponentSate(entry.Component, root[entry.Name]);
					}
					catch (Exception ex)
					{
						throw new InvalidOperationException(String.Format("Failed to load state of component \"{0}\". {1}", entry.Name, ex.Message), ex);
					}
				}
			}
		}

		/// <summary>
		/// Saves state of all managed components for given container (only for components that are children of this
		/// container, recursively).
		/// </summary>
		/// <param name="fileName">File to save state</param>
		/// <param name="container">Container reference</param>
		public void SaveState(string fileName, Control container)
		{
			// The root control is mapped to null so that non-Control components are saved too.
			// StateSaved then receives null as well.
			if (container == rootControl)
				container = null;
			SaveState(container).Save(fileName);
			if (StateSaved != null)
				StateSaved.Invoke(fileName, container);
		}

		/// <summary>
		/// Loads state of previously saved state in given container (HMI component).
		/// </summary>
		public void LoadState(string fileName, Control container)
		{
			// The root control is mapped to null so that non-Control components are loaded too.
			// StateLoaded then receives null.
			if (container == rootControl)
				container = null;
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			LoadState(document, container);
			if (StateLoaded != null)
				StateLoaded.Invoke(fileName, container);
		}

		/// <summary>
		/// Occurs when a state of HMI components is loaded from file
		/// </summary>
		public event StateLoadEventHandler StateLoaded;

		/// <summary>
		/// Occurs when a state of HMI components is saved to file
		/// </summary>
		public event StateLoadEventHandler StateSaved;

		#endregion State saving and loading

		#region HMI Utility Methods

		private Control rootControl;
		private string projectDirectory;

		/// <summary>
		/// Gets the directory of the project file, or null when it is not known.
		/// </summary>
		public string ProjectDirectory
		{
			get { return projectDirectory; }
		}

		#endregion HMI Utility Methods
	}
}
