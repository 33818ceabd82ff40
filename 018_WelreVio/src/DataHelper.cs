/*
 * Gathers type helpers used around pins. It builds an in-memory avdata image, guesses a pin type
 * from an RValue, unwraps Conditional and Optional types and data, compares types that differ by
 * one array level, and formats repository item names for display. The avdata image is a fixed
 * header followed by the type name and the payload from SerializeAmr.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Amr;
using ZENLEVIO.Common;
using String = Amr.String;
using Type = Amr.Type;

namespace WelreVio
{
    public static partial class DataHelper
    {

        public static byte[] CreateAvdataFile(Data data)
        {
            // A null data argument throws here, so SerializeAmr's null result is never reached
            // through this method.
            string typeName = data.TypeName;
            var dataBinary = SerializeAmr(data);
            using(var fileStream = new MemoryStream())
            using(var writer = new BinaryWriter(fileStream))
            {
                // BinaryWriter writes little-endian. The layout is six ASCII bytes, a ushort
                // format number 1, three Int32 version parts, a uint character count, and the name
                // in UTF-16. Then come a uint payload length and the payload. For example, the
                // type name Integer takes 4 + 14 bytes.
                writer.Write(System.Text.Encoding.ASCII.GetBytes("AVDATA"));
                writer.Write((ushort)1);
                writer.Write(AssemblyVersion.Major);
                writer.Write(AssemblyVersion.Minor);
                writer.Write(AssemblyVersion.Build);
                writer.Write((uint)typeName.Length);
                writer.Write(System.Text.Encoding.Unicode.GetBytes(typeName));

                writer.Write((uint)dataBinary.Length);
                writer.Write(dataBinary);

                return fileStream.ToArray();
            }
        }

        public static PinDataType GetPinDataTypeOfRValue(Struct rValue)
        {
            // An explicit Type string wins when it parses. ToAmrType is called only so that an
            // unusable name throws and falls through to the literal check.
            var type = rValue["Type"].asString().Value;
            if(!string.IsNullOrEmpty(type))
            {
                try
                {
                    PinDataType dataType = new PinDataType(type);
                    dataType.ToAmrType();
                    return dataType;
                }
                catch
                {
                }
            }

            // Otherwise the literal's union case is used, but only for these four kinds; any other
            // case, such as Identifier, yields UnknownType.
            string basicType = rValue["Literal"].asUnion().TypeName;
            if(new[] { "Bool", "Integer", "Real", "String" }.Contains(basicType))
            {
                try
                {
                    return new PinDataType(basicType);
                }
                catch
                {
                }
            }

            return PinDataType.UnknownType;
        }

        public static Type GetWrappedType(Type type)
        {
            Type rootType = type.GetRootType();
            if(rootType is ConditionalType)
                return rootType.asConditionalType().ItemType;
            if(rootType is OptionalType)
                return ((OptionalType)rootType).ItemType;
            throw new InvalidCastException("Type is not Conditional nor Optional.");
        }

        public static bool IsWrappedType(Type type)
        {
            Type rootType = type.GetRootType();
            return rootType is ConditionalType || rootType is OptionalType;
        }

        public static Data GetWrappedData(Data data)
        {
            if(data is Conditional)
                return data.asConditional().Value;
            if (data is Optional)
                return data.asOptional().Value;
            throw new InvalidCastException("Data type is not Conditional nor Optional.");
        }

        public static bool AreTypesDifferentByArrayRank(PinDataType type1, PinDataType type2)
        {
            // Equal types never count. Both sides are first reduced with GetBasicType, so
            // Integer[] against Integer gives true, and Integer against Integer[] does too.
            if(type1 == type2)
                return false;

            type1 = type1.GetBasicType();
            type2 = type2.GetBasicType();

            if(type1.ArrayRank == type2.ArrayRank + 1)
            {
                var t = type1.GetArrayItemType();
                return t.Equals(type2, PinDataType.TypeEquality.FullTypeEquality);
            }

            return type1.ArrayRank + 1 == type2.ArrayRank && type1.Equals(type2.GetArrayItemType(), PinDataType.TypeEquality.FullTypeEquality);
        }

        public static string VisualizeFilterName(Repository.IRepoItem repoItem)
        {
            if(repoItem.IsTemplate)
                return repoItem.Name + "<T>";
            return repoItem.Name;
        }

        public static string VisualizeGroupName(Repository.IRepoItem item)
        {
            string groupName = item.Group.Name;
            if(item.Group.Name == null)
                throw new Exception("Invalid group name");
            if(item.IsTemplate)
                groupName += "<T>";
            return groupName + "...";
        }
    }
}
