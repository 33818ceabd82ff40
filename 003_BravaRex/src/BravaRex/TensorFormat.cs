/*
 * Wraps a pointer to a native tensor format with a pointer field, an ownership flag and a disposed
 * flag, and each accessor checks the disposed flag first. NativeTensorHolder only forwards
 * constructors. TensorFormatBase and TensorFormat compare wrappers by passing both native pointers
 * to a native equality test, treating two null pointers as equal and a single null as unequal.
 * TensorFormat.op_Assign either assigns native content into its own object or switches to the
 * other wrapper's pointer without ownership.
 */
namespace BravaRex

{

    using System;

    using System.Collections.Generic;

    using System.ComponentModel;

    using System.Diagnostics;

    using System.Runtime.CompilerServices;

    using System.Runtime.ExceptionServices;

    using System.Runtime.InteropServices;

    

	public abstract partial class NativeTensorHandle : IDisposable
	{
		private unsafe selriren.TensorFormat* ptr;
		private bool disposed;
		private bool isDataOwner;

		/// <summary>
		/// Throws ObjectDisposedException once Dispose() has set the disposed flag; every pointer
		/// accessor calls this first.
		/// </summary>
		protected void AssertDisposed()
		{
			if (disposed)
			    throw new ObjectDisposedException(GetType().Name);
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public unsafe NativeTensorHandle(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
		{
			// Converts the IntPtr to a typed pointer as given; ownData records whether this
			// wrapper owns it.
			this.ptr = (selriren.TensorFormat*)ptr.ToPointer();
			disposed = false;
			isDataOwner = ownData;
		}

		/// <summary>
		/// The pointer-only constructor marks this wrapper as the owner of the native format.
		/// </summary>
		internal unsafe NativeTensorHandle(selriren.TensorFormat* own)
		{
			ptr = own;
			disposed = false;
			isDataOwner = true;
		}
		internal unsafe NativeTensorHandle(selriren.TensorFormat* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
		{
			ptr = own;
			disposed = false;
			this.isDataOwner = isDataOwner;
		}
		internal bool IsDataOwner { [return: MarshalAs(UnmanagedType.U1)] get => isDataOwner; }

		internal unsafe selriren.TensorFormat* GetNativePtr()
		{
			AssertDisposed();
			return ptr;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal unsafe selriren.TensorFormat* GetNativeRef()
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
				// Returns the raw pointer as an IntPtr; the pointer stays under this wrapper's
				// ownership rules.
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
			// Only the disposing path sets disposed; both paths call Release.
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

	public abstract class NativeTensorHolder : NativeTensorHandle
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public NativeTensorHolder(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
			: base(ptr, ownData)
		{
		}

		internal unsafe NativeTensorHolder(selriren.TensorFormat* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
			: base(own, isDataOwner)
		{
		}

		internal unsafe NativeTensorHolder(selriren.TensorFormat* own)
			: base(own)
		{
		}
	}

	public abstract class TensorFormatBase : NativeTensorHolder
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool Equals(object other)
		{
			AssertDisposed();

			if ( other == null )
			    return false;
			// Accepts any NativeTensorHandle, not only a TensorFormat, so a different subclass
			// wrapping an equal native format also compares equal here.
			NativeTensorHandle handle = other as NativeTensorHandle;
			if ( handle == null )
			    return false;
			if ( GetNativePtr() == null && handle.GetNativePtr() == null )
			{
				GC.KeepAlive(this);
			    return true;
			}
			if ( GetNativePtr() != null && handle.GetNativePtr() != null )
			{
				selriren.TensorFormat* lhs = GetNativeRef();
				selriren.TensorFormat* rhs = handle.GetNativeRef();
				bool res = NativeMethods.TestTensorFormatEqual(lhs, rhs);
				GC.KeepAlive(this);
				return res;
			}
			GC.KeepAlive(this);
			return false;
		}

		public override int GetHashCode()
		{
	        AssertDisposed();
		    // Shared by all instances of the same type, so equal wrappers always hash alike
		    // whatever their native content.
		    int code = GetType().GetHashCode();
			GC.KeepAlive(this);
			return code;
		}

		internal unsafe TensorFormatBase(selriren.TensorFormat* native)
			: base(native)
		{
		}
	}

    [DebuggerDisplay("Count={Count}, ByteSize={ByteSize}")]
	public partial class TensorFormat : TensorFormatBase
	{
		IReadOnlyList<int> m_dimensions;
		IReadOnlyList<int> m_padding;

		[return: MarshalAs(UnmanagedType.U1)]

		public static bool Equals(TensorFormat lhs, TensorFormat rhs)
        {
			bool res = (lhs == null) ? rhs == null : lhs.Equals(rhs);

            return res;
        }		

		[return: MarshalAs(UnmanagedType.U1)]

		public unsafe bool Equals(TensorFormat other)
        {
			AssertDisposed();
			if (other == null)
			{
				return false;
			}
			selriren.TensorFormat* lhs = GetNativeRef();
			selriren.TensorFormat* rhs = other.GetNativeRef();
			// Both pointers null gives true through lhs == rhs, and exactly one null gives false.
			// Only when both are set does the native test run.
			bool res = (lhs == null || rhs == null) ? lhs == rhs : NativeMethods.TestTensorFormatEqual(lhs, rhs);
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
			// Requires the same runtime type, unlike TensorFormatBase.Equals, which accepts any
			// tensor handle.
			if (GetType() != t)
			{
				GC.KeepAlive(this);
				return false;
			}
			return this.Equals((TensorFormat)obj);
		}

		[SpecialName]
		public unsafe void op_Assign(TensorFormat rhs)

		{

			AssertDisposed();

			// If rhs owns its data, rhs's native content is assigned into this wrapper's existing
			// native object, so this wrapper keeps its pointer and ownership flag. Otherwise rhs's
			// pointer is handed to SetPtr with owner set to false.
			if ( rhs.IsDataOwner ) 

			{

				selriren.TensorFormat* lhs_ptr = rhs.GetNativeRef();

				NativeMethods.AssignTensorFormat(GetNativeRef(), lhs_ptr);

			}

			else

			{

				SetPtr(rhs.GetNativePtr(), false);

			}

			GC.KeepAlive(this);

		}
	}
}
