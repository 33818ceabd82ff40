using ZENLEVIO.Forms;
using System;
using System.Collections;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Supports presentation of classification classes model and receiving the user input.
    /// </summary>
    public interface IClassesEditorView : IDisposable
    {
        /// <summary>
        /// Gets or sets index of the selected class.
        /// </summary>
        int SelectedClassIndex { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wheter the "Remove" button is enabled.
        /// </summary>
        bool RemoveButtonEnabled { get; set; }

        /// <summary>
        /// Gets or sets value indicating wheter the class list is enabled.
        /// </summary>
        bool ClassesListEnabled { get; set; }

        /// <summary>
        /// Gets or sets value indicating wheter the "Rename" button is enabled.
        /// </summary>
        bool RenameButtonEnable { get; set; }

        /// <summary>
        /// Gets or sets value indicating wheter the "Change class color" button is enabled.
        /// </summary>
        bool ChangeColorButtonEnabled { get; set; }

        /// <summary>
        /// Gets the classes list.
        /// </summary>
        IList ClassesList { get; }

        /// <summary>
        /// Invalidates the class list after data has been changed.
        /// </summary>
        void ClassesListInvalidate();

        /// <summary>
        /// Starts updating the class list after multiple data change operations.
        /// </summary>
        void ClassesListBeginUpdate();

        /// <summary>
        /// Ends class list update.
        /// </summary>
        void ClassesListEndUpdate();

        /// <summary>
        /// Gets form instance.
        /// </summary>
        IWin32Window Form { get; }

        /// <summary>
        /// Gets or sets the controller managing this view.
        /// </summary>
        IClassesEditorController Controller { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if ok button and add class button should be disabled.
        /// </summary>
        bool ClassCreationDisabled { get; set; }

        /// <summary>
        /// Displays the view in the modal state.
        /// </summary>
        /// <param name="parent">The parent window of the shown window.</param>
        /// <returns>The dialog result of the user choice.</returns>
        DialogResult ShowDialog(IWin32Window parent);

        /// <summary>
        /// Creates input form.
        /// </summary>
        /// <returns></returns>
        IInputTextMessageBox CreateInputBox();

        /// <summary>
        /// Shows error message window.
        /// </summary>
        /// <param name="header">Errors header.</param>
        /// <param name="message">Error message.</param>
        /// <param name="buttons">Buttons.</param>
        /// <param name="icon">Icon.</param>
        /// <returns>Action made by user.</returns>
        DialogResult ShowMessageBox(string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon);

        /// <summary>
        /// Overload that takes the whole message box setup in a single parameters object.
        /// </summary>
        DialogResult ShowMessageBox(MessageBoxParameters parameters);

        /// <summary>
        /// Creates Windows ColorDialog
        /// </summary>
        IColorDialog CreateColorDialog();
    }
}
