/*
 * Wraps raw pointers to native scan map, scan map state, segment fitting map and shape region
 * objects in disposable managed classes, and defines small segment and field value types. Each
 * Native*Base class keeps a native pointer, a disposed flag and an ownership flag. Native memory
 * is freed only when the wrapper owns it, either on Dispose or when SetPtr swaps the pointer out.
 * The concrete classes build on these bases: ScanMap adds native-backed equality and assignment,
 * while ScanMapState and SegmentFittingMap also dispose a managed companion field. The segment and
 * field types compare field by field and combine their fields' hashes with XOR.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;

namespace BravaRex {
/// <summary>
/// Holds one native ScanMap pointer and decides whether this wrapper must destroy it. ReleaseNative
/// and SetPtr are the only places that free the pointer, and both check isDataOwner first.
/// </summary>
public abstract class NativeScanMapBase : System.IDisposable
{
  /// <summary>
  /// Stays null after release; GetNativePtr, GetNativeRef and Handle hand it out after the disposed
  /// check.
  /// </summary>
  private unsafe NativeApi.ScanMap * ptr;
  /// <summary>
  /// Becomes true only through Dispose(true); once set, AssertDisposed makes every guarded member
  /// throw.
  /// </summary>
  private bool disposed;
  /// <summary>
  /// When false, the native object belongs to someone else, so release and SetPtr leave it
  /// untouched.
  /// </summary>
  private bool isDataOwner;

  /// <summary>
  /// Takes an IntPtr handle, and ownData decides whether Dispose will destroy the pointed-to
  /// object.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public NativeScanMapBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
    unsafe
    {
      System.IntPtr __localCopy = ptr;
      this.ptr = (NativeApi.ScanMap *)__localCopy.ToPointer();
      disposed = false;
      isDataOwner = ownData;
    }
  }
  
  /// <summary>
  /// Assumes ownership: a wrapper built this way destroys the native object when disposed.
  /// </summary>
  internal unsafe NativeScanMapBase (NativeApi.ScanMap * own) {
    ptr = own;
    disposed = false;
    isDataOwner = true;
  }
  
  /// <summary>
  /// Lets internal callers wrap a borrowed pointer by passing false, so the native object outlives
  /// this wrapper.
  /// </summary>
  internal unsafe NativeScanMapBase (NativeApi.ScanMap * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
    ptr = own;
    disposed = false;
    this.isDataOwner = isDataOwner;
  }
  
  internal bool IsDataOwner {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return isDataOwner;
    }
  }
  
  /// <summary>
  /// Destroys and frees the native object when it is owned and non-null, then clears the pointer in
  /// every case. Because the pointer is nulled, a second call does nothing.
  /// </summary>
  private void ReleaseNative () {
    unsafe
    {
      NativeApi.ScanMap * owned;
      NativeApi.ScanMap * ptr_local = ptr;
      // A non-owner skips destruction but still drops its pointer below.
      if (ptr_local != null && isDataOwner)
      {
        owned = ptr_local;
        Module1.DestructScanMap(owned);
        Module1.delete(owned, 8);
      }
      // Clearing the field stops later reads of Handle from returning a pointer that may already
      // be freed.
      ptr = ((NativeApi.ScanMap *) 0);
    }
  }
  
  /// <summary>
  /// Guard called at the start of most members. The exception carries the runtime type name, for
  /// example "ScanMap" for a ScanMap instance.
  /// </summary>
  protected void AssertDisposed () {
    if (disposed) throw new System.ObjectDisposedException(GetType().Name);
    // Keeps this wrapper reachable until the check finishes, so it is not collected in the middle
    // of a native call.
    System.GC.KeepAlive(this);
  }
  
  /// <summary>
  /// Replaces the wrapped pointer and records whether the new one is owned. The old object is
  /// destroyed only if this wrapper owned it and it is neither null nor the new pointer.
  /// </summary>
  internal unsafe void SetPtr(NativeApi.ScanMap * new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
    AssertDisposed();
    NativeApi.ScanMap * delete_test = ptr;
    ptr = new_ptr;
    // Example: an owning wrapper given SetPtr(currentPtr, false) frees nothing and becomes a
    // non-owner, so the object it holds is no longer freed by this wrapper.
    if (isDataOwner && delete_test != new_ptr && delete_test != null)
    {
      Module1.DestructScanMap(delete_test);
      Module1.delete(delete_test, 8);
    }
    // Set after the old pointer is handled, because the check above must use the previous
    // ownership.
    isDataOwner = owner;
  }
  
  /// <summary>
  /// GetNativePtr and GetNativeRef return the same pointer after the same disposed check.
  /// </summary>
  internal unsafe NativeApi.ScanMap * GetNativePtr () {
    AssertDisposed();
    return ptr;
  }
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal unsafe NativeApi.ScanMap * GetNativeRef () {
    AssertDisposed();
    return ptr;
  }

  /// <summary>
  /// Exposes the current pointer as an IntPtr; it reads zero once ReleaseNative has run.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public unsafe System.IntPtr Handle {
    get {
      AssertDisposed();
      System.IntPtr __returnVal = new System.IntPtr(ptr);
      System.IntPtr __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  /// <summary>
  /// Reads the flag without the disposed guard, so it stays usable after disposal.
  /// </summary>
  public bool IsDisposed {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return disposed;
    }
  }

  /// <summary>
  /// With true, marks the object disposed before releasing; with false, it releases the native
  /// object but leaves the flag unset.
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      // The flag is set before release, so AssertDisposed already rejects calls while the native
      // object is torn down.
      disposed = true;
      ReleaseNative();
    }
    else
    {
      ReleaseNative();
    }

  }

  /// <summary>
  /// Runs the full disposing path and then tells the GC not to finalize this instance.
  /// </summary>
  public void Dispose() {
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }

}
/// <summary>
/// Only forwards each constructor to NativeScanMapBase with the same pointer and ownership
/// arguments.
/// </summary>
public abstract class ScanMapBase : NativeScanMapBase
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public ScanMapBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {}
  
  internal unsafe ScanMapBase (NativeApi.ScanMap * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {}
  
  internal unsafe ScanMapBase (NativeApi.ScanMap * own) : base(own) {}
}
/// <summary>
/// Adds value equality based on the native scan map contents instead of on wrapper identity.
/// </summary>
public abstract class ScanMapComparableBase : BravaRex.ScanMapBase
{  
   internal unsafe ScanMapComparableBase(NativeApi.ScanMap * native) : base(native) 
   { 
   } 


  /// <summary>
  /// Three cases: both pointers null gives true, both non-null defers to Module1.TestScanMapEqual,
  /// and one null gives false. Calling GetNativePtr on the other object throws
  /// ObjectDisposedException if that object is disposed.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object other) {
    unsafe
    {
      AssertDisposed();
      if (other == null) return false;
      BravaRex.NativeScanMapBase otherObject = (BravaRex.NativeScanMapBase)other;
      if (otherObject == null) return false;
      // Two wrappers that have both released or been cleared count as equal.
      if (GetNativePtr() == null && otherObject.GetNativePtr() == null)
      {
        System.GC.KeepAlive(this);
        return true;
      }
      if (GetNativePtr() != null && otherObject.GetNativePtr() != null)
      {
        bool __returnVal = Module1.TestScanMapEqual(GetNativeRef(), otherObject.GetNativeRef());
        bool __returnValCopy = __returnVal;
        System.GC.KeepAlive(this);
        return __returnValCopy;
      }
      // Exactly one side holds a native object here, so they differ.
      System.GC.KeepAlive(this);
      return false;
    }
  }
  
  
  /// <summary>
  /// Every instance of one runtime type gets the same hash, which matches Equals but makes hash
  /// lookups compare every entry of that type with Equals.
  /// </summary>
  public override int GetHashCode() {
    AssertDisposed();
    int __returnVal = GetType().GetHashCode();
    int __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    return __returnValCopy;
  }

}
public partial class ScanMap : BravaRex.ScanMapComparableBase
{
/// <summary>
/// A null lhs is equal only to a null rhs; otherwise the instance Equals decides.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool Equals (BravaRex.ScanMap lhs, BravaRex.ScanMap rhs) {
  return lhs == null ? rhs == null : lhs.Equals(rhs);
}



  
  /// <summary>
  /// Passes both pointers straight to Module1.TestScanMapEqual, with no check for null pointers
  /// first. A disposed other throws through GetNativeRef.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public unsafe bool Equals(BravaRex.ScanMap other) {
    AssertDisposed();
    if (other == null) return false;
    bool __returnVal = Module1.TestScanMapEqual(GetNativeRef(), other.GetNativeRef());
    bool __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    // Keeps other reachable until the native comparison has returned.
    System.GC.KeepAlive(other);
    return __returnValCopy;
  }
  
  
  /// <summary>
  /// Requires the exact same runtime type, so a ScanMap never equals an instance of a subclass.
  /// This narrows the base override, which accepted any NativeScanMapBase.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object obj) {
    AssertDisposed();
    if (obj == null) return false;
    System.Type otherType = obj.GetType();
    if (GetType() != otherType)
    {
      System.GC.KeepAlive(this);
      return false;
    }
    return this.Equals((BravaRex.ScanMap)obj);
  }
  
  
  /// <summary>
  /// Assigns from rhs in one of two ways depending on whether rhs owns its native data. This
  /// wrapper's own pointer is kept in one branch and replaced in the other.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public unsafe void op_Assign (BravaRex.ScanMap rhs) {
    AssertDisposed();
    // An owning rhs has its native object handed to Module1.CopyScanMap together with this
    // wrapper's existing pointer, so no pointer changes hands.
    if (rhs.IsDataOwner)
    {
      Module1.CopyScanMap(rhs.GetNativeRef(), GetNativeRef());
    }
    else
    {
      // A non-owning rhs is aliased: this wrapper takes its pointer as a non-owner, and SetPtr
      // first frees the old pointer if it was owned.
      SetPtr(rhs.GetNativePtr(), false);
    }
    System.GC.KeepAlive(this);
  }
}
public abstract partial class NativeScanMapStateBase : System.IDisposable
{
  /// <summary>
  /// Native state pointer, managed with the same disposed and ownership flags as the scan map
  /// wrapper.
  /// </summary>
  private unsafe NativeApi.ScanMapState * ptr;
  private bool disposed;
  private bool isDataOwner;

  /// <summary>
  /// Same construction rules as NativeScanMapBase: ownData decides whether this wrapper is
  /// responsible for the native state.
  /// </summary>
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public NativeScanMapStateBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
    unsafe
    {
      System.IntPtr __localCopy = ptr;
      this.ptr = (NativeApi.ScanMapState *)__localCopy.ToPointer();
      disposed = false;
      isDataOwner = ownData;
    }
  }
  
  internal unsafe NativeScanMapStateBase (NativeApi.ScanMapState * own) {
    ptr = own;
    disposed = false;
    isDataOwner = true;
  }
  
  internal unsafe NativeScanMapStateBase (NativeApi.ScanMapState * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
    ptr = own;
    disposed = false;
    this.isDataOwner = isDataOwner;
  }
  
  internal bool IsDataOwner {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return isDataOwner;
    }
  }
  
  protected void AssertDisposed () {
    if (disposed) throw new System.ObjectDisposedException(GetType().Name);
    System.GC.KeepAlive(this);
  }
  
  internal unsafe NativeApi.ScanMapState * GetNativePtr () {
    AssertDisposed();
    return ptr;
  }
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal unsafe NativeApi.ScanMapState * GetNativeRef () {
    AssertDisposed();
    return ptr;
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public unsafe System.IntPtr Handle {
    get {
      AssertDisposed();
      System.IntPtr __returnVal = new System.IntPtr(ptr);
      System.IntPtr __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public bool IsDisposed {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return disposed;
    }
  }

  /// <summary>
  /// Both branches call ctg(); only the disposing branch sets the disposed flag first.
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      disposed = true;
      ctg();
    }
    else
    {
      ctg();
    }

  }

  public void Dispose() {
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }

}
/// <summary>
/// Forwards each constructor to NativeScanMapStateBase unchanged.
/// </summary>
public abstract class ScanMapStateBase : NativeScanMapStateBase
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public ScanMapStateBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {}
  
  internal unsafe ScanMapStateBase (NativeApi.ScanMapState * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {}
  
  internal unsafe ScanMapStateBase (NativeApi.ScanMapState * own) : base(own) {}
}
public partial class ScanMapState : BravaRex.ScanMapStateBase
{
  

  /// <summary>
  /// Companion scan map disposed by this class's Dispose override after the base release.
  /// </summary>
  private readonly BravaRex.ScanMap m_scanMap;
  /// <summary>
  /// Has an empty body; calling it changes nothing.
  /// </summary>
  public void NoOp () {
  }

  /// <summary>
  /// When disposing, the inner finally runs base.Dispose(true) first, and the outer finally then
  /// disposes m_scanMap even if the base call throws. The early return skips the trailing
  /// base.Dispose(false).
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      try
      {
        try
        {
          return;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      finally
      {
        ((System.IDisposable)m_scanMap).Dispose();
      }

    }
    // Reached only when disposing is false, and then m_scanMap is left alone.
    base.Dispose(false);
  }

}
/// <summary>
/// Segment between two Point3D endpoints, compared by its endpoint values.
/// </summary>
[System.Diagnostics.DebuggerDisplay("X1={X1}, Y1={Y1}, Z1={Z1}, X2={X2}, Y2={Y2}")]
public class Segment3D
{
  private BravaRex.Point3D m_point1;
  private BravaRex.Point3D m_point2;
  
  /// <summary>
  /// Stores the endpoints in the given order; that order matters for Equals.
  /// </summary>
  public Segment3D(BravaRex.Point3D point1, BravaRex.Point3D point2) {
    m_point1 = point1;
    m_point2 = point2;
  }
  
  
/// <summary>
/// A null lhs matches only a null rhs; otherwise the instance Equals decides.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool Equals (BravaRex.Segment3D lhs, BravaRex.Segment3D rhs) {
  return lhs == null ? rhs == null : lhs.Equals(rhs);
}

  
  /// <summary>
  /// Order-sensitive: segment (A,B) does not equal segment (B,A), because point1 is compared only
  /// with point1 and point2 only with point2.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public bool Equals(BravaRex.Segment3D other) {
    if (other == null) return false;
    bool __returnVal = m_point1.Equals(other.m_point1) && m_point2.Equals(other.m_point2);
    bool __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    return __returnValCopy;
  }
  
  
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object obj) {
    if (obj == null) return false;
    System.Type otherType = obj.GetType();
    if (GetType() != otherType) return false;
    return this.Equals((BravaRex.Segment3D)obj);
  }
  
  
  /// <summary>
  /// XOR is symmetric, so (A,B) and (B,A) hash the same even though they compare unequal. Two equal
  /// endpoints give a hash of zero.
  /// </summary>
  public override int GetHashCode() {
    int __returnVal = m_point2.GetHashCode() ^ m_point1.GetHashCode();
    int __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    return __returnValCopy;
  }

  /// <summary>
  /// Write-only; endpoint coordinates are read back through X1 to Z2.
  /// </summary>
  public BravaRex.Point3D Point1 {
    set {
      m_point1 = value;
    }
  }

  public BravaRex.Point3D Point2 {
    set {
      m_point2 = value;
    }
  }

  /// <summary>
  /// X1, Y1 and Z1 read from the first endpoint; X2, Y2 and Z2 read from the second.
  /// </summary>
  public float X1 {
    get {
      float __returnVal = m_point1.X;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public float X2 {
    get {
      float __returnVal = m_point2.X;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public float Y1 {
    get {
      float __returnVal = m_point1.Y;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public float Y2 {
    get {
      float __returnVal = m_point2.Y;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public float Z1 {
    get {
      float __returnVal = m_point1.Z;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public float Z2 {
    get {
      float __returnVal = m_point2.Z;
      float __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  /// <summary>
  /// Takes over both endpoint fields from rhs and keeps no other state.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public void op_Assign (BravaRex.Segment3D rhs) {
    m_point1 = rhs.m_point1;
    m_point2 = rhs.m_point2;
  }
}
[System.Diagnostics.DebuggerDisplay("Width={Width}, IsDefault={IsDefault}")]
public partial struct SegmentFittingField
{
  /// <summary>
  /// Axis segment plus a width; the struct holds no other state.
  /// </summary>
  private BravaRex.Segment2D m_axis;
  private float m_width;
  
  /// <summary>
  /// Stores axis and width as given, with no range check on width.
  /// </summary>
  public SegmentFittingField(BravaRex.Segment2D axis, float width) {
    m_axis = axis;
    m_width = width;
  }
  
  
/// <summary>
/// A struct cannot be null, so this goes straight to the instance Equals.
/// </summary>
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool Equals (BravaRex.SegmentFittingField lhs, BravaRex.SegmentFittingField rhs) {
  return lhs.Equals(rhs);
}

  
  /// <summary>
  /// Uses float.Equals for width, so two fields whose widths are both NaN compare equal here.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public bool Equals(BravaRex.SegmentFittingField other) {
    bool __returnVal = m_axis.Equals(other.m_axis) && m_width.Equals(other.m_width);
    bool __returnValCopy = __returnVal;
    return __returnValCopy;
  }
  
  
  /// <summary>
  /// Rejects any other boxed type before unboxing, so the cast cannot fail.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object obj) {
    if (obj == null) return false;
    System.Type otherType = obj.GetType();
    if (GetType() != otherType) return false;
    return this.Equals((BravaRex.SegmentFittingField)obj);
  }
  
  
  /// <summary>
  /// XOR of the axis and width hashes; equal fields give equal hashes.
  /// </summary>
  public override int GetHashCode() {
    int __returnVal = m_axis.GetHashCode() ^ m_width.GetHashCode();
    int __returnValCopy = __returnVal;
    return __returnValCopy;
  }

  /// <summary>
  /// Formats as axis then width, for example "&lt;axis&gt;, 2.5", using the current culture's
  /// number format.
  /// </summary>
  public override string ToString() {
    return string.Format("{0}, {1}", Axis, Width);
  }

  public BravaRex.Segment2D Axis {
    get {
      return m_axis;
    }
    set {
      m_axis = value;
    }
  }

  /// <summary>
  /// Compares this value with Default through Equals, so NaN widths are handled as Equals handles
  /// them.
  /// </summary>
  public bool IsDefault {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      bool __returnVal = this.Equals(Default);
      bool __returnValCopy = __returnVal;
      return __returnValCopy;
    }
  }

  public float Width {
    get {
      return m_width;
    }
    set {
      m_width = value;
    }
  }

  /// <summary>
  /// Uses == on the float, so a NaN width makes this false even where Equals returns true.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool operator == (BravaRex.SegmentFittingField lhs, BravaRex.SegmentFittingField rhs) {
    bool __returnVal = lhs.m_axis == rhs.m_axis && lhs.m_width == rhs.m_width;
    return __returnVal;
  }
  
  /// <summary>
  /// Defined as the negation of ==, so it follows the same NaN rule.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool operator != (BravaRex.SegmentFittingField lhs, BravaRex.SegmentFittingField rhs) {
    return !(lhs == rhs);
  }
  
}
/// <summary>
/// Same ownership and disposal scheme as NativeScanMapBase, applied to a native SegmentFittingMap.
/// </summary>
public abstract class NativeSegmentFittingMapBase : System.IDisposable
{
  private unsafe NativeApi.SegmentFittingMap * ptr;
  private bool disposed;
  private bool isDataOwner;

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public NativeSegmentFittingMapBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
    unsafe
    {
      System.IntPtr __localCopy = ptr;
      this.ptr = (NativeApi.SegmentFittingMap *)__localCopy.ToPointer();
      disposed = false;
      isDataOwner = ownData;
    }
  }
  
  internal unsafe NativeSegmentFittingMapBase (NativeApi.SegmentFittingMap * own) {
    ptr = own;
    disposed = false;
    isDataOwner = true;
  }
  
  internal unsafe NativeSegmentFittingMapBase (NativeApi.SegmentFittingMap * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
    ptr = own;
    disposed = false;
    this.isDataOwner = isDataOwner;
  }
  
  internal bool IsDataOwner {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return isDataOwner;
    }
  }
  
  /// <summary>
  /// The pointer is cast to FittingMap for Module1.DestructFittingMap and then freed with the same
  /// constant that SetPtr uses.
  /// </summary>
  private void ReleaseNative () {
    unsafe
    {
      NativeApi.SegmentFittingMap * owned;
      NativeApi.SegmentFittingMap * ptr_local = ptr;
      if (ptr_local != null && isDataOwner)
      {
        owned = ptr_local;
        Module1.DestructFittingMap(((NativeApi.FittingMap *) owned));
        Module1.delete(owned, 24);
      }
      ptr = ((NativeApi.SegmentFittingMap *) 0);
    }
  }
  
  protected void AssertDisposed () {
    if (disposed) throw new System.ObjectDisposedException(GetType().Name);
    System.GC.KeepAlive(this);
  }
  
  /// <summary>
  /// Swaps in new_ptr. The old object is destroyed only when it was owned, differs from new_ptr and
  /// is non-null.
  /// </summary>
  internal unsafe void SetPtr(NativeApi.SegmentFittingMap * new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
    AssertDisposed();
    NativeApi.SegmentFittingMap * delete_test = ptr;
    ptr = new_ptr;
    // The null test sits inside this branch; the result matches the single combined check in the
    // scan map wrapper.
    if (isDataOwner && delete_test != new_ptr)
    {
      NativeApi.SegmentFittingMap * ptr_local = delete_test;
      if (ptr_local != null)
      {
        Module1.DestructFittingMap(((NativeApi.FittingMap *) ptr_local));
        Module1.delete(ptr_local, 24);
      }
    }
    isDataOwner = owner;
  }
  
  internal unsafe NativeApi.SegmentFittingMap * GetNativePtr () {
    AssertDisposed();
    return ptr;
  }
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal unsafe NativeApi.SegmentFittingMap * GetNativeRef () {
    AssertDisposed();
    return ptr;
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public unsafe System.IntPtr Handle {
    get {
      AssertDisposed();
      System.IntPtr __returnVal = new System.IntPtr(ptr);
      System.IntPtr __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public bool IsDisposed {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return disposed;
    }
  }

  /// <summary>
  /// Sets the disposed flag only when disposing, then releases in both cases.
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      disposed = true;
      ReleaseNative();
    }
    else
    {
      ReleaseNative();
    }

  }

  public void Dispose() {
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }

}
/// <summary>
/// Forwards each constructor to NativeSegmentFittingMapBase unchanged.
/// </summary>
public abstract class SegmentFittingMapBase : NativeSegmentFittingMapBase
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public SegmentFittingMapBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {}
  
  internal unsafe SegmentFittingMapBase (NativeApi.SegmentFittingMap * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {}
  
  internal unsafe SegmentFittingMapBase (NativeApi.SegmentFittingMap * own) : base(own) {}
}
public partial class SegmentFittingMap : BravaRex.SegmentFittingMapBase
{
  

  /// <summary>
  /// Companion fitting map disposed after the base release in Dispose.
  /// </summary>
  private readonly BravaRex.FittingMap m_fittingMap;
  public void NoOp () {
  }

  /// <summary>
  /// Same order as ScanMapState: base.Dispose(true) runs, then m_fittingMap is disposed. The
  /// null-conditional call lets a null companion be skipped.
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      try
      {
        try
        {
          return;
        }
        finally
        {
          base.Dispose(true);
        }
      }
      finally
      {
        ((System.IDisposable)m_fittingMap)?.Dispose();
      }

    }
    // Runs only when disposing is false, and then the companion is not touched.
    base.Dispose(false);
  }

}
/// <summary>
/// Identifies a model by directory, optional device kind and device index.
/// </summary>
[System.Diagnostics.DebuggerDisplay("ModelDirectory={ModelDirectory}, DeviceType={DeviceType}, DeviceIndex={DeviceIndex}")]
public class SegmentInstancesModelId
{
  private string m_modelDirectory;
  private DeviceKind? m_deviceType;
  private int m_deviceIndex;
  
  /// <summary>
  /// Stores the values as given; deviceType may be null.
  /// </summary>
  public SegmentInstancesModelId(string modelDirectory, DeviceKind? deviceType, int deviceIndex) {
    m_modelDirectory = modelDirectory;
    m_deviceType = deviceType;
    m_deviceIndex = deviceIndex;
  }
  
  
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool Equals (BravaRex.SegmentInstancesModelId lhs, BravaRex.SegmentInstancesModelId rhs) {
  return lhs == null ? rhs == null : lhs.Equals(rhs);
}

  
  /// <summary>
  /// The string comparison is ordinal and case-sensitive, and a null device type equals only
  /// another null.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public bool Equals(BravaRex.SegmentInstancesModelId other) {
    if (other == null) return false;
    bool __returnVal = m_modelDirectory.Equals(other.m_modelDirectory) && m_deviceType.Equals(other.m_deviceType) && m_deviceIndex.Equals(other.m_deviceIndex);
    bool __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    return __returnValCopy;
  }
  
  
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object obj) {
    if (obj == null) return false;
    System.Type otherType = obj.GetType();
    if (GetType() != otherType)
    {
      System.GC.KeepAlive(this);
      return false;
    }
    return this.Equals((BravaRex.SegmentInstancesModelId)obj);
  }
  
  
  /// <summary>
  /// XOR of all three field hashes, so equal ids hash equal.
  /// </summary>
  public override int GetHashCode() {
    int __returnVal = m_deviceIndex.GetHashCode() ^ (m_modelDirectory.GetHashCode() ^ m_deviceType.GetHashCode());
    int __returnValCopy = __returnVal;
    System.GC.KeepAlive(this);
    return __returnValCopy;
  }

  /// <summary>
  /// Write-only setters; the fields are read only by equality, hashing and op_Assign.
  /// </summary>
  public int DeviceIndex {
    set {
      m_deviceIndex = value;
    }
  }

  public DeviceKind? DeviceType {
    set {
      m_deviceType = value;
    }
  }

  public string ModelDirectory {
    set {
      m_modelDirectory = value;
    }
  }

  /// <summary>
  /// Takes over all three fields from rhs.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public void op_Assign (BravaRex.SegmentInstancesModelId rhs) {
    m_modelDirectory = rhs.m_modelDirectory;
    m_deviceType = rhs.m_deviceType;
    m_deviceIndex = rhs.m_deviceIndex;
  }
}
[System.Diagnostics.DebuggerDisplay("Width={Width}, IsDefault={IsDefault}")]
public partial struct SegmentScanField
{
  /// <summary>
  /// Same layout and rules as SegmentFittingField: an axis segment and a width.
  /// </summary>
  private BravaRex.Segment2D m_axis;
  private float m_width;
  
  public SegmentScanField(BravaRex.Segment2D axis, float width) {
    m_axis = axis;
    m_width = width;
  }
  
  
[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
public static bool Equals (BravaRex.SegmentScanField lhs, BravaRex.SegmentScanField rhs) {
  return lhs.Equals(rhs);
}

  
  /// <summary>
  /// float.Equals makes two NaN widths equal here, unlike operator ==.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public bool Equals(BravaRex.SegmentScanField other) {
    bool __returnVal = m_axis.Equals(other.m_axis) && m_width.Equals(other.m_width);
    bool __returnValCopy = __returnVal;
    return __returnValCopy;
  }
  
  
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public override bool Equals(object obj) {
    if (obj == null) return false;
    System.Type otherType = obj.GetType();
    if (GetType() != otherType) return false;
    return this.Equals((BravaRex.SegmentScanField)obj);
  }
  
  
  public override int GetHashCode() {
    int __returnVal = m_axis.GetHashCode() ^ m_width.GetHashCode();
    int __returnValCopy = __returnVal;
    return __returnValCopy;
  }

  public override string ToString() {
    return string.Format("{0}, {1}", Axis, Width);
  }

  public BravaRex.Segment2D Axis {
    get {
      return m_axis;
    }
    set {
      m_axis = value;
    }
  }

  /// <summary>
  /// True when this value equals Default under Equals.
  /// </summary>
  public bool IsDefault {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      bool __returnVal = this.Equals(Default);
      bool __returnValCopy = __returnVal;
      return __returnValCopy;
    }
  }

  public float Width {
    get {
      return m_width;
    }
    set {
      m_width = value;
    }
  }

  /// <summary>
  /// Float == on width, so a NaN width makes the result false.
  /// </summary>
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool operator == (BravaRex.SegmentScanField lhs, BravaRex.SegmentScanField rhs) {
    bool __returnVal = lhs.m_axis == rhs.m_axis && lhs.m_width == rhs.m_width;
    return __returnVal;
  }
  
  [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
  public static bool operator != (BravaRex.SegmentScanField lhs, BravaRex.SegmentScanField rhs) {
    return !(lhs == rhs);
  }
  
}
/// <summary>
/// Same pointer, disposed and ownership scheme as the other native wrappers, here for a
/// ShapeRegion.
/// </summary>
public abstract class NativeShapeRegionBase : System.IDisposable
{
  private unsafe NativeApi.ShapeRegion * ptr;
  private bool disposed;
  private bool isDataOwner;

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public NativeShapeRegionBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) {
    unsafe
    {
      System.IntPtr __localCopy = ptr;
      this.ptr = (NativeApi.ShapeRegion *)__localCopy.ToPointer();
      disposed = false;
      isDataOwner = ownData;
    }
  }
  
  internal unsafe NativeShapeRegionBase (NativeApi.ShapeRegion * own) {
    ptr = own;
    disposed = false;
    isDataOwner = true;
  }
  
  internal unsafe NativeShapeRegionBase (NativeApi.ShapeRegion * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) {
    ptr = own;
    disposed = false;
    this.isDataOwner = isDataOwner;
  }
  
  internal bool IsDataOwner {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return isDataOwner;
    }
  }
  
  /// <summary>
  /// An owned, non-null region is passed to Module1.arf and then freed with the same constant as
  /// SetPtr; the pointer is cleared afterwards in every case.
  /// </summary>
  private void ReleaseNative () {
    unsafe
    {
      NativeApi.ShapeRegion * owned;
      NativeApi.ShapeRegion * ptr_local = ptr;
      if (ptr_local != null && isDataOwner)
      {
        owned = ptr_local;
        Module1.arf(owned);
        Module1.delete(owned, 32);
      }
      ptr = ((NativeApi.ShapeRegion *) 0);
    }
  }
  
  protected void AssertDisposed () {
    if (disposed) throw new System.ObjectDisposedException(GetType().Name);
    System.GC.KeepAlive(this);
  }
  
  /// <summary>
  /// The old region is destroyed only if owned, non-null and different from new_ptr; ownership is
  /// then set to owner.
  /// </summary>
  internal unsafe void SetPtr(NativeApi.ShapeRegion * new_ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owner) {
    AssertDisposed();
    NativeApi.ShapeRegion * delete_test = ptr;
    ptr = new_ptr;
    if (isDataOwner && delete_test != new_ptr && delete_test != null)
    {
      Module1.arf(delete_test);
      Module1.delete(delete_test, 32);
    }
    isDataOwner = owner;
  }
  
  internal unsafe NativeApi.ShapeRegion * GetNativePtr () {
    AssertDisposed();
    return ptr;
  }
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  internal unsafe NativeApi.ShapeRegion * GetNativeRef () {
    AssertDisposed();
    return ptr;
  }

  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public unsafe System.IntPtr Handle {
    get {
      AssertDisposed();
      System.IntPtr __returnVal = new System.IntPtr(ptr);
      System.IntPtr __returnValCopy = __returnVal;
      System.GC.KeepAlive(this);
      return __returnValCopy;
    }
  }

  public bool IsDisposed {
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    get {
      return disposed;
    }
  }

  /// <summary>
  /// The disposing path sets the flag before releasing; the other path releases without marking the
  /// object disposed.
  /// </summary>
  [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
    if (disposing)
    {
      disposed = true;
      ReleaseNative();
    }
    else
    {
      ReleaseNative();
    }

  }

  public void Dispose() {
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
    System.GC.KeepAlive(this);
  }

}
/// <summary>
/// Forwards each constructor to NativeShapeRegionBase unchanged.
/// </summary>
public abstract class ShapeRegionBase : NativeShapeRegionBase
{
  [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public ShapeRegionBase (System.IntPtr ptr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool ownData) : base(ptr, ownData) {}
  
  internal unsafe ShapeRegionBase (NativeApi.ShapeRegion * own, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isDataOwner) : base(own, isDataOwner) {}
  
  internal unsafe ShapeRegionBase (NativeApi.ShapeRegion * own) : base(own) {}
}
}
