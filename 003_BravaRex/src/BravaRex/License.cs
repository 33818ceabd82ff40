/*
 * Wraps a native license object in a disposable handle that carries an ownership flag. An owning
 * wrapper destructs and frees its object on cleanup or when SetPtr replaces it, while a non-owning
 * wrapper only drops the pointer. License adds assignment that copies native content from an
 * owning source or aliases a non-owning one. NativeStringList exposes a native string vector as a
 * writable IList, and its read-only subclass turns every mutating member into an
 * InvalidOperationException.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace BravaRex;

/**
* @brief Base wrapper of a pointer to a native license object.
*/
public abstract class NativeLicenseHandle : IDisposable
{
    private unsafe selriren.License* ptr;
    private bool disposed;
    private bool isDataOwner;

    /// <summary>
    /// Frees the license only when this wrapper owns it, then nulls the pointer in every case, so a
    /// repeated call does nothing.
    /// </summary>
    private unsafe void _disp()
    {
        selriren.License* ptr_ = ptr;
        if (ptr_ != null && isDataOwner)
        {
            NativeMethods.DestructLicense(ptr_);
            NativeMethods.delete(ptr_, 224UL);
        }
        ptr = null;
    }

    /// <summary>
    /// Throws ObjectDisposedException, named after the runtime type, once Dispose(true) has run.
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
    internal unsafe void SetPtr(selriren.License* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)
    {
        // The new pointer is stored first. The previous one is destructed and freed only if it was
        // owned, non-null and different, so setting the same pointer again keeps it. The owner
        // flag then applies to the new pointer alone.
        AssertDisposed();
        selriren.License* old_ptr = ptr;
        ptr = new_ptr;
        if (isDataOwner && old_ptr != new_ptr && old_ptr != null)
        {
            NativeMethods.DestructLicense(old_ptr);
            NativeMethods.delete(old_ptr, 224UL);
        }
        isDataOwner = owner;
    }

