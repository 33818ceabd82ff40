/*
 * Decodes serialized values from three kinds of source: a raw IntPtr, a byte array or a
 * global::Amr.Data. The target types include geometry, region, image, map and parameter types,
 * strings, and System.Drawing.Size. Most types get a method that returns one value and a List
 * method that fills a collection the caller owns. The IntPtr forms open a
 * BravaRex.Amr.BinaryReader with ToBinaryReader, let BinaryReaderExt read a value or fill the
 * collection, and dispose the reader in a finally block. The byte[] forms run the bytes through
 * ConverterExt.ToData and pass the result to the same-named overload for its type. The Amr.Data
 * forms delegate straight to DataExt, and deepCopy is only ever forwarded, never inspected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaRex;
using BravaRex.Amr;
#pragma warning disable CS1591

namespace BravaRex.Amr {
    
    
    public partial class Convert {
        
        /// <summary>
        /// Reads one Segment3D from unmanaged memory. ToBinaryReader wraps the pointer and
        /// ReadSegment3D decodes the value. The finally block disposes the reader whether the read
        /// returns or throws, so a malformed buffer still releases it. MarshalAs(UnmanagedType.U1)
        /// marshals deepCopy as a one-byte boolean when the method is reached through interop;
        /// managed callers pass an ordinary bool.
        /// </summary>
        public static BravaRex.Segment3D ToSegment3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            // Declared outside the try block so that the finally block can reach it.
            BravaRex.Amr.BinaryReader reader = null;
            // The reader is created before the try block. If ToBinaryReader itself throws, the
            // finally block never runs and there is nothing to dispose.
            reader = ToBinaryReader(data, deepCopy);
            try {
                // Dispose in the finally block is called through an explicit IDisposable cast. If
                // ToBinaryReader ever returned null, that call would throw NullReferenceException
                // and replace any exception raised by the read.
                return BravaRex.Amr.BinaryReaderExt.ReadSegment3D(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        /// <summary>
        /// ConverterExt.ToData converts the bytes first. The compiler then picks the ToSegment3D
        /// overload that matches ToData's return type, so changing that return type reroutes every
        /// byte[] method here without any edit to them.
        /// </summary>
        public static BravaRex.Segment3D ToSegment3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSegment3D(ConverterExt.ToData(data), deepCopy);
        }
        
        /// <summary>
        /// No reader is created here. DataExt.ToSegment3D does the decoding, so error handling and
        /// the effect of deepCopy for this source depend on DataExt, not on the try/finally used by
        /// the IntPtr overload.
        /// </summary>
        public static BravaRex.Segment3D ToSegment3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSegment3D(data, deepCopy);
        }
        
        /// <summary>
        /// Writes into the caller's collection instead of returning a new one, so the caller
        /// chooses the IList implementation. DataExt.Fill decides whether existing items are kept.
        /// Fill takes the collection first, the reverse of this method's parameter order.
        /// </summary>
        public static void ToSegment3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Segment3D> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// Uses the same reader lifetime as ToSegment3D(IntPtr, bool), but BinaryReaderExt.Fill
        /// reads a sequence into the collection. If Fill throws partway, nothing here removes items
        /// it may already have added.
        /// </summary>
        public static void ToSegment3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Segment3D> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        /// <summary>
        /// Byte counterpart of the list read. The bytes pass through ConverterExt.ToData, and the
        /// collection is forwarded untouched to the overload matching ToData's result.
        /// </summary>
        public static void ToSegment3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Segment3D> collection) {
            ToSegment3DList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// Same steps as ToSegment3D(IntPtr, bool), with ReadSegmentFittingField as the decoder.
        /// Each IntPtr overload repeats its own try/finally rather than sharing a helper, so a
        /// change to reader handling must be copied into every one of them.
        /// </summary>
        public static BravaRex.SegmentFittingField ToSegmentFittingField(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSegmentFittingField(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SegmentFittingField ToSegmentFittingField(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSegmentFittingField(ConverterExt.ToData(data), deepCopy);
        }
        
        /// <summary>
        /// Hands the Amr.Data source and deepCopy to DataExt.ToSegmentFittingField unchanged; no
        /// reader or disposal happens at this level.
        /// </summary>
        public static BravaRex.SegmentFittingField ToSegmentFittingField(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSegmentFittingField(data, deepCopy);
        }
        
        public static void ToSegmentFittingFieldList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentFittingField> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// Reader created, filled from and disposed exactly as in ToSegment3DList(IntPtr, bool,
        /// IList). Only the element type of the collection differs.
        /// </summary>
        public static void ToSegmentFittingFieldList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentFittingField> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSegmentFittingFieldList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentFittingField> collection) {
            ToSegmentFittingFieldList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// ReadSegmentInstancesModelId decodes one value, and then the reader is disposed. This
        /// method does not itself check whether bytes remain after that value; sequences should go
        /// through ToSegmentInstancesModelIdList.
        /// </summary>
        public static BravaRex.SegmentInstancesModelId ToSegmentInstancesModelId(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSegmentInstancesModelId(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SegmentInstancesModelId ToSegmentInstancesModelId(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSegmentInstancesModelId(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.SegmentInstancesModelId ToSegmentInstancesModelId(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSegmentInstancesModelId(data, deepCopy);
        }
        
        /// <summary>
        /// DataExt.Fill is resolved by the element type of the collection, here
        /// SegmentInstancesModelId, so passing a collection of another element type selects a
        /// different Fill overload.
        /// </summary>
        public static void ToSegmentInstancesModelIdList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentInstancesModelId> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        public static void ToSegmentInstancesModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentInstancesModelId> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSegmentInstancesModelIdList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentInstancesModelId> collection) {
            ToSegmentInstancesModelIdList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// Single SegmentScanField read from a pointer; the reader lives only for this call and is
        /// released in finally before the value reaches the caller.
        /// </summary>
        public static BravaRex.SegmentScanField ToSegmentScanField(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSegmentScanField(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SegmentScanField ToSegmentScanField(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSegmentScanField(ConverterExt.ToData(data), deepCopy);
        }
        
        /// <summary>
        /// deepCopy passes straight to DataExt.ToSegmentScanField, so its effect on the
        /// SegmentScanField for an Amr.Data source is settled there.
        /// </summary>
        public static BravaRex.SegmentScanField ToSegmentScanField(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSegmentScanField(data, deepCopy);
        }
        
        public static void ToSegmentScanFieldList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentScanField> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// Same pattern as the other IntPtr List methods: open a reader, let BinaryReaderExt.Fill
        /// add SegmentScanField items, and always dispose.
        /// </summary>
        public static void ToSegmentScanFieldList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentScanField> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSegmentScanFieldList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SegmentScanField> collection) {
            ToSegmentScanFieldList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// ShapeRegion and ShapeRegionDeprecated have separate reader methods. The caller must pick
        /// the method that matches how the buffer was written, because nothing in these methods
        /// detects which layout the data holds.
        /// </summary>
        public static BravaRex.ShapeRegion ToShapeRegion(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadShapeRegion(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.ShapeRegion ToShapeRegion(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToShapeRegion(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.ShapeRegion ToShapeRegion(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToShapeRegion(data, deepCopy);
        }
        
        /// <summary>
        /// Fills a ShapeRegion collection from an Amr.Data through DataExt.Fill. The caller must
        /// create the collection and keeps ownership of it.
        /// </summary>
        public static void ToShapeRegionList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegion> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        public static void ToShapeRegionList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegion> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToShapeRegionList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegion> collection) {
            ToShapeRegionList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// Counterpart of ToShapeRegion(IntPtr, bool) that decodes with ReadShapeRegionDeprecated.
        /// The reader handling is identical.
        /// </summary>
        public static BravaRex.ShapeRegionDeprecated ToShapeRegionDeprecated(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadShapeRegionDeprecated(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.ShapeRegionDeprecated ToShapeRegionDeprecated(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToShapeRegionDeprecated(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.ShapeRegionDeprecated ToShapeRegionDeprecated(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToShapeRegionDeprecated(data, deepCopy);
        }
        
        public static void ToShapeRegionDeprecatedList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegionDeprecated> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// List read for ShapeRegionDeprecated from a pointer. Like the other list forms, it
        /// returns nothing, and the results are visible only through the collection argument.
        /// </summary>
        public static void ToShapeRegionDeprecatedList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegionDeprecated> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToShapeRegionDeprecatedList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.ShapeRegionDeprecated> collection) {
            ToShapeRegionDeprecatedList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// The result is a System.Drawing.Size, a value type. It is returned by value, so it does
        /// not depend on the reader that the finally block disposes.
        /// </summary>
        public static System.Drawing.Size ToSize(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSize(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static System.Drawing.Size ToSize(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSize(ConverterExt.ToData(data), deepCopy);
        }
        
        public static System.Drawing.Size ToSize(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSize(data, deepCopy);
        }
        
        /// <summary>
        /// The collection holds Size structs by value, so items added by DataExt.Fill are copies
        /// rather than views into the source data.
        /// </summary>
        public static void ToSizeList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<System.Drawing.Size> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        public static void ToSizeList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<System.Drawing.Size> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSizeList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<System.Drawing.Size> collection) {
            ToSizeList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// deepCopy is handed to ToBinaryReader unchanged; this method neither reads nor alters it.
        /// Its effect on the returned SparseImage is therefore settled by ToBinaryReader and
        /// ReadSparseImage, not here.
        /// </summary>
        public static BravaRex.SparseImage ToSparseImage(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSparseImage(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SparseImage ToSparseImage(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSparseImage(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.SparseImage ToSparseImage(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSparseImage(data, deepCopy);
        }
        
        public static void ToSparseImageList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SparseImage> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// SparseImage list read from a pointer: one reader serves the whole Fill call and is
        /// disposed once at the end.
        /// </summary>
        public static void ToSparseImageList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SparseImage> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSparseImageList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SparseImage> collection) {
            ToSparseImageList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// The return expression is evaluated first and the finally block runs afterwards. The
        /// reader is therefore already disposed by the time the caller receives the SpatialMap.
        /// </summary>
        public static BravaRex.SpatialMap ToSpatialMap(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSpatialMap(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SpatialMap ToSpatialMap(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSpatialMap(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.SpatialMap ToSpatialMap(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSpatialMap(data, deepCopy);
        }
        
        public static void ToSpatialMapList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SpatialMap> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// Pointer-based SpatialMap list read with the shared open, fill, dispose sequence.
        /// </summary>
        public static void ToSpatialMapList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SpatialMap> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSpatialMapList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SpatialMap> collection) {
            ToSpatialMapList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// Single Sphere3D read from a pointer, with the reader disposed in finally whatever
        /// ReadSphere3D does.
        /// </summary>
        public static BravaRex.Sphere3D ToSphere3D(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSphere3D(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        /// <summary>
        /// Example: ToSphere3D(bytes, true) first calls ConverterExt.ToData(bytes). It then calls
        /// the ToSphere3D overload that accepts ToData's result type and forwards true as deepCopy.
        /// </summary>
        public static BravaRex.Sphere3D ToSphere3D(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSphere3D(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.Sphere3D ToSphere3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSphere3D(data, deepCopy);
        }
        
        public static void ToSphere3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Sphere3D> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        public static void ToSphere3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Sphere3D> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSphere3DList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.Sphere3D> collection) {
            ToSphere3DList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// SplittingParams follows the same read-one-value pattern, with ReadSplittingParams as the
        /// decoder.
        /// </summary>
        public static BravaRex.SplittingParams ToSplittingParams(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadSplittingParams(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static BravaRex.SplittingParams ToSplittingParams(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToSplittingParams(ConverterExt.ToData(data), deepCopy);
        }
        
        public static BravaRex.SplittingParams ToSplittingParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToSplittingParams(data, deepCopy);
        }
        
        public static void ToSplittingParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SplittingParams> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// Reader-based fill of a SplittingParams collection. A failure partway through leaves in
        /// the collection whatever Fill had already added.
        /// </summary>
        public static void ToSplittingParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SplittingParams> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToSplittingParamsList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<BravaRex.SplittingParams> collection) {
            ToSplittingParamsList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// Unlike the other IntPtr methods, this one opens no reader. It forwards to the
        /// three-argument ToString overload with int.MaxValue, the largest int value, as the third
        /// argument. These static ToString methods have different parameter lists from
        /// object.ToString(), so they overload it rather than override it.
        /// </summary>
        public static string ToString(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToString(data, deepCopy, int.MaxValue);
        }
        
        /// <summary>
        /// Depending on ToData's return type, this call reaches either the IntPtr form (and from
        /// there the three-argument overload) or the Amr.Data form that calls DataExt.ToString.
        /// </summary>
        public static string ToString(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToString(ConverterExt.ToData(data), deepCopy);
        }
        
        /// <summary>
        /// Passes straight to DataExt.ToString; the three-argument route used by the IntPtr form is
        /// not involved here.
        /// </summary>
        public static string ToString(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return BravaRex.Amr.DataExt.ToString(data, deepCopy);
        }
        
        public static void ToStringList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<string> collection) {
            BravaRex.Amr.DataExt.Fill(collection, data, deepCopy);
        }
        
        /// <summary>
        /// The List form uses the shared reader pattern with BinaryReaderExt.Fill rather than the
        /// three-argument ToString route. Single and list string reads from the same pointer
        /// therefore run through different code.
        /// </summary>
        public static void ToStringList(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<string> collection) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                BravaRex.Amr.BinaryReaderExt.Fill(collection, reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        public static void ToStringList(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy, System.Collections.Generic.IList<string> collection) {
            ToStringList(ConverterExt.ToData(data), deepCopy, collection);
        }
        
        /// <summary>
        /// StringLabel is decoded by ReadStringLabel, not by either ToString route above, and its
        /// reader is disposed in the same finally pattern.
        /// </summary>
        public static BravaRex.StringLabel ToStringLabel(IntPtr data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            BravaRex.Amr.BinaryReader reader = null;
            reader = ToBinaryReader(data, deepCopy);
            try {
                return BravaRex.Amr.BinaryReaderExt.ReadStringLabel(reader);
            }
            finally {
                ((System.IDisposable)(reader)).Dispose();
            }
        }
        
        /// <summary>
        /// Byte form for StringLabel: ConverterExt.ToData converts the bytes, then the
        /// ToStringLabel overload matching the result type is called with deepCopy forwarded.
        /// </summary>
        public static BravaRex.StringLabel ToStringLabel(byte[] data, [MarshalAs(UnmanagedType.U1)] bool deepCopy) {
            return ToStringLabel(ConverterExt.ToData(data), deepCopy);
        }
    }
}
