/*
 * Generates short random tags for data file names, builds the file name pattern that uses them,
 * and reads or writes RValue structures whose Literal field is a union. GenerateHash keeps drawing
 * tags until one clashes neither with an existing file nor with the caller's list.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// The first eight characters of a GUID's default string form are hex digits, because its
        /// first hyphen comes after them.
        /// </summary>
        public static string GetRandomHash() { return Guid.NewGuid().ToString().Substring(0, 8); }

        /// <summary>
        /// For example, fileName input, hash 3f2a9c1e and a core type that renders as Integer give
        /// input.3f2a9c1e.Integer.avdata.
        /// </summary>
        public static string GetHashedDataFileName(string fileName, PinDataType dataType, string hash) { return $"{fileName}.{hash}.{dataType.GetCoreType()}.avdata"; }

        public static string GenerateHash(List<string> hashList, string filename, PinDataType dataType)
        {
            string hash;
            do
                hash = Guid.NewGuid().ToString().Substring(0, 8);
            while(File.Exists(GetHashedDataFileName(filename, dataType, hash)) || hashList.Contains(hash));
            return hash;
        }

        public static Data ToNilableDataOfType(Data value, PinDataType type)
        {
            if(value == null || value is Null)
                return new Null();
            // The value is copied into a fresh instance of the target type, so the result carries
            // that type rather than the value's own.
            Data data = type.ToAmrType().NewData();
            data.AssignFrom(value);
            return data;
        }


        public static string GetHashFromFirstElement(List amrList, int index = 0)
        {
            if(amrList.Count < 1)
                return null;
            if(amrList[0].TypeKind == TypeKind.List) return GetHashFromFirstElement(amrList[index].asList());
            if(amrList[0].TypeKind == TypeKind.Struct)
            {
                Data RValueRepr = amrList[index].asStruct().Type.Name == "RValue" ? amrList[index].asStruct()["Literal"] : null;
                if(RValueRepr == null) return null;
                Data firstElem = RValueRepr.asUnion().Value;
                // A nil literal at this position moves the search on to the next element; reaching
                // the last element stops the recursion.
                if(firstElem.TypeKind == TypeKind.Null && index < amrList.Count - 1)
                    return GetHashFromFirstElement(amrList, index + 1);
                if(firstElem.TypeKind == TypeKind.Struct && firstElem.asStruct().HasField("Hash"))
                    return firstElem.asStruct()["Hash"].ToString();
            }
            return null;
        }

        public static Struct WriteIdentifierToRValue(string value)
        {
            Struct rValue = Type.Env.NewData("RValue").asStruct();
            rValue["Literal"].asUnion().Set("Identifier", new String(value));
            return rValue;
        }
    }
}
