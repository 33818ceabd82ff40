/*
 * A value type describing a 2D frame by an origin point, a rotation angle and a scale, with
 * equality, hashing, formatting and property access over those three fields. X and Y are read-only
 * views of the origin's components. IsDefault compares the frame against
 * CoordinateSystem2D.Default, and a Point2D converts implicitly into a frame through the
 * constructor that takes an origin.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerDisplay("Angle={Angle}, Scale={Scale}, X={X}, Y={Y}, IsDefault={IsDefault}")]
	public partial struct CoordinateSystem2D
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(CoordinateSystem2D lhs, CoordinateSystem2D rhs)
		{
			return lhs.Equals(rhs);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(CoordinateSystem2D other)
		{
			bool result;
			// Uses float.Equals, so NaN angles or scales match each other here. operator ==
			// compares through double and treats NaN as unequal, so the two can disagree when NaN
			// is present.
			if (this.m_origin.Equals(other.m_origin) && this.m_angle.Equals(other.m_angle) && this.m_scale.Equals(other.m_scale))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			Type type = obj.GetType();
			if (base.GetType() != type)
			{
				return false;
			}
			return this.Equals((CoordinateSystem2D)obj);
		}

		public override int GetHashCode()
		{
			float angle = this.m_angle;
			float scale = this.m_scale;
			int originHash = this.m_origin.GetHashCode();
			int hashWithScale = scale.GetHashCode() ^ originHash;
			// The hashes are combined by XOR, so equal angle and scale values cancel: with angle 1
			// and scale 1, the hash is just the origin's hash.
			return angle.GetHashCode() ^ hashWithScale;
		}

		public override string ToString()
		{
			object[] array = new object[5];
			Point2D origin = this.m_origin;
			array[0] = origin;
			ValueType angle = this.m_angle;
			array[1] = angle;
			ValueType scale = this.m_scale;
			array[2] = scale;
			float x = this.m_origin.X;
			array[3] = x;
			float y = this.m_origin.Y;
			array[4] = y;
			// Produces five comma-separated parts: origin, angle, scale, then X and Y repeated
			// from the origin. With angle 30 and scale 2, the middle reads "30, 2".
			return string.Format("{0}, {1}, {2}, {3}, {4}", array);
		}

		public float Angle
		{
			get
			{
				return m_angle;
			}
			set
			{
				this.m_angle = value;
			}
		}

		public bool IsDefault { [return: MarshalAs(UnmanagedType.U1)] get { return this.Equals(CoordinateSystem2D.Default); } }

		public Point2D Origin
		{
			get
			{
				return m_origin;
			}
			set
			{
				this.m_origin = value;
			}
		}

		public float Scale
		{
			get
			{
				return m_scale;
			}
			set
			{
				this.m_scale = value;
			}
		}

		public float X { get { return this.m_origin.X; } }

		public float Y { get { return this.m_origin.Y; } }

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CoordinateSystem2D lhs, CoordinateSystem2D rhs)
		{
			return lhs.m_origin == rhs.m_origin && (double)lhs.m_angle == rhs.m_angle && (double)lhs.m_scale == rhs.m_scale;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CoordinateSystem2D lhs, CoordinateSystem2D rhs)
		{
			return !(lhs == rhs);
		}

		public static implicit operator CoordinateSystem2D(Point2D origin)
		{
			return new CoordinateSystem2D(origin);
		}

		private Point2D m_origin;

		private float m_angle;

		private float m_scale;
	}
}
