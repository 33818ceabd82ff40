using System.Windows.Forms;

namespace TallaRo.Studio
{
    /// <summary>
    /// The hand cursors of the grids, charts and lists, and the delete cursor: pointing, open (can drag) and closed (dragging).
    /// </summary>
    public static class Cursors
    {
        public static Cursor Hand => System.Windows.Forms.Cursors.Hand;

        public static Cursor OpenedHand => System.Windows.Forms.Cursors.Hand;

        public static Cursor ClosedHand => System.Windows.Forms.Cursors.SizeAll;

        /// <summary>
        /// The cursor of the tools that delete what is clicked.
        /// </summary>
        public static Cursor Delete => System.Windows.Forms.Cursors.No;
    }
}
