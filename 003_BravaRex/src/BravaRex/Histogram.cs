/*
 * Wraps native histogram objects in a disposable managed class and defines small value types for
 * histogram extrema, Hough circles, image formats, extrema verification and coordinate scaling.
 * Histogram derives through HistogramBase and NativeHistogramBase from NativeHandleBase2. That
 * base holds the raw native pointer, an ownership flag and a disposed flag, and it checks for
 * disposal through AssertDisposed before handing out the pointer. Native memory is released only
 * when the wrapper owns it. Wrapper equality is decided by native comparison calls, while the
 * plain types compare their fields one by one. HistogramDebugView reads a histogram's properties
 * for display in the debugger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;


using System.Drawing;
namespace BravaRex
{
/// <summary>Class for histograms.</summary> 
[DebuggerDisplayAttribute("Size={Size}, DomainStart={DomainStart}, BinSize={BinSize}, BinCount={BinCount}, DomainLength={DomainLength}")]
[DebuggerTypeProxyAttribute(typeof(HistogramDebugView))]
public partial class Histogram : HistogramBase
{

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( Histogram lhs, Histogram rhs )
{
// Null-safe: two nulls are equal and a null lhs with a non-null rhs is not. Otherwise the instance
// Equals decides, which throws ObjectDisposedException if lhs was disposed.
return (lhs == null ? rhs == null : lhs.Equals(rhs));
}


/// <summary>
/// Reads and writes the bin count stored in the native object, and both accessors throw
/// ObjectDisposedException after disposal.
/// </summary>
public unsafe int BinCount 
{
get 
{
AssertDisposed();
return NativeApi.HistogramBinCount((NativeInterop.NativeRecord16H*)GetNativePtr());
}
set 
{
AssertDisposed();

selriren.Histogram* self = GetNativePtr();

// The native check runs before the write, so validation of value comes before any change to the
// native object.
NativeApi.CheckHistogramBinCount(value);
NativeApi.SetHistogramBinCount((NativeInterop.NativeRecord16H*)self, value);
// Keeps the wrapper reachable until the native call has returned, since self is a raw pointer the
// collector does not track.
GC.KeepAlive(this);
}

}


/// <summary>
/// Makes this histogram take on the contents of rhs. If rhs owns its native data, rhs's pointer is
/// passed to AssignHistogram with this object's own pointer as target, so this wrapper keeps its
/// pointer and its ownership. Otherwise this wrapper switches to rhs's pointer as a non-owner, and
/// SetPtr frees the previous native object if this wrapper owned it. In that case both wrappers
/// share one native object whose lifetime is controlled by its owner.
/// </summary>
[SpecialName]
public unsafe void op_Assign( Histogram rhs )
{
AssertDisposed();

if (rhs.IsDataOwner)
{
selriren.Histogram* rhs_native = rhs.GetNativeRef();
NativeApi.AssignHistogram(GetNativeRef(), rhs_native);
}
else
{
SetPtr(rhs.GetNativePtr(), false);
}
GC.KeepAlive(this);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public unsafe bool Equals( Histogram other )
{
AssertDisposed();

// A null other is unequal rather than an error, but a disposed other throws from GetNativeRef.
if (other == null)
{
return false;
}
selriren.Histogram* native = GetNativeRef();
selriren.Histogram* other_native = other.GetNativeRef();
bool _Result;

// Both native checks must pass, and the second is skipped when the first reports a difference.
_Result = (NativeApi.EqualHistogram(native, other_native) && NativeApi.SameHistogramInternals((NativeInterop.NativeRecord16H*)native, (NativeInterop.NativeRecord16H*)other_native));

GC.KeepAlive(this);
GC.KeepAlive(other);

GC.KeepAlive(this);
return _Result;
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
AssertDisposed();

if (obj == null)
{
return false;
}
Type type = obj.GetType();
// Requires the exact same runtime type, so an instance of a derived class never equals a plain
// Histogram here, even with identical native data.
if (GetType() != type)
{
GC.KeepAlive(this);
return false;
}
return Equals((Histogram) obj);
}

}


/// <summary>Debugger view of a histogram.</summary> 
internal class HistogramDebugView
{

/// <summary>
/// The histogram being displayed. Every property reads through it, so properties such as BinCount
/// throw ObjectDisposedException once it is disposed.
/// </summary>
private Histogram m_viewable;

public HistogramDebugView( Histogram viewable )
{
m_viewable = viewable;
}

public int BinCount
{
get
{
int _ret = m_viewable.BinCount;
GC.KeepAlive(this);
return _ret;
}
}

public float BinSize
{
get
{
float _ret = m_viewable.BinSize;
GC.KeepAlive(this);
return _ret;
}
}

public int Capacity
{
get
{
int _ret = m_viewable.Capacity;
GC.KeepAlive(this);
return _ret;
}
}

public IntPtr Data
{
get
{
IntPtr _ret = m_viewable.Data;
GC.KeepAlive(this);
return _ret;
}
}

public float DomainEnd
{
get
{
float _ret = m_viewable.DomainEnd;
GC.KeepAlive(this);
return _ret;
}
}

public float DomainLength
{
get
{
float _ret = m_viewable.DomainLength;
GC.KeepAlive(this);
return _ret;
}
}

public float DomainStart
{
get
{
float _ret = m_viewable.DomainStart;
GC.KeepAlive(this);
return _ret;
}
}

public bool Empty
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{
bool _ret = m_viewable.Empty;
GC.KeepAlive(this);
return _ret;
}
}

public object[] Items
{
get
{
// Copies the bin values and boxes each one into an object array so the debugger lists them as
// separate elements. An empty value array yields an empty item array.
double[] values = m_viewable.ToArray();
object[] items = new object[values.Length];
for (int i = 0; i < values.Length; i++)
{
items[i] = values[i];
}
GC.KeepAlive(this);
return items;
}
}

public int MaxSize
{
get
{
// Read from the static Histogram.MaxSize, so it is the same for every viewed instance.
int _ret = Histogram.MaxSize;
GC.KeepAlive(this);
return _ret;
}
}

public int Size
{
get
{
int _ret = m_viewable.Size;
GC.KeepAlive(this);
return _ret;
}
}
}


/// <summary>Base class for all wrappers that use a native type.</summary> 
public unsafe abstract class NativeHandleBase2 : IDisposable
{

/// <summary>
/// Raw pointer to the native histogram, set to null by Destroy.
/// </summary>
unsafe private selriren.Histogram* ptr;


private bool disposed;


/// <summary>
/// True when this wrapper is responsible for freeing the native object, and false when it only
/// borrows a pointer owned elsewhere.
/// </summary>
private bool isDataOwner;

/// <summary>
/// Frees the native object only when the pointer is non-null and owned, calling cleanAfterTS before
/// MemFreeTS. It always clears the pointer afterwards, so a second call frees nothing, and a
/// borrowed pointer is simply dropped.
/// </summary>
private unsafe void Destroy()
{
selriren.Histogram* native;
selriren.Histogram* otmp_native = ptr;
if (otmp_native != null)
{
if (isDataOwner)
{
native = otmp_native;
NativeApi.cleanAfterTS((NativeInterop.NativeRecord16H*)native);
NativeApi.MemFreeTS( native, 24UL);
}
}
ptr = null;
}


/// <summary>Checks if the object was disposed.</summary> 
protected void AssertDisposed()
{
if (disposed)
{
// The message carries the runtime type name, such as Histogram, rather than the name of this base
// class.
throw new ObjectDisposedException(GetType().Name);
}
GC.KeepAlive(this);
}

/// <summary>Exchanges the internal native pointer with the given one.</summary> 
internal unsafe void SetPtr( selriren.Histogram* new_ptr, [MarshalAsAttribute(UnmanagedType.U1)] bool owner )
{
AssertDisposed();

// The old pointer is kept so it can be freed after the swap. It is freed only if this wrapper
// owned it and it differs from new_ptr, so passing the current pointer back in keeps its memory
// alive.
selriren.Histogram* p = ptr;
ptr = new_ptr;
if (isDataOwner && p != new_ptr)
{
selriren.Histogram* native;
selriren.Histogram* otmp_native = p;
if (otmp_native != null)
{
native = otmp_native;
NativeApi.cleanAfterTS((NativeInterop.NativeRecord16H*)native);
NativeApi.MemFreeTS( native, 24UL);
}
}
// Ownership is updated last, because the check above must use the flag that applied to the old
// pointer.
isDataOwner = owner;
}

/// <summary>
/// Wraps an existing native pointer passed as an IntPtr, and ownData decides whether disposal later
/// frees it.
/// </summary>
[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe NativeHandleBase2( IntPtr ptr, [MarshalAsAttribute(UnmanagedType.U1)] bool ownData )
{
this.ptr = (selriren.Histogram*)ptr.ToPointer();
disposed = false;
isDataOwner = ownData;
}

/// <summary>
/// Takes ownership of own, so disposal frees it.
/// </summary>
internal unsafe NativeHandleBase2( selriren.Histogram* own )
{
ptr = own;
disposed = false;
isDataOwner = true;
}

internal unsafe NativeHandleBase2( selriren.Histogram* own, [MarshalAsAttribute(UnmanagedType.U1)] bool isDataOwner )
{
ptr = own;
disposed = false;
this.isDataOwner = isDataOwner;
}

internal bool IsDataOwner
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{
return isDataOwner;
}
}

/// <summary>
/// Throws once disposed, and still returns null if the wrapper holds a null pointer.
/// </summary>
internal unsafe selriren.Histogram* GetNativePtr()
{
AssertDisposed();
return ptr;
}

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
internal unsafe selriren.Histogram* GetNativeRef()
{
// Performs the same check and returns the same pointer as GetNativePtr.
AssertDisposed();
return ptr;
}

/// <summary>
/// Marks the wrapper disposed and then releases native memory, the same steps as Dispose(true).
/// </summary>
private void DestroyWithFinalize()
{
disposed = true;
Destroy();
}

/// <summary>The native pointer for interoperability.</summary> 
[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe IntPtr Handle
{
get
{
AssertDisposed();
// Exposes the pointer without transferring ownership, so it stays valid only until the native
// object is freed by its owner.
IntPtr _Result = new IntPtr(ptr);
GC.KeepAlive(this);
return _Result;
}
} 
/// <summary>Specifies if the object is disposed.</summary> 
public bool IsDisposed
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{
return disposed;
}
}

/// <summary>Specific disposal method.</summary> 
[HandleProcessCorruptedStateExceptionsAttribute()]
protected virtual void Dispose( [MarshalAsAttribute(UnmanagedType.U1)] bool disposing )
{
// With disposing true, the wrapper is also marked disposed so that later accesses throw. With
// false, only the native memory is released and disposed stays false.
if (disposing)
{
disposed = true;
Destroy();
}
else
{
Destroy();
}
}

/// <summary>IDisposable.Dispose(); Frees up managed and unmanaged ressources.</summary> 
public void Dispose()
{
// A repeated call does not throw, because this path skips AssertDisposed and Destroy finds a null
// pointer.
Dispose(true);
// The native memory is already released at this point, so finalization for this object is
// suppressed.
GC.SuppressFinalize(this);
GC.KeepAlive(this);
}
} 
/// <summary>Base class for all wrappers that use a native type.</summary> 
public abstract class NativeHistogramBase: NativeHandleBase2
{

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
public unsafe NativeHistogramBase( IntPtr ptr, [MarshalAsAttribute(UnmanagedType.U1)] bool ownData )
: base(ptr, ownData)
{}

internal unsafe NativeHistogramBase( selriren.Histogram* own, [MarshalAsAttribute(UnmanagedType.U1)] bool isDataOwner )
: base(own, isDataOwner)
{}

internal unsafe NativeHistogramBase( selriren.Histogram* own )
: base(own)
{}
} 
/// <summary>Common base for classes wrapping native types.</summary> 
public abstract class HistogramBase: NativeHistogramBase
{

internal unsafe HistogramBase( selriren.Histogram* native )
: base(native)
{}

/// <summary>
/// Accepts any NativeHandleBase2, not only histograms, and compares native state. Two null pointers
/// are equal, two non-null pointers must pass both native checks, and one null with one non-null is
/// unequal. A disposed other throws ObjectDisposedException.
/// </summary>
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override unsafe bool Equals(object other)
{
AssertDisposed();


if (other == null)
{
return false;
}
NativeHandleBase2 otmp_other = other as NativeHandleBase2;
if (otmp_other == null)
{
return false;
}
if (GetNativePtr() == null && otmp_other.GetNativePtr() == null)
{
GC.KeepAlive(this);
return true;
}
if (GetNativePtr() != null && otmp_other.GetNativePtr() != null)
{
selriren.Histogram* native = GetNativeRef();
selriren.Histogram* other_native = otmp_other.GetNativeRef();
bool _Result;
{
_Result = (NativeApi.EqualHistogram(native, other_native) && NativeApi.SameHistogramInternals((NativeInterop.NativeRecord16H*)native, (NativeInterop.NativeRecord16H*)other_native));
GC.KeepAlive(this);
return _Result;
}
}
GC.KeepAlive(this);
return false;
}

public override int GetHashCode()
{
AssertDisposed();


// The hash depends only on the runtime type, so objects that compare equal by native contents
// always hash the same.
int _ret = GetType().GetHashCode();
GC.KeepAlive(this);
return _ret;
}
} 


/// <summary>Extrema from a histogram.</summary> 
[DebuggerDisplayAttribute("Index={Index}, Point={Point}, Value={Value}, IsDefault={IsDefault}")]
public partial struct HistogramExtremum
{

/// <summary>Index in the input histogram array.</summary> 
private int m_index;
/// <summary>Position in the histogram domain.</summary> 
private float m_point;
/// <summary>Value in input histogram array.</summary> 
private double m_value;
/// <summary>Point type.</summary> 
private ExtremumType m_type;


public HistogramExtremum( int index, float point, double value, ExtremumType type )
{
m_index = index;
m_point = point;
m_value = value;
m_type = type;
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator ==( HistogramExtremum lhs, HistogramExtremum rhs )
{
// Uses primitive ==, so NaN values differ here while Equals treats them as equal. With m_value NaN
// in both extrema, == returns false but Equals returns true.
return ((lhs.m_index == rhs.m_index && lhs.m_point == rhs.m_point && lhs.m_value == rhs.m_value && lhs.m_type == rhs.m_type) ? 1 : 0) != 0;
}

/// <summary>" Inequality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator !=( HistogramExtremum lhs, HistogramExtremum rhs )
{
return (((!(lhs == rhs)))? 1 : 0 )!= 0;
}


public int Index 
{
get 
{
return m_index;
}
set 
{
m_index = value;
}

}

public float Point 
{
get 
{
return m_point;
}
set 
{
m_point = value;
}

}

public double Value 
{
get 
{
return m_value;
}
set 
{
m_value = value;
}

}

public ExtremumType Type 
{
get 
{
return m_type;
}
set 
{
m_type = value;
}

}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( HistogramExtremum lhs, HistogramExtremum rhs )
{
return lhs.Equals(rhs);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public bool Equals( HistogramExtremum other )
{
// The field Equals calls treat NaN as equal to NaN, unlike the == operator.
return (((m_index.Equals(other.m_index) && m_point.Equals(other.m_point) && m_value.Equals(other.m_value) && m_type.Equals(other.m_type))?1:0) != 0);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
if (obj == null)
{
return false;
}
Type type = obj.GetType();
// A boxed value must be exactly a HistogramExtremum, so any other type, including a boxed number,
// is unequal.
if (GetType() != type)
{
return false;
}
return Equals((HistogramExtremum) obj);
}


public bool IsDefault
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{

// Compares all four fields against Default through Equals, not ==.
var def = Default;

return this.Equals(def);

}

} 

public override int GetHashCode()
{

// XOR of the field hashes gives equal hashes to values that are equal under Equals. Because XOR
// ignores order, fields with matching hashes cancel out: Index 0 adds nothing to the hash.
return m_index.GetHashCode() ^ m_point.GetHashCode() ^ m_value.GetHashCode() ^ m_type.GetHashCode();

}

public override string ToString()
{
// Formats with the current culture, so a Point of 1.5 prints as 1,5 under a culture that uses a
// decimal comma.
return string.Format("{0}, {1}, {2}, {3}", Index, Point, Value, Type);
}
}


/// <summary>Parameters for Hough circle transform.</summary> 
[DebuggerDisplayAttribute("Score={Score}")]
public partial class HoughCircle
{

/// <summary>Detected circle.</summary> 
private Circle2D m_circle;
/// <summary>Mask center location.</summary> 
private Point2D m_center;
/// <summary>Circle detection score.</summary> 
private float m_score;


public HoughCircle( Circle2D circle, Point2D center, float score )
{
m_circle = circle;
m_center = center;
m_score = score;
}


public Circle2D Circle
{
get
{
return m_circle;
}
set
{
m_circle = value;
}

}


public Point2D Center
{
get
{
return m_center;
}
set
{
m_center = value;
}

}


public float Score
{
get
{
return m_score;
}
set
{
m_score = value;
}

} 

/// <summary>Implements " equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( HoughCircle lhs, HoughCircle rhs )
{
// Null-safe: two nulls are equal, and otherwise the instance Equals decides.
return (lhs == null ? rhs == null : lhs.Equals(rhs));
}

/// <summary>Implements " equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public bool Equals( HoughCircle other )
{
if (other == null)
{
return false;
}
bool _Result;
// Circle and center are compared with their own Equals, and the score with float.Equals, so two
// NaN scores match.
_Result = (m_circle.Equals(other.m_circle) && m_center.Equals(other.m_center) && m_score.Equals(other.m_score));
GC.KeepAlive(this);
return _Result;
}

/// <summary>Implements " equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
if (obj == null)
{
return false;
}
Type type = obj.GetType();
// An exact type match is required, so a derived instance never equals a base HoughCircle.
if (GetType() != type)
{
return false;
}
return Equals((HoughCircle) obj);
}

public override int GetHashCode()
{
// XOR of the same three fields that Equals compares, so equal objects get equal hashes. Because
// the fields are settable, the hash changes if the object is modified while it sits in a hashed
// collection.
int _ret = m_score.GetHashCode() ^ m_center.GetHashCode() ^ m_circle.GetHashCode();
GC.KeepAlive(this);
return _ret;
}

[SpecialName]
public void op_Assign( HoughCircle rhs )
{
// Overwrites this instance's fields from rhs in place, so every reference to this object sees the
// new values. A null rhs throws NullReferenceException.
m_circle = rhs.m_circle;
m_center = rhs.m_center;
m_score = rhs.m_score;
}
}


/// <summary>Image size and type.</summary> 
[DebuggerDisplayAttribute("Width={Width}, Height={Height}, Depth={Depth}, PitchAlignment={PitchAlignment}, Area={Area}")]
public partial struct ImageFormat
{

/// <summary>Image width in pixels.</summary> 
private int m_width;
/// <summary>Image height in pixels.</summary> 
private int m_height;
/// <summary>Primitive data type.</summary> 
private PlainType m_type;
/// <summary>Number of image channels.</summary> 
private int m_depth;
/// <summary>Pitch alignment in bytes.</summary> 
private int m_pitchAlignment;


/// <summary>
/// Stores the values as given, with no range checks on width, height, depth or alignment.
/// </summary>
public ImageFormat( int width, int height, PlainType type, int depth, int pitchAlignment )
{
m_width = width;
m_height = height;
m_type = type;
m_depth = depth;
m_pitchAlignment = pitchAlignment;
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator ==( ImageFormat lhs, ImageFormat rhs )
{
// All five fields must match, including the pixel type, so two formats of equal size but different
// PlainType differ.
return ((lhs.m_width == rhs.m_width && lhs.m_height == rhs.m_height && lhs.m_type == rhs.m_type && lhs.m_depth == rhs.m_depth && lhs.m_pitchAlignment == rhs.m_pitchAlignment) ? 1 : 0) != 0;
}

/// <summary>" Inequality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator !=( ImageFormat lhs, ImageFormat rhs )
{
return (((!(lhs == rhs)))? 1 : 0 )!= 0;
}


public int Width 
{
get 
{
return m_width;
}
set 
{
m_width = value;
}

}

public int Height 
{
get 
{
return m_height;
}
set 
{
m_height = value;
}

}

public PlainType Type 
{
get 
{
return m_type;
}
set 
{
m_type = value;
}

}

public int Depth 
{
get 
{
return m_depth;
}
set 
{
m_depth = value;
}

}

public int PitchAlignment 
{
get 
{
return m_pitchAlignment;
}
set 
{
m_pitchAlignment = value;
}

}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( ImageFormat lhs, ImageFormat rhs )
{
return lhs.Equals(rhs);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public bool Equals( ImageFormat other )
{
// Performs the same five-field comparison as ==, and for these integer and enum fields the two
// always agree.
return (((m_width.Equals(other.m_width) && m_height.Equals(other.m_height) && m_type.Equals(other.m_type) && m_depth.Equals(other.m_depth) && m_pitchAlignment.Equals(other.m_pitchAlignment))?1:0) != 0);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
if (obj == null)
{
return false;
}
Type type = obj.GetType();
if (GetType() != type)
{
return false;
}
return Equals((ImageFormat) obj);
}


public bool IsDefault
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{

// Compares every field against Default through Equals.
var def = Default;

return this.Equals(def);

}

} 

public override int GetHashCode()
{

// XOR of the field hashes. For example, Width 640 and Height 640 XOR to 0, so any square size adds
// nothing to the hash.
return m_width.GetHashCode() ^ m_height.GetHashCode() ^ m_type.GetHashCode() ^ m_depth.GetHashCode() ^ m_pitchAlignment.GetHashCode();

}

public override string ToString()
{
// Prints the five values in constructor order, separated by commas.
return string.Format("{0}, {1}, {2}, {3}, {4}", Width, Height, Type, Depth, PitchAlignment);
}
}


/// <summary>Parameters for detection of local extrema in images.</summary> 
[DebuggerDisplayAttribute("PointCount={PointCount}, Radius={Radius}, MinDifference={MinDifference}, IsDefault={IsDefault}")]
public partial struct ImageLocalExtremaVerification
{

/// <summary>Count of sampling points on radius around extreme point.</summary> 
private int m_pointCount;
/// <summary>radius of circle around extreme point to evaluate background behavior.</summary> 
private float m_radius;
/// <summary>Minimal value difference against background to accept local extreme point.</summary> 
private float m_minDifference;


public ImageLocalExtremaVerification( int pointCount, float radius, float minDifference )
{
m_pointCount = pointCount;
m_radius = radius;
m_minDifference = minDifference;
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator ==( ImageLocalExtremaVerification lhs, ImageLocalExtremaVerification rhs )
{
// The float fields use ==, so a NaN radius or difference never matches here, although Equals
// treats matching NaNs as equal.
return ((lhs.m_pointCount == rhs.m_pointCount && lhs.m_radius == rhs.m_radius && lhs.m_minDifference == rhs.m_minDifference) ? 1 : 0) != 0;
}

/// <summary>" Inequality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator !=( ImageLocalExtremaVerification lhs, ImageLocalExtremaVerification rhs )
{
return (((!(lhs == rhs)))? 1 : 0 )!= 0;
}


public int PointCount 
{
get 
{
return m_pointCount;
}
set 
{
m_pointCount = value;
}

}

public float Radius 
{
get 
{
return m_radius;
}
set 
{
m_radius = value;
}

}

public float MinDifference 
{
get 
{
return m_minDifference;
}
set 
{
m_minDifference = value;
}

}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( ImageLocalExtremaVerification lhs, ImageLocalExtremaVerification rhs )
{
return lhs.Equals(rhs);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public bool Equals( ImageLocalExtremaVerification other )
{
// Uses float.Equals, which counts two NaN values as equal, unlike the == operator above.
return (((m_pointCount.Equals(other.m_pointCount) && m_radius.Equals(other.m_radius) && m_minDifference.Equals(other.m_minDifference))?1:0) != 0);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
if (obj == null)
{
return false;
}
Type type = obj.GetType();
if (GetType() != type)
{
return false;
}
return Equals((ImageLocalExtremaVerification) obj);
}


public bool IsDefault
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{

// Compares all three fields against Default through Equals.
var def = Default;

return this.Equals(def);

}

} 

public override int GetHashCode()
{

// XOR of the three field hashes, so values that are equal under Equals hash the same.
return m_pointCount.GetHashCode() ^ m_radius.GetHashCode() ^ m_minDifference.GetHashCode();

}

public override string ToString()
{
return string.Format("{0}, {1}, {2}", PointCount, Radius, MinDifference);
}
}


/// <summary>Transformation parameters to retransform region results (eg, matching results in scaled images).</summary> 
[DebuggerDisplayAttribute("RowScale={RowScale}, ColumnScale={ColumnScale}, IsDefault={IsDefault}")]
public partial struct ImageLocationCoordinateTransform
{

/// <summary>Scale factor row-coordinates.</summary> 
private double m_rowScale;
/// <summary>scale factor column coordinate.</summary> 
private double m_columnScale;


public ImageLocationCoordinateTransform( double rowScale, double columnScale )
{
m_rowScale = rowScale;
m_columnScale = columnScale;
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator ==( ImageLocationCoordinateTransform lhs, ImageLocationCoordinateTransform rhs )
{
// The double fields are compared with ==, so NaN scales are unequal here but equal under Equals.
return ((lhs.m_rowScale == rhs.m_rowScale && lhs.m_columnScale == rhs.m_columnScale) ? 1 : 0) != 0;
}

/// <summary>" Inequality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool operator !=( ImageLocationCoordinateTransform lhs, ImageLocationCoordinateTransform rhs )
{
return (((!(lhs == rhs)))? 1 : 0 )!= 0;
}


public double RowScale 
{
get 
{
return m_rowScale;
}
set 
{
m_rowScale = value;
}

}

public double ColumnScale 
{
get 
{
return m_columnScale;
}
set 
{
m_columnScale = value;
}

}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public static bool Equals( ImageLocationCoordinateTransform lhs, ImageLocationCoordinateTransform rhs )
{
return lhs.Equals(rhs);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public bool Equals( ImageLocationCoordinateTransform other )
{
// double.Equals treats two NaN scales as equal, which == does not.
return (((m_rowScale.Equals(other.m_rowScale) && m_columnScale.Equals(other.m_columnScale))?1:0) != 0);
}

/// <summary>" Equality" operator.</summary> 
[return: MarshalAsAttribute(UnmanagedType.U1)]
public override bool Equals(object obj)
{
if (obj == null)
{
return false;
}
Type type = obj.GetType();
if (GetType() != type)
{
return false;
}
return Equals((ImageLocationCoordinateTransform) obj);
}


public bool IsDefault
{
[return: MarshalAsAttribute(UnmanagedType.U1)]
get
{

var def = Default;

return this.Equals(def);

}

} 

public override int GetHashCode()
{

return m_rowScale.GetHashCode() ^ m_columnScale.GetHashCode();

}

public override string ToString()
{
// For example, RowScale 0.5 and ColumnScale 2 print as "0.5, 2" under a culture that uses a
// decimal point.
return string.Format("{0}, {1}", RowScale, ColumnScale);
}
}
}
