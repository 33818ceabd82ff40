using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Collections;
using NativeInterop;

namespace BravaRex
{
internal partial class NativeByteEnumerator : IEnumerator<byte>, IEnumerator
{

	private void Destroy()
	{
		this.ReleaseNativeArray();
	}

	public virtual void Reset()
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException("Enumerator");
		}
		this.index = -1;
	}

	public virtual byte Current
	{
		get
		{
			if (this.isDisposed)
			{
				throw new ObjectDisposedException("Enumerator");
			}
			return this.current;
		}
	}

	object IEnumerator.Current
	{
		get
		{
			if (this.isDisposed)
			{
				throw new ObjectDisposedException("Enumerator");
			}
			return this.Current;
		}
	}

	public unsafe NativeByteEnumerator(NativeRecord16J* nativeArray)
	{
		this.index = -1;
		this.nativeArray = nativeArray;
		this.isDisposed = false;
		this.arrayOwner = false;
	}

	private unsafe void ReleaseNativeArray()
	{
		this.isDisposed = true;
		if (this.arrayOwner)
		{
			NativeRecord16J* ptr = this.nativeArray;
			if (ptr != null)
			{
				NativeMethods.DestroyNativeRecord(ptr);
				NativeMethods.Delete((void*)ptr, 16uL);
			}
		}
		this.nativeArray = null;
	}

	private void AssertDisposed()
	{
		if (this.isDisposed)
		{
			throw new ObjectDisposedException("Enumerator");
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			this.ReleaseNativeArray();
		}
		else
		{
			this.ReleaseNativeArray();
		}
	}

	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}

	private int index;

	private unsafe NativeRecord16J* nativeArray;

	private byte current;

	private bool isDisposed;

	private bool arrayOwner;
}
}
