/*
 * A panel that also acts as a component container. It keeps components in a list, gives named ones
 * a RuntimeSite with an empty ServiceContainer, and disposes all of them when disposed itself.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace HMI
{
	/// <summary>
	/// This class provides simple Panel component that implements the component container protocol.
	/// </summary>
	public class RuntimePanel: Panel, IContainer
	{
		private List<IComponent> components;

		public RuntimePanel()
			: base()
		{
			this.components = new List<IComponent>();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				foreach (IComponent c in components)
				{
					c.Site = null;
					c.Dispose();
				}
				components.Clear();
			}
		}

		public System.ComponentModel.ComponentCollection Components
		{
			// Returns a snapshot, so later Add or Remove calls do not change a collection already
			// handed out.
			get { return new ComponentCollection(components.ToArray()); }
		}

		public void Add(IComponent component, string name)
		{
			// A null name skips the uniqueness check, which only compares against components that
			// have a site.
			if (name != null && components.Any(c => c.Site != null && c.Site.Name == name))
				throw new ArgumentException(String.Format("Component with name \"{0}\" already exists in the container", name));
			component.Site = new HMIRuntimeDeserialization.RuntimeSite(component, name, new ServiceContainer(), this);
			components.Add(component);
		}

		public void Add(IComponent component)
		{
			// Components added without a name get no site from this container.
			components.Add(component);
		}

		/// <summary>
		/// Removes the component from the container.
		/// </summary>
		/// <param name="component">The component to remove.</param>
		public void Remove(IComponent component)
		{
			components.Remove(component);
		}
	}
}
