using System;
using System.Runtime.InteropServices;

namespace TallaRo.Controls
{
    /// <summary>
    /// user32 calls and window style constants the controls use.
    /// </summary>
    public static class Win32Wrappers
    {
        public const int WS_EX_COMPOSITED = 0x02000000;

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, bool wParam, int lParam);
    }
}
