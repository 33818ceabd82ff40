/*
 * Decodes serialized data into managed objects of several types, such as coordinate transforms, 3D
 * positions, profile parts, QR codes, ranges and parameter sets, by forwarding to static routines
 * on Module1. Most types get three single-value overloads and three list overloads, one for each
 * kind of source: an Amr.Data, a byte array or a raw nint address. The byte array and Amr.Data
 * overloads pass the source straight to one shared routine. The address overloads first wrap the
 * address in a BinaryReader, with Copy or Reference mode chosen by deepCopy, and then call a
 * separate routine that reads from it. List overloads return nothing and deliver their results
 * through the collection the caller passes in.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// For a single value, PointCloudCoordinateTransform has only this Amr.Data form; byte[]
        /// and address sources are taken only by the list overloads below. The U1 attribute makes
        /// the flag marshal as a one-byte value when the method is called across native interop,
        /// and managed callers simply pass a bool.
        /// </summary>
        public static PointCloudCoordinateTransform ToPointCloudCoordinateTransform(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afe(data, deepCopy);

        /// <summary>
        /// Results go into the caller's collection instead of a returned list, so the caller picks
        /// the concrete list type; whether items already in it are kept is up to aff, not this
        /// method. No null check on data or collection is made here, and the same holds for every
        /// overload in this class.
        /// </summary>
        public static void ToPointCloudCoordinateTransformList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PointCloudCoordinateTransform> collection) =>
            global::Module1.aff(data, deepCopy, collection);

        /// <summary>
        /// The only input is an address with no length argument, so how far reading goes is left to
        /// the reader and to azm.
        /// </summary>
        public static void ToPointCloudCoordinateTransformList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PointCloudCoordinateTransform> collection)
        {
             // With deepCopy true the reader gets BinaryMode.Copy, and with false it gets
             // BinaryMode.Reference; int.MaxValue is always its third argument. The using block
             // disposes the reader as soon as azm returns, so all reading has to finish inside
             // that call.
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.azm(br, collection); 
        }

        /// <summary>
        /// This overload shares the routine name aff with the Amr.Data overload, and the compiler
        /// picks the matching aff by the static type of data; no BinaryReader is built on this
        /// path.
        /// </summary>
        public static void ToPointCloudCoordinateTransformList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PointCloudCoordinateTransform> collection) =>
            global::Module1.aff(data, deepCopy, collection);

        /// <summary>
        /// bmn's result is returned from inside the using block. The value is produced first, the
        /// reader is disposed next, and only then does the caller get the Position3D.
        /// </summary>
        public static Position3D ToPosition3D(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             // Worked case: ToPosition3D(ptr, false) builds a Reference-mode reader over ptr,
             // calls bmn once, disposes the reader and hands back the value bmn produced.
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmn(br); 
        }

        /// <summary>
        /// The byte array and Amr.Data sources for a single Position3D both go through afk, while
        /// an address goes through bmn.
        /// </summary>
        public static Position3D ToPosition3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afk(data, deepCopy);

        public static Position3D ToPosition3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afk(data, deepCopy);

        /// <summary>
        /// For Position3D lists, afl serves the Amr.Data and byte[] sources and azk serves the
        /// address source.
        /// </summary>
        public static void ToPosition3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Position3D> collection) =>
            global::Module1.afl(data, deepCopy, collection);

        /// <summary>
        /// This mirrors the single-value address overload, except that azk delivers into collection
        /// and nothing is carried out of the using block.
        /// </summary>
        public static void ToPosition3DList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Position3D> collection)
        {
             // The reader exists only while azk runs, so in Reference mode the reader's view of
             // the address is gone once this method returns.
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.azk(br, collection); 
        }

        public static void ToPosition3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Position3D> collection) =>
            global::Module1.afl(data, deepCopy, collection);

        /// <summary>
        /// PreSplitProcessingParams uses the same three-source pattern: bmo reads from an address,
        /// and afq handles bytes and Amr.Data.
        /// </summary>
        public static PreSplitProcessingParams ToPreSplitProcessingParams(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmo(br); 
        }

        public static PreSplitProcessingParams ToPreSplitProcessingParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afq(data, deepCopy);

        public static PreSplitProcessingParams ToPreSplitProcessingParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afq(data, deepCopy);

        /// <summary>
        /// For PreSplitProcessingParams lists, afr covers the Amr.Data and byte[] sources.
        /// </summary>
        public static void ToPreSplitProcessingParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PreSplitProcessingParams> collection) =>
            global::Module1.afr(data, deepCopy, collection);

        /// <summary>
        /// An address source for a PreSplitProcessingParams list is read by azi through the reader
        /// built below.
        /// </summary>
        public static void ToPreSplitProcessingParamsList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PreSplitProcessingParams> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.azi(br, collection); 
        }

        public static void ToPreSplitProcessingParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<PreSplitProcessingParams> collection) =>
            global::Module1.afr(data, deepCopy, collection);

        /// <summary>
        /// For a single Profile, bmp reads from an address and afw handles byte[] and Amr.Data. For
        /// example, ToProfile(ptr, true) builds a Copy-mode reader, calls bmp, disposes the reader
        /// and returns the Profile.
        /// </summary>
        public static Profile ToProfile(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmp(br); 
        }

        public static Profile ToProfile(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afw(data, deepCopy);

        public static Profile ToProfile(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.afw(data, deepCopy);

        /// <summary>
        /// For Profile lists, afx handles the Amr.Data and byte[] sources and azg handles an
        /// address.
        /// </summary>
        public static void ToProfileList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Profile> collection) =>
            global::Module1.afx(data, deepCopy, collection);

        public static void ToProfileList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Profile> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.azg(br, collection); 
        }

        public static void ToProfileList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Profile> collection) =>
            global::Module1.afx(data, deepCopy, collection);

        /// <summary>
        /// ProfileEdge routines: bmq reads a single value from an address, and agc handles byte[]
        /// and Amr.Data.
        /// </summary>
        public static ProfileEdge ToProfileEdge(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmq(br); 
        }

        public static ProfileEdge ToProfileEdge(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agc(data, deepCopy);

        public static ProfileEdge ToProfileEdge(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agc(data, deepCopy);

        /// <summary>
        /// ProfileEdge lists go through agd for Amr.Data and bytes and through aze for an address.
        /// </summary>
        public static void ToProfileEdgeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileEdge> collection) =>
            global::Module1.agd(data, deepCopy, collection);

        public static void ToProfileEdgeList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileEdge> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.aze(br, collection); 
        }

        public static void ToProfileEdgeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileEdge> collection) =>
            global::Module1.agd(data, deepCopy, collection);

        /// <summary>
        /// ProfileRidge routines: bmr reads a single value from an address, and agi handles the
        /// other two sources.
        /// </summary>
        public static ProfileRidge ToProfileRidge(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmr(br); 
        }

        public static ProfileRidge ToProfileRidge(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agi(data, deepCopy);

        public static ProfileRidge ToProfileRidge(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agi(data, deepCopy);

        /// <summary>
        /// ProfileRidge lists use agj for Amr.Data and bytes and azc for an address, with the same
        /// reader lifetime as the other address overloads.
        /// </summary>
        public static void ToProfileRidgeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileRidge> collection) =>
            global::Module1.agj(data, deepCopy, collection);

        public static void ToProfileRidgeList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileRidge> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.azc(br, collection); 
        }

        public static void ToProfileRidgeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileRidge> collection) =>
            global::Module1.agj(data, deepCopy, collection);

        /// <summary>
        /// ProfileSection routines: bms reads from an address, and ago handles byte[] and Amr.Data.
        /// </summary>
        public static ProfileSection ToProfileSection(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bms(br); 
        }

        public static ProfileSection ToProfileSection(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ago(data, deepCopy);

        public static ProfileSection ToProfileSection(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ago(data, deepCopy);

        /// <summary>
        /// ProfileSection lists use agp for Amr.Data and bytes and aza for an address.
        /// </summary>
        public static void ToProfileSectionList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileSection> collection) =>
            global::Module1.agp(data, deepCopy, collection);

        public static void ToProfileSectionList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileSection> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.aza(br, collection); 
        }

        public static void ToProfileSectionList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileSection> collection) =>
            global::Module1.agp(data, deepCopy, collection);

        /// <summary>
        /// ProfileStripe routines: bmt reads from an address, and agu handles byte[] and Amr.Data.
        /// </summary>
        public static ProfileStripe ToProfileStripe(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmt(br); 
        }

        public static ProfileStripe ToProfileStripe(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agu(data, deepCopy);

        public static ProfileStripe ToProfileStripe(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.agu(data, deepCopy);

        /// <summary>
        /// ProfileStripe lists use agv for Amr.Data and bytes and ayy for an address.
        /// </summary>
        public static void ToProfileStripeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileStripe> collection) =>
            global::Module1.agv(data, deepCopy, collection);

        public static void ToProfileStripeList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileStripe> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.ayy(br, collection); 
        }

        public static void ToProfileStripeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ProfileStripe> collection) =>
            global::Module1.agv(data, deepCopy, collection);

        /// <summary>
        /// QRCode routines: bmu reads a single value from an address, and aha handles byte[] and
        /// Amr.Data.
        /// </summary>
        public static QRCode ToQRCode(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmu(br); 
        }

        public static QRCode ToQRCode(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.aha(data, deepCopy);

        public static QRCode ToQRCode(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.aha(data, deepCopy);

        /// <summary>
        /// QRCode lists use ahb for Amr.Data and bytes and ayw for an address.
        /// </summary>
        public static void ToQRCodeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QRCode> collection) =>
            global::Module1.ahb(data, deepCopy, collection);

        public static void ToQRCodeList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QRCode> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.ayw(br, collection); 
        }

        public static void ToQRCodeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QRCode> collection) =>
            global::Module1.ahb(data, deepCopy, collection);

        /// <summary>
        /// QuadraticFunction routines: bmv reads from an address, and ahg handles byte[] and
        /// Amr.Data.
        /// </summary>
        public static QuadraticFunction ToQuadraticFunction(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmv(br); 
        }

        public static QuadraticFunction ToQuadraticFunction(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahg(data, deepCopy);

        public static QuadraticFunction ToQuadraticFunction(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahg(data, deepCopy);

        /// <summary>
        /// QuadraticFunction lists use ahh for Amr.Data and bytes and ayu for an address.
        /// </summary>
        public static void ToQuadraticFunctionList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QuadraticFunction> collection) =>
            global::Module1.ahh(data, deepCopy, collection);

        public static void ToQuadraticFunctionList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QuadraticFunction> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.ayu(br, collection); 
        }

        public static void ToQuadraticFunctionList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<QuadraticFunction> collection) =>
            global::Module1.ahh(data, deepCopy, collection);

        /// <summary>
        /// Range routines: bmw reads a single value from an address, and ahm handles byte[] and
        /// Amr.Data.
        /// </summary>
        public static Range ToRange(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmw(br); 
        }

        public static Range ToRange(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahm(data, deepCopy);

        public static Range ToRange(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahm(data, deepCopy);

        /// <summary>
        /// Range lists use ahn for Amr.Data and bytes and ays for an address.
        /// </summary>
        public static void ToRangeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Range> collection) =>
            global::Module1.ahn(data, deepCopy, collection);

        public static void ToRangeList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Range> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.ays(br, collection); 
        }

        public static void ToRangeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Range> collection) =>
            global::Module1.ahn(data, deepCopy, collection);

        /// <summary>
        /// RangeThresholdParams routines: bmx reads from an address, and ahs handles byte[] and
        /// Amr.Data.
        /// </summary>
        public static RangeThresholdParams ToRangeThresholdParams(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmx(br); 
        }

        public static RangeThresholdParams ToRangeThresholdParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahs(data, deepCopy);

        public static RangeThresholdParams ToRangeThresholdParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahs(data, deepCopy);

        /// <summary>
        /// RangeThresholdParams lists use aht for Amr.Data and bytes and ayq for an address.
        /// </summary>
        public static void ToRangeThresholdParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<RangeThresholdParams> collection) =>
            global::Module1.aht(data, deepCopy, collection);

        public static void ToRangeThresholdParamsList(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<RangeThresholdParams> collection)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 global::Module1.ayq(br, collection); 
        }

        public static void ToRangeThresholdParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<RangeThresholdParams> collection) =>
            global::Module1.aht(data, deepCopy, collection);

        /// <summary>
        /// ReadCharactersModelId has only single-value overloads here, so there are no list forms
        /// for this type. bmy reads from an address, and ahy handles byte[] and Amr.Data.
        /// </summary>
        public static ReadCharactersModelId ToReadCharactersModelId(nint data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
             using (var br = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Reference, int.MaxValue))
                 return global::Module1.bmy(br); 
        }

        /// <summary>
        /// As with the other byte[] overloads, this passes deepCopy through unchanged to ahy and
        /// builds no reader itself, so the effect of the flag on this path is decided by ahy.
        /// </summary>
        public static ReadCharactersModelId ToReadCharactersModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahy(data, deepCopy);

        public static ReadCharactersModelId ToReadCharactersModelId(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) =>
            global::Module1.ahy(data, deepCopy);
    }
}
