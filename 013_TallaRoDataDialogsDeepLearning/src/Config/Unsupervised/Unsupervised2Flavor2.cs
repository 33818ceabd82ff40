/*
 * Plain settings object for one anomaly-detection flavor, holding pre-processing, augmentation,
 * device and model-complexity values that its facade reads and writes directly; only the derived
 * feature length is kept out of XML serialization.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using System;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
  public class Unsupervised2Flavor2 : IFlavor
  {
    public bool ToGrayscale { get; set; }
    public int Downsample { get; set; }
    public float RotationAngle { get; set; }
    public bool FlipUpDown { get; set; }
    public bool FlipLeftRight { get; set; }
    public int MinTranslation { get; set; }
    public float ShearAngleVertical { get; set; }
    public float ShearAngleHorizontal { get; set; }
    public float Luminance { get; set; }
    public int Blur { get; set; }
    public int Device { get; set; }

    /// <summary>
    /// Rounds (complexity + 4)² down to a multiple of 16: the default 20 gives 24² = 576, already a
    /// multiple; complexity 1 gives 25, which becomes 16.
    /// </summary>
    [XmlIgnore]
    public int FeatureVectorLength => ((int)Math.Pow(ModelComplexity + 4, 2) / 16) * 16;

    public bool TextureMode { get; set; }

    public string Name => "detect_anomalies_7";

    public float Contrast { get; set; }
    public float MinScale { get; set; } = 100;
    public float MaxScale { get; set; } = 100;

    public float Noise { get; set; } = 2;
    public int MaxTranslation { get; set; } = 48;
    public int ModelComplexity { get; set; } = 20;
  }
}
