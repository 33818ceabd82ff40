using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
   /// <summary>
   /// Edge model handle with value equality on the native model and copy or borrow assignment.
   /// </summary>
   public partial class EdgeModel2 : NativeEdgeModel2Base
   {
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(EdgeModel2 lhs, EdgeModel2 rhs)
      {
         // Two null references count as equal; null against non-null does not.
         bool result = lhs == null ? rhs == null : (byte)(lhs.Equals(rhs) ? 1u : 0u) != 0;
         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool Equals(EdgeModel2 other)
      {
         AssertDisposed();
         bool result;
         if (other == null)
         {
            result = false;
         }
         else
         {
            selriren.EdgeModel2* nativeRef = GetNativeRef();
            bool equal = Module1.TestEdgeModel2Equal(nativeRef, other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            result = equal;
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override bool Equals(object obj)
      {
         AssertDisposed();
         bool result;
         if (obj == null)
         {
            result = false;
         }
         else
         {
            Type type = obj.GetType();
            if (GetType() != type)
            {
               GC.KeepAlive(this);
               result = false;
            }
            else
            {
               result = Equals((EdgeModel2)obj);
            }
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      /// <summary>
      /// If rhs owns its model the contents are copied into this handle's model, keeping both
      /// ownerships; otherwise this handle borrows rhs's pointer and frees any model it owned.
      /// </summary>
      [SpecialName]
      public unsafe void op_Assign(EdgeModel2 rhs)
      {
         AssertDisposed();
         if (rhs.IsDataOwner)
         {
            selriren.EdgeModel2* rhsRef = rhs.GetNativeRef();
            selriren.EdgeModel2* thisRef = GetNativeRef();
            Module1.CopyEdgeModel2(rhsRef, thisRef);
         }
         else
         {
            // Borrowing means this handle must not outlive the owner of that pointer, since it
            // will not free it and cannot tell when it is freed.
            SetPtr(rhs.GetNativePtr(), owner: false);
         }

         GC.KeepAlive(this);
      }
   }
}
