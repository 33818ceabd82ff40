/*
 * Disposable modal export dialog whose read-only properties give the chosen file name, dataset and
 * annotator names, and two option flags.
 */
using System;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    public interface IZillinExportDialog : IDisposable
    {
        DialogResult ShowDialog(IWin32Window parent);
        string FileName { get; }
        bool ExportImages { get; }
        string DatasetName { get; }
        string AnnotatorName { get; }
        bool NavigateToFile { get; }
    }
}
