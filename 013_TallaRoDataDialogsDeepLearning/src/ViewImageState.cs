/*
 * Settable holder for an image view's state: one Mode chosen from Normal, Preprocessed and
 * RawHeatmap.
 */
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ViewImageState
    {
        public enum ImageMode
        {
            Normal,
            Preprocessed,
            RawHeatmap
        }

        public ImageMode Mode { get; set; }
    }
}
