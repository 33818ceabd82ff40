/*
 * Wraps native objects for a KNN model and for an image-value transform, and defines plain value
 * structs for thresholds, intervals and labeled points. NativeHandle holds a raw native pointer
 * plus an ownership flag, and only an owning wrapper destructs and frees its object, whether on
 * disposal or when SetPtr replaces the pointer. KNNModel and ImageValueCoordinateTransform compare
 * and assign through native routines. Their op_Assign either copies native content or turns this
 * wrapper into a non-owning alias, depending on whether the source owns its data. NativeDoubleList
 * and its read-only subclass expose a native double vector as a .NET list, with enumerators built
 * over the same vector.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BravaRex;

/**
* @brief Parametrizes linear transformation from image values into image coordinates.
*/
[DebuggerDisplay("ChannelIndex={ChannelIndex}, Scale={Scale}")]
public partial class ImageValueCoordinateTransform : TransformBase
{
    /**
    * @brief List of image values, which must be treated as invalid.
    */
    private System.Collections.Generic.IReadOnlyList<double> m_invalidValues;

    /**
    * @brief Index of the image channel that is used.
    */
    public unsafe int ChannelIndex
    {
        // Writes the value as an int at offset zero of the native object the wrapper points to,
        // with no native call in between.
        set
        {
            // Throws ObjectDisposedException if the wrapper was disposed, before the raw pointer
            // is dereferenced.
            AssertDisposed();
            *(int*)GetNativePtr() = value;
            // Keeps this wrapper reachable until the write has finished, so it can't be collected
            // while its native memory is in use.
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Assignment has two modes chosen by rhs. When rhs owns its native object, the native assign
    /// routine copies its content into this wrapper's object and ownership here is unchanged.
    /// Otherwise this wrapper becomes a non-owning alias of rhs's pointer, after SetPtr frees any
    /// object this wrapper owned. After aliasing, changes made through either wrapper are seen by
    /// both.
    /// </summary>
    public unsafe void op_Assign(ImageValueCoordinateTransform rhs)
    {
        AssertDisposed(); 
        if (rhs.IsDataOwner) 
        { 
            var source = rhs.GetNativeRef();
            // This wrapper's native reference is passed first and rhs's second.
            NativeMethods.AssignImageValueCoordinateTransform(GetNativeRef(), source);
        } 
        else 
        { 
            SetPtr(rhs.GetNativePtr(), false);
        } 
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Null-aware comparison: two nulls are equal, a null and a non-null are not, and otherwise the
    /// instance Equals on lhs decides.
    /// </summary>
    public static bool Equals(ImageValueCoordinateTransform lhs, ImageValueCoordinateTransform rhs)
    {
        return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);
    }

    /// <summary>
    /// Compares the two native objects with the native equality routine rather than comparing
    /// references. GetNativeRef throws ObjectDisposedException if either wrapper was disposed.
    /// </summary>
    public bool Equals(ImageValueCoordinateTransform other)
    {
        this.AssertDisposed();
        if (other == null)
        {
            return false;
        }

        unsafe
        {
            var ret = NativeMethods.ImageValueCoordinateTransformEquals(GetNativeRef(), other.GetNativeRef());
            // Both wrappers must stay reachable until the native comparison returns.
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return ret;
        }
    }

    /// <summary>
    /// Requires exactly the same runtime type, so an instance of a derived class never equals a
    /// base instance here; only then does it defer to the typed Equals.
    /// </summary>
    public override bool Equals(object obj)
    {
        this.AssertDisposed(); 
        if (obj == null)
        {
            return false;
        }
        var type = obj.GetType();
        if (GetType() != type)
        {
            GC.KeepAlive(this);
            return false;
        }
        return Equals((ImageValueCoordinateTransform)obj);
    }
}

/**
* @brief List view over a native vector of double values.
*/
internal partial class NativeDoubleList : System.Collections.Generic.IList<double>
{
    /// <summary>
    /// Raw pointer to the native vector, stored as given; list operations and every enumerator this
    /// list creates work on this same vector.
    /// </summary>
    private unsafe NativeInterop.NativeRecord16H* nativeArray;


    public unsafe NativeDoubleList(NativeInterop.NativeRecord16H* nativeArray)
    {
        this.nativeArray = nativeArray;
    }


    /// <summary>
    /// This is a writable view; the read-only subclass overrides this to return true.
    /// </summary>
    public virtual bool IsReadOnly
    {
        get
        {
            return false;
        }
    }
    
    /// <summary>
    /// Linear membership test built on IndexOf, which reports -1 when the value is absent.
    /// </summary>
    public virtual bool Contains(double value)
    {
        return (IndexOf(value) != -1);
    }

    /// <summary>
    /// Each call creates a new enumerator over the same native vector. Its constructor marks it as
    /// not owning the vector, so disposing the enumerator leaves the vector intact.
    /// </summary>
    public virtual unsafe System.Collections.Generic.IEnumerator<double> GetEnumerator()
    {
        return new NativeDoubleEnumerator(nativeArray);
    }

    /// <summary>
    /// Removes the element at the index IndexOf returns. The bounds check also rejects -1, so a
    /// missing value returns false and leaves the list unchanged.
    /// </summary>
    public virtual bool Remove(double value)
    {
        var ind = IndexOf(value);
        if (ind >= 0 && ind < Count)
        {
            RemoveAt(ind);
            return true;
        }
        else 
        {
            return false;
        }
    }

    /// <summary>
    /// Backs the non-generic IEnumerable.GetEnumerator below with the same kind of enumerator as
    /// the generic one.
    /// </summary>
    public virtual unsafe System.Collections.IEnumerator GetNonGenericEnumerator()
    {
        return new NativeDoubleEnumerator(nativeArray);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetNonGenericEnumerator();
    }

    public unsafe NativeInterop.NativeRecord16H* NativeArray
    {
        get
        {
            return nativeArray;
        }
    }

}

/**
* @brief Read-only list view over a native vector of double values.
*/
internal class ReadOnlyNativeDoubleList : NativeDoubleList, System.Collections.Generic.IReadOnlyList<double>
{
    /// <summary>
    /// Throws InvalidOperationException itself rather than returning it, so each mutating member
    /// fails inside this call with that exception.
    /// </summary>
    private Exception GetModifyException()
    {
        throw new InvalidOperationException("Read-only list modifications are forbidden.");
    }


    public unsafe ReadOnlyNativeDoubleList(NativeInterop.NativeRecord16H* nativeArray) : base(nativeArray)
    {
    }

    /// <summary>
    /// Reads go to the base list's indexer, while any assignment through the indexer throws.
    /// </summary>
    public override double this[int index]
    {
        get => base[index];
        set
        {
            throw GetModifyException();
        }
    }

    public override bool IsReadOnly
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Add, AddRange, Clear, Insert, Remove and RemoveAt all throw, so none of these members can
    /// change the native vector through this view.
    /// </summary>
    public override void Add(double value)
    {
        throw GetModifyException();
    }

    public override void AddRange(System.Collections.Generic.IEnumerable<double> values)
    {
        throw GetModifyException();
    }

    public override void Clear()
    {
        throw GetModifyException();
    }

    public override void Insert(int index, double value)
    {
        throw GetModifyException();
    }

    /// <summary>
    /// Overrides the base Remove, which would search with IndexOf and then call RemoveAt; here it
    /// throws before any search.
    /// </summary>
    public override bool Remove(double value)
    {
        throw GetModifyException();
    }

    public override void RemoveAt(int index)
    {
        throw GetModifyException();
    }
}

/**
* @brief Enumerator over a native vector of double values.
*/
internal partial class NativeDoubleEnumerator :
    IEnumerator<double>, System.Collections.IEnumerator
{
    /// <summary>
    /// Position in the vector, where -1 means before the first element.
    /// </summary>
    private int index;
    private unsafe NativeInterop.NativeRecord16H* nativeArray;
    /// <summary>
    /// Value returned by Current, cached here rather than read from the vector on each access.
    /// </summary>
    private double current;
    private bool isDisposed;
    /// <summary>
    /// When true, disposal destructs and frees the native vector; the constructor shown always sets
    /// it to false.
    /// </summary>
    private bool arrayOwner;


    private void _disp2()
    {
        _disp();
    }

    /// <summary>
    /// Moves back before the first element. The cached current value is not cleared.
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
    /// Returns the cached value. A fresh enumerator reports 0.0, because the constructor never sets
    /// it.
    /// </summary>
    public virtual double Current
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

    /// <summary>
    /// Boxes the typed Current after its own disposed check.
    /// </summary>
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
    
    public unsafe NativeDoubleEnumerator(NativeInterop.NativeRecord16H* nativeArray)
    {
        index = -1;
        this.nativeArray = nativeArray;
        isDisposed = false;
        arrayOwner = false;
    }

    
    /// <summary>
    /// Marks the enumerator disposed and drops the pointer. The vector itself is destructed and
    /// freed only when this enumerator owns it.
    /// </summary>
    private unsafe void _disp()
    {
        isDisposed = true;
        if (arrayOwner)
        {
            var nativeArray_ = nativeArray;
            if (nativeArray_ != null)
            {
                NativeMethods.DestructDoubleVector(nativeArray_);
                NativeMethods.delete(nativeArray_, 16UL);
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

    /// <summary>
    /// Both branches run the same cleanup, so the disposing flag makes no difference here.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            _disp();
        }
        else
        {
            _disp();
        }
    }

    /// <summary>
    /// Releases through Dispose(true) and tells the GC that no finalization is needed.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/**
* @brief Contains intensity threshold parameters.
*/
[DebuggerDisplay("Threshold={Threshold}, Hysteresis={Hysteresis}, IsDefault={IsDefault}")]
public partial struct IntensityThresholdParams
{
    private Polarity m_polarity;
    private int m_threshold;
    private int m_hysteresis;
    
    /**
    * @brief  Construct transformation parameters.
    * @param polarity Image value polarity.
    * @param threshold Value threshold.
    * @param hysteresis Value hysteresis.
    */
    public IntensityThresholdParams(BravaRex.Polarity polarity, int threshold, int hysteresis)
    {
        this.m_polarity = polarity;
        this.m_threshold = threshold;
        this.m_hysteresis = hysteresis;
    }

    /**
    * @brief Value hysteresis.
    */
    public int Hysteresis
    {
        get => m_hysteresis;
        set => m_hysteresis = value;
    }

    /**
    * @brief Checks that the transformation parameters is default.
    */
    public bool IsDefault
    {
        // Compares all three fields with Default through the typed Equals, so changing any one of
        // polarity, threshold or hysteresis makes this false.
        get
        {
            var def = IntensityThresholdParams.Default;
            return (Equals(def));
        }
    }

    /**
    * @brief Image value polarity.
    */
    public Polarity Polarity
    {
        get => m_polarity;
        set => m_polarity = value;
    }

    /**
    * @brief Value threshold.
    */
    public int Threshold
    {
        get => m_threshold;
        set => m_threshold = value;
    }

    /// <summary>
    /// Field-wise equality that gives the same result as Equals(IntensityThresholdParams) for these
    /// field types.
    /// </summary>
    public static bool operator ==(IntensityThresholdParams lhs, IntensityThresholdParams rhs)
    {
        return (lhs.m_polarity == rhs.m_polarity) && (lhs.m_threshold == rhs.m_threshold) && (lhs.m_hysteresis == rhs.m_hysteresis);
    }

    public static bool operator !=(IntensityThresholdParams lhs, IntensityThresholdParams rhs)
    {
        return !(lhs == rhs);
    }

    public static bool Equals(IntensityThresholdParams lhs, IntensityThresholdParams rhs)
    {
        return lhs.Equals(rhs);
    }

    public bool Equals(IntensityThresholdParams other)
    {
        return m_polarity.Equals(other.m_polarity) && m_threshold.Equals(other.m_threshold) && m_hysteresis.Equals(other.m_hysteresis);
    }

    /// <summary>
    /// Boxed comparison: null and any other runtime type return false before the unboxing cast.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var type = obj.GetType();
        if (GetType() != type)
        {
            return false;
        }
        return Equals((IntensityThresholdParams)obj);
    }

    public override int GetHashCode()
    {
        // XOR of the three field hashes. Equal values always hash alike, but swapped values
        // collide: threshold 3 with hysteresis 7 and threshold 7 with hysteresis 3, under the same
        // polarity, both give 3 ^ 7.
        return m_threshold.GetHashCode() ^ (m_polarity.GetHashCode() ^ m_hysteresis.GetHashCode());
    }

    public override string ToString()
    {
        // Joins polarity, threshold and hysteresis with comma and space, so threshold 128 and
        // hysteresis 10 end the text with "128, 10".
        return String.Format("{0}, {1}, {2}", Polarity, Threshold, Hysteresis);
    }
}

/**
* @brief Contains x interval.
*/
[DebuggerDisplay("Begin={Begin}, End={End}, Center={Center}, Width={Width}")]
public partial struct Interval
{
    private float m_begin;
    private float m_end;
    
    /**
    * @brief Construct interval.
    * @param begin Coordinate start.
    * @param end Coordinate end.
    */
    public Interval(float begin, float end)
    {
        // Stores both values as given; nothing requires begin to be less than or equal to end.
        this.m_begin = begin;
        this.m_end = end;
    }

    /**
    * @brief Coordinate start.
    */
    public float Begin
    {
        get => m_begin;
        set => m_begin = value;
    }

    /**
    * @brief Coordinate end.
    */
    public float End
    {
        get => m_end;
        set => m_end = value;
    }

    /// <summary>
    /// Uses float ==, so an interval holding NaN is never == itself. Equals below uses
    /// float.Equals, which treats NaN as equal to NaN; both treat 0 and -0 as equal.
    /// </summary>
    public static bool operator ==(Interval lhs, Interval rhs)
    {
        return (lhs.m_begin == rhs.m_begin) && (lhs.m_end == rhs.m_end);
    }

    public static bool operator !=(Interval lhs, Interval rhs)
    {
        return !(lhs == rhs);
    }

    public static bool Equals(Interval lhs, Interval rhs)
    {
        return lhs.Equals(rhs);
    }

    public bool Equals(Interval other)
    {
        return m_begin.Equals(other.m_begin) && m_end.Equals(other.m_end);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var type = obj.GetType();
        if (GetType() != type)
        {
            return false;
        }
        return Equals((Interval)obj);
    }

    public override int GetHashCode()
    {
        // Any interval whose begin equals its end hashes to 0, because equal floats have equal
        // hashes and x ^ x is 0; for example, (2, 2) and (5, 5) collide.
        return m_begin.GetHashCode() ^ m_end.GetHashCode();
    }

    public override string ToString()
    {
        // Prints begin, then end, with the current culture's number format, so the decimal
        // separator can differ between cultures.
        return String.Format("{0}, {1}", Begin, End);
    }
}

/**
* @brief Base wrapper of a pointer to a native KNN model.
*/
public abstract class NativeHandle : IDisposable
{
    /// <summary>
    /// Raw pointer to the native model; it is null after cleanup.
    /// </summary>
    private unsafe selriren.KNNModel* ptr;
    private bool disposed;
    /// <summary>
    /// Decides whether this wrapper destructs and frees the native object during cleanup and in
    /// SetPtr.
    /// </summary>
    private bool isDataOwner;

    /// <summary>
    /// Destructs and frees the native model only when this wrapper owns it, then nulls the pointer
    /// in every case, so a repeated call finds null and frees nothing.
    /// </summary>
    private unsafe void _disp()
    {
        selriren.KNNModel* ptr_ = ptr;
        if (ptr_ != null && isDataOwner)
        {
            NativeMethods.DestructKNNModel(ptr_);
            NativeMethods.delete(ptr_, 8UL);
        }
        ptr = null;
    }

    /// <summary>
    /// Guards every pointer access and throws ObjectDisposedException named after the concrete
    /// runtime type.
    /// </summary>
    protected void AssertDisposed()
    {
        if (disposed)
        {
            throw new System.ObjectDisposedException(GetType().Name);
        }
        GC.KeepAlive(this);
    }

    /**
    * @brief Sets pointer to C++ structure.
    */
    internal unsafe void SetPtr(selriren.KNNModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
    {
        // The new pointer is stored before the old one is freed. The old object is destructed only
        // if this wrapper owned it, it isn't null and it differs from the new pointer, so passing
        // the current pointer again keeps it alive. The owner flag is set last and describes only
        // the new pointer.
        AssertDisposed();
        selriren.KNNModel* old_ptr = ptr;
        ptr = new_ptr;
        if (isDataOwner && old_ptr != new_ptr && old_ptr != null)
        {
            NativeMethods.DestructKNNModel(old_ptr);
            NativeMethods.delete(old_ptr, 8UL);
        }
        isDataOwner = owner;
    }
    
    /**
        * @brief Construct flat wrapper.
        * @param ptr Managed handle object pointer.
        * @param ownData If true, wrapper is owner of the object data and destructs it in its destructor. If false wrapper just use data.
        */
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe NativeHandle(System.IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
    {
        // Takes the address as is; with ownData true, this wrapper will later destruct whatever
        // object that address refers to.
        this.ptr = (selriren.KNNModel*)ptr.ToPointer();
        disposed = false;
        isDataOwner = ownData;
    }

    /**
    * @brief Construct wrapper for the own object.
    */
    internal unsafe NativeHandle(selriren.KNNModel* own)
    {
        // This pointer-only constructor always claims ownership.
        ptr = own;
        disposed = false;
        isDataOwner = true;
    }

    internal unsafe NativeHandle(selriren.KNNModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
    {
        ptr = own;
        disposed = false;
        this.isDataOwner = isDataOwner;
    }

    /// <summary>
    /// Read by op_Assign in derived classes to choose between copying native content and aliasing
    /// the pointer.
    /// </summary>
    internal bool IsDataOwner
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return isDataOwner;
        }
    }

    /**
        * @brief Return pointer to C++ object.
        */
    internal unsafe selriren.KNNModel* GetNativePtr()
    {
        // Returns the stored pointer after the disposed check; it can be null. GetNativeRef below
        // does the same.
        AssertDisposed();
        return ptr;
    }

    /**
    * @brief Return reference to C++ object without increase reference counter.
    */
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe selriren.KNNModel* GetNativeRef()
    {
        AssertDisposed();
        return ptr;
    }

    /// <summary>
    /// Sets the disposed flag before freeing, so later calls through AssertDisposed fail.
    /// </summary>
    private void _disp2()
    {
        disposed = true;
        _disp();
    }

    /**
    * @brief Pointer to C++ object.
    */
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe System.IntPtr Handle
    {
        // Converts the pointer to an IntPtr; after Dispose(true) this throws instead of returning
        // a value.
        get
        {
            AssertDisposed();
            var h = new System.IntPtr(ptr);
            GC.KeepAlive(this);
            return h;
        }
    }

    /**
    * @brief Wrapper disposed mark. Does not need to call Dispose() twice.
    */
    public bool IsDisposed
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return disposed;
        }
    }

    /// <summary>
    /// Only the disposing path sets the disposed flag, but both paths free an owned native object
    /// and null the pointer. A second Dispose finds the pointer null and frees nothing.
    /// </summary>
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            disposed = true;
            _disp();
        }
        else
        {
            _disp();
        }
    }

