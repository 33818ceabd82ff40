using System;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Provides text-box to type a name.
    /// </summary>
    public interface IInputTextMessageBox : IDisposable
    {
        /// <summary>
        /// Gets or sets value of the label describing the text box.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets text to be put into text-box.
        /// </summary>
        string EditedText { get; set; }

        /// <summary>
        /// Gets or sets text to be put into caption.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Shows <see cref="IInputTextMessageBox"/> content over the parent.
        /// </summary>
        /// <returns>User's choice.</returns>
        DialogResult ShowDialog();
    }
}
