#pragma warning disable
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// A 64-bit hash value. Every conversion stores into a single long, so equality, hashing and
    /// ordering all rest on that long.
    /// </summary>
    [DebuggerDisplay("Value={Value}")]
    public struct Hash
    {
        public Hash([MarshalAs(UnmanagedType.U1)] bool value)
        {
            // true is stored as 1 and false as 0, so Hash(true) equals Hash(1).
            m_value = (value ? 1 : 0);
        }

        public Hash(Int32 value)
        {
            // Sign extension keeps negative values, so Hash(-1) holds -1L.
            m_value = value;
        }

        public Hash(UInt64 value)
        {
            // The cast reinterprets the bits without an overflow check, so UInt64.MaxValue becomes
            // -1 and equals Hash(-1).
            m_value = (long)value;
        }

        public Hash(Int64 value)
        {
            m_value = value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe Hash(selriren.Hash* rhs)
        {
            // Reads the native hash as a raw 64-bit value. The pointer must be non-null and point
            // to at least 8 bytes.
            m_value = *((long*)rhs);
        }

        /// <summary>
        /// Overridden equality operator for the struct.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given structs are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(Hash lhs, Hash rhs)
        {
            // Compares only the stored long.
            return lhs.m_value.Equals(rhs.m_value);
        }

        /// <summary>
        /// Overridden equality operator for the struct.
        /// </summary>
        /// <param name="other">the right hand side operand</param>
        /// <returns>whether the given structs are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(Hash other)
        {
            return m_value.Equals(other.m_value);
        }

        /// <summary>
        /// Overridden equality operator for the struct.
        /// </summary>
        /// <param name="obj">the object we're being compared to</param>
        /// <returns>whether the given structs are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // Null or a boxed value of another type gives false.
            if (((obj == null) || (this.GetType() != obj.GetType())))
            {
                return false;
            }
            return m_value.Equals(((Hash)(obj)).m_value);
        }

        /// <summary>
        /// Required for structs which provide an Equals method
        /// </summary>
        public override int GetHashCode()
        {
            // Matches Int64 hashing, so equal values always hash alike.
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Returns the native representation of this struct.
        /// </summary>
        /// <param name="out_rhs">the native representation</param>
        /// <returns>the native representation</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public unsafe selriren.Hash* Marshal(selriren.Hash* out_rhs)
        {
            *((long*)out_rhs) = m_value;
            // Writes the 64-bit value to the caller's buffer and returns that same pointer so
            // calls can be chained.
            return out_rhs;
        }

        /// <summary>
        /// A method that returns a string representation of the struct.
        /// </summary>
        /// <returns>returns a string representation of the struct</returns>
        public override string ToString()
        {
            return string.Format("{0}", Value);
        }

        /// <summary>
        /// Get/set the hash value as long value
        /// </summary>
        public long Value { get { return m_value; } set { m_value = value; } }

        /// <summary>
        /// Overridden equality operator for the struct.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given structs are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(Hash lhs, Hash rhs)
        {
            // Consistent with Equals: only the long is compared.
            return (lhs.m_value == rhs.m_value);
        }

        /// <summary>
        /// Overridden inequality operator for the struct.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given custom structs are not equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(Hash lhs, Hash rhs)
        {
            return !(lhs.m_value == rhs.m_value);
        }

        /// <summary>
        /// Converts boolean to Hash
        /// </summary>
        /// <param name="_value">bool value</param>
        /// <returns>Hash</returns>
        public static implicit operator Hash([MarshalAs(UnmanagedType.U1)] bool _value)
        {
            Hash ret;
            // Same mapping as the bool constructor: true to 1, false to 0.
            ret.m_value = (_value ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// Converts Int32 to Hash
        /// </summary>
        /// <param name="_value">Int32 value</param>
        /// <returns>Hash</returns>
        public static implicit operator Hash(Int32 _value)
        {
            Hash ret;
            ret.m_value = _value;
            return ret;
        }

        /// <summary>
        /// Converts UInt64 to Hash
        /// </summary>
        /// <param name="_value">UInt64 value</param>
        /// <returns>Hash</returns>
        public static implicit operator Hash(UInt64 _value)
        {
            Hash ret;
            // Unchecked reinterpretation, so values above Int64.MaxValue wrap to negative numbers.
            ret.m_value = (long)_value;
            return ret;
        }

        /// <summary>
        /// Converts Int64 to Hash
        /// </summary>
        /// <param name="_value">Int64 value</param>
        /// <returns>Hash</returns>
        public static implicit operator Hash(Int64 _value)
        {
            Hash ret;
            ret.m_value = _value;
            return ret;
        }

        private long m_value;
    }
}
