/*
 * Wraps a single Rectangle2D box in a value type; equality, hashing, ToString and the == operator
 * all delegate to the box. A second constructor builds the box from a native result pointer.
 * IsDefault compares the value with Default through Equals.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace BravaRex
{

   [DebuggerDisplay("IsDefault={IsDefault}")]
   public partial struct LocateTextResult
   {

#region Constructors

      public LocateTextResult(Rectangle2D box)
      {
         this.m_box = box;
      }

      /// <summary>
      /// EditorBrowsable(Never) hides this constructor from editor completion lists, but it stays
      /// public and callable.
      /// </summary>
      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe LocateTextResult(NativeApi.LocateTextResult* rhs)
      {
         // Reinterprets the native result pointer as a native rectangle pointer, so the box is
         // read from the start of the record; rhs must be non-null and point to readable memory.
         var rectangle2D = new Rectangle2D((NativeApi.Rectangle2D*)rhs);
         this.m_box = rectangle2D;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocateTextResult lhs, LocateTextResult rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocateTextResult other)
      {
         // Equality of the result is exactly Rectangle2D.Equals on the two boxes.
         return this.m_box.Equals(other.m_box);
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

         return this.Equals((LocateTextResult)obj);
      }

      public override int GetHashCode()
      {
         return this.m_box.GetHashCode();
      }

      public override string ToString()
      {
         // Prints only the box, using Rectangle2D's own ToString.
         return string.Format("{0}", this.Box);
      }

#endregion

#region Properties

      public Rectangle2D Box
      {
         get
         {
            return this.m_box;
         }
         set
         {
            this.m_box = value;
         }
      }

      public bool IsDefault
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            var b = Default;
            return this.Equals(b);
         }
      }

#endregion

#region Operators

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(LocateTextResult lhs, LocateTextResult rhs)
      {

         // Uses Rectangle2D's == operator, whereas Equals uses Rectangle2D.Equals.
         return lhs.m_box == rhs.m_box;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator !=(LocateTextResult lhs, LocateTextResult rhs)
      {

         return (byte)(!(lhs == rhs) ? 1 : 0) != 0 ? true : false;
      }

#endregion

#region Fields

      private Rectangle2D m_box;

#endregion
   }
}
