using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents the open file Win32 dialog.
    /// </summary>
    /// <seealso cref="IFileDialog" />
    public interface IOpenFileDialog : IFileDialog
    {
        /// <summary>
        /// Gets or sets value indicating if multiple files can be selected.
        /// </summary>
        bool Multiselect { get; set; }

        /// <summary>
        /// Gets or sets value indicating if the file's existance should be checked before returning from the dialog.
        /// </summary>
        bool CheckFileExists { get; set; }

        /// <summary>
        /// Gets names of all selected files.
        /// </summary>
        IEnumerable<string> FileNames { get; }
    }
}
