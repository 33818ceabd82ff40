namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents the folder browsing dialog.
    /// </summary>
    /// <seealso cref="IDialog" />
    public interface IFolderBrowserDialog : IDialog
    {
        /// <summary>
        /// Gets or sets the title of the window.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets selected path.
        /// </summary>
        string SelectedPath { get; set; }
    }
}
