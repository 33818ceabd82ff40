/*
 * Settings for another anomaly-detection flavor: the same pre-processing and augmentation fields
 * as the other flavor, but with patch size and density in place of translation, complexity and
 * texture.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
  public class Unsupervised2Flavor3 : IFlavor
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

    public string Name => "detect_anomalies_2";

    public float Contrast { get; set; }
    public float MinScale { get; set; } = 100;
    public float MaxScale { get; set; } = 100;

    public float Noise { get; set; } = 2;
    /// <summary>
    /// Defaults 64 and 5 equal the facade's DefaultValue attributes, so change them together.
    /// </summary>
    public int PatchSize { get; set; } = 64;
    public int Density { get; set; } = 5;
  }
}
