using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
/// <summary>
/// Axial rectangle (based on angle zero) with the specified center and width and height.
/// 
/// This is a Value Type (C++/CLI struct), meaning that copies are made when it is 
/// passed as a value-type parameter. If a copy is expensive and you don't want to
/// make one, pass it as a "const ref" instead. Note that all data members in this
/// class are Value Types, copies are "deep".
/// </summary>
/// <preliminary/>
[DebuggerDisplay("Angle={Angle}, Width={Width}, Height={Height}, X={X}, Y={Y}")]
public partial struct Rectangle2D
{
    // data members

    private Point2D m_origin;

    private float m_angle;

    private float m_width;

    private float m_height;

    // static method

    /// <summary>
    /// Determines whether the specified value type instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first value to compare.</param>
    /// <param name="rhs">The second value to compare.</param>
    /// <returns>true if the values are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Rectangle2D lhs, Rectangle2D rhs)
    {
        return lhs.Equals(rhs);
    }

    /// <summary>
    /// Indicates whether the current value type is equal to another value type of the same type.
    /// </summary>
    /// <param name="other">A value to compare with this object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Rectangle2D other)
    {
        // The float fields use Equals, under which NaN equals NaN. The == operator below uses
        // ordinary comparison, under which NaN never equals itself, so the two can disagree.
        return (((((m_origin.Equals(other.m_origin) == true) 
                        && (m_angle.Equals(other.m_angle) == true)) 
                            && (m_width.Equals(other.m_width) == true)) 
                                && (m_height.Equals(other.m_height) == true)));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            return false;
        }
        return this.Equals((Rectangle2D)(obj));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        int retval;
        float angle;
        float width;
        float height;
        angle = m_angle;
        width = m_width;
        height = m_height;
        // An XOR of the field hashes. Identical fields cancel, so for example a width equal to the
        // height contributes nothing.
        retval = ((m_origin.GetHashCode() ^ height.GetHashCode() ^ width.GetHashCode()) ^ angle.GetHashCode());
        return retval;
    }

    /// <summary>
    /// Returns a String that represents the values in this value type.
    /// </summary>
    /// <returns>A System.String that represents the current value.</returns>
    public override string ToString()
    {
        float angle;
        float width;
        float height;
        angle = m_angle;
        width = m_width;
        height = m_height;
        // The origin is printed whole first and then again as separate X and Y values. Field order
        // in the output is origin, angle, width, height, X, Y.
        return String.Format("{0}, {1}, {2}, {3}, {4}, {5}", m_origin, angle, width, height, m_origin.X, m_origin.Y);
    }

    /// <summary>
    /// The rotational angle (in radians) of the center of the rectangle.
    /// </summary>
    public float Angle
    {
        get
        {
            return m_angle;
        }
        set
        {
            m_angle = value;
        }
    }

    /// <summary>
    /// The height of the rectangle.
    /// </summary>
    public float Height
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

    /// <summary>
    /// Additional property to determine whether this object is set to all default values.
    /// </summary>
    /// <returns>Returns whether this object is set to default values.</returns>
    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // Compares against the type's Default value with Equals, so NaN fields count as
            // matching a NaN default.
            return this.Equals(Default);
        }
    }

    /// <summary>
    /// 2D coordinates of the center of the rectangle.
    /// </summary>
    public Point2D Origin
    {
        get
        {
            return m_origin;
        }
        set
        {
            m_origin = value;
        }
    }

    /// <summary>
    /// The width of the rectangle.
    /// </summary>
    public float Width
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

    /// <summary>
    /// X coordinate of the center of the rectangle.
    /// </summary>
    public float X
    {
        get
        {
            return m_origin.X;
        }
    }

    /// <summary>
    /// Y coordinate of the center of the rectangle.
    /// </summary>
    public float Y
    {
        get
        {
            return m_origin.Y;
        }
    }

    // operator overloads
 
    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(Rectangle2D lhs, Rectangle2D rhs)
    {
        // Ordinary float comparison here means a rectangle holding NaN is never == to itself.
        return ((((lhs.m_origin == rhs.m_origin) && (lhs.m_angle == rhs.m_angle)) && (lhs.m_width == 
            rhs.m_width)) && (lhs.m_height == rhs.m_height));
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered inequal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(Rectangle2D lhs, Rectangle2D rhs)
    {
        return ((lhs == rhs) == false);
    }
}

