/*
 * Defines four value types and one class, each bundling a few measurement fields such as a 3D
 * point with a magnitude and a transition or polarity tag, or a count with a radius and a minimum
 * difference. Each type keeps its data in private fields behind properties and offers
 * field-by-field equality in three forms: a static Equals, instance Equals overloads, and the ==
 * and != operators. The structs also report IsDefault by comparing themselves with their Default
 * value. Every bool return is marshalled as a single byte. The class differs: its properties are
 * write-only, and it adds op_Assign to copy all fields from another instance.
 */
namespace BravaRex
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DebuggerDisplay("Magnitude={Magnitude}, IsDefault={IsDefault}")]
    public partial struct SurfaceEdge1D 
	{
		/// <summary>
		/// The point, magnitude and transition together are the whole identity of an edge:
		/// equality, hashing and formatting all read exactly these three fields.
		/// </summary>
		private Point3D m_point;
		private float m_magnitude;
		private SurfaceEdgeTransition m_transition;

        public SurfaceEdge1D(Point3D point, Single magnitude, SurfaceEdgeTransition transition)
        {
            m_point = point;
            m_magnitude = magnitude;
            m_transition = transition;
        }
		/// <summary>
		/// Forwards to the instance Equals of lhs; both arguments are structs passed by value, so
		/// there is no null case to handle.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(SurfaceEdge1D lhs, SurfaceEdge1D rhs)
		{
            return lhs.Equals(rhs);
        }		

		[return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(SurfaceEdge1D other)
        {
            // Compares each field with Equals rather than ==. For the float magnitude, two NaN
            // values therefore count as equal here, while operator == below returns false for them
            // because NaN == NaN is false in C#.
            return m_point.Equals(other.m_point) && m_magnitude.Equals(other.m_magnitude) && m_transition.Equals(other.m_transition);
        }
		[return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(System.Object obj) 
        {
            // Check for null values and compare run-time types.
            if (obj == null)
                return false;

            Type t = obj.GetType();
            // Requires an exact run-time type match, so a boxed value of any other type returns
            // false before the unboxing cast below could throw InvalidCastException.
            if (GetType() != t)
                return false;

            return this.Equals((SurfaceEdge1D)obj);
        }

		public override int GetHashCode()
        {
            // Combines the three field hashes with XOR, so field order does not matter. If two
            // fields happen to share a hash, they cancel to zero and only the third contributes.
            return m_magnitude.GetHashCode() ^ m_transition.GetHashCode() ^ m_point.GetHashCode();
		}		

		public override System.String ToString()
        {
            // Formats as point, magnitude, transition separated by commas, using each value's own
            // ToString under the current culture.
            return string.Format("{0}, {1}, {2}", Point, Magnitude, Transition);
        }
		
		public bool IsDefault
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                // True only when all three fields match those of Default under the typed Equals;
                // changing any one of them through the setters below makes this false.
                SurfaceEdge1D def = Default;
                return this.Equals(def);
            }
		}
		public float Magnitude { get => m_magnitude; set => m_magnitude = value; }
		public Point3D Point { get => m_point; set => m_point = value; }
		public SurfaceEdgeTransition Transition { get => m_transition; set => m_transition = value; }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (SurfaceEdge1D lhs, SurfaceEdge1D rhs)
        {
            // Uses == instead of Equals. With a NaN magnitude, e == e is false even though
            // e.Equals(e) is true, so code using == and collections using Equals can disagree
            // about the same value.
            if (lhs.m_point == rhs.m_point
		        && lhs.m_magnitude == rhs.m_magnitude
                && lhs.m_transition == rhs.m_transition)
			{
			    return true;
		    }

		    return false;
	    }

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (SurfaceEdge1D lhs, SurfaceEdge1D rhs)
        {
            // Defined as the exact negation of ==, so the two operators always give opposite
            // answers.
            return !(lhs == rhs);
		}
	}

    [DebuggerDisplay("IsDefault={IsDefault}")]
    public partial struct SurfaceExtremum 
	{
		/// <summary>
		/// A 3D point paired with a 2D position; both fields take part in equality, hashing,
		/// formatting and the IsDefault check.
		/// </summary>
		private Point3D m_point;
		private Point2D m_position;

        public SurfaceExtremum(Point3D point, Point2D position)
        {
            m_point = point;
            m_position = position;
        }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(SurfaceExtremum lhs, SurfaceExtremum rhs)
		{
            return lhs.Equals(rhs);
        }		

		[return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(SurfaceExtremum other)
        {
            // This struct has no float fields of its own, so any difference between Equals and ==
            // here can only come from how Point3D and Point2D define them.
            return m_point.Equals(other.m_point) && m_position.Equals(other.m_position);
        }
		[return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(System.Object obj) 
        {
            // Check for null values and compare run-time types.
            if (obj == null)
                return false;

            Type t = obj.GetType();
            if (GetType() != t)
                return false;

            return this.Equals((SurfaceExtremum)obj);
        }

		public override int GetHashCode()
        {
            return m_position.GetHashCode() ^ m_point.GetHashCode();
		}		

		public override System.String ToString()
        {
            return string.Format("{0}, {1}", Point, Position);
        }
		
		public bool IsDefault
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                // True only when both the point and the position equal those of Default.
                SurfaceExtremum def = Default;
                return this.Equals(def);
            }
		}
		public Point3D Point { get => m_point; set => m_point = value; }
		public Point2D Position { get => m_position; set => m_position = value; }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (SurfaceExtremum lhs, SurfaceExtremum rhs)
        {
            if (lhs.m_point == rhs.m_point
		        && lhs.m_position == rhs.m_position)
			{
			    return true;
		    }

		    return false;
	    }

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (SurfaceExtremum lhs, SurfaceExtremum rhs)
        {
            return !(lhs == rhs);
		}
	}

    [DebuggerDisplay("PointCount={PointCount}, Radius={Radius}, MinDifference={MinDifference}, IsDefault={IsDefault}")]
    public partial struct SurfaceLocalExtremaVerification 
	{
		/// <summary>
		/// Three tuning values held together; all three take part in equality, hashing and
		/// IsDefault.
		/// </summary>
		private int m_pointCount;
		private float m_radius;
		private float m_minDifference;

        public SurfaceLocalExtremaVerification(Int32 pointCount, Single radius, Single minDifference)
        {
            m_pointCount = pointCount;
            m_radius = radius;
            m_minDifference = minDifference;
        }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(SurfaceLocalExtremaVerification lhs, SurfaceLocalExtremaVerification rhs)
		{
            return lhs.Equals(rhs);
        }		

		[return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(SurfaceLocalExtremaVerification other)
        {
            // The two floats are compared with float.Equals, so a NaN radius or minimum difference
            // matches NaN here, unlike in operator == below.
            return m_pointCount.Equals(other.m_pointCount) && m_radius.Equals(other.m_radius) && m_minDifference.Equals(other.m_minDifference);
        }
		[return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(System.Object obj) 
        {
            // Check for null values and compare run-time types.
            if (obj == null)
                return false;

            Type t = obj.GetType();
            if (GetType() != t)
                return false;

            return this.Equals((SurfaceLocalExtremaVerification)obj);
        }

		public override int GetHashCode()
        {
            // An int hashes to its own value, so the count enters unchanged. It is then XORed with
            // the hashes of the two floats.
            return m_pointCount.GetHashCode() ^ m_radius.GetHashCode() ^ m_minDifference.GetHashCode();
		}		

		public override System.String ToString()
        {
            return string.Format("{0}, {1}, {2}", PointCount, Radius, MinDifference);
        }
		
		public bool IsDefault
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                SurfaceLocalExtremaVerification def = Default;
                return this.Equals(def);
            }
		}
		public float MinDifference { get => m_minDifference; set => m_minDifference = value; }
		public int PointCount { get => m_pointCount; set => m_pointCount = value; }
		public float Radius { get => m_radius; set => m_radius = value; }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (SurfaceLocalExtremaVerification lhs, SurfaceLocalExtremaVerification rhs)
        {
            // Plain == on the int and the floats; a NaN in Radius or MinDifference makes this
            // false even when both sides hold the same NaN.
            if (lhs.m_pointCount == rhs.m_pointCount
		        && lhs.m_radius == rhs.m_radius
		        && lhs.m_minDifference == rhs.m_minDifference)
			{
			    return true;
		    }

		    return false;
	    }

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (SurfaceLocalExtremaVerification lhs, SurfaceLocalExtremaVerification rhs)
        {
            return !(lhs == rhs);
		}
	}

    [DebuggerDisplay("Magnitude={Magnitude}, IsDefault={IsDefault}")]
    public partial struct SurfaceRidge1D 
	{
		/// <summary>
		/// Same layout as the edge struct, but with a polarity tag in place of a transition;
		/// equality, hashing and formatting follow the same rules.
		/// </summary>
		private Point3D m_point;
		private float m_magnitude;
		private SurfaceRidgePolarity m_polarity;

        public SurfaceRidge1D(Point3D point, Single magnitude, SurfaceRidgePolarity polarity)
        {
            m_point = point;
            m_magnitude = magnitude;
            m_polarity = polarity;
        }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(SurfaceRidge1D lhs, SurfaceRidge1D rhs)
		{
            return lhs.Equals(rhs);
        }		

		[return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(SurfaceRidge1D other)
        {
            return m_point.Equals(other.m_point) && m_magnitude.Equals(other.m_magnitude) && m_polarity.Equals(other.m_polarity);
        }
		[return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(System.Object obj) 
        {
            // Check for null values and compare run-time types.
            if (obj == null)
                return false;

            Type t = obj.GetType();
            if (GetType() != t)
                return false;

            return this.Equals((SurfaceRidge1D)obj);
        }

		public override int GetHashCode()
        {
            return m_magnitude.GetHashCode() ^ m_polarity.GetHashCode() ^ m_point.GetHashCode();
		}		

		public override System.String ToString()
        {
            return string.Format("{0}, {1}, {2}", Point, Magnitude, Polarity);
        }
		
		public bool IsDefault
		{
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                SurfaceRidge1D def = Default;
                return this.Equals(def);
            }
		}
		public float Magnitude { get => m_magnitude; set => m_magnitude = value; }
		public Point3D Point { get => m_point; set => m_point = value; }
		public SurfaceRidgePolarity Polarity { get => m_polarity; set => m_polarity = value; }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator == (SurfaceRidge1D lhs, SurfaceRidge1D rhs)
        {
            // As with the edge struct, a NaN magnitude makes == false while Equals returns true.
            if (lhs.m_point == rhs.m_point
		        && lhs.m_magnitude == rhs.m_magnitude
                && lhs.m_polarity == rhs.m_polarity)
			{
			    return true;
		    }

		    return false;
	    }

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator != (SurfaceRidge1D lhs, SurfaceRidge1D rhs)
        {
            return !(lhs == rhs);
		}
	}

    [DebuggerDisplay("Width={Width}, Magnitude={Magnitude}")]
    public partial class SurfaceStripe1D 
	{
		/// <summary>
		/// Unlike the structs above, this is a class: two endpoints, a width, a magnitude and a
		/// polarity. All of them can be set only through write-only properties or op_Assign.
		/// </summary>
		private Point3D m_point1;
		private Point3D m_point2;
		private float m_width;
		private float m_magnitude;
		private SurfaceStripePolarity m_polarity;

        public SurfaceStripe1D(Point3D point1, Point3D point2, Single width, Single magnitude, SurfaceStripePolarity polarity)
        {
            m_point1 = point1;
            m_point2 = point2;
            m_width = width;
            m_magnitude = magnitude;
            m_polarity = polarity;
        }
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(SurfaceStripe1D lhs, SurfaceStripe1D rhs)
		{
            // Handles a null on the left: two nulls are equal, and null against an instance is
            // not. A null on the right reaches the instance Equals, which returns false.
            return (lhs == null) ? rhs == null : lhs.Equals(rhs);
        }		

		[return: MarshalAs(UnmanagedType.U1)]
        public bool Equals(SurfaceStripe1D other)
        {
			// This is a reference type, so null must be rejected before any of other's fields are
			// read.
			if (other == null)
			    return false;

  			bool result = m_point1.Equals(other.m_point1) && m_point2.Equals(other.m_point2) && m_width.Equals(other.m_width) && m_magnitude.Equals(other.m_magnitude) && m_polarity.Equals(other.m_polarity);
			// Keeps this instance reachable until the field comparison has finished, before the
			// result is returned.
			GC.KeepAlive(this);
			return result;
        }
		[return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(System.Object obj) 
        {
            // Check for null values and compare run-time types.
            if (obj == null)
                return false;

            Type t = obj.GetType();
            if (GetType() != t)
                return false;

            return this.Equals((SurfaceStripe1D)obj);
        }
		public override int GetHashCode()
		{
  			// XORs all five field hashes, so the result is independent of field order.
  			int result = m_width.GetHashCode() ^ m_magnitude.GetHashCode() ^ m_polarity.GetHashCode() ^ m_point2.GetHashCode() ^ m_point1.GetHashCode();
			GC.KeepAlive(this);
			return result;
		}		
		/// <summary>
		/// These properties only have setters. In the code shown, the fields are read only by
		/// equality, hashing and op_Assign.
		/// </summary>
		public float Magnitude { set => m_magnitude = value; }
		public Point3D Point1 { set => m_point1 = value; }
		public Point3D Point2 { set => m_point2 = value; }
		public SurfaceStripePolarity Polarity { set => m_polarity = value; }
		public float Width { set => m_width = value; }
        /// <summary>
        /// Copies all five fields from rhs into this instance, so afterwards Equals(rhs) is true
        /// while the two objects stay separate, and later setter calls on one leave the other
        /// unchanged. A null rhs throws NullReferenceException at the first field read.
        /// </summary>
        [SpecialName]
        public void op_Assign(SurfaceStripe1D rhs)
        {
            m_point1 = rhs.m_point1;
            m_point2 = rhs.m_point2;
            m_width = rhs.m_width;
            m_magnitude = rhs.m_magnitude;
            m_polarity = rhs.m_polarity;
        }
    }

}
