/*
 * Helper extensions over Amr data values that see through Conditional and Optional wrappers, which
 * are unwrapped at most once each and in that order, before acting on a list or struct.
 * TryGetPropertyValue and TrySetPropertyValue walk a PortPropertyName path one segment at a time
 * through nested structs, unwrapping any nillable layer they meet on the way. GetArraySize finds
 * an element count either from a list or from a known struct type name. MakeNillable,
 * MakeConditional and MakeOptional wrap a present, non-nillable value in a new Conditional or
 * Optional.
 */
using Amr;
using WelreVio.Program;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.ProgramAnalysis
{
    public static class AmrExtensions
    {
        /// <summary>
        /// A nil Conditional or nil Optional counts as true; any non-list value that is present
        /// gives false.
        /// </summary>
        public static bool IsEmptyListOrNil(this Amr.Data data)
        {
            if (data.TypeKind == TypeKind.TYPE_CONDITIONAL)
            {
                if (data.asConditional().IsNil)
                    return true;

                data = data.asConditional().Value;
            }

            if (data.TypeKind == TypeKind.TYPE_OPTIONAL)
            {
                if (data.asOptional().IsNil)
                    return true;

                data = data.asOptional().Value;
            }

            return data.TypeKind == TypeKind.TYPE_LIST &&
                data.asList().Count == 0;
        }

        /// <summary>
        /// Lazy; Count is read again on each step, so the list should not change while it is being
        /// enumerated.
        /// </summary>
        public static IEnumerable<Amr.Data> AsEnumerable(this Amr.List list)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                yield return list[i];
            }
        }

        /// <summary>
        /// Yields, lazily and in list order, each element whose "Name" string field equals
        /// structName; every element must be a struct with that field, since each one is cast and
        /// indexed without a check.
        /// </summary>
        public static IEnumerable<Amr.Struct> GetStructsWithName
        (
            this Amr.List listOfStructs,
            string structName
        )
        {
            IEnumerable<Amr.Struct> structs = listOfStructs.AsEnumerable().Select(itm => itm.asStruct());
            foreach (Amr.Struct i in structs)
            {
                if (i["Name"].asString().Value == structName)
                    yield return i;
            }
        }


        public static string GetStuctStringFieldValue
        (
            this Amr.Struct structure,
            string stringFieldName
        )
        {
            Amr.String structNameField = structure[stringFieldName].asString();
            return structNameField.Value;
        }

        public static int GetStructIntFieldValue
        (
            this Amr.Struct structure,
            string intFieldName
        )
        {
            Amr.Int widthField = structure[intFieldName].asInt();
            return widthField.Value;
        }

        /// <summary>
        /// For a path of size 2 such as A.B, it checks that A exists, steps into A and trims the
        /// path to B. It then unwraps any nillable layer and sets B on the struct it reaches. It
        /// returns false if a field is missing, a nillable layer is nil, or the path is empty.
        /// </summary>
        public static bool TrySetPropertyValue
        (
            this Amr.Data data,
            PortPropertyName propertyName,
            Amr.Data propertyData
        )
        {
            PortPropertyName remainingPropertyName = propertyName;
            Amr.Data currentData = data;

            while (!remainingPropertyName.IsEmpty && currentData != null)
            {
                // Unwrapping a nillable layer leaves the path unchanged, so the next pass looks at
                // the wrapped value with the same segment.
                switch (currentData.GetRootType().Kind)
                {
                    case TypeKind.TYPE_CONDITIONAL:
                        if (currentData.asConditional().IsNil)
                            return false;

                        currentData = currentData.asConditional().Value;

                        break;

                    case TypeKind.TYPE_OPTIONAL:
                        if (currentData.asOptional().IsNil)
                            return false;

                        currentData = currentData.asOptional().Value;

                        break;

                    case TypeKind.TYPE_STRUCT:
                    // Any kind that is not nillable is treated as a struct here, so the value
                    // found at each path segment is expected to be a struct.
                    default:

                        if (!currentData.asStruct().HasField(remainingPropertyName.First()))
                            return false;

                        if (remainingPropertyName.Size == 1)// is last field
                        {
                            currentData.asStruct().SetField(remainingPropertyName.Single(), propertyData);
                            return true;
                        }
                        else
                        {
                            currentData = currentData.asStruct()[remainingPropertyName.First()];
                            // Drops the segment just consumed so that First() names the field at
                            // the next nesting level.
                            remainingPropertyName = remainingPropertyName.TrimStart(1);
                        }

                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same walk as TrySetPropertyValue. On failure, including an empty path, the out
        /// value is set to null; on success it is the field value found at the last segment.
        /// </summary>
        public static bool TryGetPropertyValue
        (
            this Amr.Data data,
            PortPropertyName propertyName,
            out Amr.Data propertyData
        )
        {
            PortPropertyName remainingPropertyName = propertyName;
            propertyData = data;

            while (!remainingPropertyName.IsEmpty && propertyData != null)
            {
                switch (propertyData.GetRootType().Kind)
                {
                    case TypeKind.TYPE_CONDITIONAL:
                        if (propertyData.asConditional().IsNil)
                            return false;

                        propertyData = propertyData.asConditional().Value;

                        break;

                    case TypeKind.TYPE_OPTIONAL:
                        if (propertyData.asOptional().IsNil)
                            return false;

                        propertyData = propertyData.asOptional().Value;

                        break;

                    case TypeKind.TYPE_STRUCT:
                    default:

                        if (!propertyData.asStruct().HasField(remainingPropertyName.First()))
                            return false;

                        if (remainingPropertyName.Size == 1)// is last field
                        {
                            propertyData = propertyData.asStruct()[remainingPropertyName.Single()];
                            return true;
                        }
                        else
                        {
                            propertyData = propertyData.asStruct()[remainingPropertyName.First()];
                            remainingPropertyName = remainingPropertyName.TrimStart(1);
                        }

                        break;
                }
            }

            propertyData = null;
            return false;
        }

        /// <summary>
        /// Returns null for invalid data or for a nil wrapper, and gives the Count of a list. A
        /// struct is handed to the struct overload; any other kind throws.
        /// </summary>
        public static int? GetArraySize(this Amr.Data arrayMayBeNillable, ProgramModel parentProgram)
        {
            if (arrayMayBeNillable.TypeKind == TypeKind.TYPE_INVALID)
                return null;

            if (arrayMayBeNillable.TypeKind == TypeKind.TYPE_CONDITIONAL)
            {
                if (arrayMayBeNillable.asConditional().IsNil)
                    return null;

                arrayMayBeNillable = arrayMayBeNillable.asConditional().Value;
            }

            if (arrayMayBeNillable.TypeKind == TypeKind.TYPE_OPTIONAL)
            {
                if (arrayMayBeNillable.asOptional().IsNil)
                    return null;

                arrayMayBeNillable = arrayMayBeNillable.asOptional().Value;
            }

            if (arrayMayBeNillable.TypeKind == TypeKind.TYPE_LIST)
                return arrayMayBeNillable.asList().Count;

            if (arrayMayBeNillable.TypeKind == TypeKind.TYPE_STRUCT)
                return GetArraySize(arrayMayBeNillable.asStruct(), parentProgram);

            throw new ApplicationException("Array expected, while a different type found.");
        }

        /// <summary>
        /// The count is chosen by type name. Blob-backed types divide the blob byte size by a fixed
        /// divisor, so a 64-byte blob in field 2 of a Histogram gives 4. A Point3DGrid that is 640
        /// wide and 480 high gives 307200.
        /// </summary>
        public static int? GetArraySize(this Amr.Struct data, ProgramModel parentProgram)
        {
            string typeName = data.TypeName;
            switch (typeName)
            {
                case "Histogram":
                    return (int)(data[2].asBlob().Size / 16);
                case "Path":
                    return (int)(data[0].asBlob().Size / 8);
                case "Profile":
                    return (int)(data[2].asBlob().Size / 4);
                case "Point3DGrid":
                    return GetStructIntFieldValue(data, "Width") * GetStructIntFieldValue(data, "Height");
                case "Surface":
                    return GetStructIntFieldValue(data, "Width") * GetStructIntFieldValue(data, "Height");
                case "Segment2D":
                    return 2;
                case "Matrix":
                    // The struct's first two positional fields are multiplied, so a 3 by 4 Matrix
                    // gives 12.
                    return data[0].asInt().Value * data[1].asInt().Value;
                default:
                    // Either way this throws; the check only picks the message, which separates
                    // types that are not arrays at all from convertible types this method cannot
                    // size.
                    PinDataType pinDataType = new PinDataType(typeName);
                    if (!pinDataType.IsAutoConvertableToArray(parentProgram.ConversionsProvider))
                        throw new ApplicationException("Array expected, while a different type found.");
                    else
                        throw new ApplicationException("Conversion of data type " + typeName + " not implemented.");
            }
        }

        /// <summary>
        /// Both data and type are checked before IsConditional chooses which wrapper to build, so a
        /// type that is not nillable is rejected rather than wrapped.
        /// </summary>
        public static Amr.Data MakeNillable(this Amr.Data data, PinDataType type)
        {
            if (data == null || data.IsNil)
                throw new ArgumentNullException("data");

            if (type == null)
                throw new ArgumentNullException("type");

            if (type.IsNillable == false)
                throw new ArgumentException("Type must be either Conditional or Optional.", "type");

            return type.IsConditional ? MakeConditional(data) : MakeOptional(data);
        }

        public static Amr.Conditional MakeConditional(this Amr.Data data)
        {
            if (data == null || data.IsNil)
                throw new ArgumentNullException("data");

            // Already nillable data is rejected so that a nillable layer is never wrapped inside
            // another.
            if (data.GetRootType().Kind == TypeKind.TYPE_CONDITIONAL || data.GetRootType().Kind == TypeKind.TYPE_OPTIONAL)
                throw new ArgumentException("Cannot create conditional wrapper for data that is already nullable.", "data");

            // The wrapper gets the same type name as the data and is then filled from it through
            // AssignFrom.
            Amr.Conditional result = new Conditional(data.TypeName);
            result.AssignFrom(data);
            return result;
        }

        public static Amr.Optional MakeOptional(this Amr.Data data)
        {
            if (data == null || data.IsNil)
                throw new ArgumentNullException("data");

            if (data.GetRootType().Kind == TypeKind.TYPE_CONDITIONAL || data.GetRootType().Kind == TypeKind.TYPE_OPTIONAL)
                throw new ArgumentException("Cannot create optional wrapper for data that is already nullable.", "data");

            Amr.Optional result = new Optional(data.TypeName);
            result.AssignFrom(data);
            return result;
        }
    }
}
