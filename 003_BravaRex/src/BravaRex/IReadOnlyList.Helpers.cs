using System;
using System.Collections;
using System.Collections.Generic;
namespace BravaRex
{
    internal partial class NativeArrayEnumerator : IEnumerator<Point2D>, System.Collections.IEnumerator
    {
        /// <summary>
        /// Starts at -1, before the first element, as IEnumerator requires.
        /// </summary>
        private int index;
        private unsafe NativeInterop.NativeRecord16D * nativeArray;
        private Point2D current;
        private bool isDisposed;
        /// <summary>
        /// Always false from the constructor, so this enumerator never frees the array it walks.
        /// </summary>
        private bool arrayOwner;
        private void ReleaseResources()
        {
            DisposeUnmanagedOnly();
        }
        /// <summary>
        /// Throws once disposed; otherwise rewinds to before the first element.
        /// </summary>
        public virtual void Reset()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException("Enumerator");
            }
            index = -1;
        }
        /// <summary>
        /// Throws once disposed; otherwise returns the last value stored, not a fresh native read.
        /// </summary>
        public virtual Point2D Current
        {
            get
            {
                if (isDisposed)
                {
                    throw new ObjectDisposedException("Enumerator");
                }
                return current;
            }
        }
        object System.Collections.IEnumerator.Current
        {
            get
            {
                if (isDisposed)
                {
                    throw new ObjectDisposedException("Enumerator");
                }
                return Current;
            }
        }
        public unsafe NativeArrayEnumerator(NativeInterop.NativeRecord16D * nativeArray)
        {
            this.index = -1;
            this.nativeArray = nativeArray;
            this.isDisposed = false;
            this.arrayOwner = false;
        }
        /// <summary>
        /// Marks the enumerator disposed and drops the pointer; the array is destroyed and freed
        /// only when owned.
        /// </summary>
        private unsafe void DisposeUnmanagedOnly()
        {
            isDisposed = true;
            if (arrayOwner)
            {
                NativeInterop.NativeRecord16D * ptr = nativeArray;
                if (ptr != null)
                {
                    PathApi.DestroyPointArray(ptr);
                    NativeAllocator.Delete(ptr, 16UL);
                }
            }
            nativeArray = null;
        }
        private void AssertDisposed()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException("Enumerator");
            }
        }
    }
}
