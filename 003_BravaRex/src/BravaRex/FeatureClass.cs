/*
 * Pairs a name with a Pixel color and compares instances by both fields. Name and Color can only
 * be written, never read, and op_Assign overwrites both fields from another instance.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace BravaRex {
	/// <summary>
	/// Normal class
	/// </summary>
	[DebuggerDisplay("Name={Name}, R={R}, G={G}, B={B}")] 
	public partial class FeatureClass {
		private string m_name;
		private Pixel m_color;
		
		public FeatureClass(string name, Pixel color)
		{
			m_name = name;
			m_color = color;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public static bool Equals(FeatureClass lhs, FeatureClass rhs) 
		{
			// Two null references are equal; a null left side with a non-null right side is not.
			if (object.Equals(lhs, null)) {
				return object.Equals(rhs, null);
			}
			return lhs.Equals(rhs);
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public bool Equals(FeatureClass other) 
		{
			if (object.Equals(other, null)) {
				System.GC.KeepAlive(this);
				return false;
			}
			
			// Ordinal string equality on the name plus Pixel equality on the color; GetHashCode
			// XORs the hashes of the same two fields, so equal instances hash alike.
			var returnValue = (((this.m_name.Equals(other.m_name) && this.m_color.Equals(other.m_color))));
			System.GC.KeepAlive(this);
			return returnValue;
		}
		
		[return: MarshalAs(UnmanagedType.U1)] 
		public override bool Equals(object obj) 
		{
			if (object.Equals(obj, null)) {
				return false;
			}
			// Requires the exact same runtime type, so an instance of a derived class never equals
			// a plain FeatureClass.
			var other = obj.GetType();
			if (this.GetType() != other) {
				System.GC.KeepAlive(this);
				return false;
			}
			return (this.Equals((FeatureClass)obj));
		}
		
		public override int GetHashCode() 
		{
			var returnValue = (this.m_name.GetHashCode() ^ this.m_color.GetHashCode());
			System.GC.KeepAlive(this);
			return returnValue;
		}
		
		public Pixel Color 
		{
			set 
			{
				this.m_color = value;
			}
		}
		
		public string Name 
		{
			set 
			{
				this.m_name = value;
			}
		}
		
		[SpecialName] 
		public void op_Assign(FeatureClass rhs) 
		{
			// rhs must be non-null; afterwards this instance compares equal to rhs under Equals.
			this.m_name = rhs.m_name;
			this.m_color = rhs.m_color;
		}
	}
}
