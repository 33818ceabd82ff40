/*
 * Defines element data types that pair an image path with either mask file paths or regions and
 * their class names. ImageWithRegions owns its Region objects and disposes them together with its
 * base data.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using BravaRex;
using System.Collections.Generic;
using System.Diagnostics;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Image path with the paths of its masks.
    /// </summary>
    [DebuggerDisplay("{ImagePath}, {MaskPaths?.Count} masks")]
    public class ImageWithMaskPaths : CommonElementData
    {
        /// <summary>
        /// Not initialized, so it stays null until assigned, which is why the debugger display uses
        /// a null-conditional count.
        /// </summary>
        public List<string> MaskPaths;

        public ImageWithMaskPaths(string imagePath) : base(imagePath)
        {
        }
    }

    /// <summary>
    /// Image path with its regions and their classes.
    /// </summary>
    [DebuggerDisplay("{ImagePath}, {MaskPaths?.Count} masks")]
    public class ImageWithRegions : CommonElementData
    {
        public List<BravaRex.Region> Regions = new List<BravaRex.Region>();

        public List<string> Classes = new List<string>();

        public ImageWithRegions(string imagePath) : base(imagePath)
        {
        }

        /// <summary>
        /// Disposes the base data first, then each region; the list itself is not cleared, so
        /// regions must not be used after Dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            foreach (var region in Regions)
            {
                region.Dispose();
            }
        }
    }
}
