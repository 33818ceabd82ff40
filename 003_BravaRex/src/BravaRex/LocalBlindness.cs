/*
 * Holds an optional Radius and float Threshold and Fuzziness in a mutable value type with value
 * equality. Because Radius is float?, having no radius is its own state. Two values without a
 * radius compare equal, and a value without one never equals a value that has one. Equals compares
 * all three fields with their own Equals. The == operator uses Nullable.Equals only for Radius and
 * a numeric comparison for the other two, so NaN there makes == false while Equals stays true.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("Radius={Radius}, Threshold={Threshold}, Fuzziness={Fuzziness}, IsDefault={IsDefault}")]
   public partial struct LocalBlindness
   {

#region Constructors

      /// <summary>
      /// Pass null as radius to leave the radius unset; threshold and fuzziness are stored as
      /// given, with no range checks.
      /// </summary>
      public LocalBlindness(float? radius, float threshold, float fuzziness)
      {
         this.m_radius = radius;
         this.m_threshold = threshold;
         this.m_fuzziness = fuzziness;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocalBlindness lhs, LocalBlindness rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocalBlindness other)
      {
         int equal;
         // Nullable<float>.Equals treats two nulls as a match and null against a value as a
         // mismatch, and compares two values with float.Equals.
         if (this.m_radius.Equals(other.m_radius))
         {
            var threshold = this.m_threshold;
            if (threshold.Equals(other.m_threshold))
            {
               var fuzziness = this.m_fuzziness;
               if (fuzziness.Equals(other.m_fuzziness))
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
         if (this.GetType() != runtimeType)
         {
            return false;
         }


         return this.Equals((LocalBlindness)obj);
      }

      public override int GetHashCode()
      {
         var threshold = this.m_threshold;
         var fuzziness = this.m_fuzziness;
         // An unset radius hashes to 0 through Nullable.GetHashCode, and the three hashes are
         // XORed regardless of field order.
         var hashWithFuzziness = this.m_radius.GetHashCode() ^ fuzziness.GetHashCode();
         return threshold.GetHashCode() ^ hashWithFuzziness;
      }

      public override string ToString()
      {
         // A null radius formats as an empty string, so no radius, threshold 0.5 and fuzziness 1
         // give ", 0.5, 1" in a culture that uses a dot.
         return string.Format("{0}, {1}, {2}", this.Radius, this.Threshold, this.Fuzziness);
      }

#endregion

#region Properties

      public float Fuzziness
      {
         get
         {
            return this.m_fuzziness;
         }
         set
         {
            this.m_fuzziness = value;
         }
      }

      public bool IsDefault
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            // Uses Equals, so an unset radius matches an unset radius in Default.
            var b = Default;
            return this.Equals(b);
         }
      }

      public float? Radius
      {
         get
         {
            return this.m_radius;
         }
         set
         {
            this.m_radius = value;
         }
      }

      public float Threshold
      {
         get
         {
            return this.m_threshold;
         }
         set
         {
            this.m_threshold = value;
         }
      }

#endregion

#region Operators

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(LocalBlindness lhs, LocalBlindness rhs)
      {
         int equal;
         // The radius goes through Nullable.Equals here too, so two unset radii still satisfy ==;
         // only Threshold and Fuzziness use numeric comparison.
         if (lhs.m_radius.Equals(rhs.m_radius) && (double)lhs.m_threshold == rhs.m_threshold && (double)lhs.m_fuzziness == rhs.m_fuzziness)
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
      public static bool operator !=(LocalBlindness lhs, LocalBlindness rhs)
      {

         return (byte)(!(lhs == rhs) ? 1 : 0) != 0 ? true : false;
      }

#endregion

#region Fields

      private float? m_radius;

      private float m_threshold;

      private float m_fuzziness;

#endregion
   }
}
