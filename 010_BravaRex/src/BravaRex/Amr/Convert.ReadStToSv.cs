/*
 * Turns input data into typed objects: StringLabel, Stripe1D, StripeScanParams,
 * StripeScanParams3D, Surface, SurfaceCoordinatesFormat, SurfaceEdge1D, SurfaceExtremum,
 * SurfaceFormat, SurfaceLocalExtremaVerification, SurfaceRidge1D, SurfaceStripe1D and SvmModel.
 * Each conversion yields either one value or fills a caller-supplied IList, and takes up to three
 * input forms: a native address (nint), a byte array, or a global::Amr.Data. The byte[] and
 * Amr.Data forms pass their arguments unchanged to one Module1 routine per type, which serves both
 * by overloading. The nint form instead wraps the address in a BinaryReader, with deepCopy
 * choosing BinaryMode.Copy or BinaryMode.Read, and hands only that reader to a different Module1
 * routine. These methods read and write no fields of Convert.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
    public partial class Convert
    {
        /// <summary>
        /// Offered only for Amr.Data input. MarshalAs(UnmanagedType.U1) marshals deepCopy as a
        /// one-byte value whenever this method is reached through interop, and the same attribute
        /// appears on every deepCopy parameter in this class.
        /// </summary>
        public static StringLabel ToStringLabel(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // The flag is forwarded unchanged, so any copying decision is made by Module1.ant
            // rather than here.
            return global::Module1.ant(data, deepCopy);
        }

        /// <summary>
        /// Nothing is returned; results reach the caller only through collection, which the caller
        /// creates and owns.
        /// </summary>
        public static void ToStringLabelList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StringLabel> collection) {
            // Module1.anu serves both this overload and the byte[] overload below, which differ
            // only in the static type of data.
            global::Module1.anu(data, deepCopy, collection);
        }

        /// <summary>
        /// Unlike the other two list forms, this one takes no length, so the reader is bounded only
        /// by the int.MaxValue passed as its third argument. The address must point to readable
        /// memory for the whole call.
        /// </summary>
        public static void ToStringLabelList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StringLabel> collection) {
            // deepCopy true selects BinaryMode.Copy and false selects BinaryMode.Read, so with
            // false the memory at data is read in place and must not be freed or changed while the
            // call runs.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                // The using block disposes the reader once awq returns, and also if it throws, so
                // the reader never outlives this call.
                global::Module1.awq(reader, collection);
            }
        }

        /// <summary>
        /// Same routine as the Amr.Data list overload; overload resolution on byte[] picks its
        /// byte-array form.
        /// </summary>
        public static void ToStringLabelList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StringLabel> collection) {
            global::Module1.anu(data, deepCopy, collection);
        }

        /// <summary>
        /// The pointer form builds a reader instead of calling anz, which the byte[] and Amr.Data
        /// forms share.
        /// </summary>
        public static Stripe1D ToStripe1D(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // Same mode choice as every pointer overload: true gives Copy, false gives Read.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                // The return happens inside the using block, so the value is obtained from bnx
                // before the reader is disposed.
                return global::Module1.bnx(reader);
            }
        }

        /// <summary>
        /// Forwards to anz with deepCopy unchanged.
        /// </summary>
        public static Stripe1D ToStripe1D(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.anz(data, deepCopy);
        }

        /// <summary>
        /// Same target routine as the byte[] overload above; only the input type differs.
        /// </summary>
        public static Stripe1D ToStripe1D(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.anz(data, deepCopy);
        }

        /// <summary>
        /// Results arrive only through collection; the method returns nothing.
        /// </summary>
        public static void ToStripe1DList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Stripe1D> collection) {
            global::Module1.aoa(data, deepCopy, collection);
        }

        /// <summary>
        /// The reader is given only to awo, which receives no deepCopy flag; the flag's only effect
        /// here is the BinaryMode chosen.
        /// </summary>
        public static void ToStripe1DList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Stripe1D> collection) {
            // deepCopy maps to Copy or Read exactly as in the other pointer overloads.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awo(reader, collection);
            }
        }

        /// <summary>
        /// Shares aoa with the Amr.Data list overload.
        /// </summary>
        public static void ToStripe1DList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Stripe1D> collection) {
            global::Module1.aoa(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer input for one StripeScanParams, read through bny.
        /// </summary>
        public static StripeScanParams ToStripeScanParams(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // With deepCopy false the memory at data is read in place for the duration of the
            // call.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                // Reader disposal follows the return value's computation, both inside the using
                // block.
                return global::Module1.bny(reader);
            }
        }

        /// <summary>
        /// Byte-array and Amr.Data forms both reach aof.
        /// </summary>
        public static StripeScanParams ToStripeScanParams(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aof(data, deepCopy);
        }

        /// <summary>
        /// Identical forwarding to the byte[] overload.
        /// </summary>
        public static StripeScanParams ToStripeScanParams(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aof(data, deepCopy);
        }

        /// <summary>
        /// Fills collection through aog; nothing is returned.
        /// </summary>
        public static void ToStripeScanParamsList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams> collection) {
            global::Module1.aog(data, deepCopy, collection);
        }

        /// <summary>
        /// List form over a native address, through awm.
        /// </summary>
        public static void ToStripeScanParamsList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams> collection) {
            // The reader wraps data with no explicit length, using int.MaxValue as its bound.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awm(reader, collection);
            }
        }

        /// <summary>
        /// Same aog routine as the Amr.Data list overload.
        /// </summary>
        public static void ToStripeScanParamsList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams> collection) {
            global::Module1.aog(data, deepCopy, collection);
        }

        /// <summary>
        /// The 3D parameters follow the same pattern as StripeScanParams, with bnz as the pointer
        /// routine.
        /// </summary>
        public static StripeScanParams3D ToStripeScanParams3D(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // Copy when deepCopy is true, Read otherwise.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.bnz(reader);
            }
        }

        /// <summary>
        /// Forwards to aol, shared with the Amr.Data overload.
        /// </summary>
        public static StripeScanParams3D ToStripeScanParams3D(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aol(data, deepCopy);
        }

        /// <summary>
        /// Identical forwarding to the byte[] overload above.
        /// </summary>
        public static StripeScanParams3D ToStripeScanParams3D(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aol(data, deepCopy);
        }

        /// <summary>
        /// Results come back only through collection.
        /// </summary>
        public static void ToStripeScanParams3DList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams3D> collection) {
            global::Module1.aom(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list form; the reader goes to awk.
        /// </summary>
        public static void ToStripeScanParams3DList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams3D> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                // awk gets the reader and collection but not the flag.
                global::Module1.awk(reader, collection);
            }
        }

        /// <summary>
        /// Same aom routine as the Amr.Data list overload.
        /// </summary>
        public static void ToStripeScanParams3DList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<StripeScanParams3D> collection) {
            global::Module1.aom(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for a single Surface; boa reads from the wrapped address.
        /// </summary>
        public static Surface ToSurface(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // As in each pointer overload, false leaves the source memory in use rather than
            // copied.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.boa(reader);
            }
        }

        /// <summary>
        /// Forwards to aor, which the Amr.Data form also calls.
        /// </summary>
        public static Surface ToSurface(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aor(data, deepCopy);
        }

        /// <summary>
        /// Same routine as the byte[] overload.
        /// </summary>
        public static Surface ToSurface(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aor(data, deepCopy);
        }

        /// <summary>
        /// Fills collection through aos.
        /// </summary>
        public static void ToSurfaceList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Surface> collection) {
            global::Module1.aos(data, deepCopy, collection);
        }

        /// <summary>
        /// Native-address list form, read by awi.
        /// </summary>
        public static void ToSurfaceList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Surface> collection) {
            // The reader is disposed when the block ends, on both success and exception.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awi(reader, collection);
            }
        }

        /// <summary>
        /// Shares aos with the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Surface> collection) {
            global::Module1.aos(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceCoordinatesFormat through bob.
        /// </summary>
        public static SurfaceCoordinatesFormat ToSurfaceCoordinatesFormat(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.bob(reader);
            }
        }

        /// <summary>
        /// byte[] and Amr.Data forms both reach aox.
        /// </summary>
        public static SurfaceCoordinatesFormat ToSurfaceCoordinatesFormat(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aox(data, deepCopy);
        }

        /// <summary>
        /// Same forwarding as the byte[] overload.
        /// </summary>
        public static SurfaceCoordinatesFormat ToSurfaceCoordinatesFormat(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aox(data, deepCopy);
        }

        /// <summary>
        /// Results come back only in collection, through aoy.
        /// </summary>
        public static void ToSurfaceCoordinatesFormatList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceCoordinatesFormat> collection) {
            global::Module1.aoy(data, deepCopy, collection);
        }

        /// <summary>
        /// List form over a native address; awg receives the reader.
        /// </summary>
        public static void ToSurfaceCoordinatesFormatList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceCoordinatesFormat> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awg(reader, collection);
            }
        }

        /// <summary>
        /// Same aoy routine as the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceCoordinatesFormatList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceCoordinatesFormat> collection) {
            global::Module1.aoy(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceEdge1D, read by boc.
        /// </summary>
        public static SurfaceEdge1D ToSurfaceEdge1D(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.boc(reader);
            }
        }

        /// <summary>
        /// Forwards to apd, shared with the Amr.Data overload.
        /// </summary>
        public static SurfaceEdge1D ToSurfaceEdge1D(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apd(data, deepCopy);
        }

        /// <summary>
        /// Identical target to the byte[] overload.
        /// </summary>
        public static SurfaceEdge1D ToSurfaceEdge1D(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apd(data, deepCopy);
        }

        /// <summary>
        /// Fills collection through ape.
        /// </summary>
        public static void ToSurfaceEdge1DList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceEdge1D> collection) {
            global::Module1.ape(data, deepCopy, collection);
        }

        /// <summary>
        /// Native-address list form, read by awe.
        /// </summary>
        public static void ToSurfaceEdge1DList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceEdge1D> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awe(reader, collection);
            }
        }

        /// <summary>
        /// Shares ape with the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceEdge1DList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceEdge1D> collection) {
            global::Module1.ape(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceExtremum via bod.
        /// </summary>
        public static SurfaceExtremum ToSurfaceExtremum(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.bod(reader);
            }
        }

        /// <summary>
        /// byte[] and Amr.Data forms both reach apj.
        /// </summary>
        public static SurfaceExtremum ToSurfaceExtremum(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apj(data, deepCopy);
        }

        /// <summary>
        /// Same forwarding as the byte[] overload.
        /// </summary>
        public static SurfaceExtremum ToSurfaceExtremum(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apj(data, deepCopy);
        }

        /// <summary>
        /// Results arrive only in collection, through apk.
        /// </summary>
        public static void ToSurfaceExtremumList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceExtremum> collection) {
            global::Module1.apk(data, deepCopy, collection);
        }

        /// <summary>
        /// List form over a native address; awc receives the reader.
        /// </summary>
        public static void ToSurfaceExtremumList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceExtremum> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awc(reader, collection);
            }
        }

        /// <summary>
        /// Same apk routine as the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceExtremumList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceExtremum> collection) {
            global::Module1.apk(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceFormat through boe.
        /// </summary>
        public static SurfaceFormat ToSurfaceFormat(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.boe(reader);
            }
        }

        /// <summary>
        /// Forwards to app, shared with the Amr.Data overload.
        /// </summary>
        public static SurfaceFormat ToSurfaceFormat(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.app(data, deepCopy);
        }

        /// <summary>
        /// Identical target to the byte[] overload.
        /// </summary>
        public static SurfaceFormat ToSurfaceFormat(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.app(data, deepCopy);
        }

        /// <summary>
        /// Fills collection through apq.
        /// </summary>
        public static void ToSurfaceFormatList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceFormat> collection) {
            global::Module1.apq(data, deepCopy, collection);
        }

        /// <summary>
        /// Native-address list form, read by awa.
        /// </summary>
        public static void ToSurfaceFormatList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceFormat> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.awa(reader, collection);
            }
        }

        /// <summary>
        /// Shares apq with the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceFormatList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceFormat> collection) {
            global::Module1.apq(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceLocalExtremaVerification through bof.
        /// </summary>
        public static SurfaceLocalExtremaVerification ToSurfaceLocalExtremaVerification(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.bof(reader);
            }
        }

        /// <summary>
        /// byte[] and Amr.Data forms both reach apv.
        /// </summary>
        public static SurfaceLocalExtremaVerification ToSurfaceLocalExtremaVerification(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apv(data, deepCopy);
        }

        /// <summary>
        /// Same forwarding as the byte[] overload.
        /// </summary>
        public static SurfaceLocalExtremaVerification ToSurfaceLocalExtremaVerification(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.apv(data, deepCopy);
        }

        /// <summary>
        /// Results arrive only in collection, through apw.
        /// </summary>
        public static void ToSurfaceLocalExtremaVerificationList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceLocalExtremaVerification> collection) {
            global::Module1.apw(data, deepCopy, collection);
        }

        /// <summary>
        /// List form over a native address; avy receives the reader.
        /// </summary>
        public static void ToSurfaceLocalExtremaVerificationList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceLocalExtremaVerification> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.avy(reader, collection);
            }
        }

        /// <summary>
        /// Same apw routine as the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceLocalExtremaVerificationList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceLocalExtremaVerification> collection) {
            global::Module1.apw(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceRidge1D via bog.
        /// </summary>
        public static SurfaceRidge1D ToSurfaceRidge1D(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.bog(reader);
            }
        }

        /// <summary>
        /// Forwards to aqb, shared with the Amr.Data overload.
        /// </summary>
        public static SurfaceRidge1D ToSurfaceRidge1D(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aqb(data, deepCopy);
        }

        /// <summary>
        /// Identical target to the byte[] overload.
        /// </summary>
        public static SurfaceRidge1D ToSurfaceRidge1D(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aqb(data, deepCopy);
        }

        /// <summary>
        /// Fills collection through aqc.
        /// </summary>
        public static void ToSurfaceRidge1DList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceRidge1D> collection) {
            global::Module1.aqc(data, deepCopy, collection);
        }

        /// <summary>
        /// Native-address list form, read by avw.
        /// </summary>
        public static void ToSurfaceRidge1DList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceRidge1D> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.avw(reader, collection);
            }
        }

        /// <summary>
        /// Shares aqc with the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceRidge1DList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceRidge1D> collection) {
            global::Module1.aqc(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer form for one SurfaceStripe1D via boh.
        /// </summary>
        public static SurfaceStripe1D ToSurfaceStripe1D(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                return global::Module1.boh(reader);
            }
        }

        /// <summary>
        /// byte[] and Amr.Data forms both reach aqh.
        /// </summary>
        public static SurfaceStripe1D ToSurfaceStripe1D(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aqh(data, deepCopy);
        }

        /// <summary>
        /// Same forwarding as the byte[] overload.
        /// </summary>
        public static SurfaceStripe1D ToSurfaceStripe1D(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return global::Module1.aqh(data, deepCopy);
        }

        /// <summary>
        /// Results arrive only in collection, through aqi.
        /// </summary>
        public static void ToSurfaceStripe1DList(global::Amr.Data data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceStripe1D> collection) {
            global::Module1.aqi(data, deepCopy, collection);
        }

        /// <summary>
        /// List form over a native address; avu receives the reader.
        /// </summary>
        public static void ToSurfaceStripe1DList(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceStripe1D> collection) {
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                global::Module1.avu(reader, collection);
            }
        }

        /// <summary>
        /// Same aqi routine as the Amr.Data list overload.
        /// </summary>
        public static void ToSurfaceStripe1DList(byte[] data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<SurfaceStripe1D> collection) {
            global::Module1.aqi(data, deepCopy, collection);
        }

        /// <summary>
        /// The SvmModel conversion here takes only a native address and follows the same reader
        /// pattern as the other pointer overloads.
        /// </summary>
        public static SvmModel ToSvmModel(nint data, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // deepCopy picks Copy or Read; with Read, data must stay valid until boi returns.
            using (BinaryReader reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Read, int.MaxValue)) {
                // The model is produced by boi before the using block disposes the reader.
                return global::Module1.boi(reader);
            }
        }
    }
}
