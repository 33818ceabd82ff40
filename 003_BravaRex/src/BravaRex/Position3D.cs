using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// A position vector and orientation arranged in a Euler angle 3D rotation. Position unit is assumed to be mm.
    ///
    /// </summary>
    [DebuggerDisplay("X={X}, Y={Y}, Z={Z}, Phi={Phi}, Theta={Theta}")]
    public class Position3D
    {
        /// <summary>
        /// Constructs a new instance from the given coordinates and angles
        /// </summary>
        public Position3D( float x, float y, float z, float phi, float theta, float psi )
        {
            // Coordinates and angles are stored as given, with no normalisation, so angles that
            // differ by a full turn compare unequal.
            m_x = x;
            m_y = y;
            m_z = z;
            m_phi = phi;
            m_theta = theta;
            m_psi = psi;
        }

        /// <summary>
        /// Sets the Phi property
        /// </summary>
        public float Phi
        {
            set
            {
                m_phi = value;
            }
        }

        /// <summary>
        /// Sets the Psi property
        /// </summary>
        public float Psi
        {
            set
            {
                m_psi = value;
            }
        }

        /// <summary>
        /// Sets the Theta property
        /// </summary>
        public float Theta
        {
            set
            {
                m_theta = value;
            }
        }

        /// <summary>
        /// Sets the X property
        /// </summary>
        public float X
        {
            set
            {
                m_x = value;
            }
        }

        /// <summary>
        /// Sets the Y property
        /// </summary>
        public float Y
        {
            set
            {
                m_y = value;
            }
        }

        /// <summary>
        /// Sets the Z property
        /// </summary>
        public float Z
        {
            set
            {
                m_z = value;
            }
        }

        /// <summary>
        /// Returns true if the two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean Equals(Position3D lhs, Position3D rhs)
        {
            return ( null == lhs )?( null == rhs ) : (  lhs.Equals( rhs ) );
        }

        /// <summary>
        /// Returns true if two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Equals( Position3D other )
        {
            if( null == other ) return false;
            // Each field must match exactly, with no tolerance. float.Equals treats NaN as equal
            // to NaN, unlike ==.
            bool retval =   m_x.Equals( other.m_x) &&
            m_y.Equals( other.m_y) &&
            m_z.Equals( other.m_z) &&
            m_phi.Equals( other.m_phi) &&
            m_theta.Equals( other.m_theta) &&
            m_psi.Equals( other.m_psi) ;

            GC.KeepAlive(this);

            return retval;
        }

        /// <summary>
        /// Returns true if an instance is equal to an object.
        ///
        /// This method will return false if the specified object does not have the same type as this instance.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals( Object obj )
        {
            if( null == obj ) return false;
            Type lhs_type = GetType();
            Type rhs_type = obj.GetType();
            // The runtime types must match exactly, so a derived instance never equals a base
            // Position3D.
            if( lhs_type != rhs_type ) return false;

            return Equals( (Position3D)obj );
        }

        /// <summary>
        /// Returns a hash code for an instance.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // The XOR makes permuted values collide, for example x=1, y=2 and x=2, y=1. Equal
            // instances always hash alike.
            int retval = m_x.GetHashCode() ^
                    m_y.GetHashCode() ^
                    m_z.GetHashCode() ^
                    m_phi.GetHashCode() ^
                    m_theta.GetHashCode() ^
                    m_psi.GetHashCode() ;

            GC.KeepAlive( this );
            return retval;
        }

        /// <summary>
        /// Assigns a right hand side instance to this .NET instance.
        /// </summary>
        [SpecialName]
        public void op_Assign( Position3D rhs )
        {
            // All six values are copied, so later changes to rhs do not affect this instance. A
            // null rhs throws NullReferenceException.
            this.m_x = rhs.m_x;
            this.m_y = rhs.m_y;
            this.m_z = rhs.m_z;
            this.m_phi = rhs.m_phi;
            this.m_theta = rhs.m_theta;
            this.m_psi = rhs.m_psi;
        }
        float m_x;
        float m_y;
        float m_z;
        float m_phi;
        float m_theta;
        float m_psi;
    }
}
