/*
 * Decides how values move between differently typed ports: whether two types count as the same
 * definition, whether a numeric static cast is enough, and how to build conversion expressions or
 * descriptors. ConvertVariableToType produces inline expressions.
 * CreateConnectionTypeConversionInstance and RequiresConversionInstance handle connections that
 * need a separate conversion node, taking core type pairs from GetConversionCoreTypes and the
 * connection analyser. AreTypesSameTypedefs compares pin types through the Amr representation, and
 * IsTypeWithDynamicMemory tells which types use dynamic memory.
 */
using System;
using System.Diagnostics;
using WelreVio.Program;
using WelreVio.Repository;


namespace WelreVio.CodeGeneration
{
    static class TypesConversion
    {
		/// <summary>
		/// The steps run in this order: Null passes into a nillable destination, the destination's
		/// nillability is dropped for a non-nillable source, same typedefs pass through, a numeric
		/// cast is tried, and finally the value is wrapped as a singleton when the destination is
		/// exactly one array rank deeper. Anything else throws.
		/// </summary>
		public static Expression ConvertVariableToType(Expression source, PinDataType destinationType)
		{
			if (source == null)
				throw new ArgumentNullException("source");
			if (destinationType == null)
				throw new ArgumentNullException("input");
			if (!destinationType.IsValid || destinationType.IsGeneric)
				throw new CodeGenException("Invalid destination type in expression type conversion.");

			PinDataType sourceType = source.Type.GetNonRangedType();
			PinDataType destType = destinationType.GetNonRangedType();


			// A Null core value passes unchanged into any nillable destination.
			if (destType.IsNillable && sourceType.IsPlaneCoreType && sourceType.GetCoreTypeName() == "Null")
				return source;

			// Example: Integer into Conditional Integer is compared against Integer, so the source
			// is returned as is.
			if (destType.IsNillable && !sourceType.IsNillable)
				destType = destType.GetBasicType();
			

			// Skip conversion for identical types (plus type ranges).
			if (AreTypesSameTypedefs(sourceType, destType))
				return source;

			// Try static cast (supported for core types).
			if (CanStaticCastTypes(sourceType, destType))
				return new StaticCastVariableConversion(source, destType);

			// Example: Integer into Real[] casts to Real in the recursive call, then wraps the
			// result in a one-element array. Only a single extra rank is handled.
			if (destType.ArrayRank == sourceType.ArrayRank + 1)
			{
				PinDataType destItemType = destType.GetArrayItemType();
				Expression conversion =  ConvertVariableToType(source, destItemType);
				return new SingletonVariableConversion(conversion, destItemType);
			}
			throw new CodeGenException(string.Format("Invalid connection conversion state. Unable to assign variable of type \"{0}\" to type \"{1}\".", source.Type, destinationType));
		}

		public static Expression ConvertVariableForInput(Expression source, InputPort input)
		{
			return ConvertVariableToType(source, input.DataType);
		}

		/// <summary>
		/// Accepts four cases: full equality, a non-nillable source into a nillable destination
		/// over the same typedef, matching typedefs, and Null into a nillable destination. The
		/// destination comes first in the parameter list.
		/// </summary>
		public static bool VerifyTypeAssignment(PinDataType destination, PinDataType source)
		{
			if (destination.Equals(source, PinDataType.TypeEquality.FullTypeEquality))
				return true;

			if (destination.IsNillable && !source.IsNillable && AreTypesSameTypedefs(destination.GetBasicType(), source))
				return true;

			if (AreTypesSameTypedefs(destination, source))
				return true;

			// Allow Nil assignment.
			if (destination.IsNillable && source.GetTypeName() == "Null")
				return true;
			
			return false;
		}

