using TallaRo.Data.Dialogs.DeepLearning.Config;
using Locomotive.CommunicationProtocol;
using System;

namespace TallaRo.DeepLearning.Communication.Requests
{
    internal class SetModelTypeAndFlavourRequest : BaseProtoRequest
    {
        /// <summary>
        /// Both unsupervised config types map to the same anomaly-detection model; any config not
        /// listed throws.
        /// </summary>
        internal static ModelType MapConfigToProtoAlgorithm(TrainingConfig config)
        {
            // Checked with "is", so a subclass matches its first listed base; keep a more derived
            // config above its base.
            if (config is SupervisedTrainingConfig)
            {
                return ModelType.Segmentation;
            }
            else if (config is ClassificationTrainingConfig)
            {
                return ModelType.Classificationnocrop;
            }
            else if (config is UnsupervisedTrainingConfig)
            {
                return ModelType.Anomalydet;
            }
            else if (config is Unsupervised2TrainingConfig)
            {
                return ModelType.Anomalydet;
            }
            else if (config is PointLocalizationTrainingConfig)
            {
                return ModelType.Pointloc;
            }
            else if (config is ObjectLocalizationTrainingConfig)
            {
                return ModelType.Objloc;
            }

            throw new ArgumentException("Invalid config type");
        }

        public SetModelTypeAndFlavourRequest(TrainingConfig config)
        {
            var cmd = new CommandSetModelTypeAndFlavour();
            // The flavour name and model type travel in one command, so both come from the same
            // config.
            var flavor = config.GetCurrentFlavor();

            cmd.ModelFlavour = flavor.Name;
            cmd.ModelType = MapConfigToProtoAlgorithm(config);

            Message.SetModelTypeAndFlavour = cmd;
        }
    }
}
