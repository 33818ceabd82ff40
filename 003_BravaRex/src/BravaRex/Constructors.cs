namespace BravaRex
{
    partial class AnyCameraModel
    {
        /// <summary>
        /// A new, empty AnyCameraModel.
        /// </summary>
        public unsafe AnyCameraModel() : base((selriren.AnyCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class BarcodeGrades
    {
        /// <summary>
        /// A new, empty BarcodeGrades.
        /// </summary>
        public unsafe BarcodeGrades() : base((selriren.BarcodeGrades*)Module1.@new(64UL))
        {
        }
    }

    partial class COMModel
    {
        /// <summary>
        /// A new, empty COMModel.
        /// </summary>
        public unsafe COMModel() : base((selriren.COMModel*)Module1.@new(64UL))
        {
        }
    }

    partial class COMModelFull
    {
        /// <summary>
        /// A new, empty COMModelFull.
        /// </summary>
        public unsafe COMModelFull() : base((selriren.COMModelFull*)Module1.@new(64UL))
        {
        }
    }

    partial class CharacterSample
    {
        /// <summary>
        /// A new, empty CharacterSample.
        /// </summary>
        public unsafe CharacterSample() : base((selriren.CharacterSample*)Module1.@new(64UL))
        {
        }
    }

    partial class ConfusionTable
    {
        /// <summary>
        /// A new, empty ConfusionTable.
        /// </summary>
        public unsafe ConfusionTable() : base((selriren.ConfusionTable*)Module1.@new(64UL))
        {
        }
    }

    partial class DataCode
    {
        /// <summary>
        /// A new, empty DataCode.
        /// </summary>
        public unsafe DataCode() : base((selriren.DataCode*)Module1.@new(64UL))
        {
        }
    }

    partial class DataMatrixCodeParams
    {
        /// <summary>
        /// A new, empty DataMatrixCodeParams.
        /// </summary>
        public unsafe DataMatrixCodeParams() : base((selriren.DataMatrixCodeParams*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeGoldenTemplate
    {
        /// <summary>
        /// A new, empty EdgeGoldenTemplate.
        /// </summary>
        public unsafe EdgeGoldenTemplate() : base((selriren.EdgeGoldenTemplate*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel
    {
        /// <summary>
        /// A new, empty EdgeModel.
        /// </summary>
        public unsafe EdgeModel() : base((selriren.EdgeModel*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel2
    {
        /// <summary>
        /// A new, empty EdgeModel2.
        /// </summary>
        public unsafe EdgeModel2() : base((selriren.EdgeModel2*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel_Elastic
    {
        /// <summary>
        /// A new, empty EdgeModel_Elastic.
        /// </summary>
        public unsafe EdgeModel_Elastic() : base((selriren.EdgeModel_Elastic*)Module1.@new(64UL))
        {
        }
    }

    partial class FittingMap
    {
        /// <summary>
        /// A new, empty FittingMap.
        /// </summary>
        public unsafe FittingMap() : base((selriren.FittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class GoPointPlot
    {
        /// <summary>
        /// A new, empty GoPointPlot.
        /// </summary>
        public unsafe GoPointPlot() : base((selriren.GoPointPlot*)Module1.@new(64UL))
        {
        }
    }

    partial class GoProfile
    {
        /// <summary>
        /// A new, empty GoProfile.
        /// </summary>
        public unsafe GoProfile() : base((selriren.GoProfile*)Module1.@new(64UL))
        {
        }
    }

    partial class GoldenTemplate2Model
    {
        /// <summary>
        /// A new, empty GoldenTemplate2Model.
        /// </summary>
        public unsafe GoldenTemplate2Model() : base((selriren.GoldenTemplate2Model*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayGoldenTemplate
    {
        /// <summary>
        /// A new, empty GrayGoldenTemplate.
        /// </summary>
        public unsafe GrayGoldenTemplate() : base((selriren.GrayGoldenTemplate*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayModel
    {
        /// <summary>
        /// A new, empty GrayModel.
        /// </summary>
        public unsafe GrayModel() : base((selriren.GrayModel*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayModel2
    {
        /// <summary>
        /// A new, empty GrayModel2.
        /// </summary>
        public unsafe GrayModel2() : base((selriren.GrayModel2*)Module1.@new(64UL))
        {
        }
    }

    partial class Heatmap
    {
        /// <summary>
        /// A new, empty Heatmap.
        /// </summary>
        public unsafe Heatmap() : base((selriren.Heatmap*)Module1.@new(72UL))
        {
        }
    }

    partial class Histogram
    {
        /// <summary>
        /// A new, empty Histogram.
        /// </summary>
        public unsafe Histogram() : base((selriren.Histogram*)Module1.@new(64UL))
        {
        }
    }

    partial class ImageValueCoordinateTransform
    {
        /// <summary>
        /// A new, empty ImageValueCoordinateTransform.
        /// </summary>
        public unsafe ImageValueCoordinateTransform() : base((selriren.ImageValueCoordinateTransform*)Module1.@new(64UL))
        {
        }
    }

    partial class KNNModel
    {
        /// <summary>
        /// A new, empty KNNModel.
        /// </summary>
        public unsafe KNNModel() : base((selriren.KNNModel*)Module1.@new(64UL))
        {
        }
    }

    partial class LensDistortion
    {
        /// <summary>
        /// A new, empty LensDistortion.
        /// </summary>
        public unsafe LensDistortion() : base((selriren.LensDistortion*)Module1.@new(64UL))
        {
        }
    }

    partial class LineScanCameraModel
    {
        /// <summary>
        /// A new, empty LineScanCameraModel.
        /// </summary>
        public unsafe LineScanCameraModel() : base((selriren.LineScanCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class MlpModel
    {
        /// <summary>
        /// A new, empty MlpModel.
        /// </summary>
        public unsafe MlpModel() : base((selriren.MlpModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrMlpModel
    {
        /// <summary>
        /// A new, empty OcrMlpModel.
        /// </summary>
        public unsafe OcrMlpModel() : base((selriren.OcrMlpModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrModel
    {
        /// <summary>
        /// A new, empty OcrModel.
        /// </summary>
        public unsafe OcrModel() : base((selriren.OcrModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrSvmModel
    {
        /// <summary>
        /// A new, empty OcrSvmModel.
        /// </summary>
        public unsafe OcrSvmModel() : base((selriren.OcrSvmModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Path
    {
        /// <summary>
        /// A new, empty Path.
        /// </summary>
        public unsafe Path() : base((selriren.Path*)Module1.@new(64UL))
        {
        }
    }

    partial class PathFittingField
    {
        /// <summary>
        /// A new, empty PathFittingField.
        /// </summary>
        public unsafe PathFittingField() : base((selriren.PathFittingField*)Module1.@new(64UL))
        {
        }
    }

    partial class PinholeCameraModel
    {
        /// <summary>
        /// A new, empty PinholeCameraModel.
        /// </summary>
        public unsafe PinholeCameraModel() : base((selriren.PinholeCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Point3DGrid
    {
        /// <summary>
        /// A new, empty Point3DGrid.
        /// </summary>
        public unsafe Point3DGrid() : base((selriren.Point3DGrid*)Module1.@new(64UL))
        {
        }
    }

    partial class PointCloudCoordinateTransform
    {
        /// <summary>
        /// A new, empty PointCloudCoordinateTransform.
        /// </summary>
        public unsafe PointCloudCoordinateTransform() : base((selriren.PointCloudCoordinateTransform*)Module1.@new(64UL))
        {
        }
    }

    partial class Profile
    {
        /// <summary>
        /// A new, empty Profile.
        /// </summary>
        public unsafe Profile() : base((selriren.Profile*)Module1.@new(64UL))
        {
        }
    }

    partial class QRCode
    {
        /// <summary>
        /// A new, empty QRCode.
        /// </summary>
        public unsafe QRCode() : base((selriren.QRCode*)Module1.@new(64UL))
        {
        }
    }

    partial class ScanMap
    {
        /// <summary>
        /// A new, empty ScanMap.
        /// </summary>
        public unsafe ScanMap() : base((NativeApi.ScanMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ShapeRegion
    {
        /// <summary>
        /// A new, empty ShapeRegion.
        /// </summary>
        public unsafe ShapeRegion() : base((selriren.ShapeRegion*)Module1.@new(64UL))
        {
        }
    }

    partial class Surface
    {
        /// <summary>
        /// A new, empty Surface.
        /// </summary>
        public unsafe Surface() : base((selriren.Surface*)Module1.@new(64UL))
        {
        }
    }

    partial class SvmModel
    {
        /// <summary>
        /// A new, empty SvmModel.
        /// </summary>
        public unsafe SvmModel() : base((selriren.SvmModel*)Module1.@new(64UL))
        {
        }
    }

    partial class TelecentricCameraModel
    {
        /// <summary>
        /// A new, empty TelecentricCameraModel.
        /// </summary>
        public unsafe TelecentricCameraModel() : base((selriren.TelecentricCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Tensor
    {
        /// <summary>
        /// A new, empty Tensor.
        /// </summary>
        public unsafe Tensor() : base((selriren.Tensor*)Module1.@new(64UL))
        {
        }
    }

    partial class TensorFormat
    {
        /// <summary>
        /// A new, empty TensorFormat.
        /// </summary>
        public unsafe TensorFormat() : base((selriren.TensorFormat*)Module1.@new(64UL))
        {
        }
    }

    partial class TexemModel
    {
        /// <summary>
        /// A new, empty TexemModel.
        /// </summary>
        public unsafe TexemModel() : base((selriren.TexemModel*)Module1.@new(64UL))
        {
        }
    }

    partial class TextThresholdingMethod
    {
        /// <summary>
        /// A new, empty TextThresholdingMethod.
        /// </summary>
        public unsafe TextThresholdingMethod() : base((selriren.TextThresholdingMethod*)Module1.@new(64UL))
        {
        }
    }

    partial class ScanMapState
    {
        /// <summary>
        /// A new, empty ScanMapState.
        /// </summary>
        public unsafe ScanMapState() : base((NativeApi.ScanMapState*)Module1.@new(64UL))
        {
        }
    }

    partial class SegmentFittingMap
    {
        /// <summary>
        /// A new, empty SegmentFittingMap.
        /// </summary>
        public unsafe SegmentFittingMap() : base((NativeApi.SegmentFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ByteBuffer
    {
        /// <summary>
        /// A new, empty ByteBuffer.
        /// </summary>
        public unsafe ByteBuffer() : base((selriren.ByteBuffer*)Module1.@new(64UL))
        {
        }
    }

    partial class CircleFittingMap
    {
        /// <summary>
        /// A new, empty CircleFittingMap.
        /// </summary>
        public unsafe CircleFittingMap() : base((selriren.CircleFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ColorizeImageState
    {
        /// <summary>
        /// A new, empty ColorizeImageState.
        /// </summary>
        public unsafe ColorizeImageState() : base((selriren.ColorizeImageState*)Module1.@new(64UL))
        {
        }
    }

    partial class SparseImage
    {
        /// <summary>
        /// A new, empty SparseImage.
        /// </summary>
        public unsafe SparseImage() : base((selriren.SparseImage*)Module1.@new(64UL))
        {
        }
    }

    partial class TextSegmentation
    {
        /// <summary>
        /// A new, empty TextSegmentation.
        /// </summary>
        public unsafe TextSegmentation() : base((selriren.TextSegmentation*)Module1.@new(64UL))
        {
        }
    }

    partial class TextSegmentationMethod
    {
        /// <summary>
        /// A new, empty TextSegmentationMethod.
        /// </summary>
        public unsafe TextSegmentationMethod() : base((selriren.TextSegmentationMethod*)Module1.@new(64UL))
        {
        }
    }

    partial class ArcFittingMap
    {
        /// <summary>
        /// A new, empty ArcFittingMap.
        /// </summary>
        public unsafe ArcFittingMap() : base((selriren.ArcFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class License
    {
        /// <summary>
        /// A new, empty License.
        /// </summary>
        public unsafe License() : base((selriren.License*)Module1.@new(64UL))
        {
        }
    }
}
