/*
 * Plain managed value object for five thresholding settings. It provides value equality across
 * every field, an XOR hash of the same fields, per-field setters and op_Assign to copy all fields
 * from another instance.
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
    [DebuggerDisplay("Radius={Radius}, Threshold={Threshold}, Hysteresis={Hysteresis}")]
    public partial class ThresholdParams
    {
        private Polarity m_polarity;
        private BlobThresholdReferenceMethod m_method;
        /// <summary>
        /// Nullable radius: two unset radii compare equal, and an unset one hashes to 0.
        /// </summary>
        private int? m_radius;
        private int m_threshold;
        private int m_hysteresis;

        public ThresholdParams(Polarity polarity, BlobThresholdReferenceMethod method, int? radius, int threshold, int hysteresis)
        {
            m_polarity = polarity;
            m_method = method;
            m_radius = radius;
            m_threshold = threshold;
            m_hysteresis = hysteresis;
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(ThresholdParams lhs, ThresholdParams rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Compares the fields one by one and stops at the first difference; a null other returns
        /// false.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public bool Equals(ThresholdParams other)
        {
            if (other == null) { return false; }
            bool returnValue = m_polarity.Equals(other.m_polarity) && m_method.Equals(other.m_method) && m_radius.Equals(other.m_radius) && m_threshold.Equals(other.m_threshold) && m_hysteresis.Equals(other.m_hysteresis) ;
            GC.KeepAlive(this);
            return returnValue;
        }
        /// <summary>
        /// Only an object of exactly this runtime type can be equal; anything else returns false
        /// before any field is read.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            Type ownType = obj.GetType();
            if (GetType() != ownType)
            {
                return false;
            }
            return Equals((ThresholdParams)obj);
        }
        /// <summary>
        /// XOR of the five field hashes, so field order does not matter. With Int32 hashing to its
        /// own value, threshold 10 and hysteresis 3 give 10 ^ 3 = 9, the same as threshold 3 and
        /// hysteresis 10, before the other fields are mixed in. Changing a field through a setter
        /// changes the hash, so an instance should not be mutated while it serves as a hash key.
        /// </summary>
        public override int GetHashCode()
        {
            int thresholdHash = m_threshold.GetHashCode();
            int hysteresisHash = m_hysteresis.GetHashCode();
            int methodHash = m_method.GetHashCode();
            int polarityHash = m_polarity.GetHashCode();
            int hashWithPolarity = methodHash ^ polarityHash;
            int hashWithRadius = m_radius.GetHashCode() ^ hashWithPolarity;
            int hashWithHysteresis = hysteresisHash ^ hashWithRadius;
            int result = thresholdHash ^ hashWithHysteresis;
            GC.KeepAlive(this);
             return result;
        }

        public int Hysteresis
        {
            set { m_hysteresis = value; }
        }
        public BlobThresholdReferenceMethod Method
        {
            set { m_method = value; }
        }
        public Polarity Polarity
        {
            set { m_polarity = value; }
         }
        public int? Radius
        {
            set { m_radius = value; }
         }
        public int Threshold
        {
            set { m_threshold = value; }
         }
        /// <summary>
        /// Copies every field from rhs; a null rhs throws NullReferenceException.
        /// </summary>
        [SpecialName]
        public void op_Assign(ThresholdParams rhs)
        {
            this.m_polarity = rhs.m_polarity;
            this.m_method = rhs.m_method;
            this.m_radius = rhs.m_radius;
            this.m_threshold = rhs.m_threshold;
            this.m_hysteresis = rhs.m_hysteresis;
        }

    }
}
