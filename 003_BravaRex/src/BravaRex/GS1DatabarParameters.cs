#pragma warning disable
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
    /// <summary>
    /// This struct holds the parametrization for decoding GS1 Databars.
    /// </summary>
    [DebuggerDisplay("Omnidirectional={Omnidirectional}, Limited={Limited}, Expanded={Expanded}, ConvertGS1DataBartToUPC_EAN_JAN={ConvertGS1DataBartToUPC_EAN_JAN}, IsDefault={IsDefault}")]
    public partial struct GS1DatabarParameters
    {
        /// <summary>
        /// Sets all six fields. The default struct value has every flag false and both enums at
        /// their zero value.
        /// </summary>
        public GS1DatabarParameters([MarshalAs(UnmanagedType.U1)] bool omnidirectional, [MarshalAs(UnmanagedType.U1)] bool limited, [MarshalAs(UnmanagedType.U1)] bool expanded, [MarshalAs(UnmanagedType.U1)] bool convertGS1DataBartToUPC_EAN_JAN, BarcodeLimitedMarginCheck limitedMarginCheck, BarcodeSecurityLevel securityLevel)
        {
            m_omnidirectional = omnidirectional;
            m_limited = limited;
            m_expanded = expanded;
            m_convertGS1DataBartToUPC_EAN_JAN = convertGS1DataBartToUPC_EAN_JAN;
            m_limitedMarginCheck = limitedMarginCheck;
            m_securityLevel = securityLevel;
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given parameters are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool Equals(GS1DatabarParameters lhs, GS1DatabarParameters rhs)
        {
            return lhs.Equals(rhs);
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="other">the right hand side operand</param>
        /// <returns>whether the given parameters are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(GS1DatabarParameters other)
        {
            // Two parameter sets are equal only when all six fields match, the same rule that
            // operator == applies.
            return (((((((m_omnidirectional.Equals(other.m_omnidirectional) && m_limited.Equals(other.m_limited)) && m_expanded.Equals(other.m_expanded)) && m_convertGS1DataBartToUPC_EAN_JAN.Equals(other.m_convertGS1DataBartToUPC_EAN_JAN)) && this.m_limitedMarginCheck.Equals(other.m_limitedMarginCheck)) && this.m_securityLevel.Equals(other.m_securityLevel))));
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="obj">the object we're being compared to</param>
        /// <returns>whether the given parameters are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // A boxed value of any other type, or null, never equals these parameters.
            if (((obj == null) || (this.GetType() != obj.GetType())))
            {
                return false;
            }
            return Equals(((GS1DatabarParameters)(obj)));
        }

        /// <summary>
        /// Required for classes which provide an Equals method
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the field hashes. Two true flags cancel out, so for example omnidirectional
            // and limited both true hashes the same as both false. Equal values still always hash
            // alike.
            return (((((m_omnidirectional.GetHashCode() ^ m_limited.GetHashCode()) ^ m_expanded.GetHashCode()) ^ m_convertGS1DataBartToUPC_EAN_JAN.GetHashCode()) ^ m_limitedMarginCheck.GetHashCode()) ^ m_securityLevel.GetHashCode());
        }

        /// <summary>
        /// A method that returns a string representation of the structure.
        /// </summary>
        /// <returns>returns a string representation of the structure</returns>
        public override string ToString()
        {
            // Lists the fields in constructor order, with the enums shown by name.
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", Omnidirectional, Limited, Expanded, ConvertGS1DataBartToUPC_EAN_JAN, LimitedMarginCheck, SecurityLevel);
        }

        /// <summary>
        /// Gets/sets the Omnidirectional flag.
        /// </summary>
        public unsafe bool Omnidirectional
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_omnidirectional; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_omnidirectional = value; }
        }

        /// <summary>
        /// Gets/sets whether the scanner should try to convert GS1 Databar to UPC, EAN, or JAN if possible
        /// </summary>
        public bool ConvertGS1DataBartToUPC_EAN_JAN
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_convertGS1DataBartToUPC_EAN_JAN; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_convertGS1DataBartToUPC_EAN_JAN = value; }
        }

        /// <summary>
        /// Gets/sets the Expanded flag.
        /// </summary>
        public bool Expanded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_expanded; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_expanded = value; }
        }
        /// <summary>
        /// Gets/sets the Limited flag.
        /// </summary>
        public bool Limited
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_limited; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { this.m_limited = value; }
        }

        /// <summary>
        /// Returns whether this struct is initialized with it's default values.
        /// </summary>
        /// <returns>returns whether this struct is initialized with it's default values</returns>
        public unsafe bool IsDefault
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Default is declared elsewhere in this partial struct. IsDefault is true only
                // when all six fields equal it.
                GS1DatabarParameters GS1Databar_Defvalue = Default;
                return Equals(GS1Databar_Defvalue);
            }
        }

        /// <summary>
        /// Gets/sets whether the scanner should enforce a margin check on the side of the GS1 Databar Limited codes where only one guard pattern is present.
        /// </summary>
        public BarcodeLimitedMarginCheck LimitedMarginCheck
        {
            get { return this.m_limitedMarginCheck; }
            set { this.m_limitedMarginCheck = value; }
        }

        /// <summary>
        /// Gets/sets the GS1 Databar security level value.
        /// </summary>
        public BarcodeSecurityLevel SecurityLevel
        {
            get { return this.m_securityLevel; }
            set { this.m_securityLevel = value; }
        }

        /// <summary>
        /// Overridden equality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given parameters are equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator ==(GS1DatabarParameters lhs, GS1DatabarParameters rhs)
        {
            // Compares the same six fields as Equals; the two must be kept in step.
            if ((((lhs.m_omnidirectional == rhs.m_omnidirectional) && (lhs.m_limited == rhs.m_limited)) && (lhs.m_expanded == rhs.m_expanded) && lhs.m_convertGS1DataBartToUPC_EAN_JAN == rhs.m_convertGS1DataBartToUPC_EAN_JAN) && lhs.m_limitedMarginCheck == rhs.m_limitedMarginCheck && lhs.m_securityLevel == rhs.m_securityLevel)
                return true;
            return false;
        }

        /// <summary>
        /// Overridden inequality operator for the structure.
        /// </summary>
        /// <param name="lhs">the left hand side operand</param>
        /// <param name="rhs">the right hand side operand</param>
        /// <returns>whether the given parameters are not equal</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator !=(GS1DatabarParameters lhs, GS1DatabarParameters rhs)
        {
            // Defined as the exact negation of ==.
            return !(lhs == rhs);
        }

        #region Private Members
        private bool m_omnidirectional;
        private bool m_limited;
        private bool m_expanded;
        private bool m_convertGS1DataBartToUPC_EAN_JAN;
        private BarcodeLimitedMarginCheck m_limitedMarginCheck;
        private BarcodeSecurityLevel m_securityLevel;
        #endregion
    }
}
