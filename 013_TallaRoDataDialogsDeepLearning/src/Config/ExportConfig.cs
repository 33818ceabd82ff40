/*
 * Describes, as Newtonsoft.Json-serializable classes, the metadata of an exported model package.
 * It holds the referenced state and model file names, format version, model type and flavour, and
 * model parameters as name/value string pairs. It also holds the Zillin project and dataset ids,
 * training progress and results, and one record per image. Each JsonProperty attribute fixes the
 * JSON key, so renaming a C# property leaves the file format alone, but changing an attribute
 * string does not. Collections and nested objects start out non-null, so a freshly built instance
 * serializes as empty arrays and objects rather than nulls.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    class ExportConfig
    {
        /// <summary>
        /// A single model parameter; both the name and the value are kept as strings, whatever the
        /// parameter's real type.
        /// </summary>
        public class Parameter
        {
            [JsonProperty("name")] public string Name { get; set; }
            [JsonProperty("value")] public string Value { get; set; }
        }

        public class ZillinData
        {
            [JsonProperty("project_id")] public string ProjectId { get; set; }
            [JsonProperty("project_name")] public string ProjectName { get; set; }
            [JsonProperty("dataset_ids")] public List<string> DataSets { get; set; }
        }

        public class TrainingProgress
        {
            /// <summary>
            /// Starts as an empty array, so serializing before any training data is set writes []
            /// instead of null.
            /// </summary>
            [JsonProperty("loss")] public float[] Loss { get; set; } = new float[0];
            [JsonProperty("trainMetric")] public float[] Metric { get; set; } = new float[0];
            [JsonProperty("validationMetric")] public float[] ValidationMetric { get; set; } = new float[0];
            [JsonProperty("iteration")] public int[] Iterations { get; set; } = new int[0];
        }

        public class TrainingResults
        {
            /// <summary>
            /// Maps a result name to any JSON value, since values are typed object; there is one
            /// dictionary per data split, plus one for all data.
            /// </summary>
            [JsonProperty("train")] public Dictionary<string, object> Training { get; set; } = new Dictionary<string, object>();
            [JsonProperty("validation")] public Dictionary<string, object> Validation { get; set; } = new Dictionary<string, object>();
            [JsonProperty("test")] public Dictionary<string, object> Test { get; set; } = new Dictionary<string, object>();
            [JsonProperty("all")] public Dictionary<string, object> All { get; set; } = new Dictionary<string, object>();
        }

        public class TrainingMetrics
        {
            [JsonProperty("progress_train")] public TrainingProgress Progress { get; set; } = new TrainingProgress();
            [JsonProperty("results")] public TrainingResults Results { get; set; } = new TrainingResults();
        }

        public class Image
        {
            /// <summary>
            /// Written under name_in_package, kept apart from Name, which is written under the
            /// plain name key.
            /// </summary>
            [JsonProperty("name_in_package")] public string FileName { get; set; }
            [JsonProperty("name")] public string Name { get; set; }
            [JsonProperty("set")] public string Set { get; set; }
            [JsonProperty("data_set")] public string DataSet { get; set; }
            [JsonProperty("id")] public string Id { get; set; }
            [JsonProperty("storage_id")] public string StorageId { get; set; }
            /// <summary>
            /// The internal setters stop code outside this assembly from replacing the
            /// dictionaries, though that code can still add or change entries.
            /// </summary>
            [JsonProperty("annotations")] public Dictionary<string, object> Annotations { get; internal set; } = new Dictionary<string, object>();
            [JsonProperty("results")] public Dictionary<string, object> Results { get; internal set; } = new Dictionary<string, object>();
        }

        [JsonProperty("service_state")] public string ServiceStateFile { get; set; }
        [JsonProperty("weaver_model")] public string WeaverModelFile { get; set; }
        [JsonProperty("format_version")] public string FormatVersion { get; set; }
        [JsonProperty("model_type")] public string ModelType { get; set; }
        [JsonProperty("model_flavour")] public string ModelFlavour { get; set; }

        [JsonProperty("model_parameters")] public List<Parameter> Parameters { get; set; } = new List<Parameter>();
        [JsonProperty("zillin")] public ZillinData Zillin { get; set; } = new ZillinData();
        [JsonProperty("metrics")] public TrainingMetrics Metrics { get; set; } = new TrainingMetrics();
        [JsonProperty("images")] public List<Image> Images { get; set; } = new List<Image>();
        /// <summary>
        /// Static, so Newtonsoft.Json does not write it as part of an instance.
        /// </summary>
        public static string Version = "1.0.0";
    }
}
