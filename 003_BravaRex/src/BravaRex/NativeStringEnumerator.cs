/*
 * Walks strings backed by a native array pointer, keeping a position that starts at -1 and the
 * current string. Disposal marks the enumerator unusable and then clears the pointer. It frees the
 * array only when arrayOwner is set, which the shown constructor leaves false. After disposal,
 * Current and Reset throw ObjectDisposedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace BravaRex
{
   internal partial class NativeStringEnumerator : IEnumerator<string>
   {

#region Methods

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
         // Both branches release the native state, so the disposing flag does not change what gets
         // freed.
         if (disposing)
         {
            this.DisposeUnmanaged();
            return;
         }

         this.DisposeUnmanaged();
      }

      public void Dispose()
      {
         this.Dispose(true);

         // Suppresses finalization because the native state is already released.
         GC.SuppressFinalize(this);

         GC.KeepAlive(this);
      }

      private unsafe void DisposeUnmanaged()
      {
         this.isDisposed = true;
         // Only an owning enumerator frees the array, passing it to Module1.alt and then to
         // Module1.@delete with size 16; a non-owner just drops the pointer.
         if (this.arrayOwner)
         {
            NativeInterop.NativeRecord16B* nativeArray = this.nativeArray;
            if (nativeArray != null)
            {
               Module1.alt(nativeArray);
               Module1.@delete(nativeArray, 16ul);
            }
         }
         this.nativeArray = null;
      }

      private void AssertDisposed()
      {
         if (this.isDisposed)
         {
            throw new ObjectDisposedException("Enumerator");
         }

      }

      public virtual void Reset()
      {
         this.AssertDisposed();
         // Position -1 sits before the first element.
         this.index = -1;
      }

      object IEnumerator.Current
      {
         get { return this.Current; }
      }

#endregion

#region Constructors

      public unsafe NativeStringEnumerator(NativeInterop.NativeRecord16B* nativeArray)
      {
         this.index = -1;
         this.nativeArray = nativeArray;
         this.isDisposed = false;
         this.arrayOwner = false;
      }

      private void Destroy()
      {
         this.DisposeUnmanaged();
      }

      public virtual string Current
      {
         get
         {
            this.AssertDisposed();
            return this.current;
         }
      }

#endregion

#region Fields

      private unsafe NativeInterop.NativeRecord16B* nativeArray;

      private int index;

      private string current;

      private bool isDisposed;

      private bool arrayOwner;

#endregion
   }
}

namespace NativeInterop
{
   [NativeCppClass]
   [UnsafeValueType]
   [StructLayout(LayoutKind.Sequential, Size = 48)]
   internal struct NativeRecord
   {

      /// <summary>
      /// Hands the record, reinterpreted as a String pointer, to Module1.aad.
      /// </summary>
      [SpecialName]
      public unsafe static void ReleaseRecord(NativeRecord* record)
      {
         Module1.aad((String*)record);
      }

      private long data;

   }
}
