using System.Windows.Forms;

namespace TallaRo.Studio
{
    /// <summary>
    /// The hand cursors of the grids, charts and lists: pointing, open (can drag) and closed (dragging).
    /// </summary>
    public static class Cursors
    {
        public static Cursor Hand => System.Windows.Forms.Cursors.Hand;

        public static Cursor OpenedHand => System.Windows.Forms.Cursors.Hand;

        public static Cursor ClosedHand => System.Windows.Forms.Cursors.SizeAll;
    }
}
