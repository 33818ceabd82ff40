/*
 * Exposes an Unsupervised2Flavor3 settings object and its Unsupervised2TrainingConfig parent as
 * attributed, editable properties, each carrying its label, category, declared range, default and
 * MapAs key. Getters and setters pass straight through to the shared flavor instance. NetworkType
 * lives on the parent, and the raw device id and type are looked up through the parent's
 * controller on each read, so those members need the two-argument constructor. It adds Density and
 * PatchSize, and has no model-size display or read-only override.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;
using System;
using System.ComponentModel;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
  public class Unsupervised2Flavor3Facade : CommonTrainingFacade
  {
    private readonly Unsupervised2TrainingConfig parent;
    private readonly Unsupervised2Flavor3 flavor;

    /// <summary>
    /// Leaves parent null and builds a new flavor whose initializers give PatchSize 64, Density 5,
    /// Noise 2 and both scales 100.
    /// </summary>
    public Unsupervised2Flavor3Facade() : base(null)
    {
      flavor = new Unsupervised2Flavor3();
    }

    /// <summary>
    /// Stores the caller's instances by reference, so edits made through this facade appear in them
    /// directly.
    /// </summary>
    public Unsupervised2Flavor3Facade(Unsupervised2TrainingConfig parent, Unsupervised2Flavor3 flavor) : base(parent)
    {
      this.parent = parent;
      this.flavor = flavor;
    }

    /// <summary>
    /// Read from and written to the parent config, not the flavor.
    /// </summary>
    [DefaultValue(Unsupervised2NetworkType.SimilarityBased)]
    [TranslatedDisplayName("Network Type")]
    [Description("Take into account position of image features (golden template) or ignore it (single class).")]
    [TranslatedShortDisplayName("Type")]
    public Unsupervised2NetworkType NetworkType
    {
      get
      {
        return parent.NetworkType;
      }
      set
      {
        parent.NetworkType = value;
      }
    }

    /// <summary>
    /// Declared range is 1 to 5, with a default of 5 (the top of the range) that matches the flavor
    /// initializer.
    /// </summary>
    [AmrType("Integer<1,5>")]
    [DefaultValue(5)]
    [TranslatedShortDisplayName("Density")]
    [Description("Density")]
    [TranslatedDisplayName("Density")]
    [MapAs("density")]
    [IsParameter]

    public int Density
    {
      get
      {
        return flavor.Density;
      }
      set
      {
        flavor.Density = value;
      }
    }

    /// <summary>
    /// Window side is declared between 32 and 2048; per the description, choose it so a defect plus
    /// some margin fits. For example, 64 covers a defect of 40 with 12 on each side.
    /// </summary>
    [AmrType("Integer<32,2048>")]
    [DefaultValue(64)]
    [TranslatedShortDisplayName("Patch")]
    [Description("The size of an inspection window. Should be large enough to contain potential defects with some margin.")]
    [TranslatedDisplayName("Patch Size")]
    [MapAs("patch_size")]
    [IsParameter]
    public int PatchSize
    {
      get
      {
        return flavor.PatchSize;
      }
      set
      {
        flavor.PatchSize = value;
      }
    }

    /// <summary>
    /// Index stored on the flavor; the raw id and type below translate it through the controller.
    /// </summary>
    [AmrType("Integer<0,INF>")]
    [DefaultValue(0)]
    [Description("On which device training should be performed.")]
    [TranslatedDisplayName("Device")]
    [TranslatedShortDisplayName("Device")]
    [NotInContinuation]
    [DynamicEnumType(nameof(DeviceNames))]

    public int Device
    {
      get
      {
        return flavor.Device;
      }
      set
      {
        flavor.Device = value;
      }
    }

    /// <summary>
    /// Recomputed from the current Device on each read, and it is not marked IsParameter like the
    /// tunable settings.
    /// </summary>
    [DefaultValue(0)]
    [MapAs("device_id")]
    public int RawDeviceId => parent.Controller.GetDeviceId(flavor.Device);

    /// <summary>
    /// Same controller lookup, but it returns the device type string under the device key.
    /// </summary>
    [DefaultValue(0)]
    [MapAs("device")]
    public string RawDeviceType => parent.Controller.GetDeviceType(flavor.Device);


    [TranslatedPropertyCategory("Pre-Processing")]
    [TranslatedDisplayName("Convert to Grayscale")]
    [TranslatedShortDisplayName("To Gray")]
    [Description("The flag used to remove information about color if unwanted.")]
    [MapAs("adv.preproc.to_grayscale")]
    [IsParameter]
    public bool ToGrayscale
    {
      get
      {
        return flavor.ToGrayscale;
      }
      set
      {
        flavor.ToGrayscale = value;
      }
    }

    /// <summary>
    /// Each level halves both sides: level 2 turns 512×512 into 128×128.
    /// </summary>
    [TranslatedPropertyCategory("Pre-Processing")]
    [AmrType("Integer<0, 15>")]
    [DefaultValue(0)]
    [Description("Each level reduces both width and height of the image by a factor of 2.")]
    [TranslatedDisplayName("Downsample")]
    [MapAs("downsample")]
    [IsParameter]
    public int Downsample
    {
      get
      {
        return flavor.Downsample;
      }
      set
      {
        flavor.Downsample = value;
      }
    }


    /// <summary>
    /// Upper bound of a random angle that starts at 0; 180 is the declared maximum.
    /// </summary>
    [AmrType("Real<0,180>")]
    [TranslatedPropertyCategory("Augmentations")]
    [Description("Rotate samples by a random angle between 0 and parameter value.")]
    [TranslatedDisplayName("Rotation Angle [°]")]
    [TranslatedShortDisplayName("Rotations")]
    [MapAs("aug.rotation")]
    [IsParameter]
    public float RotationAngle
    {
      get
      {
        return flavor.RotationAngle;
      }
      set
      {
        flavor.RotationAngle = value;
      }
    }

    /// <summary>
    /// Mirrors samples about the X axis; the left-right flag below mirrors about the Y axis.
    /// </summary>
    [TranslatedPropertyCategory("Augmentations")]
    [TranslatedDisplayName("Flip Up-Down")]
    [TranslatedShortDisplayName("Flip U-D")]
    [Description("Reflect samples along the X axis.")]
    [MapAs("aug.flip.vertical")]
    [IsParameter]
    public bool FlipUpDown
    {
      get
      {
        return flavor.FlipUpDown;
      }
      set
      {
        flavor.FlipUpDown = value;
      }
    }


    [TranslatedPropertyCategory("Augmentations")]
    [TranslatedDisplayName("Flip Left-Right")]
    [TranslatedShortDisplayName("Flip L-R")]
    [Description("Reflect samples along the Y axis.")]
    [MapAs("aug.flip.horizontal")]
    [IsParameter]
    public bool FlipLeftRight
    {
      get
      {
        return flavor.FlipLeftRight;
      }
      set
      {
        flavor.FlipLeftRight = value;
      }
    }

    /// <summary>
    /// The range 50–100 meets MaxScale's 100–200 at 100, which keeps min at or below max inside the
    /// declared ranges.
    /// </summary>
    [AmrType("Real<50,100>")]
    [DefaultValue(100.0f)]
    [TranslatedPropertyCategory("Augmentations")]
    [Description("Minimum value of random scale factor applied to samples.")]
    [TranslatedDisplayName("Minimum Scale [%]")]
    [TranslatedShortDisplayName("Min Scale")]
    [MapAs("aug.scale.min")]
    [IsParameter]
    [IsPercent]
    public float MinScale
    {
      get
      {
        return flavor.MinScale;
      }
      set
      {
        flavor.MinScale = value;
      }
    }

    [AmrType("Real<100,200>")]
    [DefaultValue(100.0f)]
    [TranslatedPropertyCategory("Augmentations")]
    [Description("Maximum value of random scale factor applied to samples.")]
    [TranslatedDisplayName("Maximum Scale [%]")]
    [TranslatedShortDisplayName("Max Scale")]
    [MapAs("aug.scale.max")]
    [IsParameter]
    [IsPercent]
    public float MaxScale
    {
      get
      {
        return flavor.MaxScale;
      }
      set
      {
        flavor.MaxScale = value;
      }
    }

    /// <summary>
    /// A value v allows random shears in [-v, +v] degrees, capped at 45.
    /// </summary>
    [AmrType("Real<0,45>")]
    [TranslatedPropertyCategory("Augmentations")]
    [Description("Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.")]
    [TranslatedDisplayName("Shear Vertical Angle [°]")]
    [TranslatedShortDisplayName("Sher Ver")]
    [MapAs("aug.shear.vertical")]
    [IsParameter]
    public float ShearVerticalAngle
    {
      get
      {
        return flavor.ShearAngleVertical;
      }
      set
      {
        flavor.ShearAngleVertical = value;
      }
    }

    [AmrType("Real<0,45>")]
    [TranslatedPropertyCategory("Augmentations")]
    [Description("Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.")]
    [TranslatedDisplayName("Shear Horizontal Angle [°]")]
    [TranslatedShortDisplayName("Sher Hor")]
    [MapAs("aug.shear.horizontal")]
    [IsParameter]
    public float ShearHorizontalAngle
    {
      get
      {
        return flavor.ShearAngleHorizontal;
      }
      set
      {
        flavor.ShearAngleHorizontal = value;
      }
    }

    /// <summary>
    /// Default 2 must stay equal to the flavor initializer; 2% of 255 is about 5 levels per
    /// channel.
    /// </summary>
    [TranslatedPropertyCategory("Augmentations")]
    [DefaultValue(2.0f)]
    [AmrType("Real<0,50>")]
    [TranslatedDisplayName("Noise [%]")]
    [TranslatedShortDisplayName("Noise")]
    [Description("Modify samples with a uniform noise. Value of each channel and pixel is modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
    [MapAs("aug.noise")]
    [IsParameter]
    public float Noise
    {
      get
      {
        return flavor.Noise;
      }
      set
      {
        flavor.Noise = value;
      }
    }

    /// <summary>
    /// Symmetric brightness change: a value of 10 allows up to about 25 of 255 levels in either
    /// direction.
    /// </summary>
    [TranslatedPropertyCategory("Augmentations")]
    [AmrType("Real<0,50>")]
    [TranslatedDisplayName("Luminance [%]")]
    [TranslatedShortDisplayName("Luminance")]
    [Description("Change brightness of samples by a random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
    [MapAs("aug.brightness")]
    [IsPercent]
    [IsParameter]
    public float Luminance
    {
      get
      {
        return flavor.Luminance;
      }
      set
      {
        flavor.Luminance = value;
      }
    }

    /// <summary>
    /// Sets only the maximum kernel size; each sample draws its size between 0 and this value.
    /// </summary>
    [TranslatedPropertyCategory("Augmentations")]
    [AmrType("Integer<0,50>")]
    [TranslatedDisplayName("Gaussian Blur Kernel Size [px]")]
    [TranslatedShortDisplayName("Blur")]
    [Description("Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.")]
    [MapAs("aug.blur")]
    [IsParameter]
    public int Blur
    {
      get
      {
        return flavor.Blur;
      }
      set
      {
        flavor.Blur = value;
      }
    }

    /// <summary>
    /// Percent setting with no DefaultValue attribute; its flavor field starts at 0.
    /// </summary>
    [TranslatedPropertyCategory("Augmentations")]
    [AmrType("Real<0,50>")]
    [TranslatedDisplayName("Contrast [%]")]
    [MapAs("aug.contrast")]
    [IsParameter]
    [IsPercent]
    public float Contrast
    {
      get
      {
        return flavor.Contrast;
      }
      set
      {
        flavor.Contrast = value;
      }
    }
  }
}
