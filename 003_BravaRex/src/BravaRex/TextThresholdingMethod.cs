/*
 * Concrete thresholding method wrapper offering three things: equality through Module1.aty for
 * same-typed objects, an assignment operation, and a write-only Algorithm property. When the
 * source owns its data, op_Assign passes both native objects to Module1.atv. Otherwise it aliases
 * the source's pointer without ownership.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex {

/// <summary>
/// <para>This class represents text thresholding method.</para>
/// </summary>
[System.Diagnostics.DebuggerDisplay("MinValue={MinValue}, MaxValue={MaxValue}, Hysteresis={Hysteresis}, HysteresisDynamic={HysteresisDynamic}, HysteresisAutomatic={HysteresisAutomatic}")]
public unsafe partial class TextThresholdingMethod : TextThresholdingMethodValue
{
	[return: MarshalAs(UnmanagedType.U1)]
	static public bool Equals(TextThresholdingMethod lhs, TextThresholdingMethod rhs)
	{
		// Both null gives true, only lhs null gives false, and otherwise the typed instance
		// overload decides.
		bool returnValue = (lhs == null ? rhs == null : lhs.Equals(rhs));
		return returnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool Equals(TextThresholdingMethod other)
	{
		AssertDisposed();
		if (other == null)
		{
			return false;
		}

		bool returnValue;
		returnValue = Module1.aty(GetNativeRef(), other.GetNativeRef());
		GC.KeepAlive(this);
		GC.KeepAlive(other);
		GC.KeepAlive(this);
		return returnValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public override bool Equals(object obj)
	{
		AssertDisposed();
		if (obj == null)
		{
			return false;
		}
		Type otherType = obj.GetType();
		// Only an object of exactly this runtime type reaches the native comparison. Any other
		// type gives false.
		if (GetType() != otherType)
		{
			GC.KeepAlive(this);
			return false;
		}
		return Equals((TextThresholdingMethod) obj);
	}

	public ThresholdingAlgorithm Algorithm
	{
		set
		{
			// After the disposal check, the enum's integer value is written directly into the
			// first int of the native object. No range check is made, so any ThresholdingAlgorithm
			// value is stored as given.
			AssertDisposed();
			*(int*) GetNativePtr() = (int) value;
			GC.KeepAlive(this);
		}
	}

	[SpecialName]
	public void op_Assign(TextThresholdingMethod rhs)
	{
		AssertDisposed();
		if (rhs.IsDataOwner)
		{
			Module1.atv(GetNativeRef(), rhs.GetNativeRef());
		}
		else
		{
			// Stored with owner false, so disposing this object never frees the source's native
			// data.
			SetPtr(rhs.GetNativePtr(), false);
		}
		GC.KeepAlive(this);
	}
}
}