    /**
    * @brief Construct flat wrapper.
    * @param ptr Managed handle object pointer.
    * @param ownData If true, wrapper is owner of the object data and destructs it in its destructor. If false wrapper just use data.
    */
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe NativeLicenseHandle(System.IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
    {
        // ownData decides whether this wrapper will later destruct the object at that address.
        this.ptr = (selriren.License*)ptr.ToPointer();
        disposed = false;
        isDataOwner = ownData;
    }

    /**
    * @brief Construct wrapper for the own object.
    */
    internal unsafe NativeLicenseHandle(selriren.License* own)
    {
        // This constructor always takes ownership.
        ptr = own;
        disposed = false;
        isDataOwner = true;
    }

    internal unsafe NativeLicenseHandle(selriren.License* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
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

    /**
    * @brief Return pointer to C++ object.
    */
    internal unsafe selriren.License* GetNativePtr()
    {
        // Returns the stored pointer after the disposed check; it can be null.
        AssertDisposed();
        return ptr;
    }

    /**
    * @brief Return reference to C++ object without increase reference counter.
    */
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe selriren.License* GetNativeRef()
    {
        AssertDisposed();
        return ptr;
    }

    private void _disp2()
    {
        // Sets the disposed flag before freeing, so later accessors throw.
        disposed = true;
        _disp();
    }

    /**
    * @brief Pointer to C++ object.
    */
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe System.IntPtr Handle
    {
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

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Both paths free an owned license and null the pointer, but only disposing=true sets the
        // flag that makes the accessors throw.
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
* @brief Abstract wrapper of a native license object.
*/
public abstract class NativeLicenseBase : NativeLicenseHandle
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NativeLicenseBase(System.IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData) : base(ptr, ownData)
    {
    }

    internal unsafe NativeLicenseBase(selriren.License* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner)
    {
    }

    internal unsafe NativeLicenseBase(selriren.License* own) : base(own)
    {
    }
}

/**
* @brief Contains license properties of an application or project.
*/
[DebuggerDisplay("Name={Name}, Organization={Organization}, Version={Version}, ValidUntil={ValidUntil}, ProjectID={ProjectID}")]
public partial class License : NativeLicenseBase
{
    /**
    * @brief License type list.
    */
    private IReadOnlyList<string> m_licenseTypes;


    /// <summary>
    /// An owning rhs has its license content copied into this wrapper's object by the native assign
    /// routine. A non-owning rhs is aliased without ownership, after SetPtr frees any license this
    /// wrapper owned.
    /// </summary>
    public unsafe void op_Assign(License rhs)
    {
        AssertDisposed(); 
        if (rhs.IsDataOwner) 
        { 
            var source = rhs.GetNativeRef();
            NativeMethods.AssignLicense(GetNativeRef(), source);
        } 
        else 
        { 
            SetPtr(rhs.GetNativePtr(), false);
        } 
        GC.KeepAlive(this);
    }
    
}

/**
* @brief List view over a native vector of strings.
*/
internal partial class NativeStringList : System.Collections.Generic.IList<string>
{
    /// <summary>
    /// Pointer to the native string vector, stored as given; Clear and every enumerator act on this
    /// same vector.
    /// </summary>
    private unsafe NativeInterop.NativeRecord16B* nativeArray;


    public unsafe NativeStringList(NativeInterop.NativeRecord16B* nativeArray)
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
    /// Empties the native vector itself, so any other list or enumerator over the same pointer sees
    /// the change.
    /// </summary>
    public virtual unsafe void Clear()
    {
        NativeMethods.ClearStringVector(nativeArray);
        GC.KeepAlive(this);
    }

    public virtual bool Contains(String value)
    {
        return (IndexOf(value) != -1);
    }

    /// <summary>
    /// Creates a new enumerator per call, built over the same native vector.
    /// </summary>
    public virtual unsafe System.Collections.Generic.IEnumerator<String> GetEnumerator()
    {
        return new NativeStringEnumerator(nativeArray);
    }

    /// <summary>
    /// Removes the element at the index IndexOf returns. A result of -1 fails the bounds check, so
    /// a missing string returns false.
    /// </summary>
    public virtual bool Remove(String value)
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

    public virtual unsafe System.Collections.IEnumerator GetNonGenericEnumerator()
    {
        return new NativeStringEnumerator(nativeArray);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetNonGenericEnumerator();
    }

    public unsafe NativeInterop.NativeRecord16B* NativeArray
    {
        get
        {
            return nativeArray;
        }
    }

}

/**
* @brief Read-only list view over a native vector of strings.
*/
internal class ReadOnlyNativeStringList : NativeStringList, System.Collections.Generic.IReadOnlyList<string>
{
    /// <summary>
    /// Throws InvalidOperationException directly, so every member that calls it fails with that
    /// exception.
    /// </summary>
    private Exception GetModifyException()
    {
        throw new InvalidOperationException("Read-only list modifications are forbidden.");
    }


    public unsafe ReadOnlyNativeStringList(NativeInterop.NativeRecord16B* nativeArray) : base(nativeArray)
    {
    }

    /// <summary>
    /// Reads go to the base indexer, while assignment throws.
    /// </summary>
    public override string this[int index]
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
    /// Add, AddRange, Clear, Insert, Remove and RemoveAt all throw, so none of them can change the
    /// native vector through this view.
    /// </summary>
    public override void Add(String value)
    {
        throw GetModifyException();
    }

    public override void AddRange(System.Collections.Generic.IEnumerable<string> values)
    {
        throw GetModifyException();
    }

    /// <summary>
    /// Overrides the base Clear, which passes the vector to ClearStringVector, and throws instead.
    /// </summary>
    public override void Clear()
    {
        throw GetModifyException();
    }

    public override void Insert(int index, String value)
    {
        throw GetModifyException();
    }

    public override bool Remove(String value)
    {
        throw GetModifyException();
    }

    public override void RemoveAt(int index)
    {
        throw GetModifyException();
    }
}