		/// <summary>
		/// Reduces both port types to the pair that the conversion node handles per item, according
		/// to the connection mode, and looks up a native converter when the core types differ.
		/// </summary>
		public static TypeConversionItem CreateConnectionTypeConversionInstance(Connection connection)
		{
			ConnectionAnalayser connectionAnalyser = connection.ParentProgram.ConnectionAnalyser;

			PinDataType sourceType = connection.SourcePort.DataType.GetNonRangedType();
			PinDataType destType = connection.DestinationPort.DataType.GetNonRangedType();

			ConnectionMode connectionMode = connectionAnalyser.GetConnectionMode(sourceType, destType);
			if (!connectionMode.IsValid)
				throw new CodeGenException(string.Format("Unable to determine connection mode for conversion of types \"{0}\" and \"{1}\".", sourceType, destType));

			PinDataType itemType = null;
			// Array modes convert each source item into the destination's basic type.
			if (connectionMode.IsAnyArray)
			{
				sourceType = sourceType.GetArrayItemType().GetBasicType();
				destType = destType.GetBasicType();
			}
			else if (connectionMode.IsSingleton)
			{
				// Singleton modes convert the source into the destination's item type. When the
				// destination is not an array with nils, itemType carries the basic item type,
				// used only for the core-type lookup.
				if (connectionMode.IsConditionalOrOptional && destType.NillabilityModifier == sourceType.NillabilityModifier)
				{
					sourceType = sourceType.GetBasicType();
					destType = destType.GetArrayItemType().GetBasicType();
				}
				else if (!destType.IsArrayWithNils)
				{
					sourceType = sourceType.GetBasicType();
					itemType = destType.GetArrayItemType().GetBasicType();
					destType = destType.GetBasicType();
				}
				else
				{
					itemType = destType.GetArrayItemType();
					destType = destType.GetBasicType();
				}
			}
			else
			{
				sourceType = sourceType.GetBasicType();
				destType = destType.GetBasicType();
			}

			// When itemType is set it replaces destType in the core lookup, while destType stays
			// as the destination of the item being built.
			ConnectionAnalayser.TypesPair conversionCoreTypes = GetConversionCoreTypes(sourceType, (itemType ?? destType), connectionAnalyser);

			NativeFilterRepoItem converter = null;
			// A converter is needed only when the core types differ. A result that is not a
			// NativeFilterRepoItem counts as missing and throws.
			if (!AreTypesSameTypedefs(conversionCoreTypes.Source, conversionCoreTypes.Destination))
			{
				converter = connectionAnalyser.ConversionProvider.GetConverter(conversionCoreTypes.Source, conversionCoreTypes.Destination) as NativeFilterRepoItem;
				if (converter == null)
				{
					throw new CodeGenException(string.Format("Native conversion filter for pair \"{0}\", \"{1}\" not available.",
						conversionCoreTypes.Source.GetTypeName(), conversionCoreTypes.Destination.GetTypeName()));
				}
			}

			// In plain mode, one shared array level is removed when both sides have array levels
			// beyond the converter's, and a shared nillability modifier is removed as well.
			if (!connectionMode.IsAnyArray && !connectionMode.IsSingleton)
			{
				bool isOutputArray;
				if (converter != null)
					isOutputArray = sourceType.ArrayRank > conversionCoreTypes.Source.ArrayRank && destType.ArrayRank > conversionCoreTypes.Destination.ArrayRank;
				else
					isOutputArray = sourceType.IsArray && destType.IsArray;

				if (isOutputArray)
				{
					sourceType = sourceType.GetArrayItemType();
					destType = destType.GetArrayItemType();
				}

				if (sourceType.IsNillable && destType.IsNillable && sourceType.NillabilityModifier == destType.NillabilityModifier)
				{
					sourceType = sourceType.GetBasicType();
					destType = destType.GetBasicType();
				}
			}

			return new TypeConversionItem(sourceType, destType, converter);
		}

		/// <summary>
		/// Returns true when the connection needs its own conversion node rather than an inline
		/// expression. A singleton of a dynamic-memory type always needs one, unless the mode is
		/// conditional or optional and both nillability modifiers match. In every other case,
		/// levels are stripped by mode and a node is needed unless the types share typedefs or can
		/// be cast.
		/// </summary>
		public static bool RequiresConversionInstance(Connection connection)
		{
			ConnectionMode connectionMode = connection.DestinationPort.ConnectionMode;

			PinDataType sourceType = connection.SourcePort.DataType.GetNonRangedType();
			PinDataType destType = connection.DestinationPort.DataType.GetNonRangedType();
			if (connectionMode.IsSingleton && IsTypeWithDynamicMemory(sourceType))
			{
				if (!connectionMode.IsConditionalOrOptional || destType.NillabilityModifier != sourceType.NillabilityModifier)
					return true;
			}
			if (connectionMode.IsConditionalOrOptional)
				sourceType = sourceType.GetBasicType();
			if (connectionMode.IsSingleton)
			{
				destType = destType.GetArrayItemType();
			}
			else if (connectionMode.IsAnyArray)
			{
				sourceType = sourceType.GetArrayItemType();

				if (connectionMode.IsArrayWithConditionals || connectionMode.IsArrayWithOptionals)
					sourceType = sourceType.GetBasicType();
			}
			if (!sourceType.IsNillable && destType.IsNillable)
				destType = destType.GetBasicType();
			return !(AreTypesSameTypedefs(sourceType, destType) || CanStaticCastTypes(sourceType, destType));
		}


		/// <summary>
		/// Asks the analyser for the conversion pair on basic types. Rank-1 arrays whose items can
		/// be cast are reduced to their items, so Integer[] to Real[] becomes Integer to Real.
		/// </summary>
		public static ConnectionAnalayser.TypesPair GetConversionCoreTypes(PinDataType srcType, PinDataType dstType, ConnectionAnalayser analyser)
		{
			ConnectionAnalayser.TypesPair typesSequence;
			if (!analyser.IsConversionPossible(srcType.GetBasicType(), dstType.GetBasicType(), out typesSequence))
				throw new CodeGenException(string.Format("Unable to convert connection type \"{0}\" to \"{1}\".", srcType, dstType));

			if (typesSequence.Source.ArrayRank == 1 && typesSequence.Destination.ArrayRank == 1 &&
				CanStaticCastTypes(typesSequence.Source.GetArrayItemType(), typesSequence.Destination.GetArrayItemType()))
			{
				typesSequence.Source = typesSequence.Source.GetArrayItemType();
				typesSequence.Destination = typesSequence.Destination.GetArrayItemType();
			}

			return typesSequence;
		}

