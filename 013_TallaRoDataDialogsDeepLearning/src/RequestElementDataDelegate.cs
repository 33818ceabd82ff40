/*
 * Delegate taking a TrainingElement and returning its SolutionData through an out parameter.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public delegate void RequestElementDataDelegate(TrainingElement element, out SolutionData data);
}