    /**
    * @brief Free unmanaged resources.
    */
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/**
* @brief Abstract wrapper of a native KNN model.
*/
public abstract class NativeModelBase2 : NativeHandle
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NativeModelBase2(System.IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
    {
    }

    internal unsafe NativeModelBase2(selriren.KNNModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
    {
    }

    internal unsafe NativeModelBase2(selriren.KNNModel* own) : base(own)
    {
    }
}

/**
* @brief Base for KNN model wrappers, compared by their native models.
*/
public abstract class KNNModelBase : NativeModelBase2
{
    internal unsafe KNNModelBase(selriren.KNNModel* native) : base(native)
    {
    }

    /**
    * @brief Two wrappers are equal when both are empty or their native models are equal.
    */
    public override bool Equals(object other)
    {
        this.AssertDisposed();
        if (other == null)
        {
            return false;
        }
        // Accepts any NativeHandle, not only KNN model wrappers; any other kind of object is
        // unequal.
        var other_ptr = other as NativeHandle;
        if (other_ptr == null)
        {
            return false;
        }
        unsafe
        {
            // Each GetNativePtr call checks disposal, so a disposed other wrapper makes this throw
            // ObjectDisposedException rather than return false.
            if (GetNativePtr() == null && other_ptr.GetNativePtr() == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            if (GetNativePtr() != null && other_ptr.GetNativePtr() != null)
            {
                var ret = NativeMethods.TestKNNModelEqual(GetNativeRef(), other_ptr.GetNativeRef());
                GC.KeepAlive(this);
                return ret;
            }
            // Reached only when exactly one of the two pointers is null.
            GC.KeepAlive(this);
            return false;
        }
    }

    /**
    * @brief Hash code based on the runtime type.
    */
    public override int GetHashCode()
    {
        // Every instance of one runtime type shares this hash, whatever its native content.
        // Hash-based collections of such wrappers therefore fall back to Equals on every lookup.
        this.AssertDisposed();
        var ret = GetType().GetHashCode();
        GC.KeepAlive(this);
        return ret;
    }
}

/**
* @brief KNN algorithm model.
*/
public partial class KNNModel : KNNModelBase
{
    /// <summary>
    /// Null-aware: two nulls are equal, and otherwise the instance Equals on lhs decides.
    /// </summary>
    public static bool Equals(KNNModel lhs, KNNModel rhs)
    {
        return (lhs == null) ? (rhs == null) : lhs.Equals(rhs);
    }

    /// <summary>
    /// Calls the native equality routine directly, without the empty-pointer checks of the base
    /// Equals(object).
    /// </summary>
    public bool Equals(KNNModel other)
    {
        this.AssertDisposed();
        if (other == null)
        {
            return false;
        }

        unsafe
        {
            var ret = NativeMethods.TestKNNModelEqual(GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return ret;
        }
    }

    /// <summary>
    /// Narrows the base rule: obj must have exactly this runtime type, and then the typed Equals
    /// compares the native models.
    /// </summary>
    public override bool Equals(object obj)
    {
        this.AssertDisposed(); 
        if (obj == null)
        {
            return false;
        }
        var type = obj.GetType();
        if (GetType() != type)
        {
            GC.KeepAlive(this);
            return false;
        }
        return Equals((KNNModel)obj);
    }

    /// <summary>
    /// An owning rhs has its native model copied into this wrapper's model. A non-owning rhs is
    /// aliased without ownership, after SetPtr frees any model this wrapper owned.
    /// </summary>
    public unsafe void op_Assign(KNNModel rhs)
    {
        AssertDisposed(); 
        if (rhs.IsDataOwner) 
        { 
            // rhs's native reference is passed first and this wrapper's second, the reverse of the
            // order in the transform's assignment.
            NativeMethods.CopyKNNModel(rhs.GetNativeRef(), GetNativeRef());
        } 
        else 
        { 
            SetPtr(rhs.GetNativePtr(), false);
        } 
        GC.KeepAlive(this);
    }
}

/**
* @brief Learning data point with coordinate and label.
*/
[DebuggerDisplay("Label={Label}, IsDefault={IsDefault}")]
public partial struct LabeledPoint2D
{
    private Point2D m_point;
    private int m_label;
    
    /**
    * @brief Learning data point constructor.
    * @param point Point coordinate.
    * @param label Point label.
    */
    public LabeledPoint2D(BravaRex.Point2D point, int label)
    {
        this.m_point = point;
        this.m_label = label;
    }

    /**
    * @brief Point label.
    */
    public int Label
    {
        get => m_label;
        set => m_label = value;
    }

    /**
    * @brief Checks that the point is default.
    */
    public bool IsDefault
    {
        // True only when both the point and the label match Default.
        get
        {
            var def = LabeledPoint2D.Default;
            return (Equals(def));
        }
    }

    /**
    * @brief Point coordinate.
    */
    public Point2D Point
    {
        get => m_point;
        set => m_point = value;
    }

    /// <summary>
    /// Compares points with Point2D's == operator, whereas Equals below uses Point2D.Equals.
    /// </summary>
    public static bool operator ==(LabeledPoint2D lhs, LabeledPoint2D rhs)
    {
        return (lhs.m_point == rhs.m_point) && (lhs.m_label == rhs.m_label);
    }

    public static bool operator !=(LabeledPoint2D lhs, LabeledPoint2D rhs)
    {
        return !(lhs == rhs);
    }

    public static bool Equals(LabeledPoint2D lhs, LabeledPoint2D rhs)
    {
        return lhs.Equals(rhs);
    }

    public bool Equals(LabeledPoint2D other)
    {
        return m_point.Equals(other.m_point) && m_label.Equals(other.m_label);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        var type = obj.GetType();
        if (GetType() != type)
        {
            return false;
        }
        return Equals((LabeledPoint2D)obj);
    }

    public override int GetHashCode()
    {
        // XOR of the point and label hashes: equal values hash alike, while distinct values may
        // collide.
        return m_point.GetHashCode() ^ m_label.GetHashCode();
    }

    public override string ToString()
    {
        // Prints the point's own text, then the label, separated by comma and space.
        return String.Format("{0}, {1}", Point, Label);
    }
}
