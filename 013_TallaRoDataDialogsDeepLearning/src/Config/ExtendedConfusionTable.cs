/*
 * Keeps a wrapped confusion table's counts and metrics, and lets them round-trip through XML as
 * one semicolon-separated string. The getter of SerializedConfusionTable formats the four counts.
 * Its setter parses them and rebuilds the table through SELRIREN.TableOfConfusion_Basic, so every
 * derived metric comes back from the counts alone. Three per-image averages are stored beside the
 * table and combine with its counts in NFPR and NPrecision.
 */
using System;
using System.Xml.Serialization;
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Wraps an SELRIREN ConfusionTable so its four counts survive XML serialization, and adds metrics
    /// normalised by per-image averages. Dispose releases the wrapped table.
    /// </summary>
    public class ExtendedConfusionTable : IDisposable
    {
        [XmlIgnore]
        public ConfusionTable ConfusionTable { get; set; } = new ConfusionTable();

        public ExtendedConfusionTable()
        { }

        public ExtendedConfusionTable(ConfusionTable confusionTable)
        {
            // The property initializer has already created a table, so that table is disposed
            // before the passed one replaces it.
            ConfusionTable?.Dispose();
            ConfusionTable = confusionTable;
        }

        [XmlElement("CF")]
        public string SerializedConfusionTable
        {
            get => SerializeConfusionTable();
            set => DeserializeConfusionTable(value);
        }

        /// <summary>
        /// These pass-throughs dereference ConfusionTable, which is null after a null string has
        /// been deserialized.
        /// </summary>
        public long TruePositive => ConfusionTable.TruePositive;

        public long FalsePositive => ConfusionTable.FalsePositive;

        public long TrueNegative => ConfusionTable.TrueNegative;

        public long FalseNegative => ConfusionTable.FalseNegative;

        public long ConditionPositive => ConfusionTable.ConditionPositive;

        public long ConditionNegative => ConfusionTable.ConditionNegative;

        public double? Precision => ConfusionTable.Precision;

        public double? Recall => ConfusionTable.Recall;

        public double? F1Score => ConfusionTable.F1Score;

        public double? MCC => ConfusionTable.MCC;

        public double? FalsePositiveRate => ConfusionTable.FalsePositiveRate;

        public float? NFPR
        {
            get
            {
                // If either average is null, the result is null too, because the lifted float
                // arithmetic below yields null. Example: ACN 4, ACP 2, TN 10 and FP 5 give a ratio
                // of 0.5, a denominator of 10 × 0.5 + 5 = 10, and an NFPR of 5 / 10 = 0.5.
                if (AverageConditionalNegative == 0.0f)
                    return null;

                var acn = AverageConditionalNegative;
                var atfi = AverageConditionalPositive;
                var val = atfi / acn;

                var temp = TrueNegative * val;
                temp += FalsePositive;

                if (temp == 0.0f)
                    return null;

                return FalsePositive / temp;
            }
        }

        /// <summary>
        /// Computes ATPFI / (ATPFI + FP), or returns null when that sum is zero or ATPFI is null;
        /// for example, ATPFI 15 and FP 5 give 0.75.
        /// </summary>
        public float? NPrecision
        {
            get
            {
                var check = 0.0f;

                var res1 = AveragedTPForImages + FalsePositive;
                if (res1 == check)
                    return null;

                var res2 = AveragedTPForImages + FalsePositive;
                if (AveragedTPForImages == null || res2 == null)
                    return null;

                return AveragedTPForImages / res2;
            }
        }

        [XmlElement("ACP")]
        public float? AverageConditionalPositive { get; set; }

        [XmlElement("ACN")]
        public float? AverageConditionalNegative { get; set; }

        [XmlElement("ATPFI")]
        public float? AveragedTPForImages { get; set; }

        public void Dispose()
        {
            ConfusionTable?.Dispose();
        }

        private void DeserializeConfusionTable(string value)
        {
            // A null string drops the table, while a string that does not split into exactly four
            // parts leaves the current table in place.
            if (value == null)
            {
                ConfusionTable = null;
                return;
            }

            var splitted = value.Split(';');
            if (splitted.Length != 4)
                return;

            ConfusionTable?.Dispose();
            // Parse failures are caught and ignored, so a malformed number does not surface as an
            // exception from the property setter.
            try
            {
                var tp = long.Parse(splitted[0]);
                var fp = long.Parse(splitted[1]);
                var tn = long.Parse(splitted[2]);
                var fn = long.Parse(splitted[3]);

                ConfusionTable = new ConfusionTable();
                BravaRexKit.SELRIREN.TableOfConfusion_Basic(tp, fp, tn, fn, ConfusionTable);
            }
            catch
            {
            }
        }

        private string SerializeConfusionTable()
        {
            if (ConfusionTable == null)
                return null;

            // The order is TP;FP;TN;FN, the same order DeserializeConfusionTable reads, for
            // example "8;2;85;5".
            return $"{ConfusionTable.TruePositive};{ConfusionTable.FalsePositive};{ConfusionTable.TrueNegative};{ConfusionTable.FalseNegative}";
        }
    }
}
