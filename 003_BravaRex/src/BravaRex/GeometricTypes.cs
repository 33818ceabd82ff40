/*
 * Defines small records of settings and measured values: opening/closing radii, single ridge
 * points, 2D and 3D ridge scan settings, rings, optional value bounds, rotation limits and
 * sampling settings. Each type keeps private fields, filled by a constructor or by set-only
 * properties, and compares them field by field. The typed Equals does that comparison. The object
 * overload first rejects null and any other runtime type, and the static Equals forwards to the
 * typed one. Hash codes XOR the field hashes, so equal values always hash alike. Structs add ==/!=
 * operators, while classes add op_Assign, which overwrites an existing instance in place.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex {
  [StructLayout( LayoutKind.Sequential )]
  [DebuggerDisplay( "OpeningRadius={OpeningRadius}, ClosingRadius={ClosingRadius}, IsDefault={IsDefault}" )]
  public partial struct RegionProcessingParams {
    /// <summary>
    /// Within these members the fields are read only by equality, hashing and ToString; the public
    /// properties can only write them.
    /// </summary>
    KernelShape m_kernel;
    int m_openingRadius;
    int m_closingRadius;

    public RegionProcessingParams( KernelShape kernel, int openingRadius, int closingRadius ) {
      m_kernel = kernel;
      m_openingRadius = openingRadius;
      m_closingRadius = closingRadius;
    }

    /// <summary>
    /// Both arguments arrive as copies and the call forwards to the instance Equals, so this
    /// follows Equals semantics field by field rather than the == operator's.
    /// </summary>
    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( RegionProcessingParams lhs, RegionProcessingParams rhs ) {
      return lhs.Equals( rhs );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( RegionProcessingParams other ) {
      // Short-circuits at the first differing field, checking the kernel before either radius.
      return
        m_kernel.Equals( other.m_kernel ) &&
        m_openingRadius.Equals( other.m_openingRadius ) &&
        m_closingRadius.Equals( other.m_closingRadius );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      // Only a boxed value of this exact struct type reaches the unboxing cast; null or any other
      // type returns false first, so the cast cannot throw.
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( this.GetType() != objType ) return false;
      return Equals( (RegionProcessingParams)( obj ) );
    }

    public override int GetHashCode() {
      // XOR is symmetric and self-cancelling: opening 3 and closing 3 give 3 ^ 3 = 0, leaving only
      // the kernel's hash, and radii (2, 5) hash like (5, 2). Equal values still always produce
      // equal hashes.
      return m_openingRadius.GetHashCode() ^ m_kernel.GetHashCode() ^ m_closingRadius.GetHashCode();
    }

    public override string ToString() {
      // Prints kernel, opening and closing radius in field order, comma-separated; the kernel
      // prints through its own ToString.
      return string.Format( "{0}, {1}, {2}", m_kernel, m_openingRadius, m_closingRadius );
    }

    /// <summary>
    /// Setting a property changes only this struct value; copies made earlier, such as the
    /// arguments handed to the static Equals, keep their old fields.
    /// </summary>
    public int ClosingRadius {
      set {
        m_closingRadius = value;
      }
    }

    public bool IsDefault {
      [return: MarshalAs( UnmanagedType.U1 )]
      get {
        // Takes a copy of Default and compares with the typed Equals, so every field must match
        // Default for this to be true.
        var def = Default;
        return Equals( def );
      }
    }

    public KernelShape Kernel {
      set {
        m_kernel = value;
      }
    }

    public int OpeningRadius {
      set {
        m_openingRadius = value;
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( RegionProcessingParams lhs, RegionProcessingParams rhs ) {
      // Same three comparisons as the typed Equals, written with each field type's == operator.
      bool result = lhs.m_kernel == rhs.m_kernel && lhs.m_openingRadius == rhs.m_openingRadius &&
                    lhs.m_closingRadius == rhs.m_closingRadius;
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( RegionProcessingParams lhs, RegionProcessingParams rhs ) {
      // Defined as the negation of == so the two operators can never disagree.
      return !( lhs == rhs );
    }
  }

  [StructLayout( LayoutKind.Sequential )]
  [DebuggerDisplay( "Magnitude={Magnitude}, Position={Position}, IsDefault={IsDefault}" )]
  public partial struct Ridge1D {
    /// <summary>
    /// The point compares through Point2D's own Equals in the typed Equals and through its == in
    /// the operator.
    /// </summary>
    Point2D m_point;
    float m_magnitude;
    Polarity m_polarity;
    float m_position;

    public Ridge1D( Point2D point, float magnitude, Polarity polarity, float position ) {
      m_point = point;
      m_magnitude = magnitude;
      m_polarity = polarity;
      m_position = position;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( Ridge1D lhs, Ridge1D rhs ) {
      return lhs.Equals( rhs );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( Ridge1D other ) {
      // float.Equals treats two NaN magnitudes or positions as equal, so a ridge holding NaN still
      // equals a copy of itself here.
      return
        m_point.Equals( other.m_point ) &&
        m_magnitude.Equals( other.m_magnitude ) &&
        m_polarity.Equals( other.m_polarity ) &&
        m_position.Equals( other.m_position );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( this.GetType() != objType ) return false;
      return Equals( (Ridge1D)( obj ) );
    }

    public override int GetHashCode() {
      // XOR of four field hashes; like the other types, values that are equal field by field
      // always share a hash, though swapped or repeated values may collide.
      return m_magnitude.GetHashCode() ^ m_point.GetHashCode() ^ m_polarity.GetHashCode() ^ m_position.GetHashCode();
    }

    public override string ToString() {
      // Prints point, magnitude, polarity and position in that order, the point using Point2D's
      // ToString.
      return string.Format( "{0}, {1}, {2}, {3}", m_point, m_magnitude, m_polarity, m_position );
    }

    public bool IsDefault {
      [return: MarshalAs( UnmanagedType.U1 )]
      get {
        // Compares a copy of Default with the typed Equals, so NaN fields matching NaN in Default
        // still count as default.
        var def = Default;
        return Equals( def );
      }
    }

    public float Magnitude {
      set {
        m_magnitude = value;
      }
    }

    public Point2D Point {
      set {
        m_point = value;
      }
    }

    public Polarity Polarity {
      set {
        m_polarity = value;
      }
    }

    public float Position {
      set {
        m_position = value;
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( Ridge1D lhs, Ridge1D rhs ) {
      // Uses float ==, under which NaN never equals NaN. A ridge with a NaN magnitude or position
      // is therefore not == to itself, even though Equals and IsDefault treat it as equal.
      bool result = lhs.m_point == rhs.m_point && lhs.m_magnitude == rhs.m_magnitude &&
                    lhs.m_polarity == rhs.m_polarity && lhs.m_position == rhs.m_position;
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( Ridge1D lhs, Ridge1D rhs ) {
      return !( lhs == rhs );
    }
  }

  [DebuggerDisplay(
    "SmoothingStdDev={SmoothingStdDev}, RidgeWidth={RidgeWidth}, RidgeMargin={RidgeMargin}, MinMagnitude={MinMagnitude}" )
  ]
  public class RidgeScanParams {
    /// <summary>
    /// A reference type, so one instance may be shared by several holders, and op_Assign changes
    /// what all of them see.
    /// </summary>
    ProfileInterpolationMethod m_profileInterpolation;
    float m_smoothingStdDev;
    int m_ridgeWidth;
    int m_ridgeMargin;
    RidgeOperator m_ridgeOperator;
    float m_minMagnitude;
    Polarity m_ridgePolarity;

    public RidgeScanParams( ProfileInterpolationMethod profileInterpolation, float smoothingStdDev, int ridgeWidth,
      int ridgeMargin, RidgeOperator ridgeOperator, float minMagnitude, Polarity ridgePolarity ) {
      m_profileInterpolation = profileInterpolation;
      m_smoothingStdDev = smoothingStdDev;
      m_ridgeWidth = ridgeWidth;
      m_ridgeMargin = ridgeMargin;
      m_ridgeOperator = ridgeOperator;
      m_minMagnitude = minMagnitude;
      m_ridgePolarity = ridgePolarity;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( RidgeScanParams lhs, RidgeScanParams rhs ) {
      // Two nulls compare equal and a null left with a non-null right gives false. A non-null left
      // delegates to the instance Equals, which handles a null right.
      return ( lhs != null ) ? lhs.Equals( rhs ) : ( rhs == null );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( RidgeScanParams other ) {
      // A null argument returns false before any field of it is read.
      if( other == null ) return false;
      bool result =
        m_profileInterpolation.Equals( other.m_profileInterpolation ) &&
        m_smoothingStdDev.Equals( other.m_smoothingStdDev ) &&
        m_ridgeWidth.Equals( other.m_ridgeWidth ) &&
        m_ridgeMargin.Equals( other.m_ridgeMargin ) &&
        m_ridgeOperator.Equals( other.m_ridgeOperator ) &&
        m_minMagnitude.Equals( other.m_minMagnitude ) &&
        m_ridgePolarity.Equals( other.m_ridgePolarity );
      // Keeps this instance reachable until after all its fields have been read; the result is
      // captured first, so the call does not alter it.
      GC.KeepAlive( this );
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      // Requires an exact type match, so an instance of a derived class never equals a base
      // instance through this overload, even though the typed Equals would accept it.
      if( GetType() != objType ) return false;
      return Equals( (RidgeScanParams)( obj ) );
    }

    public override int GetHashCode() {
      // XOR of seven field hashes; int hashes are the values themselves, so ridge width 4 and
      // margin 4 cancel to 0 and leave the others to decide the hash.
      int result =
        m_smoothingStdDev.GetHashCode() ^
        m_ridgeWidth.GetHashCode() ^
        m_ridgeMargin.GetHashCode() ^
        m_minMagnitude.GetHashCode() ^
        m_ridgePolarity.GetHashCode() ^
        m_ridgeOperator.GetHashCode() ^
        m_profileInterpolation.GetHashCode();
      GC.KeepAlive( this );
      return result;
    }

    public float MinMagnitude {
      set {
        m_minMagnitude = value;
      }
    }

    public ProfileInterpolationMethod ProfileInterpolation {
      set {
        m_profileInterpolation = value;
      }
    }

    public int RidgeMargin {
      set {
        m_ridgeMargin = value;
      }
    }

    public RidgeOperator RidgeOperator {
      set {
        m_ridgeOperator = value;
      }
    }

    public Polarity RidgePolarity {
      set {
        m_ridgePolarity = value;
      }
    }

    public int RidgeWidth {
      set {
        m_ridgeWidth = value;
      }
    }

    public float SmoothingStdDev {
      set {
        m_smoothingStdDev = value;
      }
    }

    [SpecialName]
    public void op_Assign( RidgeScanParams rhs ) {
      m_profileInterpolation = rhs.m_profileInterpolation;
      m_smoothingStdDev = rhs.m_smoothingStdDev;
      m_ridgeWidth = rhs.m_ridgeWidth;
      m_ridgeMargin = rhs.m_ridgeMargin;
      m_ridgeOperator = rhs.m_ridgeOperator;
      m_minMagnitude = rhs.m_minMagnitude;
      m_ridgePolarity = rhs.m_ridgePolarity;
    }
  }

  [DebuggerDisplay(
    "SmoothingStdDev={SmoothingStdDev}, RidgeWidth={RidgeWidth}, RidgeMargin={RidgeMargin}, MinMagnitude={MinMagnitude}" )
  ]
  public class RidgeScanParams3D {
    ProfileInterpolationMethod m_profileInterpolation;
    float m_smoothingStdDev;
    /// <summary>
    /// Width and margin are floats here, unlike the int pair in RidgeScanParams, so fractional
    /// values are kept and compared with float.Equals.
    /// </summary>
    float m_ridgeWidth;
    float m_ridgeMargin;
    RidgeOperator m_ridgeOperator;
    float m_minMagnitude;
    /// <summary>
    /// Polarity uses SurfaceRidgePolarity rather than the Polarity type of the 2D settings.
    /// </summary>
    SurfaceRidgePolarity m_ridgePolarity;

    public RidgeScanParams3D( ProfileInterpolationMethod profileInterpolation, float smoothingStdDev, float ridgeWidth,
      float ridgeMargin, RidgeOperator ridgeOperator, float minMagnitude, SurfaceRidgePolarity ridgePolarity ) {
      m_profileInterpolation = profileInterpolation;
      m_smoothingStdDev = smoothingStdDev;
      m_ridgeWidth = ridgeWidth;
      m_ridgeMargin = ridgeMargin;
      m_ridgeOperator = ridgeOperator;
      m_minMagnitude = minMagnitude;
      m_ridgePolarity = ridgePolarity;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( RidgeScanParams3D lhs, RidgeScanParams3D rhs ) {
      return ( lhs != null ) ? lhs.Equals( rhs ) : ( rhs == null );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( RidgeScanParams3D other ) {
      // A null argument returns false; otherwise all seven fields are compared in declaration
      // order.
      if( other == null ) return false;
      bool result =
        m_profileInterpolation.Equals( other.m_profileInterpolation ) &&
        m_smoothingStdDev.Equals( other.m_smoothingStdDev ) &&
        m_ridgeWidth.Equals( other.m_ridgeWidth ) &&
        m_ridgeMargin.Equals( other.m_ridgeMargin ) &&
        m_ridgeOperator.Equals( other.m_ridgeOperator ) &&
        m_minMagnitude.Equals( other.m_minMagnitude ) &&
        m_ridgePolarity.Equals( other.m_ridgePolarity );
      GC.KeepAlive( this );
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( GetType() != objType ) return false;
      return Equals( (RidgeScanParams3D)( obj ) );
    }

    public override int GetHashCode() {
      // Identical float values cancel under XOR: width 2.5 and margin 2.5 contribute 0 together.
      int result =
        m_smoothingStdDev.GetHashCode() ^
        m_ridgeWidth.GetHashCode() ^
        m_ridgeMargin.GetHashCode() ^
        m_minMagnitude.GetHashCode() ^
        m_ridgePolarity.GetHashCode() ^
        m_ridgeOperator.GetHashCode() ^
        m_profileInterpolation.GetHashCode();
      GC.KeepAlive( this );
      return result;
    }

    public float MinMagnitude {
      set {
        m_minMagnitude = value;
      }
    }

    public ProfileInterpolationMethod ProfileInterpolation {
      set {
        m_profileInterpolation = value;
      }
    }

    public float RidgeMargin {
      set {
        m_ridgeMargin = value;
      }
    }

    public RidgeOperator RidgeOperator {
      set {
        m_ridgeOperator = value;
      }
    }

    public SurfaceRidgePolarity RidgePolarity {
      set {
        m_ridgePolarity = value;
      }
    }

    public float RidgeWidth {
      set {
        m_ridgeWidth = value;
      }
    }

    public float SmoothingStdDev {
      set {
        m_smoothingStdDev = value;
      }
    }

    [SpecialName]
    public void op_Assign( RidgeScanParams3D rhs ) {
      m_profileInterpolation = rhs.m_profileInterpolation;
      m_smoothingStdDev = rhs.m_smoothingStdDev;
      m_ridgeWidth = rhs.m_ridgeWidth;
      m_ridgeMargin = rhs.m_ridgeMargin;
      m_ridgeOperator = rhs.m_ridgeOperator;
      m_minMagnitude = rhs.m_minMagnitude;
      m_ridgePolarity = rhs.m_ridgePolarity;
    }
  }

  [StructLayout( LayoutKind.Sequential )]
  [DebuggerDisplay( "Radius1={Radius1}, Radius2={Radius2}, X={X}, Y={Y}, InnerRadius={InnerRadius}" )]
  public struct Ring2D {
    /// <summary>
    /// There is no constructor, so a new Ring2D starts with a default center and zero radii and is
    /// filled through the setters.
    /// </summary>
    Point2D m_center;
    float m_radius1;
    float m_radius2;

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( Ring2D lhs, Ring2D rhs ) {
      return lhs.Equals( rhs );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( Ring2D other ) {
      // Center first, then both radii, each compared with its own Equals.
      return
        m_center.Equals( other.m_center ) &&
        m_radius1.Equals( other.m_radius1 ) && m_radius2.Equals( other.m_radius2 );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( this.GetType() != objType ) return false;
      return Equals( (Ring2D)( obj ) );
    }

    public override int GetHashCode() {
      // Swapping the two radii leaves the hash unchanged, since XOR ignores order.
      return m_radius1.GetHashCode() ^ m_center.GetHashCode() ^ m_radius2.GetHashCode();
    }

    public override string ToString() {
      // Prints the center, both radii, and then the center's X and Y again as separate values.
      return string.Format( "{0}, {1}, {2}, {3}, {4}", m_center, m_radius1, m_radius2, m_center.X, m_center.Y );
    }

    public Point2D Center {
      set {
        m_center = value;
      }
    }

    public float Radius1 {
      set {
        m_radius1 = value;
      }
    }

    public float Radius2 {
      set {
        m_radius2 = value;
      }
    }

    /// <summary>
    /// X and Y are the only readable members, and each reads straight through the stored center.
    /// </summary>
    public float X {
      get {
        return m_center.X;
      }
    }

    public float Y {
      get {
        return m_center.Y;
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( Ring2D lhs, Ring2D rhs ) {
      // Radii use float ==, so a NaN radius makes == false while Equals reports the ring equal to
      // itself.
      bool result = lhs.m_center == rhs.m_center && lhs.m_radius1 == rhs.m_radius1 && lhs.m_radius2 == rhs.m_radius2;
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( Ring2D lhs, Ring2D rhs ) {
      return !( lhs == rhs );
    }
  }

  [StructLayout( LayoutKind.Sequential )]
  [DebuggerDisplay( "MinValue={MinValue}, MaxValue={MaxValue}, IsEmptyInterval={IsEmptyInterval}" )]
  public partial struct ValueLimits {
    /// <summary>
    /// Either bound may be null. Two nulls compare equal, while a null and any value, 0 included,
    /// compare unequal.
    /// </summary>
    float? m_minValue;
    float? m_maxValue;

    public ValueLimits( float? minValue, float? maxValue ) {
      m_minValue = minValue;
      m_maxValue = maxValue;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( ValueLimits lhs, ValueLimits rhs ) {
      return lhs.Equals( rhs );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( ValueLimits other ) {
      // Nullable<float>.Equals is true for two nulls, false when only one side has a value, and
      // otherwise falls back to float.Equals.
      return
        m_minValue.Equals( other.m_minValue ) &&
        m_maxValue.Equals( other.m_maxValue );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( this.GetType() != objType ) return false;
      return Equals( (ValueLimits)( obj ) );
    }

    public override int GetHashCode() {
      // A null bound hashes as 0, as does a 0 bound, so (null, 5) and (0, 5) share a hash while
      // Equals separates them. (1, 2) and (2, 1) collide as well.
      return m_minValue.GetHashCode() ^ m_maxValue.GetHashCode();
    }

    public override string ToString() {
      // A null bound formats as an empty string, so (null, 5) prints ", 5".
      return string.Format( "{0}, {1}", m_minValue, m_maxValue );
    }

    public float? MaxValue {
      set {
        m_maxValue = value;
      }
    }

    public float? MinValue {
      set {
        m_minValue = value;
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( ValueLimits lhs, ValueLimits rhs ) {
      // Unlike the float fields in the other structs, both bounds go through Nullable Equals, so
      // == matches the typed Equals exactly, NaN bounds included.
      bool result = lhs.m_minValue.Equals( rhs.m_minValue ) && lhs.m_maxValue.Equals( rhs.m_maxValue );
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( ValueLimits lhs, ValueLimits rhs ) {
      return !( lhs == rhs );
    }
  }

  public partial class RotationLimits3D {
    /// <summary>
    /// ValueLimits is a struct, so each field holds its own copy, and later changes to the caller's
    /// value do not reach this object.
    /// </summary>
    ValueLimits m_roll;
    ValueLimits m_pitch;
    ValueLimits m_yaw;

    public RotationLimits3D( ValueLimits roll, ValueLimits pitch, ValueLimits yaw ) {
      m_roll = roll;
      m_pitch = pitch;
      m_yaw = yaw;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( RotationLimits3D lhs, RotationLimits3D rhs ) {
      return ( lhs != null ) ? lhs.Equals( rhs ) : ( rhs == null );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( RotationLimits3D other ) {
      if( other == null ) return false;
      // Each axis compares through ValueLimits.Equals: roll, then pitch, then yaw.
      bool result = m_roll.Equals( other.m_roll ) && m_pitch.Equals( other.m_pitch ) && m_yaw.Equals( other.m_yaw );
      GC.KeepAlive( this );
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( GetType() != objType ) return false;
      return Equals( (RotationLimits3D)( obj ) );
    }

    public override int GetHashCode() {
      // Two axes with identical limits cancel under XOR, for example roll and pitch both (null,
      // 5), leaving yaw's hash alone.
      int result = m_roll.GetHashCode() ^ m_pitch.GetHashCode() ^ m_yaw.GetHashCode();
      GC.KeepAlive( this );
      return result;
    }

    /// <summary>
    /// Each setter replaces the whole limit pair of one axis; a single bound cannot be changed
    /// without rebuilding the ValueLimits.
    /// </summary>
    public ValueLimits Pitch {
      set {
        m_pitch = value;
      }
    }

    public ValueLimits Roll {
      set {
        m_roll = value;
      }
    }

    public ValueLimits Yaw {
      set {
        m_yaw = value;
      }
    }

    [SpecialName]
    public void op_Assign( RotationLimits3D rhs ) {
      m_roll = rhs.m_roll;
      m_pitch = rhs.m_pitch;
      m_yaw = rhs.m_yaw;
    }
  }

  [StructLayout( LayoutKind.Sequential )]
  [DebuggerDisplay( "SamplingStep={SamplingStep}, SampleCount={SampleCount}, IsDefault={IsDefault}" )]
  public partial struct SamplingParams {
    InterpolationMethod m_interpolation;
    float m_samplingStep;
    /// <summary>
    /// The sample count is optional: null and 0 compare unequal, and two nulls compare equal.
    /// </summary>
    int? m_sampleCount;

    public SamplingParams( InterpolationMethod interpolation, float samplingStep, int? sampleCount ) {
      m_interpolation = interpolation;
      m_samplingStep = samplingStep;
      m_sampleCount = sampleCount;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool Equals( SamplingParams lhs, SamplingParams rhs ) {
      return lhs.Equals( rhs );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public bool Equals( SamplingParams other ) {
      // Interpolation first, then step with float.Equals, then count with Nullable Equals.
      return
        m_interpolation.Equals( other.m_interpolation ) &&
        m_samplingStep.Equals( other.m_samplingStep ) && m_sampleCount.Equals( other.m_sampleCount );
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public override bool Equals( object obj ) {
      if( obj == null ) return false;
      System.Type objType = obj.GetType();
      if( this.GetType() != objType ) return false;
      return Equals( (SamplingParams)( obj ) );
    }

    public override int GetHashCode() {
      // A null sample count hashes as 0, as does a count of 0, so those two settings collide while
      // Equals tells them apart.
      return m_samplingStep.GetHashCode() ^ m_interpolation.GetHashCode() ^ m_sampleCount.GetHashCode();
    }

    public override string ToString() {
      // A null sample count formats as an empty string, so the output ends with ", ".
      return string.Format( "{0}, {1}, {2}", m_interpolation, m_samplingStep, m_sampleCount );
    }

    public InterpolationMethod Interpolation {
      set {
        m_interpolation = value;
      }
    }

    public bool IsDefault {
      [return: MarshalAs( UnmanagedType.U1 )]
      get {
        // Compares a copy of Default with the typed Equals, so a null count only matches a null
        // count in Default.
        var def = Default;
        return Equals( def );
      }
    }

    public int? SampleCount {
      set {
        m_sampleCount = value;
      }
    }

    public float SamplingStep {
      set {
        m_samplingStep = value;
      }
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator ==( SamplingParams lhs, SamplingParams rhs ) {
      // The step uses float == while the count uses Nullable Equals; a NaN step makes == false
      // even where Equals holds.
      bool result = lhs.m_interpolation == rhs.m_interpolation && lhs.m_samplingStep == rhs.m_samplingStep &&
                    lhs.m_sampleCount.Equals( rhs.m_sampleCount );
      return result;
    }

    [return: MarshalAs( UnmanagedType.U1 )]
    public static bool operator !=( SamplingParams lhs, SamplingParams rhs ) {
      return !( lhs == rhs );
    }
  }
}
