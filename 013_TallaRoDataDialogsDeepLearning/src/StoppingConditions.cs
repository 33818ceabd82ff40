/*
 * Holds optional training stop limits, where null leaves a limit unset, plus a shared large
 * iteration count.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class StoppingConditions
    {
        public static readonly int LARGE_NUMBER_OF_ITERATIONS = 1000000;
        public int? MaximumIterationCount { get; set; }
        public int? MaximumIterationsWithoutImprovement { get; set; }
        public int? MaximumTimeInMinutes { get; set; }
        public float? TargetValidationScore { get; set; }
    }
}
