/*
 * Holds a pixel layout as a plain type plus a channel count, with value equality over both fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using selriren;

namespace BravaRex
{
	[DebuggerDisplay("Depth={Depth}")]
	public struct PixelFormat
	{
		public int Depth
		{
			get
			{
				return this.m_depth;
			}
			set
			{
				// There is no range check, so zero or negative depths are stored as given.
				this.m_depth = value;
			}
		}

		public PlainType Type
		{
			get
			{
				return this.m_type;
			}
			set
			{
				this.m_type = value;
			}
		}

		public PixelFormat(PlainType type, int depth)
		{
			this.m_type = type;
			this.m_depth = depth;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(PixelFormat lhs, PixelFormat rhs)
		{
			return lhs.m_type == rhs.m_type && lhs.m_depth == rhs.m_depth;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(PixelFormat lhs, PixelFormat rhs)
		{
			return !(lhs == rhs);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(PixelFormat lhs, PixelFormat rhs)
		{
			return lhs.Equals(rhs);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(PixelFormat other)
		{
			// Compares the same two fields as ==, so both forms of equality always agree.
			return this.m_type.Equals(other.m_type) && this.m_depth.Equals(other.m_depth);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// A boxed value of any other type is unequal, even if it holds the same fields.
			return base.GetType() == obj.GetType() && this.Equals((PixelFormat)obj);
		}

		public override int GetHashCode()
		{
			// XOR of the two hashes: equal formats always hash alike, while unequal ones may
			// collide.
			return this.m_type.GetHashCode() ^ this.m_depth.GetHashCode();
		}

		public override string ToString()
		{
			// Prints the type and then the depth, e.g. UInt8, 3.
			return string.Format("{0}, {1}", this.Type, this.Depth);
		}

		private PlainType m_type;

		private int m_depth;
	}
}
