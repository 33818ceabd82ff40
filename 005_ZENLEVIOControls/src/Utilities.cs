/*
 * Holds small helpers for layout, colour and Amr types. They centre a size, darken bright colours,
 * compare type names with their "?" and "*" forms, and unwrap conditional and optional types and
 * data.
 */
using System;
using System.Drawing;

namespace ZENLEVIO.Controls
{
    static class Utilities
    {
        /// <summary>
        /// Object 30 in container 100 gives 35; an object larger than its container gives 0, never
        /// a negative offset.
        /// </summary>
        public static int CenterOffset(int objectSize, int containerSize)
        {
            return objectSize <= containerSize ? (containerSize - objectSize) / 2 : 0;
        }

        /// <summary>
        /// Darkens colours whose mean channel value is above limit, by the difference, on every
        /// channel. For example, with limit 100, (200,150,100) has a mean of 150, so each channel
        /// drops by 50. A channel darker than the drop stops at 0.
        /// </summary>
        public static Color ReduceColor(Color knownColor, int limit)
        {
            Math.Min(0, limit);
            Math.Max(limit, 255);

            //get total color value, negative if exceeds the limit
            int totalColorValue = knownColor.R + knownColor.G + knownColor.B;
            // Uses integer division and keeps the change at zero or below, so a colour whose mean
            // is under the limit is returned with unchanged channels; alpha is always kept.
            totalColorValue = Math.Min(0, limit - totalColorValue / 3);

            Color reduced = Color.FromArgb(knownColor.A, Math.Max(0, knownColor.R + totalColorValue), Math.Max(0, knownColor.G + totalColorValue), Math.Max(0, knownColor.B + totalColorValue));
            return reduced;
        }

        public static string PrintStackTrace(Exception e)
        {
            return "";
        }

        public static bool CompareAmrType(string baseType, string toCompare, bool allowConditional = true, bool allowOptional = true)
        {
            // && binds tighter than ||, so base "Integer" matches "Integer", "Integer?" when
            // allowConditional is set, and "Integer*" when allowOptional is set.
            return baseType == toCompare || baseType + "?" == toCompare && allowConditional || baseType + "*" == toCompare && allowOptional;
        }

        public static bool IsWrappedType(Amr.Type type)
        {
            // Aliases are resolved through the root type first.
            Amr.Type rootType = type.GetRootType();
            return rootType is Amr.ConditionalType || rootType is Amr.OptionalType;
        }

        public static Amr.Data GetWrappedData(Amr.Data data)
        {
            // Checks the data's own class, not a root type, and throws for anything else.
            if (data is Amr.Conditional)
            {
                return data.asConditional().Value;
            }
            if (data is Amr.Optional)
            {
                return data.asOptional().Value;
            }
            
            throw new InvalidCastException("Data type is not Conditional nor Optional.");
        }

        public static Amr.Type GetWrappedType(Amr.Type type)
        {
            Amr.Type rootType = type.GetRootType();
            if (rootType is Amr.ConditionalType)
            {
                return rootType.asConditionalType().ItemType;
            }
            if (rootType is Amr.OptionalType)
            {
                return rootType.asOptionalType().ItemType;
            }
               
            throw new InvalidCastException("Type is not Conditional nor Optional.");
        }

        public static bool IsDefaultValue(this Amr.Type type, Amr.Data data)
        {
            // Data counts as default when it equals the fresh data the type creates.
            return type.NewData().Equals(data);
        }
    }
}
