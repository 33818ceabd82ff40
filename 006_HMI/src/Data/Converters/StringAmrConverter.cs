/*
 * Converts between .NET strings and Amr string and numeric data for the HMI data layer.
 * CheckConversionFrom and CheckConversionTo rate a type by its root kind, unwrapping conditional
 * and optional wrappers to their item type, so strings rate Checked and numbers Partial.
 * ConvertFromAmr formats numbers with the invariant culture and reports whether the destination
 * value changed. ConvertToAmr writes into an existing Amr value of the destination's kind, parsing
 * text into numbers and falling back to zero when parsing fails, while ConvertToDefaultAmr builds
 * a fresh Amr string.
 */
using System;
using System.Globalization;

// ReSharper disable once CheckNamespace
namespace HMI.Data.Converters
{
    internal class StringAmrConverter : IAmrConverter
    {
        public Type GetConverterType()
        {
            return typeof(string);
        }

        public string GetTypeName()
        {
            return "String";
        }

        public bool ShouldDispose(object data)
        {
            return false;
        }

        /// <summary>
        /// Numeric kinds rate Partial because text headed the other way only survives if it parses;
        /// the string-to-number helpers turn anything else into zero.
        /// </summary>
        public AmrConversionMode CheckConversionFrom(Amr.Type type)
        {
            switch (type.GetRootType().Kind)
            {
                case Amr.TypeKind.String:
                    return AmrConversionMode.Checked;
                case Amr.TypeKind.Integer:
                case Amr.TypeKind.Long:
                case Amr.TypeKind.Float:
                case Amr.TypeKind.Double:
                    return AmrConversionMode.Partial;
                case Amr.TypeKind.Conditional:
                    return CheckConversionFrom(type.GetRootType().asConditionalType().ItemType);
                case Amr.TypeKind.Optional:
                    return CheckConversionFrom(type.GetRootType().asOptionalType().ItemType);
                default:
                    return AmrConversionMode.Unsupported;
            }
        }

        /// <summary>
        /// The rating is symmetric, so both directions share one table.
        /// </summary>
        public AmrConversionMode CheckConversionTo(Amr.Type type)
        {
            return CheckConversionFrom(type);
        }

        /// <summary>
        /// Returns true when destinationData was replaced and false when it already held the same
        /// value.
        /// </summary>
        public bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
        {
            // A nil source clears the destination; an already-null destination counts as no change
            // and returns false.
            if (sourceData == null || sourceData.IsNil)
            {
                if (destinationData == null) return false;
                {
                    destinationData = null;
                    return true;
                }
            }

            // Conditional and optional values are judged by their item, as CheckConversionFrom does.
            if (sourceData.TypeKind == Amr.TypeKind.Conditional || sourceData.TypeKind == Amr.TypeKind.Optional)
                return ConvertFromAmr(sourceData.TypeKind == Amr.TypeKind.Conditional ? sourceData.asConditional().Value : sourceData.asOptional().Value, ref destinationData);

            string newString;
            switch (sourceData.TypeKind)
            {
                case Amr.TypeKind.Integer:
                    newString = sourceData.asInt().Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case Amr.TypeKind.Long:
                    newString = sourceData.asLong().Value.ToString(CultureInfo.InvariantCulture);
                    break;
                // Invariant formatting keeps the decimal point a dot, so a Float of 1.5 gives
                // "1.5" under any user culture.
                case Amr.TypeKind.Float:
                    newString = sourceData.asFloat().Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case Amr.TypeKind.Double:
                    newString = sourceData.asDouble().Value.ToString(CultureInfo.InvariantCulture);
                    break;
                case Amr.TypeKind.String:
                    newString = sourceData.asString().Value;
                    break;
                default:
                    throw new BadAmrConversionException(this, sourceData);
            }

            // String equality compares values, so an Integer 5 against an existing "5" leaves the
            // destination untouched and returns false.
            if (destinationData != null && newString == (string)destinationData)
                return false;
            destinationData = newString;
            return true;
        }

        private int stringToInt(object data)
        {
            // Text that doesn't parse, including null or empty text, yields 0 rather than an
            // error.
            return int.TryParse((string)data, out int value) ? value : 0;
        }

        private long stringToLong(object data)
        {
            return long.TryParse((string)data, out long value) ? value : 0L;
        }

        /// <summary>
        /// AllowThousands accepts group separators, so "1,234.5" parses to 1234.5; unparseable text
        /// gives 0.
        /// </summary>
        private float stringToFloat(object data)
        {
            // The float and double parses use the invariant culture, matching the invariant formatting
            // in ConvertFromAmr.
            return float.TryParse((string)data, NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture, out float value) ? value : 0.0f;
        }

        private double stringToDouble(object data)
        {
            return double.TryParse((string)data, NumberStyles.Float | NumberStyles.AllowThousands,
                CultureInfo.InvariantCulture, out double value) ? value : 0.0;
        }

        /// <summary>
        /// Fills an existing destination in place, so its TypeKind selects the parse; a null source
        /// sets the reference itself to null.
        /// </summary>
        public void ConvertToAmr(object sourceData, ref Amr.Data destinationData)
        {
            if (sourceData == null)
            {
                destinationData = null;
                return;
            }

            switch (destinationData.TypeKind)
            {
                case Amr.TypeKind.Integer:
                    destinationData.asInt().Value = stringToInt(sourceData);
                    break;
                case Amr.TypeKind.Long:
                    destinationData.asLong().Value = stringToLong(sourceData);
                    break;
                case Amr.TypeKind.Float:
                    destinationData.asFloat().Value = stringToFloat(sourceData);
                    break;
                case Amr.TypeKind.Double:
                    destinationData.asDouble().Value = stringToDouble(sourceData);
                    break;
                case Amr.TypeKind.String:
                    destinationData.asString().Value = (string)sourceData;
                    break;
                default:
                    throw new BadAmrConversionException(this, destinationData);
            }
        }

        /// <summary>
        /// Wraps the text in a new Amr.String without regard to any target type; null stays null.
        /// </summary>
        public Amr.Data ConvertToDefaultAmr(object data)
        {
            return data == null ? null : new Amr.String((string)data);
        }
    }
}
