/*
 * Wraps a pointer to a native SVM model in a managed object that tracks whether it owns the native
 * memory and whether it has been disposed. NativeModelHandle2 holds the pointer and both flags.
 * Every accessor calls AssertDisposed first, and the native model is destroyed and freed only when
 * the wrapper owns it, either in Release or when SetPtr replaces it. NativeModelHolder only
 * forwards constructors, SvmModelBase adds equality through a native comparison, and SvmModel adds
 * a same-type Equals and op_Assign.
 */
namespace BravaRex

{

    using System;

    using System.ComponentModel;

    using System.Runtime.CompilerServices;

    using System.Runtime.ExceptionServices;

    using System.Runtime.InteropServices;



public abstract class NativeModelHandle2 : IDisposable

{

	private unsafe selriren.SvmModel* ptr;

	private bool disposed;

	private bool isDataOwner;

	

	/// <summary>
	/// Destroys and then frees the native model only if this wrapper owns it. It clears the pointer
	/// in every case, so a second call finds null and frees nothing.
	/// </summary>
	private unsafe void Release()  

	{  

		selriren.SvmModel* p = ptr;  

		

		if ( p != null && isDataOwner )  

		{  

			NativeMethods.DestructSvmModel(p);  

			NativeMethods.delete(p, 8);

		}  

		

		ptr = null;  

	}  

	/// <summary>
	/// Throws ObjectDisposedException once Dispose() has run; every pointer accessor calls this
	/// first.
	/// </summary>
	protected void AssertDisposed()

	{

		if (disposed)

		    throw new ObjectDisposedException(GetType().Name);

		GC.KeepAlive(this);

	}
	/// <summary>
	/// Stores the new pointer first, then frees the previous one only when it was owned, non-null
	/// and different from new_ptr. Passing the same pointer again therefore never frees memory
	/// still in use. The owner flag is set last, so it describes new_ptr rather than the old
	/// pointer.
	/// </summary>
	internal unsafe void SetPtr(selriren.SvmModel* new_ptr, [MarshalAs(UnmanagedType.U1)] bool owner)

	{

		AssertDisposed();
		selriren.SvmModel* old_ptr = ptr;

		ptr = new_ptr;

		if (isDataOwner && new_ptr != old_ptr && old_ptr != null)

		{

			NativeMethods.DestructSvmModel(old_ptr);

			NativeMethods.delete(old_ptr, 8);

		}

		isDataOwner = owner;

	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	public unsafe NativeModelHandle2(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
	{
		// Converts the IntPtr to a typed pointer as given. The ownData flag decides whether
		// Release and SetPtr will later free it.
		this.ptr = (selriren.SvmModel*)ptr.ToPointer();
		disposed = false;
		isDataOwner = ownData;
	}

	/// <summary>
	/// The pointer-only constructor takes ownership, so Release will destroy and free this model.
	/// </summary>
	internal unsafe NativeModelHandle2(selriren.SvmModel* own)
	{
		ptr = own;
		disposed = false;
		isDataOwner = true;
	}
	internal unsafe NativeModelHandle2(selriren.SvmModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
	{
		ptr = own;
		disposed = false;
		this.isDataOwner = isDataOwner;
	}
	internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get => isDataOwner; }

	internal unsafe selriren.SvmModel* GetNativePtr()

	{

		AssertDisposed();

		return ptr;

	}
	[EditorBrowsable(EditorBrowsableState.Never)]

	internal unsafe selriren.SvmModel* GetNativeRef()

	{

	    AssertDisposed();

		return ptr;

	}



	[EditorBrowsable(EditorBrowsableState.Never)]
	public unsafe IntPtr Handle
	{
		get
		{
			AssertDisposed();
			// Returns the raw pointer as an IntPtr. When this wrapper owns the model, the value
			// stops pointing at live memory once Release has run.
			IntPtr intptr = new IntPtr(ptr);
			IntPtr result = intptr;
			GC.KeepAlive(this);
			return result;
		}
	}

	public bool IsDisposed { [return: MarshalAs(UnmanagedType.U1)] get => disposed; }
	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Only the disposing path sets disposed; both paths release the native model.
		if (disposing)
		{
			disposed = true;
			Release();
		}
		else
		{
			Release();
		}
	}

	public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}



public abstract class NativeModelHolder : NativeModelHandle2

{

