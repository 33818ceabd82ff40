using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using WelreVio.Program;

namespace WelreVio.ProgramAnalysis
{
	/// <summary>
	/// Provides information about properties of a data type.
	/// </summary>
	[DebuggerDisplay("{Name}: {Type}")]
	public class DataTypeProperty
	{
		/// <summary>
		/// An immutable node in a property tree; only ParentProperty is assigned after
		/// construction, by the parent's constructor.
		/// </summary>
		private readonly string _name;

		private readonly PinDataType _type;

		private readonly OutputPropertyFamily _family;

		private readonly PropertyFlags _flags;

		private readonly DataTypeProperty[] _properties;

		/// <summary>
		/// Gets the parent property, or null if the property is a top-level property of its type.
		/// </summary>
		public DataTypeProperty ParentProperty { get; private set; }

		/// <summary>
		/// Gets the name of the property.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Gets the type of the property.
		/// </summary>
		public PinDataType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the output property family.
		/// </summary>
		public OutputPropertyFamily Family
		{
			get { return _family; }
		}

		/// <summary>
		/// Gets the property flags.
		/// </summary>
		public PropertyFlags Flags
		{
			get { return _flags; }
		}

		/// <summary>
		/// Gets a subset of properties, if <see cref="Type"/> is a structure type, or an empty container otherwise.
		/// </summary>
		public IList<DataTypeProperty> Properties
		{
			// Returns a fresh read-only copy on every call, so callers cannot change the tree.
			// Repeated indexing in a loop copies the array each time.
			get { return _properties.ToList().AsReadOnly(); }
		}

		/// <summary>
		/// Gets the fully-qualified name of the property, where the names of all parent properties are separated
		/// by a dot. For example, for a rect property named Width which is a child of a ROI property called rect,
		/// the full name of the property would be "rect.Width".
		/// </summary>
		public string FullName
		{
			// Example: property Width under a parent rect gives "rect.Width"; each call walks up
			// the parent chain.
			get
			{
				// in this property code, we assume that property names cannot contain dots
				if (ParentProperty != null)
				{
					return ParentProperty.FullName + "." + Name;
				}
				return Name;
			}
		}

		/// <summary>
		/// Gets the value indicating whether the property is hidden (it does not appear in the list of output properties
		/// in the visual programming environment).
		/// </summary>
		public bool IsHidden
		{
			get { return (Flags & PropertyFlags.Hidden) == PropertyFlags.Hidden; }
		}

		/// <summary>
		/// Gets the value indicating whether the property can be overriden manually.
		/// </summary>
		public bool IsMutable
		{
			// Mutable unless the Immutable flag is set, so a property with no flags at all counts
			// as mutable.
			get { return (Flags & PropertyFlags.Immutable) != PropertyFlags.Immutable; }
		}

		/// <summary>
		/// Gets a boolean indicating whether the property is explicitly final.
		/// Finalness is distinct from immutability in that it is possible to
		/// change final property in property tree as long as it is not final
		/// itself.
		/// </summary>
		public bool IsFinal
		{
			get { return (Flags & PropertyFlags.Final) == PropertyFlags.Final; }
		}

		/// <summary>
		/// Gets the value indicating whether the property is created using AutoNILExtens method.
		/// </summary>
		public bool IsNilExension
		{
			get { return Family == OutputPropertyFamily.NilExtensions; }
		}

		/// <summary>
		/// Gets the value indicating whether the property is created using AutoStatus method.
		/// </summary>
		public bool IsStatus
		{
			get { return Family == OutputPropertyFamily.Status; }
		}

		/// <summary>
		/// Gets the value indicating whether the property is created using AutoStatistics method.
		/// </summary>
		public bool IsStatistics
		{
			get { return Family == OutputPropertyFamily.Statistics; }
		}

		/// <summary>
		/// Gets a boolean indicating whether the property is persistent.
		/// </summary>
		public bool IsPersistent
		{
			get { return (Flags & PropertyFlags.Persistent) == PropertyFlags.Persistent; }
		}

