/*
 * Identifies a model by file, optional device kind and device index. It provides value equality
 * across all three, an XOR hash of the same fields, setters, and op_Assign to copy from another
 * instance.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    [DebuggerDisplay("ModelFile={ModelFile}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
    public partial class WeaverModelId
    {
        /// <summary>
        /// Must be non-null for Equals and GetHashCode, which call methods on it directly.
        /// </summary>
        private string m_modelFile;
        private DeviceKind? m_deviceType;
        private int m_deviceIndex;

        public WeaverModelId(string modelFile, DeviceKind? deviceType, int deviceIndex)
        {
            m_modelFile = modelFile;
            m_deviceType = deviceType;
            m_deviceIndex = deviceIndex;
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(WeaverModelId lhs, WeaverModelId rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// String comparison here is ordinal and case-sensitive, so file names differing only in
        /// case are unequal; two unset device kinds compare equal.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public bool Equals(WeaverModelId other)
        {
            if (other == null) { return false; }
            bool returnValue = m_modelFile.Equals(other.m_modelFile) && m_deviceType.Equals(other.m_deviceType) && m_deviceIndex.Equals(other.m_deviceIndex)     ;
            GC.KeepAlive(this);
            return returnValue;
        }
        /// <summary>
        /// Requires exactly the same runtime type before delegating to the typed overload.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            Type ownType = obj.GetType();
            if (GetType() != ownType)
            {
                GC.KeepAlive(this);
                return false;
            }
            return Equals((WeaverModelId)obj);
        }
        /// <summary>
        /// XOR of the three field hashes, with an unset device kind contributing 0; for example,
        /// device index 0 and no device kind leave just the model file's hash.
        /// </summary>
        public override int GetHashCode()
        {
            int deviceIndexHash = m_deviceIndex.GetHashCode();
            int hashWithDeviceType = m_modelFile.GetHashCode() ^ m_deviceType.GetHashCode();
            int result = deviceIndexHash ^ hashWithDeviceType;
            GC.KeepAlive(this);
             return result;
        }

        public int DeviceIndex
        {
            set { m_deviceIndex = value; }
         }
        public DeviceKind? DeviceType
        {
            set { m_deviceType = value; }
         }
        public string ModelFile
        {
            set { m_modelFile = value; }
         }
        /// <summary>
        /// Copies all three fields from rhs; the string reference is shared, and strings cannot be
        /// changed in place.
        /// </summary>
        [SpecialName]
        public void op_Assign(WeaverModelId rhs)
        {
            this.m_modelFile = rhs.m_modelFile;
            this.m_deviceType = rhs.m_deviceType;
            this.m_deviceIndex = rhs.m_deviceIndex;
        }

    }
}
