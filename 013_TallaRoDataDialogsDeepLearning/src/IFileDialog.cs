namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents a base interface for all file dialogs.
    /// </summary>
    /// <seealso cref="IDialog" />
    public interface IFileDialog : IDialog
    {
        /// <summary>
        /// Gets or sets the current filter string.
        /// </summary>
        string Filter { get; set; }

        /// <summary>
        /// Gets or sets chosen file name.
        /// </summary>
        string FileName { get; set; }
    }
}