/// <summary>
/// Class defining all aspects of a barcode.
/// </summary>
/// <remarks>
/// This is a Reference Type (C++/CLI ref class), meaning that reference copies are made when it is 
/// passed as a value-type parameter. This is usually what you want. An actual copy of an instance of
/// this object is made by simply instantiating a new instance and passing it into a method that takes
/// it as the specified parameter.
/// </remarks>
[DebuggerDisplay("Text={Text}")]
public partial class Barcode
{
    // data members

    private Rectangle2D m_position;

    private string m_text;

    private BarcodeFormat m_format;

    private Polarity m_polarity;

    /// <summary>
    /// Constructor initializing the object from specified values.
    /// </summary>
    /// <param name="position">The position member.</param>
    /// <param name="text">The text member.</param>
    /// <param name="format">The format member.</param>
    /// <param name="polarity">The polarity member.</param>
    public Barcode(Rectangle2D position, string text, BarcodeFormat format, Polarity polarity)
    {
        m_position = position;
        m_text = text;
        m_format = format;
        m_polarity = polarity;
    }

    // static method

    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first object to compare.</param>
    /// <param name="rhs">The second object to compare.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If both objects are null references, the method returns true.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(Barcode lhs, Barcode rhs)
    {
        return lhs != null ? lhs.Equals(rhs) : rhs == null;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(Barcode other)
    {
        if (other == null)
        {
            return false;
        }
        // A null text throws NullReferenceException here, because string.Equals is called on this
        // instance's field. The enums are boxed and compared by value.
        bool __local_return__ = (((m_position.Equals(other.m_position) 
                        && m_text.Equals(other.m_text)) && m_format.Equals(other.m_format)) 
                            && m_polarity.Equals(other.m_polarity));
        GC.KeepAlive(this);
        return __local_return__;
    }

    /// <summary>
    /// Determines whether the specified object instance is considered equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If the passed object is null, the method returns false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            GC.KeepAlive(this);
            return false;
        }
        return this.Equals((Barcode)(obj));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        int retval;
        // A null text also throws here. Because of the XOR, equal format and polarity hash values
        // cancel each other out.
        retval = (((m_position.GetHashCode() ^ m_text.GetHashCode() 
                        ^ m_format.GetHashCode() ^ m_polarity.GetHashCode())));
        GC.KeepAlive(this);
        return retval;
    }

    /// <summary>
    /// The format of the barcode.
    /// </summary>
    public BarcodeFormat Format
    {
        set
        {
            m_format = value;
        }
    }

    /// <summary>
    /// The polarity of the barcode.
    /// </summary>
    public Polarity Polarity
    {
        set
        {
            m_polarity = value;
        }
    }

    /// <summary>
    /// The position of the barcode.
    /// </summary>
    public Rectangle2D Position
    {
        set
        {
            m_position = value;
        }
    }

    /// <summary>
    /// The text of the barcode.
    /// </summary>
    public string Text
    {
        set
        {
            m_text = value;
        }
    }

    /// <summary>
    /// Assignment operator.
    /// </summary>
    /// <param name="rhs">Value to be assigned to this object.</param>
    [System.Runtime.CompilerServices.SpecialName]
    public void op_Assign(Barcode rhs)
    {
        // The string reference is shared rather than copied; strings are immutable, so both
        // objects stay independent.
        m_position = rhs.m_position;
        m_text = rhs.m_text;
        m_format = rhs.m_format;
        m_polarity = rhs.m_polarity;
    }
}

/// <summary>
/// Class defining BarcodeDetectionParams parameters, which controls how barcodes are detected in an image.
/// </summary>
/// <remarks>
/// This is a Value Type (C++/CLI struct), meaning that copies are made when it is 
/// passed as a value-type parameter. If a copy is expensive and you don't want to
/// make one, pass it as a "const ref" instead. Note that all data members in this
/// class are Value Types, copies are "deep".
/// </remarks>
/// <preliminary/>
[DebuggerDisplay("ReadingScanCount={ReadingScanCount}, ScanWidth={ScanWidth}, MinEdgeStrength={MinEdgeStrength}, IsDefault={IsDefault}")]
public partial struct BarcodeDetectionParams
{
    // data members

