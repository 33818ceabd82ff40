using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	/// <summary>
	/// Candidates are sorted in descending order by score (ie, the most likely candidate, with the highest score, is at the front of the array).
	///
	/// Instances of OcrCandidate are mutable.
	/// </summary>
	[DebuggerDisplay("Score={Score}, Name={Name}, IsDefault={IsDefault}")]
	[StructLayout(LayoutKind.Sequential)]
	public partial struct OcrCandidate
	{
		
		/// <summary>
		/// The field order follows the sequential layout attribute. Reordering changes the
		/// marshalled layout.
		/// </summary>
		private float m_score;
		
		private string m_name;

		/// <summary>
		/// Constructor using member data values.
		/// </summary>
		/// <param name="name">Name of the candidate.</param>
		/// <param name="score">Candidate score.</param>
		public OcrCandidate(string name, float score)
		{
			m_name = name;
			m_score = score;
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
		public static bool Equals(OcrCandidate lhs, OcrCandidate rhs)
		{
			return lhs.Equals(rhs);
		}
		
		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="other">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>OcrCandidate</c> is equal to the current
		/// <c>OcrCandidate</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(OcrCandidate other)
		{
			// string.Equals is ordinal and null-aware, so two null names are equal. The score uses
			// float.Equals, so NaN equals NaN here, unlike ==.
			return m_score.Equals(other.m_score) && string.Equals(m_name, other.m_name);
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="obj">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>OcrCandidate</c> is equal to the current
		/// <c>OcrCandidate</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if(obj == null)
			{
				return false;
			}

			Type objType = obj.GetType();
			if(GetType() != objType)
			{
				return false;
			}

			return Equals((OcrCandidate)obj);

		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// A null name contributes 0 so hashing never throws.
			return m_score.GetHashCode() ^ (m_name != null ? m_name.GetHashCode() : 0);
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return string.Format(
				"{0}, {1}",
				Score,
				Name
				);
		}

		/// <summary>
		/// Whether this objects is equal to the default constructed object.
		/// </summary>
		public bool IsDefault
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Default is declared in another part of this partial struct.
				OcrCandidate defaultInstance = Default;
				return this.Equals(defaultInstance);
			}
		}

		/// <summary>
		/// Name of the decoded data.
		/// </summary>
		public string Name { get { return m_name; } set { m_name = value; } }

		/// <summary>
		/// Score, normally on [0,1], where 1 is confident and 0 is not confident.
		/// </summary>
		public float Score { get { return m_score; } set { m_score = value; } }

		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="lhs">left hand operand.</param>
		/// <param name="left">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if <paramref name="lhs" /> and
		/// <paramref name="left" /> represent the same value
		/// and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(OcrCandidate lhs, OcrCandidate left)
		{
			// This differs from Equals for NaN: a NaN score makes == false even for the same
			// candidate.
			return lhs.m_score == left.m_score && lhs.m_name == left.m_name;
		}


		/// <summary>
		/// Inequality comparison.
		/// </summary>
		/// <param name="lhs">left hand operand.</param>
		/// <param name="left">right hand operand.</param>
		/// <returns>
		/// <see langword="false" /> if <paramref name="lhs" /> and
		/// <paramref name="left" /> represent the same value
		/// and <see langword="true" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(OcrCandidate lhs, OcrCandidate left)
		{
			return !(lhs == left);
		}
	}
}
