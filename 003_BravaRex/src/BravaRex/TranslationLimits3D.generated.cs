/*
 * Holds X, Y and Z translation limits as three ValueLimits values. They are compared and hashed
 * per axis, and setters and op_Assign change them after construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    public partial class TranslationLimits3D
    {
        private ValueLimits m_translateX;
        private ValueLimits m_translateY;
        private ValueLimits m_translateZ;
  
        public TranslationLimits3D(ValueLimits translateX, ValueLimits translateY, ValueLimits translateZ)
        {
            m_translateX = translateX;
            m_translateY = translateY;
            m_translateZ = translateZ;
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(TranslationLimits3D lhs, TranslationLimits3D rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Compares X, then Y, then Z with ValueLimits.Equals and stops at the first mismatch; a
        /// null other is unequal.
        /// </summary>
        [return:MarshalAs( UnmanagedType.I1 )]
        public bool Equals(TranslationLimits3D other)
        {
            if (other == null) { return false; }
            bool returnValue = m_translateX.Equals(other.m_translateX) && m_translateY.Equals(other.m_translateY) && m_translateZ.Equals(other.m_translateZ)     ;
            GC.KeepAlive(this);
            return returnValue;
        }
        /// <summary>
        /// Objects of any other runtime type, including subclasses, are unequal here.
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
            return Equals((TranslationLimits3D)obj);
        }
        /// <summary>
        /// XOR of the three axis hashes, so permuting the same limits across axes, for example
        /// swapping X and Y, gives the same hash even though Equals reports false.
        /// </summary>
        public override int GetHashCode()
        {
            int translateZHash = m_translateZ.GetHashCode();
            int translateYHash = m_translateY.GetHashCode();
            int translateXHash = m_translateX.GetHashCode();
            int hashWithTranslateY = translateZHash ^ translateYHash;
            int result = translateXHash ^ hashWithTranslateY;
            GC.KeepAlive(this);
             return result;
        }

         
        public ValueLimits TranslateX
        {
            set { m_translateX = value; }
         }
        public ValueLimits TranslateY
        {
            set { m_translateY = value; }
         }
        public ValueLimits TranslateZ
        {
            set { m_translateZ = value; }
         }
        /// <summary>
        /// Copies the three axis fields from rhs; a null rhs throws NullReferenceException.
        /// </summary>
        [SpecialName]
        public void op_Assign(TranslationLimits3D rhs)
        {
            this.m_translateX = rhs.m_translateX;
            this.m_translateY = rhs.m_translateY;
            this.m_translateZ = rhs.m_translateZ;
        }

    }
}
