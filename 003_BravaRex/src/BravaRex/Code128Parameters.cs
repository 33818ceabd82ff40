/*
 * Holds seven Code 128 detection settings as a mutable value type with read-write properties.
 * Equality is by value and is written twice, once in Equals and once in operator ==, each
 * comparing the same seven fields, and GetHashCode XORs those fields so equal values hash alike.
 * Because it is a struct, copies are independent, and a default instance has every flag false, a
 * redundancy of 0 and no length. IsDefault and ToString build on the same fields.
 */
using System;

namespace BravaRex
{
// Selriren.NET.Code128Parameters
/// <summary>
/// This structure describes the parameters that control barcode detection for Code 128 barcodes.
/// </summary>
[System.Diagnostics.DebuggerDisplay("GS128={GS128}, ISBT128={ISBT128}, Length={Length}, " + "ISBTConcatenationRedundancy={ISBTConcatenationRedundancy}, EmulateUCC128={EmulateUCC128}")]
public partial struct Code128Parameters
{

	
	/// <summary>
    /// This structure describes the parameters that control barcode detection for Code 128 barcodes.
    /// </summary>
	public Code128Parameters(bool gS128, bool iSBT128, BarcodeLength? length, int iSBTConcatenationRedundancy, bool emulateUCC128, ISBTConcatenation iSBTConcatenation, bool ignoreCode128FNC4)
	{
		// Arguments are stored as given; the redundancy count is not checked, so a negative value
		// is kept.
		this.m_gS128 = gS128;
		this.m_iSBT128 = iSBT128;
		this.m_length = length;
		this.m_iSBTConcatenationRedundancy = iSBTConcatenationRedundancy;
		this.m_emulateUCC128 = emulateUCC128;
		this.m_iSBTConcatenation = iSBTConcatenation;
		this.m_ignoreCode128FNC4 = ignoreCode128FNC4;
	}

	public static bool Equals(Code128Parameters lhs, Code128Parameters rhs)
	{
		// A struct cannot be null, so this just forwards to the instance Equals.
		return lhs.Equals(rhs);
	}

	public bool Equals(Code128Parameters other)
	{
		bool result;
		// All seven fields must match, and two absent lengths count as equal.
		if ((this.m_gS128.Equals(other.m_gS128) && this.m_iSBT128.Equals(other.m_iSBT128) && this.m_length.Equals(other.m_length)) && this.m_iSBTConcatenationRedundancy.Equals(other.m_iSBTConcatenationRedundancy) && this.m_emulateUCC128.Equals(other.m_emulateUCC128) && this.m_iSBTConcatenation.Equals(other.m_iSBTConcatenation) && this.m_ignoreCode128FNC4.Equals(other.m_ignoreCode128FNC4))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		Type type = obj.GetType();
		// A boxed value of any other type returns false before the unboxing cast is reached, so
		// the cast cannot throw.
		return !(base.GetType() != type) && this.Equals((Code128Parameters)obj);
	}

	public override int GetHashCode()
	{
		bool gS128 = this.m_gS128;
		bool iSBT128 = this.m_iSBT128;
		int iSBTConcatenationRedundancy = this.m_iSBTConcatenationRedundancy;
		bool emulateUCC128 = this.m_emulateUCC128;
		bool ignoreCode128FNC = this.m_ignoreCode128FNC4;
		int iSBTConcatenationHash = this.m_iSBTConcatenation.GetHashCode();
		int lengthHash = this.m_length.GetHashCode();
		// An absent length hashes to 0, and XOR ignores order, so for example GS128 true with
		// ISBT128 false hashes the same as the reverse (1^0 = 0^1).
		int hashWithIgnoreCode128FNC = ignoreCode128FNC.GetHashCode() ^ (iSBTConcatenationHash ^ lengthHash);
		int hashWithEmulateUCC128 = emulateUCC128.GetHashCode() ^ hashWithIgnoreCode128FNC;
		int hashWithISBTConcatenationRedundancy = iSBTConcatenationRedundancy.GetHashCode() ^ hashWithEmulateUCC128;
		int hashWithISBT128 = iSBT128.GetHashCode() ^ hashWithISBTConcatenationRedundancy;
		return gS128.GetHashCode() ^ hashWithISBT128;
	}

	public override string ToString()
	{
		// Lists the seven values in field order, separated by commas; a null Length formats as an
		// empty slot, which leaves two separators side by side.
		return string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", new object[]
		{
			this.GS128,
			this.ISBT128,
			this.Length,
			this.ISBTConcatenationRedundancy,
			this.EmulateUCC128,
			this.ISBTConcatenation,
			this.IgnoreCode128FNC4
		});
	}

	public bool GS128
	{
		get
		{
			return this.m_gS128;
		}
		set
		{
			this.m_gS128 = value;
		}
	}

	public bool ISBT128
	{
		get
		{
			return this.m_iSBT128;
		}
		set
		{
			this.m_iSBT128 = value;
		}
	}

	public BarcodeLength? Length
	{
		get
		{
			return this.m_length;
		}
		set
		{
			this.m_length = value;
		}
	}

	public int ISBTConcatenationRedundancy
	{
		get
		{
			return this.m_iSBTConcatenationRedundancy;
		}
		set
		{
			this.m_iSBTConcatenationRedundancy = value;
		}
	}

	public bool EmulateUCC128
	{
		get
		{
			return this.m_emulateUCC128;
		}
		set
		{
			this.m_emulateUCC128 = value;
		}
	}

	public ISBTConcatenation ISBTConcatenation
	{
		get
		{
			return this.m_iSBTConcatenation;
		}
		set
		{
			this.m_iSBTConcatenation = value;
		}
	}

	public bool IgnoreCode128FNC4
	{
		get
		{
			return this.m_ignoreCode128FNC4;
		}
		set
		{
			this.m_ignoreCode128FNC4 = value;
		}
	}

	public bool IsDefault
	{
		get
		{
			// True only when all seven fields match Code128Parameters.Default.
			return this.Equals(Code128Parameters.Default);
		}
	}

	public static bool operator ==(Code128Parameters lhs, Code128Parameters rhs)
	{
		// Compares the same seven fields that Equals compares.
		return lhs.m_gS128 == rhs.m_gS128 && lhs.m_iSBT128 == rhs.m_iSBT128 && lhs.m_length.Equals(rhs.m_length) && lhs.m_iSBTConcatenationRedundancy == rhs.m_iSBTConcatenationRedundancy && lhs.m_emulateUCC128 == rhs.m_emulateUCC128 && lhs.m_iSBTConcatenation == rhs.m_iSBTConcatenation && lhs.m_ignoreCode128FNC4 == rhs.m_ignoreCode128FNC4;
	}

	public static bool operator !=(Code128Parameters lhs, Code128Parameters rhs)
	{
		return !(lhs == rhs);
	}

	private bool m_gS128;

	private bool m_iSBT128;

	private BarcodeLength? m_length;

	private int m_iSBTConcatenationRedundancy;

	private bool m_emulateUCC128;

	private ISBTConcatenation m_iSBTConcatenation;

	private bool m_ignoreCode128FNC4;
}
}