	[EditorBrowsable(EditorBrowsableState.Never)]
	public NativeModelHolder(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		: base(ptr, ownData)
	{
	}

	internal unsafe NativeModelHolder(selriren.SvmModel* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		: base(own, isDataOwner)
	{
	}

	internal unsafe NativeModelHolder(selriren.SvmModel* own)
		: base(own)
	{
	}
}



public abstract class SvmModelBase : NativeModelHolder

{

	internal unsafe SvmModelBase(selriren.SvmModel* native)
		: base(native)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]

	public override unsafe bool Equals(object other)  

	{  

		AssertDisposed();

		

		if ( other == null )

		    return false;

		NativeModelHandle2 disposable = other as NativeModelHandle2;

		if ( disposable == null ) 

		    return false;

		// Two wrappers holding null pointers count as equal, a null pointer against a non-null one
		// is unequal, and otherwise the native comparison decides. The other wrapper's accessors
		// throw if that wrapper is already disposed.
		if ( GetNativePtr() == null && disposable.GetNativePtr() == null )

		{

			GC.KeepAlive(this);

		    return true;

		}

		if ( GetNativePtr() != null && disposable.GetNativePtr() != null ) 

		{

			selriren.SvmModel* lhs = GetNativeRef();

			selriren.SvmModel* rhs = disposable.GetNativeRef();

			bool res = NativeMethods.TestSvmModelEqual(lhs, rhs);

			GC.KeepAlive(this);

			return res;

		}

		GC.KeepAlive(this);

		return false;

	}

	public override int GetHashCode()

	{

        AssertDisposed();

	    // The hash depends only on the runtime type, so all instances of one type share it. This
	    // keeps it consistent with an Equals that compares native content the managed side cannot
	    // hash.
	    int code = GetType().GetHashCode();

		GC.KeepAlive(this);

		return code;

	}
}



public partial class SvmModel : SvmModelBase

{

	[return: MarshalAs(UnmanagedType.U1)]

	public static bool Equals(SvmModel lhs, SvmModel rhs)
	{
		bool res = (lhs == null) ? rhs == null : lhs.Equals(rhs);

		return res;
	}

	[return: MarshalAs(UnmanagedType.U1)]

	public unsafe bool Equals(SvmModel other)
	{
		AssertDisposed();
		if (other == null)
		{
			return false;
		}
		selriren.SvmModel* lhs = GetNativeRef();
		selriren.SvmModel* rhs = other.GetNativeRef();
		bool res = NativeMethods.TestSvmModelEqual(lhs, rhs);
		// Keeps both wrappers reachable until the native comparison returns, so neither is
		// collected while its pointer is in use.
		GC.KeepAlive(this);
		GC.KeepAlive(other);
		GC.KeepAlive(this);
		return res;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(Object obj)
	{
		AssertDisposed();
		if (obj == null)
		{
			return false;
		}
		Type t = obj.GetType();
		// Requires the same runtime type, so an SvmModel never equals a wrapper of another handle
		// type here, unlike SvmModelBase.Equals.
		if (GetType() != t)
		{
			GC.KeepAlive(this);
			return false;
		}
		return this.Equals((SvmModel)obj);
	}

	[SpecialName]
	public unsafe void op_Assign(SvmModel rhs)
	{
		AssertDisposed();

		// If rhs owns its model, both pointers go to CopySvmModel, and this wrapper keeps its own
		// pointer and ownership flag. Otherwise this wrapper starts sharing rhs's pointer without
		// owning it, and SetPtr frees the model this wrapper previously owned.
		if ( rhs.IsDataOwner )
		{
			selriren.SvmModel* rhs_ptr = rhs.GetNativeRef();

			selriren.SvmModel* lhs_ptr = GetNativeRef();

			NativeMethods.CopySvmModel(rhs_ptr, lhs_ptr);
		}
		else
		{
			SetPtr(rhs.GetNativePtr(), false);
		}

		GC.KeepAlive(this);
	}
}
}
