/*
 * Exposes the settings of a second anomaly-detection training variant to a property editor and a
 * parameter mapping. UnsupervisedFlavor1Facade forwards each editable property to an
 * UnsupervisedFlavor1 value object. Beyond the shared pre-processing and augmentation settings, it
 * adds Density, FeatureSize and nullable stopping conditions. It also adds a device selection that
 * the parent config's Controller turns into the mapped device_id and device values. Whether a
 * property is shown is decided first by the parent config and only then by the base facade. The
 * raw device members and IsPropertyVisible both go through parent, so they depend on the
 * two-argument constructor.
 */
using System.ComponentModel;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    /// <summary>
    /// Stores nothing itself; the parent is used for device translation and property visibility
    /// rather than to back a forwarded property.
    /// </summary>
    public class UnsupervisedFlavor1Facade : CommonTrainingFacade
    {
        private readonly UnsupervisedTrainingConfig parent;
        private readonly UnsupervisedFlavor1 flavor;

        /// <summary>
        /// Leaves parent null and builds a fresh flavor, so the flavor-backed properties work, but
        /// members that call through parent have no config to reach.
        /// </summary>
        public UnsupervisedFlavor1Facade() : base(null)
        {
            flavor = new UnsupervisedFlavor1();
        }

        /// <summary>
        /// Keeps references to the given objects, so edits land directly in the caller's flavor and
        /// parent.
        /// </summary>
        public UnsupervisedFlavor1Facade(UnsupervisedTrainingConfig parent, UnsupervisedFlavor1 flavor) : base(parent)
        {
            this.parent = parent;
            this.flavor = flavor;
        }

        /// <summary>
        /// Declared range is 1 to 5; the flavor initializer also starts at 2.
        /// </summary>
        [DefaultValue(2)]
        [Description("The higher density the more precise heatmaps but longer execution time.")]
        [TranslatedDisplayName("Sampling Density")]
        [TranslatedShortDisplayName("Density")]
        [MapAs("density")]
        [AmrType("Integer<1,5>")]
        [IsParameter]
        public int Density
        {
            get { return flavor.Density; }
            set { flavor.Density = value; }
        }

        /// <summary>
        /// Starts at 64, the bottom of its declared range, both in the attribute and in the flavor
        /// initializer.
        /// </summary>
        [AmrType("Integer<64,2048,2>")]
        [Description("The size of an inspection window. Should be large enough to contain potential defects with some margin.")]
        [TranslatedDisplayName("Feature Size")]
        [TranslatedShortDisplayName("Feature")]
        [DefaultValue(64)]
        [MapAs("patch_size")]
        [IsParameter]
        public int FeatureSize
        {
            get { return flavor.FeatureSize; }
            set { flavor.FeatureSize = value; }
        }

        /// <summary>
        /// Holds only the user's selection and has no MapAs key; the mapped device values come from
        /// RawDeviceId and RawDeviceType, which both derive from this number.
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
            get { return flavor.Device; }
            set { flavor.Device = value; }
        }

        /// <summary>
        /// Read-only and recomputed on each read by passing the selected Device to the parent's
        /// controller, so changing Device changes the mapped device_id without a separate write.
        /// </summary>
        [DefaultValue(0)]
        [NotInContinuation]
        [MapAs("device_id")]
        public int RawDeviceId => parent.Controller.GetDeviceId(flavor.Device);

        /// <summary>
        /// Makes the same lookup as RawDeviceId but yields a type string under the device key; both
        /// read one Device value, so they stay in step.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device")]
        [NotInContinuation]
        public string RawDeviceType => parent.Controller.GetDeviceType(flavor.Device);

        #region Preprocessing

        /// <summary>
        /// The flavor's bool starts false, so colour is kept unless this is set.
        /// </summary>
        [TranslatedPropertyCategory("Pre-Processing")]
        [TranslatedDisplayName("Convert to Grayscale")]
        [TranslatedShortDisplayName("To Gray")]
        [Description("The flag used to remove information about color if unwanted.")]
        [MapAs("adv.preproc.to_grayscale")]
        [IsParameter]
        public bool ToGrayscale
        {
            get { return flavor.ToGrayscale; }
            set { flavor.ToGrayscale = value; }
        }


        /// <summary>
        /// Each level halves both sides, so level 3 turns a 512×512 image into 64×64.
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
            get { return flavor.Downsample; }
            set { flavor.Downsample = value; }
        }

        #endregion

        #region Augmentations

        /// <summary>
        /// The angle is drawn between 0 and this value; the flavor's starting value 0 allows no
        /// rotation.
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
            get { return flavor.RotationAngle; }
            set { flavor.RotationAngle = value; }
        }


        /// <summary>
        /// The flavor's bool starts false, so this flip is off until set; Flip Left-Right below
        /// works the same way.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Flip Up-Down")]
        [TranslatedShortDisplayName("Flip U-D")]
        [Description("Reflect samples along the X axis.")]
        [MapAs("aug.flip.vertical")]
        [IsParameter]
        public bool FlipUpDown
        {
            get { return flavor.FlipUpDown; }
            set { flavor.FlipUpDown = value; }
        }

        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Flip Left-Right")]
        [TranslatedShortDisplayName("Flip L-R")]
        [Description("Reflect samples along the Y axis.")]
        [MapAs("aug.flip.horizontal")]
        [IsParameter]
        public bool FlipLeftRight
        {
            get { return flavor.FlipLeftRight; }
            set { flavor.FlipLeftRight = value; }
        }

        /// <summary>
        /// The ranges, 50–100 here and 100–200 for the maximum, keep the minimum at or below the
        /// maximum; both start at 100, giving a scale factor of exactly 1.
        /// </summary>
        [AmrType("Real<50,100>")]
        [DefaultValue(100f)]
        [TranslatedPropertyCategory("Augmentations")]
        [Description("Minimum value of random scale factor applied to samples.")]
        [TranslatedDisplayName("Minimum Scale [%]")]
        [TranslatedShortDisplayName("Min Scale")]
        [MapAs("aug.scale.min")]
        [IsParameter]
        [IsPercent]
        public float MinScale
        {
            get { return flavor.MinScale; }
            set { flavor.MinScale = value; }
        }

        /// <summary>
        /// Paired with MinScale, 90 and 110 would allow factors from 0.9 to 1.1.
        /// </summary>
        [AmrType("Real<100,200>")]
        [DefaultValue(100f)]
        [TranslatedPropertyCategory("Augmentations")]
        [Description("Maximum value of random scale factor applied to samples.")]
        [TranslatedDisplayName("Maximum Scale [%]")]
        [TranslatedShortDisplayName("Max Scale")]
        [MapAs("aug.scale.max")]
        [IsPercent]
        [IsParameter]
        public float MaxScale
        {
            get { return flavor.MaxScale; }
            set { flavor.MaxScale = value; }
        }

        /// <summary>
        /// The angle is symmetric, so 15 allows −15 to +15 degrees; the facade name reorders the
        /// words of the flavor's ShearAngleVertical.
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
            get { return flavor.ShearAngleVertical; }
            set { flavor.ShearAngleVertical = value; }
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
            get { return flavor.ShearAngleHorizontal; }
            set { flavor.ShearAngleHorizontal = value; }
        }

        /// <summary>
        /// At the default 2 percent of 0–255, each channel value can move by up to about ±5.1.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(2f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Noise [%]")]
        [TranslatedShortDisplayName("Noise")]
        [Description("Modify samples with a uniform noise. Value of each channel and pixel is modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
        [MapAs("aug.noise")]
        [IsParameter]
        public float Noise
        {
            get { return flavor.Noise; }
            set { flavor.Noise = value; }
        }

        /// <summary>
        /// At the default 4 percent, brightness shifts by up to about ±10.2 on the 0–255 scale.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(4f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Luminance [%]")]
        [TranslatedShortDisplayName("Luminance")]
        [Description("Change brightness of samples by a random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
        [MapAs("aug.brightness")]
        [IsPercent]
        [IsParameter]
        public float Luminance
        {
            get { return flavor.Luminance; }
            set { flavor.Luminance = value; }
        }

        /// <summary>
        /// Has no DefaultValue attribute; the flavor starts it at 0.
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
            get { return flavor.Blur; }
            set { flavor.Blur = value; }
        }

        #endregion

        #region Stopping conditions

        /// <summary>
        /// The only stopping condition that is not nullable; it is at least 1, and the attribute
        /// and the flavor both start it at 100.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [TranslatedDisplayName("Iterations")]
        [DefaultValue(100)]
        [AmrType("Integer<1,INF>")]
        [Description("Maximal number of iterations for current training")]
        [MapAs("iterations")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.Iterations)]
        public int Iterations
        {
            get { return flavor.Iterations; }
            set { flavor.Iterations = value; }
        }

        /// <summary>
        /// Nullable, so null leaves this stop unset; when set, the declared range is 1 to 30000.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("The maximal number of consecutive iterations, in which best score was not improved.")]
        [TranslatedDisplayName("Iterations Without Improvement")]
        [MapAs("stop.stagnant_iterations")]
        [StoppingCondition(SpecialProperty.IterationsWithnoValidationScoreProgress)]
        [AmrType("Integer<1,30000>?")]
        [IsParameter]
        public int? MaximumIterationsWithoutImprovement
        {
            get { return flavor.MaximumIterationsWithoutImprovement; }
            set { flavor.MaximumIterationsWithoutImprovement = value; }
        }

        /// <summary>
        /// Entered in minutes, while the mapped key names seconds; ScaleInt(60) declares the factor
        /// between the two, as in 5 minutes and 300 seconds.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("The maximum time allowed for training, in minutes.")]
        [TranslatedDisplayName("Time [minutes]")]
        [MapAs("stop.training_time_s")]
        [ScaleInt(60)]
        [StoppingCondition(SpecialProperty.Time)]
        [AmrType("Integer<1,30000>?")]
        [IsParameter]
        public int? MaximumTimeInMinutes
        {
            get { return flavor.MaximumTimeInMinutes; }
            set { flavor.MaximumTimeInMinutes = value; }
        }

        /// <summary>
        /// Null means there is no score target; otherwise the value is declared between 0 and 1 and
        /// stored in the flavor unchanged.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [Description("Validation score which is good enough to stop the training.")]
        [TranslatedDisplayName("Validation Error")]
        [MapAs("stop.validation_value")]
        [StoppingCondition(SpecialProperty.ValidationScore)]
        [AmrType("Real<0,1,0.001>?")]
        [IsParameter]
        public float? TargetValidationScore
        {
            get { return flavor.TargetValidationScore; }
            set { flavor.TargetValidationScore = value; }
        }

        /// <summary>
        /// The parent's IsParameterApplicable acts as a veto: a false answer hides the property
        /// without asking the base, and only names the parent accepts reach the base rule.
        /// </summary>
        public override bool IsPropertyVisible(string name)
        {
            if (!parent.IsParameterApplicable(name))
            {
                return false;
            }

            return base.IsPropertyVisible(name);
        }

        /// <summary>
        /// Returns null for every name, so no property of this flavor gets an alternative type.
        /// </summary>
        public override string OverridenPropertyType(string name)
        {
            return null;
        }
        #endregion
    }

    /// <summary>
    /// The nullable stopping conditions start as null, and the members without initializers start
    /// at false or 0.
    /// </summary>
    public class UnsupervisedFlavor1 : IFlavor
    {
        public bool ToGrayscale { get; set; }
        public int Downsample { get; set; }
        public float RotationAngle { get; set; }
        public bool FlipUpDown { get; set; }
        public bool FlipLeftRight { get; set; }
        public float ShearAngleVertical { get; set; }
        public float ShearAngleHorizontal { get; set; }
        public int Blur { get; set; }

        public int? MaximumIterationsWithoutImprovement { get; set; }
        public int? MaximumTimeInMinutes { get; set; }

        // Taking values from range [0-1]
        public float? TargetValidationScore { get; set; }
        /// <summary>
        /// Has no setter, so every instance reports the same name.
        /// </summary>
        public string Name => "detect_anomalies_4";
        public int DeviceId { get; set; }
        public int Density { get; set; } = 2;

        public int FeatureSize { get; set; } = 64;

        /// <summary>
        /// This is the member the facade edits and translates through the controller; the facade
        /// never touches DeviceId.
        /// </summary>
        public int Device { get; set; }

        public float MinScale { get; set; } = 100;

        public float MaxScale { get; set; } = 100;

        public float Noise { get; set; } = 2;

        public int Iterations { get; set; } = 100;
        
        public float Luminance { get; set; } = 4;
    }
}
