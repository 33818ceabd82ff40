/*
 * Enumerator over a native pixel record. It starts before the first element at index -1. Reset and
 * both Current getters throw once the disposed flag is set. The constructor always sets arrayOwner
 * to false, so Cleanup only clears the pointer and leaves the native record alone. The
 * destroy-and-delete branch runs only when arrayOwner is true.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    internal unsafe partial class SparsePixelEnumerator : System.Collections.Generic.IEnumerator<BravaRex.SparsePixel>, System.Collections.IEnumerator
    {
        private int index;
        private NativeInterop.NativeRecord16F* nativeArray;
        private BravaRex.SparsePixel current;
        private bool isDisposed;
        private bool arrayOwner;

        public virtual void Reset()
        {
            if (isDisposed) { throw new ObjectDisposedException("Enumerator"); }
            // An index of -1 means "before the first element", matching the constructor's starting
            // state.
            index = -1;
        }

        public virtual BravaRex.SparsePixel Current
        {
            get
            {
                if (isDisposed) { throw new ObjectDisposedException("Enumerator"); }
                // Returns the cached element, not a fresh read from the native array.
                return current;
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                if (isDisposed) { throw new ObjectDisposedException("Enumerator"); }
                // Boxes the struct for non-generic callers after the same disposed check.
                return Current;
            }
        }

        public SparsePixelEnumerator(NativeInterop.NativeRecord16F* nativeArray)
        {
            index = -1;
            this.nativeArray = nativeArray;
            isDisposed = false;
            // With ownership false, disposing this enumerator never frees memory that the list
            // still points to.
            arrayOwner = false; // Iterator does not own the array
        }

        ~SparsePixelEnumerator()
        {
            Dispose(false);
        }

        private void Cleanup()
        {
            // The flag is set first, so any later Reset or Current call throws even if the native
            // release below fails.
            isDisposed = true;
            if (arrayOwner)
            {
                var array = nativeArray;
                if (array != null)
                {
                    Module1.DestroySparsePixelRecord(array);
                    // The 16-byte record is freed only after DestroySparsePixelRecord has run on
                    // it.
                    Module1.delete(array, 16UL);
                }
            }
            // The pointer is cleared whether or not it was owned, so the enumerator keeps no
            // reference to the array.
            nativeArray = null;
        }

        private void AssertDisposed()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool disposing)
        {
            // The disposing flag is ignored: both the explicit path and the finalizer path run the
            // same Cleanup.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            // After an explicit dispose, the finalizer would repeat Cleanup with nothing left to
            // do.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