		internal DataTypeProperty(string name, PinDataType type, OutputPropertyFamily family, PropertyFlags flags,
			IEnumerable<DataTypeProperty> properties)
		{
			_name = name;
			_type = type;
			_family = family;
			_flags = flags;
			// A null child sequence becomes an empty array, so Properties is never null.
			_properties = (properties == null ? null : properties.ToArray()) ?? Array.Empty<DataTypeProperty>();
			foreach (var p in _properties)
			{
				// The children get their parent here, so a node must be passed to only one
				// parent's constructor, or the last one wins.
				p.ParentProperty = this;
			}
		}

		/// <summary>
		/// Searches for a subproperty with the supplied name.
		/// </summary>
		/// <param name="name">Name of the property to find.</param>
		/// <returns>The found property, or null if no matching property is found.</returns>
		public DataTypeProperty GetProperty(string name)
		{
			// Only direct children are searched; the first match wins if names repeat.
			return _properties.Where(p => p.Name == name).FirstOrDefault();
		}

		/// <summary>
		/// Gets the full name of the property.
		/// </summary>
		public PortPropertyName GetFullName()
		{
			if (ParentProperty == null)
			{
				return new PortPropertyName(new[] { this.Name });
			}
			// Builds the name from the root down by appending this name to the parent's full name.
			return ParentProperty.GetFullName() + this.Name;
		}
	}

	/// <summary>
	/// Gives access to definitions of output properties for a data type.
	/// </summary>
	public class DataTypePropertySource
	{
		/// <summary>
		/// The cache is keyed by the full data type, so each distinct type has its own tree.
		/// </summary>
		private readonly Dictionary<PinDataType, IList<DataTypeProperty>> _typeProperties;
		private static DataTypePropertySource _instance;

		internal static DataTypePropertySource Instance
		{
			// Lazy singleton without locking; two threads could each create an instance.
			get { return _instance ?? (_instance = new DataTypePropertySource()); }
		}

		private DataTypePropertySource()
		{
			_typeProperties = new Dictionary<PinDataType, IList<DataTypeProperty>>();
		}

