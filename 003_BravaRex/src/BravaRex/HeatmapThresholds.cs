#pragma warning disable
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// Struct holds all the heatmap thresholds and provides functions on this data.
    /// </summary>
    [DebuggerDisplay("LowerThreshold={LowerThreshold}, MiddleThreshold={MiddleThreshold}, UpperThreshold={UpperThreshold}, IsDefault={IsDefault}")]
    public partial struct HeatmapThresholds
    {
        /// <summary>
        /// Constructor which takes all thresholds as input.
        /// </summary>
        /// <param name="lowerThreshold">lower threshold</param>
        /// <param name="middleThreshold">middle threshold</param>
        /// <param name="upperThreshold">upper threshold</param>
        public HeatmapThresholds(int lowerThreshold, int middleThreshold, int upperThreshold)
        {
            // No ordering among the three thresholds is checked; any ints are accepted.
            m_lowerThreshold = lowerThreshold;
            m_middleThreshold = middleThreshold;
            m_upperThreshold = upperThreshold;
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given structures are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(HeatmapThresholds lhs, HeatmapThresholds rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="other">the right hand side operand</param>
        /// <returns>whether the given structures are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(HeatmapThresholds other)
        {
            // Equal only when all three thresholds match; operator == must apply the same rule.
            return (((m_lowerThreshold.Equals(other.m_lowerThreshold) && m_middleThreshold.Equals(other.m_middleThreshold)) && m_upperThreshold.Equals(other.m_upperThreshold)));
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="obj">the object we're being compared to</param>
        /// <returns>whether the given structures are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // Null or a boxed value of a different type gives false.
            if (((obj == null) || (this.GetType() != obj.GetType())))
            {
                return false;
            }
            return Equals(((HeatmapThresholds)(obj)));
        }

        /// <summary>
        /// Required for classes which provide an Equals method
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the three values. Permuted thresholds such as (1,2,3) and (3,2,1) hash the
            // same, and two equal values cancel out, so (5,5,0) hashes as 0 XOR 0. Equal structs
            // always hash alike.
            return ((m_lowerThreshold.GetHashCode() ^ m_middleThreshold.GetHashCode()) ^ m_upperThreshold.GetHashCode());
        }

        /// <summary>
        /// A method that returns a string representation of the structure.
        /// </summary>
        /// <returns>returns a string representation of the structure</returns>
        public override string ToString()
        {
            // Prints lower, middle, upper, e.g. "10, 20, 30".
            return string.Format("{0}, {1}, {2}", LowerThreshold, MiddleThreshold, UpperThreshold);
        }

        /// <summary>
        /// Gets whether the object is initialized with its default values.
        /// </summary>
        public unsafe bool IsDefault
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Default is declared elsewhere in this partial struct.
                HeatmapThresholds default_thresholds = Default;
                return Equals(default_thresholds);
            }
        }

        /// <summary>
        /// Gets/sets the lower threshold
        /// </summary>
        public int LowerThreshold { get { return m_lowerThreshold; } set { m_lowerThreshold = value; } }

        /// <summary>
        /// Gets/sets the middle threshold
        /// </summary>
        public int MiddleThreshold { get { return m_middleThreshold; } set { m_middleThreshold = value; } }

        /// <summary>
        /// Gets/sets the upper threshold
        /// </summary>
        public int UpperThreshold { get { return m_upperThreshold; } set { m_upperThreshold = value; } }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given structures are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(HeatmapThresholds lhs, HeatmapThresholds rhs)
        {
            // Field by field comparison, consistent with Equals.
            if ((lhs.m_lowerThreshold == rhs.m_lowerThreshold && lhs.m_middleThreshold == rhs.m_middleThreshold && lhs.m_upperThreshold == rhs.m_upperThreshold))
                return true;
            return false;
        }

        /// <summary>
        /// Overridden inequality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given structures are not equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(HeatmapThresholds lhs, HeatmapThresholds rhs)
        {
            // Defined as the exact negation of ==.
            return !(lhs == rhs);
        }

        #region Private Members
        private int m_lowerThreshold;
        private int m_middleThreshold;
        private int m_upperThreshold;
        #endregion
    }
}
