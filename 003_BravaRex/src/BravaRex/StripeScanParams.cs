namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    using size_t = System.IntPtr;
    using sbyte_t = System.SByte;
    using byte_t = System.Byte;

    /// <summary>
    /// Scan settings for a 1D stripe search; the two nullable limits are optional, and an unset
    /// limit is distinct from a limit of zero.
    /// </summary>
    [DebuggerDisplay("SmoothingStdDev={SmoothingStdDev}, MinMagnitude={MinMagnitude}, MaxInnerEdgeMagnitude={MaxInnerEdgeMagnitude}, MinStripeWidth={MinStripeWidth}, MaxStripeWidth={MaxStripeWidth}")]
    public class StripeScanParams
    {
        BravaRex.ProfileInterpolationMethod m_profileInterpolation;
        float m_smoothingStdDev;
        float m_minMagnitude;
        System.Nullable<float> m_maxInnerEdgeMagnitude;
        BravaRex.Polarity m_stripePolarity;
        float m_minStripeWidth;
        System.Nullable<float> m_maxStripeWidth;

        public StripeScanParams(BravaRex.ProfileInterpolationMethod profileInterpolation, float smoothingStdDev, float minMagnitude, System.Nullable<float> maxInnerEdgeMagnitude, BravaRex.Polarity stripePolarity, float minStripeWidth, System.Nullable<float> maxStripeWidth)
        {
            // Setup member variables
            m_profileInterpolation = profileInterpolation;
            m_smoothingStdDev = smoothingStdDev;
            m_minMagnitude = minMagnitude;
            m_maxInnerEdgeMagnitude = maxInnerEdgeMagnitude;
            m_stripePolarity = stripePolarity;
            m_minStripeWidth = minStripeWidth;
            m_maxStripeWidth = maxStripeWidth;

        }

        public static bool Equals(StripeScanParams lhs, StripeScanParams rhs)
        {
            return lhs is null ? rhs is null : lhs.Equals(rhs);
        }

        public bool Equals(StripeScanParams other)
        {
            if (other == null)
                return false;

            // Nullable fields compare equal when both are unset, or when both are set with equal
            // values; an unset value never equals a set 0.
            bool ret = (                m_profileInterpolation.Equals(other.m_profileInterpolation)
                            &&          m_smoothingStdDev.Equals(other.m_smoothingStdDev)
                            &&          m_minMagnitude.Equals(other.m_minMagnitude)
                            &&          m_maxInnerEdgeMagnitude.Equals(other.m_maxInnerEdgeMagnitude)
                            &&          m_stripePolarity.Equals(other.m_stripePolarity)
                            &&          m_minStripeWidth.Equals(other.m_minStripeWidth)
                            &&          m_maxStripeWidth.Equals(other.m_maxStripeWidth) );

            GC.KeepAlive(this);

            return ret;        
        }

        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            var otherType = obj.GetType();

            if (GetType() != otherType)
                return false;

            return Equals((StripeScanParams)obj);
        }

        public override int GetHashCode()
        {
            // XOR hashing lets equal values in different fields cancel out; for example,
            // MinMagnitude and MinStripeWidth both 2.0 contribute nothing to the hash.
            int hash =              m_smoothingStdDev.GetHashCode() ^
                                    m_minMagnitude.GetHashCode() ^
                                    m_minStripeWidth.GetHashCode() ^
                                    m_stripePolarity.GetHashCode() ^
                                    m_profileInterpolation.GetHashCode() ^
                                    m_maxStripeWidth.GetHashCode() ^
                                    m_maxInnerEdgeMagnitude.GetHashCode();

            GC.KeepAlive(this);

            return hash;
        }

        /// <summary>
        /// In-place copy of all seven settings; rhs must not be null.
        /// </summary>
        [SpecialName]
        public void op_Assign(StripeScanParams rhs)
        {
            m_profileInterpolation = rhs.m_profileInterpolation;
            m_smoothingStdDev = rhs.m_smoothingStdDev;
            m_minMagnitude = rhs.m_minMagnitude;
            m_maxInnerEdgeMagnitude = rhs.m_maxInnerEdgeMagnitude;
            m_stripePolarity = rhs.m_stripePolarity;
            m_minStripeWidth = rhs.m_minStripeWidth;
            m_maxStripeWidth = rhs.m_maxStripeWidth;
        }

        /// <summary>
        /// Interpolation method to use when reading a profile perpendicular to the stripe's longitudinal axis.
        /// </summary>
        public BravaRex.ProfileInterpolationMethod ProfileInterpolation
        {
            set
            {
                m_profileInterpolation = value;
            }
            
        }
        /// <summary>
        /// Standard deviation of the Gaussian used to smooth profiles. If less than 0.5 a box-filter is used. Setting this to 0 disables smoothing. Default is: 1.0 (pixel)
        /// </summary>
        public float SmoothingStdDev
        {
            set
            {
                m_smoothingStdDev = value;
            }
            
        }
        /// <summary>
        /// Minimal required step height magnitude (all subsequent magnitude values will be filtered out). Unit: Surface value units
        /// </summary>
        public float MinMagnitude
        {
            set
            {
                m_minMagnitude = value;
            }
            
        }
        /// <summary>
        /// Maximum step one can start counting into a stripe; example: a <code>Value::Empty</code> makes it impossible to start a stripe in this area, but a <code>Value(0.2f)</code> makes it possible to have a step higher that 0.x. <br/>
        /// Leave this value empty if not needed.  <br/>
        /// Unit: Surface value units
        /// </summary>
        public System.Nullable<float> MaxInnerEdgeMagnitude
        {
            set
            {
                m_maxInnerEdgeMagnitude = value;
            }
            
        }
        /// <summary>
        /// Stripe polarity.
        /// </summary>
        public BravaRex.Polarity StripePolarity
        {
            set
            {
                m_stripePolarity = value;
            }
            
        }
        /// <summary>
        /// Minimal required stripe width. (filters out too thin strips) <br/>
        /// Unit: Physical or pixel dimensions
        /// </summary>
        public float MinStripeWidth
        {
            set
            {
                m_minStripeWidth = value;
            }
            
        }
        /// <summary>
        /// Maximum required stripe width. (filters out too broad strips) <br/>
        /// Leave this value empty if not needed. <br/>
        /// Unit: Physical or pixel dimensions
        /// </summary>
        public System.Nullable<float> MaxStripeWidth
        {
            set
            {
                m_maxStripeWidth = value;
            }
            
        }
    }
}
