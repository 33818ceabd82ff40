/*
 * Translates pin data types into the C++ type names used in generated code. GetCppTypeName wraps
 * nillable and array layers around a translated core name. GetCppConstRefTypeName and
 * IsUsingNonStrictRefType decide whether a parameter is passed by value, through a nillable
 * wrapper, or as a const reference. The POD helpers classify Amr types by kind, struct flag and
 * data size.
 */
using System;
using System.Collections.Generic;


namespace WelreVio.CodeGeneration
{
	static class TypesTranslator
	{
		static TypesTranslator()
		{
			// These names are checked before the Amr environment and map to fixed C++ names.
			ExplicitTypeNames = new Dictionary<string, string>() {
				{ "SocketId", "selriren::SocketId" },
				{ "DAQmxTaskID", "selriren::DAQmxTaskID" }
			};
		}
		static readonly Dictionary<string, string> ExplicitTypeNames;

		public static string GetCppTypeName(this PinDataType type)
		{
			if (type.IsGeneric)
				throw new CodeGenException("Unable to translate generic type for C++ code.");

			// The nillable wrapper is checked before the array wrapper, so it ends up outermost.
			if (type.IsConditional)
				return string.Format("atl::Conditional< {0} >", type.GetBasicType().GetCppTypeName());
			if (type.IsOptional)
				return string.Format("atl::Optional< {0} >", type.GetBasicType().GetCppTypeName());
			if (type.IsArray)
				return string.Format("atl::Array< {0} >", type.GetArrayItemType().GetCppTypeName());

			return TranslateCoreTypeName(type);
		}

		public static string GetCppConstRefTypeName(this PinDataType type, bool useStrictRefType = false)
		{
			if (type.IsGeneric)
				throw new CodeGenException("Unable to translate generic type for C++ code.");

			type = type.GetNonRangedType();

			// Core kinds from Boolean to Double, plus UInt, are passed by value, for example
			// "int". This relies on the ordering of the kind values. Other types become
			// references, such as "const atl::String&".
			if (type.IsPlaneCoreType && Amr.Type.Env.HasType(type.GetTypeName()))
			{
				Amr.TypeKind kind = type.ToAmrType().GetRootType().Kind;
				if ((kind >= Amr.TypeKind.Boolean && kind <= Amr.TypeKind.Double) || kind == Amr.TypeKind.UInt)
					return TranslateCoreTypeName(type);
			}

			if (type.IsConditional && !useStrictRefType)
				return string.Format("atl::Conditional< {0} >", type.GetBasicType().GetCppConstRefTypeName());
			if (type.IsOptional && !useStrictRefType)
				return string.Format("atl::Optional< {0} >", type.GetBasicType().GetCppConstRefTypeName());

			return string.Format("const {0}&", type.GetCppTypeName());
		}

		/// <summary>
		/// Returns true for nillable types whose basic type is not a by-value scalar, following the
		/// same rule as GetCppConstRefTypeName.
		/// </summary>
		public static bool IsUsingNonStrictRefType(PinDataType type)
		{
			if (type.IsGeneric || !type.IsNillable)
				return false;

			type = type.GetBasicType();
			if (type.IsPlaneCoreType && Amr.Type.Env.HasType(type.GetTypeName()))
			{
				Amr.TypeKind kind = type.ToAmrType().GetRootType().Kind;
				if ((kind >= Amr.TypeKind.Boolean && kind <= Amr.TypeKind.Double) || kind == Amr.TypeKind.UInt)
					return false;
			}
			return true;
		}

		private static string TranslateCoreTypeName(PinDataType type)
		{
			if (ExplicitTypeNames.ContainsKey(type.GetTypeName()))
				return ExplicitTypeNames[type.GetTypeName()];

			// Names unknown to the Amr environment are emitted unchanged.
			if (!Amr.Type.Env.HasType(type.GetTypeName()))
				return type.GetTypeName();
			
			Amr.Type amrType = type.ToAmrType();
			switch (amrType.GetRootType().Kind)
			{
				case Amr.TypeKind.Boolean:
					return "bool";

				case Amr.TypeKind.Real:
					return "float";
				case Amr.TypeKind.Double:
					return "double";

				case Amr.TypeKind.Integer:
					return "int";
				case Amr.TypeKind.Long:
					return "atl::int64";

				case Amr.TypeKind.String:
					return "atl::String";

				case Amr.TypeKind.Nil:
					return "atl::NilType";
				case Amr.TypeKind.Struct:
					return amrType.IsUserType ? amrType.Name : "selriren::" + type.GetCoreTypeName();

				case Amr.TypeKind.Enum:
					if (!amrType.IsUserType)
						return "selriren::" + type.GetCoreTypeName();
					// A user-defined enum leaves the switch and reaches the throw below.
					break;

				case Amr.TypeKind.UInt:
					return amrType.IsUserType ? string.Format("{0}::Type", amrType.Name) : string.Format("selriren::{0}::Type", type.GetCoreTypeName());

				default:
					throw new CodeGenException(string.Format("Unable to translate type \"{0}\" for C++ code.", type.GetTypeName()));
			}

			throw new CodeGenException(string.Format("Unable to translate type \"{0}\" for C++ code.", type.GetTypeName()));
		}

		/// <summary>
		/// Numeric and boolean kinds qualify. A struct qualifies only when its CControlTypeFlag
		/// setting is on and every field qualifies.
		/// </summary>
		public static bool IsPODType(Amr.Type type)
		{
			type = type.GetRootType();

			switch (type.Kind)
			{
				case Amr.TypeKind.UInt:
				case Amr.TypeKind.Boolean:
				case Amr.TypeKind.Integer:
				case Amr.TypeKind.Long:
				case Amr.TypeKind.Real:
				case Amr.TypeKind.Double:
					return true;

				case Amr.TypeKind.Struct:
				{
					Amr.StructType structType = type.asStructType();
					if (!structType.GetSetting(Amr.TypeSettings.CControlTypeFlag))
						return false;
					for (int i = 0; i < structType.FieldCount; i++)
					{
						if (!IsPODType(structType.GetFieldType(i)))
							return false;
					}
					return true;
				}
			}

			return false;
		}

		public static bool IsLightweightPODType(PinDataType type)
		{
			if (!type.IsValid || type.IsGeneric || type.IsArray)
				return false;

			Amr.Type amrType = type.ToAmrType();

			if (!IsPODType(amrType))
				return false;

			// The type must be a non-array POD with a constant binary size, and GetDataSize must
			// report at most 32.
			if (!amrType.HasConstBinarySize || amrType.GetDataSize() > 32)
				return false;

			return true;
		}
	}
}
