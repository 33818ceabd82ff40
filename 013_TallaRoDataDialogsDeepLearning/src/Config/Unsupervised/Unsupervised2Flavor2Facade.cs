/*
 * Wraps an Unsupervised2Flavor2 settings object and its Unsupervised2TrainingConfig parent for
 * display and editing, with attributes giving each property its label, category, declared range,
 * default and MapAs key. Almost every property reads and writes a flavor field directly, so edits
 * land in the shared flavor instance rather than a copy. NetworkType and ModelSize go through the
 * parent instead, and the two raw device values are recomputed from the parent's controller on
 * each read. Those parent-backed members need the two-argument constructor, because the
 * parameterless one leaves parent null.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;
using System;
using System.ComponentModel;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
  public class Unsupervised2Flavor2Facade : CommonTrainingFacade
  {
    private readonly Unsupervised2TrainingConfig parent;
    private readonly Unsupervised2Flavor2 flavor;

    /// <summary>
    /// Passes null to the base and creates a fresh flavor whose initializers supply the starting
    /// values, for example Noise 2 and MaxTranslation 48.
    /// </summary>
    public Unsupervised2Flavor2Facade() : base(null)
    {
      flavor = new Unsupervised2Flavor2();
    }

    /// <summary>
    /// Keeps references to the caller's objects, so setters here change the same flavor and config
    /// that the caller holds.
    /// </summary>
    public Unsupervised2Flavor2Facade(Unsupervised2TrainingConfig parent, Unsupervised2Flavor2 flavor) : base(parent)
    {
      this.parent = parent;
      this.flavor = flavor;
    }


    /// <summary>
    /// Stored on the parent config rather than the flavor, so the choice is shared with anything
    /// else that reads parent.NetworkType.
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
    /// Holds an index chosen from the DeviceNames list; the raw id and type below are derived from
    /// it and are not stored.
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
    /// Asks the parent's controller on every read, so it follows Device immediately; it has no
    /// setter and, unlike the tunable settings, carries no IsParameter mark.
    /// </summary>
    [DefaultValue(0)]
    [MapAs("device_id")]
    public int RawDeviceId => parent.Controller.GetDeviceId(flavor.Device);

    /// <summary>
    /// Same lookup as RawDeviceId, but it returns the device type string under the device key.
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
    /// Per the description, level n divides each side by 2^n: level 3 turns a 1024×768 image into
    /// 128×96.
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
    /// The random angle runs from 0 up to this value, so a value of 0 gives no rotation.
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
    /// The declared ranges of this property and MaxScale meet at 100, so min never exceeds max
    /// within them; the 100/100 defaults give a scale factor of exactly 1.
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
    /// Symmetric range: a value of 10 allows shears anywhere from -10 to +10 degrees.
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
    /// DefaultValue 2 matches the flavor initializer, so keep the two in step. At 2, each channel
    /// moves by up to about 5 of its 255 levels.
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
    /// Only the maximum is set here; the actual kernel size is picked at random from 0 up to it.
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
    /// Default 48 matches the flavor initializer; the declared range is 0 to 1024.
    /// </summary>
    [DefaultValue(48)]
    [AmrType("Integer<0,1024>")]
    [Description("Set to estimated variation of position of the analyzed object. Note that large values are a good solution for texture-like cases but may reduce the model effectiveness on images with large spatial diversity. Small values of max translation increase memory requirements and cause models more sensitive to insufficient training data.")]
    [TranslatedDisplayName("Max Translation")]
    [TranslatedShortDisplayName("Max. Trans")]
    [MapAs("aug.max_translation")]
    [IsParameter]
    public int MaxTranslation
    {
      get
      {
        return flavor.MaxTranslation;
      }
      set
      {
        flavor.MaxTranslation = value;
      }
    }

    /// <summary>
    /// Unlike most settings here, it has no DefaultValue attribute and no category; it maps to
    /// texture_mode.
    /// </summary>
    [Description("Enable algorithm which work best for repetative patterns")]
    [TranslatedDisplayName("Texture")]
    [MapAs("texture_mode")]
    [IsParameter]
    public bool Texture
    {
      get
      {
        return flavor.TextureMode;
      }
      set
      {
        flavor.TextureMode = value;
      }
    }

    /// <summary>
    /// Drives the flavor's FeatureVectorLength, which is (c + 4)² rounded down to a multiple of 16:
    /// the ends of the range give 16 for 1 and 1024 for 28.
    /// </summary>
    [DefaultValue(20)]
    [AmrType("Integer<1,28>")]
    [TranslatedShortDisplayName("Complexity")]
    [Description("Greater values may improve model effectiveness at the expense of memory usage and inference time.")]
    [TranslatedDisplayName("Model Complexity")]
    [MapAs("complexity")]
    [IsParameter]
    public int ModelComplexity
    {
      get
      {
        return flavor.ModelComplexity;
      }
      set
      {
        flavor.ModelComplexity = value;
      }
    }

    /// <summary>
    /// Percentage setting marked IsPercent, like Luminance; it has no DefaultValue attribute, so
    /// its flavor field starts at 0.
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

    /// <summary>
    /// Shows the parent's size estimate in short form, or "-" when none is set; the setter ignores
    /// any value written to it.
    /// </summary>
    [TranslatedDisplayName("Model Size")]
    [Description("Estimated size of output model.")]
    public string ModelSize
    {
      get
      {
        return parent.ModelSize?.ToShortString() ?? "-";
      }
      set
      { }
    }


    /// <summary>
    /// ModelSize is always reported read-only; every other name is answered by the base class's
    /// IsPropertyDisabled check for that name.
    /// </summary>
    public override bool IsPropertyReadonly(string name)
    {
      if (name == nameof(ModelSize))
      {
        return true;
      }
      return base.IsPropertyDisabled(name);
    }
  }
}
