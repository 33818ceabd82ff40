using System.Windows.Forms;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Sends mouse wheel messages to the control under the pointer rather than to the focused one. Under Mono the window
    /// system already delivers the wheel to the window under the pointer, so every message passes on unchanged.
    /// </summary>
    internal class MouseWheelFilter : IMessageFilter
    {
        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }
    }
}
