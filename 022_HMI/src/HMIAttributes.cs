using System;
using System.ComponentModel;
using ZENLEVIO.Common;

namespace HMI
{
	/// <summary>
	/// Direction of a control's port as seen from the HMI: In receives program data, Out sends a
	/// value to the program, Property marks a setting that can also be connected.
	/// </summary>
	[Flags]
	public enum HMIPortDirection
	{
		None = 0,
		In = 1,
		Input = In,
		CanConnectToIn = In,
		Out = 2,
		Output = Out,
		CanConnectToOut = Out,
		InOut = In | Out,
		Property = 8,
	}

	public enum HMIWindowMode
	{
		Normal,
		WindowedSizeable = Normal,
		FixedNormal,
		Maximized,
		FullScreen,
		CenteredFullScreen,
	}

	/// <summary>
	/// Marks a member shown (or hidden) in the HMI designer's property grid.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Method | AttributeTargets.Class)]
	public class HMIBrowsableAttribute : Attribute
	{
		public HMIBrowsableAttribute(bool browsable)
		{
			Browsable = browsable;
		}

		public bool Browsable { get; private set; }
	}

	/// <summary>
	/// Marks a property or event that can be bound to the program, in the given direction.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Event | AttributeTargets.Method)]
	public class HMIPortPropertyAttribute : Attribute
	{
		public HMIPortPropertyAttribute(HMIPortDirection direction)
		{
			Direction = direction;
		}

		public HMIPortDirection Direction { get; private set; }
	}

	/// <summary>
	/// Marks a property whose value <see cref="HMIStateManager"/> saves and restores.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class HMIStatePortAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a property that refers to another component of the HMI, stored by its name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class HMIComponentAssociationPropertyAttribute : Attribute
	{
	}

	/// <summary>
	/// Names the toolbox group a control is offered in.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class HMIToolboxAttribute : Attribute
	{
		public HMIToolboxAttribute(string group)
		{
			Group = group;
		}

		public string Group { get; private set; }
	}

	/// <summary>
	/// A description shown in the user's language.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class HMITranslatedDescriptionAttribute : DescriptionAttribute
	{
		public HMITranslatedDescriptionAttribute(string description)
			: base(description)
		{
		}

		public override string Description
		{
			get { return Translator.Tr(DescriptionValue); }
		}
	}

	/// <summary>
	/// Names the program type a property's value is exchanged as.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AmrTypeAttribute : Attribute
	{
		public AmrTypeAttribute(string typeName)
		{
			TypeName = typeName;
		}

		public string TypeName { get; private set; }

		public bool IsNillable { get; set; }
	}
}
