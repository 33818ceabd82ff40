/*
 * Holds one heatmap area, its path, and the hit and miss histograms gathered for it, and turns
 * them into a confusion table whose F1 score is the region's score. UpdateScore recomputes that
 * table at the training threshold through ComputeScoreforThreshold. ResetConfusionTable starts
 * fresh histograms, and ClearStatistics drops the table and histograms to null. Each replacing
 * step disposes the old object before assigning the new one.
 */
using BravaRex;
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    public class HeatmapAreaRegion : IDisposable, IHeatmapAreaRegion
    {
        public PathTextSerializer Area { get; set; } = new PathTextSerializer();

        public ExtendedConfusionTable ConfusionTable { get; set; } = new ExtendedConfusionTable();

        public HistogramTextSerializer HitHistogram { get; set; } = new HistogramTextSerializer();
        public HistogramTextSerializer MissHistogram { get; set; } = new HistogramTextSerializer();


        [XmlIgnore]
        public Path Path => Area.Value;

        /// <summary>
        /// Null after ClearStatistics, because the table itself is set to null there.
        /// </summary>
        [XmlIgnore]
        public double? Score => ConfusionTable?.F1Score;


        public void Dispose()
        {
            Area?.Dispose();
            ConfusionTable?.Dispose();
            HitHistogram?.Dispose();
            MissHistogram?.Dispose();
        }

        public void ResetConfusionTable()
        {
            ConfusionTable?.Dispose();
            ConfusionTable = new ExtendedConfusionTable();
            MissHistogram.Value?.Dispose();
            // Fresh histograms use the same 0, 1, 256 arguments as the fallback histogram in
            // ComputeScoreforThreshold.
            MissHistogram.Value = new Histogram(0, 1, 256);
            HitHistogram.Value?.Dispose();
            HitHistogram.Value = new Histogram(0, 1, 256);
        }

        public void AssignPath(Path newPath)
        {
            // The current path is disposed before a new Path built from newPath replaces it.
            Area.Value.Dispose();
            Area.Value = new Path(newPath);
        }

        /// <summary>
        /// Compares the hit histogram with the miss histogram at threshold t. The temporary table
        /// is copied before it is disposed, so the caller owns the result.
        /// </summary>
        public ExtendedConfusionTable ComputeScoreforThreshold(float t)
        {
            using (var hist = new Histogram(0, 1, 256))
            {
                using (var tempConfusionTable = new ConfusionTable())
                {
                    // A missing miss histogram is replaced by the empty local one, so the
                    // comparison still runs.
                    BravaRexKit.SELRIREN.TableOfConfusion_Histograms(HitHistogram.Value, MissHistogram.Value ?? hist, t, tempConfusionTable);
                    return new ExtendedConfusionTable(new ConfusionTable(tempConfusionTable));
                }
            }
        }

        public void UpdateScore(float? heatmapTrainingThreshold)
        {
            // If there is no threshold, or the hit histogram is missing or empty, an empty table
            // is stored instead of a computed one.
            if (!heatmapTrainingThreshold.HasValue || HitHistogram?.Value == null || HitHistogram.Value.Empty)
            {
                ConfusionTable?.Dispose();
                ConfusionTable = new ExtendedConfusionTable();
                return;
            }
            ConfusionTable?.Dispose();
            ConfusionTable = ComputeScoreforThreshold(heatmapTrainingThreshold.Value);
        }

        internal void ClearStatistics()
        {
            ConfusionTable?.Dispose();
            ConfusionTable = null;
            HitHistogram.Value?.Dispose();
            HitHistogram.Value = null;
            MissHistogram.Value?.Dispose();
            MissHistogram.Value = null;
        }
    }
}
