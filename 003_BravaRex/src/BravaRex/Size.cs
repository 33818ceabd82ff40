/*
 * Represents a width and height pair with value equality and a test against the shared
 * Size.Default value.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerDisplay("Width={Width}, Height={Height}, IsDefault={IsDefault}")]
	public partial struct Size
	{
		public int Width
		{
			get
			{
				return this.m_width;
			}
			set
			{
				this.m_width = value;
			}
		}

		public int Height
		{
			get
			{
				return this.m_height;
			}
			set
			{
				this.m_height = value;
			}
		}

		/// <summary>
		/// Neither value is checked, so negative sizes are stored as given.
		/// </summary>
		public Size(int width, int height)
		{
			this.m_width = width;
			this.m_height = height;
		}

		public bool IsDefault
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				// True only when both fields match Size.Default exactly.
				return this.Equals(Size.Default);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(Size lhs, Size size)
		{
			return lhs.m_width == size.m_width && lhs.m_height == size.m_height;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(Size lhs, Size size)
		{
			return !(lhs == size);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(Size lhs, Size rhs)
		{
			return lhs.Equals(rhs);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(Size other)
		{
			return this.m_width.Equals(other.m_width) && this.m_height.Equals(other.m_height);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			Type type = obj.GetType();
			// Requires a boxed Size; values of other types are never equal, even with matching
			// numbers.
			return base.GetType() == type && this.Equals((Size)obj);
		}

		public override int GetHashCode()
		{
			// XOR of the two ints, e.g. (3, 5) gives 3 ^ 5 = 6, the same as (5, 3), and any square
			// size gives 0. Equality still checks each field.
			return this.m_width.GetHashCode() ^ this.m_height.GetHashCode();
		}

		public override string ToString()
		{
			// Formats as width then height, e.g. 640, 480.
			return string.Format("{0}, {1}", this.Width, this.Height);
		}

		private int m_width;

		private int m_height;
	}
}
