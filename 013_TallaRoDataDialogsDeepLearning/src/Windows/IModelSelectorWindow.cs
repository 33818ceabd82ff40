/*
 * Disposable modal model selector: SetModels supplies the list, and the window raises events
 * asking to remove models by name or switch to a named model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    public interface IModelSelectorWindow: IDisposable
    {
        DialogResult ShowDialog(IWin32Window parent);
        void SetModels(List<ModelDescription> newModels);
        event ModelRemoveRequestDelegate ModelRemoveRequested;
        event Action<string> ModelChangeRequested;
    }
}
