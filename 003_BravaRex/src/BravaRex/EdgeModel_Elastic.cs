/*
 * Wraps a native selriren.EdgeModel_Elastic pointer in the same layered handle pattern.
 * NativeElasticHandle records whether it owns the pointer, and it frees an owned pointer with
 * Module1.DestructEdgeModel_Elastic and then Module1.delete, both on release and when SetPtr
 * replaces it. NativeElasticModelBase and EdgeModel_Elastic compare contents through
 * Module1.TestEdgeModel_ElasticEqual. op_Assign either passes both pointers to
 * Module1.CopyEdgeModel_Elastic or shares the source's pointer as a non-owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
   public abstract class NativeElasticHandle : IDisposable
   {
      /// <summary>
      /// Null is a valid state: it holds before anything is assigned and after any release.
      /// </summary>
      private unsafe selriren.EdgeModel_Elastic* ptr;

      private bool disposed;

      private bool isDataOwner;

      private unsafe void ReleaseNative()
      {
         selriren.EdgeModel_Elastic* ptr = this.ptr;
         // A borrowed pointer is never destructed here; ownership alone decides whether memory is
         // freed.
         if (ptr != null && isDataOwner)
         {
            selriren.EdgeModel_Elastic* toFree = ptr;
            Module1.DestructEdgeModel_Elastic(toFree);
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

      internal unsafe void SetPtr(selriren.EdgeModel_Elastic* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
      {
         AssertDisposed();
         selriren.EdgeModel_Elastic* ptr = this.ptr;
         this.ptr = new_ptr;
         // The old pointer is freed before isDataOwner is updated, so the old ownership decides.
         // Example: a non-owner switching from C to D frees nothing, then takes whatever owner
         // says for D.
         if (isDataOwner && (IntPtr)ptr != (IntPtr)new_ptr && ptr != null)
         {
            Module1.DestructEdgeModel_Elastic(ptr);
            Module1.delete(ptr, 8u);
         }

         isDataOwner = owner;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe NativeElasticHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : this((selriren.EdgeModel_Elastic*)ptr.ToPointer(), ownData)
      {
      }

      /// <summary>
      /// The single-pointer constructor defaults to ownership.
      /// </summary>
      internal unsafe NativeElasticHandle(selriren.EdgeModel_Elastic* own)
         : this(own, isDataOwner: true)
      {
      }

      internal unsafe NativeElasticHandle(selriren.EdgeModel_Elastic* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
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

      internal unsafe selriren.EdgeModel_Elastic* GetNativePtr()
      {
         AssertDisposed();
         return ptr;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      internal unsafe selriren.EdgeModel_Elastic* GetNativeRef()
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
         // Both branches release the native pointer; only the disposing branch also blocks later
         // use through AssertDisposed.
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
         // SuppressFinalize runs after release, so an explicit Dispose is not followed by a
         // finalizer call on this object.
         GC.SuppressFinalize(this);
         GC.KeepAlive(this);
      }
   }
   public abstract class NativeElasticLayer : NativeElasticHandle
   {
      [EditorBrowsable(EditorBrowsableState.Never)]
      public NativeElasticLayer(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : base(ptr, ownData)
      {
      }

      internal unsafe NativeElasticLayer(selriren.EdgeModel_Elastic* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
         : base(own, isDataOwner)
      {
      }

      internal unsafe NativeElasticLayer(selriren.EdgeModel_Elastic* own)
         : base(own)
      {
      }
   }
   public abstract class NativeElasticModelBase : NativeElasticLayer
   {
      internal unsafe NativeElasticModelBase(selriren.EdgeModel_Elastic* native)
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
            // Accepting any NativeElasticHandle lets two different subclasses compare equal when
            // their native contents match. Two null pointers are equal, one null is unequal, and
            // the other handle's accessors throw if it is disposed.
            NativeElasticHandle handle = other as NativeElasticHandle;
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
               selriren.EdgeModel_Elastic* nativeRef = GetNativeRef();
               bool equal = Module1.TestEdgeModel_ElasticEqual(nativeRef, handle.GetNativeRef());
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
         // Using the type's hash alone keeps the hash consistent with equality, however the native
         // comparison decides.
         int hashCode = GetType().GetHashCode();
         GC.KeepAlive(this);
         return hashCode;
      }
   }
   public partial class EdgeModel_Elastic : NativeElasticModelBase
   {
      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(EdgeModel_Elastic lhs, EdgeModel_Elastic rhs)
      {
         // This static form tolerates a null lhs, unlike calling the instance Equals on it.
         bool result = lhs == null ? rhs == null : (byte)(lhs.Equals(rhs) ? 1u : 0u) != 0;
         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool Equals(EdgeModel_Elastic other)
      {
         AssertDisposed();
         bool result;
         if (other == null)
         {
            result = false;
         }
         else
         {
            selriren.EdgeModel_Elastic* nativeRef = GetNativeRef();
            // The typed overload skips the null-pointer cases of the base override; both pointers
            // reach the native comparison as they are.
            bool equal = Module1.TestEdgeModel_ElasticEqual(nativeRef, other.GetNativeRef());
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
            // Only an exact EdgeModel_Elastic runtime type reaches the typed comparison.
            if (GetType() != type)
            {
               GC.KeepAlive(this);
               result = false;
            }
            else
            {
               result = Equals((EdgeModel_Elastic)obj);
            }
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      [SpecialName]
      public unsafe void op_Assign(EdgeModel_Elastic rhs)
      {
         AssertDisposed();
         // If rhs owns its object, the contents go through CopyEdgeModel_Elastic, source first and
         // target second, while this keeps its own pointer and ownership flag. Otherwise this
         // takes rhs's borrowed pointer as a non-owner, freeing its previous pointer first if it
         // owned one. Both this and rhs must be undisposed, or an accessor throws.
         if (rhs.IsDataOwner)
         {
            selriren.EdgeModel_Elastic* rhsRef = rhs.GetNativeRef();
            selriren.EdgeModel_Elastic* thisRef = GetNativeRef();
            Module1.CopyEdgeModel_Elastic(rhsRef, thisRef);
         }
         else
         {
            SetPtr(rhs.GetNativePtr(), owner: false);
         }

         GC.KeepAlive(this);
      }
   }
}
