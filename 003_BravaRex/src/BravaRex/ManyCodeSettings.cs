using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BravaRex;

namespace BravaRex
{
	/// <summary>
	/// Represents settings for decoding one or more barcodes from a single input image.
	///
	/// The default constructor creates an instance with the default values.
	///
	/// Instances of ManyCodeSettings are mutable.
	/// </summary>
	[DebuggerDisplay("MaxCodeCount={MaxCodeCount}, DecodeIdenticalSymbols={DecodeIdenticalSymbols}, ExhaustiveSearchAttempt={ExhaustiveSearchAttempt}, IsDefault={IsDefault}")]
	[StructLayout(LayoutKind.Sequential)]
	public partial struct ManyCodeSettings
	{

		/// <summary>
		/// Null means no count was set. A null count equals only another null, so a null and an
		/// explicit value never compare equal.
		/// </summary>
		private int? m_maxCodeCount;

		private bool m_decodeIdenticalSymbols;

		private bool m_exhaustiveSearchAttempt;

		/// <summary>
		/// Constructor using member data values.
		/// </summary>
		/// <param name="maxCodeCount">The maximum number of symbols to attempt to decode in a single image.</param>
		/// <param name="decodeIdenticalSymbols">Whether subsequent detected symbols that decode to the same data and type as a previously decoded symbol are to be returned. Note the default setting is false, which behaves like the non-cascaded one-code reader.</param>
		/// <param name="exhaustiveSearchAttempt">Whether to attempt to detect symbols that overlap or touch other symbols. Note the default setting is false, which disables the detection of overlapping or touching symbols.</param>
		public ManyCodeSettings(int? maxCodeCount, [MarshalAs(UnmanagedType.U1)] bool decodeIdenticalSymbols, [MarshalAs(UnmanagedType.U1)] bool exhaustiveSearchAttempt)
		{
			// No range check is made here, so zero or negative counts are stored as given.
			m_maxCodeCount = maxCodeCount;
			m_decodeIdenticalSymbols = decodeIdenticalSymbols;
			m_exhaustiveSearchAttempt = exhaustiveSearchAttempt;
		}

		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="lhs">left hand operand.</param>
		/// <param name="rhs">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="lhs" /> and
		/// <paramref name="rhs" /> represent the same value
		/// and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ManyCodeSettings lhs, ManyCodeSettings rhs)
		{
			return lhs.Equals(rhs);
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="other">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>ManyCodeSettings</c> is equal to the current
		/// <c>ManyCodeSettings</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(ManyCodeSettings other)
		{
			// Nullable Equals treats two nulls as equal and a null as unequal to any value, so a
			// missing count is a value of its own for comparison.
			return
				m_maxCodeCount.Equals(other.m_maxCodeCount) && m_decodeIdenticalSymbols.Equals(other.m_decodeIdenticalSymbols) && m_exhaustiveSearchAttempt.Equals(other.m_exhaustiveSearchAttempt);
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="obj">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>ManyCodeSettings</c> is equal to the current
		/// <c>ManyCodeSettings</c> and <see langword="false" /> otherwise.
		/// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}

			Type objType = obj.GetType();
			// The exact runtime type must match. A boxed value of any other type returns false,
			// and the cast below runs only after this check.
			if(GetType() != objType)
			{
				return false;
			}

			return Equals((ManyCodeSettings)obj);

		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// XOR of the field hashes keeps equal settings on equal hashes. The two flags can
			// cancel each other out, so settings that differ only in which flag is set may
			// collide; equality stays correct.
			return m_maxCodeCount.GetHashCode() ^ m_decodeIdenticalSymbols.GetHashCode() ^ m_exhaustiveSearchAttempt.GetHashCode();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return string.Format(
				"{0}, {1}, {2}",
				MaxCodeCount,
				DecodeIdenticalSymbols,
				ExhaustiveSearchAttempt
				);
		}

		/// <summary>
		/// Whether subsequent detected symbols that decode to the same data and type as a previously decoded symbol are to be returned. Note the default setting is false, which behaves like the non-cascaded one-code reader.
		/// </summary>
		public bool DecodeIdenticalSymbols { get { return m_decodeIdenticalSymbols; } [param: MarshalAs(UnmanagedType.U1)]set { m_decodeIdenticalSymbols = value; } }

		/// <summary>
		/// Whether to attempt to detect symbols that overlap or touch other symbols. Note the default setting is false, which disables the detection of overlapping or touching symbols.
		/// </summary>
		public bool ExhaustiveSearchAttempt { get { return m_exhaustiveSearchAttempt; } [param: MarshalAs(UnmanagedType.U1)]set { m_exhaustiveSearchAttempt = value; } }

		/// <summary>
		/// Whether this objects is equal to the default constructed object.
		/// </summary>
		public bool IsDefault
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Default is declared in another part of this partial struct, so IsDefault follows
				// whatever values that member holds.
				ManyCodeSettings defaultInstance = Default;
				return this.Equals(defaultInstance);
			}
		}

		/// <summary>
		/// The maximum number of symbols to attempt to decode in a single image.
		/// </summary>
		public int? MaxCodeCount { get { return m_maxCodeCount; } set { m_maxCodeCount = value; } }

		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="lhs">left hand operand.</param>
		/// <param name="rhs">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="lhs" /> and
		/// <paramref name="rhs" /> represent the same value
		/// and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(ManyCodeSettings lhs, ManyCodeSettings rhs)
		{
			// This must give the same answer as Equals; a field added to one and not the other
			// would let == and Equals disagree.
			return
				lhs.m_maxCodeCount.Equals(rhs.m_maxCodeCount) && lhs.m_decodeIdenticalSymbols == rhs.m_decodeIdenticalSymbols && lhs.m_exhaustiveSearchAttempt == rhs.m_exhaustiveSearchAttempt;
		}


		/// <summary>
		/// Inequality comparison.
		/// </summary>
		/// <param name="lhs">left hand operand.</param>
		/// <param name="rhs">right hand operand.</param>
		/// <returns>
		/// <see langword="false" /> if <paramref name="lhs" /> and
		/// <paramref name="rhs" /> represent the same value
		/// and <see langword="true" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(ManyCodeSettings lhs, ManyCodeSettings rhs)
		{
			return !(lhs == rhs);
		}
	}
}
