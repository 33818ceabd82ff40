/*
 * Controller for the model details dialog, shown modally over an owner.
 */
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface IModelDetailsController
    {
        DialogResult ShowDialog(IWin32Window owner);
    }
}
