/*
 * Holds the edit dialog's copy of the template-matching model parameters: scalar settings, plus
 * image and region data kept as deserialized Amr structs rather than bytes.
 * Assign(ModelParameters) loads from the BravaRex type and turns its serialized image and region
 * byte arrays into structs through ImportData. Export goes the other way, building a new
 * ModelParameters whose byte arrays come from ExportImageData and ExportData.
 * Assign(InternalModelParameters) copies between two instances of this struct. Import and export
 * both look the Amr types up by the names "Image" and "Region", so each field must use the same
 * name in both directions.
 */
using System;
using Amr;
using BravaRex;
using BravaRex.Designers;

// This is a structure completely based a particular class that exists in BravaRex.
// If changes there were implemented then do the same here.
namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// Because this is a value type, Assign changes only the instance it is called on; calling it
    /// on a copy returned by a property or an indexer leaves the stored value unchanged.
    /// </summary>
    internal struct InternalModelParameters
    {
        public int MinPyramidLevel { get; set; }
        public int? MaxPyramidLevel { get; set; }
        public float SmoothingStdDev { get; set; }
        public float EdgeMagnitudeThreshold { get; set; }
        public float EdgeHysteresis { get; set; }
        public float MinAngle { get; set; }
        public float MaxAngle { get; set; }
        public float AnglePrecision { get; set; }
        public float MinScale { get; set; }
        public float MaxScale { get; set; }
        public float ScalePrecision { get; set; }
        public float EdgeCompleteness { get; set; }
        public AngleDifferenceTolerance GradientDifferenceTolerance { get; set; }
        public Rectangle2D? ReferenceFrame { get; set; }

        /// <summary>
        /// XmlIgnore keeps the image and region structs out of XmlSerializer output; they leave
        /// this struct only as bytes through Export.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Amr.Struct ImageData { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Amr.Struct RegionData { get; set; }

        public bool AllowComplexityLevelChange { get; set; }
        public ComplexityLevel ComplexityLevel { get; set; }
        public bool UpdatePreviews { get; set; }
        public bool ShowEdges { get; set; }
        public bool ShowPoint { get; set; }

        /// <summary>
        /// Copies the scalar settings field by field; AllowComplexityLevelChange is not among them,
        /// so it keeps its current value.
        /// </summary>
        public void Assign(ModelParameters other)
        {
            ComplexityLevel = other.ComplexityLevel;
            MinPyramidLevel = other.MinPyramidLevel;
            MaxPyramidLevel = other.MaxPyramidLevel;
            EdgeMagnitudeThreshold = other.EdgeMagnitudeThreshold;
            EdgeHysteresis = other.EdgeHysteresis;
            MinAngle = other.MinAngle;
            MaxAngle = other.MaxAngle;
            AnglePrecision = other.AnglePrecision;
            ReferenceFrame = other.ReferenceFrame;
            MinScale = other.MinScale;
            MaxScale = other.MaxScale;
            ScalePrecision = other.ScalePrecision;
            EdgeCompleteness = other.EdgeCompleteness;
            SmoothingStdDev = other.SmoothingStdDev;
            GradientDifferenceTolerance = other.GradientDifferenceTolerance;
            UpdatePreviews = other.UpdatePreviews;
            ShowEdges = other.ShowEdges;
            ShowPoint = other.ShowPoint;
            // A null serialized image or region leaves the current ImageData or RegionData as it
            // was instead of clearing it.
            if (other.SerializedImage != null)
            {
                ImageData = ImportData("Image", other.SerializedImage).asStruct();
            }
            if (other.SerializedRegion != null)
            {
                RegionData = ImportData("Region", other.SerializedRegion).asStruct();
            }
        }

        public void Assign(InternalModelParameters other)
        {
            ComplexityLevel = other.ComplexityLevel;
            MinPyramidLevel = other.MinPyramidLevel;
            MaxPyramidLevel = other.MaxPyramidLevel;
            EdgeMagnitudeThreshold = other.EdgeMagnitudeThreshold;
            EdgeHysteresis = other.EdgeHysteresis;
            MinAngle = other.MinAngle;
            MaxAngle = other.MaxAngle;
            AnglePrecision = other.AnglePrecision;
            ReferenceFrame = other.ReferenceFrame;
            MinScale = other.MinScale;
            MaxScale = other.MaxScale;
            ScalePrecision = other.ScalePrecision;
            EdgeCompleteness = other.EdgeCompleteness;
            GradientDifferenceTolerance = other.GradientDifferenceTolerance;
            SmoothingStdDev = other.SmoothingStdDev;
            UpdatePreviews = other.UpdatePreviews;
            ShowEdges = other.ShowEdges;
            ShowPoint = other.ShowPoint;
            // The null-conditional stores null when the source has no data; otherwise the result
            // of Clone is stored, not the source object itself.
            ImageData = other.ImageData?.Clone().asStruct();
            RegionData = other.RegionData?.Clone().asStruct();
        }

        /// <summary>
        /// The image and region take different routes: ExportImageData first pulls the image's Data
        /// blob into a managed array, while the region is written directly.
        /// </summary>
        public ModelParameters Export()
        {
            return new ModelParameters()
            {
                AllowComplexityLevelChange = this.AllowComplexityLevelChange,
                ComplexityLevel = this.ComplexityLevel,
                MinPyramidLevel = this.MinPyramidLevel,
                MaxPyramidLevel = this.MaxPyramidLevel,
                EdgeMagnitudeThreshold = this.EdgeMagnitudeThreshold,
                EdgeHysteresis = this.EdgeHysteresis,
                MinAngle = this.MinAngle,
                MaxAngle = this.MaxAngle,
                AnglePrecision = this.AnglePrecision,
                ReferenceFrame = this.ReferenceFrame,
                MinScale = this.MinScale,
                MaxScale = this.MaxScale,
                ScalePrecision = this.ScalePrecision,
                EdgeCompleteness = this.EdgeCompleteness,
                GradientDifferenceTolerance = this.GradientDifferenceTolerance,
                SmoothingStdDev = this.SmoothingStdDev,
                UpdatePreviews = this.UpdatePreviews,
                ShowEdges = this.ShowEdges,
                ShowPoint = this.ShowPoint,
                SerializedImage = ExportImageData(ImageData),
                SerializedRegion = ExportData("Region", RegionData),
            };
        }

        /// <summary>
        /// Returns null for null input; otherwise it resolves the named type in Amr.Type.Env and
        /// reads one value of that type from the byte array.
        /// </summary>
        private static unsafe Amr.Data ImportData(string typeName, byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            Amr.Type dataType = Amr.Type.Env.GetType(typeName);
            // Use() call not needed because it is safe with MemoryReader.
            fixed (byte* p = data)
            {
                // The array stays pinned by fixed only for this block, so the reader's pointer is
                // valid only while the read happens here.
                Amr.Reader reader = new Amr.Reader(p, data.Length);
                return dataType.ReadDataFromBinary(reader);
            }
        }

        /// <summary>
        /// Copies the bytes of the image's Data blob from its native pointer into a managed array,
        /// then serializes the whole image as type "Image".
        /// </summary>
        private static unsafe byte[] ExportImageData(Amr.Data data)
        {
            if (data == null)
            {
                return null;
            }
            long ptrSize = data.asStruct()["Data"].asBlob().Size;
            // With a zero pointer the copy is skipped and the blob is serialized unchanged.
            if (data.asStruct()["Data"].asBlob().Pointer != IntPtr.Zero)
            {
                // Example: a blob with Size 12 gives a 12-byte array, filled one byte at a time
                // from the pointer.
                byte[] array = new byte[ptrSize];
                byte* c = (byte*)data.asStruct()["Data"].asBlob().Pointer;
                for (int i = 0; i < ptrSize; i++)
                {
                    array[i] = c[i];
                }
                // The managed array is assigned to the blob's Data before ExportData writes the
                // struct.
                data.asStruct()["Data"].asBlob().Data = array;
            }
            return ExportData("Image", data);
        }

        /// <summary>
        /// Writes one value of the named Amr type into a new Writer and returns the writer's bytes;
        /// null data yields null, so Export leaves that serialized field empty.
        /// </summary>
        private static byte[] ExportData(string typeName, Amr.Data data)
        {
            if (data == null)
            {
                return null;
            }
            Amr.Writer writer = new Amr.Writer();
            Amr.Type.Env.GetType(typeName).WriteDataToBinary(writer, data);
            return writer.ExportData();
        }
    }
}
