using pbr = global::Google.Protobuf.Reflection;

namespace Locomotive.CommunicationProtocol {

  /// <summary>Enumeration of available branch types</summary>
  public enum BranchType {
    /// <summary>No branch type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_BRANCH_TYPE")] UnspecifiedBranchType = 0,
    /// <summary>Trunk</summary>
    [pbr::OriginalName("TRUNK")] Trunk = 1,
    /// <summary>Release</summary>
    [pbr::OriginalName("RELEASE")] Release = 2,
  }

  /// <summary>Enumeration of available revision types</summary>
  public enum RevisionType {
    /// <summary>No stage specified</summary>
    [pbr::OriginalName("UNSPECIFIED_REVISION_TYPE")] UnspecifiedRevisionType = 0,
    /// <summary>Stable</summary>
    [pbr::OriginalName("STABLE")] Stable = 1,
    /// <summary>Beta</summary>
    [pbr::OriginalName("BETA")] Beta = 2,
  }

  /// <summary>Enumeration of available platform types</summary>
  public enum PlatformType {
    /// <summary>No platform type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_PLATFORM_TYPE")] UnspecifiedPlatformType = 0,
    /// <summary>GPU</summary>
    [pbr::OriginalName("GPU")] Gpu = 1,
    /// <summary>CPU</summary>
    [pbr::OriginalName("CPU")] Cpu = 2,
  }

  /// <summary>Enumeration of available model types</summary>
  public enum ModelType {
    /// <summary>No model type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_MODEL_TYPE")] UnspecifiedModelType = 0,
    /// <summary>Feature detection</summary>
    [pbr::OriginalName("FEATURE_DETECTION")] FeatureDetection = 1,
    /// <summary>Anomaly detection</summary>
    [pbr::OriginalName("ANOMALY_DETECTION")] AnomalyDetection = 2,
    /// <summary>Object classification</summary>
    [pbr::OriginalName("OBJECT_CLASSIFICATION")] ObjectClassification = 3,
    /// <summary>Instance segmentation</summary>
    [pbr::OriginalName("INSTANCE_SEGMENTATION")] InstanceSegmentation = 4,
    /// <summary>Point location</summary>
    [pbr::OriginalName("POINT_LOCATION")] PointLocation = 5,
    /// <summary>Object location</summary>
    [pbr::OriginalName("OBJECT_LOCATION")] ObjectLocation = 6,
    /// <summary>Character recognition</summary>
    [pbr::OriginalName("CHARACTER_RECOGNITION")] CharacterRecognition = 7,
  }

  /// <summary>Enumeration of available ways to launch a server</summary>
  public enum ServerLaunchType {
    /// <summary>No server launch type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_SERVER_LAUNCH_TYPE")] UnspecifiedServerLaunchType = 0,
    /// <summary>Run from a Python script</summary>
    [pbr::OriginalName("PYTHON_SCRIPT")] PythonScript = 1,
    /// <summary>Run from a frozen executable</summary>
    [pbr::OriginalName("FROZEN_EXECUTABLE")] FrozenExecutable = 2,
  }

  /// <summary>Enumeration of available feature detection flavours</summary>
  public enum FeatureDetectionFlavourType {
    /// <summary>No feature detection flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_DETECT_FEATURE_FLAVOUR_TYPE")] UnspecifiedDetectFeatureFlavourType = 0,
    /// <summary>Feature detection 1 flavour</summary>
    [pbr::OriginalName("DETECT_FEATURE_1")] DetectFeature1 = 1,
  }

  /// <summary>Enumeration of available anomaly detection flavours</summary>
  public enum AnomalyDetectionFlavourType {
    /// <summary>No anomaly detection flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_DETECT_ANOMALIES_FLAVOUR_TYPE")] UnspecifiedDetectAnomaliesFlavourType = 0,
    /// <summary>Anomaly detection 1 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_1")] DetectAnomalies1 = 1,
    /// <summary>Anomaly detection 2 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_2")] DetectAnomalies2 = 2,
    /// <summary>Anomaly detection 3 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_3")] DetectAnomalies3 = 3,
    /// <summary>Anomaly detection 4 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_4")] DetectAnomalies4 = 4,
    /// <summary>Anomaly detection 5 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_5")] DetectAnomalies5 = 5,
    /// <summary>Anomaly detection 6 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_6")] DetectAnomalies6 = 6,
    /// <summary>Anomaly detection 7 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_7")] DetectAnomalies7 = 7,
    /// <summary>Anomaly detection 8 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_8")] DetectAnomalies8 = 8,
    /// <summary>Anomaly detection 9 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_9")] DetectAnomalies9 = 9,
    /// <summary>Anomaly detection 10 flavour</summary>
    [pbr::OriginalName("DETECT_ANOMALIES_10")] DetectAnomalies10 = 10,
  }

