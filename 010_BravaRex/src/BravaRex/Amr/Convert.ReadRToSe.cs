/*
 * Turns serialized Amr data into managed values for a run of types from ReadCharactersModelId to
 * Segment2D, each available as a single value, as a list, or both. Each type gets one overload per
 * input source: an Amr.Data instance, a raw unmanaged pointer, or a byte array. The Data and
 * byte-array overloads hand straight off to the matching ConvertImpl.DataTo method. The pointer
 * overloads open a BinaryReader over the pointer themselves and call the matching ConvertImpl.Read
 * method. List overloads return nothing and deliver their results through the collection the
 * caller passes in, and no state is shared between calls because each pointer overload creates and
 * disposes its own reader.
 */
using Amr;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BravaRex.Amr
{
public partial class Convert
{
    /// <summary>
    /// ReadCharactersModelId, like Region further down, is offered here only in list form, with no
    /// single-value conversion among these methods. The global:: prefix is needed because inside
    /// namespace BravaRex.Amr a bare Amr.Data would be resolved against BravaRex.Amr first.
    /// </summary>
    public static void ToReadCharactersModelIdList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ReadCharactersModelId> collection)
        => ConvertImpl.DataToReadCharactersModelIdList(data, deepCopy, collection);

    /// <summary>
    /// Pointer overload: this method never frees the memory at data, so the caller keeps ownership
    /// and must keep it valid for the whole call, since the reader is built over it and read before
    /// returning. The U1 attribute marshals the bool as one byte only when the method is reached
    /// through interop; managed callers pass an ordinary bool.
    /// </summary>
    public static void ToReadCharactersModelIdList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ReadCharactersModelId> collection)
    {
        // Declared outside the try and set to null so the finally block can see it; if the
        // constructor throws, reader is still null when finally runs.
        var reader = null as BinaryReader;
        try
        {
            // deepCopy picks the reader mode by number: true becomes (BinaryMode)1 and false
            // becomes (BinaryMode)0. A raw pointer carries no length of its own, so the third
            // argument is int.MaxValue rather than a size taken from the input.
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            // This method neither clears nor checks collection; what happens to items already in
            // it, or to a null collection, is left to ConvertImpl.ReadReadCharactersModelIdList.
            ConvertImpl.ReadReadCharactersModelIdList(reader, collection);
        }
        finally
        {
            // The null-conditional call covers a failed constructor; otherwise the reader is
            // disposed whether reading succeeded or threw, and a thrown exception still reaches
            // the caller after this cleanup.
            reader?.Dispose();
        }
    }

    /// <summary>
    /// Byte-array form: unlike the pointer overloads it builds no reader here, leaving reading, the
    /// deepCopy mode and any length bound to ConvertImpl.DataToReadCharactersModelIdList.
    /// </summary>
    public static void ToReadCharactersModelIdList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<ReadCharactersModelId> collection)
        => ConvertImpl.DataToReadCharactersModelIdList(data, deepCopy, collection);

    /// <summary>
    /// Single-value pointer form: the value from ConvertImpl.ReadRectangle2D is returned from
    /// inside the try, and the finally still disposes the reader before control goes back to the
    /// caller. If reading throws, nothing is returned and the reader is disposed all the same.
    /// </summary>
    public static Rectangle2D ToRectangle2D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRectangle2D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    /// <summary>
    /// Takes the same deepCopy flag as the pointer form, but the mode is chosen inside
    /// ConvertImpl.DataToRectangle2D rather than by the 1-or-0 cast used in the pointer overloads.
    /// </summary>
    public static Rectangle2D ToRectangle2D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectangle2D(data, deepCopy);

    /// <summary>
    /// Same conversion starting from an Amr.Data value; the three Rectangle2D overloads differ only
    /// in input source and all yield a Rectangle2D.
    /// </summary>
    public static Rectangle2D ToRectangle2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectangle2D(data, deepCopy);

    public static void ToRectangle2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Rectangle2D> collection)
        => ConvertImpl.DataToRectangle2DList(data, deepCopy, collection);

    /// <summary>
    /// Fills collection from the pointer by calling ReadRectangle2DList directly, skipping the
    /// DataToRectangle2DList path that the Data and byte-array list overloads take.
    /// </summary>
    public static void ToRectangle2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Rectangle2D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRectangle2DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRectangle2DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Rectangle2D> collection)
        => ConvertImpl.DataToRectangle2DList(data, deepCopy, collection);

    /// <summary>
    /// RectificationMap follows the same try/finally pattern as Rectangle2D. None of the pointer
    /// overloads share a helper, so any change to how the reader is built, such as its mode mapping
    /// or its int.MaxValue bound, has to be repeated in each of them.
    /// </summary>
    public static RectificationMap ToRectificationMap(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRectificationMap(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RectificationMap ToRectificationMap(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectificationMap(data, deepCopy);

    public static RectificationMap ToRectificationMap(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectificationMap(data, deepCopy);

    public static void ToRectificationMapList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationMap> collection)
        => ConvertImpl.DataToRectificationMapList(data, deepCopy, collection);

    /// <summary>
    /// Each list pointer overload differs from its single-value sibling only in calling the List
    /// reader and returning void; the reader's lifetime and disposal are the same.
    /// </summary>
    public static void ToRectificationMapList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationMap> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRectificationMapList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRectificationMapList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationMap> collection)
        => ConvertImpl.DataToRectificationMapList(data, deepCopy, collection);

    /// <summary>
    /// For RectificationTransform, as for every type here, a false deepCopy still constructs a
    /// reader, with mode value 0; the flag never skips reading.
    /// </summary>
    public static RectificationTransform ToRectificationTransform(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRectificationTransform(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RectificationTransform ToRectificationTransform(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectificationTransform(data, deepCopy);

    public static RectificationTransform ToRectificationTransform(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRectificationTransform(data, deepCopy);

    public static void ToRectificationTransformList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationTransform> collection)
        => ConvertImpl.DataToRectificationTransformList(data, deepCopy, collection);

    public static void ToRectificationTransformList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationTransform> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRectificationTransformList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRectificationTransformList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RectificationTransform> collection)
        => ConvertImpl.DataToRectificationTransformList(data, deepCopy, collection);

    /// <summary>
    /// Region has only list overloads among these methods, so through this class a single Region is
    /// reached by reading a list and taking it from collection.
    /// </summary>
    public static void ToRegionList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Region> collection)
        => ConvertImpl.DataToRegionList(data, deepCopy, collection);

    public static void ToRegionList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Region> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRegionList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRegionList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Region> collection)
        => ConvertImpl.DataToRegionList(data, deepCopy, collection);

    /// <summary>
    /// Because the reader is disposed in the finally block before the caller sees the result, the
    /// returned RegionProcessingParams is used after its reader is gone; whether it still depends
    /// on the memory at data is decided by the mode and by ConvertImpl.ReadRegionProcessingParams.
    /// </summary>
    public static RegionProcessingParams ToRegionProcessingParams(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRegionProcessingParams(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RegionProcessingParams ToRegionProcessingParams(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRegionProcessingParams(data, deepCopy);

    public static RegionProcessingParams ToRegionProcessingParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRegionProcessingParams(data, deepCopy);

    public static void ToRegionProcessingParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RegionProcessingParams> collection)
        => ConvertImpl.DataToRegionProcessingParamsList(data, deepCopy, collection);

    public static void ToRegionProcessingParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RegionProcessingParams> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRegionProcessingParamsList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRegionProcessingParamsList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RegionProcessingParams> collection)
        => ConvertImpl.DataToRegionProcessingParamsList(data, deepCopy, collection);

    /// <summary>
    /// IntPtr.Zero is not checked here; what happens then is up to the BinaryReader constructor or
    /// the Ridge1D read, and if the constructor throws, the null check in finally keeps cleanup
    /// from throwing a second exception.
    /// </summary>
    public static Ridge1D ToRidge1D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRidge1D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static Ridge1D ToRidge1D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidge1D(data, deepCopy);

    public static Ridge1D ToRidge1D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidge1D(data, deepCopy);

    public static void ToRidge1DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ridge1D> collection)
        => ConvertImpl.DataToRidge1DList(data, deepCopy, collection);

    public static void ToRidge1DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ridge1D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRidge1DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRidge1DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ridge1D> collection)
        => ConvertImpl.DataToRidge1DList(data, deepCopy, collection);

    /// <summary>
    /// The expression deepCopy ? 1 : 0 yields an int, which is then cast to BinaryMode; the mapping
    /// relies on the mode values 0 and 1, so the same cast in every pointer overload must stay in
    /// step with that enum.
    /// </summary>
    public static RidgeScanParams ToRidgeScanParams(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRidgeScanParams(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RidgeScanParams ToRidgeScanParams(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidgeScanParams(data, deepCopy);

    public static RidgeScanParams ToRidgeScanParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidgeScanParams(data, deepCopy);

    public static void ToRidgeScanParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams> collection)
        => ConvertImpl.DataToRidgeScanParamsList(data, deepCopy, collection);

    public static void ToRidgeScanParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRidgeScanParamsList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRidgeScanParamsList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams> collection)
        => ConvertImpl.DataToRidgeScanParamsList(data, deepCopy, collection);

    /// <summary>
    /// RidgeScanParams3D has its own ConvertImpl.ReadRidgeScanParams3D and is not read through the
    /// RidgeScanParams methods above; the two sets of overloads are independent.
    /// </summary>
    public static RidgeScanParams3D ToRidgeScanParams3D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRidgeScanParams3D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RidgeScanParams3D ToRidgeScanParams3D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidgeScanParams3D(data, deepCopy);

    public static RidgeScanParams3D ToRidgeScanParams3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRidgeScanParams3D(data, deepCopy);

    public static void ToRidgeScanParams3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams3D> collection)
        => ConvertImpl.DataToRidgeScanParams3DList(data, deepCopy, collection);

    public static void ToRidgeScanParams3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams3D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRidgeScanParams3DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRidgeScanParams3DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RidgeScanParams3D> collection)
        => ConvertImpl.DataToRidgeScanParams3DList(data, deepCopy, collection);

    /// <summary>
    /// Ring2D repeats the single-value pointer pattern: create the reader, read one Ring2D, return
    /// it, and dispose in finally on success or failure.
    /// </summary>
    public static Ring2D ToRing2D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRing2D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static Ring2D ToRing2D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRing2D(data, deepCopy);

    public static Ring2D ToRing2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRing2D(data, deepCopy);

    public static void ToRing2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ring2D> collection)
        => ConvertImpl.DataToRing2DList(data, deepCopy, collection);

    /// <summary>
    /// The list is filled by ConvertImpl.ReadRing2DList from the same reader, so the whole list is
    /// read from the pointer in one pass before the reader is disposed.
    /// </summary>
    public static void ToRing2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ring2D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRing2DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRing2DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Ring2D> collection)
        => ConvertImpl.DataToRing2DList(data, deepCopy, collection);

    /// <summary>
    /// RotationLimits3D uses the same mode mapping, for example deepCopy true giving (BinaryMode)1
    /// for the reader passed to ConvertImpl.ReadRotationLimits3D.
    /// </summary>
    public static RotationLimits3D ToRotationLimits3D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadRotationLimits3D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static RotationLimits3D ToRotationLimits3D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRotationLimits3D(data, deepCopy);

    public static RotationLimits3D ToRotationLimits3D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToRotationLimits3D(data, deepCopy);

    public static void ToRotationLimits3DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RotationLimits3D> collection)
        => ConvertImpl.DataToRotationLimits3DList(data, deepCopy, collection);

    /// <summary>
    /// If ConvertImpl.ReadRotationLimits3DList throws partway through, collection may already hold
    /// some items when the exception leaves this method, since nothing here undoes additions.
    /// </summary>
    public static void ToRotationLimits3DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RotationLimits3D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadRotationLimits3DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToRotationLimits3DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<RotationLimits3D> collection)
        => ConvertImpl.DataToRotationLimits3DList(data, deepCopy, collection);

    /// <summary>
    /// SamplingParams follows the same pattern; the single-value result comes only from
    /// ConvertImpl.ReadSamplingParams, with no extra checks made on it here.
    /// </summary>
    public static SamplingParams ToSamplingParams(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadSamplingParams(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static SamplingParams ToSamplingParams(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToSamplingParams(data, deepCopy);

    public static SamplingParams ToSamplingParams(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToSamplingParams(data, deepCopy);

    public static void ToSamplingParamsList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SamplingParams> collection)
        => ConvertImpl.DataToSamplingParamsList(data, deepCopy, collection);

    public static void ToSamplingParamsList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SamplingParams> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadSamplingParamsList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static void ToSamplingParamsList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<SamplingParams> collection)
        => ConvertImpl.DataToSamplingParamsList(data, deepCopy, collection);

    /// <summary>
    /// Segment2D closes the run of types here; its pointer overload reads one value and returns it
    /// after the reader's disposal in finally.
    /// </summary>
    public static Segment2D ToSegment2D(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            return ConvertImpl.ReadSegment2D(reader);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    public static Segment2D ToSegment2D(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToSegment2D(data, deepCopy);

    public static Segment2D ToSegment2D(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy)
        => ConvertImpl.DataToSegment2D(data, deepCopy);

    public static void ToSegment2DList(global::Amr.Data data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Segment2D> collection)
        => ConvertImpl.DataToSegment2DList(data, deepCopy, collection);

    /// <summary>
    /// Last list pointer overload; like the rest it passes collection through unchanged, so a null
    /// collection reaches ConvertImpl.ReadSegment2DList without any check in this method.
    /// </summary>
    public static void ToSegment2DList(IntPtr data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Segment2D> collection)
    {
        var reader = null as BinaryReader;
        try
        {
            reader = new BinaryReader(data, (BinaryMode)((deepCopy ? 1 : 0)), int.MaxValue);
            ConvertImpl.ReadSegment2DList(reader, collection);
        }
        finally
        {
            reader?.Dispose();
        }
    }

    /// <summary>
    /// Byte-array list form for Segment2D, delegating like the other byte-array overloads, so this
    /// class opens a reader only for pointer input and never for arrays.
    /// </summary>
    public static void ToSegment2DList(Byte[] data, [MarshalAs(UnmanagedType.U1)]bool deepCopy, IList<Segment2D> collection)
        => ConvertImpl.DataToSegment2DList(data, deepCopy, collection);
}
}
