/*
 * Bridges Amr data and avdata files through the native Executor. It can read a file's type name,
 * decode a file's payload into a Data object, and save a serialized deep copy at a chosen
 * compression level. LoadFromFile receives a buffer allocated by Executor and must hand it back
 * through Executor.FreeMemory.
 */
using System;
using System.IO;
using Amr;
using ZENLEVIO.Common;
using String = Amr.String;
using Type = Amr.Type;

namespace WelreVio
{
    public static partial class DataHelper
    {
        public static bool TryGetTypeFromFile(string fileName, out Type type)
        {
            type = null;
            string typeName = Executor.ReadAvdataFileType(File.ReadAllBytes(fileName), fileName);
            if(string.IsNullOrEmpty(typeName))
                return false;

            // A type name that is found in the file but unknown to the current type environment is
            // reported as failure, and type is left null.
            if(Type.Env.HasType(typeName))
            {
                type = Type.Env.GetType(typeName);
                return true;
            }
            return false;
        }

        public static unsafe Data LoadFromFile(string fileName, Type type)
        {
            byte[] rawData = File.ReadAllBytes(fileName);
            string typeName = type.Name;

            IntPtr ptr = Executor.ReadAvdataFileData(rawData, typeName, fileName);
            if(ptr != IntPtr.Zero)
            {
                try
                {
                    return type.ReadDataFromBinary(new Reader((byte*)ptr.ToPointer(), int.MaxValue));
                }
                catch
                {
                    return null;
                }
                finally
                {
                    // This runs on both the success and the exception path, so the native buffer
                    // is freed even when decoding fails and null is returned.
                    Executor.FreeMemory(ptr);
                }
            }
            return null;
        }

        public static bool ExportToAvdataFile(string fileName, Data data, Type type, int compressionLevel)
        {
            return Executor.SaveAvdataToFile(SerializeAmr(data.CloneDepth()), fileName, type.Name, compressionLevel);
        }
    }
}
