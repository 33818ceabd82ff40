using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace HMI.Data
{
	/// <summary>
	/// Carries one filter output of the program into the control properties bound to it.
	/// </summary>
	public partial class InputPropertyBinder
	{
		private class Target
		{
			public IComponent Component;
			public PropertyDescriptor Property;
		}

		private readonly List<Target> targets = new List<Target>();

		public InputPropertyBinder(string macroName, int variantIndex, int filterInstanceIndex, string filterPortName)
		{
			MacroName = macroName;
			VariantIndex = variantIndex;
			FilterInstanceIndex = filterInstanceIndex;
			FilterPortName = filterPortName;
		}

		public string MacroName { get; private set; }
		public int VariantIndex { get; private set; }
		public int FilterInstanceIndex { get; private set; }
		public string FilterPortName { get; private set; }

		public void AddComponent(IComponent component, string propertyName, IComponent provider)
		{
			PropertyDescriptor pd = PropertyHelper.GetProperty(component, propertyName, provider);
			if (pd == null)
				throw new InvalidOperationException(String.Format("Component \"{0}\" has no property \"{1}\".", component, propertyName));
			targets.Add(new Target { Component = component, Property = pd });
		}

		/// <summary>
		/// Shows the data in every bound property, through the converter that reads its type best.
		/// </summary>
		public void SetData(Amr.Data data)
		{
			foreach (Target target in targets)
			{
				if (data == null)
				{
					target.Property.SetValue(target.Component, null);
					continue;
				}
				IAmrConverter converter = AmrConverters.FindFrom(target.Property.PropertyType, data.Type);
				if (converter == null)
					throw new InvalidOperationException(String.Format("Data of type \"{0}\" cannot be shown in property \"{1}\" of \"{2}\".",
						data.TypeName, target.Property.Name, target.Component.Site != null ? target.Component.Site.Name : target.Component.ToString()));
				object value = target.Property.GetValue(target.Component);
				object old = value;
				if (converter.ConvertFromAmr(data, ref value))
				{
					target.Property.SetValue(target.Component, value);
					if (old != null && old != value && converter.ShouldDispose(old))
						((IDisposable)old).Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Hands a control's value to the program variables that macrofilter reads.
	/// </summary>
	public abstract partial class OutputBinder
	{
		private readonly List<VariableBinder> variables = new List<VariableBinder>();

		protected OutputBinder(string macroName, IComponent component, string propertyName)
		{
			MacroName = macroName;
			Component = component;
			PropertyName = propertyName;
		}

		public string MacroName { get; private set; }
		public IComponent Component { get; private set; }
		public string PropertyName { get; private set; }

		public void AddVariable(VariableBinder variable)
		{
			variables.Add(variable);
		}

		protected abstract object GetValue(out Type valueType);
	}

	public class OutputPropertyBinder : OutputBinder
	{
		private readonly PropertyDescriptor property;

		public OutputPropertyBinder(string macroName, IComponent component, PropertyDescriptor property, IComponent provider)
			: base(macroName, component, property.Name)
		{
			this.property = property;
		}

		protected override object GetValue(out Type valueType)
		{
			valueType = property.PropertyType;
			return property.GetValue(Component);
		}
	}

	/// <summary>
	/// Tells the program whether the event has been raised since the macrofilter last read it.
	/// </summary>
	public class OutputEventBinder : OutputBinder
	{
		private bool raised;

		public OutputEventBinder(string macroName, IComponent component, EventDescriptor eventDescriptor)
			: base(macroName, component, eventDescriptor.Name)
		{
			MethodInfo handler = typeof(OutputEventBinder).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);
			eventDescriptor.AddEventHandler(component, Delegate.CreateDelegate(eventDescriptor.EventType, this, handler));
		}

		private void OnEvent(object sender, EventArgs e)
		{
			raised = true;
		}

		protected override object GetValue(out Type valueType)
		{
			valueType = typeof(bool);
			bool value = raised;
			raised = false;
			return value;
		}
	}

	/// <summary>
	/// One program variable (a global parameter) that receives an HMI value.
	/// </summary>
	public partial class VariableBinder
	{
		public VariableBinder(string variableName)
		{
			VariableName = variableName;
		}

		public string VariableName { get; private set; }

		/// <summary>
		/// The value last handed to the program.
		/// </summary>
		public Amr.Data Data { get; private set; }
	}

	/// <summary>
	/// Runs the program's event handling macrofilter when a control's event is raised.
	/// </summary>
	public partial class EventBinder
	{
		private readonly IHMIEventHandler handler;

		public EventBinder(EventDescriptor eventDescriptor, Amr.Struct macrofilter, IHMIEventHandler handler)
		{
			this.handler = handler;
			HandlerName = macrofilter["Name"].asString().Value;
			HandlerId = handler.InitHMIEventHandler(HandlerName);
		}

		public string HandlerName { get; private set; }
		public int HandlerId { get; private set; }

		public void BindToEvent(IComponent component, EventDescriptor eventDescriptor)
		{
			MethodInfo method = typeof(EventBinder).GetMethod("OnEvent", BindingFlags.NonPublic | BindingFlags.Instance);
			eventDescriptor.AddEventHandler(component, Delegate.CreateDelegate(eventDescriptor.EventType, this, method));
		}

		private void OnEvent(object sender, EventArgs e)
		{
			handler.ProcessHMIEvent(new HMIEventItem(this, e));
		}
	}

	public interface IHMIEventHandler
	{
		int InitHMIEventHandler(string handlerName);
		void ProcessHMIEvent(HMIEventItem item);
	}

	public class HMIEventItem
	{
		public HMIEventItem(EventBinder source, object args)
		{
			Source = source;
			Args = args;
		}

		public EventBinder Source { get; private set; }
		public object Args { get; private set; }
		public int HandlerId { get { return Source.HandlerId; } }
	}

	/// <summary>
	/// Events waiting for the program's event pump, first in first out.
	/// </summary>
	public class HMIEventsQueue
	{
		private readonly Queue<HMIEventItem> items = new Queue<HMIEventItem>();

		public void Push(HMIEventItem item)
		{
			items.Enqueue(item);
		}

		/// <summary>
		/// The oldest event, or null when none waits.
		/// </summary>
		public HMIEventItem Pop()
		{
			return items.Count == 0 ? null : items.Dequeue();
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Clear()
		{
			items.Clear();
		}
	}

	/// <summary>
	/// All bindings of a loaded HMI; the host calls it at macrofilter boundaries.
	/// </summary>
	public partial class HMIRuntimeBindingManager
	{
		private readonly List<InputPropertyBinder> inputBinders;
		private readonly List<OutputBinder> outputBinders;

		public HMIRuntimeBindingManager(IEnumerable<InputPropertyBinder> inputBinders, IEnumerable<OutputBinder> outputBinders)
		{
			this.inputBinders = inputBinders.ToList();
			this.outputBinders = outputBinders.ToList();
		}

		public IEnumerable<InputPropertyBinder> InputBinders
		{
			get { return inputBinders; }
		}

		public bool ContainsMacroInputBindings(string macroName, int variantIndex)
		{
			return inputBinders.Any(b => b.MacroName == macroName && b.VariantIndex == variantIndex);
		}

		public bool ContainsMacroOutputBindings(string macroName, int variantIndex)
		{
			return outputBinders.Any(b => b.MacroName == macroName);
		}

		public void Clear()
		{
			inputBinders.Clear();
			outputBinders.Clear();
		}
	}
}
