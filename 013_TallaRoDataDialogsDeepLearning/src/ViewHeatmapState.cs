/*
 * Settable holder for a heatmap view's state: an optional Index and a Mode string.
 */
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ViewHeatmapState
    {
        public int? Index { get; set; }

        public string Mode { get; set; }
    }
}
