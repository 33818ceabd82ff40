/*
 * Holds a pointer to a native selriren.EdgeModel2 and controls whether this wrapper or some other
 * holder frees it. NativeEdgeModel2Handle stores the pointer with disposed and ownership flags. It
 * frees an owned pointer through Module1.DestructEdgeModel2 and then Module1.delete, either at
 * release or when SetPtr swaps in another pointer. NativeEdgeModel2Layer only forwards
 * constructors, and NativeEdgeModel2Base adds equality through Module1.TestEdgeModel2Equal plus a
 * per-type hash.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
   public abstract class NativeEdgeModel2Handle : IDisposable
   {
      private unsafe selriren.EdgeModel2* ptr;

      private bool disposed;

      /// <summary>
      /// When false, the pointer belongs to someone else, and this handle never destructs or
      /// deletes it.
      /// </summary>
      private bool isDataOwner;

      private unsafe void ReleaseNative()
      {
         selriren.EdgeModel2* ptr = this.ptr;
         // Ownership and a non-null pointer are both required before anything is freed. The
         // pointer is cleared afterwards either way, which makes release idempotent.
         if (ptr != null && isDataOwner)
         {
            selriren.EdgeModel2* toFree = ptr;
            Module1.DestructEdgeModel2(toFree);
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

      internal unsafe void SetPtr(selriren.EdgeModel2* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
      {
         AssertDisposed();
         selriren.EdgeModel2* ptr = this.ptr;
         this.ptr = new_ptr;
         // Three conditions guard the free: the old pointer was owned, it differs from the new one
         // and it is non-null. Example: an owning handle moved from P to Q frees P, while one
         // moved from P to P frees nothing.
         if (isDataOwner && (IntPtr)ptr != (IntPtr)new_ptr && ptr != null)
         {
            Module1.DestructEdgeModel2(ptr);
            Module1.delete(ptr, 8u);
         }

         isDataOwner = owner;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe NativeEdgeModel2Handle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : this((selriren.EdgeModel2*)ptr.ToPointer(), ownData)
      {
      }

      internal unsafe NativeEdgeModel2Handle(selriren.EdgeModel2* own)
         : this(own, isDataOwner: true)
      {
      }

      internal unsafe NativeEdgeModel2Handle(selriren.EdgeModel2* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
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

      internal unsafe selriren.EdgeModel2* GetNativePtr()
      {
         AssertDisposed();
         return ptr;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      internal unsafe selriren.EdgeModel2* GetNativeRef()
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
            // The raw address is returned without transferring ownership, so it is valid only
            // while this handle keeps it and has not released it.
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
         if (disposing)
         {
            // Setting disposed before releasing makes any later accessor call throw, even though
            // the pointer is already null.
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
   public abstract class NativeEdgeModel2Layer : NativeEdgeModel2Handle
   {
      [EditorBrowsable(EditorBrowsableState.Never)]
      public NativeEdgeModel2Layer(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : base(ptr, ownData)
      {
      }

      internal unsafe NativeEdgeModel2Layer(selriren.EdgeModel2* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
         : base(own, isDataOwner)
      {
      }

      internal unsafe NativeEdgeModel2Layer(selriren.EdgeModel2* own)
         : base(own)
      {
      }
   }
   public abstract class NativeEdgeModel2Base : NativeEdgeModel2Layer
   {
      internal unsafe NativeEdgeModel2Base(selriren.EdgeModel2* native)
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
            // A non-handle or null argument compares unequal. Matching null pointers compare
            // equal, mixed null and non-null compare unequal, and only two live pointers reach
            // TestEdgeModel2Equal.
            NativeEdgeModel2Handle handle = other as NativeEdgeModel2Handle;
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
               selriren.EdgeModel2* nativeRef = GetNativeRef();
               bool equal = Module1.TestEdgeModel2Equal(nativeRef, handle.GetNativeRef());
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
         // Every instance of one runtime type returns the same hash, so equal handles cannot hash
         // differently.
         int hashCode = GetType().GetHashCode();
         GC.KeepAlive(this);
         return hashCode;
      }
   }
}
