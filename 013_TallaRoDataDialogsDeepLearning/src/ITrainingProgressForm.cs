/*
 * Disposable progress window contract with two-way flow: callers push progress, marquee state,
 * errors and completion into it, while the form raises events asking for a stopping-condition
 * check or a stop with a StopReason.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Communication;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public interface ITrainingProgressForm: IDisposable
    {
        event Action<CheckStoppingEventArgs> CheckStoppingConditions;
        event Action<StopReason> StopRequested;

        event EventHandler Closed;
        void Clear();
        void Start();

        void Show(IWin32Window window);
        void ParsePreviousResults(List<float> answer);
        void Disconnect();

        bool IsDisposed { get; }

        void SetProgress(ProgressInfo progressInfo);
        void SetMarque(bool value);
        void FinishWork(bool gracefulClosing);
        void ShowError(string message);
        void Close();
    }
}
