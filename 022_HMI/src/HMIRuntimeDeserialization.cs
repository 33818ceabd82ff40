/*
 * Builds a running HMI from its XML definition. The base deserializer calls back here to create
 * components and to record input, output and event bindings, which are resolved against the loaded
 * program through the program analyzer. Input and output binders are collected in two lists. A
 * binder is reused when the same source and target come up again, and CreateRuntimeBinder passes
 * both lists to a binding manager. DeserializeControls preloads all components first, so every
 * IExtenderProvider among them is known to the extender list service before the full pass runs. It
 * then clears all component sites.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Amr;
using HMI;
using HMI.Data;
using ZENLEVIO.Common;
using System.Reflection;
using Type = System.Type;
using String = System.String;

namespace HMI
{
	public class HMIRuntimeDeserialization: HMIDeserializationBase, IExtenderListService
	{
		/// <summary>
		/// Holds one binder per distinct macro, variant, filter index and port, so one program
		/// value can feed several component properties.
		/// </summary>
		protected List<InputPropertyBinder> createdInputBinders = new List<InputPropertyBinder>();
		protected List<OutputBinder> createdOutputBinders = new List<OutputBinder>();


		private IContainer componentsContainer;
		private HMIServiceContainer serviceProvider;
		private IStateManager stateManager;
		private IHMIEventHandler eventExecutionHandler;
		private ProgramAnalyzer programAnalyzer;
		/// <summary>
		/// Starts empty, so GetExtenderProviders returns an empty array until DeserializeControls
		/// fills it.
		/// </summary>
		private IExtenderProvider[] extenderProviders = new IExtenderProvider[0];

		public HMIRuntimeDeserialization(IContainer componentsContainer, HMIServiceContainer serviceProvider, ProgramAnalyzer programAnalyzer)
		{
			// Registers itself in the shared container so that sited components can ask it for the
			// current extender providers.
			serviceProvider.AddService(typeof(IExtenderListService), this);

			this.programAnalyzer = programAnalyzer;
			this.componentsContainer = componentsContainer;
			this.serviceProvider = serviceProvider;
			// Either service may come back null. CreateComponent then skips state registration,
			// and AddComponentEventBinding ignores event bindings.
			this.stateManager = (IStateManager)serviceProvider.GetService(typeof(IStateManager));
			this.eventExecutionHandler = (HMI.Data.IHMIEventHandler)serviceProvider.GetService(typeof(IHMIEventHandler));
		}

		protected virtual VariableBinder GetVariableBinder(string variableName)
		{
			return new VariableBinder(variableName);
		}

		#region Bindings creation

		protected override void AddComponentInputBinding(IComponent component, string propertyName, IComponent provider, string macroName, int variantIndex, string variable)
		{
			// The analyzer turns the macro-local variable name into the filter instance index and
			// port that actually produce the value.
			if (programAnalyzer == null)
				throw new InvalidOperationException("Program is not loaded to HMI data binding loader.");
			int filterIndex;
			string portName;
			programAnalyzer.FindIdentifierSource(macroName, variable, variantIndex, out filterIndex, out portName);

			// Look for existing binder for this source. If it don't exist, create new one.
			InputPropertyBinder ipb = null;
			foreach (var b in createdInputBinders)
			{
				if (b.MacroName == macroName && b.FilterInstanceIndex == filterIndex && b.FilterPortName == portName && b.VariantIndex == variantIndex)
				{
					ipb = b;
					break;
				}
			}
			if (ipb == null)
			{
				ipb = new InputPropertyBinder(macroName, variantIndex, filterIndex, portName);
				createdInputBinders.Add(ipb);
			}
			ipb.AddComponent(component, propertyName, provider);
		}

		protected override void AddComponentOutputBinding(IComponent component, string propertyName, IComponent provider, string variable)
		{
			// One output binding fans out to every macrofilter that reads the variable as input.
			// If no macrofilter reads it, nothing is bound and no error is raised.
			foreach (string sourceMacro in programAnalyzer.GetMacrofiltersUsingInputVariable(variable))
			{
				// Find binder matching this output. If it does not exist, create new one.
				OutputBinder binder = null;
				foreach (var b in createdOutputBinders)
				{
					if (b.MacroName == sourceMacro && b.Component == component && b.PropertyName == propertyName)
					{
						binder = b;
						break;
					}
				}
				if (binder == null)
				{
					// Check what we need to bind to: property or event.
					PropertyDescriptor pd = PropertyHelper.GetProperty(component, propertyName, provider);
					// A matching property wins over an event, and an event is looked up only when
					// no extender provider is given.
					if (pd != null)
						binder = new OutputPropertyBinder(sourceMacro, component, pd, provider);
					else if (provider == null)
					{
						EventDescriptor ed = TypeDescriptor.GetEvents(component)[propertyName];
						if (ed != null)
							binder = new OutputEventBinder(sourceMacro, component, ed);
					}
					if (binder == null)
						throw new InvalidOperationException(String.Format("Component \"{0}\" has no property or event \"{1}\".", component, propertyName));
					createdOutputBinders.Add(binder);
				}
				// A new variable binder is appended even when the output binder was reused, so
				// each binding line adds one more target variable.
				binder.AddVariable(GetVariableBinder(variable));
			}
		}

		protected override void AddComponentEventBinding(IComponent component, string eventName, string handlerName)
		{
			if (eventExecutionHandler == null)
			{
				return; // Simply ignore - this must be editor binder or something like that.
			}
			EventDescriptor evt = TypeDescriptor.GetEvents(component)[eventName];
			if (evt == null)
				throw new InvalidOperationException(String.Format("Component \"{0}\" has no event \"{1}\".", component, eventName));
			Struct macroStruct = programAnalyzer.GetMacrofilter(handlerName);

			// Only Task macrofilters can handle events; any other structure type is rejected here.
			string macroType = macroStruct["Structure"].asUnion().TypeName;
			if (macroType != "TaskStructure")
				throw new InvalidOperationException(String.Format("Event handling macrofilter \"{0}\" is not a Task macrofilter.", handlerName));

			var eventBinder = new EventBinder(evt, macroStruct, eventExecutionHandler);
			// The EventBinder is not stored in any list; the event subscription is the only link
			// to it.
			eventBinder.BindToEvent(component, evt);
		}

		protected override Component CreateComponent(Type controlType, string name)
		{
			System.ComponentModel.Component control;

			// Check for container constructor
			ConstructorInfo cinfo = controlType.GetConstructor(new Type[] { typeof(IContainer) });
			// A constructor taking IContainer gets the shared container. Otherwise the
			// parameterless constructor is used, and only components that are not Controls are
			// added to the container; a Control just receives its name.
			if (cinfo != null)
				control = (Component)cinfo.Invoke(new[] { componentsContainer });
			else
			{
				control = (Component)controlType.GetConstructor(Type.EmptyTypes).Invoke(null);
				// Always add control to parent container to properly initialize its Site property.
				if (control is Control)
				{
					// Set name for Control instances. (Other component types will get its name in Add() call)
					if (!String.IsNullOrEmpty(name))
						((Control)control).Name = name;
				}
				else if (String.IsNullOrEmpty(name))
					componentsContainer.Add(control);
				else
					componentsContainer.Add(control, name);
			}

			// Set up component site to provide access to rest of environment.
			control.Site = new RuntimeSite(control, name, serviceProvider, componentsContainer);

			// If component needs hmi service provider, pass it.
			if (control is IServiceConsumer)
				((IServiceConsumer)control).SetHMIServiceProvider(serviceProvider);

			// Register with state manager.
			if (stateManager != null)
				stateManager.AddComponent(name, control);

			return control;
		}

		/// <summary>
		/// Runtime loading ignores designer-only attributes.
		/// </summary>
		protected override void LoadComponentDesignerAttributes(IComponent component, XmlNode node)
		{
		}

		/// <summary>
		/// A minimal site that always reports DesignMode as false and forwards service requests to
		/// the HMI service provider. The name set at construction cannot be changed later.
		/// </summary>
		internal class RuntimeSite: ISite, IServiceProvider
		{
			public RuntimeSite(IComponent component, string name, IServiceProvider serviceProvider, IContainer container)
			{
				this.component = component;
				this.name = name;
				this.serviceProvider = serviceProvider;
				this.container = container;
			}

			private IComponent component;
			private string name;
			private IServiceProvider serviceProvider;
			private IContainer container;

			public IComponent Component
			{
				get { return component; }
			}

			public IContainer Container
			{
				get { return container; }
			}

			public bool DesignMode
			{
				get { return false; }
			}

			public string Name
			{
				get
				{
					return this.name;
				}
				set
				{
					throw new InvalidOperationException();
				}
			}

			public object GetService(Type serviceType)
			{
				return serviceProvider.GetService(serviceType);
			}
		}

		#endregion Bindings creation

		public HMIRuntimeBindingManager CreateRuntimeBinder()
		{
			return new HMIRuntimeBindingManager(createdInputBinders, createdOutputBinders);
		}

		public IExtenderProvider[] GetExtenderProviders()
		{
			return extenderProviders;
		}

		public override void DeserializeControls(Control rootControl, XmlNode data)
		{
			// Preload controls so we can have main List of all created controls and potential extenders.
			PreloadControls(rootControl, data);
			// Extender providers are captured from the preloaded components before the main pass,
			// so extender properties can be resolved during it.
			extenderProviders = components.Values.OfType<IExtenderProvider>().ToArray();

			InternalDeserializeControls(rootControl, data);
			// Sites are removed once loading ends. Binders and the state manager keep their own
			// references to the components.
			foreach (IComponent component in components.Values)
				component.Site = null;
		}
	}
}
