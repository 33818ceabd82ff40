/*
 * Read-only view over the same native pixel record as SparsePixelList. The indexer getter reads
 * through the base class. Every mutating member and the indexer setter fail with
 * InvalidOperationException through GetModifyException.
 */
using System;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    internal unsafe class ReadOnlySparsePixelList : SparsePixelList, System.Collections.Generic.IReadOnlyList<BravaRex.SparsePixel>
    {
        public ReadOnlySparsePixelList(NativeInterop.NativeRecord16F* nativeArray)
            : base(nativeArray)
        {
        }

        private System.Exception GetModifyException()
        {
            // This helper throws the exception itself instead of returning it, so the throw at
            // each call site is never reached. Callers still get InvalidOperationException either
            // way.
            throw new InvalidOperationException("Read-only list modifications are forbidden.");
        }

        public override bool IsReadOnly
        {
            get
            {
                // Reporting true lets IList callers see the restriction before they try to change
                // the list.
                return true;
            }
        }

        public override void Add(BravaRex.SparsePixel item)
        {
            throw GetModifyException();
        }

        public override void AddRange(System.Collections.Generic.IEnumerable<BravaRex.SparsePixel> items)
        {
            throw GetModifyException();
        }

        public override void Clear()
        {
            throw GetModifyException();
        }

        public override void Insert(int index, BravaRex.SparsePixel item)
        {
            throw GetModifyException();
        }

        public override bool Remove(BravaRex.SparsePixel item)
        {
            throw GetModifyException();
        }

        public override void RemoveAt(int index)
        {
            throw GetModifyException();
        }

        public override BravaRex.SparsePixel this[int index]
        {
            get
            {
                // Reads pass straight through to SparsePixelList, which reads the native array.
                return base[index];
            }
            set
            {
                throw GetModifyException();
            }
        }
    }
}
