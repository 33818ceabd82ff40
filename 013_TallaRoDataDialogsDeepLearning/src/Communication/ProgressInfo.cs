using System;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    /// <summary>
    /// Represents progress for the current training stage.
    /// </summary>
    public class ProgressInfo
    {
        /// <summary>
        /// Gets result on training sample. Present only if stage) is <see cref="TrainingStages.Training"/>.
        /// </summary>
        public double? Training { get; internal set; }

        /// <summary>
        /// Gets loss computed on training sample. Present only if stage) is <see cref="TrainingStages.Training"/>.
        /// </summary>
        public double? Loss { get; internal set; }

        /// <summary>
        /// Gets result on validation sample. Present only if stage is <see cref="TrainingStages.Training"/>.
        /// </summary>
        public double? Validation { get; internal set; }

        /// <summary>
        /// The <see cref="TrainingStages"/> stage for which this <see cref="ProgressInfo"/> stores information.
        /// </summary>
        public TrainingStages Stage;

        /// <summary>
        /// Type of the current stage advancement.
        /// </summary>
        public AdvancementType Type;

        /// <summary>
        /// Progress of whole process.
        /// </summary>
        public Advancement Phase;

        /// <summary>
        /// Progress of the current stage.
        /// </summary>
        public Advancement? Step;

        /// <summary>
        /// Current iteration. Present only if <see cref="Stage"/> is <see cref="TrainingStages.Training"/>.
        /// </summary>
        public int CurrentIteration;

        /// <summary>
        /// Only the stage and the overall phase position are set here; the metric values, Step and
        /// CurrentIteration stay at their defaults until assigned.
        /// </summary>
        internal ProgressInfo(TrainingStages stage, int currentPhase, int totalPhases)
        {
            Stage = stage;
            // Phase is a field rather than a property, so its members can be assigned in place.
            Phase.Current = currentPhase;
            Phase.Total = totalPhases;
        }

        /// <summary>
        /// Validation is the only signal used; a progress report that carries a validation result
        /// is treated as the validation phase of training.
        /// </summary>
        internal bool IsInValidationPhase()
        {
            return Validation.HasValue;
        }

        /// <summary>
        /// Returns a translated, readable name for the stage. Any stage not listed here, including
        /// future additions to TrainingStages, is shown as "Other".
        /// </summary>
        internal string GetStageName()
        {
            switch (Stage)
            {
                case TrainingStages.TrainingClassification:
                    return Translator.Tr("Computing scores");
                case TrainingStages.Preparing:
                    return Translator.Tr("Preparing");
                case TrainingStages.Initialization:
                    return Translator.Tr("Initializing training");
                case TrainingStages.Training:
                    // Only the Training stage has two labels, chosen by whether a validation
                    // result is present.
                    return IsInValidationPhase() ? Translator.Tr("Training (validation)") : Translator.Tr("Training");
                case TrainingStages.SavingModel:
                    return Translator.Tr("Saving model");
                case TrainingStages.Classyfing:
                    return Translator.Tr("Classifying");
                case TrainingStages.SavingReports:
                    return Translator.Tr("Saving reports");
                default: return Translator.Tr("Other");
            }
        }
    }
}
