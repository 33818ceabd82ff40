/*
 * Holds user-facing text as compile-time constants: long descriptions of training parameters and
 * short labels for a training preview. Because they are const, their values are copied into every
 * assembly that references them when that assembly is compiled, so a changed text only appears
 * there after it is rebuilt.
 */
using System;
using System.Linq;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public static class Messages
    {
        public const string NetworkTypeDescription = "Inspect image locally (slower, more precise) or globally (faster, less precise).";
        public const string ApproachDescription = "Network tries to remove small defects (denoising), reconstruct valid structures from scratch (contextual) or verify the features of the area (featurewise)";
        public const string DensityDescription = "The higher density the more precise heatmaps but longer execution time.";
        public const string NetworkDepthDescription = "The size of network's internal memory. Use higher depth for images containing more complex patterns or higher variety of objects.";
        public const string IterationsDescription_WholeImages = "The maximal number of iterations during training.";
        /// <summary>
        /// Counts consecutive iterations only, so by this text any improvement of the best score
        /// starts the count again.
        /// </summary>
        public const string IterationsWithoutImprovement = "The maximal number of consecutive iterations, in which best score was not improved.";
        public const string MaximumTime = "The maximum time allowed for training, in minutes.";
        public const string TargetValidationScore = "Validation score which is good enough to stop the training.";
        /// <summary>
        /// Tile size and the patch size below share the "inspection window" wording but are
        /// separate constants for different training modes.
        /// </summary>
        public const string TileSizeDescription = "The size of an inspection window. Should be large enough to contain features with some margin. Selecting too high a value may cause the available memory to be exceeded.";
        public const string PatchSizeDescription_Unsupervised = "The size of an inspection window. Should be large enough to contain potential defects with some margin.";
        public const string ToGrayscaleDescription = "The flag used to remove information about color if unwanted.";
        /// <summary>
        /// Each level halves both sides, so two levels turn a 1024x768 image into 256x192.
        /// </summary>
        public const string DownsampleDescription = "Each level reduces both width and height of the image by a factor of 2.";
        public const string FlipUpDownDescription = "Reflect samples along the X axis.";
        public const string FlipLeftRightDescription = "Reflect samples along the Y axis.";
        /// <summary>
        /// The text calls the setting ParameterValue; a value of 10 on a 200-pixel tile describes
        /// shifts from -20 to +20 pixels, chosen separately for X and Y.
        /// </summary>
        public const string TranslationDescription = "Translate samples by a random shift, defined as a percentage (between -ParameterValue and +ParameterValue) of the tile or image size. Works independently in both X and Y dimensions.";
        /// <summary>
        /// Read together with MaxScaleDescription; the two bound the random scale range, for
        /// example 0.8 to 1.2.
        /// </summary>
        public const string MinScaleDescription = "Minimum value of random scale factor applied to samples.";
        public const string MaxScaleDescription = "Maximum value of random scale factor applied to samples.";
        /// <summary>
        /// Shear ranges are symmetric around zero: a value of 15 spans angles from -15 to +15.
        /// </summary>
        public const string ShearVerticalAngleDescription = "Shear samples vertically by a random angle between -ParameterValue and +ParameterValue.";
        public const string ShearHorizontalAngleDescription = "Shear samples horizontally by a random angle between -ParameterValue and +ParameterValue.";
        /// <summary>
        /// As described, a value of 10 lets each channel of each pixel move by up to 25.5 (10% of
        /// 255) either way.
        /// </summary>
        public const string NoiseDescription = "Modify samples with a uniform noise. Value of each channel and pixel is modified separately, by random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).";
        /// <summary>
        /// As described, a value of 20 shifts brightness by up to 51 (20% of 255) up or down.
        /// </summary>
        public const string LuminanceDescription = "Change brightness of samples by a random percentage (between -ParameterValue and +ParameterValue) of pixel values (0-255).";
        /// <summary>
        /// For a maximum of 5 the text describes a kernel size anywhere from 0 to 5.
        /// </summary>
        public const string GaussianBlurKernelDescription = "Blur samples, with kernel of a size randomly selected between 0 and provided maximum kernel size.";
        /// <summary>
        /// Unlike the translation, shear and noise texts, this range starts at 0 rather than at the
        /// negated value.
        /// </summary>
        public const string RotationAngleDescription = "Rotate samples by a random angle between 0 and parameter value.";
        public const string FeatureSize_PointLocation = "The size of an object or characteristic region surrounding a point.";
        public const string DetailLevelDescription = "Increase to improve results for classes which are distinguishable only by small features.";
        /// <summary>
        /// Same wording as DetailLevelDescription, held in its own constant so either can be
        /// reworded without changing the other.
        /// </summary>
        public const string LocateObjects_DetailLevelDescription = "Increase to improve results for classes which are distinguishable only by small features.";
        public const string NetworkType2Description = "Take into account position of image features (golden template) or ignore it (single class).";
        /// <summary>
        /// Warns in both directions: large values can weaken results on spatially diverse images,
        /// small values raise memory use and data sensitivity.
        /// </summary>
        public const string DA7MaxTranslationDescription = "Set to estimated variation of position of the analyzed object. Note that large values are a good solution for texture-like cases but may reduce the model effectiveness on images with large spatial diversity. Small values of max translation increase memory requirements and cause models more sensitive to insufficient training data.";
        public const string ModelComplexityDescription = "Greater values may improve model effectiveness at the expense of memory usage and inference time.";

        #region Training preview
        /// <summary>
        /// Short labels for the training preview, each matching one of the longer descriptions
        /// above.
        /// </summary>
        public const string ShortLuminance = "Luminance";
        public const string ShortFlipUpDown = "Flip U-D";
        public const string ShortLeftRight = "Flip L-R";
        public const string ShortRotations = "Rotations";
        public const string ShortToGrayscale = "To Gray";
        public const string ShortTranslation = "Translations";
        public const string ShortBlur = "Blur";
        public const string ShortNetworkDepth = "Depth";
        public const string ShortShearHor = "Sher Hor";
        public const string ShortShearVer = "Sher Ver";
        public const string ShortMinScale = "Min Scale";
        public const string ShortMaxScale = "Max Scale";
        public const string ShortNoise = "Noise";
        public const string ShortDensity = "Density";
        public const string ShortMaxIterations = "Iterations";
        public const string ShortDetails = "Details";
        public const string ShortFeatureSize = "Feature";
        public const string ShortPatchSize = "Patch";
        public const string ShortNetworkType = "Type";
        public const string ShortModelComplexity = "Complexity";
        public const string ShortDA7MaxTranslation = "Max. Trans";
        #endregion
        /// <summary>
        /// Describes the estimated output model size shown for the DA7 settings.
        /// </summary>
        public const string ModelSizeDA7 = "Estimated size of output model.";
        public const string DeviceDescription = "On which device training should be performed.";
        public const string BatchSizeDescription = "How many tiles should analyzed during single training iteration.";
        public const string AccumulateGradientBatchesDescription = "???";
        public const string ShortTileStride = "Stride";
        /// <summary>
        /// Relative to tile size, so a stride of 0.5 on a 256-pixel tile reads as 128 pixels.
        /// </summary>
        public const string TileStrideDescription = "Greater values may improve model effectiveness at the expense of memory usage and inference time. Value is relative to tile size.";
        public const string MaxJigDescription = "Additional maximal random translation (X and Y) of place where tile should be cut in pixels. Value is relative to tile size.";
        public const string ShortMaxJig = "Jig";
        /// <summary>
        /// Near in meaning to IterationsDescription_WholeImages; check which one a screen
        /// references before editing either.
        /// </summary>
        public const string IterationsDescription = "Maximal number of iterations for current training";
        
    }
}
