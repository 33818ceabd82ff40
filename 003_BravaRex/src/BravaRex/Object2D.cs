using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaRex;

namespace BravaRex
{
	/// <summary>
	/// Locations of 2D objects in output image.
	/// </summary>
	[DebuggerDisplay("Angle={Angle}, Scale={Scale}, Score={Score}")]
	public class Object2D
	{
		/// <summary>
		/// These fields have setters but no getters here. Equality and hashing read them directly.
		/// </summary>
		private Rectangle2D m_match;
		
		private CoordinateSystem2D m_alignment;
		
		private Point2D m_point;

		private float m_angle;

		private float m_scale;

		private float m_score;
		
		/// <summary>
		/// Constructor using member data values.
		/// </summary>
		/// <param name="match">Matching bounding box in pixel coordinates.</param>
		/// <param name="alignment">Alignment in pixel coordinates. (Necessarily the identity matrix for now)</param>
		/// <param name="point">Point on the symbol in pixel coordinates.</param>
		/// <param name="angle">Rotation.</param>
		/// <param name="scale">Scale.</param>
		/// <param name="score">Ranking of the reported object; higher numbers mean better matches.</param>
		public Object2D(Rectangle2D match, CoordinateSystem2D alignment, Point2D point, float angle, float scale, float score)
		{
			m_match = match;
			m_alignment = alignment;
			m_point = point;
			m_angle = angle;
			m_scale = scale;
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
		public static bool Equals(Object2D lhs, Object2D rhs)
		{

			return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);

		}
		
		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="other">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>Object2D</c> is equal to the current
		/// <c>Object2D</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(Object2D other)
		{

			if(other == null)
			{
				return false;
			}
			
			// Float fields use Equals, so NaN equals NaN here, unlike ==. Bitwise-equal scores are
			// required; nearly equal scores differ.
			bool result = m_match.Equals(other.m_match) && m_alignment.Equals(other.m_alignment) && m_point.Equals(other.m_point) && m_angle.Equals(other.m_angle) && m_scale.Equals(other.m_scale) && m_score.Equals(other.m_score);
			// Object2D holds no native resource; this KeepAlive has no release to guard against.
			GC.KeepAlive(this);

			return result;
		}


		/// <summary>
		/// Equality comparison.
		/// </summary>
		/// <param name="obj">right hand operand.</param>
		/// <returns>
		/// <see langword="true" /> if the specified <c>Object2D</c> is equal to the current
		/// <c>Object2D</c> and <see langword="false" /> otherwise.
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{

			if(obj == null)
			{
				return false;
			}

			Type objType = obj.GetType();
			// An instance of a derived class never equals a base Object2D through this override.
			if(GetType() != objType)
			{
				return false;
			}

			return Equals((Object2D)obj);

		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// This hash is built from all six fields, matching Equals. Changing a field through a
			// setter changes the hash, so an instance must not be mutated while it is a dictionary
			// key.
			int ret = m_match.GetHashCode() ^ m_alignment.GetHashCode() ^ m_point.GetHashCode() ^ m_angle.GetHashCode() ^ m_scale.GetHashCode() ^ m_score.GetHashCode();
			GC.KeepAlive(this);

			return ret;
		}

		/// <summary>
		/// 2D coordinate system of the result in pixel coordinates.
		/// </summary>
		public CoordinateSystem2D Alignment { set { m_alignment = value; } }

		/// <summary>
		/// Angle of the symbol in degrees.
		/// </summary>
		public float Angle { set { m_angle = value; } }

		/// <summary>
		/// Rectangle of the symbol in pixel coordinates.
		/// </summary>
		public Rectangle2D Match { set { m_match = value; } }

		/// <summary>
		/// Point on the symbol in pixel coordinates.
		/// </summary>
		public Point2D Point { set { m_point = value; } }

		/// <summary>
		/// Scale factor of the symbol.
		/// </summary>
		public float Scale { set { m_scale = value; } }

		/// <summary>
		/// Match score of the symbol (higher is better).
		/// </summary>
		public float Score { set { m_score = value; } }

		/// <summary>
		/// Assigns right-hand-side to this object.
		/// </summary>
		/// <param name="rhs">The right-hand-side object.</param>
		[SpecialName]
		public void op_Assign(Object2D rhs)
		{
			// A null rhs throws NullReferenceException. The struct-typed fields are copied by
			// value.
			m_match = rhs.m_match;
			m_alignment = rhs.m_alignment;
			m_point = rhs.m_point;
			m_angle = rhs.m_angle;
			m_scale = rhs.m_scale;
			m_score = rhs.m_score;
		}
	}
}
