/*
 * Exposes the localization flavor's training settings as attributed properties, for editing and
 * for mapping to training parameter names. Every property reads and writes the wrapped flavor
 * directly, so the facade holds no values of its own and each edit lands in the flavor at once.
 * The attributes carry display names, categories, allowed ranges and the MapAs key under which
 * each value is passed on. The two Raw device properties translate the chosen device index through
 * the parent's controller, which is why they need the parent that the parameterless constructor
 * leaves null.
 */
using System.ComponentModel;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Supervised;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectLocalizationFlavor1Facade : CommonTrainingFacade
    {
        /// <summary>
        /// Used only to reach Controller for the Raw device properties.
        /// </summary>
        private readonly ObjectLocalizationTrainingConfig parent;
        /// <summary>
        /// Shared with whoever created the facade; every setter below writes into it.
        /// </summary>
        private readonly ObjectLocalizationFlavor1 flavor;

        /// <summary>
        /// Builds its own flavor with default values, but parent stays null, so reading RawDeviceId
        /// or RawDeviceType on this instance throws NullReferenceException.
        /// </summary>
        public ObjectLocalizationFlavor1Facade() : base(null)
        {
            flavor = new ObjectLocalizationFlavor1();
        }

        public ObjectLocalizationFlavor1Facade(ObjectLocalizationTrainingConfig parent,ObjectLocalizationFlavor1 flavor) : base(parent)
        {
            this.parent = parent;
            this.flavor = flavor;
        }

        /// <summary>
        /// DefaultValue from System.ComponentModel only describes a default; the flavor's field
        /// initializer of 2 is what actually applies, so keep the two in step.
        /// </summary>
        [DefaultValue(2)]
        [AmrType("Integer<1,5>")]
        [IsParameter]
        [Description("Increase to improve results for classes which are distinguishable only by small features.")]
        [TranslatedDisplayName("Detail Level")]
        [TranslatedShortDisplayName("Details")]
        [MapAs("details_level")]
        public int DetailLevel
        {
            get => flavor.DetailLevel;
            set => flavor.DetailLevel = value;
        }

        /// <summary>
        /// Holds a device index; RawDeviceId and RawDeviceType derive the mapped device_id and
        /// device values from it through the parent's controller.
        /// </summary>
        [DefaultValue(0)]
        [DynamicEnumType("DeviceNames")]
        [AmrType("Integer<0,INF>")]
        [Description("On which device training should be performed.")]
        [NotInContinuation]
        [TranslatedDisplayName("Device")]
        [TranslatedShortDisplayName("Device")]
        public int Device
        {
            get => flavor.Device;
            set => flavor.Device = value;
        }

        /// <summary>
        /// Read-only and recomputed on each read, so it follows later changes to Device.
        /// </summary>
        [DefaultValue(0)]
        [NotInContinuation]
        [MapAs("device_id")]
        public int RawDeviceId
        {
            get => parent.Controller.GetDeviceId(flavor.Device);
        }

        [DefaultValue(0)]
        [NotInContinuation]
        [MapAs("device")]
        public string RawDeviceType
        {
            get => parent.Controller.GetDeviceType(flavor.Device);
        }

        [IsParameter]
        [TranslatedDisplayName("Grayscale")]
        [Description("The flag used to remove information about color if unwanted.")]
        [MapAs("adv.preproc.to_grayscale")]
        [TranslatedPropertyCategory("Pre-processing")]
        public bool Grayscale
        {
            // No DefaultValue is declared, so the initial state comes from the flavor alone.
            get => flavor.ToGrayscale;
            set => flavor.ToGrayscale = value;
        }

        [IsParameter]
        [TranslatedDisplayName("Flip Up-Down")]
        [TranslatedShortDisplayName("Flip U-D")]
        [Description("Reflect samples along the X axis.")]
        [MapAs("aug.flip.vertical")]
        [TranslatedPropertyCategory("Augmentations")]
        public bool FlipUpDown
        {
            get => flavor.FlipUpDown;
            set => flavor.FlipUpDown = value;
        }

        [IsParameter]
        [TranslatedDisplayName("Flip Left-Right")]
        [TranslatedShortDisplayName("Flip L-R")]
        [Description("Reflect samples along the Y axis.")]
        [MapAs("aug.flip.horizontal")]
        [TranslatedPropertyCategory("Augmentations")]
        public bool FlipLeftRight
        {
            get => flavor.FlipLeftRight;
            set => flavor.FlipLeftRight = value;
        }

        /// <summary>
        /// The range is 0 to 180 degrees; setting 0 makes the random angle range collapse to 0, so
        /// samples are not rotated.
        /// </summary>
        [IsParameter]
        [AmrType("Real<0,180>")]
        [TranslatedDisplayName("Rotation Angle [°]")]
        [TranslatedShortDisplayName("Rotations")]
        [Description("Rotate samples by a random angle between 0 and parameter value.")]
        [MapAs("aug.rotation")]
        [TranslatedPropertyCategory("Augmentations")]
        public float RotationAngle
        {
            get => flavor.RotationAngle;
            set => flavor.RotationAngle = value;
        }

        /// <summary>
        /// The allowed ranges, 50 to 100 for MinScale and 100 to 200 for MaxScale, meet at 100.
        /// Values within range therefore keep min ≤ max, and the declared default of 100 for both
        /// means no scaling.
        /// </summary>
        [IsParameter]
        [DefaultValue(100.0f)]
        [AmrType("Real<50,100>")]
        [TranslatedDisplayName("Min. Scale [%]")]
        [Description("Minimum value of random scale factor applied to samples.")]
        [MapAs("aug.scale.min")]
        [IsPercent]
        [TranslatedPropertyCategory("Augmentations")]
        public float MinScale
        {
            get => flavor.MinScale;
            set => flavor.MinScale = value;
        }

        [IsParameter]
        [DefaultValue(100.0f)]
        [AmrType("Real<100.0,200.0>")]
        [TranslatedDisplayName("Max. Scale [%]")]
        [Description("Maximum value of random scale factor applied to samples.")]
        [MapAs("aug.scale.max")]
        [IsPercent]
        [TranslatedPropertyCategory("Augmentations")]
        public float MaxScale
        {
            get => flavor.MaxScale;
            set => flavor.MaxScale = value;
        }

        /// <summary>
        /// The shear range is symmetric, so 10 yields angles from -10 to +10 degrees; 0 disables
        /// shearing and is also the flavor's initial value.
        /// </summary>
        [IsParameter]
        [AmrType("Real<0,45.0>")]
        [TranslatedDisplayName("Shear Vertical Angle [°]")]
        [TranslatedShortDisplayName("Sher Ver")]
        [Description("Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.")]
        [MapAs("aug.shear.vertical")]
        [TranslatedPropertyCategory("Augmentations")]
        public float ShearVerticalAngle
        {
            get => flavor.ShearVerticalAngle;
            set => flavor.ShearVerticalAngle = value;
        }

        [IsParameter]
        [AmrType("Real<0,45.0>")]
        [TranslatedDisplayName("Shear Horizontal Angle [°]")]
        [TranslatedShortDisplayName("Sher Hor")]
        [Description("Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.")]
        [MapAs("aug.shear.horizontal")]
        [TranslatedPropertyCategory("Augmentations")]
        public float ShearHorizontalAngle
        {
            get => flavor.ShearHorizontalAngle;
            set => flavor.ShearHorizontalAngle = value;
        }

        /// <summary>
        /// Worked example for the default of 2%: each channel value shifts by up to ±5.1 on the 0
        /// to 255 scale.
        /// </summary>
        [IsParameter]
        [DefaultValue(2.0f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Noise [%]")]
        [TranslatedShortDisplayName("Noise")]
        [Description("Modify samples with a uniform noise. Value of each channel and pixel is " +
            "modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
        [MapAs("aug.noise")]
        [TranslatedPropertyCategory("Augmentations")]
        public float Noise
        {
            get => flavor.Noise;
            set => flavor.Noise = value;
        }

        [IsParameter]
        [DefaultValue(4.0f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Luminance [%]")]
        [MapAs("aug.brightness")]
        [IsPercent]
        [TranslatedPropertyCategory("Augmentations")]
        public float Luminance
        {
            get => flavor.Luminance;
            set => flavor.Luminance = value;
        }

        /// <summary>
        /// The range is 0 to 50 pixels; an upper bound of 0 leaves samples unblurred.
        /// </summary>
        [IsParameter]
        [AmrType("Integer<0,50>")]
        [TranslatedDisplayName("Gaussian Blur Kernel Size [px]")]
        [TranslatedShortDisplayName("Blur")]
        [Description("Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.")]
        [MapAs("aug.blur")]
        [TranslatedPropertyCategory("Augmentations")]
        public int Blur
        {
            get => flavor.Blur;
            set => flavor.Blur = value;
        }

        /// <summary>
        /// One of four stopping conditions, each tagged with a distinct SpecialProperty; it is the
        /// only one that is not nullable, and it must be at least 1.
        /// </summary>
        [IsParameter]
        [StoppingCondition(SpecialProperty.Iterations)]
        [DefaultValue(100)]
        [AmrType("Integer<1,INF>")]
        [TranslatedDisplayName("Iterations")]
        [Description("Maximal number of iterations for current training")]
        [MapAs("iterations")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        public int Iterations
        {
            get => flavor.Iterations;
            set => flavor.Iterations = value;
        }

        /// <summary>
        /// Null is allowed, matching the trailing '?' in its AmrType; otherwise the declared range
        /// is 1 to 30000.
        /// </summary>
        [IsParameter]
        [StoppingCondition(SpecialProperty.NoImprovement)]
        [AmrType("Integer<1,30000>?")]
        [TranslatedDisplayName("Iterations Without Improvement")]
        [Description("The maximal number of consecutive iterations, in which best score was not improved.")]
        [MapAs("stop.stagnant_iterations")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        public int? MaximumIterationsWithoutImprovement
        {
            get => flavor.MaximumIterationsWithoutImprovement;
            set => flavor.MaximumIterationsWithoutImprovement = value;
        }

        /// <summary>
        /// Kept in minutes, while the MapAs key names seconds; the ScaleInt factor of 60 equals
        /// seconds per minute, so 30 minutes correspond to 1800 seconds.
        /// </summary>
        [IsParameter]
        [StoppingCondition(SpecialProperty.Time)]
        [ScaleInt(60)]
        [AmrType("Integer<1,INF>?")]
        [TranslatedDisplayName("Training Time")]
        [TranslatedShortDisplayName("Time")]
        [Description("The maximum time allowed for training, in minutes.")]
        [MapAs("stop.training_time_s")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        public int? MaximumTimeInMinutes
        {
            get => flavor.MaximumTimeInMinutes;
            set => flavor.MaximumTimeInMinutes = value;
        }

        /// <summary>
        /// Given on a 0 to 100 scale, and nullable like the other optional stopping conditions.
        /// </summary>
        [IsParameter]
        [StoppingCondition(SpecialProperty.ValidationAccuracy)]
        [AmrType("Real<0,100>?")]
        [TranslatedDisplayName("Validation Accuracy")]
        [Description("Validation score which is good enough to stop the training.")]
        [MapAs("stop.validation_value")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        public float? TargetValidationScore
        {
            get => flavor.TargetValidationScore;
            set => flavor.TargetValidationScore = value;
        }
    }
}
