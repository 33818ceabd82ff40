namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    /// <summary>
    /// Holds the outcome of a validation.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>
        /// True when the validation passed.
        /// </summary>
        public bool Value { get; set; }
    }
}
