using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Path = System.IO.Path;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// One image of a model: its file, set, annotations (class, ROI, regions), and what the last
    /// training and solving gave for it. Stored in pluginconfig.xml; classes are stored by name and
    /// resolved to references by the config after loading.
    /// </summary>
    [XmlInclude(typeof(UnsupervisedTrainingElement))]
    public class TrainingElement : IElement, IDisposable
    {
        private static readonly Regex HashSuffix = new Regex(@"\.[0-9a-f]{8}(?=\.[^.]*$)");

        /// <summary>
        /// Name of the image in the model's source folder; external images keep their name here too.
        /// </summary>
        public string FileName { get; set; }

        public byte[] FileHash { get; set; }

        /// <summary>
        /// Set only for an image that was not copied into the model folder.
        /// </summary>
        public string OriginalImagePath { get; set; }

        public DateTime ModificationTime { get; set; }

        public long FileSize { get; set; }

        public Size ImageSize { get; set; }

        public int ImageDepth { get; set; }

        public TypeOfSet TypeOfSet { get; set; } = TypeOfSet.Training;

        public TypeOfSet? TrainedTypeOfSet { get; set; }

        /// <summary>
        /// Id of an extra element sharing the image of another one (e.g. a second ROI of it).
        /// </summary>
        public string PhonyId { get; set; }

        public RoiShape Roi { get; set; } = new RoiShape();

        public RoiShape TrainedRoi { get; set; }

        public string ActualClassName { get; set; } = "";

        public string PredictedClassName { get; set; } = "";

        public string TrainedClassName { get; set; } = "";

        public List<Confidence> Confidences { get; set; } = new List<Confidence>();

        public float? Score { get; set; }

        public float? TrainingScore { get; set; }

        public float? Entropy { get; set; }

        public bool? IsConfident { get; set; }

        public ElementConfigStatistics Statistics { get; set; }

        public List<MarkedRegion> Regions { get; set; } = new List<MarkedRegion>();

        public List<MarkedRegion> TrainedRegions { get; set; } = new List<MarkedRegion>();

        public string ZillinFileId { get; set; }

        public string ZillinFileName { get; set; }

        public string ZillinFileStorageId { get; set; }

        public string ZillinDataSetId { get; set; }

        public string ZillinDataSetName { get; set; }

        [XmlIgnore]
        public TrainingConfig Parent { get; set; }

        [XmlIgnore]
        public TrainingClass ActualClass { get; set; } = TrainingClass.None;

        [XmlIgnore]
        public TrainingClass Predicted { get; set; }

        [XmlIgnore]
        public TrainingClass TrainedClass { get; set; }

        /// <summary>
        /// The element's region of the model's current class, which the editor edits.
        /// </summary>
        [XmlIgnore]
        public MarkedRegion CurrentMarkedRegion => Regions.FirstOrDefault(r => r.Class != null && r.Class == Parent?.CurrentClass);

        /// <summary>
        /// True for elements read from the stored configuration, whose files must be kept on removal.
        /// </summary>
        [XmlIgnore]
        public bool WasStoredInConfig { get; set; }

        /// <summary>
        /// The image scaled down to the thumbnail size, without annotations.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Image ThumbnailImageBase { get; set; }

        /// <summary>
        /// The thumbnail with the annotations drawn on it.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Image ThumbnailImage { get; set; }

        [XmlIgnore]
        public bool HasExternalImage => !string.IsNullOrEmpty(OriginalImagePath);

        [XmlIgnore]
        public bool IsOriginalPathRooted => HasExternalImage && Path.IsPathRooted(OriginalImagePath);

        [XmlIgnore]
        public string FullPath
        {
            get
            {
                if (HasExternalImage)
                    return Parent == null ? OriginalImagePath : Path.GetFullPath(Path.Combine(Parent.FullLocationDir, OriginalImagePath));
                return Parent == null ? FileName : Path.Combine(Parent.SourceImagesDir, FileName);
            }
        }

        /// <summary>
        /// Name shared by all elements of one image. A copied image's name is already unique; an
        /// external one keeps only its bare file name, so it gets the start of its content hash
        /// as the suffix a copy would have.
        /// </summary>
        [XmlIgnore]
        public string UniqueName => !HasExternalImage || FileHash == null ? FileName
            : Path.ChangeExtension(FileName, BitConverter.ToString(FileHash, 0, 4).Replace("-", "").ToLowerInvariant() + Path.GetExtension(FileName));

        /// <summary>
        /// The image's name as the user gave it, without the suffix added when it was copied.
        /// </summary>
        [XmlIgnore]
        public string FriendlyFileName => GetImageBaseFileName(true) + Path.GetExtension(FileName ?? "");

        /// <summary>
        /// Where the image cropped and converted for training is written.
        /// </summary>
        [XmlIgnore]
        public string PreprocessedPath => Path.Combine(Parent.PreprocessedImagesDir,
            Path.GetFileNameWithoutExtension(UniqueName) + (string.IsNullOrEmpty(PhonyId) ? "" : "_" + PhonyId) + ".png");

        /// <summary>
        /// False when the image file is missing.
        /// </summary>
        [XmlIgnore]
        public bool Valid => File.Exists(FullPath);

        public string GetImageBaseFileName(bool removeHash)
        {
            var name = Path.GetFileName(FileName ?? "");
            if (removeHash)
                name = HashSuffix.Replace(name, "");
            return Path.GetFileNameWithoutExtension(name);
        }

        public string GetExportedName(bool removeHash)
        {
            return GetImageBaseFileName(removeHash) + (string.IsNullOrEmpty(PhonyId) ? "" : "_" + PhonyId) + Path.GetExtension(FileName ?? "");
        }

        /// <summary>
        /// Sample id sent to the service: the image name, with the phony id for extra elements.
        /// </summary>
        public string GetLocomotiveId()
        {
            return string.IsNullOrEmpty(PhonyId) ? UniqueName : UniqueName + ":" + PhonyId;
        }

        /// <summary>
        /// True when the file at the path has the size, time and content of this element's image.
        /// </summary>
        public bool IsThisSameImage(string path)
        {
            var info = new FileInfo(path);
            if (!info.Exists)
                return false;
            if (info.Length == FileSize && info.LastWriteTime == ModificationTime)
                return true;
            return FileHash != null && FileHelpers.CompareHashes(FileHelpers.ComputeFileHash(path), FileHash);
        }

        /// <summary>
        /// True when a rectangular ROI lies wholly outside the image.
        /// </summary>
        public bool HasNoIntersectionsWithRoi()
        {
            if (Roi == null || Roi.CurrentType != RoiShape.Type.Rectangle)
                return false;
            var r = Roi.Rectangle;
            var bounds = new RectangleF(r.X, r.Y, r.Width, r.Height);
            return !bounds.IntersectsWith(new RectangleF(0, 0, ImageSize.Width, ImageSize.Height));
        }

        /// <summary>
        /// Takes the stored thumbnail of the image, or reads the image and scales it to the model's
        /// thumbnail size.
        /// </summary>
        public void LoadThumbnail()
        {
            if (!Valid)
                return;
            var size = Parent?.ThumbnailSize ?? new Size(140, 120);
            var stored = Parent?.ThumbsManager?.GetThumbnail(FullPath);
            if (stored != null)
            {
                var previous = ThumbnailImageBase;
                ThumbnailImageBase = stored;
                previous?.Dispose();
                return;
            }

            using (var stream = new MemoryStream(File.ReadAllBytes(FullPath)))
            using (var image = System.Drawing.Image.FromStream(stream))
            {
                float scale = Math.Min((float)size.Width / image.Width, (float)size.Height / image.Height);
                var thumbnail = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                using (var g = Graphics.FromImage(thumbnail))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(image, 0, 0, thumbnail.Width, thumbnail.Height);
                }

                var old = ThumbnailImageBase;
                ThumbnailImageBase = thumbnail;
                old?.Dispose();
            }
        }

        public virtual void Dispose()
        {
            Roi?.Dispose();
            TrainedRoi?.Dispose();
            Statistics?.Dispose();
            foreach (var region in Regions)
                region.Dispose();
            foreach (var region in TrainedRegions)
                region.Dispose();
            ThumbnailImageBase?.Dispose();
            ThumbnailImage?.Dispose();
        }
    }
}
