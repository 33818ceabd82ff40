/*
 * Converts Amr data to and from its binary form. SerializeAmr drives the type's own writer. Every
 * DeserializeAmr overload funnels into one that reads from a raw byte pointer, and a missing
 * pointer or array becomes a Null data object rather than null.
 */
using System;
using Amr;
using ZENLEVIO.Common;
using String = Amr.String;
using Type = Amr.Type;

namespace WelreVio
{
    public static partial class DataHelper
    {
        public static byte[] SerializeAmr(Data data)
        {
            // Null input gives null output here, whereas the deserializers return a Null data
            // object.
            if(data == null)
                return null;
            Type type = data.Type;
            var serializer = new Writer();
            type.WriteDataToBinary(serializer, data);
            byte[] serializedData = serializer.ExportData();
            return serializedData;
        }

        public static unsafe Data DeserializeAmr(Type type, IntPtr dataPtr)
        {
            if(dataPtr == IntPtr.Zero)
                return new Null();
            return DeserializeAmr(type, (byte*) dataPtr.ToPointer());
        }

        public static unsafe Data DeserializeAmr(Type type, byte[] data)
        {
            if(data == null)
                return new Null();
            // Pinning keeps the array from moving while the pointer overload reads it; the pin is
            // released when this statement returns.
            fixed (byte* ptr = data)
                return DeserializeAmr(type, ptr);
        }

        public static Data DeserializeAmr(string typeName, byte[] data)
        {
            if(string.IsNullOrEmpty(typeName))
                throw new ArgumentNullException("typeName");
            return DeserializeAmr(Type.Env.GetType(typeName), data);
        }


        public static Data CreateDefaultFromRValue(PinDataType type, Struct rValue)
        {
            if(type.IsGeneric || rValue["Literal"].asUnion().TypeName == "Null")
                return new Null();
            return Type.CreateDataFromRValue(type.ToAmrType(), rValue);
        }
    }
}
