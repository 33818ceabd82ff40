/*
 * View for model details: it holds a Form and a ModelDetailsData model, refreshes itself through
 * SetData, and shows itself or message boxes over an owner.
 */
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface IModelDetailsView
    {
        Form Form { get; set; }
        ModelDetailsData Model { get; set; }
        void SetData();
        DialogResult ShowDialog(IWin32Window owner);
        DialogResult ShowMessageBox(IWin32Window owner, string title, string header, string message,
                                    MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
