using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// Shows the entries of the program's log, one a row with its date, time and level; clearing
    /// the log clears it. Entries may come from any thread.
    /// </summary>
    public class Console : UserControl
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly DataGridViewTextBoxColumn date = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn time = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn level = new DataGridViewTextBoxColumn();
        private readonly DataGridViewTextBoxColumn message = new DataGridViewTextBoxColumn();

        public event EventHandler<EventArgs> DebugModeChanged;

        public Console()
        {
            message.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.Columns.AddRange(date, time, level, message);
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersVisible = false;
            grid.BorderStyle = BorderStyle.None;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            Controls.Add(grid);
            Log.Instance.ItemAdded += Log_ItemAdded;
            Log.Instance.Cleared += Log_Cleared;
        }

        public int DateColumnWidth { get => date.Width; set => date.Width = value; }
        public int TimeColumnWidth { get => time.Width; set => time.Width = value; }
        public int LevelColumnWidth { get => level.Width; set => level.Width = value; }
        public bool ShowDate { get => date.Visible; set => date.Visible = value; }
        public bool ShowTime { get => time.Visible; set => time.Visible = value; }
        public bool ShowLevel { get => level.Visible; set => level.Visible = value; }

        public bool WrapMessage
        {
            get => message.DefaultCellStyle.WrapMode == DataGridViewTriState.True;
            set
            {
                message.DefaultCellStyle.WrapMode = value ? DataGridViewTriState.True : DataGridViewTriState.False;
                grid.AutoSizeRowsMode = value ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            }
        }

        public void CopySelectedCellText()
        {
            string text = grid.CurrentCell?.Value as string;
            if (!string.IsNullOrEmpty(text))
                Clipboard.SetText(text);
        }

        /// <summary>
        /// All entries shown, one a line: "[date time] level: message".
        /// </summary>
        public string GetLogText()
        {
            var text = new StringBuilder();
            foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>())
                text.AppendFormat("[{0} {1}] {2}: {3}", row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, row.Cells[3].Value).AppendLine();
            return text.ToString();
        }

        private void Log_ItemAdded(object sender, LogItemEventArgs e)
        {
            LogItem item = e.LogItem;
            RunOnUiThread(() =>
            {
                int index = grid.Rows.Add(item.DateTime.ToShortDateString(), item.DateTime.ToLongTimeString(), item.Level.ToString().ToLowerInvariant(), item.Message);
                if (grid.DisplayedRowCount(false) > 0)
                    grid.FirstDisplayedScrollingRowIndex = index;
            });
        }

        private void Log_Cleared(object sender, EventArgs e)
        {
            RunOnUiThread(() => grid.Rows.Clear());
        }

        private void RunOnUiThread(Action action)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Log.Instance.ItemAdded -= Log_ItemAdded;
                Log.Instance.Cleared -= Log_Cleared;
            }
            base.Dispose(disposing);
        }
    }
}
