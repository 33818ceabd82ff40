/*
 * Holds a 3D line as six floats, X, Y, Z and DeltaX, DeltaY, DeltaZ, in a mutable reference type.
 * Values enter through write-only setters, or are copied all at once from another instance with
 * op_Assign; they are read only inside the class. Equality compares all six floats with
 * float.Equals, so a NaN field matches NaN, and hashing XORs the same six hashes. Both methods
 * call GC.KeepAlive on the instance after reading its fields.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("X={X}, Y={Y}, Z={Z}, DeltaX={DeltaX}, DeltaY={DeltaY}")]
   public class Line3D
   {

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(Line3D lhs, Line3D rhs)
      {
         // Line3D defines no == operator, so this is a reference check: two nulls count as equal,
         // and a null lhs never equals a non-null rhs.
         if (lhs == null)
         {
            return rhs == null;
         }

         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(Line3D other)
      {
         // A null argument yields false rather than an exception.
         if (other == null)
         {
            return false;
         }


         int equal = 0;
         // Fields are compared in the order X, Y, Z, DeltaX, DeltaY, DeltaZ; equal stays 0 at the
         // first mismatch.
         if (this.m_x.Equals(other.m_x))
         {
            var y = this.m_y;
            if (y.Equals(other.m_y))
            {
               var z = this.m_z;
               if (z.Equals(other.m_z))
               {
                  var deltaX = this.m_deltaX;
                  if (deltaX.Equals(other.m_deltaX))
                  {
                     var deltaY = this.m_deltaY;
                     if (deltaY.Equals(other.m_deltaY))
                     {
                        var deltaZ = this.m_deltaZ;
                        if (deltaZ.Equals(other.m_deltaZ))
                        {
                           equal = 1;
                        }
                     }
                  }
               }
            }
         }

         // Keeps this instance reachable until every field has been read.
         GC.KeepAlive(this);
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
         // Requires an exact type match, so an instance of a derived class never equals a Line3D
         // here, even with the same six values.
         if (this.GetType() != runtimeType)
         {

            return false;
         }

         return this.Equals((Line3D)obj);
      }

      public override int GetHashCode()
      {
         var x = this.m_x;
         var y = this.m_y;
         var z = this.m_z;
         var deltaX = this.m_deltaX;
         var deltaY = this.m_deltaY;
         var deltaZ = this.m_deltaZ;
         // Six field hashes are combined by XOR, so two equal values in different fields cancel
         // each other: X=1, Y=1 hashes the same as X=2, Y=2 when the other four fields are fixed.
         var hashWithDeltaY = deltaZ.GetHashCode() ^ deltaY.GetHashCode();
         var hashWithDeltaX = deltaX.GetHashCode() ^ hashWithDeltaY;
         var hashWithZ = z.GetHashCode() ^ hashWithDeltaX;
         var hashWithY = y.GetHashCode() ^ hashWithZ;
         var result = x.GetHashCode() ^ hashWithY;
         GC.KeepAlive(this);
         return result;
      }

#endregion

#region Operators

      /// <summary>
      /// Overwrites all six fields in place from rhs, so every reference to this object sees the
      /// new values; a null rhs throws NullReferenceException at the first read.
      /// </summary>
      [SpecialName]
      public void op_Assign(Line3D rhs)
      {

         this.m_x = rhs.m_x;
         this.m_y = rhs.m_y;
         this.m_z = rhs.m_z;
         this.m_deltaX = rhs.m_deltaX;
         this.m_deltaY = rhs.m_deltaY;
         this.m_deltaZ = rhs.m_deltaZ;
      }

#endregion

#region Properties

      /// <summary>
      /// Write-only, like the other five properties: a stored value shows up only through equality,
      /// hashing, or op_Assign into another instance.
      /// </summary>
      public float DeltaX
      {
         set
         {
            this.m_deltaX = value;
         }
      }

      public float DeltaY
      {
         set
         {
            this.m_deltaY = value;
         }
      }

      public float DeltaZ
      {
         set
         {
            this.m_deltaZ = value;
         }
      }

      public float X
      {
         set
         {
            this.m_x = value;
         }
      }

      public float Y
      {
         set
         {
            this.m_y = value;
         }
      }

      public float Z
      {
         set
         {
            this.m_z = value;
         }
      }

#endregion

#region Fields

      private float m_x;

      private float m_y;

      private float m_z;

      private float m_deltaX;

      private float m_deltaY;

      private float m_deltaZ;

#endregion
   }
}