		/// <summary>
		/// Gets a boolean indicating whether a property tree with
		/// matching core type exists somewhere within the given
		/// property.
		/// </summary>
		private static bool ContainsType(DataTypeProperty property, PinDataType type)
		{
			if (property.Type.GetCoreType() == type)
			{
				return true;
			}
			foreach (var childProperty in property.Properties)
			{
				if (ContainsType(childProperty, type))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes all cached type property trees.
		/// All cached trees are going to be built anew on request.
		/// </summary>
		public static void ForgetAllTypes()
		{
			// Does nothing if the singleton was never created, since there is no cache yet.
			_instance?._typeProperties.Clear();
		}

		/// <summary>
		/// Removes any cached type property tree with
		/// matching coretype. All purely structural cached
		/// trees are not affected.
		/// </summary>
		public static void ForgetType(PinDataType type)
		{
			if (_instance == null)
			{
				return;
			}
			var coreType = type.GetCoreType();
			// Drops every cached type whose own core type matches, or whose tree contains that
			// core type at any depth. The matches are copied with ToArray first because the
			// dictionary cannot be changed while it is being enumerated.
			foreach (var pair in _instance._typeProperties
				.Where(pair => (pair.Key.GetCoreType() == coreType) || pair.Value.Any(p => ContainsType(p, coreType)))
				.ToArray())
			{
				_instance._typeProperties.Remove(pair.Key);
			}
		}

		/// <summary>
		/// Gets a description of a type's properties.
		/// </summary>
		/// <param name="type">A data type for which property descriptions are to be obtained.</param>
		/// <returns>An object describing type's properties.</returns>
		public DataTypeProperty[] this[PinDataType type]
		{
			get
			{
				if (type == null)
				{
					throw new ArgumentNullException("type");
				}

				IList<DataTypeProperty> properties;
				// The first request builds the whole tree recursively; later requests reuse it
				// until ForgetType or ForgetAllTypes removes it.
				if (!_typeProperties.TryGetValue(type, out properties))
				{
					properties = BuildProperties(type, PortPropertyName.Empty);
					_typeProperties[type] = properties;
				}
				// Returns a copy of the top-level array so callers cannot alter the cached list;
				// the nodes themselves are shared.
				return properties.ToArray();
			}
		}

		/// <summary>
		/// Gets a description of a type's property with a given name.
		/// </summary>
		public DataTypeProperty this[PinDataType type, PortPropertyName propertyName]
		{
			get
			{
				// An empty name is rejected here; GetProperties(type, name) handles the empty case
				// itself before it calls this.
				if (propertyName.IsEmpty) { throw new ArgumentException("Property cannot be empty", "propertyName"); }
				if (type == null)
				{
					throw new ArgumentNullException("type");
				}

				// Walks one name segment at a time and stops with null at the first segment that
				// is missing. Example: "a.b.c" gives root a, then b, then c.
				var property = this[type].Where(p => p.Name == propertyName.NameAt(0)).FirstOrDefault();
				for (var i = 1; i < propertyName.Size && property != null; i++)
				{
					property = property.GetProperty(propertyName.NameAt(i));
				}
				return property;
			}
		}

		private static DataTypeProperty[] BuildProperties(PinDataType type, PortPropertyName propertyName)
		{
			var properties = new List<DataTypeProperty>();
			// Each level asks the analyzer for the properties under the path so far. The recursion
			// ends when a path has no children.
			foreach (var p in StructOutputAnalyzer.EnumerateProperties(type, propertyName.ToString(), false))
			{
				properties.Add(new DataTypeProperty(p.Name, p.Type, p.Family, p.Flags,
					BuildProperties(type, propertyName + p.Name)));
			}
			return properties.ToArray();
		}
	}

	/// <summary>
	/// Not intended for use in processes that are not a part of
	/// WelreVio Core.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class DataTypePropertyExtensions
	{
		/// <summary>
		/// Returns names of all persistent properties of a type.
		/// Not intended for use in processes that are not a part of
		/// WelreVio Core.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static string[] GetPersistentPropertyNames(this PinDataType type)
		{
			return type.GetProperties()
				.Where(p => p.IsPersistent)
				.Select(p => p.Name)
				.ToArray();
		}

		/// <summary>
		/// Gets descriptions of type's properties.
		/// </summary>
		/// <param name="type">A data type for which property descriptions are to be obtained.</param>
		/// <returns>An object describing type's properties.</returns>
		public static DataTypeProperty[] GetProperties(this PinDataType type)
		{
			return DataTypePropertySource.Instance[type];
		}

		/// <summary>
		/// Gets the properties of the specified nested property of a data type.
		/// </summary>
		/// <param name="type">The data type</param>
		/// <param name="propertyName">Zero or more level property name in form a.b.c</param>
		public static DataTypeProperty[] GetProperties(this PinDataType type, PortPropertyName propertyName)
		{
			if (propertyName.IsEmpty) { return type.GetProperties(); }
			var prop = type.GetProperty(propertyName);
			// An unknown path gives an empty array rather than null.
			return prop?.Properties.ToArray() ?? Array.Empty<DataTypeProperty>();
		}

		/// <summary>
		/// Gets the nested property of a data type.
		/// </summary>
		/// <param name="type">The data type</param>
		/// <param name="propertyName">Zero or more level property name in form a.b.c</param>
		public static DataTypeProperty GetProperty(this PinDataType type, PortPropertyName propertyName)
		{
			return DataTypePropertySource.Instance[type, propertyName];
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceOutput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="output">The FilterInstanceOutput instance to get the property for.</param>
		/// <param name="propertyName">The property name, dot-separated for nested properties and/or indexed with brackets for array properties.</param>
		/// <returns>A DataTypeProperty object unless the specified property doesn't exist or is invalid.</returns>
		public static DataTypeProperty GetProperty(this FilterInstanceOutput output, string propertyName)
		{
			return output.GetProperty(PortPropertyName.Parse(propertyName));
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceOutput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="output">The FilterInstanceOutput instance to get the property for.</param>
		/// <param name="propertyName">The property name (zero or more level)</param>
		/// <returns>A DataTypeProperty object unless the specified property doesn't exist or is invalid.</returns>
		public static DataTypeProperty GetProperty(this FilterInstanceOutput output, PortPropertyName propertyName)
		{
			if (output == null || !output.IsValid) { return null; }
			// A virtual port stands for a property of a real port, so the type is taken from the
			// base port and the port's own property path is put in front of the requested name.
			var actualOutput = output.IsVirtual ? output.ParentFilter.FindOutput(output.PropertyBaseName) : output;
			if (actualOutput == null) { return null; }
			var t = actualOutput.OutputType.Type;
			// A generic type is made concrete with the filter's type parameter; if that fails, the
			// result is null rather than an exception.
			if (t.IsGeneric) { t = t.TryConcretize(output.ParentFilter.TypeParam); }
			if (t == null) { return null; }
			return t.GetProperty(output.Property + propertyName);
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceInput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="input">The FilterInstanceInput instance to get the property for.</param>
		/// <param name="propertyName">The property name, dot-separated for nested properties and/or indexed with brackets for array properties.</param>
		/// <returns>A DataTypeProperty object unless the specified property doesn't exist or is invalid.</returns>
		public static DataTypeProperty GetProperty(this FilterInstanceInput input, string propertyName)
		{
			return input.GetProperty(PortPropertyName.Parse(propertyName));
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceInput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="input">The FilterInstanceInput instance to get the property for.</param>
		/// <param name="propertyName">The property name (zero or more level)</param>
		/// <returns>A DataTypeProperty object unless the specified property doesn't exist or is invalid.</returns>
		public static DataTypeProperty GetProperty(this FilterInstanceInput input, PortPropertyName propertyName)
		{
			if (input == null || !input.IsValid) { return null; }
			var actualInput = input.IsVirtual ? input.ParentFilter.FindInput(input.PropertyBaseName) : input;
			if (actualInput == null) { return null; }
			var t = actualInput.InputType.Type;
			if (t.IsGeneric) { t = t.TryConcretize(input.ParentFilter.TypeParam); }
			if (t == null) { return null; }
			return t.GetProperty(input.Property + propertyName);
		}

		/// <summary>
		/// Gets the properties of the data type with the specified name.
		/// </summary>
		/// <param name="type">The data type</param>
		/// <param name="propertyName">The property name, dot-separated for nested properties and/or indexed with brackets for array properties.</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this PinDataType type, string propertyName, out DataTypeProperty property)
		{
			return type.HasProperty(PortPropertyName.Parse(propertyName), out property);
		}
		/// <summary>
		/// Gets the properties of the data type with the specified name.
		/// </summary>
		/// <param name="type">The data type</param>
		/// <param name="propertyName">The property name (zero ore more level)</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this PinDataType type, PortPropertyName propertyName, out DataTypeProperty property)
		{
			property = type.GetProperty(propertyName);
			return property != null;
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceOutput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="output">The FilterInstanceOutput instance to get the property for.</param>
		/// <param name="propertyName">The property name, dot-separated for nested properties and/or indexed with brackets for array properties.</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this FilterInstanceOutput output, string propertyName, out DataTypeProperty property)
		{
			return output.HasProperty(PortPropertyName.Parse(propertyName), out property);
		}
		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceOutput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="output">The FilterInstanceOutput instance to get the property for.</param>
		/// <param name="propertyName">The property name (zero or more level)</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this FilterInstanceOutput output, PortPropertyName propertyName, out DataTypeProperty property)
		{
			property = output.GetProperty(propertyName);
			return property != null;
		}

		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceInput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="input">The FilterInstanceInput instance to get the property for.</param>
		/// <param name="propertyName">The property name, dot-separated for nested properties and/or indexed with brackets for array properties.</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this FilterInstanceInput input, string propertyName, out DataTypeProperty property)
		{
			return input.HasProperty(PortPropertyName.Parse(propertyName), out property);
		}
		/// <summary>
		/// Gets the specified nested property of the specified FilterInstanceInput, or simple property for non-structured data types.
		/// </summary>
		/// <param name="input">The FilterInstanceInput instance to get the property for.</param>
		/// <param name="propertyName">The property name (zero or more level)</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this FilterInstanceInput input, PortPropertyName propertyName, out DataTypeProperty property)
		{
			property = input.GetProperty(propertyName);
			return property != null;
		}

		/// <summary>
		/// Gets the specified nested property of the specified Port, or simple property for non-structured data types.
		/// </summary>
		/// <param name="port">The Port instance to get the property for.</param>
		/// <param name="propertyName">The property name.</param>
		/// <param name="property">A DataTypeProperty object unless the specified property doesn't exist or is invalid.</param>
		/// <returns>True if the property exists.</returns>
		public static bool HasProperty(this Port port, PortPropertyName propertyName, out DataTypeProperty property)
		{
			// Variant start and end ports add their own property path in front of the requested
			// name before the lookup on the base port type.
			switch (port)
			{
				case FilterInstanceOutput output: return output.HasProperty(propertyName, out property);
				case FilterInstanceInput input: return input.HasProperty(propertyName, out property);
				case MacrofilterVariantStartPortProperty outStart: return outStart.BasePort.DataType.HasProperty(outStart.Property + propertyName, out property);
				case MacrofilterVariantEndPortProperty inEnd: return inEnd.BaseVariantPort.DataType.HasProperty(inEnd.Property + propertyName, out property);
				default: return port.DataType.HasProperty(propertyName, out property);
			}
		}

		/// <summary>
		/// Depth-first, parent before children. The family argument is passed down but never used
		/// as a filter, so nested properties of every family are returned.
		/// </summary>
		private static IEnumerable<DataTypeProperty> VisitPropertyTree(DataTypeProperty property, OutputPropertyFamily family)
		{
			for (var i = 0; i < property.Properties.Count; ++i)
			{
				yield return property.Properties[i];
				foreach (var childProperty in VisitPropertyTree(property.Properties[i], family))
				{
					yield return childProperty;
				}
			}
		}

		/// <summary>
		/// Gets all properties of a given family of a FilterInstanceOutput.
		/// Not intended for use in processes that are not a part of
		/// WelreVio Core.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IEnumerable<DataTypeProperty> GetAllProperties(this FilterInstanceOutput port, OutputPropertyFamily family = OutputPropertyFamily.All)
		{
			// A generic port data type gives an empty result before any concretization is tried.
			if (!port.IsValid || port.DataType.IsGeneric)
			{
				return Enumerable.Empty<DataTypeProperty>();
			}
			var t = port.OutputType.Type;
			if (t.IsGeneric) { t = t.TryConcretize(port.ParentFilter.TypeParam); }
			return t.GetAllProperties(family);
		}

		/// <summary>
		/// Gets all properties of a given family of a PinDataType.
		/// Not intended for use in processes that are not a part of
		/// WelreVio Core.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IEnumerable<DataTypeProperty> GetAllProperties(this PinDataType type, OutputPropertyFamily family = OutputPropertyFamily.All)
		{
			if (type == null || !type.IsValid)
			{
				yield break;
			}

			if (type.IsGeneric)
			{
				yield break;
			}

			// The family filter keeps a property only if all its family bits are within the mask;
			// with the default All, every property passes.
			foreach (var property in type.GetProperties().Where(p => (p.Family & family) == p.Family))
			{
				yield return property;
				foreach (var childProperty in VisitPropertyTree(property, family))
				{
					yield return childProperty;
				}
			}
		}

		/// <summary>
		/// Gets all properties of a given family of a FilterInstanceOutput.
		/// Not intended for use in processes that are not a part of
		/// WelreVio Core.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static IEnumerable<DataTypeProperty> GetProperties(this FilterInstanceOutput port, OutputPropertyFamily family = OutputPropertyFamily.All)
		{
			if (!port.IsValid || port.DataType.IsGeneric) { return Enumerable.Empty<DataTypeProperty>(); }
			var t = port.OutputType.Type;
			if (t.IsGeneric)
			{
				t = t.TryConcretize(port.ParentFilter.TypeParam);
			}
			// Only top-level properties are returned; nested ones are reached with
			// GetAllProperties.
			return t.GetProperties().Where(p => (p.Family & family) == p.Family).ToArray();
		}
	}
}
