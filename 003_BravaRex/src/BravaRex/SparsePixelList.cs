/*
 * Mutable IList view over a native pixel record whose first 8 bytes hold the address of a packed
 * array of 4-byte SparsePixel values. CopyTo reads elements straight from that array. Contains and
 * Remove are built on IndexOf and RemoveAt. Enumeration passes the same native pointer to a
 * SparsePixelEnumerator that does not own it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    internal unsafe partial class SparsePixelList : System.Collections.Generic.IList<BravaRex.SparsePixel>
    {
        private NativeInterop.NativeRecord16F* nativeArray;

        public SparsePixelList(NativeInterop.NativeRecord16F* nativeArray)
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

        public virtual bool Contains(BravaRex.SparsePixel value)
        {
            // Linear membership test: IndexOf returns -1 for a missing value.
            return IndexOf(value) != -1;
        }

        public virtual void CopyTo(BravaRex.SparsePixel[] a, int index)
        {
            if (null == a)
            {
                throw new ArgumentNullException("a");
            }
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("Index cannot be less than 0.");
            }
            // Rejects a destination that is too small. For example, Count 5 with an array of
            // length 8 and index 4 leaves only 4 slots, so it throws.
            if (a.Length - index < Count)
            {
                throw new ArgumentException("The number of elements in the current IList<T> object is greater than the available space from arrayIndex to the end of the destination array a.");
            }
            var i = 0;
            // The guard skips the do-while entirely when Count is 0, leaving the destination array
            // untouched.
            if (i < Count)
            {
                do
                {
                    // Element i is at the stored base address plus i*4. For example, i=3 reads 12
                    // bytes past the address held in the record's first 8 bytes.
                    BravaRex.SparsePixel pixel = *(BravaRex.SparsePixel*)(i * 4L + *(long*)nativeArray);

                    a[i + index] = pixel;
                    i = i + 1;
                } while (i < Count);
            }
            // Keeps the list reachable until every native read has finished.
            GC.KeepAlive(this);
        }

        public virtual IEnumerator<BravaRex.SparsePixel> GetEnumerator()
        {
            // The enumerator shares this list's native pointer and never frees it.
            return new SparsePixelEnumerator(nativeArray);
        }

        public virtual bool Remove(BravaRex.SparsePixel value)
        {
            var index = IndexOf(value);
            // Only an index returned inside 0..Count-1 leads to removal. Anything else returns
            // false.
            if ((index >= 0) && (index < Count))
            {
                RemoveAt(index);
                return true;
            }
            return false;
        }

        public virtual System.Collections.IEnumerator GetNonGenericEnumerator()
        {
            return new SparsePixelEnumerator(nativeArray);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetNonGenericEnumerator();
        }

        /// <summary>
        /// Exposes the raw record pointer without handing over ownership.
        /// </summary>
        public NativeInterop.NativeRecord16F* NativeArray
        {
            get
            {
                return nativeArray;
            }
        }
    }
}
