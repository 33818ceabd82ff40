/*
 * Builds the request that tells the service which model type and flavour to use. The config's
 * runtime type picks the protocol model type, and the flavour name comes from the config's current
 * flavour.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;
using Locomotive.CommunicationProtocol;
using System;

namespace TallaRo.DeepLearning.Communication.Requests
{
    internal class SetModelTypeAndFlavourRequest : BaseProtoRequest
    {
        /// <summary>
        /// The first matching "is" check wins, and "is" also matches subclasses, so moving a
        /// derived config below its base changes the result. Both unsupervised configs map to
        /// AnomalyDetection. Any other config type throws ArgumentException.
        /// </summary>
        internal static ModelType MapConfigToProtoAlgorithm(TrainingConfig config)
        {
            if (config is SupervisedTrainingConfig)
            {
                return ModelType.FeatureDetection;
            }
            else if (config is ClassificationTrainingConfig)
            {
                return ModelType.ObjectClassification;
            }
            else if (config is UnsupervisedTrainingConfig)
            {
                return ModelType.AnomalyDetection;
            }
            else if (config is Unsupervised2TrainingConfig)
            {
                return ModelType.AnomalyDetection;
            }
            else if (config is PointLocalizationTrainingConfig)
            {
                return ModelType.PointLocation;
            }
            else if (config is ObjectLocalizationTrainingConfig)
            {
                return ModelType.ObjectLocation;
            }
            else if (config is InstanceSegmentationTrainingConfig)
            {
                return ModelType.InstanceSegmentation;
            }

            throw new ArgumentException("Invalid config type");
        }

        public SetModelTypeAndFlavourRequest(TrainingConfig config)
        {
            var cmd = new CommandSetModelTypeAndFlavour();
            // The flavour is read before the type is mapped, but an unknown config still throws
            // from the constructor, so no request is built.
            var flavor = config.GetCurrentFlavor();

            cmd.ModelFlavour = flavor.Name;
            cmd.ModelType = MapConfigToProtoAlgorithm(config);

            Message.SetModelTypeAndFlavour = cmd;
        }
    }
}
