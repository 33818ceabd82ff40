using System;
using System.Text;
using System.IO;

namespace ZENLEVIO.Common
{
    internal class DllBitsAnalyzer
    {

        private enum MachineType : ushort
        {
            IMAGE_FILE_MACHINE_UNKNOWN = 0x0,
            IMAGE_FILE_MACHINE_AM33 = 0x1d3,
            IMAGE_FILE_MACHINE_AMD64 = 0x8664,
            IMAGE_FILE_MACHINE_ARM = 0x1c0,
            IMAGE_FILE_MACHINE_EBC = 0xebc,
            IMAGE_FILE_MACHINE_I386 = 0x14c,
            IMAGE_FILE_MACHINE_IA64 = 0x200,
            IMAGE_FILE_MACHINE_M32R = 0x9041,
            IMAGE_FILE_MACHINE_MIPS16 = 0x266,
            IMAGE_FILE_MACHINE_MIPSFPU = 0x366,
            IMAGE_FILE_MACHINE_MIPSFPU16 = 0x466,
            IMAGE_FILE_MACHINE_POWERPC = 0x1f0,
            IMAGE_FILE_MACHINE_POWERPCFP = 0x1f1,
            IMAGE_FILE_MACHINE_R4000 = 0x166,
            IMAGE_FILE_MACHINE_SH3 = 0x1a2,
            IMAGE_FILE_MACHINE_SH3DSP = 0x1a3,
            IMAGE_FILE_MACHINE_SH4 = 0x1a6,
            IMAGE_FILE_MACHINE_SH5 = 0x1a8,
            IMAGE_FILE_MACHINE_THUMB = 0x1c2,
            IMAGE_FILE_MACHINE_WCEMIPSV2 = 0x169,
        }

        private static MachineType GetDllMachineType(string dllPath)
        {
            // Reads just the PE headers: the 4-byte offset at 0x3C, the signature there, then the
            // 2-byte machine field.
            FileStream s = new FileStream(dllPath, FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(s);
            s.Seek(0x3c, SeekOrigin.Begin);
            Int32 peOffset = br.ReadInt32();
            s.Seek(peOffset, SeekOrigin.Begin);
            UInt32 peHead = br.ReadUInt32();
            // 0x00004550 is "PE\0\0" read as a little-endian integer.
            if (peHead != 0x00004550)
                throw new Exception("Can't find PE header");

            MachineType machineType = (MachineType)br.ReadUInt16();
            // The reader and stream are closed only on success; a thrown exception leaves the file
            // handle open.
            br.Close();
            s.Close();
            return machineType;
        }

        /// <summary>
        /// Determines whether an unmanaged dll (specified by its path) is 64-bit dll or 32-bit dll
        /// </summary>
        /// <returns>
        /// true if the dll is 64-bit dll, false if it is 32-bit dll
        /// </returns>
        public static bool? IsUnmanagedDll64Bit(string dllPath)
        {
            MachineType machineType = GetDllMachineType(dllPath);
            switch (machineType)
            {
                case MachineType.IMAGE_FILE_MACHINE_IA64:
                case MachineType.IMAGE_FILE_MACHINE_AMD64:
                    return true;
                case MachineType.IMAGE_FILE_MACHINE_I386:
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Scans the whole file as text, turning every byte outside printable ASCII (32..126) into
        /// '#'.
        /// </summary>
        public static string GetSELRIRENRequirement(string dllPath)
        {
            byte[] dllData = File.ReadAllBytes(dllPath);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dllData.Length; i++)
            {
                if(dllData[i]>=32 && dllData[i]<=126)
                    sb.Append((char)(dllData[i]));
                else
                    sb.Append('#');
            }

            // Expected marker form is selriren_dll_required_in_version_A_B_C; parts 5, 6 and 7 of the
            // split form the result.
            string keyword = "selriren_dll_required_in_version";
            var str = sb.ToString();
            var idx = str.IndexOf(keyword);
            // An empty string means the marker was not found.
            if (idx == -1)
                return "";
            // Takes the keyword plus 20 characters and cuts at the first '#'; e.g.
            // "selriren_dll_required_in_version_5_3_1#" gives "5.3.1". Throws if fewer than 20
            // characters follow the keyword or fewer than eight parts remain.
            var vers = str.Substring(idx, keyword.Length + 20).Split('#')[0].Split('_');
            return vers[5] + "." + vers[6] + "." + vers[7];
        }
    }
}
