/*
 * Bridges managed wrapper objects and native records: most methods take a raw pointer to native
 * storage and build it, copy into it, tear it down or hand it back. Assign methods clear the
 * destination's leading 64-bit word and then call a copy routine that takes the source first and
 * the destination second. Release, Destroy and Free methods pass the storage to a matching destroy
 * routine or to delete. Wrap methods build a managed object around a native pointer, while Marshal
 * and Get...Native methods go the other way: they write a managed value into native storage or
 * return its native reference after a null check. The rest are small helpers for angle folding,
 * palette classification, count-property lookup, pointer exchange, and SpatialMap accessors that
 * report zero when the map is empty.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

partial class Module1
{
    /// <summary>
    /// Initializes the native string before the ANSI text is written into it, so SetAnsiText always
    /// works on a set-up object. Returns self, so the caller gets the same address back as the
    /// constructed value.
    /// </summary>
    internal static unsafe NativeInterop.String* AssignString(NativeInterop.String* self, sbyte* str)
    {
        InitString(self);
        SetAnsiText(self, str);
        return self;
    }

    internal static unsafe void ResetBuffer(NativeInterop.NativeRecord16E* self)
    {
        ClearRecord16E(self);
    }

    internal static unsafe void SwapPointRuns(selriren.PointRun* left, selriren.PointRun* right)
    {
    }

    /// <summary>
    /// The Free methods hand a typed pointer straight to delete and do no null check of their own.
    /// What happens on a null pointer is therefore up to delete.
    /// </summary>
    internal static unsafe void FreePointRun(selriren.PointRun* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ResetCameraModel(selriren.AnyCameraModel* self)
    {
    }

    [SpecialName]
    internal static unsafe selriren.FittingMap* AssignFittingMap(selriren.FittingMap* self, selriren.FittingMap* inFittingMap)
    {
        *(long*)self = 0L;
        // The leading word of the destination is zeroed first, so CopyFittingMap sees a null
        // handle in self rather than leftover bytes. Note the argument order: the source comes
        // first and self, the destination, second.
        CopyFittingMap(inFittingMap, self);
        return self;
    }

    internal static unsafe void DestroyFittingMap(selriren.FittingMap* self)
    {
        DestructFittingMap(self);
    }

    /// <summary>
    /// char is 16-bit in C#, so this is the UTF-16 counterpart of AssignString. It uses the same
    /// init-then-set order, with SetWideText in place of SetAnsiText.
    /// </summary>
    internal static unsafe NativeInterop.String* AssignCharString(NativeInterop.String* self, char* str)
    {
        InitString(self);
        SetWideText(self, str);
        return self;
    }

    /// <summary>
    /// The buffer is handed to DestroyString read at the same address as a native String. The
    /// model-id, class-confidence and label release methods below use the same cast and the same
    /// routine.
    /// </summary>
    internal static unsafe void ReleaseEgObject(NativeInterop.NativeBuffer* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseClassConfidence(selriren.ClassConfidence* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseClassifyObjectModelId(selriren.ClassifyObjectModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    /// <summary>
    /// unusedFlag is accepted but never read. The managed BarcodeLength is built entirely by its
    /// constructor from the native pointer.
    /// </summary>
    internal static unsafe BravaRex.BarcodeLength WrapBarcodeLength(selriren.BarcodeLength* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.BarcodeLength result = new BravaRex.BarcodeLength(value);
        return result;
    }

    internal static unsafe selriren.BarcodeLength* MarshalBarcodeLength(selriren.BarcodeLength* self, BravaRex.BarcodeLength value)
    {
        // Writes the managed value into the storage at self and returns self. There is no null
        // check here, unlike the Marshal methods for the 3D limits and threshold parameters
        // further down.
        value.Marshal(self);
        return self;
    }

    internal static unsafe void FreeBytes(byte* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void DestroyStreamObject(NativeInterop.NativeRecord16J* self)
    {
        DestroyRecord16J(self);
    }

    [SpecialName]
    internal static unsafe selriren.COMModel* AssignComModel(selriren.COMModel* self, selriren.COMModel* rhs)
    {
        *(long*)self = 0L;
        // Same clear-then-copy pattern as AssignFittingMap: CopyCOMModel reads rhs and writes into
        // self.
        CopyCOMModel(rhs, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.COMModelFull* AssignComModelFull(selriren.COMModelFull* self, selriren.COMModelFull* rhs)
    {
        *(long*)self = 0L;
        CopyCOMModelFull(rhs, self);
        return self;
    }

    /// <summary>
    /// Folds an angle in degrees, in place, into the 0 to 360 range by adding or subtracting whole
    /// turns. The whole-turn count is truncated to int before it is multiplied by 360.0 in double
    /// precision.
    /// </summary>
    internal static unsafe void NormalizeAngle(float* ioAngle)
    {
        float angle = *ioAngle;
        if (angle < 0f)
        {
            // For a negative angle, rounding the turn count up adds just enough turns. For
            // example, -30 gives 0.083 turns, ceil gives 1, and 1 * 360 - 30 = 330. An input of
            // -360 gives exactly 1 turn and so yields 0.
            float turns = (0f - angle) / 360f;
            *ioAngle = (float)((int)(double)ceilf(turns) * 360.0 + angle);
        }
        else
        {
            // For a non-negative angle, whole turns are subtracted. For example, 725 gives 2.01
            // turns, floor gives 2, and 725 - 720 = 5. An input of 360 yields 0, and anything
            // below 360 is left as it is.
            float turns = angle / 360f;
            *ioAngle = (float)(angle - (int)(double)floorf(turns) * 360.0);
        }
    }

    /// <summary>
    /// unusedFlag is ignored. The Point2D constructor reads the native point.
    /// </summary>
    internal static unsafe BravaRex.Point2D WrapPoint2D(selriren.Point2D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.Point2D result = new BravaRex.Point2D(value);
        return result;
    }

    internal static unsafe selriren.Point2D* MarshalPoint2D(selriren.Point2D* self, BravaRex.Point2D value)
    {
        value.Marshal(self);
        return self;
    }

    /// <summary>
    /// A Path is destroyed through the NativeRecord16D routine, the same one DestroyFieldBase and
    /// ReleasePathFittingField use.
    /// </summary>
    internal static unsafe void ReleasePath(selriren.Path* self)
    {
        DestroyRecord16D((NativeInterop.NativeRecord16D*)self);
    }

    internal static unsafe void SwapPoint2D(selriren.Point2D* left, selriren.Point2D* right)
    {
    }

    internal static unsafe void FreePoint2D(selriren.Point2D* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void DestroyFieldBase(NativeInterop.NativeRecord16D* self)
    {
        DestroyRecord16D(self);
    }

    internal static unsafe void ReleaseDetectAnomalies1ModelId(selriren.DetectAnomalies1ModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseDetectAnomalies2ModelId(selriren.DetectAnomalies2ModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseDetectFeaturesModelId(selriren.DetectFeaturesModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    [SpecialName]
    internal static unsafe selriren.EdgeModel* AssignEdgeModel(selriren.EdgeModel* self, selriren.EdgeModel* inEdgeModel)
    {
        *(long*)self = 0L;
        // Clear-then-copy as above. The three edge-model variants differ only in the copy routine
        // they call.
        CopyEdgeModel(inEdgeModel, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.EdgeModel_Elastic* AssignEdgeModelElastic(selriren.EdgeModel_Elastic* self, selriren.EdgeModel_Elastic* inEdgeModel)
    {
        *(long*)self = 0L;
        CopyEdgeModel_Elastic(inEdgeModel, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.EdgeModel2* AssignEdgeModel2(selriren.EdgeModel2* self, selriren.EdgeModel2* inEdgeModel)
    {
        *(long*)self = 0L;
        CopyEdgeModel2(inEdgeModel, self);
        return self;
    }

    internal static unsafe BravaRex.FileEnumItem WrapFileEnumItem(selriren.FileEnumItem* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.FileEnumItem result = new BravaRex.FileEnumItem(value);
        return result;
    }

    internal static unsafe void ReleaseGvObject(NativeInterop.NativeRecord16C* self)
    {
        DestroyRecord16C(self);
    }

    internal static unsafe void FreeFileEnumItem(selriren.FileEnumItem* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseFeatureClass(selriren.FeatureClass* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    [SpecialName]
    internal static unsafe selriren.GoldenTemplate2Model* AssignGoldenTemplate2Model(selriren.GoldenTemplate2Model* self, selriren.GoldenTemplate2Model* src)
    {
        // Unlike the other Assign methods, the destination's leading word is not cleared here:
        // GoldenTemplate2Model_CreateCopy receives self exactly as it is.
        GoldenTemplate2Model_CreateCopy(src, self);
        return self;
    }

    /// <summary>
    /// Creates the model only when its leading word is zero. Calling this twice in a row creates it
    /// once, and an existing model is left untouched.
    /// </summary>
    internal static unsafe void EnsureGoldenTemplate2Model(selriren.GoldenTemplate2Model* self)
    {
        if (0L == *(long*)self)
        {
            GoldenTemplate2Model_Create(self);
        }
    }

    /// <summary>
    /// Creates unconditionally, whatever self already holds. Use EnsureGoldenTemplate2Model when
    /// the storage may already hold a model.
    /// </summary>
    internal static unsafe selriren.GoldenTemplate2Model* CreateGoldenTemplate2Model(selriren.GoldenTemplate2Model* self)
    {
        GoldenTemplate2Model_Create(self);
        return self;
    }

    internal static unsafe void SwapFloats(float* left, float* right)
    {
    }

    internal static unsafe void FreeFloat(float* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseHcObject(NativeInterop.NativeRecord16I* self)
    {
        DestroyRecord16I(self);
    }

    [SpecialName]
    internal static unsafe selriren.GrayModel* AssignGrayModel(selriren.GrayModel* self, selriren.GrayModel* inGrayModel)
    {
        *(long*)self = 0L;
        CopyGrayModel(inGrayModel, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.GrayModel2* AssignGrayModel2(selriren.GrayModel2* self, selriren.GrayModel2* inGrayModel)
    {
        *(long*)self = 0L;
        CopyGrayModel2(inGrayModel, self);
        return self;
    }

    /// <summary>
    /// The heatmap is torn down through DestroyImage, read at the same address as an Image.
    /// </summary>
    internal static unsafe void ReleaseHeatmap(selriren.Heatmap* self)
    {
        DestroyImage((selriren.Image*)self);
    }

    /// <summary>
    /// Writes a single 64-bit native reference into self for an optional managed Region, and
    /// returns self. There are three cases: the exact NullableRegion wrapper type, another wrapper
    /// that has a value, and no value at all.
    /// </summary>
    internal static unsafe NativeInterop.NativeRecord8A* CopyNullableRegion(NativeInterop.NativeRecord8A* self, BravaRex.NullableRef<BravaRex.Region> value)
    {
        if (value != null && value.HasValue)
        {
            // This is an exact type match, not an is-check: a subclass of NullableRegion falls
            // through to the Value path below.
            if (value.GetType() == typeof(BravaRex.NullableRegion))
            {
                // Copies only the leading word of the wrapper's own native nullable record, so
                // self holds the same native reference without going through Value.
                NativeInterop.NativeRecord8A* nativeNullable = ((BravaRex.NullableRegion)(object)value).NativeNullable;
                *(long*)self = *(long*)nativeNullable;
                return self;
            }
            // A wrapper that reports HasValue must still carry a non-null Region. If it does not,
            // ArgumentNullException is thrown and self is left unwritten.
            BravaRex.Region region = value.Value;
            if (region == null)
            {
                throw new ArgumentNullException("value");
            }
            *(long*)self = (long)region.GetNativeRef();
            return self;
        }
        *(long*)self = 0L;
        // A null wrapper and a wrapper without a value both store a zero word in self.
        return self;
    }

    /// <summary>
    /// Every Get...Native helper in this file follows this shape: a null managed object throws
    /// ArgumentNullException("value"); otherwise its own GetNativeRef result is returned unchanged.
    /// </summary>
    internal static unsafe selriren.Region* GetRegionNativeRef(BravaRex.Region value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe void ReleaseHistogram(selriren.Histogram* self)
    {
        // The histogram goes through the same NativeRecord16H routine that ReleaseHistogramBase
        // calls directly.
        DestroyRecord16H((NativeInterop.NativeRecord16H*)self);
    }

    internal static unsafe void SwapDoubles(double* left, double* right)
    {
    }

    internal static unsafe void FreeDouble(double* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseHistogramBase(NativeInterop.NativeRecord16H* self)
    {
        DestroyRecord16H(self);
    }

    [SpecialName]
    internal static unsafe selriren.KNNModel* AssignKnnModel(selriren.KNNModel* self, selriren.KNNModel* inKNNModel)
    {
        *(long*)self = 0L;
        CopyKNNModel(inKNNModel, self);
        return self;
    }

    internal static unsafe void FreeString(NativeInterop.String* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseItObject(NativeInterop.NativeRecord16B* self)
    {
        DestroyRecord16B(self);
    }

    internal static unsafe void ReleaseIvObject(NativeInterop.NativeRecord* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    /// <summary>
    /// Returns the direction of (x, y) in degrees folded into 0 to 180, so opposite directions give
    /// the same value. atan2f yields radians, and multiplying by 180 and dividing by the constant
    /// converts them to degrees.
    /// </summary>
    internal static float Atan2Degrees180(float y, float x)
    {
        float degrees = (float)(atan2f(y, x) * 180.0 / 3.1415927410125732);
        if (degrees < 0f)
        {
            // Negative angles are shifted by half a turn. For example, (y = -1, x = -1) gives
            // -135, which becomes 45, the same result as (1, 1). The point (y = 0, x = -1) gives
            // 180 and is kept as it is.
            return (float)((double)degrees + 180.0);
        }
        return (float)(double)degrees;
    }

    internal static unsafe void ReleaseLocateObjectsModelId(selriren.LocateObjectsModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseLocatePointsModelId(selriren.LocatePointsModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseLocateTextModelId(selriren.LocateTextModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    internal static unsafe void ReleaseMatrix(selriren.Matrix* self)
    {
        // Matrix, MatrixBase and the La object all end in DestroyRecord16A; the first and last are
        // cast to that record type.
        DestroyRecord16A((NativeInterop.NativeRecord16A*)self);
    }

    internal static unsafe void ReleaseMatrixBase(NativeInterop.NativeRecord16A* self)
    {
        DestroyRecord16A(self);
    }

    [SpecialName]
    internal static unsafe selriren.MlpModel* AssignMlpModel(selriren.MlpModel* self, selriren.MlpModel* inMlpModel)
    {
        *(long*)self = 0L;
        CopyMlpModel(inMlpModel, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.OcrMlpModel* AssignOcrMlpModel(selriren.OcrMlpModel* self, selriren.OcrMlpModel* inOcrMlpModel)
    {
        *(long*)self = 0L;
        CopyOcrMlpModel(inOcrMlpModel, self);
        return self;
    }

    /// <summary>
    /// The raw int from GetOcrModelType is cast straight to the enum with no range check, so an
    /// unlisted value passes through as is.
    /// </summary>
    internal static unsafe selriren.OcrModelType.Type GetOcrModelKind(selriren.OcrModel* self)
    {
        return (selriren.OcrModelType.Type)GetOcrModelType(self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOcrModelTrained(selriren.OcrModel* self)
    {
        return GetOcrModelIsTrained(self);
    }

    [SpecialName]
    internal static unsafe selriren.OcrModel* AssignOcrModel(selriren.OcrModel* self, selriren.OcrModel* inOcrModel)
    {
        *(long*)self = 0L;
        CopyOcrModel(inOcrModel, self);
        return self;
    }

    [SpecialName]
    internal static unsafe selriren.OcrSvmModel* AssignOcrSvmModel(selriren.OcrSvmModel* self, selriren.OcrSvmModel* inOcrSvmModel)
    {
        *(long*)self = 0L;
        CopyOcrSvmModel(inOcrSvmModel, self);
        return self;
    }

    internal static unsafe void ReleasePathFittingField(selriren.PathFittingField* self)
    {
        DestroyRecord16D((NativeInterop.NativeRecord16D*)self);
    }

    [SpecialName]
    internal static unsafe selriren.PixelLut* AssignPixelLut(selriren.PixelLut* self, selriren.PixelLut* rhs)
    {
        *(long*)self = 0L;
        CopyPixelLut(rhs, self);
        return self;
    }

    internal static unsafe selriren.ImageValueCoordinateTransform* GetImageValueTransformNative(BravaRex.ImageValueCoordinateTransform value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe BravaRex.ImageLocationCoordinateTransform WrapImageLocationTransform(selriren.ImageLocationCoordinateTransform* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.ImageLocationCoordinateTransform result = new BravaRex.ImageLocationCoordinateTransform(value);
        return result;
    }

    internal static unsafe selriren.ImageLocationCoordinateTransform* MarshalImageLocationTransform(selriren.ImageLocationCoordinateTransform* self, BravaRex.ImageLocationCoordinateTransform value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe void ReleaseReadCharactersModelId(selriren.ReadCharactersModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    [SpecialName]
    internal static unsafe selriren.SpatialMap* AssignSpatialMap(selriren.SpatialMap* self, selriren.SpatialMap* inSpatialMap)
    {
        *(long*)self = 0L;
        CopySpatialMap(inSpatialMap, self);
        return self;
    }

    /// <summary>
    /// Tears down the map through DestructSpatialMap; the SpatialMap accessors below read its
    /// leading word to tell whether a map is present.
    /// </summary>
    internal static unsafe void DestroySpatialMap(selriren.SpatialMap* self)
    {
        DestructSpatialMap(self);
    }

    internal static unsafe selriren.AnyCameraModel* GetCameraModelNative(BravaRex.AnyCameraModel value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.Matrix* GetMatrixNative(BravaRex.Matrix value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe void ResetKzObject(NativeInterop.NativeKzObject* self)
    {
    }

    internal static unsafe void ReleaseLaObject(NativeInterop.NativeLaObject* self)
    {
        DestroyRecord16A((NativeInterop.NativeRecord16A*)self);
    }

    [SpecialName]
    internal static unsafe selriren.ScanMap* AssignScanMap(selriren.ScanMap* self, selriren.ScanMap* inScanMap)
    {
        *(long*)self = 0L;
        CopyScanMap(inScanMap, self);
        return self;
    }

    /// <summary>
    /// Like Atan2Degrees180, but negative angles get a full turn added, keeping the whole circle.
    /// For example, (y = -1, x = 0) gives -90, which becomes 270, while (y = 1, x = 0) stays 90.
    /// </summary>
    internal static float Atan2Degrees360(float y, float x)
    {
        float degrees = (float)(atan2f(y, x) * 180.0 / 3.1415927410125732);
        if (degrees < 0f)
        {
            return (float)((double)degrees + 360.0);
        }
        return (float)(double)degrees;
    }

    internal static unsafe void ReleaseSegmentInstancesModelId(selriren.SegmentInstancesModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    /// <summary>
    /// The first int of the shape region holds its type tag. Changing the tag clears the old
    /// contents and initializes the region for the new tag, in that order. When the tag already
    /// matches, the region and its data are left untouched.
    /// </summary>
    internal static unsafe void SetShapeRegionType(selriren.ShapeRegion* self, selriren.ShapeRegionType.Type newTag)
    {
        if (*(int*)self != (int)newTag)
        {
            ClearShapeRegion(self);
            InitShapeRegion(self, newTag);
        }
    }

    internal static unsafe BravaRex.SparseRow WrapSparseRow(selriren.SparseRow* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.SparseRow result = new BravaRex.SparseRow(value);
        return result;
    }

    internal static unsafe BravaRex.SparsePixel WrapSparsePixel(selriren.SparsePixel* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.SparsePixel result = new BravaRex.SparsePixel(value);
        return result;
    }

    internal static unsafe void FreeSparseRow(selriren.SparseRow* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseLyObject(NativeInterop.NativeRecord16G* self)
    {
        DestroyRecord16G(self);
    }

    internal static unsafe void FreeSparsePixel(selriren.SparsePixel* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseStringLabel(selriren.StringLabel* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    [SpecialName]
    internal static unsafe selriren.SvmModel* AssignSvmModel(selriren.SvmModel* self, selriren.SvmModel* inSvmModel)
    {
        *(long*)self = 0L;
        CopySvmModel(inSvmModel, self);
        return self;
    }

    internal static unsafe void FreeInt(int* ptr)
    {
        delete(ptr);
    }

    internal static unsafe void ReleaseMoObject(NativeInterop.NativeMoObject* self)
    {
        DestroyMoObject(self);
    }

    [SpecialName]
    internal static unsafe selriren.TexemModel* AssignTexemModel(selriren.TexemModel* self, selriren.TexemModel* rhs)
    {
        *(long*)self = 0L;
        CopyTexemModel(rhs, self);
        return self;
    }

    /// <summary>
    /// unusedFlag is ignored here as in every other Wrap method; the Size constructor reads the
    /// native size.
    /// </summary>
    internal static unsafe BravaRex.Size WrapSize(selriren.Size* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.Size result = new BravaRex.Size(value);
        return result;
    }

    internal static unsafe selriren.Size* MarshalSize(selriren.Size* self, BravaRex.Size value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe selriren.RotationLimits3D* MarshalRotationLimits3D(selriren.RotationLimits3D* self, BravaRex.RotationLimits3D value)
    {
        // A null limits object throws before anything is written into self.
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }

    internal static unsafe selriren.TranslationLimits3D* MarshalTranslationLimits3D(selriren.TranslationLimits3D* self, BravaRex.TranslationLimits3D value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.RotationLimits3D WrapRotationLimits3D(selriren.RotationLimits3D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.RotationLimits3D result = new BravaRex.RotationLimits3D(value);
        return result;
    }

    internal static unsafe BravaRex.TranslationLimits3D WrapTranslationLimits3D(selriren.TranslationLimits3D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.TranslationLimits3D result = new BravaRex.TranslationLimits3D(value);
        return result;
    }

    internal static unsafe void ReleaseWeaverModelId(selriren.WeaverModelId* self)
    {
        DestroyString((NativeInterop.String*)self);
    }

    /// <summary>
    /// Classifies a palette by scanning its entries for any that is not fully opaque and any whose
    /// R, G and B differ. It returns 4 if a translucent entry was seen, 3 if all seen entries are
    /// opaque but some are colored, and 1 otherwise. A null palette throws NullReferenceException
    /// on the Entries access.
    /// </summary>
    internal static int GetPaletteKind(global::System.Drawing.Imaging.ColorPalette palette)
    {
        int index = 0;
        // An empty palette skips the loop entirely and falls to the final return 1.
        if (index < palette.Entries.Length)
        {
            bool isGray = true;
            int grayValue;
            bool hasAlpha = false;
            do
            {
                int alphaValue;
                // Only an alpha of exactly 255 counts as opaque; for example, 254 sets hasAlpha.
                if (palette.Entries[index].A == byte.MaxValue)
                {
                    alphaValue = 0;
                }
                else
                {
                    alphaValue = 1;
                }
                hasAlpha |= alphaValue != 0;
                // An entry is gray only when all three channels are equal. For example, (10, 10,
                // 10) is gray and (10, 10, 11) is not.
                if (palette.Entries[index].R == palette.Entries[index].G && palette.Entries[index].G == palette.Entries[index].B)
                {
                    grayValue = 1;
                }
                else
                {
                    grayValue = 0;
                }
                isGray &= grayValue != 0;
                // The loop exits early only once both a translucent and a colored entry were seen,
                // since nothing can change the result after that. Otherwise it runs to the end.
                if (hasAlpha && !isGray)
                {
                    break;
                }
                index++;
            }
            while (index < palette.Entries.Length);
            // These flags aggregate over all visited entries.
            // The decision rests on every palette entry, not the final one alone.
            if (hasAlpha)
            {
                // Translucency wins over color. A palette of opaque gray entries plus one entry
                // with alpha 0 returns 4, even when every entry is gray.
                return 4;
            }
            if (!isGray)
            {
                return 3;
            }
        }
        // This is reached for an empty palette or for one whose entries are all opaque and gray.
        return 1;
    }

    /// <summary>
    /// Returns the same address typed as StdNwHolder; nothing is read or copied. ReinterpretNxAsNy
    /// does the same for its pair of types.
    /// </summary>
    internal static unsafe std.StdNwHolder* ReinterpretNvAsNw(std.NativeHandle* self)
    {
        return (std.StdNwHolder*)self;
    }

    internal static unsafe std.StdNyHolder* ReinterpretNxAsNy(std.NativeRefHandle* self)
    {
        return (std.StdNyHolder*)self;
    }

    /// <summary>
    /// Stores the pointer held at _New_val into *_Val and returns the previous *_Val. For example,
    /// if *_Val is A and *_New_val is B, the call returns A and leaves *_Val as B, with _New_val
    /// unchanged.
    /// </summary>
    internal static unsafe byte* ExchangeBytePointerWithVoid(byte** _Val, void** _New_val)
    {
        byte* result = *_Val;
        *_Val = (byte*)(*_New_val);
        return result;
    }

    internal static unsafe uint* ExchangeUintPointerWithVoid(uint** _Val, void** _New_val)
    {
        uint* result = *_Val;
        *_Val = (uint*)(*_New_val);
        return result;
    }

    /// <summary>
    /// Copies the 64-bit pointer value stored at source into self. The tag argument only selects
    /// this overload and is not read.
    /// </summary>
    internal static unsafe std.NativeRefHandle* InitNxFromPointer(std.NativeRefHandle* self, std._Zero_then_variadic_args_t tag, uint** source)
    {
        *(long*)self = *(long*)source;
        return self;
    }

    /// <summary>
    /// Same tag-selected form, but self starts as a zero word.
    /// </summary>
    internal static unsafe std.NativeHandle* InitNvZero(std.NativeHandle* self, std._Zero_then_variadic_args_t tag)
    {
        *(long*)self = 0L;
        return self;
    }

    /// <summary>
    /// Same exchange as ExchangeBytePointerWithVoid, with both sides already typed as byte
    /// pointers.
    /// </summary>
    internal static unsafe byte* ExchangeBytePointers(byte** _Val, byte** _New_val)
    {
        byte* result = *_Val;
        *_Val = *_New_val;
        return result;
    }

    /// <summary>
    /// Every SpatialMap accessor here first decides emptiness the same way: a zero leading word, or
    /// a non-zero word for which TestSpatialMapEmpty reports true. An empty map returns 0 and the
    /// real getter is never called.
    /// </summary>
    internal static unsafe int GetSpatialMapWidthOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        // The && short-circuits, so TestSpatialMapEmpty is only ever called on a map whose leading
        // word is non-zero.
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapWidth(self);
    }

    internal static unsafe int GetSpatialMapImageWidthOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapImageWidth(self);
    }

    /// <summary>
    /// An empty map returns the enum's default, the member with value 0, rather than calling
    /// GetSpatialMapImageType.
    /// </summary>
    internal static unsafe selriren.PlainType.Type GetSpatialMapImageType2(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return default(selriren.PlainType.Type);
        }
        return (selriren.PlainType.Type)GetSpatialMapImageType(self);
    }

    internal static unsafe int GetSpatialMapImagePitchOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapImagePitch(self);
    }

    internal static unsafe int GetSpatialMapImageHeightOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapImageHeight(self);
    }

    internal static unsafe int GetSpatialMapImageDepthOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapImageDepth(self);
    }

    /// <summary>
    /// Applies the same two-step test and returns its outcome directly; a null handle and a map
    /// reported empty both give true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSpatialMapEmpty(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        return isEmpty != 0;
    }

    internal static unsafe int GetSpatialMapHeightOrZero(selriren.SpatialMap* self)
    {
        int isEmpty;
        if (*(long*)self != 0L && !TestSpatialMapEmpty(self))
        {
            isEmpty = 0;
        }
        else
        {
            isEmpty = 1;
        }
        if (isEmpty != 0)
        {
            return 0;
        }
        return GetSpatialMapHeight(self);
    }

    /// <summary>
    /// The image format is read as the first int stored at self.
    /// </summary>
    internal static unsafe int GetImageFormatValue(selriren.ImageFormat* self)
    {
        return *(int*)self;
    }

    /// <summary>
    /// The writer is torn down through the NativeRecord16J routine that DestroyStreamObject also
    /// uses.
    /// </summary>
    internal static unsafe void ReleaseBinaryWriter(NativeInterop.BinaryWriter* self)
    {
        DestroyRecord16J((NativeInterop.NativeRecord16J*)self);
    }

    /// <summary>
    /// Finds the public instance int property, taking no index parameters, that reports how many
    /// elements an object of this type holds. GetProperty returns null when there is no such match.
    /// </summary>
    internal static global::System.Reflection.PropertyInfo GetCollectionCountProperty(global::System.Type type)
    {
        // Arrays are tested first because they also implement ICollection<T>; for them Length is
        // used. For example, int[] yields Length.
        if (type.IsArray)
        {
            return type.GetProperty("Length", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public, null, typeof(int), global::System.Type.EmptyTypes, null);
        }
        // The generic interface is looked up by its metadata name. For List<int> this finds
        // ICollection<int>, and Count is then read from that interface rather than from the class.
        global::System.Type collectionInterface = type.GetInterface("ICollection`1");
        if (collectionInterface != null)
        {
            type = collectionInterface;
        }
        // A type without ICollection<T> falls back to its own public Count; when it has none, the
        // result is null.
        return type.GetProperty("Count", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public, null, typeof(int), global::System.Type.EmptyTypes, null);
    }

    /// <summary>
    /// unusedFlag is ignored; the model id is wrapped by its constructor from the native pointer.
    /// </summary>
    internal static unsafe BravaRex.WeaverModelId WrapWeaverModelId(selriren.WeaverModelId* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.WeaverModelId result = new BravaRex.WeaverModelId(value);
        return result;
    }

    internal static unsafe BravaRex.Vector3D WrapVector3D(selriren.Vector3D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.Vector3D result = new BravaRex.Vector3D(value);
        return result;
    }

    internal static unsafe selriren.Vector3D* MarshalVector3D(selriren.Vector3D* self, BravaRex.Vector3D value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.Vector2D WrapVector2D(selriren.Vector2D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.Vector2D result = new BravaRex.Vector2D(value);
        return result;
    }

    internal static unsafe selriren.Vector2D* MarshalVector2D(selriren.Vector2D* self, BravaRex.Vector2D value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.ValueLimits_f64 WrapValueLimitsF64(selriren.ValueLimits_f64* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.ValueLimits_f64 result = new BravaRex.ValueLimits_f64(value);
        return result;
    }

    internal static unsafe selriren.ValueLimits_f64* MarshalValueLimitsF64(selriren.ValueLimits_f64* self, BravaRex.ValueLimits_f64 value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.ValueLimits WrapValueLimits(selriren.ValueLimits* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.ValueLimits result = new BravaRex.ValueLimits(value);
        return result;
    }

    internal static unsafe selriren.ValueLimits* MarshalValueLimits(selriren.ValueLimits* self, BravaRex.ValueLimits value)
    {
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.TransformLimits3D WrapTransformLimits3D(selriren.TransformLimits3D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.TransformLimits3D result = new BravaRex.TransformLimits3D(value);
        return result;
    }

    /// <summary>
    /// This Marshal variant rejects null before value.Marshal runs, so self is never partly written
    /// for a null argument.
    /// </summary>
    internal static unsafe selriren.TransformLimits3D* MarshalTransformLimits3D(selriren.TransformLimits3D* self, BravaRex.TransformLimits3D value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }

    internal static unsafe BravaRex.ThresholdParams WrapThresholdParams(selriren.ThresholdParams* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.ThresholdParams result = new BravaRex.ThresholdParams(value);
        return result;
    }

    internal static unsafe selriren.ThresholdParams* MarshalThresholdParams(selriren.ThresholdParams* self, BravaRex.ThresholdParams value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }

    /// <summary>
    /// Null guard, then the native reference the managed method object already holds; the same
    /// shape repeats for the text, tensor, texem, camera and SVM helpers below.
    /// </summary>
    internal static unsafe selriren.TextThresholdingMethod* GetTextThresholdingMethodNative(BravaRex.TextThresholdingMethod value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.TextSegmentationMethod* GetTextSegmentationMethodNative(BravaRex.TextSegmentationMethod value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.TextSegmentation* GetTextSegmentationNative(BravaRex.TextSegmentation value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.TexemModel* GetTexemModelNative(BravaRex.TexemModel value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.TensorFormat* GetTensorFormatNative(BravaRex.TensorFormat value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.Tensor* GetTensorNative(BravaRex.Tensor value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe selriren.TelecentricCameraModel* GetTelecentricCameraModelNative(BravaRex.TelecentricCameraModel value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    /// <summary>
    /// unusedFlag is ignored; the camera parameters are copied in by the managed constructor.
    /// </summary>
    internal static unsafe BravaRex.TelecentricCameraBasicParams WrapTelecentricCameraBasicParams(selriren.TelecentricCameraBasicParams* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.TelecentricCameraBasicParams result = new BravaRex.TelecentricCameraBasicParams(value);
        return result;
    }

    internal static unsafe selriren.TelecentricCameraBasicParams* MarshalTelecentricCameraBasicParams(selriren.TelecentricCameraBasicParams* self, BravaRex.TelecentricCameraBasicParams value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }

    internal static unsafe selriren.SvmModel* GetSvmModelNative(BravaRex.SvmModel value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        return value.GetNativeRef();
    }

    internal static unsafe BravaRex.SurfaceStripe1D WrapSurfaceStripe1D(selriren.SurfaceStripe1D* value, [MarshalAs(UnmanagedType.U1)] bool unusedFlag)
    {
        BravaRex.SurfaceStripe1D result = new BravaRex.SurfaceStripe1D(value);
        return result;
    }

    /// <summary>
    /// Checks for null first, then writes the stripe into the native storage at self and returns
    /// self for the caller to use.
    /// </summary>
    internal static unsafe selriren.SurfaceStripe1D* MarshalSurfaceStripe1D(selriren.SurfaceStripe1D* self, BravaRex.SurfaceStripe1D value)
    {
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        value.Marshal(self);
        return self;
    }
}
