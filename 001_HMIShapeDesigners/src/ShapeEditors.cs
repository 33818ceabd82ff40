using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using HMI.Data;
using HMI.UI.Designers;
using WelreVio.Data;

namespace HMI.ShapeDesigners
{
    /// <summary>
    /// A shape editor whose shapes are drawn relative to a coordinate system given by the program.
    /// </summary>
    class ButtonDesignerWithAligment<T> : ButtonDesinger<T> where T : BasicAmrType, new()
    {
        private AmrCoordinateSystem2D alignment = new AmrCoordinateSystem2D();

        public ButtonDesignerWithAligment(string typeName, string windowTitle, string imageName)
            : base(typeName, windowTitle, imageName)
        {
        }

        [Browsable(false)]
        [HMIBrowsable(false)]
        [AmrType("CoordinateSystem2D", IsNillable = true)]
        [HMIPortProperty(HMIPortDirection.CanConnectToIn)]
        public AmrCoordinateSystem2D Alignment
        {
            get { return alignment; }
            set
            {
                if (IsEditorOpened) return;
                alignment = value ?? new AmrCoordinateSystem2D();
            }
        }

        protected override void FillAdditionalResources(List<IDataResource> resources)
        {
            base.FillAdditionalResources(resources);
            CoordinateSystemResource absolute = CoordinateSystemResource.GetAbsoluteSystem();
            resources.Add(absolute);
            if (alignment.IsDefault())
            {
                absolute.IsDefault = true;
                return;
            }
            resources.Add(new CoordinateSystemResource { Transform = alignment.AmrValue.CloneDepth().asStruct(), Caption = "inAlignment", IsDefault = true });
        }
    }

    /// <summary>
    /// Like <see cref="BasicAmrConverter"/>, but the wrapper gets its own deep copy of the program
    /// value, for the large values (images, models, regions, paths) that the program may change.
    /// </summary>
    class CopyingAmrConverter : BasicAmrConverter
    {
        public CopyingAmrConverter(Type type, string amrTypeName)
            : base(type, amrTypeName)
        {
        }

        public override bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
        {
            return base.ConvertFromAmr(sourceData == null ? null : sourceData.CloneDepth(), ref destinationData);
        }
    }

    // The shape and value editors the toolbox offers; each edits one program type in its editor dialog.

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Circle2DEditor), "CreateCircle_16.png")]
    class Circle2DEditor : ButtonDesignerWithAligment<AmrCircle2D> { public Circle2DEditor() : base("Circle2D", "Circle2D Editor", "CreateCircle_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(RegionEditor), "CreatePolygonRegion_16.png")]
    class RegionEditor : ButtonDesignerWithAligment<AmrRegion> { public RegionEditor() : base("Region", "Region Editor", "CreatePolygonRegion_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(ShapeRegionEditor), "CreatePolygonRegion_16.png")]
    class ShapeRegionEditor : ButtonDesignerWithAligment<AmrShapeRegion> { public ShapeRegionEditor() : base("ShapeRegion", "ShapeRegion Editor", "CreatePolygonRegion_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Segment2DEditor), "CreateSegment_16.png")]
    class Segment2DEditor : ButtonDesignerWithAligment<AmrSegment2D> { public Segment2DEditor() : base("Segment2D", "Segment2D Editor", "CreateSegment_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Arc2DEditor), "CreateArc_16.png")]
    class Arc2DEditor : ButtonDesignerWithAligment<AmrArc2D> { public Arc2DEditor() : base("Arc2D", "Arc2D Editor", "CreateArc_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Point2DEditor), "CreatePoint_16.png")]
    class Point2DEditor : ButtonDesignerWithAligment<AmrPoint2D> { public Point2DEditor() : base("Point2D", "Point2D Editor", "CreatePoint_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(BoxEditor), "CreateBox_16.png")]
    class BoxEditor : ButtonDesinger<AmrBox> { public BoxEditor() : base("Box", "Box Editor", "CreateBox_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Rectangle2DEditor), "CreateRectangle_16.png")]
    class Rectangle2DEditor : ButtonDesignerWithAligment<AmrRectangle2D> { public Rectangle2DEditor() : base("Rectangle2D", "Rectangle2D Editor", "CreateRectangle_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(PathEditor), "Path_16.png")]
    class PathEditor : ButtonDesignerWithAligment<AmrPath> { public PathEditor() : base("Path", "Path Editor", "Path_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(Line2DEditor), "CreateStraightPath_16.png")]
    class Line2DEditor : ButtonDesignerWithAligment<AmrLine2D> { public Line2DEditor() : base("Line2D", "Line2D Editor", "CreateStraightPath_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(LocationEditor), "CreatePoint_16.png")]
    class LocationEditor : ButtonDesinger<AmrLocation> { public LocationEditor() : base("Location", "Location Editor", "CreatePoint_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(CircleFittingFieldEditor), "CreateCircle_16.png")]
    class CircleFittingFieldEditor : ButtonDesignerWithAligment<AmrCircleFittingField> { public CircleFittingFieldEditor() : base("CircleFittingField", "CircleFittingField Editor", "CreateCircle_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(ArcFittingFieldEditor), "CreateArc_16.png")]
    class ArcFittingFieldEditor : ButtonDesignerWithAligment<AmrArcFittingField> { public ArcFittingFieldEditor() : base("ArcFittingField", "ArcFittingField Editor", "CreateArc_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(SegmentFittingFieldEditor), "CreateSegment_16.png")]
    class SegmentFittingFieldEditor : ButtonDesignerWithAligment<AmrSegmentFittingField> { public SegmentFittingFieldEditor() : base("SegmentFittingField", "SegmentFittingField Editor", "CreateSegment_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(SegmentScanFieldEditor), "CreateSegment_16.png")]
    class SegmentScanFieldEditor : ButtonDesignerWithAligment<AmrSegmentScanField> { public SegmentScanFieldEditor() : base("SegmentScanField", "SegmentScanField Editor", "CreateSegment_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(PathFittingFieldEditor), "Path_16.png")]
    class PathFittingFieldEditor : ButtonDesignerWithAligment<AmrPathFittingField> { public PathFittingFieldEditor() : base("PathFittingField", "PathFittingField Editor", "Path_16.png") { } }

    [HMIToolbox("Shape Editors"), ToolboxBitmap(typeof(ShapeRegionDeprecatedEditor), "CreatePolygonRegion_16.png")]
    class ShapeRegionDeprecatedEditor : ButtonDesignerWithAligment<AmrShapeRegionDeprecated> { public ShapeRegionDeprecatedEditor() : base("ShapeRegionDeprecated", "ShapeRegionDeprecated Editor", "CreatePolygonRegion_16.png") { } }

    [HMIToolbox("Advanced Editors"), ToolboxBitmap(typeof(ColorPicker), "CreatePoint_16.png")]
    class ColorPicker : ButtonDesinger<AmrPixel> { public ColorPicker() : base("Pixel", "Color Picker", "CreatePoint_16.png") { } }

    [HMIToolbox("Advanced Editors"), ToolboxBitmap(typeof(MatrixEditor), "CalibrateCamera_16.png")]
    class MatrixEditor : ButtonDesinger<AmrMatrix> { public MatrixEditor() : base("Matrix", "Matrix Editor", "CalibrateCamera_16.png") { } }
}
