/*
 * Exposes an instance-segmentation training configuration to a property grid as flat, attributed
 * properties. The facade keeps the InstanceSegmentationTrainingConfig it was built with, and every
 * shown getter and setter except MaximumIterationCount reads or writes straight through to that
 * object or its Augmentations member. Edits therefore land in the config at once, with no copy or
 * commit step. Attributes supply ranges, categories, translated labels and descriptions.
 * InstanceSegmentationGeneralConfig separately adds a nullable per-image object limit to the
 * general statistics.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
	/// <summary>
	/// Adds a single nullable per-image object limit to the inherited general statistics.
	/// </summary>
	public class InstanceSegmentationGeneralConfig : GeneralStatistics
	{
		public int? MaximalObjectsCountOnSingleImage
		{
			get;
			set;
		}
	}

	public class InstanceSegmentationConfigFacade : CommonTrainingFacade
	{

		/// <summary>
		/// Typed reference to the constructor argument, kept alongside the base class's
		/// TrainingConfig field so that instance-segmentation members such as NetworkDepth and
		/// Augmentations are reachable without a cast.
		/// </summary>
		private readonly InstanceSegmentationTrainingConfig parent;

		/// <summary>
		/// The same object goes to the base as its config and is stored here. It must not be null,
		/// since the properties dereference it.
		/// </summary>
		public InstanceSegmentationConfigFacade(InstanceSegmentationTrainingConfig parent) : base(parent)
		{
			this.parent = parent;
		}


		/// <summary>
		/// DefaultValue only marks the value a grid treats as the default; it does not set
		/// NetworkDepth, which is read from parent. AmrType limits input to 1 through 5.
		/// </summary>
		[DefaultValue(3)]
		[AmrType("Integer<1,5>")]
		[Description("The size of network's internal memory. Use higher depth for images containing more complex patterns or higher variety of objects.")]
		[TranslatedDisplayName("Network Depth")]
		[TranslatedShortDisplayName("Depth")]
		public int NetworkDepth
		{
			get
			{
				return parent.NetworkDepth;
			}
			set
			{
				parent.NetworkDepth = value;
			}
		}

		/// <summary>
		/// The augmentation properties below read parent.Augmentations on every access, so that
		/// object must be non-null or each get and set throws NullReferenceException.
		/// </summary>
		[AmrType("Integer<0,180>")]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Rotate samples by a random angle between 0 and parameter value.")]
		[TranslatedDisplayName("Rotation Angle [°]")]
		[TranslatedShortDisplayName("Rotations")]
		public int RotationAngle
		{
			get
			{
				return parent.Augmentations.RotationAngle;
			}
			set
			{
				parent.Augmentations.RotationAngle = value;
			}
		}

		[TranslatedPropertyCategory("Augmentations")]
		[TranslatedDisplayName("Flip Up-Down")]
		[TranslatedShortDisplayName("Flip U-D")]
		[Description("Reflect samples along the X axis.")]
		public bool FlipUpDown
		{
			get
			{
				return parent.Augmentations.FlipUpDown;
			}
			set
			{
				parent.Augmentations.FlipUpDown = value;
			}
		}

		[TranslatedPropertyCategory("Augmentations")]
		[TranslatedDisplayName("Flip Left-Right")]
		[TranslatedShortDisplayName("Flip L-R")]
		[Description("Reflect samples along the Y axis.")]
		public bool FlipLeftRight
		{
			get
			{
				return parent.Augmentations.FlipLeftRight;
			}
			set
			{
				parent.Augmentations.FlipLeftRight = value;
			}
		}


		/// <summary>
		/// Example: a value of 10 on a 500-pixel-wide tile shifts each sample by a random amount
		/// between -50 and +50 pixels in X, and independently in Y.
		/// </summary>
		[AmrType("Integer<0,50>")]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Translate samples by a random shift, defined as a percentage (between -ParameterValue and +ParameterValue) of the tile or image size. Works independently in both X and Y dimensions.")]
		[TranslatedDisplayName("Relative Translation [%]")]
		[TranslatedShortDisplayName("Translations")]
		public int Translation
		{
			get
			{
				return parent.Augmentations.Translation;
			}
			set
			{
				parent.Augmentations.Translation = value;
			}
		}

		/// <summary>
		/// With MinScale and MaxScale both at their default of 100, the random scale factor stays
		/// at 100%, so scaling adds no variation until one of them changes. The two AmrType ranges
		/// meet at 100, so within them the minimum never exceeds the maximum.
		/// </summary>
		[AmrType("Integer<10,100>")]
		[DefaultValue(100)]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Minimum value of random scale factor applied to samples.")]
		[TranslatedDisplayName("Minimum Scale [%]")]
		[TranslatedShortDisplayName("Min Scale")]
		public int MinScale
		{
			get
			{
				return parent.Augmentations.MinScale;
			}
			set
			{
				parent.Augmentations.MinScale = value;
			}
		}

		[AmrType("Integer<100,1000>")]
		[DefaultValue(100)]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Maximum value of random scale factor applied to samples.")]
		[TranslatedDisplayName("Maximum Scale [%]")]
		[TranslatedShortDisplayName("Max Scale")]
		public int MaxScale
		{
			get
			{
				return parent.Augmentations.MaxScale;
			}
			set
			{
				parent.Augmentations.MaxScale = value;
			}
		}

		[AmrType("Integer<0,45>")]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.")]
		[TranslatedDisplayName("Shear Vertical Angle [°]")]
		[TranslatedShortDisplayName("Sher Ver")]
		public int ShearVerticalAngle
		{
			get
			{
				return parent.Augmentations.ShearAngleVertical;
			}
			set
			{
				parent.Augmentations.ShearAngleVertical = value;
			}
		}

		[AmrType("Integer<0,45>")]
		[TranslatedPropertyCategory("Augmentations")]
		[Description("Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.")]
		[TranslatedDisplayName("Shear Horizontal Angle [°]")]
		[TranslatedShortDisplayName("Sher Hor")]
		public int ShearHorizontalAngle
		{
			get
			{
				return parent.Augmentations.ShearAngleHorizontal;
			}
			set
			{
				parent.Augmentations.ShearAngleHorizontal = value;
			}
		}

		/// <summary>
		/// Example: the default of 2 lets each channel of each pixel move by up to 2% of 255, about
		/// 5 levels, up or down.
		/// </summary>
		[TranslatedPropertyCategory("Augmentations")]
		[DefaultValue(2)]
		[AmrType("Integer<0,50>")]
		[TranslatedDisplayName("Noise [%]")]
		[TranslatedShortDisplayName("Noise")]
		[Description("Modify samples with a uniform noise. Value of each channel and pixel is modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
		public int Noise
		{
			get
			{
				return parent.Augmentations.Noise;
			}
			set
			{
				parent.Augmentations.Noise = value;
			}
		}

		/// <summary>
		/// Example: the default of 4 shifts brightness by up to 4% of 255, about 10 levels, in
		/// either direction.
		/// </summary>
		[TranslatedPropertyCategory("Augmentations")]
		[DefaultValue(4)]
		[AmrType("Integer<0,50>")]
		[TranslatedDisplayName("Luminance [%]")]
		[TranslatedShortDisplayName("Luminance")]
		[Description("Change brightness of samples by a random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).")]
		public int Luminance
		{
			get
			{
				return parent.Augmentations.Luminance;
			}
			set
			{
				parent.Augmentations.Luminance = value;
			}
		}

		[TranslatedPropertyCategory("Augmentations")]
		[AmrType("Integer<0,100>")]
		[TranslatedDisplayName("Gaussian Blur Kernel Size [px]")]
		[TranslatedShortDisplayName("Blur")]
		[Description("Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.")]
		public int GaussianBlurKernel
		{
			get
			{
				return parent.Augmentations.GaussianBlurKernel;
			}
			set
			{
				parent.Augmentations.GaussianBlurKernel = value;
			}
		}

		[AmrType("Integer<1,30000>?")]
		[TranslatedPropertyCategory("Stopping Conditions")]
		[Description("The maximal number of iterations during training.")]
		[TranslatedDisplayName("Iteration Count")]
		[TranslatedShortDisplayName("Iterations")]
		public int? MaximumIterationCount
		{
			get
			{
				return 0;
			}
			set
			{

			}
		}
	}
}
