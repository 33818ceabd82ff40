/*
 * Turns serialized records, held in a Data object, a byte array or unmanaged memory behind an
 * IntPtr, into objects such as DrawingStyle, Edge1D, Ellipse2D or Extremum2D. Each type either
 * comes back as one object or has its list decoded into a collection that the caller supplies.
 * Every IntPtr overload wraps the pointer in a BinaryReader, choosing BinaryMode.Copy when
 * deepCopy is true and BinaryMode.Shallow otherwise, and hands that reader to a Module1 routine;
 * the using block disposes it afterwards. The byte[] and Data overloads build no reader and pass
 * data and deepCopy unchanged to a Module1 helper whose name is the same for both overloads of a
 * type.
 */
using Amr;
using AmrLibrary;
using System;
using System.Collections.Generic;

namespace BravaRex.Amr
{
  public partial class Convert
  {

    /// <summary>
    /// Returns nothing: the caller creates the IList and passes it in, so the caller picks its
    /// concrete type and still owns it after the call. deepCopy goes through as a bool here rather
    /// than being turned into a BinaryMode as in the IntPtr form.
    /// </summary>
    public static void ToDetectFeaturesModelIdList(Data data, bool deepCopy, IList<DetectFeaturesModelId> collection)
    {
      Module1.og(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// The pointer reaches the reader unchanged, next to int.MaxValue. Nothing here checks it, so
    /// the caller must pass a pointer to readable serialized data that stays valid for the whole
    /// call.
    /// </summary>
    public static void ToDetectFeaturesModelIdList(IntPtr data, bool deepCopy, IList<DetectFeaturesModelId> collection)
    {
      // The mapping is a plain ternary: deepCopy true gives BinaryMode.Copy, false gives
      // BinaryMode.Shallow. The using statement disposes the reader whether bfc returns normally
      // or throws.
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        // Only the reader and the collection are passed on; deepCopy affects decoding only through
        // the mode already fixed on the reader.
        Module1.bfc(
        ( reader ),
        ( collection )
        );
      }
    }

    /// <summary>
    /// Matches the Data overload argument for argument; only the declared type of data differs. A
    /// change to one overload's behaviour should be made to the other as well, or the two source
    /// formats will decode differently.
    /// </summary>
    public static void ToDetectFeaturesModelIdList(byte[] data, bool deepCopy, IList<DetectFeaturesModelId> collection)
    {
      Module1.og(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Single-object form: bjs produces the DrawingStyle while the reader is still open. The reader
    /// is disposed only after that value has been obtained, as control leaves the using block.
    /// </summary>
    public static DrawingStyle ToDrawingStyle(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        // Returning from inside the using block still runs the dispose step before the caller
        // receives the object.
        return Module1.bjs(
          ( reader )
        );
      }
    }

    /// <summary>
    /// Passes deepCopy on as a bool, unlike the IntPtr overload, which has already turned it into a
    /// reader mode.
    /// </summary>
    public static DrawingStyle ToDrawingStyle(byte[] data, bool deepCopy)
    {
      return Module1.ol(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// Uses the same helper name, ol, as the byte[] overload, so a DrawingStyle from a Data object
    /// and one from a byte array go through matching calls.
    /// </summary>
    public static DrawingStyle ToDrawingStyle(Data data, bool deepCopy)
    {
      return Module1.ol(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// List counterpart of ToDrawingStyle. It uses om, not ol, so the single-object and list paths
    /// are separate helpers and can be changed independently.
    /// </summary>
    public static void ToDrawingStyleList(Data data, bool deepCopy, IList<DrawingStyle> collection)
    {
      Module1.om(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// The reader is built exactly as in ToDrawingStyle(IntPtr); only the target routine differs
    /// (bfa instead of bjs).
    /// </summary>
    public static void ToDrawingStyleList(IntPtr data, bool deepCopy, IList<DrawingStyle> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bfa(
        ( reader ),
        ( collection )
        );
      }
    }

    /// <summary>
    /// byte[] list form; the collection reference is passed unchanged, so the caller sees any
    /// change made to it.
    /// </summary>
    public static void ToDrawingStyleList(byte[] data, bool deepCopy, IList<DrawingStyle> collection)
    {
      Module1.om(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Worked case: ToDynamicThresholdParams(ptr, true) builds a reader in BinaryMode.Copy and
    /// returns whatever bjt reads from it; with false the same call runs in BinaryMode.Shallow.
    /// </summary>
    public static DynamicThresholdParams ToDynamicThresholdParams(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjt(
          ( reader )
        );
      }
    }

    /// <summary>
    /// No reader and no mode here: the array and the flag go straight to ot.
    /// </summary>
    public static DynamicThresholdParams ToDynamicThresholdParams(byte[] data, bool deepCopy)
    {
      return Module1.ot(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// The Data overload of DynamicThresholdParams shares ot with the byte[] overload above.
    /// </summary>
    public static DynamicThresholdParams ToDynamicThresholdParams(Data data, bool deepCopy)
    {
      return Module1.ot(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// The collection is not cleared or checked here; its contents after the call depend only on
    /// ou.
    /// </summary>
    public static void ToDynamicThresholdParamsList(Data data, bool deepCopy, IList<DynamicThresholdParams> collection)
    {
      Module1.ou(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// The IntPtr list form keeps the same dispose guarantee: the reader is released once bey
    /// returns or throws.
    /// </summary>
    public static void ToDynamicThresholdParamsList(IntPtr data, bool deepCopy, IList<DynamicThresholdParams> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bey(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToDynamicThresholdParamsList(byte[] data, bool deepCopy, IList<DynamicThresholdParams> collection)
    {
      Module1.ou(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Edge1D follows the same three-source pattern: IntPtr through a reader and bju, byte[] and
    /// Data through oz.
    /// </summary>
    public static Edge1D ToEdge1D(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bju(
          ( reader )
        );
      }
    }

    public static Edge1D ToEdge1D(byte[] data, bool deepCopy)
    {
      return Module1.oz(
      ( data ),
      ( deepCopy )
      );
    }

    public static Edge1D ToEdge1D(Data data, bool deepCopy)
    {
      return Module1.oz(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// Edge1D lists from a Data object use pa; the IntPtr list form below uses bew instead.
    /// </summary>
    public static void ToEdge1DList(Data data, bool deepCopy, IList<Edge1D> collection)
    {
      Module1.pa(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    public static void ToEdge1DList(IntPtr data, bool deepCopy, IList<Edge1D> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bew(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdge1DList(byte[] data, bool deepCopy, IList<Edge1D> collection)
    {
      Module1.pa(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeGoldenTemplate single-object read through bjv; the deepCopy-to-mode mapping is identical
    /// to every other IntPtr overload.
    /// </summary>
    public static EdgeGoldenTemplate ToEdgeGoldenTemplate(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjv(
          ( reader )
        );
      }
    }

    public static EdgeGoldenTemplate ToEdgeGoldenTemplate(byte[] data, bool deepCopy)
    {
      return Module1.pf(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeGoldenTemplate ToEdgeGoldenTemplate(Data data, bool deepCopy)
    {
      return Module1.pf(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// Both the Data and the byte[] list forms of EdgeGoldenTemplate call pg.
    /// </summary>
    public static void ToEdgeGoldenTemplateList(Data data, bool deepCopy, IList<EdgeGoldenTemplate> collection)
    {
      Module1.pg(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    public static void ToEdgeGoldenTemplateList(IntPtr data, bool deepCopy, IList<EdgeGoldenTemplate> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.beu(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeGoldenTemplateList(byte[] data, bool deepCopy, IList<EdgeGoldenTemplate> collection)
    {
      Module1.pg(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeModel reads through bjw, while EdgeModel_Elastic and EdgeModel2 below have their own
    /// routines, so the three model types decode independently.
    /// </summary>
    public static EdgeModel ToEdgeModel(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjw(
          ( reader )
        );
      }
    }

    public static EdgeModel ToEdgeModel(byte[] data, bool deepCopy)
    {
      return Module1.pl(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeModel ToEdgeModel(Data data, bool deepCopy)
    {
      return Module1.pl(
      ( data ),
      ( deepCopy )
      );
    }

    public static void ToEdgeModelList(Data data, bool deepCopy, IList<EdgeModel> collection)
    {
      Module1.pm(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// The collection must be an IList of EdgeModel exactly; a list of a related model type will
    /// not match this signature.
    /// </summary>
    public static void ToEdgeModelList(IntPtr data, bool deepCopy, IList<EdgeModel> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bes(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeModelList(byte[] data, bool deepCopy, IList<EdgeModel> collection)
    {
      Module1.pm(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeModel_Elastic IntPtr read: the reader mode comes from deepCopy, and bjx receives only
    /// the reader.
    /// </summary>
    public static EdgeModel_Elastic ToEdgeModel_Elastic(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjx(
          ( reader )
        );
      }
    }

    public static EdgeModel_Elastic ToEdgeModel_Elastic(byte[] data, bool deepCopy)
    {
      return Module1.pr(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeModel_Elastic ToEdgeModel_Elastic(Data data, bool deepCopy)
    {
      return Module1.pr(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// ps serves both the Data and the byte[] list forms of EdgeModel_Elastic.
    /// </summary>
    public static void ToEdgeModel_ElasticList(Data data, bool deepCopy, IList<EdgeModel_Elastic> collection)
    {
      Module1.ps(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    public static void ToEdgeModel_ElasticList(IntPtr data, bool deepCopy, IList<EdgeModel_Elastic> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.beq(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeModel_ElasticList(byte[] data, bool deepCopy, IList<EdgeModel_Elastic> collection)
    {
      Module1.ps(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeModel2 single-object read through bjy, with the same reader setup and disposal as the
    /// other IntPtr overloads.
    /// </summary>
    public static EdgeModel2 ToEdgeModel2(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjy(
          ( reader )
        );
      }
    }

    public static EdgeModel2 ToEdgeModel2(byte[] data, bool deepCopy)
    {
      return Module1.px(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeModel2 ToEdgeModel2(Data data, bool deepCopy)
    {
      return Module1.px(
      ( data ),
      ( deepCopy )
      );
    }

    public static void ToEdgeModel2List(Data data, bool deepCopy, IList<EdgeModel2> collection)
    {
      Module1.py(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// beo fills the role for EdgeModel2 lists that beq has for EdgeModel_Elastic lists.
    /// </summary>
    public static void ToEdgeModel2List(IntPtr data, bool deepCopy, IList<EdgeModel2> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.beo(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeModel2List(byte[] data, bool deepCopy, IList<EdgeModel2> collection)
    {
      Module1.py(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeScanParams and EdgeScanParams3D below are separate types with separate routines (bjz
    /// here, bka there).
    /// </summary>
    public static EdgeScanParams ToEdgeScanParams(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bjz(
          ( reader )
        );
      }
    }

    public static EdgeScanParams ToEdgeScanParams(byte[] data, bool deepCopy)
    {
      return Module1.qd(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeScanParams ToEdgeScanParams(Data data, bool deepCopy)
    {
      return Module1.qd(
      ( data ),
      ( deepCopy )
      );
    }

    public static void ToEdgeScanParamsList(Data data, bool deepCopy, IList<EdgeScanParams> collection)
    {
      Module1.qe(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// EdgeScanParams lists from memory go through bem, which receives the reader and the caller's
    /// collection.
    /// </summary>
    public static void ToEdgeScanParamsList(IntPtr data, bool deepCopy, IList<EdgeScanParams> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bem(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeScanParamsList(byte[] data, bool deepCopy, IList<EdgeScanParams> collection)
    {
      Module1.qe(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// The reader for EdgeScanParams3D is created with the same int.MaxValue argument as every
    /// other IntPtr overload.
    /// </summary>
    public static EdgeScanParams3D ToEdgeScanParams3D(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bka(
          ( reader )
        );
      }
    }

    public static EdgeScanParams3D ToEdgeScanParams3D(byte[] data, bool deepCopy)
    {
      return Module1.qj(
      ( data ),
      ( deepCopy )
      );
    }

    public static EdgeScanParams3D ToEdgeScanParams3D(Data data, bool deepCopy)
    {
      return Module1.qj(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// qk handles both the Data and the byte[] list forms of EdgeScanParams3D.
    /// </summary>
    public static void ToEdgeScanParams3DList(Data data, bool deepCopy, IList<EdgeScanParams3D> collection)
    {
      Module1.qk(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    public static void ToEdgeScanParams3DList(IntPtr data, bool deepCopy, IList<EdgeScanParams3D> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bek(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEdgeScanParams3DList(byte[] data, bool deepCopy, IList<EdgeScanParams3D> collection)
    {
      Module1.qk(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Ellipse2D single-object read through bkb; the reader is disposed after the ellipse is
    /// returned from bkb.
    /// </summary>
    public static Ellipse2D ToEllipse2D(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bkb(
          ( reader )
        );
      }
    }

    public static Ellipse2D ToEllipse2D(byte[] data, bool deepCopy)
    {
      return Module1.qp(
      ( data ),
      ( deepCopy )
      );
    }

    public static Ellipse2D ToEllipse2D(Data data, bool deepCopy)
    {
      return Module1.qp(
      ( data ),
      ( deepCopy )
      );
    }

    public static void ToEllipse2DList(Data data, bool deepCopy, IList<Ellipse2D> collection)
    {
      Module1.qq(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Ellipse2D lists from memory go through bei; the byte[] and Data list forms use qq.
    /// </summary>
    public static void ToEllipse2DList(IntPtr data, bool deepCopy, IList<Ellipse2D> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.bei(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToEllipse2DList(byte[] data, bool deepCopy, IList<Ellipse2D> collection)
    {
      Module1.qq(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Extremum1D single read through bkc; the byte[] and Data forms use qv.
    /// </summary>
    public static Extremum1D ToExtremum1D(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bkc(
          ( reader )
        );
      }
    }

    public static Extremum1D ToExtremum1D(byte[] data, bool deepCopy)
    {
      return Module1.qv(
      ( data ),
      ( deepCopy )
      );
    }

    public static Extremum1D ToExtremum1D(Data data, bool deepCopy)
    {
      return Module1.qv(
      ( data ),
      ( deepCopy )
      );
    }

    public static void ToExtremum1DList(Data data, bool deepCopy, IList<Extremum1D> collection)
    {
      Module1.qw(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Extremum1D list from memory: beg receives the reader and the caller's collection.
    /// </summary>
    public static void ToExtremum1DList(IntPtr data, bool deepCopy, IList<Extremum1D> collection)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {
        Module1.beg(
        ( reader ),
        ( collection )
        );
      }
    }

    public static void ToExtremum1DList(byte[] data, bool deepCopy, IList<Extremum1D> collection)
    {
      Module1.qw(
      ( data ),
      ( deepCopy ),
      ( collection )
      );
    }

    /// <summary>
    /// Extremum2D single-object read through bkd, with the usual Copy or Shallow reader and
    /// disposal on exit.
    /// </summary>
    public static Extremum2D ToExtremum2D(IntPtr data, bool deepCopy)
    {
      using(BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Shallow, int.MaxValue))
      {

        return Module1.bkd(
          ( reader )
        );
      }
    }

    /// <summary>
    /// The byte[] and Data overloads of Extremum2D both call rb, passing deepCopy through
    /// unchanged.
    /// </summary>
    public static Extremum2D ToExtremum2D(byte[] data, bool deepCopy)
    {
      return Module1.rb(
      ( data ),
      ( deepCopy )
      );
    }

    /// <summary>
    /// Same call as the byte[] overload above; only the static type of data selects which overload
    /// runs.
    /// </summary>
    public static Extremum2D ToExtremum2D(Data data, bool deepCopy)
    {
      return Module1.rb(
      ( data ),
      ( deepCopy )
      );
    }
  }
}
