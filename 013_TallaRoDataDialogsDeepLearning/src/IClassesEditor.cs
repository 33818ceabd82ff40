using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Provides access to operations on the classification classes.
    /// </summary>
    public interface IClassesEditor : IDisposable
    {
        /// <summary>
        /// Gets value indicating if the thumbnails must be redrawn after ClassEditor has saved changes.
        /// </summary>
        bool NeedsThumbnailRepaint { get; }

        /// <summary>
        /// Gets the index of the selected class.
        /// </summary>
        int SelectedClassIndex { get; }

        /// <summary>
        /// Occurs when the class was removed.
        /// </summary>
        event Action<TrainingClass> ClassRemoved;

        /// <summary>
        /// Occurs when the class was renamed.
        /// </summary>
        event Action<TrainingClass, string> ClassRenamed;

        /// <summary>
        /// Raised after a class has been added.
        /// </summary>
        event Action<TrainingClass> ClassAdded;

        /// <summary>
        /// Raised after a class color change, with the new color.
        /// </summary>
        event Action<TrainingClass, Color> ClassModified;

        /// <summary>
        /// Shows the window of the class editor.
        /// </summary>
        /// <param name="parent">Parent window of the class editor, which will be the owner of the shown window.</param>
        /// <returns></returns>
        DialogResult ShowDialog(IWin32Window parent);
    }
}
