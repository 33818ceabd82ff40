/*
 * Disposable comparer dialog contract: Models and SelectorMode are write-only inputs,
 * SelectedModel is a read-only output, and ShowDialog takes an owner window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    public interface IModelsComparerForm: IDisposable
    {
        IList<ModelDescription> Models { set; }
        bool SelectorMode { set; }
        string SelectedModel { get; }
        DialogResult ShowDialog(IWin32Window window);
    }
}
