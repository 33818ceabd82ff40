/*
 * Exposes the settings of one anomaly-detection training variant to a property editor and a
 * parameter mapping. Unsupervised2Flavor1Facade wraps an Unsupervised2Flavor1 value object, and
 * each facade property reads and writes the matching flavor property straight through. NetworkType
 * is the exception and goes to the parent Unsupervised2TrainingConfig instead. The attributes on
 * each facade property carry display text, category, allowed range, default and the key the value
 * is mapped under, while the flavor holds only the raw values and their starting values. For every
 * flavor-backed property with a DefaultValue attribute, the flavor initializer starts at that same
 * value.
 */
using System.ComponentModel;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.GridSearch;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised
{
    /// <summary>
    /// Stores no values of its own: every property forwards to the flavor or the parent, so two
    /// facades built over the same flavor object see each other's edits.
    /// </summary>
    public class Unsupervised2Flavor1Facade : CommonTrainingFacade
    {
        /// <summary>
        /// Backs NetworkType only; it stays null when the parameterless constructor is used.
        /// </summary>
        private readonly Unsupervised2TrainingConfig parent;
        private readonly Unsupervised2Flavor1 flavor;

        /// <summary>
        /// Passes null to the base and builds a private flavor at its initializer values, so here
        /// only the flavor-backed properties have an object to read from.
        /// </summary>
        public Unsupervised2Flavor1Facade() : base(null)
        {
            flavor = new Unsupervised2Flavor1();
        }

        /// <summary>
        /// Keeps references rather than copies, so setters write straight into the caller's flavor
        /// and config objects.
        /// </summary>
        public Unsupervised2Flavor1Facade(Unsupervised2TrainingConfig parent, Unsupervised2Flavor1 flavor) : base(parent)
        {
            this.parent = parent;
            this.flavor = flavor;
        }

        /// <summary>
        /// Reads and writes the parent config rather than the flavor, so this value lives on
        /// Unsupervised2TrainingConfig and is shared by anything else holding that config.
        /// </summary>
        [DefaultValue(Unsupervised2NetworkType.SimilarityBased)]
        [TranslatedDisplayName("Network Type")]
        [Description("Take into account position of image features (golden template) or ignore it (single class).")]
        [TranslatedShortDisplayName("Type")]
        public Unsupervised2NetworkType NetworkType
        {
            get { return parent.NetworkType; }
            set { parent.NetworkType = value; }
        }

        /// <summary>
        /// Declared range is 1 to 10; the flavor initializer also starts at 1.
        /// </summary>
        [DefaultValue(1)]
        [Description("The higher density the more precise heatmaps but longer execution time.")]
        [AmrType("Integer<1,10>")]
        [TranslatedDisplayName("Complexity")]
        [MapAs("complexity")]
        [IsParameter]
        public int Complexity
        {
            get { return flavor.Complexity; }
            set { flavor.Complexity = value; }
        }

        /// <summary>
        /// The selected integer itself is mapped as device_id, whereas the other flavor facade
        /// passes its selection through the parent's controller before mapping.
        /// </summary>
        [DefaultValue(0)]
        [AmrType("Integer<0,INF>")]
        [Description("On which device training should be performed.")]
        [TranslatedDisplayName("Device")]
        [TranslatedShortDisplayName("Device")]
        [MapAs("device_id")]
        [NotInContinuation]
        [DynamicEnumType("DeviceNames")]
        public int DeviceId
        {
            get { return flavor.DeviceId; }
            set { flavor.DeviceId = value; }
        }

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
        /// Each level halves both sides, so level 2 turns a 1024×768 image into 256×192; the
        /// declared cap is 15 levels.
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
        /// The angle is drawn between 0 and this value, so the flavor's starting value 0 allows no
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
        /// The declared ranges, 50–100 here and 100–200 for MaxScale, keep the minimum at or below
        /// the maximum; at the shared default of 100 both bounds are equal, so the scale factor
        /// stays exactly 1.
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
        /// Together with MinScale, 80 and 120 would allow factors between 0.8 and 1.2.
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
        /// The angle is symmetric, so 10 allows −10 to +10 degrees; the facade's ShearVerticalAngle
        /// writes the flavor's ShearAngleVertical, with the words in a different order.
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
        /// At the default 2 percent of the 0–255 pixel range, each channel value can shift by up to
        /// about ±5.1.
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
        /// At the default 4 percent, brightness moves by up to about ±10.2 on the 0–255 scale.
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
        /// Maximum kernel size is an integer from 0 to 50; there is no DefaultValue attribute, and
        /// the flavor starts it at 0.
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

        /// <summary>
        /// This and the two resize sizes below carry IgnoreInProperty alongside IsParameter and a
        /// MapAs key; the flavor starts them at false, 224 and 224.
        /// </summary>
        [IgnoreInProperty]
        [TranslatedPropertyCategory("Pre-Processing")]
        [DefaultValue(false)]
        [AmrType("Bool")]
        [MapAs("adv.apply_absolute_input_resize")]
        [IsParameter]
        public bool AbsoluteResize
        {
            get { return flavor.AbsoluteResize; }
            set { flavor.AbsoluteResize = value; }
        }

        [IgnoreInProperty]
        [TranslatedPropertyCategory("Pre-Processing")]
        [DefaultValue(224)]
        [AmrType("Integer<1,5000>")]
        [MapAs("aug.input_resize_width")]
        [IsParameter]
        public int InputResizeWidth
        {
            get { return flavor.InputResizeWidth; }
            set { flavor.InputResizeWidth = value; }
        }

        [IgnoreInProperty]
        [TranslatedPropertyCategory("Pre-Processing")]
        [DefaultValue(224)]
        [AmrType("Integer<1,5000>")]
        [MapAs("aug.input_resize_height")]
        [IsParameter]
        public int InputResizeHeight
        {
            get { return flavor.InputResizeHeight; }
            set { flavor.InputResizeHeight = value; }
        }

        #endregion

        /// <summary>
        /// Placed after the regions, but its category attribute puts it under Augmentations; there
        /// is no DefaultValue attribute, and the flavor leaves it at 0.
        /// </summary>
        [TranslatedPropertyCategory("Augmentations")]
        [AmrType("Real<0,50>")]
        [TranslatedDisplayName("Contrast [%]")]
        [MapAs("aug.contrast")]
        [IsParameter]
        [IsPercent]
        public float Contrast
        {
            get { return flavor.Contrast; }
            set { flavor.Contrast = value; }
        }
    }

    /// <summary>
    /// Members without initializers start at false or 0; the rest start at the values the facade
    /// declares in its DefaultValue attributes.
    /// </summary>
    public class Unsupervised2Flavor1 : IFlavor
    {
        public bool ToGrayscale { get; set; }
        public int Downsample { get; set; }
        public float RotationAngle { get; set; }
        public bool FlipUpDown { get; set; }
        public bool FlipLeftRight { get; set; }
        public float ShearAngleVertical { get; set; }
        public float ShearAngleHorizontal { get; set; }
        public int Blur { get; set; }
        /// <summary>
        /// Has no setter, so every instance of this class reports the same name.
        /// </summary>
        public string Name => "detect_anomalies_8";
        public int DeviceId { get; set; }

        public int Complexity { get; set; } = 1;

        public float MinScale { get; set; } = 100;

        public float MaxScale { get; set; } = 100;

        public float Noise { get; set; } = 2;
        
        public float Luminance { get; set; } = 4;

        public int InputResizeWidth { get; set; } = 224;
        
        public int InputResizeHeight { get; set; } = 224;
        
        public float Contrast { get; set; }
        
        public bool AbsoluteResize { get; set; }
    }
}
