using System;
using System.ComponentModel;

namespace HMI
{
	public static class PropertyHelper
	{
		/// <summary>
		/// Gets the provider that can be used to set the extender property. Returns null if either specified property
		/// is not an extender property, or it does not have identified provider (e.g. the default registered one).
		/// </summary>
		public static IComponent GetProvider(this MemberDescriptor property)
		{
			ExtenderProvidedPropertyAttribute atr = property.Attributes[typeof(ExtenderProvidedPropertyAttribute)] as ExtenderProvidedPropertyAttribute;
			// The default attribute marks an ordinary, non-extender property.
			if (atr == null || atr.IsDefaultAttribute())
				return null; // Not an extender property.
			IComponent provider = atr.Provider as IComponent;
			// A provider without a site or a site name counts as no provider. Its properties
			// therefore match a lookup with a null provider.
			if (provider == null || provider.Site == null || String.IsNullOrEmpty(provider.Site.Name))
				return null; // Specified provider is not valid.
			return provider;
		}

		/// <summary>
		/// Looks for property with specified name and provider in given property collection (extender properties are not
		/// prefixed as in the <see cref="PropertyDescriptorCollection.Find(string, bool)"/> method) and returns its
		/// descriptor.
		/// </summary>
		public static PropertyDescriptor GetProperty(this PropertyDescriptorCollection properties, string name, IComponent provider)
		{
			foreach (PropertyDescriptor prop in properties)
			{
				// Name and provider must both match, and the first match in collection order wins.
				// A null provider matches plain properties and extenders whose provider is
				// unnamed.
				if (prop.Name == name && prop.GetProvider() == provider)
					return prop; 
			}
			return null;
		}

		public static PropertyDescriptor GetProperty(object component, string name, IComponent provider)
		{
			return TypeDescriptor.GetProperties(component).GetProperty(name, provider);
		}

		/// <summary>
		/// Looks for <see cref="ProvidePropertyAttribute"/> with specified property name attached to type of given
		/// object. Returns the attribute or null (when no attribute found).
		/// </summary>
		public static ProvidePropertyAttribute GetProvideProperty(IComponent provider, string propertyName)
		{
			foreach (var atr in TypeDescriptor.GetAttributes(provider))
			{
				ProvidePropertyAttribute provideProp = atr as ProvidePropertyAttribute;
				if (provideProp != null && provideProp.PropertyName == propertyName)
					return provideProp;
			}
			return null;
		}
	}
}
