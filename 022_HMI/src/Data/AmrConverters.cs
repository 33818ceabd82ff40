using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HMI.Data
{
	/// <summary>
	/// How well a converter handles a program type. The spellings the converters use stand for
	/// the same levels: Static and Full are exact, Checked may be refused for a value, Partial may
	/// lose information, None (also NonSupported, Unsupported) means no conversion.
	/// </summary>
	public enum AmrConversionMode
	{
		None = 0,
		NonSupported = None,
		Unsupported = None,
		Partial = 1,
		Checked = 2,
		Full = 3,
		Static = Full,
	}

	/// <summary>
	/// Converts between a .NET type of control properties and program (Amr) data.
	/// </summary>
	public interface IAmrConverter
	{
		Type GetConverterType();
		string GetTypeName();
		bool ShouldDispose(object data);
		AmrConversionMode CheckConversionFrom(Amr.Type type);
		AmrConversionMode CheckConversionTo(Amr.Type type);
		/// <summary>Sets destinationData from sourceData; returns true when destinationData has changed.</summary>
		bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData);
		void ConvertToAmr(object sourceData, ref Amr.Data destinationData);
		Amr.Data ConvertToDefaultAmr(object data);
	}

	public class BadAmrConversionException : InvalidOperationException
	{
		public BadAmrConversionException(IAmrConverter converter, Amr.Data data)
			: base(String.Format("Converter of \"{0}\" cannot convert data of type \"{1}\".", converter.GetTypeName(),
				data == null ? "Nil" : data.TypeName))
		{
		}
	}

	/// <summary>
	/// The converters known to the HMI: the built-in ones and those of user libraries.
	/// </summary>
	public static partial class AmrConverters
	{
		private static readonly List<IAmrConverter> converters = new List<IAmrConverter>
		{
			new PrimitiveAmrConverter(typeof(bool), "Bool"),
			new PrimitiveAmrConverter(typeof(int), "Integer"),
			new PrimitiveAmrConverter(typeof(long), "Long"),
			new PrimitiveAmrConverter(typeof(float), "Real"),
			new PrimitiveAmrConverter(typeof(double), "Double"),
			new PrimitiveAmrConverter(typeof(decimal), "Double"),
			new Converters.StringAmrConverter(),
		};

		static AmrConverters()
		{
			AddDisplayConverters(converters);
		}

		/// <summary>
		/// Adds the converters of images and overlays.
		/// </summary>
		static partial void AddDisplayConverters(List<IAmrConverter> list);

		public static void Add(IAmrConverter converter)
		{
			converters.Add(converter);
		}

		/// <summary>
		/// The converter of the property type that reads the program type best, or null.
		/// </summary>
		public static IAmrConverter FindFrom(Type propertyType, Amr.Type type)
		{
			return Best(propertyType, c => c.CheckConversionFrom(type));
		}

		/// <summary>
		/// The converter of the property type that writes the program type best, or null.
		/// </summary>
		public static IAmrConverter FindTo(Type propertyType, Amr.Type type)
		{
			return Best(propertyType, c => c.CheckConversionTo(type));
		}

		private static IAmrConverter Best(Type propertyType, Func<IAmrConverter, AmrConversionMode> mode)
		{
			return converters
				.Where(c => c.GetConverterType().IsAssignableFrom(propertyType))
				.Select(c => new { Converter = c, Mode = mode(c) })
				.Where(c => c.Mode != AmrConversionMode.None)
				.OrderByDescending(c => c.Mode)
				.Select(c => c.Converter)
				.FirstOrDefault();
		}
	}

	/// <summary>
	/// Numbers, booleans and strings: the same kind converts exactly, the others through their
	/// invariant text or numeric value.
	/// </summary>
	internal class PrimitiveAmrConverter : IAmrConverter
	{
		private readonly Type type;
		private readonly string amrTypeName;

		public PrimitiveAmrConverter(Type type, string amrTypeName)
		{
			this.type = type;
			this.amrTypeName = amrTypeName;
		}

		public Type GetConverterType() { return type; }
		public string GetTypeName() { return amrTypeName; }
		public bool ShouldDispose(object data) { return false; }

		private static Amr.Type Unwrap(Amr.Type type)
		{
			Amr.Type root = type.GetRootType();
			if (root.Kind == Amr.TypeKind.Optional) return root.asOptionalType().ItemType.GetRootType();
			if (root.Kind == Amr.TypeKind.Conditional) return root.asConditionalType().ItemType.GetRootType();
			return root;
		}

		public AmrConversionMode CheckConversionFrom(Amr.Type amrType)
		{
			switch (Unwrap(amrType).Kind)
			{
				case Amr.TypeKind.Bool:
				case Amr.TypeKind.Integer:
				case Amr.TypeKind.Long:
				case Amr.TypeKind.Real:
				case Amr.TypeKind.Double:
				case Amr.TypeKind.String:
				case Amr.TypeKind.Enum:
					return Unwrap(amrType).Kind == Amr.Type.Env.GetType(amrTypeName).Kind ? AmrConversionMode.Static : AmrConversionMode.Partial;
				default:
					return AmrConversionMode.None;
			}
		}

		public AmrConversionMode CheckConversionTo(Amr.Type amrType)
		{
			return Unwrap(amrType).Kind == Amr.TypeKind.Enum ? AmrConversionMode.None : CheckConversionFrom(amrType);
		}

		internal static object GetValue(Amr.Data data)
		{
			switch (data.TypeKind)
			{
				case Amr.TypeKind.Bool: return data.asBool().Value;
				case Amr.TypeKind.Integer: return data.asInt().Value;
				case Amr.TypeKind.Long: return data.asLong().Value;
				case Amr.TypeKind.Real: return data.asReal().Value;
				case Amr.TypeKind.Double: return data.asDouble().Value;
				case Amr.TypeKind.String: return data.asString().Value;
				case Amr.TypeKind.Enum: return data.ToString();
				case Amr.TypeKind.Optional: return data.IsNil ? null : GetValue(data.asOptional().Value);
				case Amr.TypeKind.Conditional: return data.IsNil ? null : GetValue(data.asConditional().Value);
				default: return null;
			}
		}

		public bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
		{
			object value = sourceData == null ? null : GetValue(sourceData);
			if (value == null && sourceData != null && !sourceData.IsNil)
				throw new BadAmrConversionException(this, sourceData);
			value = value == null ? (type.IsValueType ? Activator.CreateInstance(type) : null) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			if (Equals(value, destinationData))
				return false;
			destinationData = value;
			return true;
		}

		public void ConvertToAmr(object sourceData, ref Amr.Data destinationData)
		{
			if (sourceData == null)
			{
				destinationData = null;
				return;
			}
			Amr.Data target = destinationData;
			if (target.TypeKind == Amr.TypeKind.Optional || target.TypeKind == Amr.TypeKind.Conditional)
			{
				Amr.Data item = Unwrap(target.Type).NewData();
				ConvertToAmr(sourceData, ref item);
				if (target.TypeKind == Amr.TypeKind.Optional) target.asOptional().Value = item; else target.asConditional().Value = item;
				return;
			}
			switch (target.TypeKind)
			{
				case Amr.TypeKind.Bool: target.asBool().Value = System.Convert.ToBoolean(sourceData, CultureInfo.InvariantCulture); break;
				case Amr.TypeKind.Integer: target.asInt().Value = System.Convert.ToInt32(sourceData, CultureInfo.InvariantCulture); break;
				case Amr.TypeKind.Long: target.asLong().Value = System.Convert.ToInt64(sourceData, CultureInfo.InvariantCulture); break;
				case Amr.TypeKind.Real: target.asReal().Value = System.Convert.ToSingle(sourceData, CultureInfo.InvariantCulture); break;
				case Amr.TypeKind.Double: target.asDouble().Value = System.Convert.ToDouble(sourceData, CultureInfo.InvariantCulture); break;
				case Amr.TypeKind.String: target.asString().Value = System.Convert.ToString(sourceData, CultureInfo.InvariantCulture); break;
				default: throw new BadAmrConversionException(this, target);
			}
		}

		public Amr.Data ConvertToDefaultAmr(object data)
		{
			if (data == null)
				return null;
			Amr.Data result = Amr.Type.Env.GetType(amrTypeName).NewData();
			ConvertToAmr(data, ref result);
			return result;
		}
	}
}
