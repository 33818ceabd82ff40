using System.Collections.Generic;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface ISaveFileDialog : IFileDialog
    {
    }

    /// <summary>
    /// The controller's file and folder dialogs, over the WinForms ones.
    /// </summary>
    internal class OpenFileDialogAdapter : IOpenFileDialog
    {
        private readonly OpenFileDialog dialog = new OpenFileDialog();

        public string Filter { get => dialog.Filter; set => dialog.Filter = value; }
        public string FileName { get => dialog.FileName; set => dialog.FileName = value; }
        public bool Multiselect { get => dialog.Multiselect; set => dialog.Multiselect = value; }
        public bool CheckFileExists { get => dialog.CheckFileExists; set => dialog.CheckFileExists = value; }
        public IEnumerable<string> FileNames => dialog.FileNames;
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public void Dispose() => dialog.Dispose();
    }

    internal class SaveFileDialogAdapter : ISaveFileDialog
    {
        private readonly SaveFileDialog dialog = new SaveFileDialog();

        public string Filter { get => dialog.Filter; set => dialog.Filter = value; }
        public string FileName { get => dialog.FileName; set => dialog.FileName = value; }
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public void Dispose() => dialog.Dispose();
    }

    internal class FolderBrowserDialogAdapter : IFolderBrowserDialog
    {
        private readonly FolderBrowserDialog dialog = new FolderBrowserDialog();

        public string Title { get => dialog.Description; set => dialog.Description = value; }
        public string SelectedPath { get => dialog.SelectedPath; set => dialog.SelectedPath = value; }
        public DialogResult ShowDialog() => dialog.ShowDialog();
        public void Dispose() => dialog.Dispose();
    }
}
