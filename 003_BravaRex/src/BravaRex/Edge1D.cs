/*
 * Edge1D is a mutable value type holding a point, a magnitude, a transition and a position, with
 * value equality over all four fields. Equals and the == operator compare the same fields but
 * treat floats differently. Equals uses float.Equals, which counts NaN as equal to NaN. The ==
 * operator compares the floats as doubles, where NaN never equals anything. GetHashCode combines
 * the same four fields, so values that Equals accepts hash alike.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
   [StructLayout(LayoutKind.Sequential)]
   [DebuggerDisplay("Magnitude={Magnitude}, Position={Position}, IsDefault={IsDefault}")]
   public partial struct Edge1D
   {
      /// <summary>
      /// Sequential layout makes declaration order the memory order, so reordering these four
      /// fields changes the struct's native layout.
      /// </summary>
      private Point2D m_point;

      private float m_magnitude;

      private EdgeTransition m_transition;

      private float m_position;

      public Edge1D(Point2D point, float magnitude, EdgeTransition transition, float position)
      {
         m_point = point;
         m_magnitude = magnitude;
         m_transition = transition;
         m_position = position;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(Edge1D lhs, Edge1D rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(Edge1D other)
      {
         bool result;
         // Fields are tested in order point, magnitude, transition, position, and the first
         // mismatch decides false.
         if (m_point.Equals(other.m_point))
         {
            float magnitude = m_magnitude;
            if (magnitude.Equals(other.m_magnitude) && m_transition.Equals(other.m_transition))
            {
               float position = m_position;
               result = position.Equals(other.m_position);
            }
            else
            {
               result = false;
            }
         }
         else
         {
            result = false;
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool Equals(object obj)
      {
         bool result;
         if (obj == null)
         {
            result = false;
         }
         else
         {
            Type type = obj.GetType();
            // Only a boxed Edge1D passes the exact type check, so the unboxing cast cannot fail;
            // any other type, even one with the same fields, gives false.
            result = GetType() == type && Equals((Edge1D)obj);
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      public override int GetHashCode()
      {
         float magnitude = m_magnitude;
         float position = m_position;
         // The hash is the XOR of the four field hashes. Fields equal under Equals give equal
         // hashes, so the result stays consistent with Equals.
         int hashWithPoint = m_transition.GetHashCode() ^ m_point.GetHashCode();
         int hashWithPosition = position.GetHashCode() ^ hashWithPoint;
         return magnitude.GetHashCode() ^ hashWithPosition;
      }

      public override string ToString()
      {
         return string.Format("{0}, {1}, {2}, {3}", Point, Magnitude, Transition, Position);
      }

      public bool IsDefault
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            Edge1D @default = Default;
            // This uses the field-wise Equals, so a NaN in magnitude or position matches a Default
            // that holds NaN in the same field.
            return Equals(@default);
         }
      }

      public float Magnitude
      {
         get
         {
            return m_magnitude;
         }
         set
         {
            m_magnitude = value;
         }
      }

      public Point2D Point
      {
         get
         {
            return m_point;
         }
         set
         {
            m_point = value;
         }
      }

      public float Position
      {
         get
         {
            return m_position;
         }
         set
         {
            m_position = value;
         }
      }

      public EdgeTransition Transition
      {
         get
         {
            return m_transition;
         }
         set
         {
            m_transition = value;
         }
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(Edge1D lhs, Edge1D rhs)
      {
         // Each float is widened to double and compared with !=, so any NaN field makes this
         // return false even for a copy of itself. With Magnitude = NaN on both sides, == gives
         // false while Equals gives true.
         return (byte)((!(lhs.m_point == rhs.m_point) || (double)lhs.m_magnitude != rhs.m_magnitude || lhs.m_transition != rhs.m_transition || (double)lhs.m_position != rhs.m_position) ? 0u : 1u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator !=(Edge1D lhs, Edge1D rhs)
      {
         // Negates ==, so the NaN case above makes != true for two identical values.
         return (byte)((!(lhs == rhs)) ? 1u : 0u) != 0;
      }
   }
}
