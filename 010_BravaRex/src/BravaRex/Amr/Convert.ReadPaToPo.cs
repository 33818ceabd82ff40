using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Amr;

namespace BravaRex.Amr
{
	public partial class Convert
	{
		/// <summary>
		/// Copy to PathFittingField from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PathFittingField data.</returns>
		public static PathFittingField ToPathFittingField(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePathFittingField(data, deepCopy);
		/// <summary>
		/// Copy to PathFittingField from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PathFittingField data.</returns>
		public static PathFittingField ToPathFittingField(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePathFittingField(data, deepCopy);
		
		/// <summary>
		/// Copy to IList(PathFittingField) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PathFittingField) to copy to.</param>
		public static void ToPathFittingFieldList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PathFittingField> collection) => Serialization.FromNativePathFittingFieldList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PathFittingField) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PathFittingField) to copy to.</param>
		public static void ToPathFittingFieldList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PathFittingField> collection)
		{
			// A raw pointer carries no length, so the reader is bounded only by int.MaxValue and
			// not by the real buffer size. The caller must therefore pass a pointer to a complete
			// serialized buffer. deepCopy only chooses between the two LittleEndian modes, so the
			// byte order is the same either way. The using block disposes the reader even when
			// deserialization throws.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePathFittingFieldList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PathFittingField) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PathFittingField) to copy to.</param>
		public static void ToPathFittingFieldList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PathFittingField> collection) => Serialization.FromNativePathFittingFieldList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PCAModel from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PCAModel data.</returns>
		public static PCAModel ToPCAModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// Unlike the byte[] and Amr.Data overloads, which hand deepCopy straight to
			// Serialization, the pointer overloads build the reader here. Dispose runs after
			// FromNativePCAModel returns but before the caller receives the model. The returned
			// PCAModel therefore cannot rely on the reader still being open.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePCAModel(reader);
		}
		/// <summary>
		/// Copy to PCAModel from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PCAModel data.</returns>
		public static PCAModel ToPCAModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePCAModel(data, deepCopy);
		/// <summary>
		/// Copy to PCAModel from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PCAModel data.</returns>
		public static PCAModel ToPCAModel(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePCAModel(data, deepCopy);

		/// <summary>
		/// Copy to IList(PCAModel) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PCAModel) to copy to.</param>
		public static void ToPCAModelList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PCAModel> collection) => Serialization.FromNativePCAModelList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PCAModel) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PCAModel) to copy to.</param>
		public static void ToPCAModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PCAModel> collection)
		{
			// The reader's bound is int.MaxValue, not the size of the buffer behind data. How many
			// PCAModel items get read is decided by Serialization from the buffer contents, not by
			// anything checked here. The reader is disposed once the list call returns or throws.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePCAModelList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PCAModel) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PCAModel) to copy to.</param>
		public static void ToPCAModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PCAModel> collection) => Serialization.FromNativePCAModelList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PDF417Code from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417Code data.</returns>
		public static PDF417Code ToPDF417Code(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// The pointer must reference a whole serialized PDF417Code, because the only limit
			// given to the reader is int.MaxValue. Both modes are little-endian; deepCopy changes
			// only which of the two is used. Dispose runs before the code reaches the caller.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePDF417Code(reader);
		}
		/// <summary>
		/// Copy to PDF417Code from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417Code data.</returns>
		public static PDF417Code ToPDF417Code(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417Code(data, deepCopy);
		/// <summary>
		/// Copy to PDF417Code from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417Code data.</returns>
		public static PDF417Code ToPDF417Code(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417Code(data, deepCopy);

		/// <summary>
		/// Copy to IList(PDF417Code) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417Code) to copy to.</param>
		public static void ToPDF417CodeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417Code> collection) => Serialization.FromNativePDF417CodeList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PDF417Code) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417Code) to copy to.</param>
		public static void ToPDF417CodeList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417Code> collection)
		{
			// The list is filled through the reader opened here, which lives only for this
			// statement. The caller supplies collection, and this method never creates or replaces
			// it. The reader is disposed whether FromNativePDF417CodeList finishes or throws.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePDF417CodeList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PDF417Code) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417Code) to copy to.</param>
		public static void ToPDF417CodeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417Code> collection) => Serialization.FromNativePDF417CodeList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PDF417CodeParams from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417CodeParams data.</returns>
		public static PDF417CodeParams ToPDF417CodeParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// This builds the same reader as every other pointer overload, with the same
			// int.MaxValue bound and the same deepCopy-to-mode choice. If either changes, the
			// other pointer overloads in this class should change too, so all types keep reading
			// buffers the same way.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePDF417CodeParams(reader);
		}
		/// <summary>
		/// Copy to PDF417CodeParams from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417CodeParams data.</returns>
		public static PDF417CodeParams ToPDF417CodeParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417CodeParams(data, deepCopy);
		/// <summary>
		/// Copy to PDF417CodeParams from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417CodeParams data.</returns>
		public static PDF417CodeParams ToPDF417CodeParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417CodeParams(data, deepCopy);

		/// <summary>
		/// Copy to IList(PDF417CodeParams) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417CodeParams) to copy to.</param>
		public static void ToPDF417CodeParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417CodeParams> collection) => Serialization.FromNativePDF417CodeParamsList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PDF417CodeParams) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417CodeParams) to copy to.</param>
		public static void ToPDF417CodeParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417CodeParams> collection)
		{
			// data gives no length, so the bound passed is int.MaxValue. The buffer must hold a
			// complete serialized PDF417CodeParams list. Disposal happens when this statement
			// ends.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePDF417CodeParamsList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PDF417CodeParams) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417CodeParams) to copy to.</param>
		public static void ToPDF417CodeParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417CodeParams> collection) => Serialization.FromNativePDF417CodeParamsList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PDF417DetectionParams from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417DetectionParams data.</returns>
		public static PDF417DetectionParams ToPDF417DetectionParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// Dispose runs after the value has been read but before it is returned. The
			// PDF417DetectionParams handed back must not need the reader afterwards. The mode
			// follows deepCopy, and both options are little-endian.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePDF417DetectionParams(reader);
		}
		/// <summary>
		/// Copy to PDF417DetectionParams from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417DetectionParams data.</returns>
		public static PDF417DetectionParams ToPDF417DetectionParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417DetectionParams(data, deepCopy);
		/// <summary>
		/// Copy to PDF417DetectionParams from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PDF417DetectionParams data.</returns>
		public static PDF417DetectionParams ToPDF417DetectionParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePDF417DetectionParams(data, deepCopy);

		/// <summary>
		/// Copy to IList(PDF417DetectionParams) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417DetectionParams) to copy to.</param>
		public static void ToPDF417DetectionParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417DetectionParams> collection) => Serialization.FromNativePDF417DetectionParamsList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PDF417DetectionParams) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417DetectionParams) to copy to.</param>
		public static void ToPDF417DetectionParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417DetectionParams> collection)
		{
			// The reader's bound is int.MaxValue, not the real buffer length. Items go into the
			// caller's collection, and the reader is disposed when the call returns or throws.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePDF417DetectionParamsList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PDF417DetectionParams) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PDF417DetectionParams) to copy to.</param>
		public static void ToPDF417DetectionParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PDF417DetectionParams> collection) => Serialization.FromNativePDF417DetectionParamsList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PinholeCameraBasicParams from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraBasicParams data.</returns>
		public static PinholeCameraBasicParams ToPinholeCameraBasicParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// A pointer to a serialized PinholeCameraBasicParams is read through a reader bounded
			// only by int.MaxValue. deepCopy picks LittleEndianDeepCopy when true and LittleEndian
			// when false.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePinholeCameraBasicParams(reader);
		}
		/// <summary>
		/// Copy to PinholeCameraBasicParams from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraBasicParams data.</returns>
		public static PinholeCameraBasicParams ToPinholeCameraBasicParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePinholeCameraBasicParams(data, deepCopy);
		/// <summary>
		/// Copy to PinholeCameraBasicParams from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraBasicParams data.</returns>
		public static PinholeCameraBasicParams ToPinholeCameraBasicParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePinholeCameraBasicParams(data, deepCopy);

		/// <summary>
		/// Copy to IList(PinholeCameraBasicParams) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraBasicParams) to copy to.</param>
		public static void ToPinholeCameraBasicParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraBasicParams> collection) => Serialization.FromNativePinholeCameraBasicParamsList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PinholeCameraBasicParams) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraBasicParams) to copy to.</param>
		public static void ToPinholeCameraBasicParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraBasicParams> collection)
		{
			// This fills the caller's collection with PinholeCameraBasicParams values. Disposing
			// at the end of the statement releases the reader before control returns.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePinholeCameraBasicParamsList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PinholeCameraBasicParams) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraBasicParams) to copy to.</param>
		public static void ToPinholeCameraBasicParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraBasicParams> collection) => Serialization.FromNativePinholeCameraBasicParamsList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PinholeCameraModel from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraModel data.</returns>
		public static PinholeCameraModel ToPinholeCameraModel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// Dispose runs before the PinholeCameraModel reaches the caller, so the result cannot
			// rely on the reader staying open. The pointer must cover a complete serialized model,
			// because the only bound here is int.MaxValue.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePinholeCameraModel(reader);
		}
		/// <summary>
		/// Copy to PinholeCameraModel from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraModel data.</returns>
		public static PinholeCameraModel ToPinholeCameraModel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePinholeCameraModel(data, deepCopy);
		/// <summary>
		/// Copy to PinholeCameraModel from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PinholeCameraModel data.</returns>
		public static PinholeCameraModel ToPinholeCameraModel(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePinholeCameraModel(data, deepCopy);

		/// <summary>
		/// Copy to IList(PinholeCameraModel) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraModel) to copy to.</param>
		public static void ToPinholeCameraModelList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraModel> collection) => Serialization.FromNativePinholeCameraModelList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(PinholeCameraModel) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraModel) to copy to.</param>
		public static void ToPinholeCameraModelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraModel> collection)
		{
			// The reader is disposed even if FromNativePinholeCameraModelList throws. Its bound is
			// int.MaxValue, because the pointer carries no size.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePinholeCameraModelList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(PinholeCameraModel) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(PinholeCameraModel) to copy to.</param>
		public static void ToPinholeCameraModelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.PinholeCameraModel> collection) => Serialization.FromNativePinholeCameraModelList(data, deepCopy, collection);
		/// <summary>
		/// Copy to Pixel from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Pixel data.</returns>
		public static Pixel ToPixel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// The pointer form reads a Pixel through a reader made for this call alone, with
			// deepCopy mapped to one of the two LittleEndian modes. Dispose runs after the value
			// has been read.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePixel(reader);
		}
		/// <summary>
		/// Copy to Pixel from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Pixel data.</returns>
		public static Pixel ToPixel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePixel(data, deepCopy);
		/// <summary>
		/// Copy to Pixel from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Pixel data.</returns>
		public static Pixel ToPixel(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePixel(data, deepCopy);

		/// <summary>
		/// Copy to IList(Pixel) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Pixel) to copy to.</param>
		public static void ToPixelList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Pixel> collection) => Serialization.FromNativePixelList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(Pixel) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Pixel) to copy to.</param>
		public static void ToPixelList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Pixel> collection)
		{
			// collection is supplied by the caller and filled through this reader. The reader's
			// only bound is int.MaxValue, so data must point to a complete serialized list.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePixelList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(Pixel) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Pixel) to copy to.</param>
		public static void ToPixelList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Pixel> collection) => Serialization.FromNativePixelList(data, deepCopy, collection);

		/// <summary>
		/// Copy to Plane3D from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Plane3D data.</returns>
		public static Plane3D ToPlane3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// The reader is bounded by int.MaxValue, not by the buffer size. It is disposed before
			// the Plane3D is handed back.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePlane3D(reader);
		}
		/// <summary>
		/// Copy to Plane3D from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Plane3D data.</returns>
		public static Plane3D ToPlane3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePlane3D(data, deepCopy);
		/// <summary>
		/// Copy to Plane3D from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Plane3D data.</returns>
		public static Plane3D ToPlane3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePlane3D(data, deepCopy);

		/// <summary>
		/// Copy to IList(Plane3D) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Plane3D) to copy to.</param>
		public static void ToPlane3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Plane3D> collection) => Serialization.FromNativePlane3DList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(Plane3D) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Plane3D) to copy to.</param>
		public static void ToPlane3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Plane3D> collection)
		{
			// The Plane3D list is read through a reader that lives only for this statement.
			// Disposal runs whether the read succeeds or throws.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePlane3DList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(Plane3D) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Plane3D) to copy to.</param>
		public static void ToPlane3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Plane3D> collection) => Serialization.FromNativePlane3DList(data, deepCopy, collection);
		/// <summary>
		/// Copy to Point2D from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point2D data.</returns>
		public static Point2D ToPoint2D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// deepCopy decides between LittleEndianDeepCopy and LittleEndian for this reader.
			// Dispose runs after FromNativePoint2D returns but before the caller receives the
			// point.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePoint2D(reader);
		}
		/// <summary>
		/// Copy to Point2D from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point2D data.</returns>
		public static Point2D ToPoint2D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint2D(data, deepCopy);
		/// <summary>
		/// Copy to Point2D from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point2D data.</returns>
		public static Point2D ToPoint2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint2D(data, deepCopy);

		/// <summary>
		/// Copy to IList(Point2D) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point2D) to copy to.</param>
		public static void ToPoint2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point2D> collection) => Serialization.FromNativePoint2DList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(Point2D) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point2D) to copy to.</param>
		public static void ToPoint2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point2D> collection)
		{
			// The caller's collection is filled from the pointer. The bound is int.MaxValue,
			// because a raw pointer gives no length.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePoint2DList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(Point2D) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point2D) to copy to.</param>
		public static void ToPoint2DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point2D> collection) => Serialization.FromNativePoint2DList(data, deepCopy, collection);

		/// <summary>
		/// Copy to Point3D from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3D data.</returns>
		public static Point3D ToPoint3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// Dispose runs before the Point3D is returned. data must reference a complete
			// serialized Point3D, since the reader has no real limit.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePoint3D(reader);
		}
		/// <summary>
		/// Copy to Point3D from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3D data.</returns>
		public static Point3D ToPoint3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint3D(data, deepCopy);
		/// <summary>
		/// Copy to Point3D from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3D data.</returns>
		public static Point3D ToPoint3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint3D(data, deepCopy);

		/// <summary>
		/// Copy to IList(Point3D) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3D) to copy to.</param>
		public static void ToPoint3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3D> collection) => Serialization.FromNativePoint3DList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(Point3D) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3D) to copy to.</param>
		public static void ToPoint3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3D> collection)
		{
			// The reader's only bound is int.MaxValue. It is disposed once the Point3D list has
			// been read or the read has thrown.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePoint3DList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(Point3D) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3D) to copy to.</param>
		public static void ToPoint3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3D> collection) => Serialization.FromNativePoint3DList(data, deepCopy, collection);

		/// <summary>
		/// Copy to Point3DGrid from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3DGrid data.</returns>
		public static Point3DGrid ToPoint3DGrid(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// A Point3DGrid is read through a reader bounded only by int.MaxValue. The reader is
			// disposed before the grid reaches the caller, so the grid cannot rely on the reader.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePoint3DGrid(reader);
		}
		/// <summary>
		/// Copy to Point3DGrid from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3DGrid data.</returns>
		public static Point3DGrid ToPoint3DGrid(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint3DGrid(data, deepCopy);
		/// <summary>
		/// Copy to Point3DGrid from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized Point3DGrid data.</returns>
		public static Point3DGrid ToPoint3DGrid(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePoint3DGrid(data, deepCopy);

		/// <summary>
		/// Copy to IList(Point3DGrid) from given Amr::Data.
		/// </summary>
		/// <param name="data">Amr.Data instance that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3DGrid) to copy to.</param>
		public static void ToPoint3DGridList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3DGrid> collection) => Serialization.FromNativePoint3DGridList(data, deepCopy, collection);
		
		/// <summary>
		/// Copy to IList(Point3DGrid) from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3DGrid) to copy to.</param>
		public static void ToPoint3DGridList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3DGrid> collection)
		{
			// The caller's collection is filled with Point3DGrid items. The reader is disposed at
			// the end of the statement, including on an exception.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				Serialization.FromNativePoint3DGridList(reader, collection);
		}
		
		/// <summary>
		/// Copy to IList(Point3DGrid) from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <param name="collection">IList(Point3DGrid) to copy to.</param>
		public static void ToPoint3DGridList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, IList<BravaRex.Point3DGrid> collection) => Serialization.FromNativePoint3DGridList(data, deepCopy, collection);

		/// <summary>
		/// Copy to PointCloudCoordinateTransform from given buffer.
		/// </summary>
		/// <param name="data">Pointer of data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PointCloudCoordinateTransform data.</returns>
		public static PointCloudCoordinateTransform ToPointCloudCoordinateTransform(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy)
		{
			// The mode follows deepCopy in the same way as in every other pointer overload. The
			// bound is int.MaxValue, and Dispose runs before the transform is returned.
			using (var reader = new BinaryReader(data, deepCopy ? BinaryMode.LittleEndianDeepCopy : BinaryMode.LittleEndian, int.MaxValue))
				return Serialization.FromNativePointCloudCoordinateTransform(reader);
		}
		/// <summary>
		/// Copy to PointCloudCoordinateTransform from given buffer.
		/// </summary>
		/// <param name="data">Byte list that wrapper a serialized data buffer.</param>
		/// <param name="deepCopy">true if deep copy.</param>
		/// <returns>Last serialized PointCloudCoordinateTransform data.</returns>
		public static PointCloudCoordinateTransform ToPointCloudCoordinateTransform(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) => Serialization.FromNativePointCloudCoordinateTransform(data, deepCopy);
	}
}
