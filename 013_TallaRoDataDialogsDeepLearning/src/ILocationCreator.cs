using System;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Allows to choose network model.
    /// </summary>
    /// <seealso cref="IDisposable" />
    public interface ILocationCreator : IDisposable
    {
        /// <summary>
        /// ModelPath should be read after ShowDialog returns.
        /// </summary>
        DialogResult ShowDialog();
        string ModelPath { get; }
    }
}
