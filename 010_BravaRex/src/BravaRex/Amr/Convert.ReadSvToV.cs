/*
 * Reads serialized data back into typed objects: SvmModel, the telecentric camera types, Tensor,
 * TensorFormat, TexemModel, the text segmentation and thresholding types, ThresholdParams, the 3D
 * limit types and ValueLimits. Each call yields either one object or a sequence added to an IList
 * the caller supplies. The byte[] and Data overloads pass the input and the deepCopy flag on
 * unchanged to a Module1 method, and both of these input kinds for one type call the same Module1
 * name. The IntPtr overloads wrap the pointer in a BinaryReader whose mode is Copy when deepCopy
 * is true and Share otherwise, pass that reader to a different Module1 method, and dispose it on
 * leaving the using block. Convert holds no fields, so nothing here carries state from one call to
 * the next.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Amr;

namespace BravaRex.Amr{
    public partial class Convert
    {
        #region SvmModel
        /// <summary>
        /// Passes the array and flag straight to Module1.aqn and returns its result unchanged. The
        /// MarshalAs(U1) attribute only changes how the flag is marshaled when this method is
        /// reached across an interop boundary, where it travels as one byte; managed callers pass
        /// an ordinary bool.
        /// </summary>
        public static SvmModel ToSvmModel(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqn(data, deepCopy);
        }

        /// <summary>
        /// Same target name as the byte[] overload, so the compiler picks the aqn overload from the
        /// static type of data. SvmModel has no single-object pointer form here; a pointer can only
        /// be read through ToSvmModelList(IntPtr, ...).
        /// </summary>
        public static SvmModel ToSvmModel(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqn(data, deepCopy);
        }

        /// <summary>
        /// Results go into the caller's collection rather than a new list, so the caller chooses
        /// the IList implementation; the method returns nothing, so the collection is its only
        /// output.
        /// </summary>
        public static void ToSvmModelList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SvmModel> collection)
        {
            Module1.aqo(data, deepCopy, collection);
        }

        /// <summary>
        /// deepCopy picks the reader mode: true gives BinaryMode.Copy, false gives
        /// BinaryMode.Share. data must point at readable memory for the whole call, because avs
        /// reads through the reader before the using block ends.
        /// </summary>
        public static void ToSvmModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SvmModel> collection)
        {
            // int.MaxValue is passed as the third argument instead of any length from the caller,
            // so this method sets no smaller bound of its own on how far the reader may go.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                // The reader is disposed as soon as avs returns or throws, so avs must finish all
                // reading inside this call; on an exception, any items it had already added stay
                // in the collection.
                Module1.avs(reader, collection);
            }
        }

        /// <summary>
        /// Calls the same aqo as the Data overload, so both input kinds fill the list through one
        /// path.
        /// </summary>
        public static void ToSvmModelList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SvmModel> collection)
        {
            Module1.aqo(data, deepCopy, collection);
        }
        #endregion

        #region TelecentricCameraBasicParams
        /// <summary>
        /// The return sits inside the using block: C# evaluates Module1.boj(reader) first and
        /// disposes the reader after, so the object is fully read before disposal.
        /// </summary>
        public static TelecentricCameraBasicParams ToTelecentricCameraBasicParams(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.boj(reader);
            }
        }

        /// <summary>
        /// The byte[] and Data overloads share Module1.aqt; only the pointer overload goes through
        /// a BinaryReader.
        /// </summary>
        public static TelecentricCameraBasicParams ToTelecentricCameraBasicParams(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqt(data, deepCopy);
        }

        public static TelecentricCameraBasicParams ToTelecentricCameraBasicParams(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqt(data, deepCopy);
        }

        /// <summary>
        /// Fills rather than returns a list, matching the other list methods, so repeated calls
        /// with one collection gather results from several inputs in it.
        /// </summary>
        public static void ToTelecentricCameraBasicParamsList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraBasicParams> collection)
        {
            Module1.aqu(data, deepCopy, collection);
        }

        /// <summary>
        /// Same reader setup as the single-object pointer overload, but the reader goes to
        /// Module1.avq together with the collection, and nothing is returned.
        /// </summary>
        public static void ToTelecentricCameraBasicParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraBasicParams> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avq(reader, collection);
            }
        }

        public static void ToTelecentricCameraBasicParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraBasicParams> collection)
        {
            Module1.aqu(data, deepCopy, collection);
        }
        #endregion

        #region TelecentricCameraModel
        /// <summary>
        /// Reads one TelecentricCameraModel from raw memory; with deepCopy false the reader is
        /// built in Share mode, with true in Copy mode.
        /// </summary>
        public static TelecentricCameraModel ToTelecentricCameraModel(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bok(reader);
            }
        }

        /// <summary>
        /// Forwards to Module1.aqz; the Data overload below calls the same name.
        /// </summary>
        public static TelecentricCameraModel ToTelecentricCameraModel(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqz(data, deepCopy);
        }

        public static TelecentricCameraModel ToTelecentricCameraModel(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.aqz(data, deepCopy);
        }

        /// <summary>
        /// The Data and byte[] list overloads both call Module1.ara, so the pair behaves alike
        /// apart from the input type.
        /// </summary>
        public static void ToTelecentricCameraModelList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraModel> collection)
        {
            Module1.ara(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer lists for this type go to Module1.avo; the reader exists only for the length of
        /// that call.
        /// </summary>
        public static void ToTelecentricCameraModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraModel> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avo(reader, collection);
            }
        }

        public static void ToTelecentricCameraModelList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TelecentricCameraModel> collection)
        {
            Module1.ara(data, deepCopy, collection);
        }
        #endregion

        #region Tensor
        /// <summary>
        /// Shows the naming pattern for each type: single Tensor from byte[] or Data calls arf, a
        /// list from those inputs calls arg, a single Tensor from a pointer calls bol, and a list
        /// from a pointer calls avm.
        /// </summary>
        public static Tensor ToTensor(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bol(reader);
            }
        }

        /// <summary>
        /// No reader is built here; the array and flag reach Module1.arf as given.
        /// </summary>
        public static Tensor ToTensor(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arf(data, deepCopy);
        }

        public static Tensor ToTensor(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arf(data, deepCopy);
        }

        /// <summary>
        /// Passes the collection on as given; what goes into it is decided by Module1.arg.
        /// </summary>
        public static void ToTensorList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Tensor> collection)
        {
            Module1.arg(data, deepCopy, collection);
        }

        /// <summary>
        /// The reader is disposed on leaving the block even if Module1.avm throws.
        /// </summary>
        public static void ToTensorList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Tensor> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avm(reader, collection);
            }
        }

        public static void ToTensorList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Tensor> collection)
        {
            Module1.arg(data, deepCopy, collection);
        }
        #endregion

        #region TensorFormat
        /// <summary>
        /// Reads one TensorFormat through a BinaryReader over data and returns the result of
        /// Module1.bom once it has finished reading.
        /// </summary>
        public static TensorFormat ToTensorFormat(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bom(reader);
            }
        }

        /// <summary>
        /// Shares Module1.arl with the Data overload.
        /// </summary>
        public static TensorFormat ToTensorFormat(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arl(data, deepCopy);
        }

        public static TensorFormat ToTensorFormat(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arl(data, deepCopy);
        }

        /// <summary>
        /// List form for Data input; Module1.arm receives the flag unchanged.
        /// </summary>
        public static void ToTensorFormatList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TensorFormat> collection)
        {
            Module1.arm(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list goes to Module1.avk with the reader; deepCopy only matters through the
        /// reader mode chosen here.
        /// </summary>
        public static void ToTensorFormatList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TensorFormat> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avk(reader, collection);
            }
        }

        public static void ToTensorFormatList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TensorFormat> collection)
        {
            Module1.arm(data, deepCopy, collection);
        }
        #endregion

        #region TexemModel
        /// <summary>
        /// Single TexemModel from a pointer comes from Module1.bon, read before the reader is
        /// disposed.
        /// </summary>
        public static TexemModel ToTexemModel(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bon(reader);
            }
        }

        /// <summary>
        /// byte[] and Data both go to Module1.arr, so a change to that call reaches both overloads.
        /// </summary>
        public static TexemModel ToTexemModel(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arr(data, deepCopy);
        }

        public static TexemModel ToTexemModel(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arr(data, deepCopy);
        }

        /// <summary>
        /// Collection filling for TexemModel from Data or byte[] runs through Module1.ars.
        /// </summary>
        public static void ToTexemModelList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TexemModel> collection)
        {
            Module1.ars(data, deepCopy, collection);
        }

        /// <summary>
        /// The pointer list path uses Module1.avi, a different method from the one for Data and
        /// byte[] input.
        /// </summary>
        public static void ToTexemModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TexemModel> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avi(reader, collection);
            }
        }

        public static void ToTexemModelList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TexemModel> collection)
        {
            Module1.ars(data, deepCopy, collection);
        }
        #endregion

        #region TextSegmentation
        /// <summary>
        /// Same reader pattern as the other pointer overloads, handing the reader to Module1.boo
        /// for a TextSegmentation.
        /// </summary>
        public static TextSegmentation ToTextSegmentation(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.boo(reader);
            }
        }

        /// <summary>
        /// Forwards to Module1.arx; the Data overload calls the same name.
        /// </summary>
        public static TextSegmentation ToTextSegmentation(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arx(data, deepCopy);
        }

        public static TextSegmentation ToTextSegmentation(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.arx(data, deepCopy);
        }

        /// <summary>
        /// Module1.ary serves both list overloads that take Data or byte[].
        /// </summary>
        public static void ToTextSegmentationList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentation> collection)
        {
            Module1.ary(data, deepCopy, collection);
        }

        /// <summary>
        /// The reader over data is passed with the collection to Module1.avg.
        /// </summary>
        public static void ToTextSegmentationList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentation> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avg(reader, collection);
            }
        }

        public static void ToTextSegmentationList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentation> collection)
        {
            Module1.ary(data, deepCopy, collection);
        }
        #endregion

        #region TextSegmentationMethod
        /// <summary>
        /// Reads one TextSegmentationMethod from the pointer; the reader mode follows deepCopy
        /// exactly as in the other pointer overloads.
        /// </summary>
        public static TextSegmentationMethod ToTextSegmentationMethod(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bop(reader);
            }
        }

        /// <summary>
        /// Both managed input forms go to Module1.asd.
        /// </summary>
        public static TextSegmentationMethod ToTextSegmentationMethod(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asd(data, deepCopy);
        }

        public static TextSegmentationMethod ToTextSegmentationMethod(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asd(data, deepCopy);
        }

        /// <summary>
        /// List overloads for this type call Module1.ase.
        /// </summary>
        public static void ToTextSegmentationMethodList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentationMethod> collection)
        {
            Module1.ase(data, deepCopy, collection);
        }

        /// <summary>
        /// Module1.ave gets the reader and the collection; disposal follows when it returns.
        /// </summary>
        public static void ToTextSegmentationMethodList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentationMethod> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.ave(reader, collection);
            }
        }

        public static void ToTextSegmentationMethodList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextSegmentationMethod> collection)
        {
            Module1.ase(data, deepCopy, collection);
        }
        #endregion

        #region TextThresholdingMethod
        /// <summary>
        /// Single TextThresholdingMethod from raw memory via Module1.boq.
        /// </summary>
        public static TextThresholdingMethod ToTextThresholdingMethod(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.boq(reader);
            }
        }

        /// <summary>
        /// byte[] and Data share Module1.asj.
        /// </summary>
        public static TextThresholdingMethod ToTextThresholdingMethod(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asj(data, deepCopy);
        }

        public static TextThresholdingMethod ToTextThresholdingMethod(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asj(data, deepCopy);
        }

        /// <summary>
        /// List from Data goes to Module1.ask, the same as the byte[] list overload.
        /// </summary>
        public static void ToTextThresholdingMethodList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextThresholdingMethod> collection)
        {
            Module1.ask(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list for this type goes through Module1.avc.
        /// </summary>
        public static void ToTextThresholdingMethodList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextThresholdingMethod> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.avc(reader, collection);
            }
        }

        public static void ToTextThresholdingMethodList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TextThresholdingMethod> collection)
        {
            Module1.ask(data, deepCopy, collection);
        }
        #endregion

        #region ThresholdParams
        /// <summary>
        /// ThresholdParams from a pointer comes from Module1.bor; the reader is closed once the
        /// value has been read.
        /// </summary>
        public static ThresholdParams ToThresholdParams(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bor(reader);
            }
        }

        /// <summary>
        /// Shares Module1.asp with the Data overload.
        /// </summary>
        public static ThresholdParams ToThresholdParams(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asp(data, deepCopy);
        }

        public static ThresholdParams ToThresholdParams(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asp(data, deepCopy);
        }

        /// <summary>
        /// Both managed list overloads call Module1.asq.
        /// </summary>
        public static void ToThresholdParamsList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ThresholdParams> collection)
        {
            Module1.asq(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list goes through Module1.ava with a reader set up the same way as in the other
        /// pointer overloads.
        /// </summary>
        public static void ToThresholdParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ThresholdParams> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.ava(reader, collection);
            }
        }

        public static void ToThresholdParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ThresholdParams> collection)
        {
            Module1.asq(data, deepCopy, collection);
        }
        #endregion

        #region TransformLimits3D
        /// <summary>
        /// TransformLimits3D from a pointer is read by Module1.bos before disposal.
        /// </summary>
        public static TransformLimits3D ToTransformLimits3D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bos(reader);
            }
        }

        /// <summary>
        /// byte[] and Data both forward to Module1.asv.
        /// </summary>
        public static TransformLimits3D ToTransformLimits3D(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asv(data, deepCopy);
        }

        public static TransformLimits3D ToTransformLimits3D(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.asv(data, deepCopy);
        }

        /// <summary>
        /// List forms from Data or byte[] go to Module1.asw.
        /// </summary>
        public static void ToTransformLimits3DList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TransformLimits3D> collection)
        {
            Module1.asw(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list for this type uses Module1.auy.
        /// </summary>
        public static void ToTransformLimits3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TransformLimits3D> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.auy(reader, collection);
            }
        }

        public static void ToTransformLimits3DList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TransformLimits3D> collection)
        {
            Module1.asw(data, deepCopy, collection);
        }
        #endregion

        #region TranslationLimits3D
        /// <summary>
        /// TranslationLimits3D from a pointer comes from Module1.bot under the same reader rules.
        /// </summary>
        public static TranslationLimits3D ToTranslationLimits3D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bot(reader);
            }
        }

        /// <summary>
        /// Shares Module1.atb with the Data overload.
        /// </summary>
        public static TranslationLimits3D ToTranslationLimits3D(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.atb(data, deepCopy);
        }

        public static TranslationLimits3D ToTranslationLimits3D(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            return Module1.atb(data, deepCopy);
        }

        /// <summary>
        /// Both managed list overloads call Module1.atc.
        /// </summary>
        public static void ToTranslationLimits3DList(Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TranslationLimits3D> collection)
        {
            Module1.atc(data, deepCopy, collection);
        }

        /// <summary>
        /// Pointer list goes through Module1.auw; the reader lives only for that call.
        /// </summary>
        public static void ToTranslationLimits3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TranslationLimits3D> collection)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                Module1.auw(reader, collection);
            }
        }

        public static void ToTranslationLimits3DList(byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<TranslationLimits3D> collection)
        {
            Module1.atc(data, deepCopy, collection);
        }
        #endregion

        #region ValueLimits
        /// <summary>
        /// ValueLimits has only the single-object pointer form here: the reader is built from data
        /// and deepCopy as above, and Module1.bou returns the object before the reader is disposed.
        /// </summary>
        public static ValueLimits ToValueLimits(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        {
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.Copy : BinaryMode.Share, int.MaxValue))
            {
                return Module1.bou(reader);
            }
        }
        #endregion
    }
}
