/*
 * Defines the point-localization flavor, which adds network depth, feature size and contrast to
 * the common settings, and a facade that exposes each setting as an annotated property. Each
 * facade property reads and writes straight through to the wrapped flavor object, so the flavor
 * holds all the values and the facade keeps only its parent link. The attributes attach display
 * text, value types, mapping keys and categories to each property for code that reads them.
 * Changing FeatureSize or Downsample also asks the parent's controller to refresh
 * algorithm-specific settings, and the two Raw device properties ask the controller to translate
 * the chosen device index.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using BravaRex.Amr;
using ZENLEVIO.Controls;
using System.ComponentModel;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.PointLocalization
{
    public class PointLocalizationFlavor1 : CommonFlavor
    {
        /// <summary>
        /// Fixed per flavor type; the base class leaves Name abstract, so every flavor must supply
        /// one.
        /// </summary>
        public override string Name => "locate_points_1";

        /// <summary>
        /// These defaults must match the DefaultValue attributes on the facade (3 and 16);
        /// DefaultValueAttribute is only metadata and does not set these values.
        /// </summary>
        public int NetworkDepth { get; set; } = 3;

        public int FeatureSize { get; set; } = 16;

        /// <summary>
        /// Contrast has no initializer, so it starts at 0.
        /// </summary>
        public float Contrast { get; set; }
    }

    public class PointLocalizationFlavor1Facade : CommonTrainingFacade
    {
        /// <summary>
        /// Null when the parameterless constructor is used; FeatureSize and Downsample then skip
        /// the controller refresh.
        /// </summary>
        private readonly PointLocalizationTrainingConfig parent;

        /// <summary>
        /// The one store behind every facade property; nothing is copied, so each change lands
        /// directly in the flavor object that was passed in.
        /// </summary>
        private PointLocalizationFlavor1 flavor;

        /// <summary>
        /// Builds a standalone facade with a fresh default flavor and no parent, passing null to
        /// the base.
        /// </summary>
        public PointLocalizationFlavor1Facade()
            : base(null)
        {
            flavor = new PointLocalizationFlavor1();
        }

        /// <summary>
        /// Wraps an existing flavor, so edits made through this facade appear in that same
        /// instance, and keeps the parent for controller calls.
        /// </summary>
        public PointLocalizationFlavor1Facade(PointLocalizationTrainingConfig parent, PointLocalizationFlavor1 flavor1)
            : base(parent)
        {
            this.parent = parent;

            flavor = flavor1;
        }

        /// <summary>
        /// NetworkDepth is marked NotInContinuation, like the device properties; the setter does
        /// not check the AmrType range, so any int reaches the flavor.
        /// </summary>
        [AmrType("Integer<1,5>")]
        [DefaultValue(3)]
        [TranslatedDisplayName("Network Depth")]
        [TranslatedShortDisplayName("Depth")]
        [Description("The size of network's internal memory. Use higher depth for images containing more complex patterns or higher variety of objects.")]
        [MapAs("network_depth")]
        [IsParameter]
        [NotInContinuation]
        public int NetworkDepth
        {
            get
            {
                return flavor.NetworkDepth;
            }
            set
            {
                flavor.NetworkDepth = value;
            }
        }

        [AmrType("Integer<8,2048,8>")]
        [DefaultValue(16)]
        [TranslatedDisplayName("Feature Size")]
        [TranslatedShortDisplayName("Feature")]
        [Description("The size of an object or characteristic region surrounding a point.")]
        [MapAs("adv.feature_size")]
        [IsParameter]
        public int FeatureSize
        {
            get
            {
                return flavor.FeatureSize;
            }
            set
            {
                flavor.FeatureSize = value;
                // Once the new value is stored, the parent's controller is told to refresh its
                // algorithm-specific settings; without a parent the refresh is skipped.
                parent?.Controller.UpdateAlgorithmSpecificSettings();
            }
        }

        /// <summary>
        /// Stores a device index picked from the list named by DynamicEnumType; the raw id and type
        /// sent under device_id and device are derived from it below.
        /// </summary>
        [DefaultValue(0)]
        [AmrType("Integer<0,INF>")]
        [Description("On which device training should be performed.")]
        [TranslatedDisplayName("Device")]
        [TranslatedShortDisplayName("Device")]
        [NotInContinuation]
        [DynamicEnumType("DeviceNames")]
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
        /// There is no setter: the id is recomputed from Device on every read by asking the
        /// parent's controller, so this needs a facade built with a parent.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device_id")]
        [NotInContinuation]
        public int RawDeviceId
        {
            get
            {
                return parent.Controller.GetDeviceId(flavor.Device);
            }
        }

        /// <summary>
        /// Works like RawDeviceId but returns the controller's device type string for the stored
        /// Device index.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device")]
        [NotInContinuation]
        public string RawDeviceType
        {
            get
            {
                return parent.Controller.GetDeviceType(flavor.Device);
            }
        }

        #region Pre-Processing

        /// <summary>
        /// Only stored; no controller refresh follows, unlike Downsample in the same category.
        /// </summary>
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

        [TranslatedPropertyCategory("Pre-Processing")]
        [AmrType("Integer<0, 15>")]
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
                // Like FeatureSize, a change here triggers a controller refresh. Each level halves
                // width and height, so level 3 turns a 1024×768 image into 128×96.
                parent?.Controller.UpdateAlgorithmSpecificSettings();
            }
        }

        #endregion

        #region Augmentations

        /// <summary>
        /// The augmentation setters only store values; none of them checks its AmrType range or
        /// notifies the controller.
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
        [Description("Reflect samples along the X axis.")]
        [TranslatedShortDisplayName("Flip U-D")]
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
        
        [AmrType("Integer<0,50>")]
        [TranslatedPropertyCategory("Augmentations")]
        [Description("Translate samples by a random shift, defined as a percentage (between -ParameterValue and +ParameterValue) of the tile or image size. Works independently in both X and Y dimensions.")]
        [TranslatedDisplayName("Relative Translation [%]")]
        [TranslatedShortDisplayName("Translations")]
        [MapAs("aug.translation")]
        [IsParameter]
        public int Translation
        {
            get
            {
                return flavor.Translation;
            }
            set
            {
                flavor.Translation = value;
            }
        }

        /// <summary>
        /// Scale bounds are percentages that default to 100. MinScale's range ends at 100 and
        /// MaxScale's starts there, and neither setter compares its value with the other bound.
        /// </summary>
        [AmrType("Real<50,100>")]
        [DefaultValue(100.0f)]
        [TranslatedPropertyCategory("Augmentations")]
        [Description("Minimum value of random scale factor applied to samples.")]
        [TranslatedDisplayName("Minimum Scale [%]")]
        [TranslatedShortDisplayName("Min Scale")]
        [IsPercent]
        [MapAs("aug.scale.min")]
        [IsParameter]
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
        [IsPercent]
        [IsParameter]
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
        /// The facade and the flavor name this value differently (ShearVerticalAngle and
        /// ShearAngleVertical); only this getter and setter connect them, and the same holds for
        /// the horizontal shear.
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
        /// The DefaultValue of 2.0 mirrors the flavor's initializer of 2, and Luminance's 4.0
        /// mirrors its 4; keep each pair in step.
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
        [DefaultValue(4.0f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Luminance [%]")]
        [Description("Change brightness of samples by a random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
        [TranslatedShortDisplayName("Luminance")]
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
        /// Contrast has no DefaultValue attribute; its flavor field starts at 0.
        /// </summary>
        [AmrType("Real<0,50>")]
        [TranslatedPropertyCategory("Augmentations")]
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

        #endregion

        #region Stopping Conditions

        /// <summary>
        /// Each stopping-condition property is tagged with the special property it represents;
        /// Iterations is the only non-nullable one, so it always holds a value, 100 by default.
        /// </summary>
        [DefaultValue(100)]
        [AmrType("Integer<1,30000>")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("The maximal number of iterations during training.")]
        [TranslatedDisplayName("Iterations Count")]
        [TranslatedShortDisplayName("Iterations")]
        [MapAs("iterations")]
        [StoppingCondition(SpecialProperty.Iterations)]
        [IsParameter]
        public int Iterations
        {
            get
            {
                return flavor.Iterations;
            }
            set
            {
                flavor.Iterations = value;
            }
        }

        /// <summary>
        /// Null leaves this limit unset in the flavor; the setter passes null through unchanged.
        /// </summary>
        [AmrType("Integer<1,30000>?")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("The maximal number of consecutive iterations, in which best score was not improved.")]
        [TranslatedDisplayName("Iterations Without Improvement")]
        [MapAs("stop.stagnant_iterations")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.IterationsWithoutImprovement)]
        public int? MaximumIterationsWithoutImprovement
        {
            get
            {
                return flavor.MaximumIterationsWithoutImprovement;
            }
            set
            {
                flavor.MaximumIterationsWithoutImprovement = value;
            }
        }

        /// <summary>
        /// The value is stored in minutes, while the MapAs key ends in _s and ScaleInt holds 60;
        /// this property does no conversion itself, and at that factor 30 minutes corresponds to
        /// 1800 seconds.
        /// </summary>
        [AmrType("Integer<1,30000>?")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("The maximum time allowed for training, in minutes.")]
        [TranslatedDisplayName("Time [minutes]")]
        [IsParameter]
        [ScaleInt(60)]
        [MapAs("stop.training_time_s")]
        [StoppingCondition(SpecialProperty.TrainingTime)]
        public int? MaximumTimeInMinutes
        {
            get
            {
                return flavor.MaximumTimeInMinutes;
            }
            set
            {
                flavor.MaximumTimeInMinutes = value;
            }
        }

        /// <summary>
        /// A nullable float; null means no target score is set, and the setter stores the value
        /// without checking its range.
        /// </summary>
        [AmrType("Real<0,1,0.001>?")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("Validation score which is good enough to stop the training.")]
        [TranslatedDisplayName("Validation Error")]
        [StoppingCondition(SpecialProperty.ValidationScore)]
        [MapAs("stop.validation_value")]
        [IsParameter]
        public float? TargetValidationScore
        {
            get
            {
                return flavor.TargetValidationScore;
            }
            set
            {
                flavor.TargetValidationScore = value;
            }
        }

        #endregion
    }
}
