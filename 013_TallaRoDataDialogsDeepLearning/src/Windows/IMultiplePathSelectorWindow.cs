/*
 * Disposable modal path picker: Directories and the working directory go in, and Paths is the list
 * a caller reads back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    public interface IMultiplePathSelectorWindow: IDisposable
    {
        List<MultiplePathSelectorWindow.FilenameListPair> Directories { set; }
        List<string> Paths { get; }
        void SetWorkingDirectory(string newPath);
        DialogResult ShowDialog(IWin32Window parent);
    }
}
