/*
 * Reads serialized Amr values from memory, either as one object or as a list, for each type from
 * Arc2D through CharacterFeatures. Each IntPtr overload builds a BinaryReader over the native
 * data, picks READ_ONLY when deepCopy is false and DEEP_COPY when it is true, passes
 * Int32.MaxValue as the reader's third argument, hands the reader to the matching Module1
 * Read...FromData_ routine, and disposes it in a finally block. The System.Byte[] and
 * global::Amr.Data overloads do no reading of their own and forward their arguments unchanged to
 * Module1 methods of the same name. List variants return nothing and deliver results through the
 * IList the caller supplies. The methods keep no fields, so calls may come in any order.
 */
namespace BravaRex.Amr {
using System;
using System.Collections.Generic;

using global::Amr;

public partial class Convert {
	/// <summary>
	/// Reads a sequence of Arc2D values from the native block at data and passes them to the
	/// caller's collection; the method returns void, so the caller's reference to collection is the
	/// only way to see the result.
	/// </summary>
	public static void ToArc2DList(IntPtr data     , 
	                               bool  deepCopy      ,
	                               System.Collections.Generic.IList<Arc2D> collection) {
		// Starts as null and is assigned before the try, so if the constructor throws, the finally
		// block never runs and Dispose is never called on a null reader.
		BinaryReader reader_ = null;
		// The flag maps to a mode: deepCopy = false gives BinaryMode.READ_ONLY, and deepCopy =
		// true gives BinaryMode.DEEP_COPY. No other BinaryMode value can be chosen here.
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		// The pointer, the chosen mode and Int32.MaxValue (2147483647, the largest int) go
		// straight to the reader; data is not checked for IntPtr.Zero before this call.
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		// The try begins only after the reader exists, so it guards the read and not the
		// construction.
		try {
			// Module1's reader-based routine does the decoding and fills collection; how it treats
			// items already in the list is decided there.
			Module1.ReadArc2DsFromData_(reader_, collection);
		} finally {
			// Runs whether the read returns or throws, so the reader is released on both paths and
			// any exception still reaches the caller afterwards.
			reader_.Dispose();
		}
	}
	/// <summary>
	/// A managed byte array takes a different route: no BinaryReader is built in this class, and
	/// all three arguments pass unchanged to Module1.ToArc2DList.
	/// </summary>
	public static void ToArc2DList(System.Byte[] data     , 
	                               bool  deepCopy      ,
	                               System.Collections.Generic.IList<Arc2D> collection) {
		Module1.ToArc2DList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads a single ArcFittingField from native memory and returns it, using the same reader,
	/// mode and dispose steps as the list reader above.
	/// </summary>
	public static ArcFittingField ToArcFittingField(IntPtr data     , 
	                                                bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		// Same mapping as before: deepCopy = true leads to DEEP_COPY, and anything else leads to
		// READ_ONLY.
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The return value is fully computed before the finally block runs, so the reader is
			// still open while Module1 builds the object and is disposed only afterwards.
			return Module1.ReadArcFittingFieldFromData_(reader_);
		} finally {
			// Disposal happens after the return value is captured but before control goes back to
			// the caller.
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Forwards the byte array and flag to Module1.ToArcFittingField; any checks on a null or empty
	/// array are made there.
	/// </summary>
	public static ArcFittingField ToArcFittingField(System.Byte[] data     , 
	                                                bool  deepCopy      ) {
		return Module1.ToArcFittingField(data , deepCopy );
	}
	/// <summary>
	/// The global::Amr.Data overload, like the byte array one, only forwards to Module1 with the
	/// same argument order.
	/// </summary>
	public static ArcFittingField ToArcFittingField(global::Amr.Data data     , 
	                                                bool  deepCopy      ) {
		return Module1.ToArcFittingField(data , deepCopy );
	}
	/// <summary>
	/// Forwards to Module1's Data-based list method; the caller's collection passes through as the
	/// same reference.
	/// </summary>
	public static void ToArcFittingFieldList(global::Amr.Data data     , 
	                                         bool  deepCopy      ,
	                                         System.Collections.Generic.IList<ArcFittingField> collection) {
		Module1.ToArcFittingFieldList(data , deepCopy , collection );
	}
	/// <summary>
	/// List form for ArcFittingField over native memory, following the same pattern as
	/// ToArc2DList(IntPtr, ...).
	/// </summary>
	public static void ToArcFittingFieldList(IntPtr data     , 
	                                         bool  deepCopy      ,
	                                         System.Collections.Generic.IList<ArcFittingField> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		// A new reader is made on each call, so concurrent calls never share reader state.
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Uses Module1's plural routine ReadArcFittingFieldsFromData_, which takes the reader
			// and the target collection.
			Module1.ReadArcFittingFieldsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Passes the array through unchanged; the collection is filled by Module1, not here.
	/// </summary>
	public static void ToArcFittingFieldList(System.Byte[] data     , 
	                                         bool  deepCopy      ,
	                                         System.Collections.Generic.IList<ArcFittingField> collection) {
		Module1.ToArcFittingFieldList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one Barcode from the native block and returns it, disposing the reader on every exit
	/// path.
	/// </summary>
	public static Barcode ToBarcode(IntPtr data     , 
	                                bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Returns what ReadBarcodeFromData_ yields; this method does not wrap or check the
			// result.
			return Module1.ReadBarcodeFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Forwards to Module1.ToBarcode with the array and flag in the same order.
	/// </summary>
	public static Barcode ToBarcode(System.Byte[] data     , 
	                                bool  deepCopy      ) {
		return Module1.ToBarcode(data , deepCopy );
	}
	/// <summary>
	/// The Data overload also forwards to Module1.ToBarcode; C# overload resolution picks the
	/// target by the static type of data.
	/// </summary>
	public static Barcode ToBarcode(global::Amr.Data data     , 
	                                bool  deepCopy      ) {
		return Module1.ToBarcode(data , deepCopy );
	}
	/// <summary>
	/// Forwards the Data value and collection to Module1.ToBarcodeList.
	/// </summary>
	public static void ToBarcodeList(global::Amr.Data data     ,
	                                 bool  deepCopy,
	                                 System.Collections.Generic.IList<Barcode> collection) {
		Module1.ToBarcodeList(data , deepCopy , collection );
	}
	/// <summary>
	/// Fills the caller's collection with Barcode values read from native memory.
	/// </summary>
	public static void ToBarcodeList(IntPtr data     , 
	                                 bool  deepCopy      ,
	                                 System.Collections.Generic.IList<Barcode> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The plural ReadBarcodesFromData_ takes the collection as a second argument and does
			// not return the list.
			Module1.ReadBarcodesFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Byte array version of the Barcode list read; no reader is created in this class.
	/// </summary>
	public static void ToBarcodeList(System.Byte[] data     ,
	                                 bool  deepCopy,
	                                 System.Collections.Generic.IList<Barcode> collection) {
		Module1.ToBarcodeList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BarcodeDetectionParams from native memory and returns it.
	/// </summary>
	public static BarcodeDetectionParams ToBarcodeDetectionParams(IntPtr data     , 
	                                                              bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Calls the one-argument ReadBarcodeDetectionParamsFromData_; the list method below
			// calls a two-argument method of the same name.
			return Module1.ReadBarcodeDetectionParamsFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Forwards to Module1.ToBarcodeDetectionParams with unchanged arguments.
	/// </summary>
	public static BarcodeDetectionParams ToBarcodeDetectionParams(System.Byte[] data     , 
	                                                              bool  deepCopy      ) {
		return Module1.ToBarcodeDetectionParams(data , deepCopy );
	}
	/// <summary>
	/// The Data form also goes straight to Module1, with deepCopy passed as given.
	/// </summary>
	public static BarcodeDetectionParams ToBarcodeDetectionParams(global::Amr.Data data     , 
	                                                              bool  deepCopy      ) {
		return Module1.ToBarcodeDetectionParams(data , deepCopy );
	}
	/// <summary>
	/// Forwards the Data value and the target list to Module1.
	/// </summary>
	public static void ToBarcodeDetectionParamsList(global::Amr.Data data     ,
	                                                bool  deepCopy,
	                                                System.Collections.Generic.IList<BarcodeDetectionParams> collection) {
		Module1.ToBarcodeDetectionParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for BarcodeDetectionParams over native memory.
	/// </summary>
	public static void ToBarcodeDetectionParamsList(IntPtr data     , 
	                                                bool  deepCopy      ,
	                                                System.Collections.Generic.IList<BarcodeDetectionParams> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The name here matches the single-item read; C# overload resolution picks the
			// two-argument version because collection is passed.
			Module1.ReadBarcodeDetectionParamsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// The byte array is handed on to Module1 along with the flag and the collection.
	/// </summary>
	public static void ToBarcodeDetectionParamsList(System.Byte[] data     ,
	                                                bool  deepCopy,
	                                                System.Collections.Generic.IList<BarcodeDetectionParams> collection) {
		Module1.ToBarcodeDetectionParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BarcodeGrades value from native memory.
	/// </summary>
	public static BarcodeGrades ToBarcodeGrades(IntPtr data     , 
	                                            bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The result of ReadBarcodeGradesFromData_ is returned as is.
			return Module1.ReadBarcodeGradesFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Forwards to Module1.ToBarcodeGrades.
	/// </summary>
	public static BarcodeGrades ToBarcodeGrades(System.Byte[] data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeGrades(data , deepCopy );
	}
	public static BarcodeGrades ToBarcodeGrades(global::Amr.Data data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeGrades(data , deepCopy );
	}
	/// <summary>
	/// Passes a Data source and the collection to Module1.ToBarcodeGradesList.
	/// </summary>
	public static void ToBarcodeGradesList(global::Amr.Data data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeGrades> collection) {
		Module1.ToBarcodeGradesList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for BarcodeGrades. The type name is already plural, so the same Read name serves
	/// both the single and the list case, told apart by argument count.
	/// </summary>
	public static void ToBarcodeGradesList(IntPtr data     , 
	                                       bool  deepCopy      ,
	                                       System.Collections.Generic.IList<BarcodeGrades> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			Module1.ReadBarcodeGradesFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Byte array list form, handed on unchanged to Module1.
	/// </summary>
	public static void ToBarcodeGradesList(System.Byte[] data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeGrades> collection) {
		Module1.ToBarcodeGradesList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BarcodeGradingDiagnostic from native memory and returns it.
	/// </summary>
	public static BarcodeGradingDiagnostic ToBarcodeGradingDiagnostic(IntPtr data     , 
	                                                                  bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Decoding happens inside Module1 while the reader is still open; Dispose follows in
			// the finally block.
			return Module1.ReadBarcodeGradingDiagnosticFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static BarcodeGradingDiagnostic ToBarcodeGradingDiagnostic(System.Byte[] data     , 
	                                                                  bool  deepCopy      ) {
		return Module1.ToBarcodeGradingDiagnostic(data , deepCopy );
	}
	public static BarcodeGradingDiagnostic ToBarcodeGradingDiagnostic(global::Amr.Data data     , 
	                                                                  bool  deepCopy      ) {
		return Module1.ToBarcodeGradingDiagnostic(data , deepCopy );
	}
	/// <summary>
	/// Forwards the Data value and the list to Module1.ToBarcodeGradingDiagnosticList.
	/// </summary>
	public static void ToBarcodeGradingDiagnosticList(global::Amr.Data data     ,
	                                                  bool  deepCopy,
	                                                  System.Collections.Generic.IList<BarcodeGradingDiagnostic> collection) {
		Module1.ToBarcodeGradingDiagnosticList(data , deepCopy , collection );
	}
	/// <summary>
	/// Native-memory list reader for BarcodeGradingDiagnostic, following the same build, read and
	/// dispose sequence.
	/// </summary>
	public static void ToBarcodeGradingDiagnosticList(IntPtr data     , 
	                                                  bool  deepCopy      ,
	                                                  System.Collections.Generic.IList<BarcodeGradingDiagnostic> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Uses the plural ReadBarcodeGradingDiagnosticsFromData_ to fill collection.
			Module1.ReadBarcodeGradingDiagnosticsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBarcodeGradingDiagnosticList(System.Byte[] data     ,
	                                                  bool  deepCopy,
	                                                  System.Collections.Generic.IList<BarcodeGradingDiagnostic> collection) {
		Module1.ToBarcodeGradingDiagnosticList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BarcodeLength from native memory.
	/// </summary>
	public static BarcodeLength ToBarcodeLength(IntPtr data     , 
	                                            bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Returns whatever Module1 decodes; an exception from the read reaches the caller
			// after the reader is disposed.
			return Module1.ReadBarcodeLengthFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static BarcodeLength ToBarcodeLength(System.Byte[] data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeLength(data , deepCopy );
	}
	public static BarcodeLength ToBarcodeLength(global::Amr.Data data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeLength(data , deepCopy );
	}
	/// <summary>
	/// Forwards to Module1.ToBarcodeLengthList with a Data source.
	/// </summary>
	public static void ToBarcodeLengthList(global::Amr.Data data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeLength> collection) {
		Module1.ToBarcodeLengthList(data , deepCopy , collection );
	}
	/// <summary>
	/// Fills collection with BarcodeLength values read from native memory.
	/// </summary>
	public static void ToBarcodeLengthList(IntPtr data     , 
	                                       bool  deepCopy      ,
	                                       System.Collections.Generic.IList<BarcodeLength> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The plural ReadBarcodeLengthsFromData_ does the reading into the caller's list.
			Module1.ReadBarcodeLengthsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBarcodeLengthList(System.Byte[] data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeLength> collection) {
		Module1.ToBarcodeLengthList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BarcodeParams from native memory.
	/// </summary>
	public static BarcodeParams ToBarcodeParams(IntPtr data     , 
	                                            bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The single-item ReadBarcodeParamsFromData_ is picked because only the reader is
			// passed.
			return Module1.ReadBarcodeParamsFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static BarcodeParams ToBarcodeParams(System.Byte[] data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeParams(data , deepCopy );
	}
	public static BarcodeParams ToBarcodeParams(global::Amr.Data data     , 
	                                            bool  deepCopy      ) {
		return Module1.ToBarcodeParams(data , deepCopy );
	}
	/// <summary>
	/// Forwards a Data source and the list to Module1.ToBarcodeParamsList.
	/// </summary>
	public static void ToBarcodeParamsList(global::Amr.Data data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeParams> collection) {
		Module1.ToBarcodeParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for BarcodeParams; the same method name as the single read is used, with
	/// collection added as an argument.
	/// </summary>
	public static void ToBarcodeParamsList(IntPtr data     , 
	                                       bool  deepCopy      ,
	                                       System.Collections.Generic.IList<BarcodeParams> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Two arguments here, so this is the list overload of ReadBarcodeParamsFromData_.
			Module1.ReadBarcodeParamsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBarcodeParamsList(System.Byte[] data     ,
	                                       bool  deepCopy,
	                                       System.Collections.Generic.IList<BarcodeParams> collection) {
		Module1.ToBarcodeParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one BlobSplittingParams from native memory.
	/// </summary>
	public static BlobSplittingParams ToBlobSplittingParams(IntPtr data     , 
	                                                        bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Returns the decoded object; the reader is disposed before the caller receives it.
			return Module1.ReadBlobSplittingParamsFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static BlobSplittingParams ToBlobSplittingParams(System.Byte[] data     , 
	                                                        bool  deepCopy      ) {
		return Module1.ToBlobSplittingParams(data , deepCopy );
	}
	public static BlobSplittingParams ToBlobSplittingParams(global::Amr.Data data     , 
	                                                        bool  deepCopy      ) {
		return Module1.ToBlobSplittingParams(data , deepCopy );
	}
	/// <summary>
	/// Passes the Data value and the list on to Module1.
	/// </summary>
	public static void ToBlobSplittingParamsList(global::Amr.Data data     ,
	                                             bool  deepCopy,
	                                             System.Collections.Generic.IList<BlobSplittingParams> collection) {
		Module1.ToBlobSplittingParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for BlobSplittingParams over native memory.
	/// </summary>
	public static void ToBlobSplittingParamsList(IntPtr data     , 
	                                             bool  deepCopy      ,
	                                             System.Collections.Generic.IList<BlobSplittingParams> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Because collection is passed, this resolves to the list overload of
			// ReadBlobSplittingParamsFromData_.
			Module1.ReadBlobSplittingParamsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBlobSplittingParamsList(System.Byte[] data     ,
	                                             bool  deepCopy,
	                                             System.Collections.Generic.IList<BlobSplittingParams> collection) {
		Module1.ToBlobSplittingParamsList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one Box from native memory.
	/// </summary>
	public static Box ToBox(IntPtr data     , 
	                        bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// ReadBoxFromData_ decodes a single Box from the open reader.
			return Module1.ReadBoxFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static Box ToBox(System.Byte[] data     , 
	                        bool  deepCopy      ) {
		return Module1.ToBox(data , deepCopy );
	}
	public static Box ToBox(global::Amr.Data data     , 
	                        bool  deepCopy      ) {
		return Module1.ToBox(data , deepCopy );
	}
	/// <summary>
	/// Forwards to Module1.ToBoxList with a Data source.
	/// </summary>
	public static void ToBoxList(global::Amr.Data data     ,
	                             bool  deepCopy,
	                             System.Collections.Generic.IList<Box> collection) {
		Module1.ToBoxList(data , deepCopy , collection );
	}
	/// <summary>
	/// Fills collection with Box values read from native memory.
	/// </summary>
	public static void ToBoxList(IntPtr data     , 
	                             bool  deepCopy      ,
	                             System.Collections.Generic.IList<Box> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The plural routine here is spelled ReadBoxesFromData_.
			Module1.ReadBoxesFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBoxList(System.Byte[] data     ,
	                             bool  deepCopy,
	                             System.Collections.Generic.IList<Box> collection) {
		Module1.ToBoxList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one Box3D from native memory with the usual reader lifetime.
	/// </summary>
	public static Box3D ToBox3D(IntPtr data     , 
	                            bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Box3D is decoded by its own routine, ReadBox3DFromData_, not by the Box routine.
			return Module1.ReadBox3DFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static Box3D ToBox3D(System.Byte[] data     , 
	                            bool  deepCopy      ) {
		return Module1.ToBox3D(data , deepCopy );
	}
	public static Box3D ToBox3D(global::Amr.Data data     , 
	                            bool  deepCopy      ) {
		return Module1.ToBox3D(data , deepCopy );
	}
	/// <summary>
	/// Forwards a Data source and the list to Module1.ToBox3DList.
	/// </summary>
	public static void ToBox3DList(global::Amr.Data data     ,
	                               bool  deepCopy,
	                               System.Collections.Generic.IList<Box3D> collection) {
		Module1.ToBox3DList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for Box3D over native memory.
	/// </summary>
	public static void ToBox3DList(IntPtr data     , 
	                               bool  deepCopy      ,
	                               System.Collections.Generic.IList<Box3D> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// ReadBox3DsFromData_ appends its results through the caller's IList reference.
			Module1.ReadBox3DsFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	public static void ToBox3DList(System.Byte[] data     ,
	                               bool  deepCopy,
	                               System.Collections.Generic.IList<Box3D> collection) {
		Module1.ToBox3DList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one ByteBuffer from native memory; deepCopy picks between the two BinaryMode values as
	/// in the other methods.
	/// </summary>
	public static ByteBuffer ToByteBuffer(IntPtr data     , 
	                                      bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// Returns the ByteBuffer that Module1 builds while the reader is still open.
			return Module1.ReadByteBufferFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	public static ByteBuffer ToByteBuffer(System.Byte[] data     , 
	                                      bool  deepCopy      ) {
		return Module1.ToByteBuffer(data , deepCopy );
	}
	public static ByteBuffer ToByteBuffer(global::Amr.Data data     , 
	                                      bool  deepCopy      ) {
		return Module1.ToByteBuffer(data , deepCopy );
	}
	/// <summary>
	/// Forwards the Data value and the list to Module1.ToByteBufferList.
	/// </summary>
	public static void ToByteBufferList(global::Amr.Data data     ,
	                                    bool  deepCopy,
	                                    System.Collections.Generic.IList<ByteBuffer> collection) {
		Module1.ToByteBufferList(data , deepCopy , collection );
	}
	/// <summary>
	/// List reader for ByteBuffer over native memory.
	/// </summary>
	public static void ToByteBufferList(IntPtr data     , 
	                                    bool  deepCopy      ,
	                                    System.Collections.Generic.IList<ByteBuffer> collection) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// ReadByteBuffersFromData_ receives both the reader and the target list.
			Module1.ReadByteBuffersFromData_(reader_, collection);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Byte array list form, forwarded unchanged.
	/// </summary>
	public static void ToByteBufferList(System.Byte[] data     ,
	                                    bool  deepCopy,
	                                    System.Collections.Generic.IList<ByteBuffer> collection) {
		Module1.ToByteBufferList(data , deepCopy , collection );
	}
	/// <summary>
	/// Reads one CharacterFeatures value from native memory.
	/// </summary>
	public static CharacterFeatures ToCharacterFeatures(IntPtr data     , 
	                                                    bool  deepCopy      ) {
		BinaryReader reader_ = null;
		BinaryMode mode_ = (!deepCopy
		                  ) ? BinaryMode.READ_ONLY : 
		                   BinaryMode.DEEP_COPY;
		reader_ = new BinaryReader(data, mode_, Int32.MaxValue);
		try {
			// The type name is already plural; this is the one-argument single-value read.
			return Module1.ReadCharacterFeaturesFromData_(reader_);
		} finally {
			reader_.Dispose();
		}
	}
	/// <summary>
	/// Forwards the array and flag to Module1.ToCharacterFeatures.
	/// </summary>
	public static CharacterFeatures ToCharacterFeatures(System.Byte[] data     , 
	                                                    bool  deepCopy      ) {
		return Module1.ToCharacterFeatures(data , deepCopy );
	}
	/// <summary>
	/// The Data overload likewise forwards directly to Module1.
	/// </summary>
	public static CharacterFeatures ToCharacterFeatures(global::Amr.Data data     , 
	                                                    bool  deepCopy      ) {
		return Module1.ToCharacterFeatures(data , deepCopy );
	}
	/// <summary>
	/// List form for CharacterFeatures from a Data source.
	/// </summary>
	public static void ToCharacterFeaturesList(global::Amr.Data data     ,
	                                           bool  deepCopy,
	                                           System.Collections.Generic.IList<CharacterFeatures> collection) {
		// Delegates to Module1.ToCharacterFeaturesList; no reader is created in this class for
		// this path.
		Module1.ToCharacterFeaturesList(data , deepCopy , collection );
	}
}
}
