using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A DataGridView drawn through a back buffer, so large grids do not flicker while scrolling.
    /// </summary>
    public class DoubleBufferedDataGridView : DataGridView
    {
        public DoubleBufferedDataGridView()
        {
            DoubleBuffered = true;
        }
    }
}
