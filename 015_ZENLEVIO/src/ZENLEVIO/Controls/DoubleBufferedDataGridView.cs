using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A data grid that paints through a back buffer, so scrolling and updates do not flicker.
    /// </summary>
    public class DoubleBufferedDataGridView : DataGridView
    {
        public DoubleBufferedDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}
