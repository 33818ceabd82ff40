/*
 * Bundles an input Size, an integer character height and a float width scale in a mutable value
 * type with value equality. Equals compares the three fields through their own Equals methods. The
 * == operator uses Size's == operator, an int comparison and a numeric float comparison, so a NaN
 * width scale satisfies Equals but never ==. IsDefault checks the value against Default through
 * Equals. The debugger display leaves out InputSize, but ToString prints it first.
 */
using System;
using System.Diagnostics;
using BravaRex;
using NativeInterop;
using System.Runtime.InteropServices;

namespace BravaRex
{

   [DebuggerDisplay("CharHeight={CharHeight}, WidthScale={WidthScale}, IsDefault={IsDefault}")]
   public partial struct LocateTextDeployHint
   {

#region Constructors

      /// <summary>
      /// Stores the arguments as given, with no range checks, so a zero or negative charHeight is
      /// kept.
      /// </summary>
      public LocateTextDeployHint(Size inputSize, int charHeight, float widthScale)
      {
         this.m_inputSize = inputSize;
         this.m_charHeight = charHeight;
         this.m_widthScale = widthScale;
      }

#endregion

#region Methods

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(LocateTextDeployHint lhs, LocateTextDeployHint rhs)
      {
         return lhs.Equals(rhs);
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public bool Equals(LocateTextDeployHint other)
      {
         int equal;
      
         // Checks size, then height, then scale, and stops at the first mismatch.
         if (this.m_inputSize.Equals(other.m_inputSize))
         {
            var charHeight = this.m_charHeight;
            if (charHeight.Equals(other.m_charHeight))
            {
               var widthScale = this.m_widthScale;
               if (widthScale.Equals(other.m_widthScale))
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
         // Unless obj is itself a boxed LocateTextDeployHint, the answer is false.
         if (this.GetType() != runtimeType)
         {
            return false;
         }

         return this.Equals((LocateTextDeployHint)obj);
      }

      public override int GetHashCode()
      {
         var charHeight = this.m_charHeight;
         var widthScale = this.m_widthScale;
         // XORs three hashes; an int hashes to its own value, so charHeight 24 contributes exactly
         // 24.
         var hashWithWidthScale = this.m_inputSize.GetHashCode() ^ widthScale.GetHashCode();
         return charHeight.GetHashCode() ^ hashWithWidthScale;
      }

      public override string ToString()
      {
         // InputSize is rendered by its own ToString, followed by height and scale, separated by
         // commas.
         return string.Format("{0}, {1}, {2}", this.InputSize, this.CharHeight, this.WidthScale);
      }

#endregion

#region Properties

      public int CharHeight
      {
         get
         {
            return this.m_charHeight;
         }
         set
         {
            this.m_charHeight = value;
         }
      }

      public Size InputSize
      {
         get
         {
            return this.m_inputSize;
         }
         set
         {
            this.m_inputSize = value;
         }
      }

      public bool IsDefault
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            // Compares through Equals, so Size.Equals decides the size part rather than Size's ==
            // operator.
            var b = Default;
            return this.Equals(b);
         }
      }

      public float WidthScale
      {
         get
         {
            return this.m_widthScale;
         }
         set
         {
            this.m_widthScale = value;
         }
      }

#endregion

#region Operators

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool operator ==(LocateTextDeployHint lhs, LocateTextDeployHint rhs)
      {
         int equal;
         // Uses Size's own == operator and an exact integer comparison; the scale is widened to
         // double, which keeps every float exact.
         if (lhs.m_inputSize == rhs.m_inputSize && lhs.m_charHeight == rhs.m_charHeight && (double)lhs.m_widthScale == rhs.m_widthScale)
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
      public static bool operator !=(LocateTextDeployHint lhs, LocateTextDeployHint rhs)
      {

         return (byte)(!(lhs == rhs) ? 1 : 0) != 0 ? true : false;
      }

#endregion

#region Fields

      private Size m_inputSize;

      private int m_charHeight;

      private float m_widthScale;

#endregion
   }
}
