using System;
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Represents the Windows Colors Dialog.
    /// </summary>
    /// <seealso cref="IDialog" />
    public interface IColorDialog : IDialog, IDisposable
    {
        /// <summary>
        /// Gets or sets the selected color in the dialog.
        /// </summary>
        Color Color { get; set; }
    }
}
