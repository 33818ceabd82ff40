using System;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents the base interface for all Win32 dialogs windows.
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public interface IDialog : IDisposable
    {
        /// <summary>
        /// Shows the dialog window.
        /// </summary>
        /// <returns></returns>
        DialogResult ShowDialog();
    }
}
