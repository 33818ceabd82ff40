/*
 * Extends the common image entry with a training class and inherits its path, ROI and disposal.
 */
using System.Diagnostics;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Common
{
    [DebuggerDisplay("{ImagePath}, {Class}")]
    public class ImageWithClassAndRoi : CommonElementData
    {
        public TrainingClass Class { get; set; }

        public ImageWithClassAndRoi(string imagePath) : base(imagePath)
        {
        }
    }
}
