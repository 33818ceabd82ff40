using System;
using System.Collections;
using System.Collections.Generic;
namespace BravaRex
{
    internal partial class NativeArrayList : IList<Point2D>
    {
        /// <summary>
        /// Borrowed; this list never frees the array.
        /// </summary>
        private unsafe NativeInterop.NativeRecord16D * nativeArray;

        public unsafe NativeArrayList(NativeInterop.NativeRecord16D * nativeArray)
        {
            this.nativeArray = nativeArray;
        }
        public virtual bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true when IndexOf finds the value.
        /// </summary>
        public virtual bool Contains(Point2D value)
        {
            return IndexOf(value) != -1;
        }
        /// <summary>
        /// Throws for a null array, a negative index, or too little room after index; an empty list
        /// copies nothing.
        /// </summary>
        public virtual unsafe void CopyTo(Point2D[] a, int index)
        {
            if (a == null)
            {
                throw new ArgumentNullException("a");
            }
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("Index cannot be less than 0.");
            }
            if (a.Length - index < Count)
            {
                throw new ArgumentException("The number of elements in the current IList<T> object is greater than the available space from arrayIndex to the end of the destination array a.");
            }
            for (int i = 0; i < Count; i++)
            {
                // The record's first field is read as the address of the element buffer, and each
                // point occupies 8 bytes, so element 3 sits 24 bytes past that address.
                Point2D tmp = *(Point2D *) (*(long *) (nativeArray) + i * 8L);
                a[i + index] = tmp;
            }
            GC.KeepAlive(this);
        }
        public virtual unsafe IEnumerator<Point2D> GetEnumerator()
        {
            return new NativeArrayEnumerator(nativeArray);
        }
        /// <summary>
        /// Returns false when the value is absent instead of throwing.
        /// </summary>
        public virtual bool Remove(Point2D value)
        {
            int index = IndexOf(value);
            if (index < 0 || index >= Count)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }
        public virtual unsafe IEnumerator GetNonGenericEnumerator()
        {
            return new NativeArrayEnumerator(nativeArray);
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetNonGenericEnumerator();
        }
        public unsafe NativeInterop.NativeRecord16D * NativeArray
        {
            get
            {
                return nativeArray;
            }
        }
    }
}
