/*
 * Wraps values from the Amr data library in serializable .NET objects and registers them, along
 * with the editor controls for those values, with the HMI host through two provider classes.
 * BasicAmrType holds one Amr.Data value and round-trips it through .NET serialization as a byte
 * array plus the Amr type name, and GetText formats it as a short label. Each Amr* subclass only
 * fixes the Amr type name its value is created with. BasicAmrConverter moves values between those
 * wrappers and raw Amr.Data by assigning into an existing object. GeometricShapesProvidier pairs
 * each wrapper class with a converter that holds the same Amr type name.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using HMI.Data;

namespace HMI.ShapeDesigners
{    
    /// <summary>
    /// Array editors declared here only supply constructor arguments to the generic base; the type
    /// argument picks the wrapper class that holds the edited array value.
    /// </summary>
    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(ArcFittingFieldArrayEditor), "CreateArc_16.png")]
    [Description("Control allows to edit an array of ArcFittingField.")]
    class ArcFittingFieldArrayEditor : HMI.ShapeDesigners.ButtonDesignerWithAligment<AmrArcFittingFieldArray>
    {
        /// <summary>
        /// The first string equals the element's Amr type name (the wrapper for it is
        /// AmrArcFittingField), and the last repeats the resource named in ToolboxBitmap above.
        /// </summary>
        public ArcFittingFieldArrayEditor() : base("ArcFittingField", "ArcFittingFieldArray Editor", "CreateArc_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(SegmentFittingFieldArrayEditor), "CreateSegment_16.png")]
    [Description("Control allows to edit an array of SegmentFittingField.")]
    class SegmentFittingFieldArrayEditor : HMI.ShapeDesigners.ButtonDesignerWithAligment<AmrSegmentFittingFieldArray>
    {
        /// <summary>
        /// Same pattern as the arc editor: element type name, editor title, then the icon resource
        /// also given to ToolboxBitmap.
        /// </summary>
        public SegmentFittingFieldArrayEditor() : base("SegmentFittingField", "SegmentFittingFieldArray Editor", "CreateSegment_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(PathFittingFieldArrayEditor), "Path_16.png")]
    [Description("Control allows to edit an array of PathFittingField.")]
    class PathFittingFieldArrayEditor : HMI.ShapeDesigners.ButtonDesignerWithAligment<AmrPathFittingFieldArray>
    {
        /// <summary>
        /// Element type name, title and icon, in the same order as the other array editors in this
        /// file.
        /// </summary>
        public PathFittingFieldArrayEditor() : base("PathFittingField", "PathFittingFieldArray Editor", "Path_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(ShapeRegionDeprecatedArrayEditor), "CreatePolygonRegion_16.png")]
    [Description("Control allows to edit an array of ShapeRegion.")]
    class ShapeRegionDeprecatedArrayEditor : HMI.ShapeDesigners.ButtonDesignerWithAligment<AmrShapeRegionDeprecatedArray>
    {
        /// <summary>
        /// The element name "ShapeRegionDeprecated" matches the Amr type of
        /// AmrShapeRegionDeprecated, not that of AmrShapeRegion.
        /// </summary>
        public ShapeRegionDeprecatedArrayEditor() : base("ShapeRegionDeprecated", "ShapeRegionDeprecatedArray Editor", "CreatePolygonRegion_16.png")
        {
        }
    }

    /// <summary>
    /// Gives the host the list of editor control types to offer; a new editor class is not offered
    /// unless it is added to the array below.
    /// </summary>
    public class HmiControlsProvider : IUserHMIControlsProvider
    {
        public Type[] GetCustomControlTypes()
        {
            // The array is rebuilt on every call, so a caller that changes it does not affect
            // later calls; the four array editors declared in this file appear in the second
            // group.
            return new Type[] {
                typeof(Circle2DEditor),
                typeof(RegionEditor),
                typeof(ShapeRegionEditor),
                typeof(Segment2DEditor),
                typeof(Arc2DEditor),
                typeof(Point2DEditor),
                typeof(BoxEditor),
                typeof(Rectangle2DEditor),
                typeof(PathEditor),
                typeof(Line2DEditor),
                typeof(LocationEditor),
                typeof(CircleFittingFieldEditor),
                typeof(ArcFittingFieldEditor),
                typeof(SegmentFittingFieldEditor),
                typeof(SegmentScanFieldEditor),
                typeof(PathFittingFieldEditor),
                typeof(ShapeRegionDeprecatedEditor),

                typeof(Circle2DArrayEditor),
                typeof(Segment2DArrayEditor),
                typeof(Arc2DArrayEditor),
                typeof(Point2DArrayEditor),
                typeof(BoxArrayEditor),
                typeof(Rectangle2DArrayEditor),
                typeof(PathArrayEditor),
                typeof(Line2DArrayEditor),
                typeof(LocationArrayEditor),
                typeof(CircleFittingFieldArrayEditor),
                typeof(ArcFittingFieldArrayEditor),
                typeof(SegmentFittingFieldArrayEditor),
                typeof(PathFittingFieldArrayEditor),
                typeof(ShapeRegionDeprecatedArrayEditor),

                typeof(EdgeModelEditor),
                typeof(EdgeModel2Editor),
                typeof(GrayModelEditor),
                typeof(GrayModel2Editor),
                typeof(TextSegmentationEditor),
                typeof(OcrModelEditor),
                typeof(GoldenTemplateEdgesEditor),
                typeof(GoldenTemplateIntensityEditor),
                typeof(GoldenTemplate2ModelEditor),
                typeof(ColorPicker),
                typeof(MatrixEditor),
                typeof(CameraCalibrationEditor)
                };
        }
    }

    /// <summary>
    /// Gives the host one converter per wrapper type, which links a .NET wrapper class to the Amr
    /// type name it stands for.
    /// </summary>
    public class GeometricShapesProvidier : IUserAmrConvertersProvider
    {
        public IAmrConverter[] GetCustomConverters()
        {
            // Each name string equals the name the matching Amr* class passes to BasicAmrType, so
            // the value ConvertFromAmr creates from the name and the one the class constructor
            // creates share an Amr type; changing a name on one side alone breaks that match.
            return new IAmrConverter[]{ 
                new CopyingAmrConverter(typeof(AmrImage), "Image"), 
                new CopyingAmrConverter(typeof(AmrEdgeModel), "EdgeModel"), 
                new CopyingAmrConverter(typeof(AmrEdgeModel2), "EdgeModel2"),
                new CopyingAmrConverter(typeof(AmrEdgeModel_Elastic), "EdgeModel_Elastic"),
                new CopyingAmrConverter(typeof(AmrGrayModel), "GrayModel"),
                new CopyingAmrConverter(typeof(AmrGrayModel2), "GrayModel2"),
                new CopyingAmrConverter(typeof(AmrTextSegmentation), "TextSegmentation"),
                new CopyingAmrConverter(typeof(AmrOcrModel), "OcrModel"),
                new CopyingAmrConverter(typeof(AmrEdgeGoldenTemplate), "EdgeGoldenTemplate"),
                new CopyingAmrConverter(typeof(AmrGrayGoldenTemplate), "GrayGoldenTemplate"),
                new CopyingAmrConverter(typeof(AmrGoldenTemplate2Model), "GoldenTemplate2Model"),

                new BasicAmrConverter(typeof(AmrPixel), "Pixel"),
                new BasicAmrConverter(typeof(AmrCircle2D), "Circle2D"),
                new CopyingAmrConverter(typeof(AmrRegion), "Region"),
                new BasicAmrConverter(typeof(AmrShapeRegion), "ShapeRegion"),
                new CopyingAmrConverter(typeof(AmrRegionArray), "RegionArray"),
                new BasicAmrConverter(typeof(AmrSegment2D), "Segment2D"),
                new BasicAmrConverter(typeof(AmrArc2D), "Arc2D"),
                new BasicAmrConverter(typeof(AmrPoint2D), "Point2D"),
                new BasicAmrConverter(typeof(AmrBox), "Box"),
                new BasicAmrConverter(typeof(AmrRectangle2D), "Rectangle2D"),
                new CopyingAmrConverter(typeof(AmrPath), "Path"),
                new BasicAmrConverter(typeof(AmrLine2D), "Line2D"),
                new BasicAmrConverter(typeof(AmrLocation), "Location"),
                new BasicAmrConverter(typeof(AmrCoordinateSystem2D), "CoordinateSystem2D"),
                new BasicAmrConverter(typeof(AmrCircleFittingField), "CircleFittingField"),
                new BasicAmrConverter(typeof(AmrArcFittingField), "ArcFittingField"),
                new BasicAmrConverter(typeof(AmrSegmentFittingField), "SegmentFittingField"),
                new BasicAmrConverter(typeof(AmrSegmentScanField), "SegmentScanField"),
                new BasicAmrConverter(typeof(AmrPathFittingField), "PathFittingField"),
                new BasicAmrConverter(typeof(AmrShapeRegionDeprecated), "ShapeRegionDeprecated"),
                new BasicAmrConverter(typeof(AmrMatrix), "Matrix"),
                new BasicAmrConverter(typeof(AmrRectificationMap), "RectificationMap"),
                new BasicAmrConverter(typeof(AmrClassifyObjectModelDirectory), "ClassifyObjectModelDirectory"),
                new BasicAmrConverter(typeof(AmrDetectAnomalies1ModelDirectory), "DetectAnomalies1ModelDirectory"),
                new BasicAmrConverter(typeof(AmrDetectAnomalies2ModelDirectory), "DetectAnomalies2ModelDirectory"),
                new BasicAmrConverter(typeof(AmrDetectFeaturesModelDirectory), "DetectFeaturesModelDirectory"),
                new BasicAmrConverter(typeof(AmrSegmentInstancesModelDirectory), "SegmentInstancesModelDirectory"),

                new BasicAmrConverter(typeof(AmrCircle2DArray), "Circle2DArray"),
                new BasicAmrConverter(typeof(AmrSegment2DArray), "Segment2DArray"),
                new BasicAmrConverter(typeof(AmrArc2DArray), "Arc2DArray"),
                new BasicAmrConverter(typeof(AmrPoint2DArray), "Point2DArray"),
                new BasicAmrConverter(typeof(AmrBoxArray), "BoxArray"),
                new BasicAmrConverter(typeof(AmrRectangle2DArray), "Rectangle2DArray"),
                new CopyingAmrConverter(typeof(AmrPathArray), "PathArray"),
                new BasicAmrConverter(typeof(AmrLine2DArray), "Line2DArray"),
                new BasicAmrConverter(typeof(AmrLocationArray), "LocationArray"),
                new BasicAmrConverter(typeof(AmrCircleFittingFieldArray), "CircleFittingFieldArray"),
                new BasicAmrConverter(typeof(AmrArcFittingFieldArray), "ArcFittingFieldArray"),
                new BasicAmrConverter(typeof(AmrSegmentFittingFieldArray), "SegmentFittingFieldArray"),
                new BasicAmrConverter(typeof(AmrPathFittingFieldArray), "PathFittingFieldArray"),
                new BasicAmrConverter(typeof(AmrShapeRegionDeprecatedArray), "ShapeRegionDeprecatedArray")};
        }
    }

    /// <summary>
    /// Holds one Amr.Data value for the HMI layer; ISerializable lets the value, which is not
    /// itself a .NET serializable object, be stored as Amr binary bytes.
    /// </summary>
    [Serializable]
    public class BasicAmrType : ISerializable
    {
        /// <summary>
        /// Internal so BasicAmrConverter can replace or assign into it; Reset and
        /// BasicAmrConverter.ConvertFromAmr change this object in place rather than swapping it.
        /// </summary>
        internal Amr.Data AmrValue;

        /// <summary>
        /// The name is looked up in the Amr type environment, and the new value is that type's
        /// default data, the same value Reset restores and IsDefault compares against.
        /// </summary>
        public BasicAmrType(string name)
        {
            AmrValue = Amr.Type.Env.GetType(name).NewData();
        }

        /// <summary>
        /// Reads the value GetObjectData stored: its bytes under "AmrValue" in the type named
        /// "TypeName".
        /// </summary>
        protected unsafe BasicAmrType(SerializationInfo info, StreamingContext context)
        {
            // The type is looked up by name first, so the bytes are read back as the same Amr type
            // GetObjectData recorded.
            var type = Amr.Type.Env.GetType(info.GetString("TypeName"));
            var bytes = (byte[])info.GetValue("AmrValue", typeof(byte[]));
            // When the stored array is null or empty, the fixed pointer is null, and
            // DeserializeAmr then returns an Amr.Null instead of reading.
            fixed (byte* ptr = bytes)
                AmrValue = DeserializeAmr(type, ptr);
        }

        /// <summary>
        /// Assigns the type's default into the existing value instead of replacing AmrValue, so
        /// other holders of the same Amr.Data object see the reset too.
        /// </summary>
        public void Reset()
        {
            AmrValue.AssignFrom(AmrValue.Type.NewData());
        }

        /// <summary>
        /// Builds a fresh default of the same type on each call and uses Amr equality, so the
        /// answer follows the value's contents, not its identity.
        /// </summary>
        public bool IsDefault()
        {
            return AmrValue.Equals(AmrValue.Type.NewData());
        }

        /// <summary>
        /// Labels a few struct types by their size instead of their full contents; for other types
        /// the struct's own ToString is used unless it is hidden, and hidden ones show only their
        /// type name.
        /// </summary>
        private static string StructToText(Amr.Struct str)
        {
            switch (str.TypeName)
            {
                case "Path":
                    // The size comes from integer division of the Points blob byte size by 8; a
                    // 40-byte blob gives "Path[5]", and a 44-byte blob also gives "Path[5]".
                    return String.Format("Path[{0}]", str["Points"].asBlob().Size / 8);
                case "PathFittingField":
                    // Counts points on the nested Axis struct the same way as Path and adds the
                    // Width; a 24-byte Axis blob with Width 2.5 gives "Path[3]x2.5".
                    return String.Format("Path[{0}]x{1}", str["Axis"].asStruct()["Points"].asBlob().Size / 8, str["Width"].asFloat().Value);
                case "Region":
                    // Frame width comes first, so a 640-wide, 480-high region reads
                    // "Region[640x480]".
                    return String.Format("Region[{0}x{1}]", str["FrameWidth"].asInt().Value, str["FrameHeight"].asInt().Value);
                case "Matrix":
                    // Rows come before columns, so a 3-row, 4-column matrix reads "Matrix[3x4]".
                    return String.Format("Matrix[{0}x{1}]", str["RowCount"].asInt().Value, str["ColCount"].asInt().Value);
                default:
                    // A hidden struct of any type not handled above falls through the break to the
                    // type name below.
                    if (!str.Hidden)
                        return str.ToString();
                    break;
            }
            return str.TypeName;
        }

        /// <summary>
        /// Builds the one-line label for the current value: it strips at most one Conditional or
        /// Optional wrapper, then picks a format by whether the value is a list, a struct, a
        /// ShapeRegion union or another kind.
        /// </summary>
        public string GetText()
        {
            var tmp = AmrValue;
            // Read once into a local so every check below sees the same value even if AmrValue is
            // replaced meanwhile.
            if (tmp == null)
            {
                return "<NULL>";
            }
            // A Conditional that is unset reads "Nil", while an unset Optional reads "Auto"; the
            // Optional test only runs when the value is not a Conditional.
            var cond = tmp as Amr.Conditional;
            if (cond != null)
            {
                if (cond.Value == null || cond.IsNil)
                {
                    return "Nil";
                }
                tmp = cond.Value;
            }
            else
            {
                var opt = tmp as Amr.Optional;
                if (opt != null)
                {
                    if (opt.Value == null || opt.IsNil)
                    {
                        return "Auto";
                    }
                    tmp = opt.Value;
                }
            }
            // Lists show only their count, so a list of 7 items reads "[7]" whatever its elements
            // are.
            var list = tmp as Amr.List;
            if (list != null)
            {
                // Zero items give "Empty" instead of "[0]".
                if (list.Count == 0)
                    return "Empty";
                return String.Format("[{0}]", list.Count);
            }
            // Struct values, including ones just unwrapped from a Conditional or Optional, go
            // through the same per-type labels.
            var str = tmp as Amr.Struct;
            if (str != null)
            {
                return StructToText(str);
            }
            var u = tmp as Amr.Union;
            // Only unions whose type is named ShapeRegion get special text; other unions fall
            // through to the hidden check and ToString.
            if (u != null && tmp.TypeName == "ShapeRegion")
            {
                var us = u.Value as Amr.Struct;
                if (us != null)
                {
                    // Region and Path members get the same size labels as when they stand alone,
                    // so a Path member with a 16-byte blob reads "Path[2]".
                    if (us.TypeName == "Region" || us.TypeName == "Path")
                        return StructToText(us);
                    // A hidden member shows only the union's type name, with no member text.
                    if (u.Value.Hidden)
                        return u.TypeName;
                    return String.Format("{0}: {1}", u.TypeName, u.Value.ToString());
                }
            }
            // Hidden values of any remaining kind show their type name instead of their contents.
            if (tmp.Hidden)
            {
                return tmp.TypeName;
            }
            return tmp.ToString();
        }
        
        /// <summary>
        /// Writes the value in Amr binary form using its own type; a null value gives a null array,
        /// which the deserializing constructor reads back as Amr.Null.
        /// </summary>
        protected static byte[] SerializeAmr(Amr.Data data)
        {
            if (data == null)
            {
                return null;
            }
            var type = data.Type;
            // A new writer is made per call, so the exported bytes hold this value alone.
            var writer = new Amr.Writer();
            type.WriteDataToBinary(writer, data);
            return writer.ExportData();
        }

        /// <summary>
        /// Reads one value of the given type from the bytes at dataPtr; the type must not be null,
        /// and a null pointer yields an Amr.Null instead of a read.
        /// </summary>
        protected static unsafe Amr.Data DeserializeAmr(Amr.Type type, byte* dataPtr)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (dataPtr == null)
            {
                return new Amr.Null();
            }
            // The reader is given Int32.MaxValue as its limit, so how many bytes are read depends
            // on the binary content and the type, not on the length of the array the pointer came
            // from.
            var reader = new Amr.Reader(dataPtr, Int32.MaxValue);
            return type.ReadDataFromBinary(reader);
        }

        #region ISerializable Members

        /// <summary>
        /// Stores the bytes and the type name under the two keys the deserializing constructor
        /// reads, so the keys must change in both places together.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            var amr = SerializeAmr(AmrValue);
            info.AddValue("AmrValue", amr, typeof(byte[]));
            // Only the Amr type name is stored here; the .NET wrapper class is recorded by the
            // formatter, which then calls that class's protected (SerializationInfo,
            // StreamingContext) constructor.
            info.AddValue("TypeName", AmrValue.Type.Name, typeof(string));
        }

        #endregion
    }

    /// <summary>
    /// Each wrapper below passes a fixed Amr type name to BasicAmrType and adds no behavior of its
    /// own; the class itself is what the converters and editors are registered against.
    /// </summary>
    [Serializable]
    public class AmrCircle2D : BasicAmrType
    {
        /// <summary>
        /// A new instance starts with the default Circle2D data.
        /// </summary>
        public AmrCircle2D() : base("Circle2D") { }
        /// <summary>
        /// Needed for deserialization: the formatter calls this constructor on the runtime type,
        /// and without it a serialized AmrCircle2D could not be read back.
        /// </summary>
        protected AmrCircle2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrImage : BasicAmrType
    {
        public AmrImage() : base("Image") { }
        protected AmrImage(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Region values get the frame-size label from StructToText when displayed.
    /// </summary>
    [Serializable]
    public class AmrRegion : BasicAmrType
    {
        public AmrRegion() : base("Region") { }
        protected AmrRegion(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// GetText gives ShapeRegion unions a label based on their member, so a Region or Path member
    /// shows its size.
    /// </summary>
    [Serializable]
    public class AmrShapeRegion : BasicAmrType
    {
        public AmrShapeRegion()
            : base("ShapeRegion")
        { }
        protected AmrShapeRegion(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrRegionArray : BasicAmrType
    {
        public AmrRegionArray()
            : base("RegionArray")
        { }
        protected AmrRegionArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Matrix values are labelled by row and column counts.
    /// </summary>
    [Serializable]
    public class AmrMatrix : BasicAmrType
    {
        public AmrMatrix() : base("Matrix") { }
        protected AmrMatrix(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegment2D : BasicAmrType
    {
        public AmrSegment2D() : base("Segment2D") { }
        protected AmrSegment2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrArc2D : BasicAmrType
    {
        public AmrArc2D() : base("Arc2D") { }
        protected AmrArc2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrPoint2D : BasicAmrType
    {
        public AmrPoint2D() : base("Point2D") { }
        protected AmrPoint2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrBox : BasicAmrType
    {
        public AmrBox() : base("Box") { }
        protected AmrBox(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrRectangle2D : BasicAmrType
    {
        public AmrRectangle2D() : base("Rectangle2D") { }
        protected AmrRectangle2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Path values are labelled by the point count taken from their Points blob.
    /// </summary>
    [Serializable]
    public class AmrPath : BasicAmrType
    {
        public AmrPath() : base("Path") { }
        protected AmrPath(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrLine2D : BasicAmrType
    {
        public AmrLine2D() : base("Line2D") { }
        protected AmrLine2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrPixel : BasicAmrType
    {
        public AmrPixel() : base("Pixel") { }
        protected AmrPixel(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrLocation : BasicAmrType
    {
        public AmrLocation() : base("Location") { }
        protected AmrLocation(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrCoordinateSystem2D : BasicAmrType
    {
        public AmrCoordinateSystem2D() : base("CoordinateSystem2D") { }
        protected AmrCoordinateSystem2D(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrCircleFittingField : BasicAmrType
    {
        public AmrCircleFittingField() : base("CircleFittingField") { }
        protected AmrCircleFittingField(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrArcFittingField : BasicAmrType
    {
        public AmrArcFittingField() : base("ArcFittingField") { }
        protected AmrArcFittingField(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegmentFittingField : BasicAmrType
    {
        public AmrSegmentFittingField() : base("SegmentFittingField") { }
        protected AmrSegmentFittingField(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// GetText labels these by the point count of their Axis path and by their width.
    /// </summary>
    [Serializable]
    public class AmrPathFittingField : BasicAmrType
    {
        public AmrPathFittingField() : base("PathFittingField") { }
        protected AmrPathFittingField(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Registered with its own editor and converter, separately from AmrShapeRegion.
    /// </summary>
    [Serializable]
    public class AmrShapeRegionDeprecated : BasicAmrType
    {
        public AmrShapeRegionDeprecated() : base("ShapeRegionDeprecated") { }
        protected AmrShapeRegionDeprecated(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrEdgeModel : BasicAmrType
    {
        public AmrEdgeModel() : base("EdgeModel") { }
        protected AmrEdgeModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrEdgeModel2 : BasicAmrType
    {
        public AmrEdgeModel2() : base("EdgeModel2") { }
        protected AmrEdgeModel2(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrEdgeModel_Elastic : BasicAmrType
    {
        public AmrEdgeModel_Elastic() : base("EdgeModel_Elastic") { }
        protected AmrEdgeModel_Elastic(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrGrayModel : BasicAmrType
    {
        public AmrGrayModel() : base("GrayModel") { }
        protected AmrGrayModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrGrayModel2 : BasicAmrType
    {
        public AmrGrayModel2() : base("GrayModel2") { }
        protected AmrGrayModel2(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrTextSegmentation : BasicAmrType
    {
        public AmrTextSegmentation() : base("TextSegmentation") { }
        protected AmrTextSegmentation(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrOcrModel : BasicAmrType
    {
        public AmrOcrModel() : base("OcrModel") { }
        protected AmrOcrModel(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrEdgeGoldenTemplate : BasicAmrType
    {
        public AmrEdgeGoldenTemplate() : base("EdgeGoldenTemplate") { }
        protected AmrEdgeGoldenTemplate(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrGrayGoldenTemplate : BasicAmrType
    {
        public AmrGrayGoldenTemplate() : base("GrayGoldenTemplate") { }
        protected AmrGrayGoldenTemplate(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrGoldenTemplate2Model : BasicAmrType
    {
        public AmrGoldenTemplate2Model() : base("GoldenTemplate2Model") { }
        protected AmrGoldenTemplate2Model(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrRectificationMap : BasicAmrType
    {
        public AmrRectificationMap() : base("RectificationMap") { }
        protected AmrRectificationMap(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrCircle2DArray : BasicAmrType
    {
        public AmrCircle2DArray() : base("Circle2DArray") { }
        protected AmrCircle2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegment2DArray : BasicAmrType
    {
        public AmrSegment2DArray() : base("Segment2DArray") { }
        protected AmrSegment2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrArc2DArray : BasicAmrType
    {
        public AmrArc2DArray() : base("Arc2DArray") { }
        protected AmrArc2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrPoint2DArray : BasicAmrType
    {
        public AmrPoint2DArray() : base("Point2DArray") { }
        protected AmrPoint2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrBoxArray : BasicAmrType
    {
        public AmrBoxArray() : base("BoxArray") { }
        protected AmrBoxArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrRectangle2DArray : BasicAmrType
    {
        public AmrRectangle2DArray() : base("Rectangle2DArray") { }
        protected AmrRectangle2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrPathArray : BasicAmrType
    {
        public AmrPathArray() : base("PathArray") { }
        protected AmrPathArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrLine2DArray : BasicAmrType
    {
        public AmrLine2DArray() : base("Line2DArray") { }
        protected AmrLine2DArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrLocationArray : BasicAmrType
    {
        public AmrLocationArray() : base("LocationArray") { }
        protected AmrLocationArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrCircleFittingFieldArray : BasicAmrType
    {
        public AmrCircleFittingFieldArray() : base("CircleFittingFieldArray") { }
        protected AmrCircleFittingFieldArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrArcFittingFieldArray : BasicAmrType
    {
        public AmrArcFittingFieldArray() : base("ArcFittingFieldArray") { }
        protected AmrArcFittingFieldArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegmentFittingFieldArray : BasicAmrType
    {
        public AmrSegmentFittingFieldArray() : base("SegmentFittingFieldArray") { }
        protected AmrSegmentFittingFieldArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrPathFittingFieldArray : BasicAmrType
    {
        public AmrPathFittingFieldArray()
            : base("PathFittingFieldArray")
        { }
        protected AmrPathFittingFieldArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegmentScanField : BasicAmrType
    {
        public AmrSegmentScanField()
            : base("SegmentScanField")
        { }
        protected AmrSegmentScanField(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The element type matches AmrShapeRegionDeprecated, and ShapeRegionDeprecatedArrayEditor
    /// edits this class.
    /// </summary>
    [Serializable]
    public class AmrShapeRegionDeprecatedArray : BasicAmrType
    {
        public AmrShapeRegionDeprecatedArray() : base("ShapeRegionDeprecatedArray") { }
        protected AmrShapeRegionDeprecatedArray(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// The model directory wrappers use the same pattern; their values are shown by GetText through
    /// the generic struct, hidden or ToString branches.
    /// </summary>
    [Serializable]
    public class AmrClassifyObjectModelDirectory : BasicAmrType
    {
        public AmrClassifyObjectModelDirectory() : base("ClassifyObjectModelDirectory") { }
        protected AmrClassifyObjectModelDirectory(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrDetectAnomalies1ModelDirectory : BasicAmrType
    {
        public AmrDetectAnomalies1ModelDirectory() : base("DetectAnomalies1ModelDirectory") { }
        protected AmrDetectAnomalies1ModelDirectory(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrDetectAnomalies2ModelDirectory : BasicAmrType
    {
        public AmrDetectAnomalies2ModelDirectory() : base("DetectAnomalies2ModelDirectory") { }
        protected AmrDetectAnomalies2ModelDirectory(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrDetectFeaturesModelDirectory : BasicAmrType
    {
        public AmrDetectFeaturesModelDirectory() : base("DetectFeaturesModelDirectory") { }
        protected AmrDetectFeaturesModelDirectory(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    [Serializable]
    public class AmrSegmentInstancesModelDirectory : BasicAmrType
    {
        public AmrSegmentInstancesModelDirectory() : base("SegmentInstancesModelDirectory") { }
        protected AmrSegmentInstancesModelDirectory(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Converts between one wrapper class and Amr data of one type name by copying the Amr value
    /// into an existing object with AssignFrom.
    /// </summary>
    class BasicAmrConverter : IAmrConverter
    {
        /// <summary>
        /// The wrapper class to create when the caller passes no destination object.
        /// </summary>
        protected readonly Type type;
        /// <summary>
        /// Compared against Amr type names and used to create default values; it should match the
        /// name the wrapper class passes to BasicAmrType.
        /// </summary>
        protected readonly string amrTypeName;

        public BasicAmrConverter(Type type, string amrTypeName)
        {
            this.type = type;
            this.amrTypeName = amrTypeName;
        }

        public Type GetConverterType()
        {
            return type;
        }

        public string GetTypeName()
        {
            return amrTypeName;
        }

        /// <summary>
        /// Reading from Amr data only accepts the exact type name.
        /// </summary>
        public AmrConversionMode CheckConversionFrom(Amr.Type type)
        {
            if (type.Name == amrTypeName)
                return AmrConversionMode.Static;
            return AmrConversionMode.None;
        }

        /// <summary>
        /// Writing to Amr data also accepts the optional form of the type, so for "Circle2D" both
        /// "Circle2D" and "Circle2D?" return Static.
        /// </summary>
        public AmrConversionMode CheckConversionTo(Amr.Type type)
        {
            if (type.Name == amrTypeName)
                return AmrConversionMode.Static;
            // The check only adds one "?"; a name such as "Circle2D??" returns None.
            if (type.Name == (amrTypeName + "?"))
                return AmrConversionMode.Static;
            return AmrConversionMode.None;
        }

        /// <summary>
        /// Always false, so callers are not asked to dispose objects made by this converter.
        /// </summary>
        public bool ShouldDispose(object data)
        {
            return false;
        }

        /// <summary>
        /// Fills destinationData from sourceData and returns true only when the wrapped value
        /// actually changed; an equal value, a null source or a destination that is not a
        /// BasicAmrType all return false.
        /// </summary>
        public virtual bool ConvertFromAmr(Amr.Data sourceData, ref object destinationData)
        {
            if (destinationData == null)
            {
                // A new wrapper is created when none is given; if it is not a BasicAmrType the
                // method returns false with destinationData already set to that object.
                destinationData = Activator.CreateInstance(type);
                var destination = destinationData as BasicAmrType;
                if (destination == null)
                    return false;
                // Replaces the value the wrapper constructor made with a default of this
                // converter's type name, so later assignments go into that type.
                destination.AmrValue = Amr.Type.Env.GetType(amrTypeName).NewData();
            }
            var dest = (BasicAmrType)destinationData;
            // Returning false on an equal value tells the caller nothing changed; this test runs
            // before the null check, so a null source reaches Equals first.
            if (dest.AmrValue.Equals(sourceData))
                return false;
            // A null source leaves the existing value as it is.
            if (sourceData == null)
                return false;
            // Assigns into the existing Amr value instead of replacing the field, so the wrapper
            // keeps the same Amr.Data object.
            dest.AmrValue.AssignFrom(sourceData);
            return true;
        }

        /// <summary>
        /// Copies the wrapper's value into the existing destination; when sourceData is not null,
        /// destinationData must already hold an Amr object of a type AssignFrom accepts.
        /// </summary>
        public void ConvertToAmr(object sourceData, ref Amr.Data destinationData)
        {
            if (sourceData != null)
            {
                // Any non-null source is cast to BasicAmrType, so passing another type throws
                // InvalidCastException.
                destinationData.AssignFrom(((BasicAmrType)sourceData).AmrValue);
                return;
            }
            // A null source clears the destination reference instead of assigning a default value.
            destinationData = null;
        }

        /// <summary>
        /// Makes a fresh value of this converter's type so ConvertToAmr has an object to assign
        /// into; passing null returns null, because ConvertToAmr then clears the reference.
        /// </summary>
        public Amr.Data ConvertToDefaultAmr(object data)
        {
            // The lookup uses the converter's name, so the result has that type even when the
            // wrapper passed in holds another.
            var tmp = Amr.Type.Env.GetType(amrTypeName).NewData();
            ConvertToAmr(data, ref tmp);
            return tmp;
        }
    }
}
