/*
 * Bundles optional rotation and translation limits, each held in a NullableRef that belongs to
 * this object. Equality and an XOR hash are delegated to those NullableRefs, and op_Assign copies
 * from another instance through them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace BravaRex
{
    public partial class TransformLimits3D
    {
        private readonly NullableRef<RotationLimits3D> m_rotationLimit;
        private readonly NullableRef<TranslationLimits3D> m_translationLimit;

        /// <summary>
        /// Creates fresh NullableRef fields and fills them through op_Assign, treating a null
        /// argument as an empty NullableRef. As a result, the fields are never null and are never
        /// the caller's own instances.
        /// </summary>
        public TransformLimits3D(NullableRef<RotationLimits3D> rotationLimit, NullableRef<TranslationLimits3D> translationLimit)
        {
            m_rotationLimit = new NullableRef<RotationLimits3D>();
            m_translationLimit = new NullableRef<TranslationLimits3D>();
            m_rotationLimit.op_Assign(rotationLimit == null ? new NullableRef<RotationLimits3D>() : rotationLimit);
            m_translationLimit.op_Assign(translationLimit == null ? new NullableRef<TranslationLimits3D>() : translationLimit);
            GC.KeepAlive(this);
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public static bool Equals(TransformLimits3D lhs, TransformLimits3D rhs)
        {
            return lhs == null ? rhs == null : lhs.Equals(rhs);
        }
        [return:MarshalAs( UnmanagedType.I1 )]
        public bool Equals(TransformLimits3D other)
        {
            if (other == null) { return false; }
            bool returnValue = m_rotationLimit.Equals(other.m_rotationLimit) && m_translationLimit.Equals(other.m_translationLimit)     ;
            GC.KeepAlive(this);
            return returnValue;
        }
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
            return Equals((TransformLimits3D)obj);
        }
        /// <summary>
        /// XOR of the two NullableRef hashes, so its spread rests entirely on
        /// NullableRef.GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            int result = m_translationLimit.GetHashCode() ^ m_rotationLimit.GetHashCode();
            GC.KeepAlive(this);
             return result;
        }

        /// <summary>
        /// Assigns into the existing readonly fields rather than replacing them; a null rhs throws
        /// NullReferenceException.
        /// </summary>
        [SpecialName]
        public void op_Assign(TransformLimits3D rhs)
        {
            this.m_rotationLimit.op_Assign(rhs.m_rotationLimit);
            this.m_translationLimit.op_Assign(rhs.m_translationLimit);
            GC.KeepAlive(this);
         }
    }
}