  /// <summary>Enumeration of available object classification flavours</summary>
  public enum ObjectClassificationFlavourType {
    /// <summary>No object classification flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_CLASSIFY_OBJECT_FLAVOUR_TYPE")] UnspecifiedClassifyObjectFlavourType = 0,
    /// <summary>Object classification 1 flavour</summary>
    [pbr::OriginalName("CLASSIFY_OBJECT_1")] ClassifyObject1 = 1,
  }

  /// <summary>Enumeration of available instance segmentation flavours</summary>
  public enum InstanceSegmentationFlavourType {
    /// <summary>No instance segmentation flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_SEGMENT_INSTANCE_FLAVOUR_TYPE")] UnspecifiedSegmentInstanceFlavourType = 0,
    /// <summary>Instance segmentation 1 flavour</summary>
    [pbr::OriginalName("SEGMENT_INSTANCE_1")] SegmentInstance1 = 1,
  }

  /// <summary>Enumeration of available character recognition flavours</summary>
  public enum CharacterRecognitionFlavourType {
    /// <summary>No character recognition flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_RECOGNITE_CHARACTER_FLAVOUR_TYPE")] UnspecifiedRecogniteCharacterFlavourType = 0,
    /// <summary>Character recognition 1 flavour</summary>
    [pbr::OriginalName("RECOGNITE_CHARACTER_1")] RecogniteCharacter1 = 1,
  }

  /// <summary>Enumeration of available get best model filters</summary>
  public enum InferStatType {
    /// <summary>No filter specified</summary>
    [pbr::OriginalName("UNSPECIFIED_INFER_STAT")] UnspecifiedInferStat = 0,
    /// <summary>Models with the highest validation inference stat</summary>
    [pbr::OriginalName("VALID_INFER_STAT")] ValidInferStat = 1,
    /// <summary>Models with the highest train inference stat</summary>
    [pbr::OriginalName("TRAIN_INFER_STAT")] TrainInferStat = 2,
    /// <summary>Models with the highest train and validation infer stats</summary>
    [pbr::OriginalName("TRAIN_AND_VALID_INFER_STAT")] TrainAndValidInferStat = 3,
    /// <summary>Models with the highest test inference stats</summary>
    [pbr::OriginalName("TEST_INFER_STATS")] TestInferStats = 4,
  }

  /// <summary>Enumeration of training stop reasons</summary>
  public enum TrainingStopReason {
    /// <summary>Unspecified reason</summary>
    [pbr::OriginalName("UNSPECIFIED")] Unspecified = 0,
    /// <summary>User interrupted training</summary>
    [pbr::OriginalName("INTERRUPTED")] Interrupted = 1,
    /// <summary>Reached max number of iterations</summary>
    [pbr::OriginalName("ITERATION_COUNT")] IterationCount = 2,
    /// <summary>Reached training time limit</summary>
    [pbr::OriginalName("ELAPSED_TIME")] ElapsedTime = 3,
    /// <summary>Validation score has remained stable for a specified number of iterations</summary>
    [pbr::OriginalName("VALIDATION_SCORE")] ValidationScore = 4,
    /// <summary>Stagnation</summary>
    [pbr::OriginalName("STAGNATION")] Stagnation = 5,
  }

  /// <summary>Enumeration of available sample sets</summary>
  public enum SampleSet {
    /// <summary>No sample set specified</summary>
    [pbr::OriginalName("UNSPECIFIED_SAMPLE_SET")] UnspecifiedSampleSet = 0,
    /// <summary>Training sample set</summary>
    [pbr::OriginalName("TRAIN")] Train = 1,
    /// <summary>Validation sample set</summary>
    [pbr::OriginalName("VALIDATION")] Validation = 2,
  }

  /// <summary>Enumeration of available point location flavours</summary>
  public enum PointLocationFlavourType {
    /// <summary>No point location flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_LOCATE_POINTS_FLAVOUR_TYPE")] UnspecifiedLocatePointsFlavourType = 0,
    /// <summary>Point location 1 flavour</summary>
    [pbr::OriginalName("LOCATE_POINTS_1")] LocatePoints1 = 1,
  }

  /// <summary>Enumeration of available object location flavours</summary>
  public enum ObjectLocationFlavourType {
    /// <summary>No object location flavour type specified</summary>
    [pbr::OriginalName("UNSPECIFIED_LOCATE_OBJECTS_FLAVOUR_TYPE")] UnspecifiedLocateObjectsFlavourType = 0,
    /// <summary>Object location 1 flavour</summary>
    [pbr::OriginalName("LOCATE_OBJECTS_1")] LocateObjects1 = 1,
  }
}
