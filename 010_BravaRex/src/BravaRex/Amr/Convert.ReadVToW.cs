/*
 * Converts serialized input into ValueLimits, ValueLimits_f64, Vector2D, Vector3D and
 * WeaverModelId values, either returning one value or handing a caller-supplied list to a helper.
 * Each byte[] and Data overload forwards straight to a Module1 helper along with the deepCopy
 * flag. Each nint overload builds a BinaryReader over the address, picks the mode from deepCopy,
 * passes the reader to a Module1 helper, and disposes it in a finally block. ValueLimits has an
 * nint list overload but no nint single-value overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Policy;
using System.Security.Principal;
using Amr;

namespace BravaRex.Amr;

public partial class Convert
{
	/// <summary>
	/// The byte[] and Data overloads call the same helper name, ath, so the argument's static type
	/// picks the target; deepCopy is marshaled as a one-byte bool and passed on unchanged.
	/// </summary>
	public static ValueLimits ToValueLimits(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		ValueLimits valueLimits = Module1.ath(data, deepCopy);
		return valueLimits;
	}

	public static ValueLimits ToValueLimits(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		ValueLimits valueLimits = Module1.ath(data, deepCopy);
		return valueLimits;
	}

	/// <summary>
	/// Nothing here touches collection directly; what is added to it, and whether it is cleared
	/// first, is decided by the helper.
	/// </summary>
	public static void ToValueLimitsList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits> collection)
	{
		Module1.ati(data, deepCopy, collection);
	}

	/// <summary>
	/// The reader starts as null so that, if the BinaryReader constructor throws, the
	/// null-conditional call in finally skips Dispose instead of throwing a second exception.
	/// </summary>
	public static void ToValueLimitsList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits> collection)
	{
		BinaryReader binaryReader = null;
		try
		{
			// true gives BinaryMode.External (1) and false gives BinaryMode.Internal (0); alias
			// names such as DeepCopy or Shallow are the same two values.
			binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue);
			// Because the reader is disposed as soon as auu returns, every read through it has to
			// happen inside this call.
			Module1.auu(binaryReader, collection);
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
	}

	public static void ToValueLimitsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits> collection)
	{
		Module1.ati(data, deepCopy, collection);
	}

	public static ValueLimits_f64 ToValueLimits_f64(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		ValueLimits_f64 result;
		try
		{
			// Assigning binaryReader inside the argument list keeps a reference that the finally
			// block can dispose, even though the reader is built inline.
			result = Module1.bov(binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue));
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
		// The value is returned only after the reader has been disposed.
		return result;
	}

	public static ValueLimits_f64 ToValueLimits_f64(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		ValueLimits_f64 valueLimits_f = Module1.ato(data, deepCopy);
		return valueLimits_f;
	}

	public static ValueLimits_f64 ToValueLimits_f64(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		ValueLimits_f64 valueLimits_f = Module1.ato(data, deepCopy);
		return valueLimits_f;
	}

	public static void ToValueLimits_f64List(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits_f64> collection)
	{
		Module1.atp(data, deepCopy, collection);
	}

	/// <summary>
	/// Same steps as the nint ValueLimits list overload, with aus receiving the reader and the
	/// ValueLimits_f64 list.
	/// </summary>
	public static void ToValueLimits_f64List(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits_f64> collection)
	{
		BinaryReader binaryReader = null;
		try
		{
			binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue);
			Module1.aus(binaryReader, collection);
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
	}

	public static void ToValueLimits_f64List(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ValueLimits_f64> collection)
	{
		Module1.atp(data, deepCopy, collection);
	}

	/// <summary>
	/// Vector2D has the same entry points: an nint address goes through a disposable reader and
	/// bow, while byte[] and Data go straight to atu.
	/// </summary>
	public static Vector2D ToVector2D(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		Vector2D result;
		try
		{
			result = Module1.bow(binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue));
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
		return result;
	}

	public static Vector2D ToVector2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		Vector2D vector2D = Module1.atu(data, deepCopy);
		return vector2D;
	}

	public static Vector2D ToVector2D(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		Vector2D vector2D = Module1.atu(data, deepCopy);
		return vector2D;
	}

	public static void ToVector2DList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector2D> collection)
	{
		Module1.atv(data, deepCopy, collection);
	}

	/// <summary>
	/// Lists of Vector2D read from an address go through auq; byte[] and Data lists go through atv.
	/// </summary>
	public static void ToVector2DList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector2D> collection)
	{
		BinaryReader binaryReader = null;
		try
		{
			binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue);
			Module1.auq(binaryReader, collection);
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
	}

	public static void ToVector2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector2D> collection)
	{
		Module1.atv(data, deepCopy, collection);
	}

	/// <summary>
	/// Vector3D repeats the pattern: box for an nint address, aua for byte[] and Data, and for
	/// lists auo with a reader or aub otherwise.
	/// </summary>
	public static Vector3D ToVector3D(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		Vector3D result;
		try
		{
			result = Module1.box(binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue));
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
		return result;
	}

	public static Vector3D ToVector3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		Vector3D vector3D = Module1.aua(data, deepCopy);
		return vector3D;
	}

	public static Vector3D ToVector3D(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		Vector3D vector3D = Module1.aua(data, deepCopy);
		return vector3D;
	}

	public static void ToVector3DList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector3D> collection)
	{
		Module1.aub(data, deepCopy, collection);
	}

	public static void ToVector3DList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector3D> collection)
	{
		BinaryReader binaryReader = null;
		try
		{
			binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue);
			Module1.auo(binaryReader, collection);
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
	}

	public static void ToVector3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Vector3D> collection)
	{
		Module1.aub(data, deepCopy, collection);
	}

	/// <summary>
	/// WeaverModelId uses boy for an nint address and aug for byte[] and Data; its list forms use
	/// aum with a reader and auh otherwise.
	/// </summary>
	public static WeaverModelId ToWeaverModelId(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		BinaryReader binaryReader = null;
		WeaverModelId result;
		try
		{
			result = Module1.boy(binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue));
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
		return result;
	}

	public static WeaverModelId ToWeaverModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		WeaverModelId weaverModelId = Module1.aug(data, deepCopy);
		return weaverModelId;
	}

	public static WeaverModelId ToWeaverModelId(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
	{
		WeaverModelId weaverModelId = Module1.aug(data, deepCopy);
		return weaverModelId;
	}

	public static void ToWeaverModelIdList(Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<WeaverModelId> collection)
	{
		Module1.auh(data, deepCopy, collection);
	}

	public static void ToWeaverModelIdList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<WeaverModelId> collection)
	{
		BinaryReader binaryReader = null;
		try
		{
			binaryReader = new BinaryReader(data, (!deepCopy) ? BinaryMode.Internal : BinaryMode.External, int.MaxValue);
			Module1.aum(binaryReader, collection);
		}
		finally
		{
			((global::System.IDisposable)binaryReader)?.Dispose();
		}
	}

	/// <summary>
	/// As in every byte[] overload here, no reader is built in this method; deepCopy reaches the
	/// helper as a plain bool.
	/// </summary>
	public static void ToWeaverModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<WeaverModelId> collection)
	{
		Module1.auh(data, deepCopy, collection);
	}
}
