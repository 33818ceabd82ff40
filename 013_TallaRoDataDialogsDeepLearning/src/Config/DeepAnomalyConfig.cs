/*
 * Holds the training settings for an anomaly detection editor in which NetworkType picks one of
 * two flavors: ScoreAndReconstruction maps to Flavor1 and GoldenTemplate maps to Flavor2. The
 * facade, current-flavor and default-parameter lookups each throw NotImplementedException for any
 * other type, so Flavor3 is never selected here. For GoldenTemplate, the patch size, maximum
 * translation and expected model size are derived from Flavor2.Downsample and the fixed feature
 * map levels. The model size feeds the training precondition check, which asks the user before a
 * model over 1000 MB is trained.
 */
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using BravaRex;
using BravaRexKit;
using ZENLEVIO.Forms;
using Locomotive.CommunicationProtocol.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ZENLEVIO.Common;
using static TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised.Unsupervised2Flavor2;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Settings for a Training Editor with <see cref="Unsupervised2TrainingConfig"/>.
    /// </summary>
    [XmlRoot("Configuration")]
    public class Unsupervised2TrainingConfig : UnsupervisedBaseTrainingConfig
    {
        /// <summary>
        /// Set to { 4 } in the constructor and not changed afterwards, so Max() in ComputePatchSize
        /// never sees an empty list; being private, XmlSerializer does not write it.
        /// </summary>
        private List<int> featureMapLevels;

        /// <summary>
        /// Selects which flavor settings are in use.
        /// </summary>
        public Unsupervised2NetworkType NetworkType { get; set; }

        /// <summary>
        /// Flavor settings (score + reconstruction)
        /// </summary>
        public Unsupervised2Flavor1 Flavor1 { get; set; } = new Unsupervised2Flavor1();

        /// <summary>
        /// Flavor settings (golden template matching)
        /// </summary>
        public Unsupervised2Flavor2 Flavor2 { get; set; } = new Unsupervised2Flavor2();

        /// <summary>
        /// Flavor settings
        /// </summary>
        public Unsupervised2Flavor3 Flavor3 { get; set; } = new Unsupervised2Flavor3();

        /// <summary>
        /// Integer division rounds value down to a multiple of 16 before the square root, and the
        /// cast truncates. Example: 100 becomes 96, sqrt is about 9.80, minus 4 gives 5.80, stored
        /// as 5; 256 gives 16 - 4 = 12; anything below 16 gives -4.
        /// </summary>
        internal void ModelComplexityFromFeatureVectorLength(int value)
        {
            Flavor2.ModelComplexity = (int)(Math.Sqrt(value / 16 * 16) - 4);
        }

        /// <summary>
        /// Stored unscaled; ComputeMaxTranslation later multiplies it by 2^Downsample.
        /// </summary>
        internal void MaxTranslationFromNonLocality(int value)
        {
            Flavor2.MaxTranslation = value;
        }

        /// <summary>
        /// Expected size of the model.
        /// </summary>
        [XmlIgnore]
        public FileSize ModelSize
        {
            // Recomputed on every read rather than cached, and null for any network type other
            // than GoldenTemplate.
            get
            {
                if (NetworkType == Unsupervised2NetworkType.GoldenTemplate)
                {
                    return ComputeModelSize();
                }

                return null;
            }
        }

        /// <summary>
        /// Returns an Editor template name for this <see cref="TrainingConfig"/>.
        /// </summary>
        /// <returns></returns>
        public override string EditorName => Translator.Tr("Anomaly Detection 2");

        /// <summary>
        /// Indicates whether the Training can be resumed from the solution file.
        /// </summary>
        public override bool IsResumable => false;

        /// <summary>
        /// A flag indicating whether the training images can differ in size.
        /// </summary>
        public override bool DifferentImageSizesAllowed => false;

        /// <summary>
        /// Type of score used in this Training Editor.
        /// </summary>
        public override ScoreType ScoreType => ScoreType.None;

        /// <summary>
        /// Should the user be asked to crop the image to the ROI when opening the images window.
        /// </summary>
        public override bool CropImageToRoiOnSolution => true;

        /// <summary>
        /// A flag indicating whether a validation set is needed for training.
        /// </summary>
        public override bool NeedValidationSet => false;

        /// <summary>
        /// A flag indicating whether a validation set is used in training.
        /// </summary>
        public override bool UsesValidationSet => false;

        /// <summary>
        /// The single level 4 makes the GoldenTemplate patch size 2 * 2^4 * 2^Downsample.
        /// </summary>
        public Unsupervised2TrainingConfig()
        {
            featureMapLevels = new List<int> { 4 };
        }

        /// <summary>
        /// Gets the properties facade for the current network type of this <see cref="Unsupervised2TrainingConfig"/>.
        /// </summary>
        public override PropertyFacade GetPropertiesFacade()
        {
            // Returns a new facade on each call; PropertyChanged sets ReloadFacade when
            // NetworkType changes so the caller fetches the matching one.
            if (NetworkType == Unsupervised2NetworkType.ScoreAndReconstruction)
            {
                return new Unsupervised2Flavor1Facade(this, Flavor1);
            }
            else if (NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                return new Unsupervised2Flavor2Facade(this, Flavor2);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Uses the same two-way mapping as GetPropertiesFacade.
        /// </summary>
        internal override IFlavor GetCurrentFlavor()
        {
            if (NetworkType == Unsupervised2NetworkType.ScoreAndReconstruction)
            {
                return Flavor1;
            }
            else if (NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                return Flavor2;
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The reconstructed image is returned unchanged as the heatmap; relevantImg and the
        /// postprocessing parameters are not used.
        /// </summary>
        protected override Image GetHeatmap(Image relevantImg, Image reconstructedImage, SerializationPostprocessingParameters postprocessingParams)
        {
            return reconstructedImage;
        }

        protected override float CalculateScore(Image heatmap, Region roi)
        {
            float reference_score;
            // GoldenTemplate heatmaps are scored by a different native routine that takes two
            // fixed float arguments, while the other type uses the routine without them.
            if (NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                SELRIREN.DL_ScoreHeatmap3_Internal(heatmap, roi, 127.5f, 0f, out reference_score);
            }
            else
            {
                SELRIREN.DL_ScoreHeatmap2_Internal(heatmap, roi, out reference_score);
            }

            return reference_score;
        }

        [InferenceOutputContract(expectedId: "heatmap", expectedType: "Tensor", optional: true)]
        [InferenceOutputContract(expectedId: "score", expectedType: "DoubleArray", optional: true)]
        internal override void ParseSolvingResults(TrainingElement element, List<Image> heatmaps, Locomotive.CommunicationProtocol.ResponseInferRaw answer)
        {
            // The base parsing runs first, so a "score" output read below replaces any score it
            // already set on the element.
            base.ParseSolvingResults(element, heatmaps, answer);

            var scoreAnnotation = answer.GetByName("score");
            if (scoreAnnotation != null)
            {
                // Only the first value of the array is read.
                element.Score = (float)scoreAnnotation.DoubleArray.DoubleArray_[0];
            }

            // Only the first heatmap feeds the area computation; a null or empty list skips it.
            if (heatmaps != null && heatmaps.Any())
            {
                ComputeAllHeatmapAreaRegionsArea(element, heatmaps[0]);
            }
        }

        /// <summary>
        /// Replaces the statistics object without calling the base, so every element of this editor
        /// carries the Unsupervised2 statistics type.
        /// </summary>
        protected override void InitTrainingElement(TrainingElement element)
        {
            element.Statistics = new Unsupervised2ElementConfigStatistics();
        }

        public override void OnElementsAdded(List<TrainingElement> addedElements)
        {
            base.OnElementsAdded(addedElements);
            // Refreshed after the base call so the new elements are included in the general
            // statistics.
            Controller.UpdateGeneralStatistics();
        }

        public override void RenderAdditionalElementViews(TrainingElement element)
        {
            base.RenderAdditionalElementViews(element);
            Controller.UpdateGeneralStatistics();
        }

        /// <summary>
        /// GoldenTemplate example: level 4 and Downsample 1 give 2 * 16 * 2 = 64, and Downsample 0
        /// gives 32; the inner cast truncates 2^Downsample. Every other network type gets a fixed
        /// 16 * 2^2 = 64.
        /// </summary>
        public override int ComputePatchSize()
        {
            if (this.NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                var scales = featureMapLevels.Max();
                var downsample = Flavor2.Downsample;
                return (int)(2 * Math.Pow(2.0, scales) * (int)(Math.Pow(2.0, downsample)));
            }
            return (int)(16 * Math.Pow(2.0, 3 - 1));
        }

        /// <summary>
        /// Example: MaxTranslation 3, Downsample 1 and patch size 64 give 3 * 2 + 64 = 70; Flavor2
        /// values are used whatever NetworkType is.
        /// </summary>
        public float ComputeMaxTranslation()
        {
            return (float)(Flavor2.MaxTranslation * Math.Pow(2.0, Flavor2.Downsample)) + ComputePatchSize();
        }

        public override bool CheckTrainingPreconditions(ref TrainingElement problematicElement)
        {
            // The base check runs first, and its problematic element is kept when it fails.
            var basePrecondition = base.CheckTrainingPreconditions(ref problematicElement);
            if (!basePrecondition)
            {
                return false;
            }

            // Any element in the validation set fails training and is returned as the problematic
            // element, because this editor uses only training and test sets.
            var validationElement = Elements.FirstOrDefault(e => e.TypeOfSet == TypeOfSet.Validation);
            if (validationElement != null)
            {
                Controller.ReportPreconditionProblem(Translator.Tr("Validation Set is not supported in this Editor"), Translator.Tr("Please add all images to training or test set."));
                problematicElement = validationElement;
                return false;
            }

            if (NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                var modelSize = ModelSize;
                // With no elements ModelSize is null, the lifted comparison is false and no prompt
                // appears; automatic training also skips the prompt and continues.
                if (modelSize?.TotalMegaBytes > 1000L && !Controller.IsAutomaticTrainingEnabled)
                {
                    var messageParams = new MessageBoxParameters();
                    messageParams.Header = Translator.Tr("Training will result in a very large model");
                    messageParams.Message = Translator.Tr("The expected model size is very large and may not be suitable for GPUs with less memory. Do you want to continue anyway?");
                    messageParams.Buttons = MessageBoxButtons.YesNo;
                    var dr = Controller.ShowMessageBox(messageParams);
                    // Any answer other than Yes stops training.
                    if (dr != DialogResult.Yes)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Computes the size of the model for saving (in bytes).
        /// </summary>
        /// <returns></returns>
        private FileSize ComputeModelSize()
        {
            // Stays null when there are no elements, which makes ModelSize null.
            long? size = null;

            // Only the first element's image size is used, which fits DifferentImageSizesAllowed
            // being false.
            var element = Elements.FirstOrDefault();
            if (element != null && NetworkType == Unsupervised2NetworkType.GoldenTemplate)
            {
                SELRIREN.DL_CalculateDA7ModelSize_Internal(element.ImageSize.Width, element.ImageSize.Height,
                Flavor2.Downsample, featureMapLevels, Flavor2.MaxTranslation, Flavor2.FeatureVectorLength, out var sizef);
                // The native result is truncated to whole bytes.
                size = (long)sizef;
            }

            return size.HasValue ? new FileSize(size.Value) : null;
        }

        /// <summary>
        /// Creates a new training element.
        /// </summary>
        /// <returns></returns>
        public override TrainingElement CreateElement()
        {
            // Returns a base UnsupervisedTrainingElement; the Unsupervised2 statistics come from
            // InitTrainingElement.
            var element = new UnsupervisedTrainingElement();

            return element;
        }

        /// <summary>
        /// Handles a property change.
        /// </summary>
        /// <param name="name">Name of changed property.</param>
        /// <param name="value">Current value of this property.</param>
        public override PropertyChangedResult PropertyChanged(string name, object value)
        {
            var res = new PropertyChangedResult();

            // The base result is discarded and a fresh result is returned, so only ReloadFacade
            // can be set here, and only for NetworkType.
            base.PropertyChanged(name, value);

            if (name == "NetworkType")
            {
                var newNetworkType = (Unsupervised2NetworkType)value;

                res.ReloadFacade = true;
            }

            return res;
        }

        /// <summary>
        /// Picks the default parameter set by NetworkType, with the same two supported types as the
        /// flavor lookups.
        /// </summary>
        internal override DLBaseParameter GetDefaltParameter() =>
            NetworkType switch
            {
                Unsupervised2NetworkType.GoldenTemplate => new DA2ParametersPD(),
                Unsupervised2NetworkType.ScoreAndReconstruction => new DA2ParametersPC(),
                _ => throw new NotImplementedException()
            };

        /// <summary>
        /// Copies only NetworkType, not the Flavor1 or Flavor2 settings; a model of any other
        /// config type leaves this one unchanged.
        /// </summary>
        internal override void CopyFlavorFrom(TrainingConfig model)
        {
            if (model is Unsupervised2TrainingConfig deepAnomalyConfig)
            {
                this.NetworkType = deepAnomalyConfig.NetworkType;
            }
        }
    }

    /// <summary>
    /// Adds no members; it gives the elements of this editor their own statistics type, assigned in
    /// InitTrainingElement.
    /// </summary>
    public class Unsupervised2ElementConfigStatistics : UnsupervisedElementConfigStatistics
    {
    }
}
