/*
 * Localization element config statistics; adds nothing to ElementConfigStatistics.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public class ObjectLocalzationElementConfigStatistics : ElementConfigStatistics
    { }
}
