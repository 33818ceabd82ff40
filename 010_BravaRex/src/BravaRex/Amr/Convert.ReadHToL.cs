using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AmrData = global::Amr.Data;

namespace BravaRex.Amr
{
    /// <summary>
    /// Provides methods for converting an unmanaged AMR data to managed instances.
    /// </summary>
    public static partial class Convert
    {    
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Histogram"/>, and adds it to an <see cref="IList{Histogram}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Histogram}"/> to which the <see cref="Histogram"/> should be added.</param>
        public static void ToHistogramList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Histogram> collection)
        {
            // A bare pointer carries no length, so the third argument is fixed at Int32.MaxValue
            // (2,147,483,647) instead of being taken from the data. Nothing here checks the
            // pointer, so IntPtr.Zero goes straight to the reader. The memory must stay readable
            // at least until this call returns, because the reader reads from it during the call.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Histogram"/>, and adds it to an <see cref="IList{Histogram}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Histogram}"/> to which the <see cref="Histogram"/> should be added.</param>
        public static void ToHistogramList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Histogram> collection)
        {
            // This uses extension syntax, so it binds to an extension method taking byte[] and
            // never back to this overload, which has no this parameter. Adding a this parameter
            // here could make the call resolve to itself. A null array is not caught here: an
            // extension call hands null on instead of throwing at the call site.
            data.ToHistogramList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HistogramExtremum"/>.</returns>
        public static HistogramExtremum ToHistogramExtremum(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The return sits inside the using block, so the reader is disposed after the value is
            // read and before the caller gets it, and also when the read throws. The U1
            // marshalling on deepCopy only matters when this method is reached through interop,
            // where the flag crosses as one byte.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToHistogramExtremum();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HistogramExtremum"/>.</returns>
        public static HistogramExtremum ToHistogramExtremum(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method with deepCopy unchanged, so any copy
            // behaviour for arrays is decided there and not here.
            return data.ToHistogramExtremum(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HistogramExtremum"/>.</returns>
        public static HistogramExtremum ToHistogramExtremum(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // AmrData is the alias for global::Amr.Data. Inside namespace BravaRex.Amr, a bare Amr
            // would resolve to this namespace first, which is why the alias names the global one.
            // As with byte[], the call binds to an extension method on that type and not to this
            // overload.
            return data.ToHistogramExtremum(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>, and adds it to an <see cref="IList{HistogramExtremum}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HistogramExtremum}"/> to which the <see cref="HistogramExtremum"/> should be added.</param>
        public static void ToHistogramExtremumList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HistogramExtremum> collection)
        {
            // The list is passed on as given. This method neither creates, clears nor checks it,
            // so a null list reaches the extension method unchanged.
            data.ToHistogramExtremumList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>, and adds it to an <see cref="IList{HistogramExtremum}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HistogramExtremum}"/> to which the <see cref="HistogramExtremum"/> should be added.</param>
        public static void ToHistogramExtremumList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HistogramExtremum> collection)
        {
            // The list's element type decides which ToCollection is used, so the list type alone
            // selects what is parsed from the memory. As with the other pointer overloads,
            // Int32.MaxValue is the fixed limit and the pointer is not checked.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HistogramExtremum"/>, and adds it to an <see cref="IList{HistogramExtremum}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HistogramExtremum}"/> to which the <see cref="HistogramExtremum"/> should be added.</param>
        public static void ToHistogramExtremumList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HistogramExtremum> collection)
        {
            // The array and deepCopy are forwarded untouched. A null array or a null list is
            // passed on rather than rejected at this level.
            data.ToHistogramExtremumList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HoughCircle"/>.</returns>
        public static HoughCircle ToHoughCircle(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy is the only thing that chooses between BinaryMode.DeepCopy and
            // BinaryMode.NoCopy. The reader is disposed before the circle is returned, so the
            // value has to be complete once ToHoughCircle returns.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToHoughCircle();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HoughCircle"/>.</returns>
        public static HoughCircle ToHoughCircle(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This binds to the byte[] extension method, not to itself, because this overload is
            // not an extension method.
            return data.ToHoughCircle(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="HoughCircle"/>.</returns>
        public static HoughCircle ToHoughCircle(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload only forwards. deepCopy is passed through unchanged, and null
            // data is not checked here.
            return data.ToHoughCircle(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>, and adds it to an <see cref="IList{HoughCircle}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HoughCircle}"/> to which the <see cref="HoughCircle"/> should be added.</param>
        public static void ToHoughCircleList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HoughCircle> collection)
        {
            // The target list is supplied by the caller and forwarded as is. This method adds
            // nothing and clears nothing itself.
            data.ToHoughCircleList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>, and adds it to an <see cref="IList{HoughCircle}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HoughCircle}"/> to which the <see cref="HoughCircle"/> should be added.</param>
        public static void ToHoughCircleList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HoughCircle> collection)
        {
            // The pointer is read with no length of its own; Int32.MaxValue is the limit given to
            // the reader. Because the list type is IList<HoughCircle>, the matching ToCollection
            // is the one chosen.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="HoughCircle"/>, and adds it to an <see cref="IList{HoughCircle}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{HoughCircle}"/> to which the <see cref="HoughCircle"/> should be added.</param>
        public static void ToHoughCircleList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<HoughCircle> collection)
        {
            // This forwards to the byte[] extension method. Being a plain static method, it cannot
            // be picked by that call.
            data.ToHoughCircleList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Image"/>, and adds it to an <see cref="IList{Image}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Image}"/> to which the <see cref="Image"/> should be added.</param>
        public static void ToImageList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Image> collection)
        {
            // The AmrData list overload forwards unchanged. A null list is not rejected at this
            // level.
            data.ToImageList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Image"/>, and adds it to an <see cref="IList{Image}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Image}"/> to which the <see cref="Image"/> should be added.</param>
        public static void ToImageList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Image> collection)
        {
            // Only deepCopy selects the mode. The memory behind the pointer has to stay valid
            // until ToCollection returns and the reader is disposed.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Image"/>, and adds it to an <see cref="IList{Image}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Image}"/> to which the <see cref="Image"/> should be added.</param>
        public static void ToImageList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Image> collection)
        {
            // The array and flag go straight to the extension method. Null is handed on, since
            // extension calls do not throw at the call site.
            data.ToImageList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageFormat"/>.</returns>
        public static ImageFormat ToImageFormat(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader is disposed when the using block ends, after ToImageFormat has produced
            // its value and also on an exception. The pointer is not checked, so IntPtr.Zero
            // reaches the reader.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToImageFormat();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageFormat"/>.</returns>
        public static ImageFormat ToImageFormat(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method; it does not call back into this
            // overload.
            return data.ToImageFormat(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageFormat"/>.</returns>
        public static ImageFormat ToImageFormat(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToImageFormat(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>, and adds it to an <see cref="IList{ImageFormat}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageFormat}"/> to which the <see cref="ImageFormat"/> should be added.</param>
        public static void ToImageFormatList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageFormat> collection)
        {
            // The caller's list is forwarded unchecked. Filling it is left to the extension
            // method.
            data.ToImageFormatList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>, and adds it to an <see cref="IList{ImageFormat}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageFormat}"/> to which the <see cref="ImageFormat"/> should be added.</param>
        public static void ToImageFormatList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageFormat> collection)
        {
            // A raw pointer gives no size, so the fixed Int32.MaxValue limit is passed. The list's
            // element type picks the ToCollection used.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageFormat"/>, and adds it to an <see cref="IList{ImageFormat}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageFormat}"/> to which the <see cref="ImageFormat"/> should be added.</param>
        public static void ToImageFormatList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageFormat> collection)
        {
            // The byte[] input is forwarded to the extension method. Null is not caught here.
            data.ToImageFormatList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocalExtremaVerification"/>.</returns>
        public static ImageLocalExtremaVerification ToImageLocalExtremaVerification(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The mode follows deepCopy alone. The reader is disposed once the value is read,
            // before the caller receives it.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToImageLocalExtremaVerification();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocalExtremaVerification"/>.</returns>
        public static ImageLocalExtremaVerification ToImageLocalExtremaVerification(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This binds to the byte[] extension method, since this overload has no this
            // parameter.
            return data.ToImageLocalExtremaVerification(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocalExtremaVerification"/>.</returns>
        public static ImageLocalExtremaVerification ToImageLocalExtremaVerification(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToImageLocalExtremaVerification(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>, and adds it to an <see cref="IList{ImageLocalExtremaVerification}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocalExtremaVerification}"/> to which the <see cref="ImageLocalExtremaVerification"/> should be added.</param>
        public static void ToImageLocalExtremaVerificationList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocalExtremaVerification> collection)
        {
            // The list is forwarded as given, with no null check at this level.
            data.ToImageLocalExtremaVerificationList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>, and adds it to an <see cref="IList{ImageLocalExtremaVerification}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocalExtremaVerification}"/> to which the <see cref="ImageLocalExtremaVerification"/> should be added.</param>
        public static void ToImageLocalExtremaVerificationList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocalExtremaVerification> collection)
        {
            // The pointer is not validated, and Int32.MaxValue is the limit passed. The memory
            // must stay readable until the using block ends.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocalExtremaVerification"/>, and adds it to an <see cref="IList{ImageLocalExtremaVerification}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocalExtremaVerification}"/> to which the <see cref="ImageLocalExtremaVerification"/> should be added.</param>
        public static void ToImageLocalExtremaVerificationList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocalExtremaVerification> collection)
        {
            // The array and list are forwarded untouched to the extension method.
            data.ToImageLocalExtremaVerificationList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocationCoordinateTransform"/>.</returns>
        public static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy picks the reader mode. The reader is disposed after
            // ToImageLocationCoordinateTransform returns or throws.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToImageLocationCoordinateTransform();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocationCoordinateTransform"/>.</returns>
        public static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method rather than recursing.
            return data.ToImageLocationCoordinateTransform(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageLocationCoordinateTransform"/>.</returns>
        public static ImageLocationCoordinateTransform ToImageLocationCoordinateTransform(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToImageLocationCoordinateTransform(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>, and adds it to an <see cref="IList{ImageLocationCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocationCoordinateTransform}"/> to which the <see cref="ImageLocationCoordinateTransform"/> should be added.</param>
        public static void ToImageLocationCoordinateTransformList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocationCoordinateTransform> collection)
        {
            // The caller's list is forwarded unchecked.
            data.ToImageLocationCoordinateTransformList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>, and adds it to an <see cref="IList{ImageLocationCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocationCoordinateTransform}"/> to which the <see cref="ImageLocationCoordinateTransform"/> should be added.</param>
        public static void ToImageLocationCoordinateTransformList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocationCoordinateTransform> collection)
        {
            // No length is known for the pointer, so Int32.MaxValue is fixed. The list's element
            // type selects the ToCollection used.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageLocationCoordinateTransform"/>, and adds it to an <see cref="IList{ImageLocationCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageLocationCoordinateTransform}"/> to which the <see cref="ImageLocationCoordinateTransform"/> should be added.</param>
        public static void ToImageLocationCoordinateTransformList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageLocationCoordinateTransform> collection)
        {
            // The byte[] input is forwarded. A null array is passed on rather than throwing here.
            data.ToImageLocationCoordinateTransformList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageValueCoordinateTransform"/>.</returns>
        public static ImageValueCoordinateTransform ToImageValueCoordinateTransform(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader is disposed before the transform reaches the caller. IntPtr.Zero is not
            // rejected at this level.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToImageValueCoordinateTransform();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageValueCoordinateTransform"/>.</returns>
        public static ImageValueCoordinateTransform ToImageValueCoordinateTransform(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This binds to the byte[] extension method, not to this overload.
            return data.ToImageValueCoordinateTransform(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="ImageValueCoordinateTransform"/>.</returns>
        public static ImageValueCoordinateTransform ToImageValueCoordinateTransform(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToImageValueCoordinateTransform(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>, and adds it to an <see cref="IList{ImageValueCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageValueCoordinateTransform}"/> to which the <see cref="ImageValueCoordinateTransform"/> should be added.</param>
        public static void ToImageValueCoordinateTransformList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageValueCoordinateTransform> collection)
        {
            // The list is forwarded as given.
            data.ToImageValueCoordinateTransformList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>, and adds it to an <see cref="IList{ImageValueCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageValueCoordinateTransform}"/> to which the <see cref="ImageValueCoordinateTransform"/> should be added.</param>
        public static void ToImageValueCoordinateTransformList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageValueCoordinateTransform> collection)
        {
            // The fixed Int32.MaxValue limit and the unchecked pointer apply here as in every
            // pointer overload.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="ImageValueCoordinateTransform"/>, and adds it to an <see cref="IList{ImageValueCoordinateTransform}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{ImageValueCoordinateTransform}"/> to which the <see cref="ImageValueCoordinateTransform"/> should be added.</param>
        public static void ToImageValueCoordinateTransformList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<ImageValueCoordinateTransform> collection)
        {
            // The array and list go straight to the extension method.
            data.ToImageValueCoordinateTransformList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="IntensityThresholdParams"/>.</returns>
        public static IntensityThresholdParams ToIntensityThresholdParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy alone selects the mode. The reader is disposed after the parameters are
            // read.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToIntensityThresholdParams();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="IntensityThresholdParams"/>.</returns>
        public static IntensityThresholdParams ToIntensityThresholdParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method, with no self-call possible.
            return data.ToIntensityThresholdParams(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="IntensityThresholdParams"/>.</returns>
        public static IntensityThresholdParams ToIntensityThresholdParams(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToIntensityThresholdParams(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>, and adds it to an <see cref="IList{IntensityThresholdParams}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{IntensityThresholdParams}"/> to which the <see cref="IntensityThresholdParams"/> should be added.</param>
        public static void ToIntensityThresholdParamsList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<IntensityThresholdParams> collection)
        {
            // The list is forwarded with no null check.
            data.ToIntensityThresholdParamsList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>, and adds it to an <see cref="IList{IntensityThresholdParams}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{IntensityThresholdParams}"/> to which the <see cref="IntensityThresholdParams"/> should be added.</param>
        public static void ToIntensityThresholdParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<IntensityThresholdParams> collection)
        {
            // The memory must stay valid until ToCollection returns. Int32.MaxValue is the limit
            // passed.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="IntensityThresholdParams"/>, and adds it to an <see cref="IList{IntensityThresholdParams}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{IntensityThresholdParams}"/> to which the <see cref="IntensityThresholdParams"/> should be added.</param>
        public static void ToIntensityThresholdParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<IntensityThresholdParams> collection)
        {
            // The byte[] input is forwarded, and null is handed on.
            data.ToIntensityThresholdParamsList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="Interval"/>.</returns>
        public static Interval ToInterval(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader is disposed once ToInterval returns or throws. The pointer is not checked
            // here.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToInterval();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="Interval"/>.</returns>
        public static Interval ToInterval(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This binds to the byte[] extension method.
            return data.ToInterval(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="Interval"/>.</returns>
        public static Interval ToInterval(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToInterval(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>, and adds it to an <see cref="IList{Interval}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Interval}"/> to which the <see cref="Interval"/> should be added.</param>
        public static void ToIntervalList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Interval> collection)
        {
            // The list is forwarded as given.
            data.ToIntervalList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>, and adds it to an <see cref="IList{Interval}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Interval}"/> to which the <see cref="Interval"/> should be added.</param>
        public static void ToIntervalList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Interval> collection)
        {
            // The list type picks the ToCollection used. No length is known for the pointer beyond
            // the fixed Int32.MaxValue.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="Interval"/>, and adds it to an <see cref="IList{Interval}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{Interval}"/> to which the <see cref="Interval"/> should be added.</param>
        public static void ToIntervalList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<Interval> collection)
        {
            // The array and list are forwarded untouched.
            data.ToIntervalList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="KNNModel"/>.</returns>
        public static KNNModel ToKNNModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy selects the mode. The reader is disposed after the model is read, before
            // the caller gets it.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToKNNModel();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="KNNModel"/>.</returns>
        public static KNNModel ToKNNModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method rather than to itself.
            return data.ToKNNModel(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="KNNModel"/>.</returns>
        public static KNNModel ToKNNModel(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToKNNModel(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>, and adds it to an <see cref="IList{KNNModel}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{KNNModel}"/> to which the <see cref="KNNModel"/> should be added.</param>
        public static void ToKNNModelList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<KNNModel> collection)
        {
            // The caller's list is forwarded unchecked.
            data.ToKNNModelList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>, and adds it to an <see cref="IList{KNNModel}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{KNNModel}"/> to which the <see cref="KNNModel"/> should be added.</param>
        public static void ToKNNModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<KNNModel> collection)
        {
            // The pointer is unchecked, and Int32.MaxValue is the limit passed. The memory must
            // stay readable until the reader is disposed.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="KNNModel"/>, and adds it to an <see cref="IList{KNNModel}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{KNNModel}"/> to which the <see cref="KNNModel"/> should be added.</param>
        public static void ToKNNModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<KNNModel> collection)
        {
            // The byte[] input is forwarded, and null is not caught here.
            data.ToKNNModelList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LabeledPoint2D"/>.</returns>
        public static LabeledPoint2D ToLabeledPoint2D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The reader is disposed once ToLabeledPoint2D returns or throws.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToLabeledPoint2D();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LabeledPoint2D"/>.</returns>
        public static LabeledPoint2D ToLabeledPoint2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This binds to the byte[] extension method.
            return data.ToLabeledPoint2D(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LabeledPoint2D"/>.</returns>
        public static LabeledPoint2D ToLabeledPoint2D(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToLabeledPoint2D(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>, and adds it to an <see cref="IList{LabeledPoint2D}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LabeledPoint2D}"/> to which the <see cref="LabeledPoint2D"/> should be added.</param>
        public static void ToLabeledPoint2DList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LabeledPoint2D> collection)
        {
            // The list is forwarded with no null check.
            data.ToLabeledPoint2DList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>, and adds it to an <see cref="IList{LabeledPoint2D}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LabeledPoint2D}"/> to which the <see cref="LabeledPoint2D"/> should be added.</param>
        public static void ToLabeledPoint2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LabeledPoint2D> collection)
        {
            // The list's element type selects the ToCollection used, and the fixed Int32.MaxValue
            // limit applies.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LabeledPoint2D"/>, and adds it to an <see cref="IList{LabeledPoint2D}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LabeledPoint2D}"/> to which the <see cref="LabeledPoint2D"/> should be added.</param>
        public static void ToLabeledPoint2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LabeledPoint2D> collection)
        {
            // The array and list go straight to the extension method.
            data.ToLabeledPoint2DList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LensDistortion"/>.</returns>
        public static LensDistortion ToLensDistortion(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // deepCopy alone selects the mode. The reader is disposed before the distortion is
            // returned.
            using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                return reader.ToLensDistortion();
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LensDistortion"/>.</returns>
        public static LensDistortion ToLensDistortion(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // This forwards to the byte[] extension method, not back to this overload.
            return data.ToLensDistortion(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <returns>An instance of the type <see cref="LensDistortion"/>.</returns>
        public static LensDistortion ToLensDistortion(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
        {
            // The AmrData overload forwards, with deepCopy unchanged.
            return data.ToLensDistortion(deepCopy);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>, and adds it to an <see cref="IList{LensDistortion}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LensDistortion}"/> to which the <see cref="LensDistortion"/> should be added.</param>
        public static void ToLensDistortionList(AmrData data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LensDistortion> collection)
        {
            // The list is forwarded as given.
            data.ToLensDistortionList(deepCopy, collection);
        }
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>, and adds it to an <see cref="IList{LensDistortion}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LensDistortion}"/> to which the <see cref="LensDistortion"/> should be added.</param>
        public static void ToLensDistortionList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LensDistortion> collection)
        {
            // The pointer is not validated, and the memory must stay valid until ToCollection
            // returns.
            using(var reader = new BinaryReader(data, deepCopy ? BinaryMode.DeepCopy : BinaryMode.NoCopy, Int32.MaxValue))
                reader.ToCollection(collection);
        }
        
        
        /// <summary>
        /// Converts an unmanaged AMR data to <see cref="LensDistortion"/>, and adds it to an <see cref="IList{LensDistortion}"/>.
        /// </summary>
        /// <param name="data">The unmanaged AMR data to convert.</param>
        /// <param name="deepCopy">True to make a copy of the data, otherwise false.</param>
        /// <param name="collection">The instance of the <see cref="IList{LensDistortion}"/> to which the <see cref="LensDistortion"/> should be added.</param>
        public static void ToLensDistortionList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<LensDistortion> collection)
        {
            // The byte[] input and list are forwarded, and null is passed on rather than rejected
            // here.
            data.ToLensDistortionList(deepCopy, collection);
        }
    }
}
