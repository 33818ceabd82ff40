namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Determines which additional filter should be applied to elements collection.
    /// </summary>
    public enum FilterType
    {
        /// <summary>
        /// Show only elements relevant to the specyfied object.
        /// </summary>
        Choice,

        /// <summary>
        /// Show only elements whose value is one of the checked options.
        /// </summary>
        InclusiveList,
    }
}