    private int m_readingScanCount;

    private int m_scanWidth;

    private float m_minEdgeStrength;

    /// <summary>
    /// Constructor initializing the object from specified values.
    /// </summary>
    /// <param name="readingScanCount">The readingScanCount member.</param>
    /// <param name="scanWidth">The scanWidth member.</param>
    /// <param name="minEdgeStrength">The minEdgeStrength member.</param>
    public BarcodeDetectionParams(int readingScanCount, int scanWidth, float minEdgeStrength)
    {
        m_readingScanCount = readingScanCount;
        m_scanWidth = scanWidth;
        m_minEdgeStrength = minEdgeStrength;
    }

    // static method

    /// <summary>
    /// Determines whether the specified value type instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first value to compare.</param>
    /// <param name="rhs">The second value to compare.</param>
    /// <returns>true if the values are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(BarcodeDetectionParams lhs, BarcodeDetectionParams rhs)
    {
        return lhs.Equals(rhs);
    }

    /// <summary>
    /// Indicates whether the current value type is equal to another value type of the same type.
    /// </summary>
    /// <param name="other">A value to compare with this object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(BarcodeDetectionParams other)
    {
        // Float Equals treats NaN as equal to NaN, while the == operator below does not.
        return (((m_readingScanCount.Equals(other.m_readingScanCount) == true) 
                        && (m_scanWidth.Equals(other.m_scanWidth) == true)) 
                            && (m_minEdgeStrength.Equals(other.m_minEdgeStrength) == true));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            return false;
        }
        return this.Equals((BarcodeDetectionParams)(obj));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        int retval;
        float minEdgeStrength;
        int scanWidth;
        int readingScanCount;
        minEdgeStrength = m_minEdgeStrength;
        scanWidth = m_scanWidth;
        readingScanCount = m_readingScanCount;
        // Example: a readingScanCount of 5 and a scanWidth of 5 have equal hashes, which cancel,
        // leaving only the edge-strength hash.
        retval = (readingScanCount.GetHashCode() ^ scanWidth.GetHashCode() ^ minEdgeStrength.GetHashCode());
        return retval;
    }

    /// <summary>
    /// Returns a String that represents the values in this value type.
    /// </summary>
    /// <returns>A System.String that represents the current value.</returns>
    public override string ToString()
    {
        float minEdgeStrength;
        int scanWidth;
        int readingScanCount;
        minEdgeStrength = m_minEdgeStrength;
        scanWidth = m_scanWidth;
        readingScanCount = m_readingScanCount;
        return String.Format("{0}, {1}, {2}", readingScanCount, scanWidth, minEdgeStrength);
    }

    /// <summary>
    /// Additional property to determine whether this object is set to all default values.
    /// </summary>
    /// <returns>Returns whether this object is set to default values.</returns>
    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // True only when every field matches Default.
            return this.Equals(Default);
        }
    }

    /// <summary>
    /// The minimum a decoder must confirm between 2 gray levels in a scanline before decoding the digitized pattern.
    /// </summary>
    public float MinEdgeStrength
    {
        set
        {
            m_minEdgeStrength = value;
        }
    }

    /// <summary>
    /// Number of scanlines that a barcode decoder will analyze while deciding which gray levels to use as the bright bar threshold.
    /// </summary>
    public int ReadingScanCount
    {
        set
        {
            m_readingScanCount = value;
        }
    }

    /// <summary>
    /// Number of scanlines that read one pass from one side to the other side of an image.
    /// </summary>
    public int ScanWidth
    {
        set
        {
            m_scanWidth = value;
        }
    }

    // operator overloads
 
    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(BarcodeDetectionParams lhs, BarcodeDetectionParams rhs)
    {
        return (((lhs.m_readingScanCount == rhs.m_readingScanCount) 
                        && (lhs.m_scanWidth == rhs.m_scanWidth)) 
                            && (lhs.m_minEdgeStrength == rhs.m_minEdgeStrength));
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered inequal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(BarcodeDetectionParams lhs, BarcodeDetectionParams rhs)
    {
        return ((lhs == rhs) == false);
    }
}