		/// <summary>
		/// Only non-array, non-nillable Integer, Real, Long or Double pairs qualify. Long to Real
		/// is true, while Integer[] to Real[] and Conditional Integer to Integer are false.
		/// </summary>
		public static bool CanStaticCastTypes(PinDataType srcType, PinDataType dstType)
		{
			if (srcType.IsArray || srcType.IsNillable || dstType.IsArray || dstType.IsNillable)
				return false;
			string srcCore = srcType.GetCoreTypeName();
			string dstCore = dstType.GetCoreTypeName();
			return ((srcCore == "Integer" || srcCore == "Real" || srcCore == "Long" || srcCore == "Double") &&
					(dstCore == "Integer" || dstCore == "Real" || dstCore == "Long" || dstCore == "Double"));
		}

		/// <summary>
		/// Compares root types, so two typedefs that both resolve to Integer are the same.
		/// </summary>
		public static bool AreTypesSameTypedefs(Amr.Type type1, Amr.Type type2)
		{
			if (type1 == null || type2 == null)
				throw new ArgumentNullException();

			Amr.Type rootType1 = type1.GetRootType(), rootType2 = type2.GetRootType();
			if (rootType1.Kind != rootType2.Kind)
				return false;

			switch (rootType1.Kind)
			{
				case Amr.TypeKind.Boolean:
				case Amr.TypeKind.Integer:
				case Amr.TypeKind.Long:
				case Amr.TypeKind.Real:
				case Amr.TypeKind.Double:
				case Amr.TypeKind.String:
					return true;

				// Structs and enums compare by the names of the given types, not their root types.
				case Amr.TypeKind.Struct:
				case Amr.TypeKind.Enum:
					return (type1.Name == type2.Name);

				case Amr.TypeKind.Array:
					return AreTypesSameTypedefs(rootType1.asListType().ItemsType, rootType2.asListType().ItemsType);

				case Amr.TypeKind.Conditional:
					return AreTypesSameTypedefs(rootType1.asConditionalType().ItemType, rootType2.asConditionalType().ItemType);

				case Amr.TypeKind.Optional:
					return AreTypesSameTypedefs(rootType1.asOptionalType().ItemType, rootType2.asOptionalType().ItemType);

				// Any kind not listed is never treated as the same.
				default:
					return false;
			}
		}

		/// <summary>
		/// Full equality short-circuits. Otherwise array rank and nillability must match before the
		/// range-free Amr types are compared.
		/// </summary>
		public static bool AreTypesSameTypedefs(PinDataType type1, PinDataType type2)
		{
			if (type1 == null || type2 == null || type1.IsGeneric || type2.IsGeneric)
				throw new ArgumentException();

			if (type1.Equals(type2, PinDataType.TypeEquality.FullTypeEquality))
				return true;

			// Exit when array ranks or nillability differ.
			if (type1.ArrayRank != type2.ArrayRank || type1.NillabilityModifier != type2.NillabilityModifier)
				return false;

			return AreTypesSameTypedefs(type1.GetNonRangedType().ToAmrType(), type2.GetNonRangedType().ToAmrType());
		}

		/// <summary>
		/// Strings, arrays and User kinds count as dynamic. Nillable wrappers defer to their item,
		/// and a struct counts if any field does.
		/// </summary>
		private static bool IsTypeWithDynamicMemory(Amr.Type type)
		{
			type = type.GetRootType();

			switch (type.Kind)
			{
				case Amr.TypeKind.Array:
				case Amr.TypeKind.String:
				case Amr.TypeKind.User:
					return true;

				case Amr.TypeKind.Conditional:
					return IsTypeWithDynamicMemory(type.asConditionalType().ItemType);

				case Amr.TypeKind.Optional:
					return IsTypeWithDynamicMemory(type.asOptionalType().ItemType);

				case Amr.TypeKind.Struct:
				{
					Amr.StructType structType = type.asStructType();
					for (int i = 0; i < structType.FieldCount; i++)
					{
						if (IsTypeWithDynamicMemory(structType.GetFieldType(i)))
							return true;
					}
					// A struct with no dynamic field falls through to false.
					break;
				}
			}

			return false;
		}

		/// <summary>
		/// Nillability is stripped first, so a pin-level array returns true without any Amr lookup.
		/// </summary>
		public static bool IsTypeWithDynamicMemory(PinDataType type)
		{
			if (type == null || !type.IsValid || type.IsGeneric)
				throw new ArgumentException("Invalid type description for type info.");

			type = type.GetBasicType();
			if (type.IsArray)
				return true;

			return IsTypeWithDynamicMemory(type.ToAmrType());
		}
	}
}
