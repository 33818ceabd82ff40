/*
 * Defines the XML shapes that accompany a model answer: the model version, the pre- and
 * postprocessing parameters and the region of interest. Flags in the parameter classes use
 * SerializingBool. The preprocessing part is either written by its own cached serializer or
 * carried as raw XML inside RequestParameters.
 */
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    [DebuggerDisplay("version {Major}.{Minor}")]
    public class ModelVersion
    {
        public int Major { get; set; }

        public int Minor { get; set; }

        public ModelVersion()
        {
        }

        public ModelVersion(int major, int minor)
        {
            Major = major;
            Minor = minor;
        }

        /// <summary>
        /// Compares Major first and looks at Minor only when the majors are equal, so 2.0 &gt; 1.9
        /// and 1.3 &lt; 1.5. For two equal versions both operators return false. Both operands are
        /// dereferenced, so neither may be null.
        /// </summary>
        public static bool operator <(ModelVersion lhs, ModelVersion rhs)
        {
            if (lhs.Major != rhs.Major)
            {
                return lhs.Major < rhs.Major;
            }
            return lhs.Minor < rhs.Minor;
        }

        public static bool operator >(ModelVersion lhs, ModelVersion rhs)
        {
            if (lhs.Major != rhs.Major)
            {
                return lhs.Major > rhs.Major;
            }
            return lhs.Minor > rhs.Minor;
        }
    }

    [XmlRoot("Postprocessing")]
    [XmlType(TypeName = "Postprocessing")]
    public class SerializationPostprocessingParameters
    {
        public SerializingBool Open { get; set; }
        public SerializingBool Blur { get; set; }
        public float? Threshold { get; set; }

        /// <summary>
        /// The flags start as false objects, so they are never null when written, even if the
        /// caller sets only Threshold.
        /// </summary>
        public SerializationPostprocessingParameters()
        {
            Open = new SerializingBool();
            Blur = new SerializingBool();
        }
    }

    [DebuggerDisplay("({" + nameof(Width) + "}, {" + nameof(Value) + "})")]
    public class Margin
    {
        public int Width { get; set; }
        public int Value { get; set; }
    }

    [XmlRoot("Preprocessing")]
    [XmlType(TypeName = "Preprocessing")]
    public class SerializationPreprocessingParameters
    {
        public SerializingBool ToGrayscale { get; set; }
        [XmlElement("Clear")]
        public SerializingBool ClearToRoi { get; set; }
        public System.Drawing.Size Size { get; set; }

        /// <summary>
        /// Built once per type and shared, so each Serialize call avoids the cost of building a
        /// serializer.
        /// </summary>
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(SerializationPreprocessingParameters), new XmlAttributeOverrides());

        public SerializationPreprocessingParameters()
        {
        }

        /// <summary>
        /// Returns the XML text of these parameters, or null if serialization throws for any
        /// reason.
        /// </summary>
        public string Serialize()
        {
            using (StringWriter sw = new StringWriter())
            {
                try
                {
                    Serializer.Serialize(sw, this);
                    return sw.ToString();
                }
                catch
                {
                    return null;
                }
            }
        }
    }

    [XmlRoot("Parameters")]
    [XmlType(TypeName = "Parameters")]
    public class RequestParameters
    {
        public SerializationPostprocessingParameters Postprocessing { get; set; }

        /// <summary>
        /// Takes a child element that matches no typed property and keeps it as raw XML, so
        /// preprocessing content passes through without being mapped to
        /// SerializationPreprocessingParameters.
        /// </summary>
        [XmlAnyElement]
        public XmlElement Preprocessing { get; set; }
    }

    [DebuggerDisplay("({X}, {Y}, {FrameWidth}, {FrameHeight})")]
    public class SerializingRoi
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int FrameWidth { get; set; }
        public int FrameHeight { get; set; }
    }
}
