namespace TallaRo.GridSearch
{
    /// <summary>
    /// A validation attribute of a parameter property; fills the message when the value fails.
    /// </summary>
    public interface IValueConstraint
    {
        bool IsValid(object value, string name, ref string errorMessage);
    }

    /// <summary>
    /// Outcome of a parameter set's training in the grid search.
    /// </summary>
    public enum Status
    {
        None,
        Ok,
        Fail
    }

    /// <summary>
    /// Where a parameter property was found: on the parameter class itself or on a facade object.
    /// </summary>
    public enum PropertySource
    {
        Reflection,
        Facade
    }

    /// <summary>
    /// The stopping condition a property stands for; the tools name the same four conditions
    /// differently.
    /// </summary>
    public enum SpecialProperty
    {
        None,
        Iterations,
        NoImprovement,
        Time,
        ValidationScore,

        MaxIterations = Iterations,
        IterationNumber = Iterations,
        IterationsWithoutImprovement = NoImprovement,
        IterationsWithnoValidationScoreProgress = NoImprovement,
        Stagnant = NoImprovement,
        StagnantIterationNumber = NoImprovement,
        Duration = Time,
        TrainingTime = Time,
        TrainingTimeInMins = Time,
        ValidationAccuracy = ValidationScore,
        Score = ValidationScore,
        TargetValidationScore = ValidationScore
    }
}
