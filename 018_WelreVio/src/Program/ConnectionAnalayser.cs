/*
 * Decides whether and how the data of a source pin type can flow into a destination pin type, and
 * explains a refusal. GetConnectionMode hands both types to analyseTypesConnection. That method
 * returns Invalid for invalid types and Normal for generic ones, and otherwise asks
 * FindTypesConversion for a matching shape. Each shape is tested with IsConversionPossible, which
 * walks matching array levels and consults the conversion provider. The resulting TypeSplit pair
 * becomes ConnectionMode flags. The provider given to the constructor is the only shared state.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace WelreVio.Program
{
	public class ConnectionAnalayser
	{
		/// <summary>
		/// Pair of basic types at which IsConversionPossible found a match; when the match was
		/// reached inside array items, these are the item types, not the types passed in.
		/// </summary>
		public struct TypesPair
		{
			public PinDataType Source;
			public PinDataType Destination;

			public TypesPair(PinDataType source, PinDataType destination)
			{
				this.Source = source;
				this.Destination = destination;
			}
		}

		/// <summary>
		/// One side of a connection as split by FindTypesConversion: stored core type, the type
		/// actually converted, and the nillability modifiers found around and inside a possible
		/// array level.
		/// </summary>
		private struct TypeSplit
		{
			public PinDataType	CoreType;				// Type in which the data will be stored (let it be the 'core' type)
			public PinDataType	CoreConversionType;		// Type in which the data will be converted
			public bool			IsArray;				// True if array modifier is set, false otherwise
			public Nillability	ArrayItemModifier;		// Nillability modifier to set for array item (when converting scalar into array). Only used when IsArray is true: if IsArray is false, you must ignore ArrayItemModifier value
			public Nillability	TypeModifier;			// Nillability modifier to set for the type (when converting array into scalar).
		}

		private DataTypeConversionsProvider conversionProvider;
		public DataTypeConversionsProvider ConversionProvider { get{return conversionProvider;} }

		// dataTypeConversionProvider - produces available conversions between basic types
		public ConnectionAnalayser(DataTypeConversionsProvider conversionProvider)
		{
			// Every IsConversionPossible call consults the provider, so a missing one is rejected
			// here rather than failing later.
			if(conversionProvider==null)
			{
				throw new ArgumentException();
			}
			this.conversionProvider = conversionProvider;
		}

		// Outputs types that are subject to conversion
		public bool IsConversionPossible(PinDataType srcType, PinDataType dstType, out TypesPair outUsedConversion)
		{
			// Callers must pass basic types, as FindTypesConversion does through GetBasicType;
			// anything else throws instead of returning false.
			if(!srcType.IsBasicType || !dstType.IsBasicType)
			{
				throw new InvalidOperationException("Non-basic type provided for type conversion search.");
			}

			// Each pass examines one array level: equal types or a provider conversion succeed,
			// nillable types stop the search, and if both sides are arrays the loop steps into
			// their item types. For instance, with no provider entry for two array types but one
			// for their item types, the second pass returns the item-type pair.
			for(;;)
			{
				if(srcType==dstType)
				{
					outUsedConversion = new TypesPair(srcType, dstType);
					return true;
				}
				// Conversions are never looked up for nillable types, so a Conditional or Optional
				// type at this level matches only an identical type, tested just above.
				if(srcType.IsNillable || dstType.IsNillable)
				{
					break;
				}
				if(conversionProvider.HasConversion(srcType, dstType))
				{
					outUsedConversion = new TypesPair(srcType, dstType);
					return true;
				}
				// Stepping down needs an array on both sides; an array facing a scalar fails here
				// and is handled as a separate shape by FindTypesConversion.
				if(!srcType.IsArray || !dstType.IsArray)
				{
					break;
				}
				srcType = srcType.GetArrayItemType();
				dstType = dstType.GetArrayItemType();

				// simplify conditional/optional relationships in arrays.
				if(dstType.IsConditional && !srcType.IsOptional)
				{
					// A conditional destination item accepts a plain or conditional source item:
					// the destination wrapper is removed, and the source one too when conditional,
					// so the next pass compares underlying types. An optional source item stays
					// wrapped and the nillable check then ends the loop.
					dstType = dstType.GetBasicType();
					if(srcType.IsConditional)
					{
						srcType = srcType.GetBasicType();
					}
				}
				else if(dstType.IsOptional)
				{
					// An optional destination item accepts a plain or optional source item in the
					// same way; a conditional source item keeps both wrappers and fails on the
					// next pass.
					if(!srcType.IsConditional)
					{
						dstType = dstType.GetBasicType();
						if(srcType.IsOptional)
						{
							srcType = srcType.GetBasicType();
						}
					}
				}
			}

			outUsedConversion = default;
			return false;
		}

		/// <summary>
		/// Tries three shapes in order and keeps the first that converts: scalar to scalar, source
		/// array items into a scalar destination, then a scalar source into destination array
		/// items, so a direct conversion is always preferred over array wrapping or unwrapping.
		/// Outer modifiers of the given types go into TypeModifier, item modifiers into
		/// ArrayItemModifier; on failure both outputs are default.
		/// </summary>
		private bool FindTypesConversion(PinDataType srcType, PinDataType dstType, out TypeSplit outSrcTypeInfo, out TypeSplit outDestTypeInfo)
		{
			TypesPair conversion;
			var sourceCoreType = srcType.GetBasicType();
			var destinationCoreType = dstType.GetBasicType();
			if(IsConversionPossible(sourceCoreType, destinationCoreType, out conversion))
			{
				outSrcTypeInfo.CoreType					= sourceCoreType;
				outSrcTypeInfo.CoreConversionType		= conversion.Source;
				outSrcTypeInfo.IsArray					= false;
				outSrcTypeInfo.ArrayItemModifier		= Nillability.None;
				outSrcTypeInfo.TypeModifier				= srcType.NillabilityModifier;
				outDestTypeInfo.CoreType				= destinationCoreType;
				outDestTypeInfo.CoreConversionType		= conversion.Destination;
				outDestTypeInfo.IsArray					= false;
				outDestTypeInfo.ArrayItemModifier		= Nillability.None;
				outDestTypeInfo.TypeModifier			= dstType.NillabilityModifier;
				return true;
			}

			if(srcType.IsArray)
			{
				var newSrcType = srcType.GetArrayItemType();
				var newSourceCoreType = newSrcType.GetBasicType();
				if(IsConversionPossible(newSourceCoreType, destinationCoreType, out conversion))
				{
					outSrcTypeInfo.CoreType					= newSourceCoreType;
					outSrcTypeInfo.CoreConversionType		= conversion.Source;
					outSrcTypeInfo.IsArray					= true;
					outSrcTypeInfo.ArrayItemModifier		= newSrcType.NillabilityModifier;
					outSrcTypeInfo.TypeModifier				= srcType.NillabilityModifier;
					outDestTypeInfo.CoreType				= destinationCoreType;
					outDestTypeInfo.CoreConversionType		= conversion.Destination;
					outDestTypeInfo.IsArray					= false;
					outDestTypeInfo.ArrayItemModifier		= Nillability.None;
					outDestTypeInfo.TypeModifier			= dstType.NillabilityModifier;
					return true;
				}
			}
			if(dstType.IsArray)
			{
				var newDestType = destinationCoreType.GetArrayItemType();
				var newDestinationCoreType = newDestType.GetBasicType();
				if(IsConversionPossible(sourceCoreType, newDestinationCoreType, out conversion))
				{
					outSrcTypeInfo.CoreType					= sourceCoreType;
					outSrcTypeInfo.CoreConversionType		= conversion.Source;
					outSrcTypeInfo.IsArray					= false;
					outSrcTypeInfo.ArrayItemModifier		= Nillability.None;
					outSrcTypeInfo.TypeModifier				= srcType.NillabilityModifier;
					outDestTypeInfo.CoreType				= newDestinationCoreType;
					outDestTypeInfo.CoreConversionType		= conversion.Destination;
					outDestTypeInfo.IsArray					= true;
					outDestTypeInfo.ArrayItemModifier		= newDestType.NillabilityModifier;
					outDestTypeInfo.TypeModifier			= dstType.NillabilityModifier;
					return true;
				}
			}

			outSrcTypeInfo = default;
			outDestTypeInfo = default;
			return false;
		}

		/// <summary>
		/// Generic types pass as Normal without any conversion search. Otherwise the TypeSplit pair
		/// picks the base flag (an array kind, Singleton or Normal), Conversion is added when the
		/// two conversion types differ, and Conditional or Optional reflect nillability carried by
		/// the source.
		/// </summary>
		private ConnectionMode analyseTypesConnection(PinDataType source, PinDataType dest)
		{
			if(!source.IsValid || !dest.IsValid)
			{
				return ConnectionMode.Invalid;
			}

			if(source.IsGeneric || dest.IsGeneric)
			{
				return ConnectionMode.Normal;
			}

			TypeSplit srcSplit, destSplit;
			if(!FindTypesConversion(source, dest, out srcSplit, out destSplit))
			{
				return ConnectionMode.Invalid;
			}

			ConnectionMode.ModeFlags connectionFlags;
			// The source item modifier picks an item-nillable array kind only when the destination
			// is not nillable in the same way; otherwise the kind is ArrayPure. The source's outer
			// modifier is flagged below whatever the destination's own modifier is.
			if(srcSplit.IsArray && !destSplit.IsArray)
			{
				// Array of something to scalar of something:
				// DiscardNBest connection
				//      Image[?] => Image
				if(srcSplit.ArrayItemModifier==Nillability.Conditional && destSplit.TypeModifier!=Nillability.Conditional)
				{
					connectionFlags = ConnectionMode.ModeFlags.ArrayWithConditionals;
				}
				else if(srcSplit.ArrayItemModifier==Nillability.Optional && destSplit.TypeModifier!=Nillability.Optional)
				{
					connectionFlags = ConnectionMode.ModeFlags.ArrayWithOptionals;
				}
				else
				{
					connectionFlags = ConnectionMode.ModeFlags.ArrayPure;
				}
				if(srcSplit.CoreConversionType!=destSplit.CoreConversionType)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Conversion;
				}
				if(srcSplit.TypeModifier==Nillability.Conditional)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Conditional;
				}
				else if(srcSplit.TypeModifier==Nillability.Optional)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Optional;
				}
			}
			else if(!srcSplit.IsArray && destSplit.IsArray)
			{
				// Scalar of something to array of something:
				// MakeListOfConnection filter
				//		Image => Image[?]
				connectionFlags = ConnectionMode.ModeFlags.Singleton;
				if(srcSplit.CoreConversionType!=destSplit.CoreConversionType)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Conversion;
				}
				// A nillable scalar source needs a flag only when the destination array items do
				// not already carry the same nillability.
				if(srcSplit.TypeModifier==Nillability.Conditional && destSplit.ArrayItemModifier!=Nillability.Conditional)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Conditional;
				}
				else if(srcSplit.TypeModifier==Nillability.Optional && destSplit.ArrayItemModifier!=Nillability.Optional)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Optional;
				}
			}
			else if(!srcSplit.IsArray && !destSplit.IsArray)
			{
				// Scalar to scalar, normal or with conversion, Optional or not
				connectionFlags = ConnectionMode.ModeFlags.Normal;
				if(srcSplit.CoreConversionType!=destSplit.CoreConversionType)
				{
					connectionFlags |= ConnectionMode.ModeFlags.Conversion;
				}
				if(srcSplit.TypeModifier==Nillability.Conditional && destSplit.TypeModifier!=Nillability.Conditional)
				{
					// Conditional source to non-conditional destination: conditional connection
					connectionFlags |= ConnectionMode.ModeFlags.Conditional;
				}
				else if(srcSplit.TypeModifier==Nillability.Optional && destSplit.TypeModifier!=Nillability.Optional)
				{
					// Optional source to non-optional destination: optional connection
					connectionFlags |= ConnectionMode.ModeFlags.Optional;
				}
			}
			else
			{
				// Array to array - incompatible.
				return ConnectionMode.Invalid;
			}

			return new ConnectionMode(connectionFlags);
		}

		public ConnectionMode GetConnectionMode(PinDataType source, PinDataType dest)
		{
			return analyseTypesConnection(source, dest);
		}

		/// <summary>
		/// Checks go from specific to general: nil-containing arrays into pins without nils, a rank
		/// gap above one, a filter hint for a known core type pair, else a plain incompatibility
		/// message.
		/// </summary>
		public string GetConnectionErrorMessage(PinDataType source, PinDataType destination)
		{
			if(source.IsArrayWithNils && !destination.IsArrayWithNils)
			{
				return ZENLEVIO.Common.Translator.Tr("The source array may contain not detected elements (Nil). Consider using the RemoveNils or the MergeDefault filters.");
			}
			// Only a source exceeding the destination by two or more ranks lands here, such as a
			// rank 2 array into a scalar; a gap of one falls through.
			if(source.ArrayRank - destination.ArrayRank > 1)
			{
				return ZENLEVIO.Common.Translator.Tr("Multi-dimensional array connections are not allowed. Consider using the FlattenArray filter or creating a Step macrofilter executed in the array mode.");
			}
			// Rows hold source core type name, destination core type name and suggested filter;
			// FirstOrDefault yields null when no row matches both names.
			var suggestedFilter = new[]
			{
				new[] { "Circle2D", "Region", "CreateCircleRegion" },
				new[] { "Box", "Region", "CreateBoxRegion" },
				new[] { "Rectangle2D", "Region", "CreateRectangleRegion" },
				new[] { "Path", "Region", "CreatePolygonRegion" },
				new[] { "Real", "Matrix", "MakeMatrix" },
				new[] { "Matrix", "Image", "MatrixToImage" },
				new[] { "Image", "Region", "ThresholdToRegion" },
			}.FirstOrDefault(p => p[0]==source.GetCoreTypeName() && p[1]==destination.GetCoreTypeName());
			if(suggestedFilter!=null)
			{
				return string.Format(ZENLEVIO.Common.Translator.Tr("Incompatible data types {0} and {1}. Consider using the {2} filter."),
					source.GetTypeName(), destination.GetTypeName(), suggestedFilter[2]);
			}
			return string.Format(ZENLEVIO.Common.Translator.Tr("Incompatible data types {0} and {1}."),
				source.GetTypeName(), destination.GetTypeName());
		}
	}
}
