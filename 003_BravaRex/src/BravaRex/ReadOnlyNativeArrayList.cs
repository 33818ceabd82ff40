using System;
using System.Collections;
using System.Collections.Generic;
namespace BravaRex
{
    /// <summary>
    /// Shares the borrowed native array; reads pass through, and every change throws
    /// InvalidOperationException.
    /// </summary>
    internal class ReadOnlyNativeArrayList : NativeArrayList, IReadOnlyList<Point2D>
    {
        private Exception GetModifyException()
        {
            return new InvalidOperationException("Read-only list modifications are forbidden.");
        }
        public unsafe ReadOnlyNativeArrayList(NativeInterop.NativeRecord16D * nativeArray) : base(nativeArray)
        {
        }
        /// <summary>
        /// Reading delegates to the base indexer; assignment always throws.
        /// </summary>
        public override Point2D this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                throw this.GetModifyException();
            }
        }
        public override bool IsReadOnly
        {
            get
            {
                return true;
            }
        }
        public override void Add(Point2D item)
        {
            throw this.GetModifyException();
        }
        public override void AddRange(IEnumerable<Point2D> items)
        {
            throw this.GetModifyException();
        }
        public override void Clear()
        {
            throw this.GetModifyException();
        }
        public override void Insert(int index, Point2D item)
        {
            throw this.GetModifyException();
        }
        /// <summary>
        /// Throws even when the item is absent, unlike the base class, which returns false.
        /// </summary>
        public override bool Remove(Point2D item)
        {
            throw this.GetModifyException();
        }
        public override void RemoveAt(int index)
        {
            throw this.GetModifyException();
        }
    }
}
