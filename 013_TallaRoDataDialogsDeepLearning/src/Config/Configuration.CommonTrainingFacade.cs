using System.Collections.Generic;
using System.Xml.Serialization;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	/// <summary>
	/// Configuration change
	/// </summary>
	public class CommonTrainingFacade : PropertyFacade
	{
		/// <summary>
		/// Representing training config.
		/// </summary>
		protected readonly TrainingConfig config;

		/// <summary>
		/// Cannot instantiate directly - use ConfigurationFactory
		/// </summary>
		/// <param name="config"></param>
		protected CommonTrainingFacade(TrainingConfig config)
		{
			// Shared with the derived facade, so edits made through any facade land on the same
			// config object.
			this.config = config;
		}

		#region PropertyFacade overrides

		/// <summary>
		/// Set if property with given name should be visible in PropertyGrid.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual bool IsPropertyVisible(string name)
		{
			return true;
		}

		/// <summary>
		/// Set if property with given name should be disabled.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual bool IsPropertyDisabled(string name)
		{
			return false;
		}

		/// <summary>
		/// Set if property with given name should be readonly.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual bool IsPropertyReadonly(string name)
		{
			return false;
		}

		/// <summary>
		/// Returnes overriden type of property with given name. If it's not overriden - retuns null.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual string OverridenPropertyType(string name)
		{
			// Returning null here, and in the overrides below, means the property's own attributes
			// apply.
			return null;
		}

		/// <summary>
		/// Returnes overriden name of property with given name. If it's not overriden - retuns null.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual string OverridenPropertyName(string name)
		{
			return null;
		}

		/// <summary>
		/// Returnes overriden description of property with given name. If it's not overriden - retuns null.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual string OverridenPropertyDescription(string name)
		{
			return null;
		}

		/// <summary>
		/// Returnes overriden default value of property with given name. If it's not overriden - retuns null.
		/// </summary>
		/// <param name="name">Name of property</param>
		/// <returns></returns>
		public virtual object OverridenPropertyDefault(string name)
		{
			return null;
		}

		#endregion

		#region Common tools for facades

		/// <summary>
		/// Is used to generate combo with possible devices.
		/// </summary>
		[IgnoreInProperty]
		[XmlIgnore]
		public List<string> DeviceNames => config.Controller.GetDevicesList();
		#endregion

	}
}
