/*
 * Exposes four settable stopping limits, each nullable so an implementation can hold no value for
 * it.
 */
namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    public interface IFacadeWithStoppingConditions
    {
        int? MaximumIterationCount { get; set; }
        int? MaximumIterationsWithoutImprovement { get; set; }
        int? MaximumTimeInMinutes { get; set; }
        float? TargetValidationScore { get; set; }
    }
}
