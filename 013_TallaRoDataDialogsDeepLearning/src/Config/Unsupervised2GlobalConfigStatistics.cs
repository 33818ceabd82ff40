/*
 * Declares a global statistics subtype that adds no members.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config.Unsupervised;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class Unsupervised2GlobalConfigStatistics : GlobalConfigStatistics
    {
	}
}
