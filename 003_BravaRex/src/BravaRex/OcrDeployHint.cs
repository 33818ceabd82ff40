using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using BravaRex;

namespace BravaRex
{
	/// <summary>
	/// We default to the symbol size corresponding to the default constructor, but hints can be used to specify other symbol sizes or change whether symbols are allowed to be cut off at the edge of the input image.
	///
	/// Instances of OcrDeployHint are mutable.
	/// </summary>
	[DebuggerDisplay("CharHeight={CharHeight}, WidthScale={WidthScale}, IsDefault={IsDefault}")]
	[StructLayout(LayoutKind.Sequential)]
	public partial struct OcrDeployHint
	{
		private Size m_inputSize;
		
		/// <summary>
		/// Only values greater than zero act as an exact height; zero or less leaves the height to
		/// be derived.
		/// </summary>
		private int m_charHeight;

		private float m_widthScale;

		/// <summary>
		/// Constructor using member data values.
		/// </summary>
		/// <param name="inputSize">Size of the input image.</param>
		/// <param name="charHeight">If charHeight is specified as greater than zero, it is used as the exact character height.</param>
		/// <param name="widthScale">If WidthScale is specified as greater than zero, the height of the char is computed as the greatest value in the list of scaled input image edge lengths not exceeding round(max(image_rows, image_cols)*(optimal_char_height/optimal_char_width)*width_scale . If width_scale is specified as 0, it is used as the exact ratio of the character height to width.</param>
		public OcrDeployHint(Size inputSize, int charHeight, float widthScale)
		{
			m_inputSize = inputSize;
			m_charHeight = charHeight;
			m_widthScale = widthScale;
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
		public static bool Equals(OcrDeployHint lhs, OcrDeployHint rhs)
		{
			return lhs.Equals(rhs);
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="other">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>OcrDeployHint</c> is equal to the current
		/// <c>OcrDeployHint</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(OcrDeployHint other)
		{
			// Size.Equals compares width and height. float.Equals treats NaN as equal, but the ==
			// operator below does not.
			return
				m_inputSize.Equals(other.m_inputSize) && m_charHeight.Equals(other.m_charHeight) && m_widthScale.Equals(other.m_widthScale);
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="obj">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>OcrDeployHint</c> is equal to the current
		/// <c>OcrDeployHint</c> and <see langword="false" /> otherwise.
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

			return Equals((OcrDeployHint)obj);

		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// An input size and char height of equal value can cancel under XOR; that only causes
			// collisions, and equality stays correct.
			return m_inputSize.GetHashCode() ^ m_charHeight.GetHashCode() ^ m_widthScale.GetHashCode();
		}

		/// <inheritdoc />
		public override string ToString()
		{
			return string.Format(
				"{0}, {1}, {2}",
				InputSize,
				CharHeight,
				WidthScale
				);
		}

		/// <summary>
		/// If charHeight is specified as greater than zero, it is used as the exact character height.
		/// </summary>
		public int CharHeight { get { return m_charHeight; } set { m_charHeight = value; } }

		/// <summary>
		/// Size of the input image.
		/// </summary>
		public Size InputSize { get { return m_inputSize; } set { m_inputSize = value; } }

		/// <summary>
		/// Whether this objects is equal to the default constructed object.
		/// </summary>
		public bool IsDefault
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// Default is declared in another part of this partial struct.
				OcrDeployHint defaultInstance = Default;
				return this.Equals(defaultInstance);
			}
		}

		/// <summary>
		/// If WidthScale is specified as greater than zero, the height of the char is computed as the greatest value in the list of scaled input image edge lengths not exceeding round(max(image_rows, image_cols)*(optimal_char_height/optimal_char_width)*width_scale . If width_scale is specified as 0, it is used as the exact ratio of the character height to width.
		/// </summary>
		public float WidthScale { get { return m_widthScale; } set { m_widthScale = value; } }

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
		public static bool operator ==(OcrDeployHint lhs, OcrDeployHint rhs)
		{
			// A NaN width scale makes == false even against itself, while Equals returns true.
			return
				lhs.m_inputSize == rhs.m_inputSize && lhs.m_charHeight == rhs.m_charHeight && lhs.m_widthScale == rhs.m_widthScale;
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
		public static bool operator !=(OcrDeployHint lhs, OcrDeployHint rhs)
		{
			return !(lhs == rhs);
		}
	}
}
