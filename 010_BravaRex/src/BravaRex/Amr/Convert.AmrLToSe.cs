/*
 * Converts BravaRex geometry, parameter, model and result values into global::Amr.Data by passing
 * each one to a Module1 routine along with a fixed string tag. Each supported type has two ToAmr
 * overloads. The single-value overload uses the bare type name as its tag, and the IList overload
 * uses the type name plus "Array". Both pass their deepCopy flag on unchanged and return the
 * routine's result directly, with no checks, caching or shared state, so calls are independent and
 * can come in any order. The compiler chooses the overload from the argument's static type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr {
  public partial class Convert
  {
    /// <summary>
    /// Example: ToAmr(new List&lt;Segment3D&gt; { a, b }, true) calls Module1.alb with that same
    /// list object, true and "Segment3DArray". IList&lt;T&gt; is invariant, so only a list whose
    /// element type is exactly Segment3D binds here. A plain IEnumerable&lt;Segment3D&gt;, such as
    /// an unmaterialized LINQ query, does not convert to IList and must be turned into a list or
    /// array first.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Segment3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.alb(value, deepCopy, "Segment3DArray");
    }

    /// <summary>
    /// The return type is written as global::Amr.Data because, inside namespace BravaRex.Amr, a
    /// bare Amr would resolve to the enclosing BravaRex.Amr namespace before the root Amr
    /// namespace. A single Segment3D goes to Module1.ala with tag "Segment3D". A one-element list
    /// holding the same value goes to Module1.alb with "Segment3DArray", so the two forms reach
    /// different routines with different tags.
    /// </summary>
    public static global::Amr.Data ToAmr(Segment3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ala(value, deepCopy, "Segment3D");
    }

    #region Segment2D
    /// <summary>
    /// The [MarshalAs(UnmanagedType.U1)] attribute on deepCopy only matters when a call crosses an
    /// interop boundary, where the flag travels as a single byte. Ordinary managed callers pass the
    /// bool as usual.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Segment2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      // The tag is a string literal, so renaming Segment2D with a refactoring tool leaves
      // "Segment2DArray" as it is. If the tag has to follow the type name, the literal must be
      // edited by hand.
      return Module1.akv(value, deepCopy, "Segment2DArray");
    }

    /// <summary>
    /// There is no null check here. A null reference argument goes straight to Module1.aku, and
    /// whatever that call returns or throws reaches the caller unchanged.
    /// </summary>
    public static global::Amr.Data ToAmr(Segment2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aku(value, deepCopy, "Segment2D");
    }
    #endregion //Segment2D

    #region SamplingParams
    /// <summary>
    /// Arrays implement IList&lt;T&gt;, so a SamplingParams[] binds to this overload just like a
    /// List&lt;SamplingParams&gt;. Module1.akp receives the caller's own collection object, not a
    /// copy made by this method.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<SamplingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.akp(value, deepCopy, "SamplingParamsArray");
    }

    /// <summary>
    /// This method never reads deepCopy itself. Its only use here is as the second argument to
    /// Module1.ako, so any copying it asks for is decided there.
    /// </summary>
    public static global::Amr.Data ToAmr(SamplingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ako(value, deepCopy, "SamplingParams");
    }
    #endregion //SamplingParams

    #region RotationLimits3D
    /// <summary>
    /// A new supported type needs a pair shaped like this one: an IList&lt;T&gt; overload tagged T
    /// plus "Array", and a single-value overload tagged with T's name. Each points at its own
    /// Module1 routine, following the pattern used for every other type in this class.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RotationLimits3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.akj(value, deepCopy, "RotationLimits3DArray");
    }

    /// <summary>
    /// Overload resolution happens at compile time. The declared type of the argument, not its
    /// runtime type, decides whether Module1.aki or Module1.akj is called.
    /// </summary>
    public static global::Amr.Data ToAmr(RotationLimits3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aki(value, deepCopy, "RotationLimits3D");
    }
    #endregion //RotationLimits3D

    #region Ring2D
    /// <summary>
    /// Example: ToAmr(new List&lt;Ring2D&gt;(), false) still calls Module1.akd with "Ring2DArray".
    /// This method does not look at Count, so an empty list is handled entirely by that routine.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Ring2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.akd(value, deepCopy, "Ring2DArray");
    }

    /// <summary>
    /// A single Ring2D takes the non-list path, and its tag "Ring2D" has no "Array" suffix.
    /// </summary>
    public static global::Amr.Data ToAmr(Ring2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.akc(value, deepCopy, "Ring2D");
    }
    #endregion //Ring2D

    #region RidgeScanParams3D
    /// <summary>
    /// RidgeScanParams3D and RidgeScanParams (below) are separate types, each with its own routines
    /// and tags. Here the list tag is "RidgeScanParams3DArray", not "RidgeScanParamsArray", so
    /// mixing up the two types sends data to a different routine.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RidgeScanParams3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajx(value, deepCopy, "RidgeScanParams3DArray");
    }

    /// <summary>
    /// The single-value counterpart of the overload above uses tag "RidgeScanParams3D".
    /// </summary>
    public static global::Amr.Data ToAmr(RidgeScanParams3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajw(value, deepCopy, "RidgeScanParams3D");
    }
    #endregion //RidgeScanParams3D

    #region RidgeScanParams
    /// <summary>
    /// The list form for the 2D-less RidgeScanParams type uses tag "RidgeScanParamsArray".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RidgeScanParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajr(value, deepCopy, "RidgeScanParamsArray");
    }

    /// <summary>
    /// Its single form uses tag "RidgeScanParams". Compared with the region above, only the missing
    /// "3D" separates the two tags.
    /// </summary>
    public static global::Amr.Data ToAmr(RidgeScanParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajq(value, deepCopy, "RidgeScanParams");
    }
    #endregion //RidgeScanParams

    #region Ridge1D
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Ridge1D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajl(value, deepCopy, "Ridge1DArray");
    }

    public static global::Amr.Data ToAmr(Ridge1D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajk(value, deepCopy, "Ridge1D");
    }
    #endregion //Ridge1D

    #region RegionProcessingParams
    /// <summary>
    /// The routine receives the caller's IList&lt;RegionProcessingParams&gt; itself. If that list
    /// is changed by another thread during the call, the routine sees those changes, because
    /// nothing here takes a snapshot.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RegionProcessingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ajf(value, deepCopy, "RegionProcessingParamsArray");
    }

    public static global::Amr.Data ToAmr(RegionProcessingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aje(value, deepCopy, "RegionProcessingParams");
    }
    #endregion //RegionProcessingParams

    #region Region
    /// <summary>
    /// Region and RegionProcessingParams are distinct overloads. A List&lt;Region&gt; never binds
    /// to the RegionProcessingParams overload, because IList&lt;T&gt; does not convert across
    /// element types.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Region> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aiz(value, deepCopy, "RegionArray");
    }

    public static global::Amr.Data ToAmr(Region value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aiy(value, deepCopy, "Region");
    }
    #endregion //Region

    #region RectificationTransform
    /// <summary>
    /// RectificationTransform and RectificationMap (below) each have their own routine pair and
    /// tags, so a value of one type cannot reach the other's routine by accident.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RectificationTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ait(value, deepCopy, "RectificationTransformArray");
    }

    public static global::Amr.Data ToAmr(RectificationTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ais(value, deepCopy, "RectificationTransform");
    }
    #endregion //RectificationTransform

    #region RectificationMap
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RectificationMap> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ain(value, deepCopy, "RectificationMapArray");
    }

    public static global::Amr.Data ToAmr(RectificationMap value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aim(value, deepCopy, "RectificationMap");
    }
    #endregion //RectificationMap

    #region Rectangle2D
    /// <summary>
    /// Example: ToAmr(new[] { r1, r2, r3 }, true) with Rectangle2D elements infers Rectangle2D[]
    /// and binds here, so Module1.aih gets the three-element array, true and "Rectangle2DArray".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Rectangle2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aih(value, deepCopy, "Rectangle2DArray");
    }

    public static global::Amr.Data ToAmr(Rectangle2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aig(value, deepCopy, "Rectangle2D");
    }
    #endregion //Rectangle2D

    #region ReadCharactersModelId
    /// <summary>
    /// ReadCharactersModelId lists go to Module1.aib with tag "ReadCharactersModelIdArray". The
    /// method adds nothing beyond forwarding the value, flag and tag.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ReadCharactersModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aib(value, deepCopy, "ReadCharactersModelIdArray");
    }

    public static global::Amr.Data ToAmr(ReadCharactersModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aia(value, deepCopy, "ReadCharactersModelId");
    }
    #endregion //ReadCharactersModelId

    #region RangeThresholdParams
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<RangeThresholdParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahv(value, deepCopy, "RangeThresholdParamsArray");
    }

    public static global::Amr.Data ToAmr(RangeThresholdParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahu(value, deepCopy, "RangeThresholdParams");
    }
    #endregion //RangeThresholdParams

    #region Range
    /// <summary>
    /// Normal name lookup resolves Range. A type named Range in BravaRex.Amr or BravaRex takes
    /// precedence over System.Range, which the using System directive brings in only at the outer
    /// compilation-unit level.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Range> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahp(value, deepCopy, "RangeArray");
    }

    /// <summary>
    /// The same lookup rule decides which Range this single-value overload accepts. Its tag is the
    /// literal "Range" whatever type the name binds to.
    /// </summary>
    public static global::Amr.Data ToAmr(Range value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aho(value, deepCopy, "Range");
    }
    #endregion //Range

    #region QuadraticFunction
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<QuadraticFunction> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahj(value, deepCopy, "QuadraticFunctionArray");
    }

    public static global::Amr.Data ToAmr(QuadraticFunction value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahi(value, deepCopy, "QuadraticFunction");
    }
    #endregion //QuadraticFunction

    #region QRCode
    /// <summary>
    /// QRCode lists are forwarded with tag "QRCodeArray". The capitalization inside the literal
    /// matches the type name exactly.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<QRCode> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahd(value, deepCopy, "QRCodeArray");
    }

    public static global::Amr.Data ToAmr(QRCode value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ahc(value, deepCopy, "QRCode");
    }
    #endregion //QRCode

    #region ProfileStripe
    /// <summary>
    /// The four profile-related types (ProfileStripe, ProfileSection, ProfileRidge, ProfileEdge)
    /// and Profile itself each have separate overload pairs, all following the same forwarding
    /// pattern.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ProfileStripe> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agx(value, deepCopy, "ProfileStripeArray");
    }

    public static global::Amr.Data ToAmr(ProfileStripe value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agw(value, deepCopy, "ProfileStripe");
    }
    #endregion //ProfileStripe

    #region ProfileSection
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ProfileSection> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agr(value, deepCopy, "ProfileSectionArray");
    }

    public static global::Amr.Data ToAmr(ProfileSection value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agq(value, deepCopy, "ProfileSection");
    }
    #endregion //ProfileSection

    #region ProfileRidge
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ProfileRidge> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agl(value, deepCopy, "ProfileRidgeArray");
    }

    public static global::Amr.Data ToAmr(ProfileRidge value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agk(value, deepCopy, "ProfileRidge");
    }
    #endregion //ProfileRidge

    #region ProfileEdge
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ProfileEdge> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.agf(value, deepCopy, "ProfileEdgeArray");
    }

    public static global::Amr.Data ToAmr(ProfileEdge value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.age(value, deepCopy, "ProfileEdge");
    }
    #endregion //ProfileEdge

    #region Profile
    /// <summary>
    /// A List&lt;ProfileEdge&gt; does not match this Profile overload, even if the edges came from
    /// a Profile. Each element type must use its own overload.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Profile> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afz(value, deepCopy, "ProfileArray");
    }

    public static global::Amr.Data ToAmr(Profile value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afy(value, deepCopy, "Profile");
    }
    #endregion //Profile

    #region PreSplitProcessingParams
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PreSplitProcessingParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aft(value, deepCopy, "PreSplitProcessingParamsArray");
    }

    public static global::Amr.Data ToAmr(PreSplitProcessingParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afs(value, deepCopy, "PreSplitProcessingParams");
    }
    #endregion //PreSplitProcessingParams

    #region Position3D
    /// <summary>
    /// Example: a List&lt;Position3D&gt; with five items goes to Module1.afn with tag
    /// "Position3DArray". Position3D, Point3D and Point3DGrid each have their own pair and are
    /// never converted into one another here.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Position3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afn(value, deepCopy, "Position3DArray");
    }

    public static global::Amr.Data ToAmr(Position3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afm(value, deepCopy, "Position3D");
    }
    #endregion //Position3D

    #region PointCloudCoordinateTransform
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PointCloudCoordinateTransform> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afh(value, deepCopy, "PointCloudCoordinateTransformArray");
    }

    public static global::Amr.Data ToAmr(PointCloudCoordinateTransform value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afg(value, deepCopy, "PointCloudCoordinateTransform");
    }
    #endregion //PointCloudCoordinateTransform

    #region Point3DGrid
    /// <summary>
    /// Point3DGrid is a separate type from Point3D, so its list tag is "Point3DGridArray", not
    /// "Point3DArray".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Point3DGrid> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afb(value, deepCopy, "Point3DGridArray");
    }

    public static global::Amr.Data ToAmr(Point3DGrid value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.afa(value, deepCopy, "Point3DGrid");
    }
    #endregion //Point3DGrid

    #region Point3D
    /// <summary>
    /// Example: ToAmr(points, false), where points is an IList&lt;Point3D&gt;, returns whatever
    /// Module1.aev returns for (points, false, "Point3DArray"). No result is stored or reused
    /// between calls.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Point3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aev(value, deepCopy, "Point3DArray");
    }

    public static global::Amr.Data ToAmr(Point3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aeu(value, deepCopy, "Point3D");
    }
    #endregion //Point3D

    #region Point2D
    /// <summary>
    /// Point2D follows the same pattern. Its list tag "Point2DArray" differs from the Point3D tag
    /// only in the dimension digit.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Point2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aep(value, deepCopy, "Point2DArray");
    }

    /// <summary>
    /// A single Point2D uses Module1.aeo and tag "Point2D", while a Point2D[] of length one would
    /// use Module1.aep and "Point2DArray".
    /// </summary>
    public static global::Amr.Data ToAmr(Point2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aeo(value, deepCopy, "Point2D");
    }
    #endregion //Point2D

    #region Plane3D
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Plane3D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aej(value, deepCopy, "Plane3DArray");
    }

    public static global::Amr.Data ToAmr(Plane3D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aei(value, deepCopy, "Plane3D");
    }
    #endregion //Plane3D

    #region Pixel
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Pixel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aed(value, deepCopy, "PixelArray");
    }

    public static global::Amr.Data ToAmr(Pixel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aec(value, deepCopy, "Pixel");
    }
    #endregion //Pixel

    #region PinholeCameraModel
    /// <summary>
    /// PinholeCameraModel and PinholeCameraBasicParams (below) are separate overload pairs, so
    /// choosing between them depends only on the argument's declared type.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PinholeCameraModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adx(value, deepCopy, "PinholeCameraModelArray");
    }

    public static global::Amr.Data ToAmr(PinholeCameraModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adw(value, deepCopy, "PinholeCameraModel");
    }
    #endregion //PinholeCameraModel

    #region PinholeCameraBasicParams
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PinholeCameraBasicParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adr(value, deepCopy, "PinholeCameraBasicParamsArray");
    }

    public static global::Amr.Data ToAmr(PinholeCameraBasicParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adq(value, deepCopy, "PinholeCameraBasicParams");
    }
    #endregion //PinholeCameraBasicParams

    #region PDF417DetectionParams
    /// <summary>
    /// The PDF417 types (detection params, code params and code) each get their own routines and
    /// tags. The tag literals start with "PDF417" in the same capitals as the type names.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PDF417DetectionParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adl(value, deepCopy, "PDF417DetectionParamsArray");
    }

    public static global::Amr.Data ToAmr(PDF417DetectionParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adk(value, deepCopy, "PDF417DetectionParams");
    }
    #endregion //PDF417DetectionParams

    #region PDF417CodeParams
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PDF417CodeParams> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.adf(value, deepCopy, "PDF417CodeParamsArray");
    }

    public static global::Amr.Data ToAmr(PDF417CodeParams value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.ade(value, deepCopy, "PDF417CodeParams");
    }
    #endregion //PDF417CodeParams

    #region PDF417Code
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PDF417Code> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acy(value, deepCopy, "PDF417CodeArray");
    }

    public static global::Amr.Data ToAmr(PDF417Code value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acx(value, deepCopy, "PDF417Code");
    }
    #endregion //PDF417Code

    #region PCAModel
    /// <summary>
    /// PCAModel lists are tagged "PCAModelArray", and single PCAModel values are tagged "PCAModel".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PCAModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acs(value, deepCopy, "PCAModelArray");
    }

    public static global::Amr.Data ToAmr(PCAModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acr(value, deepCopy, "PCAModel");
    }
    #endregion //PCAModel

    #region PathFittingField
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<PathFittingField> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acm(value, deepCopy, "PathFittingFieldArray");
    }

    public static global::Amr.Data ToAmr(PathFittingField value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acl(value, deepCopy, "PathFittingField");
    }
    #endregion //PathFittingField

    #region Path
    /// <summary>
    /// Path here is whatever type name lookup finds from namespace BravaRex.Amr outward. This file
    /// has no using System.IO directive, so System.IO.Path is not in scope.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Path> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acg(value, deepCopy, "PathArray");
    }

    public static global::Amr.Data ToAmr(Path value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.acf(value, deepCopy, "Path");
    }
    #endregion //Path

    #region OutputSurfaceFormat
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OutputSurfaceFormat> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aca(value, deepCopy, "OutputSurfaceFormatArray");
    }

    public static global::Amr.Data ToAmr(OutputSurfaceFormat value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abz(value, deepCopy, "OutputSurfaceFormat");
    }
    #endregion //OutputSurfaceFormat

    #region OcrSvmModel
    /// <summary>
    /// The OCR-related types (SVM model, result, model, MLP model, deploy hint, candidate) each
    /// have a separate overload pair. A result cannot be passed where a model is expected, because
    /// the overloads are typed.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrSvmModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abu(value, deepCopy, "OcrSvmModelArray");
    }

    public static global::Amr.Data ToAmr(OcrSvmModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abt(value, deepCopy, "OcrSvmModel");
    }
    #endregion //OcrSvmModel

    #region OcrResult
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrResult> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abo(value, deepCopy, "OcrResultArray");
    }

    public static global::Amr.Data ToAmr(OcrResult value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abn(value, deepCopy, "OcrResult");
    }
    #endregion //OcrResult

    #region OcrModel
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abi(value, deepCopy, "OcrModelArray");
    }

    public static global::Amr.Data ToAmr(OcrModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abh(value, deepCopy, "OcrModel");
    }
    #endregion //OcrModel

    #region OcrMlpModel
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrMlpModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abc(value, deepCopy, "OcrMlpModelArray");
    }

    public static global::Amr.Data ToAmr(OcrMlpModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.abb(value, deepCopy, "OcrMlpModel");
    }
    #endregion //OcrMlpModel

    #region OcrDeployHint
    /// <summary>
    /// Deploy hints are forwarded like every other type. Their tag "OcrDeployHintArray" is distinct
    /// from "LocateTextDeployHintArray" used further down.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrDeployHint> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aaw(value, deepCopy, "OcrDeployHintArray");
    }

    public static global::Amr.Data ToAmr(OcrDeployHint value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aav(value, deepCopy, "OcrDeployHint");
    }
    #endregion //OcrDeployHint

    #region OcrCandidate
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<OcrCandidate> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aaq(value, deepCopy, "OcrCandidateArray");
    }

    public static global::Amr.Data ToAmr(OcrCandidate value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aap(value, deepCopy, "OcrCandidate");
    }
    #endregion //OcrCandidate

    #region Object2D
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Object2D> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aak(value, deepCopy, "Object2DArray");
    }

    public static global::Amr.Data ToAmr(Object2D value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aaj(value, deepCopy, "Object2D");
    }
    #endregion //Object2D

    #region MlpModel
    /// <summary>
    /// MlpModel and OcrMlpModel have separate pairs. A List&lt;OcrMlpModel&gt; binds only to the
    /// OcrMlpModel overload, never to this one.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<MlpModel> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aae(value, deepCopy, "MlpModelArray");
    }

    public static global::Amr.Data ToAmr(MlpModel value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.aad(value, deepCopy, "MlpModel");
    }
    #endregion //MlpModel

    #region Matrix
    /// <summary>
    /// Example: ToAmr(matrices, true), where matrices is a Matrix[], sends that array, true and
    /// "MatrixArray" to Module1.zy. A lone Matrix goes to Module1.zx with "Matrix".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Matrix> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zy(value, deepCopy, "MatrixArray");
    }

    public static global::Amr.Data ToAmr(Matrix value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zx(value, deepCopy, "Matrix");
    }
    #endregion //Matrix

    #region ManyCodeSettings
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<ManyCodeSettings> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zs(value, deepCopy, "ManyCodeSettingsArray");
    }

    public static global::Amr.Data ToAmr(ManyCodeSettings value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zr(value, deepCopy, "ManyCodeSettings");
    }
    #endregion //ManyCodeSettings

    #region Location
    /// <summary>
    /// Location lists are tagged "LocationArray". As with every overload here, an exception from
    /// the routine passes straight out of ToAmr.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<Location> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zm(value, deepCopy, "LocationArray");
    }

    public static global::Amr.Data ToAmr(Location value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zl(value, deepCopy, "Location");
    }
    #endregion //Location

    #region LocateTextResult
    /// <summary>
    /// LocateTextResult, LocateTextModelId and LocateTextDeployHint each have separate pairs. Their
    /// tags all start with "LocateText" followed by the rest of the type name.
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<LocateTextResult> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zg(value, deepCopy, "LocateTextResultArray");
    }

    public static global::Amr.Data ToAmr(LocateTextResult value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.zf(value, deepCopy, "LocateTextResult");
    }
    #endregion //LocateTextResult

    #region LocateTextModelId
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<LocateTextModelId> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.za(value, deepCopy, "LocateTextModelIdArray");
    }

    public static global::Amr.Data ToAmr(LocateTextModelId value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.yz(value, deepCopy, "LocateTextModelId");
    }
    #endregion //LocateTextModelId

    #region LocateTextDeployHint
    /// <summary>
    /// The deploy-hint list overload uses Module1.yu and tag "LocateTextDeployHintArray".
    /// </summary>
    public static global::Amr.Data ToAmr(System.Collections.Generic.IList<LocateTextDeployHint> value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.yu(value, deepCopy, "LocateTextDeployHintArray");
    }

    /// <summary>
    /// The single-value counterpart uses Module1.yt and tag "LocateTextDeployHint", and it hands
    /// deepCopy over untouched like every other overload.
    /// </summary>
    public static global::Amr.Data ToAmr(LocateTextDeployHint value, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
    {
      return Module1.yt(value, deepCopy, "LocateTextDeployHint");
    }
    #endregion //LocateTextDeployHint
  } // class Convert
}
