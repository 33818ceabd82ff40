/*
 * Abstracts a progress dialog that can be shown modally, updated, restyled, closed and disposed.
 */
using System;
using System.Windows.Forms;

namespace ZENLEVIO.Forms
{
    public interface IWaitForm : IDisposable
    {
        void SetStyle(ProgressBarStyle newStyle);

        DialogResult ShowDialog();

        bool IsHandleCreated { get; }

        void SetProgressBarValue(int progress);

        void Close();
    }
}
