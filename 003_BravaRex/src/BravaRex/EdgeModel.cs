/*
 * Wraps a native selriren.EdgeModel pointer through the same handle pattern. NativeEdgeModelHandle
 * owns or borrows the pointer, and it tears down an owned one with Module1.DestructEdgeModel
 * followed by Module1.delete. The equality overrides compare contents through
 * Module1.TestEdgeModelEqual. EdgeModel.op_Assign either passes both pointers to
 * Module1.CopyEdgeModel or switches to borrowing the source's pointer, depending on whether the
 * source owns its data.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
   public abstract class NativeEdgeModelHandle : IDisposable
   {
      private unsafe selriren.EdgeModel* ptr;

      private bool disposed;

      /// <summary>
      /// This flag decides whether ReleaseNative and SetPtr may destruct and delete the pointer; a
      /// non-owner never frees it.
      /// </summary>
      private bool isDataOwner;

      private unsafe void ReleaseNative()
      {
         selriren.EdgeModel* ptr = this.ptr;
         if (ptr != null && isDataOwner)
         {
            // The destruct call and the delete call receive the same pointer, destruct first. ptr
            // is then nulled so a repeat release does nothing.
            selriren.EdgeModel* toFree = ptr;
            Module1.DestructEdgeModel(toFree);
            Module1.delete(toFree, 8u);
         }

         this.ptr = null;
      }

      protected void AssertDisposed()
      {
         if (disposed)
         {
            throw new ObjectDisposedException(GetType().Name);
         }

         GC.KeepAlive(this);
      }

      internal unsafe void SetPtr(selriren.EdgeModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
      {
         AssertDisposed();
         selriren.EdgeModel* ptr = this.ptr;
         this.ptr = new_ptr;
         // Nothing is freed when the pointer doesn't change. Example: if this owns A and gets A
         // again, A survives and only the ownership flag is updated.
         if (isDataOwner && (IntPtr)ptr != (IntPtr)new_ptr && ptr != null)
         {
            Module1.DestructEdgeModel(ptr);
            Module1.delete(ptr, 8u);
         }

         isDataOwner = owner;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe NativeEdgeModelHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : this((selriren.EdgeModel*)ptr.ToPointer(), ownData)
      {
      }

      /// <summary>
      /// Built from a bare pointer, the handle owns it, so disposing the handle destructs and
      /// deletes it.
      /// </summary>
      internal unsafe NativeEdgeModelHandle(selriren.EdgeModel* own)
         : this(own, isDataOwner: true)
      {
      }

      internal unsafe NativeEdgeModelHandle(selriren.EdgeModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
      {
         ptr = own;
         disposed = false;
         this.isDataOwner = isDataOwner;
      }

      internal bool IsDataOwner
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            return isDataOwner;
         }
      }

      internal unsafe selriren.EdgeModel* GetNativePtr()
      {
         AssertDisposed();
         return ptr;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      internal unsafe selriren.EdgeModel* GetNativeRef()
      {
         AssertDisposed();
         return ptr;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe IntPtr Handle
      {
         get
         {
            AssertDisposed();
            IntPtr result = new IntPtr(ptr);
            GC.KeepAlive(this);
            return result;
         }
      }

      public bool IsDisposed
      {
         [return: MarshalAs(UnmanagedType.U1)]
         get
         {
            return disposed;
         }
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         // Only disposing marks the handle disposed; later accessor calls then throw
         // ObjectDisposedException.
         if (disposing)
         {
            disposed = true;
            ReleaseNative();
         }
         else
         {
            ReleaseNative();
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
         GC.KeepAlive(this);
      }
   }
   public abstract class NativeEdgeModelLayer : NativeEdgeModelHandle
   {
      [EditorBrowsable(EditorBrowsableState.Never)]
      public NativeEdgeModelLayer(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : base(ptr, ownData)
      {
      }

      internal unsafe NativeEdgeModelLayer(selriren.EdgeModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
         : base(own, isDataOwner)
      {
      }

      internal unsafe NativeEdgeModelLayer(selriren.EdgeModel* own)
         : base(own)
      {
      }
   }
   public abstract class NativeEdgeModelBase : NativeEdgeModelLayer
   {
      internal unsafe NativeEdgeModelBase(selriren.EdgeModel* native)
         : base(native)
      {
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public override unsafe bool Equals(object other)
      {
         AssertDisposed();
         bool result;
         if (other == null)
         {
            result = false;
         }
         else
         {
            // Any NativeEdgeModelHandle subtype can compare equal here. Both null pointers count
            // as equal, one null counts as unequal, and two non-null pointers go to
            // TestEdgeModelEqual. If the other handle is disposed, its GetNativePtr call throws.
            NativeEdgeModelHandle handle = other as NativeEdgeModelHandle;
            if (handle == null)
            {
               result = false;
            }
            else if (GetNativePtr() == null && handle.GetNativePtr() == null)
            {
               GC.KeepAlive(this);
               result = true;
            }
            else if (GetNativePtr() != null && handle.GetNativePtr() != null)
            {
               selriren.EdgeModel* nativeRef = GetNativeRef();
               bool equal = Module1.TestEdgeModelEqual(nativeRef, handle.GetNativeRef());
               GC.KeepAlive(this);
               result = equal;
            }
            else
            {
               GC.KeepAlive(this);
               result = false;
            }
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      public override int GetHashCode()
      {
         AssertDisposed();
         // The hash depends only on the runtime type, so equal models always share it.
         int hashCode = GetType().GetHashCode();
         GC.KeepAlive(this);
         return hashCode;
      }
   }
   public partial class EdgeModel : NativeEdgeModelBase
   {
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(EdgeModel lhs, EdgeModel rhs)
      {
         // Null on both sides counts as equal; a null lhs against a non-null rhs does not.
         bool result = lhs == null ? rhs == null : (byte)(lhs.Equals(rhs) ? 1u : 0u) != 0;
         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool Equals(EdgeModel other)
      {
         AssertDisposed();
         bool result;
         if (other == null)
         {
            result = false;
         }
         else
         {
            selriren.EdgeModel* nativeRef = GetNativeRef();
            bool equal = Module1.TestEdgeModelEqual(nativeRef, other.GetNativeRef());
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
            // Subclasses of EdgeModel never equal an EdgeModel here, because the runtime types
            // must match exactly.
            if (GetType() != type)
            {
               GC.KeepAlive(this);
               result = false;
            }
            else
            {
               result = Equals((EdgeModel)obj);
            }
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      [SpecialName]
      public unsafe void op_Assign(EdgeModel rhs)
      {
         AssertDisposed();
         // If rhs owns its native object, this keeps its own pointer and ownership, and
         // CopyEdgeModel receives rhs's pointer first and this pointer second. If rhs only
         // borrows, this takes the same pointer without owning it, and SetPtr frees this handle's
         // previous pointer if it owned one. Example: an owner of A assigned from a non-owner
         // viewing B ends up a non-owner viewing B, with A destructed and deleted. A null rhs
         // throws NullReferenceException.
         if (rhs.IsDataOwner)
         {
            selriren.EdgeModel* rhsRef = rhs.GetNativeRef();
            selriren.EdgeModel* thisRef = GetNativeRef();
            Module1.CopyEdgeModel(rhsRef, thisRef);
         }
         else
         {
            SetPtr(rhs.GetNativePtr(), owner: false);
         }

         GC.KeepAlive(this);
      }
   }
}
