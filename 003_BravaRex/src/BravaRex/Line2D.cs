/*
 * Holds a 2D line as three floats, coefficient A, coefficient B and offset C, in a mutable value
 * type with value equality. Equals and the == operator both compare all three fields, but they
 * treat special values differently. Equals uses float.Equals, so a NaN field matches NaN. The ==
 * operator widens each field to double and compares, so a line holding NaN is never == to itself.
 * Both treat 0 and -0 as equal, and != is simply the negation of ==.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("A={CoefficientA}, B={CoefficientB}, C={Offset}, Orientation={Orientation}")]
   public partial struct Line2D
   {

#region Methods

      /// <summary>
      /// Static form of the instance Equals; both arguments are copies of the structs, so nothing
      /// is changed.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(Line2D lhs, Line2D rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(Line2D other)
      {
         int equal;
      
         // Compares A, then B, then C, returning true only when all three match; the first
         // mismatch falls through to the false return below.
         if (this.m_a.Equals(other.m_a))
         {
            var b = this.m_b;
            if (b.Equals(other.m_b))
            {
               var c = this.m_c;
               if (c.Equals(other.m_c))
               {
                  equal = 1;
                  return ((byte)equal != 0) ? true : false;
               }
            }
         }

         equal = 0;
         return ((byte)equal != 0) ? true : false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool Equals(object obj)
      {
         if (obj == null)
         {
            return false;
         }



         var runtimeType = obj.GetType();
         // Requires an exact runtime type match, so only a boxed Line2D can compare equal here.
         if (this.GetType() != runtimeType)
         {
            return false;
         }

         return this.Equals((Line2D)obj);
      }

      public override int GetHashCode()
      {
         var a = this.m_a;
         // XORs the three field hashes, so the result ignores which field holds which value: A=1,
         // B=2 and A=2, B=1 with the same C get the same hash.
         var hashWithB = this.m_c.GetHashCode() ^ this.m_b.GetHashCode();
         return a.GetHashCode() ^ hashWithB;
      }

      public override string ToString()
      {
         // Writes A, B and C separated by commas in the current culture, for example "1, 2, 3" for
         // A=1, B=2, C=3.
         return string.Format("{0}, {1}, {2}", this.CoefficientA, this.CoefficientB, this.Offset);
      }

#endregion

#region Properties

      public float CoefficientA
      {
         get
         {
            return this.m_a;
         }
         set
         {
            this.m_a = value;
         }
      }

      public float CoefficientB
      {
         get
         {
            return this.m_b;
         }
         set
         {
            this.m_b = value;
         }
      }

      public float Offset
      {
         get
         {
            return this.m_c;
         }
         set
         {
            this.m_c = value;
         }
      }

#endregion

#region Operators

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(Line2D lhs, Line2D rhs)
      {
         int equal;
         // Widening float to double is exact, so this is a plain numeric comparison; unlike
         // Equals, NaN in any field makes the result false.
         if ((double)lhs.m_a == rhs.m_a && (double)lhs.m_b == rhs.m_b && (double)lhs.m_c == rhs.m_c)
         {
            equal = 1;
         }
         else
         {
            equal = 0;
         }

         return ((byte)equal != 0) ? true : false;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator !=(Line2D lhs, Line2D rhs)
      {

         return (byte)(!(lhs == rhs) ? 1 : 0) != 0 ? true : false;
      }

#endregion

#region Fields

      private float m_a;

      private float m_b;

      private float m_c;

#endregion
   }
}
