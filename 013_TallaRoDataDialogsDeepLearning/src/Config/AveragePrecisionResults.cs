/*
 * Holds average-precision scores. ClassValuePair ties a class name to one score.
 * AveragePrecisionResults keeps a list of such per-class pairs and an optional mean.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    [System.Diagnostics.DebuggerDisplay("Class: {Class} Score: {Value}")]
    public class ClassValuePair
    {
        public string Class { get; set; }

        public double Value { get; set; }

        public ClassValuePair()
        {
        }

        public ClassValuePair(string @class, double value)
        {
            Class = @class;
            Value = value;
        }
    }

    [System.Diagnostics.DebuggerDisplay("Count: {PerClassAveragePrecision.Count} Score: {MeanAveragePrecision}")]
    public class AveragePrecisionResults
    {
        public List<ClassValuePair> PerClassAveragePrecision { get; set; }

        /// <summary>
        /// Null means no mean is available; ComputeScore in TrainingConfigWithObjects then returns
        /// null.
        /// </summary>
        public double? MeanAveragePrecision { get; set; }

        public double GetClassValue(string name)
        {
            // Matching uses exact string equality, and with duplicate names the first pair wins.
            // First throws if no pair matches.
            return PerClassAveragePrecision.First(p => p.Class == name).Value;
        }
    }
}
