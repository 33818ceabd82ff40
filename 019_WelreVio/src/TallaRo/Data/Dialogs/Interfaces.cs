using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRo.Data.InlineEditors;
using Amr;
using WelreVio.Data;

namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// Interface provided by data dialogs. Used by data handlers and the editor app.
    /// </summary>
    public interface IDataDialog: IDisposable
    {
        /// <summary>
        /// Initializes the dialog.
        /// </summary>
        /// <param name="data">
        /// - <see langword="null"/> may mean no input data or input failed,
        /// - <see cref="EmptyData"/> means no input data,
        /// - other value means proper data.
        /// </param>
        /// <param name="displayName">
        /// Can be displayed in window title for extended information.
        /// Pass <see langword="null"/> or empty string if not needed.
        /// </param>
        void SetData(object data, string displayName);

        /// <summary>
        /// Displays the dialog.
        /// A data handler Show* method should be called if effective value was return
        /// to record user action info.
        /// </summary>
        /// <param name="owner">
        /// Dialog owner.
        /// </param>
        /// <returns>
        /// <see cref="DialogResult.OK"/> denotes returning an effective value to be passed to the filter;
        /// <see cref="DialogResult.Cancel"/> denotes discarding the changes;
        /// other value means that the user selected <see cref="EmptyData"/>.
        /// </returns>
        DialogResult ShowDialog(Control owner);

        /// <summary>
        /// Returns the modified data.
        /// <seealso cref="SetData(object, string)"/> for details on what the data can mean.
        /// </summary>
        object GetData();

        /// <summary>
        /// Returns a list of data type names that this dialog supports.
        /// </summary>
        string[] DataTypes { get; }

        /// <summary>
        /// Sets resource data provided by the project or run-time.
        /// Resources are needed by VideoStream and Inspection Editor dialogs.
        /// </summary>
        /// <param name="resources">
        /// List of resource descriptions.
        /// </param>
        void SetResources(List<IDataResource> resources);

        /// <summary>
        /// Gets resource data returned by the dialog.
        /// </summary>
        /// <returns>
        /// List of resource descriptions.
        /// </returns>
        List<IDataResource> GetResources();

        /// <summary>
        /// VideoStream editor state update.
        /// </summary>
        IEditorState State { get; set; }
    }

    /// <summary>
    /// Optional interface a dialog can implement so the host asks before closing it. Returning
    /// false keeps the dialog open.
    /// </summary>
    public interface IDialogCloseBlocker
    {
        /// <summary>
        /// Called when the host app wants to close the dialog to check whether it may be done at the moment.
        /// Implementations may perform all the validity checks and for example display MessageBoxes.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> denotes the dialog may be closed.
        /// </returns>
        bool AllowClosing();
    }

    /// <summary>
    /// Describes what state can the embedded popup dialog be in.
    /// </summary>
    public interface IDialogValidator
    {
        /// <summary>
        /// Raised when <see cref="AcceptButtonEnabled"/> changes.
        /// </summary>
        event EventHandler AcceptButtonEnabledChanged;

        /// <summary>
        /// Specifies whether the Accept button is enabled and thus whether the dialog may be accepted or not,
        /// </summary>
        bool AcceptButtonEnabled { get; }
    }
}
