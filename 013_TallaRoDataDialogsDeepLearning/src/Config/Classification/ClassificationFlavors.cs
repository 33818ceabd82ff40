/*
 * Exposes the classification training settings to a property editor and to grid search through
 * ClassificationFlavor1Facade. Its properties keep no state of their own: they read and write the
 * members of one ClassificationFlavor1 instance. Attributes on each facade property carry display
 * text, value ranges, mapped key names and grid-search roles. The starting values come from the
 * flavor's field initializers, not from those attributes. The two read-only raw device properties
 * ask the parent config's Controller to turn the stored device index into a device id and a type
 * string.
 */
using System;
using System.ComponentModel;
using ZENLEVIO.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Classification
{
    public class ClassificationFlavor1Facade : CommonTrainingFacade
    {
        /// <summary>
        /// Set only by the two-argument constructor, through an as-cast. It is null when config is
        /// not a ClassificationTrainingConfig, and after the parameterless constructor. RawDeviceId
        /// and RawDeviceType dereference it, so they need a real parent.
        /// </summary>
        private readonly ClassificationTrainingConfig parent;
        /// <summary>
        /// Backing store for every forwarding property; edits made through the facade land directly
        /// on this instance.
        /// </summary>
        private readonly ClassificationFlavor1 flavor;

        /// <summary>
        /// Builds a facade over a fresh flavor that has its initializer defaults, and passes no
        /// config to the base class.
        /// </summary>
        public ClassificationFlavor1Facade()
            : base(null)
        {
            flavor = new ClassificationFlavor1();
        }

        /// <summary>
        /// Wraps the given flavor rather than copying it, so the caller's object is changed in
        /// place by every setter.
        /// </summary>
        public ClassificationFlavor1Facade(TrainingConfig config, ClassificationFlavor1 flavor1) : base(config)
        {
            parent = config as ClassificationTrainingConfig;
            flavor = flavor1;
        }

        /// <summary>
        /// DefaultValue only records 3 for tools that read the attribute; the value the getter
        /// first returns comes from the flavor's initializer. The setter does not check the 1 to 5
        /// range in AmrType, so 7 would be stored as is.
        /// </summary>
        [DefaultValue(3)]
        [AmrType("Integer<1,5>")]
        [Description("The size of network's internal memory. Use higher depth for images containing more complex patterns or higher variety of objects.")]
        [TranslatedDisplayName("Network Depth")]
        [TranslatedShortDisplayName("Depth")]
        [NotInContinuation]
        [GridSearch.IsParameter]
        [MapAs("network_depth")]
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

        [DefaultValue(2)]
        [AmrType("Integer<1,10>")]
        [Description("Increase to improve results for classes which are distinguishable only by small features.")]
        [TranslatedDisplayName("Detail Level")]
        [TranslatedShortDisplayName("Details")]
        [MapAs("details_level")]
        [GridSearch.IsParameter]
        public int DetailLevel
        {
            get
            {
                return flavor.DetailLevel;
            }

            set
            {
                flavor.DetailLevel = value;
            }
        }

        /// <summary>
        /// Stores a device index, not a hardware id. RawDeviceId and RawDeviceType translate it
        /// through the controller.
        /// </summary>
        [DefaultValue(0)]
        [AmrType("Integer<0,INF>")]
        [Description("On which device training should be performed.")]
        [TranslatedDisplayName("Device")]
        [TranslatedShortDisplayName("Device")]
        [NotInContinuation]
        [DynamicEnumTypeAttribute("DeviceNames")]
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
        /// Has no setter and stores nothing. It is recomputed from the current Device on every
        /// read, so it follows changes to Device.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device_id")]
        [NotInContinuation]
        public int RawDeviceId
        {
            get { return parent.Controller.GetDeviceId(flavor.Device);}
        }

        /// <summary>
        /// Same controller lookup as RawDeviceId, but it returns the type string for the selected
        /// Device index.
        /// </summary>
        [DefaultValue(0)]
        [MapAs("device")]
        [NotInContinuation]
        public string RawDeviceType
        {
            get { return parent.Controller.GetDeviceType(flavor.Device); }
        }

        /// <summary>
        /// Has no DefaultValue attribute, so it starts at the flavor's 0. By the description, a
        /// random angle between 0 and 0 means no rotation.
        /// </summary>
        [AmrType("Real<0,180>")]
        [TranslatedPropertyCategory("Augmentations")]
        [Description("Rotate samples by a random angle between 0 and parameter value.")]
        [TranslatedDisplayName("Rotation Angle [°]")]
        [TranslatedShortDisplayName("Rotations")]
        [MapAs("aug.rotation")]
        [GridSearch.IsParameter]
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
        [GridSearch.IsParameter]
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
        [GridSearch.IsParameter]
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
        /// Held as a percentage. With both this and MaxScale at their default of 100, the random
        /// scale range is 100 to 100, so samples keep their size. The AmrType ranges (50 to 100
        /// here, 100 to 200 for MaxScale) would keep min at or below max, but nothing here enforces
        /// them.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(100)]
        [AmrType("Real<50,100>")]
        [TranslatedDisplayName("Min. Scale [%]")]
        [Description("Minimum value of random scale factor applied to samples.")]
        [MapAs("aug.scale.min")]
        [GridSearch.IsParameter]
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

        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(100)]
        [AmrType("Real<100.0,200.0>")]
        [TranslatedDisplayName("Max. Scale [%]")]
        [Description("Maximum value of random scale factor applied to samples.")]
        [MapAs("aug.scale.max")]
        [GridSearch.IsParameter]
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

        [AmrType("Real<0,45.0>")]
        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Shear Vertical Angle [°]")]
        [TranslatedShortDisplayName("Sher Ver")]
        [Description("Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.")]
        [MapAs("aug.shear.vertical")]
        [GridSearch.IsParameter]
        public float ShearVerticalAngle
        {
            get
            {
                return flavor.ShearVerticalAngle;
            }

            set
            {
                flavor.ShearVerticalAngle = value;
            }
        }

        [AmrType("Real<0,45.0>")]
        [TranslatedPropertyCategory("Augmentations")]
        [TranslatedDisplayName("Shear Horizontal Angle [°]")]
        [TranslatedShortDisplayName("Sher Hor")]
        [Description("Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.")]
        [MapAs("aug.shear.horizontal")]
        [GridSearch.IsParameter]
        public float ShearHorizontalAngle
        {
            get
            {
                return flavor.ShearHorizontalAngle;
            }

            set
            {
                flavor.ShearHorizontalAngle = value;
            }
        }

        /// <summary>
        /// Backed by a flavor field initialized with the integer literal 2, which converts to 2.0f
        /// and matches the DefaultValue here.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [DefaultValue(2.0f)]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Noise [%]")]
        [TranslatedShortDisplayName("Noise")]
        [Description("Modify samples with a uniform noise. " +
                            "Value of each channel and pixel is modified separately, " +
                            "by random percentage (between -ParameterValue and +ParameterValue) " +
                            "of pixel values (0-255).")]
        [MapAs("aug.noise")]
        [GridSearch.IsParameter]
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
        [MapAs("aug.brightness")]
        [DefaultValue(4.0f)]
        [GridSearch.IsParameter]
        [IsPercent]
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
        /// Has no DefaultValue attribute, and its flavor member is an auto-property without an
        /// initializer, so it starts at 0.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Contrast [%]")]
        [MapAs("aug.contrast")]
        [GridSearch.IsParameter]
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
        /// Maximum kernel size in pixels. It starts at 0 in the flavor.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Integer<0,50>")]
        [TranslatedDisplayName("Gaussian Blur Kernel Size [px]")]
        [TranslatedShortDisplayName("Blur")]
        [Description("Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.")]
        [MapAs("aug.blur")]
        [GridSearch.IsParameter]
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
        /// Besides being a grid-search parameter, it is tagged as the iteration-count stopping
        /// condition. Among the stopping conditions it is the only one that is not nullable, so it
        /// always has a value, 100 at first.
        /// </summary>
        [TranslatedPropertyCategory("Stopping Conditions")]
        [DefaultValue(100)]
        [AmrType("Integer<1,INF>")]
        [TranslatedDisplayName("Iterations")]
        [Description("Maximal number of iterations for current training")]
        [MapAs("iterations")]
        [GridSearch.IsParameter]
        [GridSearch.StoppingCondition(SpecialProperty.IterationNumber)]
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

        // just forwarding property
        [AmrType("Integer<1,30000>?")]
        [TranslatedPropertyCategory("Stopping Conditions")]
        [TranslatedDisplayName("Iterations Without Improvement")]
        [Description("The maximal number of consecutive iterations, in which best score was not improved.")]
        [MapAs("stop.stagnant_iterations")]
        [GridSearch.IsParameter]
        [GridSearch.StoppingCondition(SpecialProperty.StagnantIterationNumber)]
        public int? MaximumIterationsWithoutImprovement
        {
            // Null is the flavor's starting value and leaves this condition unset. Any int passes
            // through without a range check.
            get
            {
                return flavor.MaximumIterationsWithoutImprovement;
            }

            set
            {
                flavor.MaximumIterationsWithoutImprovement = value;
            }
        }

        // just forwarding property
        [TranslatedPropertyCategory("Stopping Conditions")]
        [AmrType("Integer<1,INF>?")]
        [TranslatedDisplayName("Training Time")]
        [TranslatedShortDisplayName("Time")]
        [Description("The maximum time allowed for training, in minutes.")]
        [MapAs("stop.training_time_s")]
        [GridSearch.IsParameter]
        [GridSearch.StoppingCondition(SpecialProperty.TrainingTimeInMins)]
        [ScaleInt(60)]
        public int? MaximumTimeInMinutes
        {
            // Minutes pass through unchanged in both directions. The mapped key names seconds, but
            // neither this getter nor the setter converts anything.
            get
            {
                return flavor.MaximumTimeInMinutes;
            }

            set
            {
                flavor.MaximumTimeInMinutes = value;
            }
        }

        // just forwarding property
        [TranslatedPropertyCategory("Stopping Conditions")]
        [AmrType("Real<0,100>?")]
        [TranslatedDisplayName("Validation Accuracy")]
        [Description("Validation score which is good enough to stop the training.")]
        [MapAs("stop.validation_value")]
        [GridSearch.IsParameter]
        [GridSearch.StoppingCondition(SpecialProperty.TargetValidationScore)]
        public float? TargetValidationScore
        {
            // Nullable score on the 0 to 100 scale given in AmrType. It starts null, leaving the
            // condition unset.
            get
            {
                return flavor.TargetValidationScore;
            }

            set
            {
                flavor.TargetValidationScore = value;
            }
        }

        /// <summary>
        /// Exposed as Grayscale but backed by the flavor's ToGrayscale auto-property, which starts
        /// false.
        /// </summary>
        [TranslatedPropertyCategory("Pre-processing")]
        [Description("The flag used to remove information about color if unwanted.")]
        [TranslatedDisplayName("Grayscale")]
        [MapAs("adv.preproc.to_grayscale")]
        [GridSearch.IsParameter]
        public bool Grayscale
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
    }

    /// <summary>
    /// Its public fields and auto-properties, with their initializers, supply the starting values
    /// the facade reports. Keep them in step with the facade's DefaultValue attributes, which
    /// assign nothing themselves.
    /// </summary>
    public class ClassificationFlavor1 : IFlavor
    {
        // advanced
        public int Device = 0;

        // geometric augmentations
        public float RotationAngle = 0.0f;
        public bool FlipUpDown = false;
        public bool FlipLeftRight = false;
        public int Translation = 0;
        public float ShearHorizontalAngle = 0.0f;
        public float ShearVerticalAngle = 0.0f;

        // color augmentations
        public int Blur = 0;

        // other
        public int NetworkDepth = 3;
        public int DetailLevel = 2;

        // simple stopping conditions
        public System.Nullable<int> MaximumIterationsWithoutImprovement = null;
        public System.Nullable<int> MaximumTimeInMinutes = null;
        public System.Nullable<float> TargetValidationScore = null;       
        public bool ToGrayscale { get; set; }
        public int Downsample { get; set; }
        /// <summary>
        /// Returns the same fixed identifier whatever the settings are, and has no setter.
        /// </summary>
        public string Name
        {
            get 
            {
                return "classify_object_1";
            }
        } 
        public float Contrast { get; set; }
        public float MinScale = 100.0f;
        public float MaxScale = 100.0f;
        public float Noise = 2;
        public float Luminance = 4.0f;
        public int Iterations = 100;
    }
}
