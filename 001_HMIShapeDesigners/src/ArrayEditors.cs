/*
 * Registers a set of toolbox buttons, each editing an array of one shape kind, grouped under
 * "Shape Array Editors". Every class only fixes the generic base's element type and passes three
 * strings to its constructor; everything else comes from the base. Most derive from
 * ButtonDesignerWithAligment, while BoxArrayEditor and LocationArrayEditor derive from
 * ButtonDesinger instead. The icon name in each ToolboxBitmap attribute is repeated as the last
 * constructor argument, so the two must be changed together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Amr;
using Amr.Base;
using AmrLibrary.Editors;
using HMI.UI.Designers;
using HMI.Serialization;
using WelreVio.Data;
using HMI.Design;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel;
using AmrLibrary.Base;
using HMI.UI.Base;
using System.IO.Compression;

namespace HMI.ShapeDesigners
{
    [ToolboxBitmap(typeof(Circle2DArrayEditor), "CreateCircle_16.png")]
    [HMIToolbox("Shape Array Editors")]
    [Description("Control allows to edit an array of Circle2D.")]
    class Circle2DArrayEditor : ButtonDesignerWithAligment<AmrCircle2DArray>
    {
        /// <summary>
        /// The arguments are the element type name, the title text and the icon resource name; the
        /// third matches the ToolboxBitmap entry above.
        /// </summary>
        public Circle2DArrayEditor()
            : base("Circle2D", "Circle2DArray Editor", "CreateCircle_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(Segment2DArrayEditor), "CreateSegment_16.png")]
    [Description("Control allows to edit an array of Segment2D.")]
    class Segment2DArrayEditor : ButtonDesignerWithAligment<AmrSegment2DArray>
    {
        /// <summary>
        /// The title passed here has a space before "2DArray", unlike the other editors' titles.
        /// </summary>
        public Segment2DArrayEditor()
            : base("Segment2D", "Segment 2DArray Editor", "CreateSegment_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(Arc2DArrayEditor), "CreateArc_16.png")]
    [Description("Control allows to edit an array of Arc2D.")]
    class Arc2DArrayEditor : ButtonDesignerWithAligment<AmrArc2DArray>
    {
        public Arc2DArrayEditor()
            : base("Arc2D", "Arc2DArray Editor", "CreateArc_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(Point2DArrayEditor), "CreatePoint_16.png")]
    [Description("Control allows to edit an array of Point2D.")]
    class Point2DArrayEditor : ButtonDesignerWithAligment<AmrPoint2DArray>
    {
        public Point2DArrayEditor()
            : base("Point2D", "Point2DArray Editor", "CreatePoint_16.png")
        {
        }
    }

    /// <summary>
    /// Box arrays use the ButtonDesinger base rather than ButtonDesignerWithAligment, so whatever
    /// the latter adds is not available here.
    /// </summary>
    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(BoxArrayEditor), "CreateBox_16.png")]
    [Description("Control allows to edit an array of Box.")]
    class BoxArrayEditor : ButtonDesinger<AmrBoxArray>
    {
        public BoxArrayEditor()
            : base("Box", "BoxArray Editor", "CreateBox_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(Rectangle2DArrayEditor), "CreateRectangle_16.png")]
    [Description("Control allows to edit an array of Rectangle2D.")]
    class Rectangle2DArrayEditor : ButtonDesignerWithAligment<AmrRectangle2DArray>
    {
        public Rectangle2DArrayEditor()
            : base("Rectangle2D", "Rectangle2DArray Editor", "CreateRectangle_16.png")
        {
        }
    }

    /// <summary>
    /// Line arrays take the straight-path icon in both the attribute and the constructor.
    /// </summary>
    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(Line2DArrayEditor), "CreateStraightPath_16.png")]
    [Description("Control allows to edit an array of Line2D.")]
    class Line2DArrayEditor : ButtonDesignerWithAligment<AmrLine2DArray>
    {
        public Line2DArrayEditor()
            : base("Line2D", "Line2DArray Editor", "CreateStraightPath_16.png")
        {
        }
    }

    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(PathArrayEditor), "Path_16.png")]
    [Description("Control allows to edit an array of Path.")]
    class PathArrayEditor : ButtonDesignerWithAligment<AmrPathArray>
    {
        public PathArrayEditor()
            : base("Path", "PathArray Editor", "Path_16.png")
        {
        }
    }

    /// <summary>
    /// Location arrays also use ButtonDesinger, and share the point icon with Point2DArrayEditor.
    /// </summary>
    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(LocationArrayEditor), "CreatePoint_16.png")]
    [Description("Control allows to edit an array of Location.")]
    class LocationArrayEditor : ButtonDesinger<AmrLocationArray>
    {
        public LocationArrayEditor()
            : base("Location", "LocationArray Editor", "CreatePoint_16.png")
        {
        }
    }

    /// <summary>
    /// Shares the circle icon with Circle2DArrayEditor; the type name passed below is
    /// CircleFittingField.
    /// </summary>
    [HMIToolbox("Shape Array Editors")]
    [ToolboxBitmap(typeof(CircleFittingFieldArrayEditor), "CreateCircle_16.png")]
    [Description("Control allows to edit an array of CircleFittingField.")]
    class CircleFittingFieldArrayEditor : ButtonDesignerWithAligment<AmrCircleFittingFieldArray>
    {
        public CircleFittingFieldArrayEditor()
            : base("CircleFittingField", "CircleFittingFieldArray Editor", "CreateCircle_16.png")
        {
        }
    }


}
