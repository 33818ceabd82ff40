/*
 * Describes one training image entry: its path, an optional ROI shape, its set assignment and
 * several identifier strings, plus two marker attributes. Disposing an entry releases its ROI.
 */
using TallaRo.Controls;
using System;
using System.Diagnostics;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Common
{
    [DebuggerDisplay("{ImagePath}, {TypeOfSet}")]
    public class CommonElementData : IImageWithElementData, IDisposable
    {
        public string ImagePath { get; }

        public RoiShape Roi { get; set; }

        public TypeOfSet? TypeOfSet { get; set; }

        public string ZillinDataSetName { get; set; }

        public string ZillinDataSetId { get; set; }

        public string ZillinFileName { get; set; }

        public string ZillinImageId { get; set; }

        public string FileStorageId { get; set; }

        /// <summary>
        /// ImagePath has no setter and is only assigned here, so an entry's path cannot change
        /// after construction.
        /// </summary>
        public CommonElementData(string imagePath)
        {
            ImagePath = imagePath;
        }

        public virtual void Dispose()
        {
            // Roi is optional, so an entry without a region disposes nothing; subclasses
            // overriding Dispose should call this base version so the ROI is still released.
            if (Roi != null)
            {
                Roi.Dispose();
            }
        }
    }

    class MapAsAttribute : Attribute
    {
        public string MappingName { get; set; }

        public MapAsAttribute(string mappingName)
        {
            MappingName = mappingName;
        }
    }

    class NotInContinuationAttribute : Attribute
    {
        public NotInContinuationAttribute()
        {
        }
    }
}
