using System;
using System.Windows.Forms;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Tells when the UI thread has run out of messages, also while a modal dialog or menu runs its own loop. Under Mono
    /// every message loop, modal ones included, raises <see cref="Application.Idle"/>, which this forwards.
    /// </summary>
    public static class Win32IdleDetector
    {
        public static event Action ForegroundIdle;

        static Win32IdleDetector()
        {
            Application.Idle += (sender, e) => ForegroundIdle?.Invoke();
        }
    }
}
