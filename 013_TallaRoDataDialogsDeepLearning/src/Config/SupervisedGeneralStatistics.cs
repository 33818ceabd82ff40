using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using BravaRex;
using BravaRexKit;
using Google.Protobuf;
using Locomotive.CommunicationProtocol.Extensions;
using System.Collections.Generic;
using System.Xml.Serialization;
using Locomotive.CommunicationProtocol;
using ZENLEVIO.Common;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// General statistics for a Training Editor.
    /// Used for visualization.
    /// </summary>
    internal class SupervisedGeneralStatistics : GeneralStatistics
    {
        /// <summary>
        /// Class count shown in the statistics view.
        /// </summary>
        public int ClassesCount { get; set; }

        /// <summary>
        /// Classes the model was trained on; it can be null until assigned.
        /// </summary>
        public List<TrainingClass> TrainedClasses { get; set; }
        
        /// <summary>
        ///  Confusion Matrix for Validation Set
        /// </summary>
        public ConfusionTable ConfusionMatrix { get; internal set; }

        /// <summary>
        /// Confusion Matrix for Test Set
        /// </summary>
        public ConfusionTable TestSetConfusionMatrix { get; internal set; }

        /// <summary>
        /// ROC Points.
        /// </summary>
        public List<RocPoint> AllROCPoints { get; internal set; }

        /// <summary>
        /// ROC Points for Test Set - when it exists
        /// </summary>
        public List<RocPoint> TestROCPoints { get; internal set; }
    }
}
