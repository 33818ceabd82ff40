using System;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Collections;
using NativeInterop;

namespace BravaRex
{
internal partial class NativeByteList : IList<byte>
{

	public unsafe NativeByteList(NativeRecord16J* nativeArray)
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

	public virtual bool Contains(byte value)
	{
		return this.IndexOf(value) != -1;
	}

	public virtual unsafe IEnumerator<byte> GetEnumerator()
	{
		return new NativeByteEnumerator(this.nativeArray);
	}

	public virtual bool Remove(byte value)
	{
		int index = this.IndexOf(value);
		if (index >= 0 && index < this.Count)
		{
			this.RemoveAt(index);
			return true;
		}
		return false;
	}

	public virtual unsafe IEnumerator GetNonGenericEnumerator()
	{
		return new NativeByteEnumerator(this.nativeArray);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetNonGenericEnumerator();
	}

	public unsafe NativeRecord16J* NativeArray
	{
		get
		{
			return this.nativeArray;
		}
	}

	private unsafe NativeRecord16J* nativeArray;
}
}
