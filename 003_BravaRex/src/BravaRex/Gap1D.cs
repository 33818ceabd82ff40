/*
 * Holds a gap as two end points and a float width, with value equality over all three fields. The
 * static Equals, the typed Equals, the object Equals and == compare the same fields in the same
 * order, and != negates ==. IsDefault reuses the typed Equals against the static Default value.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BravaRex {
	/// <summary>
	/// Value class
	/// </summary>
	[DebuggerDisplay("Width={Width}, IsDefault={IsDefault}")] 
	public partial struct Gap1D {
		private Point2D m_point1;
		private Point2D m_point2;
		private float m_width;
		
		public Gap1D(Point2D point1, Point2D point2, float width)
		{
			m_point1 = point1;
			m_point2 = point2;
			m_width = width;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(Gap1D lhs, Gap1D rhs) 
		{
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public bool Equals(Gap1D other) 
		{
			// Points are compared position by position, so a gap with Point1 and Point2 swapped is
			// not equal; float.Equals makes two NaN widths equal.
			return (((this.m_point1.Equals(other.m_point1) && this.m_point2.Equals(other.m_point2)) && (this.m_width).Equals(other.m_width)));
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override bool Equals(object obj) 
		{
			if (object.ReferenceEquals(null, obj)) {
				return false;
			}
			// A boxed Gap1D unboxes into the nullable; any other boxed type gives null and returns
			// false.
			var casted = obj as Gap1D?;
			if (!casted.HasValue) {
				return false;
			}
			if (this.GetType() != casted.Value.GetType()) {
				return false;
			}
			return (this.Equals(casted.Value));
		}
		
		public override int GetHashCode() 
		{
			int hashAccumulated;
			int hashLocal;
			hashLocal = this.m_width.GetHashCode();
			// XOR is symmetric, so swapping Point1 and Point2 gives the same hash even though
			// Equals tells the two apart; equal gaps always hash alike.
			hashAccumulated = (this.m_point2.GetHashCode() ^ this.m_point1.GetHashCode());
			return (hashLocal ^ hashAccumulated);
		}
		
		public override string ToString() 
		{
			return string.Format("{0}, {1}, {2}", this.Point1, this.Point2, this.Width);
		}
		
		public bool IsDefault 
		{
			[return: MarshalAs(UnmanagedType.U1)] 
			get 
			{
				// True only when both points and the width match Default field by field.
				var @default = Gap1D.Default;
				return this.Equals(@default);
			}
		}
		
		public Point2D Point1 
		{
			get 
			{
				return this.m_point1;
			}
			set 
			{
				this.m_point1 = value;
			}
		}
		
		public Point2D Point2 
		{
			get 
			{
				return this.m_point2;
			}
			set 
			{
				this.m_point2 = value;
			}
		}
		
		public float Width 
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
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool operator ==(Gap1D lhs, Gap1D rhs) 
		{
			if (!lhs.m_point1.Equals(rhs.m_point1)) {
				return false;
			}
			if (!lhs.m_point2.Equals(rhs.m_point2)) {
				return false;
			}
			// Same float.Equals comparison as the typed Equals, so == and Equals agree, NaN widths
			// included.
			if (!lhs.m_width.Equals(rhs.m_width)) {
				return false;
			}
			return true;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool operator !=(Gap1D lhs, Gap1D rhs) 
		{
			var @bool = (lhs == rhs);
			return !@bool;
		}
	}
}
