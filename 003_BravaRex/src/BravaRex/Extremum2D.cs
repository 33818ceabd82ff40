/*
 * Holds an extremum as a point, a float value and a polarity, and gives it value equality. The
 * static Equals, the typed Equals, the object Equals and the == operator all compare the same
 * three fields, and != negates ==. GetHashCode combines those same fields, so equal instances hash
 * alike. IsDefault reuses the typed Equals against the static Default value.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace BravaRex {
	/// <summary>
	/// Value class
	/// </summary>
	[DebuggerDisplay("Value={Value}, IsDefault={IsDefault}")] 
	public partial struct Extremum2D {
		private Point2D m_point;
		private float m_value;
		private Polarity m_polarity;
		
		public Extremum2D(Point2D point, float value, Polarity polarity)
		{
			m_point = point;
			m_value = value;
			m_polarity = polarity;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(Extremum2D lhs, Extremum2D rhs) 
		{
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public bool Equals(Extremum2D other) 
		{
			// Uses float.Equals rather than ==, so two NaN values count as equal here, as they do
			// in ==.
			return (((this.m_point.Equals(other.m_point) && this.m_value.Equals(other.m_value)) && this.m_polarity.Equals(other.m_polarity)));
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override bool Equals(object obj) 
		{
			if (object.ReferenceEquals(null, obj)) {
				return false;
			}
			// A boxed Extremum2D unboxes into the nullable; any other boxed type gives null and
			// the method returns false.
			var casted = obj as Extremum2D?;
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
			hashLocal = this.m_value.GetHashCode();
			// XOR of the three field hashes, so the result does not depend on field order, and
			// equal fields always give equal hashes.
			hashAccumulated = (this.m_polarity.GetHashCode() ^ this.m_point.GetHashCode());
			return (hashLocal ^ hashAccumulated);
		}
		
		public override string ToString() 
		{
			return string.Format("{0}, {1}, {2}", this.Point, this.Value, this.Polarity);
		}
		
		public bool IsDefault 
		{
			[return: MarshalAs(UnmanagedType.U1)] 
			get 
			{
				// Equality is field by field, so any value whose point, value and polarity all
				// match Default reports true, however it was built.
				var @default = Extremum2D.Default;
				return this.Equals(@default);
			}
		}
		
		public Point2D Point 
		{
			get 
			{
				return this.m_point;
			}
			set 
			{
				this.m_point = value;
			}
		}
		
		public Polarity Polarity 
		{
			get 
			{
				return this.m_polarity;
			}
			set 
			{
				this.m_polarity = value;
			}
		}
		
		public float Value 
		{
			get 
			{
				return this.m_value;
			}
			set 
			{
				this.m_value = value;
			}
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool operator ==(Extremum2D lhs, Extremum2D rhs) 
		{
			if (!lhs.m_point.Equals(rhs.m_point)) {
				return false;
			}
			// Compares the same three fields with the same Equals calls as the typed Equals, so ==
			// and Equals always agree.
			if (!lhs.m_value.Equals(rhs.m_value)) {
				return false;
			}
			if (!lhs.m_polarity.Equals(rhs.m_polarity)) {
				return false;
			}
			return true;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool operator !=(Extremum2D lhs, Extremum2D rhs) 
		{
			var @bool = (lhs == rhs);
			return !@bool;
		}
	}
}
