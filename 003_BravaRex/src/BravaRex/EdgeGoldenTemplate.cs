/*
 * Wraps a pointer to a native selriren.EdgeGoldenTemplate in three abstract layers and a concrete
 * EdgeGoldenTemplate class. NativeHandleBase holds the pointer, a disposed flag and an ownership
 * flag, and passes the pointer to Module1.ags only when it owns it. Its accessors call
 * AssertDisposed first, so use after Dispose throws ObjectDisposedException. The equality
 * overrides hand both native pointers to Module1.agu. EdgeGoldenTemplate's dispose releases the
 * pointer through the base, then disposes its two Region fields.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
   public abstract class NativeHandleBase : IDisposable
   {
      private unsafe selriren.EdgeGoldenTemplate* ptr;

      private bool disposed;

      /// <summary>
      /// When true, this handle releases ptr itself; when false, it only borrows ptr and never
      /// passes it to Module1.ags.
      /// </summary>
      private bool isDataOwner;

      /// <summary>
      /// An owned, non-null pointer is released; a borrowed one is just dropped. ptr is cleared in
      /// every case, so a second call finds null and does nothing.
      /// </summary>
      private unsafe void ReleaseNative()
      {
         selriren.EdgeGoldenTemplate* ptr = this.ptr;
         if (ptr != null && isDataOwner)
         {
            Module1.ags(ptr, 1u);
         }

         this.ptr = null;
      }

      protected void AssertDisposed()
      {
         if (disposed)
         {
            throw new ObjectDisposedException(GetType().Name);
         }

         // The KeepAlive keeps the collector from treating this object as unreachable before the
         // check has finished.
         GC.KeepAlive(this);
      }

      internal unsafe void SetPtr(selriren.EdgeGoldenTemplate* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
      {
         AssertDisposed();
         selriren.EdgeGoldenTemplate* ptr = this.ptr;
         this.ptr = new_ptr;
         // The old pointer is released only if this handle owned it, it is non-null and it differs
         // from the new one. The test reads isDataOwner before the line below overwrites it.
         // Example: an owning handle given its own pointer again with owner false keeps that
         // pointer and only stops owning it.
         if (isDataOwner && (IntPtr)ptr != (IntPtr)new_ptr && ptr != null)
         {
            Module1.ags(ptr, 1u);
         }

         isDataOwner = owner;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      public unsafe NativeHandleBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : this((selriren.EdgeGoldenTemplate*)ptr.ToPointer(), ownData)
      {
      }

      /// <summary>
      /// A handle built from a bare pointer owns that pointer by default.
      /// </summary>
      internal unsafe NativeHandleBase(selriren.EdgeGoldenTemplate* own)
         : this(own, isDataOwner: true)
      {
      }

      internal unsafe NativeHandleBase(selriren.EdgeGoldenTemplate* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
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

      internal unsafe selriren.EdgeGoldenTemplate* GetNativePtr()
      {
         AssertDisposed();
         return ptr;
      }

      [EditorBrowsable(EditorBrowsableState.Never)]
      internal unsafe selriren.EdgeGoldenTemplate* GetNativeRef()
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
         // Only the disposing path sets disposed. The other path releases the pointer but leaves
         // IsDisposed false.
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
         // Dispose may run more than once. A repeat call sets the flag again, and ReleaseNative
         // then finds ptr already null.
         GC.SuppressFinalize(this);
         GC.KeepAlive(this);
      }
   }
   public abstract class NativeHandleLayer : NativeHandleBase
   {
      [EditorBrowsable(EditorBrowsableState.Never)]
      public NativeHandleLayer(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
         : base(ptr, ownData)
      {
      }

      internal unsafe NativeHandleLayer(selriren.EdgeGoldenTemplate* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
         : base(own, isDataOwner)
      {
      }

      internal unsafe NativeHandleLayer(selriren.EdgeGoldenTemplate* own)
         : base(own)
      {
      }
   }
   public abstract class NativeGoldenTemplateBase : NativeHandleLayer
   {
      internal unsafe NativeGoldenTemplateBase(selriren.EdgeGoldenTemplate* native)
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
            // Any NativeHandleBase is accepted here, not only this type. Two null pointers count
            // as equal, two non-null pointers go to Module1.agu, and one of each is unequal.
            // GetNativePtr on the other handle throws ObjectDisposedException if that handle is
            // disposed.
            NativeHandleBase handle = other as NativeHandleBase;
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
               selriren.EdgeGoldenTemplate* nativeRef = GetNativeRef();
               bool equal = Module1.agu(nativeRef, handle.GetNativeRef());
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
         // All instances of one runtime type share this hash, so it never conflicts with whatever
         // the native comparison decides.
         int hashCode = GetType().GetHashCode();
         GC.KeepAlive(this);
         return hashCode;
      }
   }
   public partial class EdgeGoldenTemplate : NativeGoldenTemplateBase
   {
      private readonly Region m_goldenImageMask;

      private readonly Region m_goldenEdges;

      [return: MarshalAs(UnmanagedType.U1)]
      public static bool Equals(EdgeGoldenTemplate lhs, EdgeGoldenTemplate rhs)
      {
         // A null lhs equals only a null rhs. Otherwise the typed instance Equals decides, and
         // that returns false for a null rhs.
         bool result = lhs == null ? rhs == null : (byte)(lhs.Equals(rhs) ? 1u : 0u) != 0;
         return (byte)(result ? 1u : 0u) != 0;
      }

      [return: MarshalAs(UnmanagedType.U1)]
      public unsafe bool Equals(EdgeGoldenTemplate other)
      {
         AssertDisposed();
         bool result;
         if (other == null)
         {
            result = false;
         }
         else
         {
            selriren.EdgeGoldenTemplate* nativeRef = GetNativeRef();
            selriren.EdgeGoldenTemplate* otherNativeRef = other.GetNativeRef();
            // Both pointers go straight to Module1.agu, without the separate null-pointer cases
            // that the base override checks.
            bool equal = Module1.agu(nativeRef, otherNativeRef);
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
            // This override demands the exact same runtime type, which is stricter than the base
            // override's acceptance of any NativeHandleBase.
            if (GetType() != type)
            {
               GC.KeepAlive(this);
               result = false;
            }
            else
            {
               result = Equals((EdgeGoldenTemplate)obj);
            }
         }

         return (byte)(result ? 1u : 0u) != 0;
      }

      public void Refresh()
      {
      }

      [HandleProcessCorruptedStateExceptions]
      protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         if (disposing)
         {
            try
            {
               // The nested finally blocks dispose both Region fields even if releasing the
               // pointer, or disposing the first Region, throws. The null-conditional calls skip a
               // Region that is null.
               base.Dispose(true);
            }
            finally
            {
               try
               {
                  ((IDisposable)m_goldenEdges)?.Dispose();
               }
               finally
               {
                  ((IDisposable)m_goldenImageMask)?.Dispose();
               }
            }
         }
         else
         {
            // The non-disposing path leaves both Region fields alone and only releases the native
            // pointer.
            base.Dispose(false);
         }
      }
   }
}
