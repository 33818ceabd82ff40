namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Whether an element's results are up to date.
    /// </summary>
    public enum ComputedState
    {
        NotComputed,
        Success,
        Failed,
        Error,
        RebuildNeeded,
        Computed = Success
    }
}

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// What the view shows about the current element; each tool derives its own.
    /// </summary>
    public class ElementStatistics
    {
        public Config.ComputedState Computed { get; set; }

        /// <summary>
        /// Null when no heatmap was looked for.
        /// </summary>
        public bool? HeatmapFound { get; set; }
    }

    /// <summary>
    /// What the view shows about the whole image set; each tool derives its own.
    /// </summary>
    public class GeneralStatistics
    {
    }

    /// <summary>
    /// Settings of a tool that the view edits beside the training parameters.
    /// </summary>
    public class AlgorithmSpecificSettings
    {
    }

    /// <summary>
    /// Object whose public properties the properties grid shows and edits for a training config.
    /// </summary>
    public abstract class PropertyFacade
    {
    }
}
