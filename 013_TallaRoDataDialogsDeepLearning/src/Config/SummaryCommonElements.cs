/*
 * Declares settings and per-element statistics for supervised editors, with thresholds, tolerance,
 * AUC, contours and a confusion table.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using BravaRexKit;
using ZENLEVIO.Forms;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class SupervisedAlgorithmSpecificSettings : AlgorithmSpecificSettings
    {
        public int Threshold { get; set; }

        public int Tolerance { get; set; }

        /// <summary>
        /// The nullable best thresholds and AUC stay null until a value is assigned.
        /// </summary>
        public int? BestThresholdAll { get; set; }

        public int? BestThresholdTest { get; set; }

        public float? AUC { get; set; }
    }

    /// <summary>
    /// Element statistics for a supervised editor.
    /// </summary>
    internal class SupervisedElementStatistics : ElementStatistics
    {
        public List<SafeList<Path>> Contours { get; internal set; }

        public ConfusionTable ConfusionTable { get; set; }
    }

}
