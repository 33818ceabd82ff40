/*
 * Holds two floats, exposed as Slope and Intercept, in a mutable value type with value equality.
 * Equals compares both fields with float.Equals, so NaN matches NaN. The == operator compares the
 * values numerically, so NaN is never equal. IsDefault tests the value against Default through
 * Equals, not through ==.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("A={Slope}, B={Intercept}, IsDefault={IsDefault}")]
   public partial struct LinearFunction
   {

#region Constructors

      /// <summary>
      /// Stores a as the slope and b as the intercept; for example, (2, 1) gives Slope=2 and
      /// Intercept=1.
      /// </summary>
      public LinearFunction(float a, float b)
      {
         this.m_a = a;
         this.m_b = b;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LinearFunction lhs, LinearFunction rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LinearFunction other)
      {
         int equal;
      
         // Checks the slope first and the intercept second; either mismatch reaches the false
         // return.
         if (this.m_a.Equals(other.m_a))
         {
            var b = this.m_b;
            if (b.Equals(other.m_b))
            {
               equal = 1;
               return ((byte)equal != 0) ? true : false;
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
         // An exact type match is needed; any other boxed type, even one holding two equal floats,
         // returns false.
         if (this.GetType() != runtimeType)
         {
            return false;
         }

         return this.Equals((LinearFunction)obj);
      }

      public override int GetHashCode()
      {
         var a = this.m_a;
         var b = this.m_b;
         // XOR makes the hash symmetric: slope 2 with intercept 3 hashes the same as slope 3 with
         // intercept 2.
         return b.GetHashCode() ^ a.GetHashCode();
      }

      public override string ToString()
      {
         // Prints the slope then the intercept in the current culture, for example "2, 1".
         return string.Format("{0}, {1}", this.Slope, this.Intercept);
      }

#endregion

#region Properties

      public float Slope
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

      public float Intercept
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

      public bool IsDefault
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            // Compares through Equals, so a NaN field that matches a NaN in Default still counts
            // as default.
            var b = Default;
            return this.Equals(b);
         }
      }

#endregion

#region Operators

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(LinearFunction lhs, LinearFunction rhs)
      {
         int equal;
         // Both fields are widened to double, which keeps float values exact; NaN in either field
         // makes == false, unlike Equals.
         if ((double)lhs.m_a == rhs.m_a && (double)lhs.m_b == rhs.m_b)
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
      public static bool operator !=(LinearFunction lhs, LinearFunction rhs)
      {

         return (byte)(!(lhs == rhs) ? 1 : 0) != 0 ? true : false;
      }

#endregion

#region Fields

      private float m_a;

      private float m_b;

#endregion
   }
}
