// A new wrapper owns a new, empty native object.
namespace BravaRex
{
    partial class AnyCameraModel
    {
        public unsafe AnyCameraModel() : base((selriren.AnyCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class BarcodeGrades
    {
        public unsafe BarcodeGrades() : base((selriren.BarcodeGrades*)Module1.@new(64UL))
        {
        }
    }

    partial class COMModel
    {
        public unsafe COMModel() : base((selriren.COMModel*)Module1.@new(64UL))
        {
        }
    }

    partial class COMModelFull
    {
        public unsafe COMModelFull() : base((selriren.COMModelFull*)Module1.@new(64UL))
        {
        }
    }

    partial class CharacterSample
    {
        public unsafe CharacterSample() : base((selriren.CharacterSample*)Module1.@new(64UL))
        {
        }
    }

    partial class ConfusionTable
    {
        public unsafe ConfusionTable() : base((selriren.ConfusionTable*)Module1.@new(64UL))
        {
        }
    }

    partial class DataCode
    {
        public unsafe DataCode() : base((selriren.DataCode*)Module1.@new(64UL))
        {
        }
    }

    partial class DataMatrixCodeParams
    {
        public unsafe DataMatrixCodeParams() : base((selriren.DataMatrixCodeParams*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeGoldenTemplate
    {
        public unsafe EdgeGoldenTemplate() : base((selriren.EdgeGoldenTemplate*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel
    {
        public unsafe EdgeModel() : base((selriren.EdgeModel*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel2
    {
        public unsafe EdgeModel2() : base((selriren.EdgeModel2*)Module1.@new(64UL))
        {
        }
    }

    partial class EdgeModel_Elastic
    {
        public unsafe EdgeModel_Elastic() : base((selriren.EdgeModel_Elastic*)Module1.@new(64UL))
        {
        }
    }

    partial class FittingMap
    {
        public unsafe FittingMap() : base((selriren.FittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class GoPointPlot
    {
        public unsafe GoPointPlot() : base((selriren.GoPointPlot*)Module1.@new(64UL))
        {
        }
    }

    partial class GoProfile
    {
        public unsafe GoProfile() : base((selriren.GoProfile*)Module1.@new(64UL))
        {
        }
    }

    partial class GoldenTemplate2Model
    {
        public unsafe GoldenTemplate2Model() : base((selriren.GoldenTemplate2Model*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayGoldenTemplate
    {
        public unsafe GrayGoldenTemplate() : base((selriren.GrayGoldenTemplate*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayModel
    {
        public unsafe GrayModel() : base((selriren.GrayModel*)Module1.@new(64UL))
        {
        }
    }

    partial class GrayModel2
    {
        public unsafe GrayModel2() : base((selriren.GrayModel2*)Module1.@new(64UL))
        {
        }
    }

    partial class Heatmap
    {
        public unsafe Heatmap() : base((selriren.Heatmap*)Module1.@new(72UL))
        {
        }
    }

    partial class Histogram
    {
        public unsafe Histogram() : base((selriren.Histogram*)Module1.@new(64UL))
        {
        }
    }

    partial class ImageValueCoordinateTransform
    {
        public unsafe ImageValueCoordinateTransform() : base((selriren.ImageValueCoordinateTransform*)Module1.@new(64UL))
        {
        }
    }

    partial class KNNModel
    {
        public unsafe KNNModel() : base((selriren.KNNModel*)Module1.@new(64UL))
        {
        }
    }

    partial class LensDistortion
    {
        public unsafe LensDistortion() : base((selriren.LensDistortion*)Module1.@new(64UL))
        {
        }
    }

    partial class LineScanCameraModel
    {
        public unsafe LineScanCameraModel() : base((selriren.LineScanCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class MlpModel
    {
        public unsafe MlpModel() : base((selriren.MlpModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrMlpModel
    {
        public unsafe OcrMlpModel() : base((selriren.OcrMlpModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrModel
    {
        public unsafe OcrModel() : base((selriren.OcrModel*)Module1.@new(64UL))
        {
        }
    }

    partial class OcrSvmModel
    {
        public unsafe OcrSvmModel() : base((selriren.OcrSvmModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Path
    {
        public unsafe Path() : base((selriren.Path*)Module1.@new(64UL))
        {
        }
    }

    partial class PathFittingField
    {
        public unsafe PathFittingField() : base((selriren.PathFittingField*)Module1.@new(64UL))
        {
        }
    }

    partial class PinholeCameraModel
    {
        public unsafe PinholeCameraModel() : base((selriren.PinholeCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Point3DGrid
    {
        public unsafe Point3DGrid() : base((selriren.Point3DGrid*)Module1.@new(64UL))
        {
        }
    }

    partial class PointCloudCoordinateTransform
    {
        public unsafe PointCloudCoordinateTransform() : base((selriren.PointCloudCoordinateTransform*)Module1.@new(64UL))
        {
        }
    }

    partial class Profile
    {
        public unsafe Profile() : base((selriren.Profile*)Module1.@new(64UL))
        {
        }
    }

    partial class QRCode
    {
        public unsafe QRCode() : base((selriren.QRCode*)Module1.@new(64UL))
        {
        }
    }

    partial class ScanMap
    {
        public unsafe ScanMap() : base((NativeApi.ScanMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ShapeRegion
    {
        public unsafe ShapeRegion() : base((selriren.ShapeRegion*)Module1.@new(64UL))
        {
            m_region = new Region();
            m_polygon = new Path();
        }
    }

    partial class Surface
    {
        public unsafe Surface() : base((selriren.Surface*)Module1.@new(64UL))
        {
        }
    }

    partial class SvmModel
    {
        public unsafe SvmModel() : base((selriren.SvmModel*)Module1.@new(64UL))
        {
        }
    }

    partial class TelecentricCameraModel
    {
        public unsafe TelecentricCameraModel() : base((selriren.TelecentricCameraModel*)Module1.@new(64UL))
        {
        }
    }

    partial class Tensor
    {
        public unsafe Tensor() : base((selriren.Tensor*)Module1.@new(64UL))
        {
        }
    }

    partial class TensorFormat
    {
        public unsafe TensorFormat() : base((selriren.TensorFormat*)Module1.@new(64UL))
        {
        }
    }

    partial class TexemModel
    {
        public unsafe TexemModel() : base((selriren.TexemModel*)Module1.@new(64UL))
        {
        }
    }

    partial class TextThresholdingMethod
    {
        public unsafe TextThresholdingMethod() : base((selriren.TextThresholdingMethod*)Module1.@new(64UL))
        {
        }
    }

    partial class ScanMapState
    {
        public unsafe ScanMapState() : base((NativeApi.ScanMapState*)Module1.@new(64UL))
        {
        }
    }

    partial class SegmentFittingMap
    {
        public unsafe SegmentFittingMap() : base((NativeApi.SegmentFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ByteBuffer
    {
        public unsafe ByteBuffer() : base((selriren.ByteBuffer*)Module1.@new(64UL))
        {
        }
    }

    partial class CircleFittingMap
    {
        public unsafe CircleFittingMap() : base((selriren.CircleFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class ColorizeImageState
    {
        public unsafe ColorizeImageState() : base((selriren.ColorizeImageState*)Module1.@new(64UL))
        {
        }
    }

    partial class SparseImage
    {
        public unsafe SparseImage() : base((selriren.SparseImage*)Module1.@new(64UL))
        {
        }
    }

    partial class TextSegmentation
    {
        public unsafe TextSegmentation() : base((selriren.TextSegmentation*)Module1.@new(64UL))
        {
        }
    }

    partial class TextSegmentationMethod
    {
        public unsafe TextSegmentationMethod() : base((selriren.TextSegmentationMethod*)Module1.@new(64UL))
        {
        }
    }

    partial class ArcFittingMap
    {
        public unsafe ArcFittingMap() : base((selriren.ArcFittingMap*)Module1.@new(64UL))
        {
        }
    }

    partial class License
    {
        public unsafe License() : base((selriren.License*)Module1.@new(64UL))
        {
        }
    }
}
