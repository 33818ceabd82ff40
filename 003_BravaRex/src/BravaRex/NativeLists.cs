using System;
using System.Collections.Generic;

namespace BravaRex
{
    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class NativeArrayList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(Point2D)); } }

        public virtual Point2D this[int index]
        {
            get { return *(Point2D*)Module1.VectorAt(nativeArray, index, sizeof(Point2D)); }
            set { *(Point2D*)Module1.VectorAt(nativeArray, index, sizeof(Point2D)) = value; }
        }

        public virtual int IndexOf(Point2D value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<Point2D>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, Point2D value)
        {
            *(Point2D*)Module1.VectorInsert(nativeArray, index, sizeof(Point2D)) = value;
        }

        public virtual void Add(Point2D value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<Point2D> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(Point2D));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }
    }

    internal unsafe partial class NativeArrayEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, sizeof(Point2D)))
                return false;
            index++;
            current = *(Point2D*)Module1.VectorAt(nativeArray, index, sizeof(Point2D));
            return true;
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class NativeByteList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(byte)); } }

        public virtual byte this[int index]
        {
            get { return *(byte*)Module1.VectorAt(nativeArray, index, sizeof(byte)); }
            set { *(byte*)Module1.VectorAt(nativeArray, index, sizeof(byte)) = value; }
        }

        public virtual int IndexOf(byte value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<byte>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, byte value)
        {
            *(byte*)Module1.VectorInsert(nativeArray, index, sizeof(byte)) = value;
        }

        public virtual void Add(byte value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<byte> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(byte));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }

        public virtual void CopyTo(byte[] array, int index)
        {
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }

    internal unsafe partial class NativeByteEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, sizeof(byte)))
                return false;
            index++;
            current = *(byte*)Module1.VectorAt(nativeArray, index, sizeof(byte));
            return true;
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class NativeDoubleList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(double)); } }

        public virtual double this[int index]
        {
            get { return *(double*)Module1.VectorAt(nativeArray, index, sizeof(double)); }
            set { *(double*)Module1.VectorAt(nativeArray, index, sizeof(double)) = value; }
        }

        public virtual int IndexOf(double value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<double>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, double value)
        {
            *(double*)Module1.VectorInsert(nativeArray, index, sizeof(double)) = value;
        }

        public virtual void Add(double value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<double> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(double));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }

        public virtual void CopyTo(double[] array, int index)
        {
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }

    internal unsafe partial class NativeDoubleEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, sizeof(double)))
                return false;
            index++;
            current = *(double*)Module1.VectorAt(nativeArray, index, sizeof(double));
            return true;
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class NativeIntList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(int)); } }

        public virtual int this[int index]
        {
            get { return *(int*)Module1.VectorAt(nativeArray, index, sizeof(int)); }
            set { *(int*)Module1.VectorAt(nativeArray, index, sizeof(int)) = value; }
        }

        public virtual int IndexOf(int value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<int>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, int value)
        {
            *(int*)Module1.VectorInsert(nativeArray, index, sizeof(int)) = value;
        }

        public virtual void Add(int value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<int> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(int));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }

        public virtual void CopyTo(int[] array, int index)
        {
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class SparsePixelList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(SparsePixel)); } }

        public virtual SparsePixel this[int index]
        {
            get { return *(SparsePixel*)Module1.VectorAt(nativeArray, index, sizeof(SparsePixel)); }
            set { *(SparsePixel*)Module1.VectorAt(nativeArray, index, sizeof(SparsePixel)) = value; }
        }

        public virtual int IndexOf(SparsePixel value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<SparsePixel>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, SparsePixel value)
        {
            *(SparsePixel*)Module1.VectorInsert(nativeArray, index, sizeof(SparsePixel)) = value;
        }

        public virtual void Add(SparsePixel value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<SparsePixel> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(SparsePixel));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }
    }

    internal unsafe partial class SparsePixelEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, sizeof(SparsePixel)))
                return false;
            index++;
            current = *(SparsePixel*)Module1.VectorAt(nativeArray, index, sizeof(SparsePixel));
            return true;
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class SparseRowList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, sizeof(SparseRow)); } }

        public virtual SparseRow this[int index]
        {
            get { return *(SparseRow*)Module1.VectorAt(nativeArray, index, sizeof(SparseRow)); }
            set { *(SparseRow*)Module1.VectorAt(nativeArray, index, sizeof(SparseRow)) = value; }
        }

        public virtual int IndexOf(SparseRow value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<SparseRow>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, SparseRow value)
        {
            *(SparseRow*)Module1.VectorInsert(nativeArray, index, sizeof(SparseRow)) = value;
        }

        public virtual void Add(SparseRow value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<SparseRow> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.VectorRemoveAt(nativeArray, index, sizeof(SparseRow));
        }

        public virtual void Clear()
        {
            Module1.VectorClear(nativeArray);
        }
    }

    internal unsafe partial class SparseRowEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, sizeof(SparseRow)))
                return false;
            index++;
            current = *(SparseRow*)Module1.VectorAt(nativeArray, index, sizeof(SparseRow));
            return true;
        }
    }

    /// <summary>
    /// Members over the native vector that the list views.
    /// </summary>
    internal unsafe partial class NativeStringList
    {
        public virtual int Count { get { return Module1.VectorCount(nativeArray, 8); } }

        public virtual string this[int index]
        {
            get { return Module1.GetObject<string>(Module1.VectorAt(nativeArray, index, 8)); }
            set { Module1.SetObject(Module1.VectorAt(nativeArray, index, 8), value); }
        }

        public virtual int IndexOf(string value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (EqualityComparer<string>.Default.Equals(this[i], value))
                    return i;
            }
            return -1;
        }

        public virtual void Insert(int index, string value)
        {
            Module1.SetObject(Module1.VectorInsert(nativeArray, index, 8), value);
        }

        public virtual void Add(string value)
        {
            Insert(Count, value);
        }

        public virtual void AddRange(IEnumerable<string> values)
        {
            foreach (var value in values)
                Add(value);
        }

        public virtual void RemoveAt(int index)
        {
            Module1.SetObject(Module1.VectorAt(nativeArray, index, 8), null);
            Module1.VectorRemoveAt(nativeArray, index, 8);
        }

        public virtual void CopyTo(string[] array, int index)
        {
            for (int i = 0; i < Count; i++)
                array[index + i] = this[i];
        }
    }

    internal unsafe partial class NativeStringEnumerator
    {
        public virtual bool MoveNext()
        {
            if (isDisposed)
                throw new ObjectDisposedException("Enumerator");
            if (index + 1 >= Module1.VectorCount(nativeArray, 8))
                return false;
            index++;
            current = Module1.GetObject<string>(Module1.VectorAt(nativeArray, index, 8));
            return true;
        }
    }

}
