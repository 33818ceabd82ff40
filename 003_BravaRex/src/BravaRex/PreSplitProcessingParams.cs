using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Specifies parameters used in iris time preprocessing
    ///
    /// Boundary blobs are objects hindered by the camera housing to come in wiev
    ///
    /// Opening openimg with unit disc and radius m_openingRadius
    /// Closing and opening images with unit disc and radius m_closingRadius
    ///
    /// if holeThrehsold is not null, fill all holes of size less then holeThreshold
    /// </summary>
    [DebuggerDisplay("RemoveBoundaryBlobs={RemoveBoundaryBlobs}, OpeningRadius={OpeningRadius}, ClosingRadius={ClosingRadius}, HoleThreshold={HoleThreshold}")]
    public class PreSplitProcessingParams
    {
        /// <summary>
        /// Constructs a new instance from the given parameters
        /// </summary>
        public PreSplitProcessingParams([MarshalAs(UnmanagedType.U1)] Boolean removeBoundaryBlobs, KernelShape kernel, Int32 openingRadius, Int32 closingRadius, Int32? holeThreshold)
        {
            // The radii and threshold are stored without validation. A null holeThreshold turns
            // hole filling off, as the type summary describes.
            m_removeBoundaryBlobs = removeBoundaryBlobs;
            m_kernel = kernel;
            m_openingRadius = openingRadius;
            m_closingRadius = closingRadius;
            m_holeThreshold = holeThreshold;
        }

        /// <summary>
        /// Sets the ClosingRadius property
        /// </summary>
        public Int32 ClosingRadius
        {
            set
            {
                m_closingRadius = value;
            }
        }

        /// <summary>
        /// Sets the HoleThreshold property
        /// </summary>
        public Int32? HoleThreshold
        {
            set
            {
                m_holeThreshold = value;
            }
        }

        /// <summary>
        /// Sets the Kernel property
        /// </summary>
        public KernelShape Kernel
        {
            set
            {
                m_kernel = value;
            }
        }

        /// <summary>
        /// Sets the OpeningRadius property
        /// </summary>
        public Int32 OpeningRadius
        {
            set
            {
                m_openingRadius = value;
            }
        }

        /// <summary>
        /// Sets the RemoveBoundaryBlobs property
        /// </summary>
        public Boolean RemoveBoundaryBlobs
        {
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_removeBoundaryBlobs = value;
            }
        }

        /// <summary>
        /// Returns true if the two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean Equals(PreSplitProcessingParams lhs, PreSplitProcessingParams rhs)
        {
            return ( null == lhs )?( null == rhs ) : (  lhs.Equals( rhs ) );
        }

        /// <summary>
        /// Returns true if two instances are equal.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public Boolean Equals( PreSplitProcessingParams other )
        {
            if( null == other ) return false;
            // All five fields must match. A null HoleThreshold equals only another null, so null
            // and 0 differ.
            bool retval =   m_removeBoundaryBlobs.Equals( other.m_removeBoundaryBlobs) &&
            m_kernel.Equals(other.m_kernel) &&
            m_openingRadius.Equals( other.m_openingRadius) &&
            m_closingRadius.Equals( other.m_closingRadius) &&
            m_holeThreshold.Equals( other.m_holeThreshold) ;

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
            // The runtime types must match exactly, so a derived instance is never equal.
            if( lhs_type != rhs_type ) return false;

            return Equals( (PreSplitProcessingParams)obj );
        }

        /// <summary>
        /// Returns a hash code for an instance.
        /// </summary>
        public override Int32 GetHashCode()
        {
            // The XOR makes equal opening and closing radii cancel each other, so for example 3
            // and 3 contribute nothing. Equal instances still hash alike.
            int retval = m_removeBoundaryBlobs.GetHashCode() ^
                    m_kernel.GetHashCode() ^
                    m_openingRadius.GetHashCode() ^
                    m_closingRadius.GetHashCode() ^
                    m_holeThreshold.GetHashCode() ;

            GC.KeepAlive( this );
            return retval;
        }

        /// <summary>
        /// Assigns a right hand side instance to this .NET instance.
        /// </summary>
        [SpecialName]
        public void op_Assign(PreSplitProcessingParams rhs)
        {
            // A value copy: later changes to rhs are not seen here. A null rhs throws
            // NullReferenceException.
            this.m_removeBoundaryBlobs = rhs.m_removeBoundaryBlobs;
            this.m_kernel = rhs.m_kernel;
            this.m_openingRadius = rhs.m_openingRadius;
            this.m_closingRadius = rhs.m_closingRadius;
            this.m_holeThreshold = rhs.m_holeThreshold;
        }
        Boolean m_removeBoundaryBlobs;
        KernelShape m_kernel;
        Int32 m_openingRadius;
        Int32 m_closingRadius;
        Int32? m_holeThreshold;
    }
}
