/*
 * Two-way window contract: the owner pushes training start, status, finish, error and
 * report-generated notices in, and the window raises parameterless events requesting training or a
 * report, or signalling an error or finish.
 */
using System;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows.AutoControlWindow
{
    public interface IAutoControlWindow
    {
        void Show(IWin32Window parent);
        void ReportTrainingFinished(CloseEventArgs e);
        void ReportStatusChanged(StatusChangedEventArgs status);
        void ReportTrainingStarted();
        void ReportError();
        void ReportReportGenerated();
        event Action TrainingStartRequested;
        event Action ErrorOccurred;
        event Action Finished;
        event Action GenerateReportRequested;
    }
}