/// <summary>
/// Grading class produced by the decoder for one barcode.
/// </summary>
public abstract partial class NativeGradesObject : IDisposable
{
    /// <summary>
    /// Grades wrappers follow the same owner/borrower scheme as NativeObject, but for a different
    /// native type.
    /// </summary>
    private unsafe selriren.BarcodeGrades* ptr;
    private bool disposed;
    private bool isDataOwner;

    /// <summary>
    /// Assertion that this object is not disposed.
    /// </summary>
    /// <exception cref="System.ObjectDisposedException">Exception is thrown if object is disposed.</exception>
    protected void AssertDisposed()
    {
        if (disposed)
        {
            throw (new ObjectDisposedException(GetType().Name));
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Constructs an object wrapping the specified native object.
    /// </summary>
    /// <param name="ptr">The native object to be wrapped.</param>
    /// <param name="ownData">True if the new instance is to own the native data, False otherwise.
    /// Typically this should be false.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe NativeGradesObject(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        : this(((selriren.BarcodeGrades*)(ptr.ToPointer())), ownData)
    {
    }

    // non-static constructor
    internal unsafe NativeGradesObject(selriren.BarcodeGrades* own)
        : base()
    {
        ptr = own;
        disposed = false;
        isDataOwner = true;
    }

    // non-static constructor
    internal unsafe NativeGradesObject(selriren.BarcodeGrades* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        : base()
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

    internal unsafe selriren.BarcodeGrades* GetNativePtr()
    {
        AssertDisposed();
        return ptr;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal unsafe selriren.BarcodeGrades* GetNativeRef()
    {
        AssertDisposed();
        return ptr;
    }

    /// <summary>
    /// Returns a pointer to the underlying native C++ object.
    /// </summary>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public unsafe IntPtr Handle
    {
        get
        {
            AssertDisposed();
            IntPtr __local_return__ = new IntPtr(ptr);
            GC.KeepAlive(this);
            return __local_return__;
        }
    }

    /// <summary>
    /// Additional property to verify the disposed state.
    /// </summary>
    /// <returns>Returns the state of the disposed flag.</returns>
    public bool IsDisposed
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return disposed;
        }
    }

    /// <summary>
    /// Dispose(Boolean) - provide IDisposable semantics for this object
    /// 
    /// If disposing is true, we are inside an explicit call to Dispose(): the object is marked
    /// as disposed and the owned native object is released.
    /// If disposing is false, only the owned native object is released.
    /// </summary>
    /// <param name="disposing">True if the object is being disposed explicitly.</param>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Only the disposing path sets the flag; the finalizer path just releases the native data.
        if (disposing)
        {
            // Explicit Dispose() call.
            disposed = true;
            Release();
        }
        else
        {
            // Called by the .NET runtime garbage collector.
            Release();
        }
    }

    /// <summary>
    /// Release unmanaged resources.
    /// </summary>
    public void Dispose()
    {
        // The native object is released first, then finalization is suppressed so it is not
        // released twice.
        Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Grading class produced by the decoder for one barcode.
/// </summary>
public abstract class NativeGradesArcBase : NativeGradesObject
{
    // non-static constructor
    [EditorBrowsable(EditorBrowsableState.Never)]
    public NativeGradesArcBase(IntPtr ptr, [MarshalAs(UnmanagedType.U1)] bool ownData)
        : base(ptr, ownData)
    {
        // This class is abstract.
    }

    // non-static constructor
    internal unsafe NativeGradesArcBase(selriren.BarcodeGrades* own, [MarshalAs(UnmanagedType.U1)] bool isDataOwner)
        : base(own, isDataOwner)
    {
        // This class is abstract.
    }

    // non-static constructor
    internal unsafe NativeGradesArcBase(selriren.BarcodeGrades* own)
        : base(own)
    {
        // This class is abstract.
    }
}

/// <summary>
/// Grading class produced by the decoder for one barcode.
/// </summary>
public abstract class BarcodeGradesBase : NativeGradesArcBase
{
    // non-static constructor
    internal unsafe BarcodeGradesBase(selriren.BarcodeGrades* native) : base(native)
    {
        // This class is abstract.
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="other">The object to compare with the current object.</param>
    /// <returns>true if the specified System.Object instance is equal to the current instance; otherwise, false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public override unsafe bool Equals(object other)
    {
        AssertDisposed();
        if (other == null)
        {
            return false;
        }
        // Any grades wrapper is accepted, not only BarcodeGrades; the native comparison decides
        // the result.
        NativeGradesObject otherAsBase = other as NativeGradesObject;
        if (otherAsBase == null)
        {
            return false;
        }
        // Two empty wrappers are equal; an empty and a filled wrapper never are.
        if (((this.GetNativePtr() == null) && (otherAsBase.GetNativePtr() == null)))
        {
            GC.KeepAlive(this);
            return true;
        }
        if (((this.GetNativePtr() != null) && (otherAsBase.GetNativePtr() != null)))
        {
            bool __local_return__ = (NativeModule.TestBarcodeGradesEqual(this.GetNativeRef(), otherAsBase.GetNativeRef()));
            GC.KeepAlive(this);
            return __local_return__;
        }
        GC.KeepAlive(this);
        return false;
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    public override int GetHashCode()
    {
        AssertDisposed();
        int retval;
        // The hash uses only the type, which is consistent with content-based native equality but
        // puts every instance in the same bucket.
        retval = (GetType().GetHashCode());
        GC.KeepAlive(this);
        return retval;
    }
}

/// <summary>
/// Grading class produced by the decoder for one barcode.
/// </summary>
[DebuggerDisplay("OverallGrade={OverallGrade}, Decode={Decode}, Rmax={Rmax}, Rmin={Rmin}, GlobalThreshold={GlobalThreshold}")]
public partial class BarcodeGrades : BarcodeGradesBase
{
    /// <summary>
    /// Determines whether the specified object instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first object to compare.</param>
    /// <param name="rhs">The second object to compare.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If both objects are null references, the method returns true.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(BarcodeGrades lhs, BarcodeGrades rhs)
    {
        return lhs != null ? lhs.Equals(rhs) : rhs == null;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Equals(BarcodeGrades other)
    {
        AssertDisposed();
        if (other == null)
        {
            return false;
        }
        // Both wrappers are kept alive until the native comparison returns.
        bool __local_return__ = (NativeModule.TestBarcodeGradesEqual(this.GetNativeRef(), other.GetNativeRef()));
        GC.KeepAlive(this);
        GC.KeepAlive(other);
        GC.KeepAlive(this);
        return __local_return__;
    }

    /// <summary>
    /// Determines whether the specified object instance is considered equal to the current instance.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false. If the passed object is null, the method returns false.</returns>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        AssertDisposed();
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            GC.KeepAlive(this);
            return false;
        }
        return this.Equals((BarcodeGrades)(obj));
    }

    /// <summary>
    /// Assignment operator.
    /// </summary>
    /// <param name="rhs">Value to be assigned to this object.</param>
    /// <exception cref="ObjectDisposedException">The object instance is disposed.</exception>
    [System.Runtime.CompilerServices.SpecialName]
    public unsafe void op_Assign(BarcodeGrades rhs)
    {
        AssertDisposed();
        // Unlike the fitting-map version, the assign call takes the destination first and the
        // source second.
        if (rhs.IsDataOwner)
        {
            NativeModule.AssignBarcodeGrades(this.GetNativeRef(), rhs.GetNativeRef());
        }
        else
        {
            // Borrowing from a non-owning source drops this wrapper's ownership; a previously
            // owned object is released by SetPtr.
            SetPtr(rhs.GetNativePtr(), false);
        }
        GC.KeepAlive(this);
    }
}

/// <summary>
/// Grading diagnostic produced by the decoder for one barcode.
/// 
/// This is a Value Type (C++/CLI struct), meaning that copies are made when it is 
/// passed as a value-type parameter.
/// </summary>
[DebuggerDisplay("Description={Description}, IsDefault={IsDefault}")]
public partial struct BarcodeGradingDiagnostic
{
    // data members

    private BarcodeGradingError m_gradingError;

    private string m_description;

    /// <summary>
    /// Constructor initializing the object from specified values.
    /// </summary>
    /// <param name="gradingError">The gradingError member.</param>
    /// <param name="description">The description member.</param>
    public BarcodeGradingDiagnostic(BarcodeGradingError gradingError, string description)
    {
        m_gradingError = gradingError;
        m_description = description;
    }

    // static method

    /// <summary>
    /// Determines whether the specified value type instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first value to compare.</param>
    /// <param name="rhs">The second value to compare.</param>
    /// <returns>true if the values are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(BarcodeGradingDiagnostic lhs, BarcodeGradingDiagnostic rhs)
    {
        return lhs.Equals(rhs);
    }

    /// <summary>
    /// Indicates whether the current value type is equal to another value type of the same type.
    /// </summary>
    /// <param name="other">A value to compare with this object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(BarcodeGradingDiagnostic other)
    {
        // A null description on either side is compared as null; two null descriptions are equal.
        return ((m_gradingError.Equals(other.m_gradingError) == 
            true) && (string.Equals(m_description, other.m_description) == true));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            return false;
        }
        return this.Equals((BarcodeGradingDiagnostic)(obj));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        int retval;
        // A null description contributes zero, so a default instance can be hashed.
        retval = (m_gradingError.GetHashCode() ^ (m_description == null ? 0 : m_description.GetHashCode()));
        return retval;
    }

    /// <summary>
    /// Returns a String that represents the values in this value type.
    /// </summary>
    /// <returns>A System.String that represents the current value.</returns>
    public override string ToString()
    {
        string description;
        BarcodeGradingError gradingError;
        description = m_description;
        gradingError = m_gradingError;
        return String.Format("{0}, {1}", gradingError, description);
    }

    /// <summary>
    /// Additional description of the diagnostic.
    /// </summary>
    public string Description
    {
        set
        {
            m_description = value;
        }
    }

    /// <summary>
    /// Identification of the grading error.
    /// </summary>
    public BarcodeGradingError GradingError
    {
        set
        {
            m_gradingError = value;
        }
    }

    /// <summary>
    /// Additional property to determine whether this object is set to all default values.
    /// </summary>
    /// <returns>Returns whether this object is set to default values.</returns>
    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            // The default instance has a null description, which the equality check compares
            // as null.
            return this.Equals(Default);
        }
    }

    // operator overloads
 
    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(BarcodeGradingDiagnostic lhs, BarcodeGradingDiagnostic rhs)
    {
        // String == accepts null on both sides, so this operator works on default values.
        return ((lhs.m_gradingError == rhs.m_gradingError) && (lhs.m_description == rhs.m_description));
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered inequal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(BarcodeGradingDiagnostic lhs, BarcodeGradingDiagnostic rhs)
    {
        return ((lhs == rhs) == false);
    }
}

/// <summary>
/// Allowed length range of a barcode.
/// 
/// This is a Value Type (C++/CLI struct), meaning that copies are made when it is 
/// passed as a value-type parameter. If a copy is expensive and you don't want to
/// make one, pass it as a "const ref" instead. Note that all data members in this
/// class are Value Types, copies are "deep".
/// </summary>
/// <preliminary/>
[DebuggerDisplay("MinLength={MinLength}, MaxLength={MaxLength}, IsDefault={IsDefault}")]
public partial struct BarcodeLength
{
    // data members

    private int m_minLength;

    /// <summary>
    /// The minimum and maximum are stored as given; nothing enforces that the minimum does not
    /// exceed the maximum.
    /// </summary>
    private int m_maxLength;

    /// <summary>
    /// Constructor initializing the object from specified values.
    /// </summary>
    /// <param name="minLength">The minLength member.</param>
    /// <param name="maxLength">The maxLength member.</param>
    public BarcodeLength(int minLength, int maxLength)
    {
        m_minLength = minLength;
        m_maxLength = maxLength;
    }

    // static method

    /// <summary>
    /// Determines whether the specified value type instances are considered equal.
    /// </summary>
    /// <param name="lhs">The first value to compare.</param>
    /// <param name="rhs">The second value to compare.</param>
    /// <returns>true if the values are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool Equals(BarcodeLength lhs, BarcodeLength rhs)
    {
        return lhs.Equals(rhs);
    }

    /// <summary>
    /// Indicates whether the current value type is equal to another value type of the same type.
    /// </summary>
    /// <param name="other">A value to compare with this object.</param>
    /// <returns>true if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(BarcodeLength other)
    {
        return (((m_minLength.Equals(other.m_minLength) == true) 
                        && (m_maxLength.Equals(other.m_maxLength) == true)));
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current value.</param>
    /// <returns>true if the specified object is equal to the current instance; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (this.GetType() != obj.GetType())
        {
            return false;
        }
        return this.Equals((BarcodeLength)(obj));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    public override int GetHashCode()
    {
        int retval;
        int minLength;
        int maxLength;
        minLength = m_minLength;
        maxLength = m_maxLength;
        // XOR makes the hash symmetric, so (2, 5) and (5, 2) hash the same, and a range whose
        // minimum equals its maximum hashes to zero.
        retval = (minLength.GetHashCode() ^ maxLength.GetHashCode());
        return retval;
    }

    /// <summary>
    /// Returns a String that represents the values in this value type.
    /// </summary>
    /// <returns>A System.String that represents the current value.</returns>
    public override string ToString()
    {
        int maxLength;
        int minLength;
        maxLength = m_maxLength;
        minLength = m_minLength;
        // Printed as minimum, then maximum.
        return String.Format("{0}, {1}", minLength, maxLength);
    }

    /// <summary>
    /// Additional property to determine whether this object is set to all default values.
    /// </summary>
    /// <returns>Returns whether this object is set to default values.</returns>
    public bool IsDefault
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return this.Equals(Default);
        }
    }

    /// <summary>
    /// The maximum length of the particular parameter number representing a barcode.
    /// </summary>
    public int MaxLength
    {
        set
        {
            m_maxLength = value;
        }
    }

    /// <summary>
    /// The minimum length of the particular parameter number representing a barcode.
    /// </summary>
    public int MinLength
    {
        set
        {
            m_minLength = value;
        }
    }

    // operator overloads
 
    /// <summary>
    /// Equality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered equal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(BarcodeLength lhs, BarcodeLength rhs)
    {
        return ((lhs.m_minLength == rhs.m_minLength) && (lhs.m_maxLength == rhs.m_maxLength));
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    /// <param name="lhs">The left-hand side operand.</param>
    /// <param name="rhs">The right-hand side operand.</param>
    /// <returns>True if the objects are considered inequal; otherwise, false.</returns>
    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(BarcodeLength lhs, BarcodeLength rhs)
    {
        return ((lhs == rhs) == false);
    }
}

/// <summary>
/// Nullable string wrapping a native optional value.
/// </summary>
internal class NullableString : INullable<string>
{
    private unsafe NativeInterop.NativeBuffer* optional;
    private string obj;

    /// <summary>
    /// Verify whether this nullable type has a value
    /// </summary>
    public virtual bool HasValue
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get; private set;
    }

    /// <summary>
    /// Retrieves the value wrapped by the Nullable type
    /// </summary>
    public virtual string Value
    {
        get
        {
            // An empty value throws instead of returning null, so a caller must test HasValue
            // first.
            if (this.HasValue == false)
            {
                throw (new InvalidOperationException("Cannot get a value from an empty NullableRef"));
            }
            return obj;
        }
    }

    /// <summary>
    /// The underlying native optional value.
    /// </summary>
    public unsafe NativeInterop.NativeBuffer* NativeNullable
    {
        get
        {
            return optional;
        }
    }

    public virtual void Reset()
    {
    	obj = null;
    	HasValue = false;
    }

    public virtual void Reset(string newValue)
    {
    	obj = newValue;
    	HasValue = true;
    }
}
}
