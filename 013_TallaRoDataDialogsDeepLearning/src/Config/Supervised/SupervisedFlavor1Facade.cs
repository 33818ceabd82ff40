/*
 * Exposes the settings of the first supervised flavor as attributed properties, with every
 * property getter and setter forwarding to one SupervisedFlavor1Settings object, so the facade
 * holds no parameter values of its own. That object comes from the parent SupervisedTrainingConfig
 * when a training config is given, or is a fresh default instance otherwise. Attributes carry each
 * parameter's default, range string, key and category. Two overrides adjust that metadata at run
 * time: one narrows the Feature Size step to the network depth, and the other locks the device
 * choice when the controller lists no devices. The selected device index is turned into an id and
 * a type string on every read through the parent's controller.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;
using System.ComponentModel;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Supervised
{
    public class SupervisedFlavor1Facade : CommonTrainingFacade
    {
        /// <summary>
        /// The supervised config that owns the flavor settings and the controller. It stays null
        /// after the parameterless constructor, so RawDeviceId, RawDeviceType and the Device check
        /// in IsPropertyReadonly need the other constructor.
        /// </summary>
        readonly SupervisedTrainingConfig parent;
        /// <summary>
        /// Backing store for every property. Since SupervisedFlavor1Settings is a class, writes
        /// through this facade change the same instance that parent.Flavor1 returned at
        /// construction.
        /// </summary>
        readonly SupervisedFlavor1Settings flavor;

        /// <summary>
        /// Builds a standalone facade over default settings (depth 3, tile 64, 100 iterations) with
        /// no parent config, passing null to the base.
        /// </summary>
        public SupervisedFlavor1Facade()
            : base(null)
        {
            this.flavor = new SupervisedFlavor1Settings();
        }

        /// <summary>
        /// Precondition: the inherited config must be a SupervisedTrainingConfig. Otherwise the
        /// as-cast gives null and reading Flavor1 throws a NullReferenceException.
        /// </summary>
        public SupervisedFlavor1Facade(TrainingConfig trainingConfig)
            : base(trainingConfig)
        {
            parent = config as SupervisedTrainingConfig;
            flavor = parent.Flavor1;
        }

        /// <summary>
        /// Depth is marked as not usable in continuation. Its current value also sets the step of
        /// the Feature Size range through OverridenPropertyType.
        /// </summary>
        [DefaultValue(3)]
        [AmrType("Integer<0,5>")]
        [Description("The size of network's internal memory. Use higher depth for images containing more complex patterns or higher variety of objects.")]
        [TranslatedDisplayName("Network Depth")]
        [TranslatedShortDisplayName("Depth")]
        [MapAs("network_depth")]
        [NotInContinuation]
        [IsParameter]
        public int NetworkDepth
        {
            get => flavor.NetworkDepth;
            set => flavor.NetworkDepth = value;
        }

        /// <summary>
        /// Stored as the flavor's TileSize. The step of 4 in this static range string is replaced
        /// at run time by the depth-based divider from OverridenPropertyType.
        /// </summary>
        [DefaultValue(64)]
        [AmrType("Integer<32,512,4>")]
        [Description("The size of an inspection window. Should be large enough to contain features with some margin. Selecting too high a value may cause the available memory to be exceeded.")]
        [TranslatedDisplayName("Feature Size")]
        [TranslatedShortDisplayName("Feature")]
        [MapAs("adv.tilesize")]
        [IsParameter]
        public int FeatureSize
        {
            get => flavor.TileSize;
            set => flavor.TileSize = value;
        }

        /// <summary>
        /// Holds a position in the dynamic device-name list rather than a hardware id. RawDeviceId
        /// and RawDeviceType resolve it, and IsPropertyReadonly locks it when that list is empty.
        /// </summary>
        [DefaultValue(0)]
        [AmrType("Integer<0,INF>")]
        [Description("On which device training should be performed.")]
        [TranslatedDisplayName("Device")]
        [TranslatedShortDisplayName("Device")]
        [DynamicEnumType("DeviceNames")]
        [NotInContinuation]
        public int Device
        {
            get => flavor.Device;
            set => flavor.Device = value;
        }

        /// <summary>
        /// Computed on each read by asking the parent's controller for the id of the selected
        /// device. It has no setter, so it only reports a value derived from Device.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device_id")]
        [NotInContinuation]
        public int RawDeviceId => parent.Controller.GetDeviceId(flavor.Device);

        /// <summary>
        /// Like RawDeviceId, this is derived from Device through the controller on each read, here
        /// as a type string.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device")]
        [NotInContinuation]
        public string RawDeviceType => parent.Controller.GetDeviceType(flavor.Device);

        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,180.0>")]
        [Description("Rotate samples by a random angle between 0 and parameter value.")]
        [TranslatedDisplayName("Rotation [°]")]
        [TranslatedShortDisplayName("Rotations")]
        [MapAs("aug.rotation")]
        [IsParameter]
        public float RotationAngle
        {
            get => flavor.RotationAngle;
            set => flavor.RotationAngle = value;
        }

        /// <summary>
        /// The ranges of 50–100 for the minimum and 100–200 for the maximum keep MinScale at or
        /// below MaxScale whenever both stay in range. The defaults of 100 for both fix the random
        /// scale factor at 100 %.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(100f)]
        [AmrType("Real<50,100>")]
        [Description("Minimum value of random scale factor applied to samples.")]
        [TranslatedDisplayName("Min. Scale [%]")]
        [MapAs("aug.scale.min")]
        [IsParameter]
        [IsPercent]
        public float MinScale
        {
            get => flavor.MinScale;
            set => flavor.MinScale = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(100f)]
        [AmrType("Real<100.0,200.0>")]
        [Description("Maximum value of random scale factor applied to samples.")]
        [TranslatedDisplayName("Max. Scale [%]")]
        [MapAs("aug.scale.max")]
        [IsParameter]
        [IsPercent]
        public float MaxScale
        {
            get => flavor.MaxScale;
            set => flavor.MaxScale = value;
        }

        /// <summary>
        /// The range is 0–45 degrees. Per the description, a value of 10 draws the vertical shear
        /// angle between -10 and +10.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,45>")]
        [Description("Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.")]
        [TranslatedDisplayName("Shear Vertical Angle [°]")]
        [TranslatedShortDisplayName("Sher Ver")]
        [MapAs("aug.shear.vertical")]
        [IsParameter]
        public float ShearVerticalAngle
        {
            get => flavor.ShearVerticalAngle;
            set => flavor.ShearVerticalAngle = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,45>")]
        [Description("Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.")]
        [TranslatedDisplayName("Shear Horizontal Angle [°]")]
        [TranslatedShortDisplayName("Sher Hor")]
        [MapAs("aug.shear.horizontal")]
        [IsParameter]
        public float ShearHorizontalAngle
        {
            get => flavor.ShearHorizontalAngle;
            set => flavor.ShearHorizontalAngle = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Flip Up-Down")]
        [Description("Reflect samples along the X axis.")]
        [TranslatedShortDisplayName("Flip U-D")]
        [IsParameter]
        [MapAs("aug.flip.vertical")]
        public bool FlipUpDown
        {
            get => flavor.FlipUpDown;
            set => flavor.FlipUpDown = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Flip Left-Right")]
        [TranslatedShortDisplayName("Flip L-R")]
        [Description("Reflect samples along the Y axis.")]
        [IsParameter]
        [MapAs("aug.flip.horizontal")]
        public bool FlipLeftRight
        {
            get => flavor.FlipLeftRight;
            set => flavor.FlipLeftRight = value;
        }

        /// <summary>
        /// Per the description, a value of 10 moves each channel of each pixel by up to ±10 % of
        /// 255, that is about ±25.5 levels.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,50.0>")]
        [TranslatedDisplayName("Noise")]
        [Description("Modify samples with a uniform noise. Value of each channel and pixel is modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
        [IsParameter]
        [MapAs("aug.noise")]
        public float Noise
        {
            get => flavor.Noise;
            set => flavor.Noise = value;
        }

        /// <summary>
        /// An integer from 0 to 50 that gives the maximum kernel size. The settings default of 0
        /// makes the range the size is drawn from 0 to 0.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Integer<0,50>")]
        [TranslatedDisplayName("Blur")]
        [Description("Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.")]
        [IsParameter]
        [MapAs("aug.blur")]
        public int Blur
        {
            get => flavor.Blur;
            set => flavor.Blur = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Luminance [%]")]
        [MapAs("aug.brightness")]
        [IsParameter]
        [IsPercent]
        public float Luminance
        {
            get => flavor.Luminance;
            set => flavor.Luminance = value;
        }

        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Contrast [%]")]
        [MapAs("aug.contrast")]
        [IsParameter]
        [IsPercent]
        public float Contrast
        {
            get => flavor.Contrast;
            set => flavor.Contrast = value;
        }

        /// <summary>
        /// Unlike the three nullable stopping conditions below, this one is a plain int, so it
        /// always has a value; the default is 100 iterations.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [DefaultValue(100)]
        [AmrType("Integer<1,INF>")]
        [Description("Maximal number of iterations for current training")]
        [TranslatedDisplayName("Iterations")]
        [MapAs("iterations")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.Iterations)]
        public int Iterations
        {
            get => flavor.Iterations;
            set => flavor.Iterations = value;
        }

        /// <summary>
        /// Hidden from the property view by IgnoreInProperty and placed under Advanced, yet still
        /// marked as a parameter. The range starts at 8 tiles per iteration.
        /// </summary>
        [IgnoreInProperty]
        [DefaultValue(32)]
        [TranslatedPropertyCategory("Advanced")]
        [AmrType("Integer<8,INF>")]
        [Description("How many tiles should analyzed during single training iteration.")]
        [TranslatedDisplayName("BatchSize")]
        [MapAs("adv.batch_size")]
        [IsParameter]
        public int BatchSize
        {
            get => flavor.BatchSize;
            set => flavor.BatchSize = value;
        }

        /// <summary>
        /// A hidden advanced parameter with a minimum of 1, matching the settings initial value of
        /// 1.
        /// </summary>
        [IgnoreInProperty]
        [DefaultValue(1)]
        [TranslatedPropertyCategory("Advanced")]
        [AmrType("Integer<1,INF>")]
        [Description("???")]
        [TranslatedDisplayName("AccumulateGradientBatches")]
        [MapAs("adv.accumulate_gradient_batches")]
        [IsParameter]
        public int AccumulateGradientBatches
        {
            get => flavor.AccumulateGradientBatches;
            set => flavor.AccumulateGradientBatches = value;
        }

        /// <summary>
        /// Nullable, and null in the settings by default. The value is kept in minutes, while the
        /// mapped key ends in seconds and the property carries a scale of 60. For example, 30
        /// minutes scaled by 60 gives 1800.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [AmrType("Integer<1,INF>?")]
        [TranslatedDisplayName("Training Time")]
        [TranslatedShortDisplayName("Time")]
        [Description("The maximum time allowed for training, in minutes.")]
        [MapAs("stop.training_time_s")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.Time)]
        [ScaleInt(60)]
        public int? MaximumTimeInMinutes
        {
            get => flavor.MaximumTimeInMinutes;
            set => flavor.MaximumTimeInMinutes = value;
        }

        /// <summary>
        /// A nullable target in the range 0–1, null in the settings by default. It is tagged as the
        /// Score stopping condition.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [AmrType("Real<0,1.0>?")]
        [Description("Validation score which is good enough to stop the training.")]
        [TranslatedDisplayName("Validation Score")]
        [TranslatedShortDisplayName("Validation")]
        [MapAs("stop.validation_value")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.Score)]
        public float? TargetValidationScore
        {
            get => flavor.TargetValidationScore;
            set => flavor.TargetValidationScore = value;
        }

        /// <summary>
        /// Exposed under a different name than the stored StagnantIterations. It is nullable, with
        /// a minimum of 1 when set.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [AmrType("Integer<1,INF>?")]
        [Description("The maximal number of consecutive iterations, in which best score was not improved.")]
        [TranslatedDisplayName("Iterations Without Improvements")]
        [MapAs("stop.stagnant_iterations")]
        [IsParameter]
        [StoppingCondition(SpecialProperty.Stagnant)]
        public int? MaximumIterationsWithoutImprovement
        {
            get => flavor.StagnantIterations;
            set => flavor.StagnantIterations = value;
        }

        /// <summary>
        /// A percent of the tile size in the range 25–100. For a 64-pixel tile, the settings
        /// initial value of 75 % is 48 pixels.
        /// </summary>
        [IgnoreInProperty]
        [TranslatedPropertyCategory("Advanced")]
        [DefaultValue(25f)]
        [AmrType("Real<25,100>")]
        [Description("Greater values may improve model effectiveness at the expense of memory usage and inference time. Value is relative to tile size.")]
        [TranslatedDisplayName("Tile Stride [%]")]
        [TranslatedShortDisplayName("Stride")]
        [MapAs("adv.tilestride")]
        [IsParameter]
        [IsPercent]
        public float TileStride
        {
            get => flavor.TileStride;
            set => flavor.TileStride = value;
        }

        /// <summary>
        /// Also a percent of the tile size. With a 64-pixel tile, 25 % allows up to 16 pixels of
        /// extra random shift in X and Y.
        /// </summary>
        [IgnoreInProperty]
        [TranslatedPropertyCategory("Advanced")]
        [DefaultValue(25f)]
        [AmrType("Real<0.0,100.0>")]
        [Description("Additional maximal random translation (X and Y) of place where tile should be cut in pixels. Value is relative to tile size.")]
        [TranslatedDisplayName("Max. Jig [%]")]
        [TranslatedShortDisplayName("Jig")]
        [MapAs("adv.maxjig")]
        [IsParameter]
        [IsPercent]
        public float MaxJig
        {
            get => flavor.MaxJig;
            set => flavor.MaxJig = value;
        }

        /// <summary>
        /// Per the description, each level halves the width and height, so level 2 turns a 1024×768
        /// image into 256×192. The range is 0–16.
        /// </summary>
        [TranslatedPropertyCategory("Pre-processing")]
        [DefaultValue(0)]
        [AmrType("Integer<0,16>")]
        [Description("Each level reduces both width and height of the image by a factor of 2.")]
        [TranslatedDisplayName("Downsample")]
        [MapAs("downsample")]
        [IsParameter]
        public int Downsample
        {
            get => flavor.Downsample;
            set => flavor.Downsample = value;
        }

        /// <summary>
        /// Stored as ToGrayscale in the settings, starting as false.
        /// </summary>
        [TranslatedPropertyCategory("Pre-processing")]
        [Description("The flag used to remove information about color if unwanted.")]
        [TranslatedDisplayName("Grayscale")]
        [MapAs("adv.preproc.to_grayscale")]
        [IsParameter]
        public bool Grayscale
        {
            get => flavor.ToGrayscale;
            set => flavor.ToGrayscale = value;
        }

        /// <summary>
        /// Gives the range type string for a property by name. Only FeatureSize is overridden;
        /// every other name falls through to the base.
        /// </summary>
        public override string OverridenPropertyType(string name)
        {
            if (name == nameof(FeatureSize))
            {
                // Example: if the helper returns 8 for the current depth, the result is
                // "Integer<32,512,8>", so Feature Size moves in steps of 8 instead of the static
                // 4. The depth is read from flavor at call time, so a changed depth shows up on
                // the next call.
                var divider = SupervisedTrainingConfig.GetDividerFromNetworkDepth(flavor.NetworkDepth);
                var type = string.Format("Integer<32,512,{0}>", divider);
                return type;
            }
            return base.OverridenPropertyType(name);
        }

        /// <summary>
        /// Only Device gets extra handling here. For every other name, and for Device when devices
        /// exist, the base decides.
        /// </summary>
        public override bool IsPropertyReadonly(string name)
        {
            if (name == nameof(Device))
            {
                // An empty device list makes Device read-only whatever the base would return. This
                // reads parent, so it needs a facade built with a config.
                if (!parent.Controller.GetDevicesList().Any())
                {
                    return true;
                }
            }
            return base.IsPropertyReadonly(name);
        }
    }

    /// <summary>
    /// A plain settings bag for the flavor identified by Name; its initializers are the values a
    /// new facade starts with. PreprocNorm has no facade property, so nothing in the facade changes
    /// it from "half_half".
    /// </summary>
    public class SupervisedFlavor1Settings : IFlavor
    {
        /// <summary>
        /// A fixed flavor name, the same for every instance.
        /// </summary>
        public string Name => "detect_feature_1";
        public int NetworkDepth { get; set; } = 3;
        public int BatchSize { get; set; } = 32;
        public int AccumulateGradientBatches { get; set; } = 1;
        public int Iterations { get; set; } = 100;
        public int Device { get; set; } = 0;
        public int TileSize { get; set; } = 64;
        public float TileStride { get; set; } = 75.0f;
        public float MaxJig { get; set; } = 25.0f;
        public float MinScale { get; set; } = 100.0f;
        public float MaxScale { get; set; } = 100.0f;
        public float RotationAngle { get; set; } = 0.0f;
        public float ShearVerticalAngle { get; set; } = 0.0f;
        public float ShearHorizontalAngle { get; set; } = 0.0f;
        public bool FlipUpDown { get; set; } = false;
        public bool FlipLeftRight { get; set; } = false;
        public float Noise { get; set; } = 0.0f;
        public int Blur { get; set; } = 0;
        public float Luminance { get; set; } = 0.0f;
        public float Contrast { get; set; } = 0.0f;
        /// <summary>
        /// The three stopping conditions start as null, while Downsample and ToGrayscale start at 0
        /// and false.
        /// </summary>
        public int? MaximumTimeInMinutes { get; set; }
        public float? TargetValidationScore { get; set; }
        public int? StagnantIterations { get; set; }
        public int Downsample { get; set; }
        public bool ToGrayscale { get; set; }
        public string PreprocNorm { get; set; } = "half_half";
    }
}
