using BravaRex;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning
{
/// <summary>
/// Represents collection of multiple sample sets prepared to be serialized.
/// </summary>
/// <seealso cref="List{T}"/>
[DebuggerDisplay("Elements {Count}: {Classes}")]
public class SerializedSampleSet : List<SerializedSample>
{
    /// <summary>
    /// The classes
    /// </summary>
    public List<string> Classes = new List<string>();
}

/// <summary>
/// Base class for all annotations supported by LV8 DL.
/// </summary>
public class AnnotationBase
{

};

/// <summary>
/// Annotation representing only class name.
/// </summary>
/// <seealso cref="TallaRo.Data.Dialogs.DeepLearning.AnnotationBase" />
public class ClassNameAnnotation : AnnotationBase
{
    /// <summary>
    /// Gets the class.
    /// </summary>
    /// <value>
    /// The class.
    /// </value>
    public string Class { get; internal set; }
}

/// <summary>
/// Annotation representing a multiple points.
/// </summary>
/// <seealso cref="TallaRo.Data.Dialogs.DeepLearning.AnnotationBase" />
public class PointsAnnotation : AnnotationBase
{
    /// <summary>
    /// Gets the points.
    /// </summary>
    /// <value>
    /// The points.
    /// </value>
    public List<Location> Points { get; internal set; }
}

/// <summary>
/// Annotation representing an array of rectangles.
/// </summary>
/// <seealso cref="TallaRo.Data.Dialogs.DeepLearning.AnnotationBase" />
public class Rectangle2DArrayAnnotation : AnnotationBase
{
    /// <summary>
    /// Gets or sets the rectangles.
    /// </summary>
    /// <value>
    /// The rectangles.
    /// </value>
    public List<Rectangle2D> Rectangles { get; internal set; } = new List<Rectangle2D>();
}

/// <summary>
/// Annotation representing an image mask.
/// </summary>
/// <seealso cref="TallaRo.Data.Dialogs.DeepLearning.AnnotationBase" />
public class ImageMaskAnnotation : AnnotationBase
{
    /// <summary>
    /// Gets or sets the image mask file.
    /// </summary>
    /// <value>
    /// The image file.
    /// </value>
    public FileInfo ImageFile { get; set; }
}

/// <summary>
/// Represents an annotation to be serialized.
/// </summary>
[DebuggerDisplay("{Name} {ImageFile} {Class}")]
public class SerializedAnnotation
{
    /// <summary>
    /// Gets or sets the name of the annotation.
    /// </summary>
    /// <value>
    /// The name.
    /// </value>
    public string Name
    {
        // The annotation name shown by the debugger display together with the file and class.
        get; set;
    }

    /// <summary>
    /// Gets or sets the image file.
    /// </summary>
    /// <value>
    /// The image file.
    /// </value>
    public FileInfo ImageFile
    {
        get; set;
    }

    /// <summary>
    /// Gets or sets the class.
    /// </summary>
    /// <value>
    /// The class.
    /// </value>
    public string Class
    {
        get; set;
    }

    /// <summary>
    /// Gets or sets the annotation.
    /// </summary>
    /// <value>
    /// The annotation.
    /// </value>
    public AnnotationBase Annotation
    {
        // One of the AnnotationBase subclasses. The caller checks its concrete type to know what
        // kind of label data it holds.
        get; set;
    }
}

/// <summary>
/// Structure used to represent samples set to serialize manually to the LV8 DL format.
/// </summary>
[DebuggerDisplay("{Image}({Id}) Roi: {Roi} Set: {Set}")]
public class SerializedSample
{
    /// <summary>
    /// Type of the data.
    /// </summary>
    public TypeOfSet Set;

    /// <summary>
    /// Region of interest associated with the sample.
    /// </summary>
    public RoiShape Roi;

    /// <summary>
    /// The image width.
    /// </summary>
    public int ImageWidth;

    /// <summary>
    /// The image height.
    /// </summary>
    public int ImageHeight;

    /// <summary>
    /// Path to image file.
    /// </summary>
    public FileInfo Image;

    /// <summary>
    /// Label(s) associated with the image.
    /// </summary>
    public TrainingElement Element;

    /// <summary>
    /// Identifier of the sample.
    /// </summary>
    public string Id;

    /// <summary>
    /// The annotations
    /// </summary>
    public List<SerializedAnnotation> Annotations = new List<SerializedAnnotation>();
}
}
