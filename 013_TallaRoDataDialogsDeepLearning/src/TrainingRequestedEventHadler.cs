/*
 * Asynchronous delegate taking AdditionalTrainingOptions and returning a Task to await.
 */
using System.Threading.Tasks;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public delegate Task TrainingRequestedEventHadler(AdditionalTrainingOptions options);
}
