using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs
{
    public static class WinTools
    {
        #region Lockowanie rysowania

        const int WM_SETREDRAW = 0xB; 
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        // Wstrzymuj¹ rysowanie danego kontrolera (innego ni¿ new @parent, poniewa¿ ten dzia³a niepoprawinie)
        public static void SuspendDrawing(Control parent)
        {
            // WM_SETREDRAW with false stops the window from repainting until redraw is turned on
            // again; every call here should be paired with one of the resume methods.
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        // Wznawia rysowanie danego kontrolera (innego ni¿ new @parent, poniewa¿ ten dzia³a niepoprawinie)  
        public static void ResumeDrawing(Control parent)
        {
            // Turning redraw back on does not repaint by itself, so Refresh forces an immediate
            // paint of what changed meanwhile.
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        public static void ResumeDrawingAndInvalidate(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            // Invalidate only queues the repaint, unlike Refresh, so painting waits for the
            // message loop.
            parent.Invalidate();
        }

        #endregion
    }
}
