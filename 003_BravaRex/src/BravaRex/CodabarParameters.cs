/*
 * Holds six Codabar detection settings in a mutable class whose properties can only be written, so
 * the stored values are seen from outside only through equality and hashing. The constructor and
 * op_Assign fill every field, each setter changes one field, and Equals and GetHashCode both cover
 * all six fields so that equal instances hash alike. Equality is by value, not by reference, and
 * an instance never equals an object of a different runtime type, including a subclass.
 */
using System;

namespace BravaRex
{
// Selriren.NET.CodabarParameters
/// <summary>
/// This structure describes the parameters that control barcode detection for Codabar barcodes.
/// </summary>
[System.Diagnostics.DebuggerDisplay("Length={Length}, Mod16CheckDigitVerification={Mod16CheckDigitVerification}, " + "TransmitCodabarCheckDigit={TransmitCodabarCheckDigit}")]
public partial class CodabarParameters
{

	
	/// <summary>
    /// This structure describes the parameters that control barcode detection for Codabar barcodes.
    /// </summary>
	public CodabarParameters(BarcodeLength? length, BarcodeSecurityLevel securityLevel, BarcodeStartStopCharacters startStopCharacters, CodabarStripMode codabarStripMode, bool mod16CheckDigitVerification, bool transmitCodabarCheckDigit)
	{
		// Stores the arguments as given with no range or consistency check, so a null length is
		// kept as 'no value'.
		this.m_length = length;
		this.m_securityLevel = securityLevel;
		this.m_startStopCharacters = startStopCharacters;
		this.m_codabarStripMode = codabarStripMode;
		this.m_mod16CheckDigitVerification = mod16CheckDigitVerification;
		this.m_transmitCodabarCheckDigit = transmitCodabarCheckDigit;
	}

	public static bool Equals(CodabarParameters lhs, CodabarParameters rhs)
	{
		// Two nulls are equal and a null never equals a non-null; otherwise the fields are
		// compared one by one through the instance Equals.
		return lhs == null ? rhs == null : lhs.Equals(rhs);
	}

	public bool Equals(CodabarParameters other)
	{
		if (other == null)
		{
			return false;
		}
		bool result;
		// All six fields must match, and a null length equals only another null length.
		if (this.m_length.Equals(other.m_length) && this.m_securityLevel.Equals(other.m_securityLevel) && this.m_startStopCharacters.Equals(other.m_startStopCharacters) && this.m_codabarStripMode.Equals(other.m_codabarStripMode) && this.m_mod16CheckDigitVerification.Equals(other.m_mod16CheckDigitVerification) && this.m_transmitCodabarCheckDigit.Equals(other.m_transmitCodabarCheckDigit))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		GC.KeepAlive(this);
		return result;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		Type type = obj.GetType();
		// The exact runtime type must match before the cast, so the cast below cannot fail.
		if (base.GetType() != type)
		{
			return false;
		}
		return this.Equals((CodabarParameters)obj);
	}

	public override int GetHashCode()
	{
		bool mod16CheckDigitVerification = this.m_mod16CheckDigitVerification;
		bool transmitCodabarCheckDigit = this.m_transmitCodabarCheckDigit;
		int hashWithStartStopCharacters = this.m_codabarStripMode.GetHashCode() ^ this.m_startStopCharacters.GetHashCode();
		int hashWithSecurityLevel = this.m_securityLevel.GetHashCode() ^ hashWithStartStopCharacters;
		int hashWithLength = this.m_length.GetHashCode() ^ hashWithSecurityLevel;
		int hashWithTransmitCodabarCheckDigit = transmitCodabarCheckDigit.GetHashCode() ^ hashWithLength;
		// Bool hashes are 1 for true and 0 for false, so Mod16CheckDigitVerification and
		// TransmitCodabarCheckDigit both true give 1^1=0, the same contribution as both false.
		int hash = mod16CheckDigitVerification.GetHashCode() ^ hashWithTransmitCodabarCheckDigit;
		GC.KeepAlive(this);
		return hash;
	}

	public BarcodeLength? Length
	{
		set
		{
			this.m_length = value;
		}
	}

	public BarcodeSecurityLevel SecurityLevel
	{
		set
		{
			this.m_securityLevel = value;
		}
	}

	public BarcodeStartStopCharacters StartStopCharacters
	{
		set
		{
			this.m_startStopCharacters = value;
		}
	}

	public CodabarStripMode CodabarStripMode
	{
		set
		{
			this.m_codabarStripMode = value;
		}
	}

	public bool Mod16CheckDigitVerification
	{
		set
		{
			this.m_mod16CheckDigitVerification = value;
		}
	}

	public bool TransmitCodabarCheckDigit
	{
		set
		{
			this.m_transmitCodabarCheckDigit = value;
		}
	}

	/// <summary>
	/// Copies all six fields from rhs, so this instance then compares equal to rhs; a null rhs
	/// throws NullReferenceException.
	/// </summary>
	public void op_Assign(CodabarParameters rhs)
	{
		this.m_length = rhs.m_length;
		this.m_securityLevel = rhs.m_securityLevel;
		this.m_startStopCharacters = rhs.m_startStopCharacters;
		this.m_codabarStripMode = rhs.m_codabarStripMode;
		this.m_mod16CheckDigitVerification = rhs.m_mod16CheckDigitVerification;
		this.m_transmitCodabarCheckDigit = rhs.m_transmitCodabarCheckDigit;
	}

	private BarcodeLength? m_length;

	private BarcodeSecurityLevel m_securityLevel;

	private BarcodeStartStopCharacters m_startStopCharacters;

	private CodabarStripMode m_codabarStripMode;

	private bool m_mod16CheckDigitVerification;

	private bool m_transmitCodabarCheckDigit;
}
}
