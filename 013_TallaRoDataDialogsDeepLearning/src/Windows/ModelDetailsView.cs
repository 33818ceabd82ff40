using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Shows the model details: every parameter with its current value and the value the stored
    /// model was trained with, and the training's statistics; rows that differ are marked.
    /// </summary>
    internal class ModelDetailsView : System.Windows.Forms.Form, IModelDetailsView
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        public ModelDetailsView()
        {
            Text = Translator.Tr("Model details");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 480);
            grid.Columns.Add("Category", Translator.Tr("Category"));
            grid.Columns.Add("Name", Translator.Tr("Parameter"));
            grid.Columns.Add("Current", Translator.Tr("Current value"));
            grid.Columns.Add("Stored", Translator.Tr("Trained model"));
            Controls.Add(grid);
            Form = this;
        }

        public System.Windows.Forms.Form Form { get; set; }

        public ModelDetailsData Model { get; set; }

        public void SetData()
        {
            grid.Rows.Clear();
            foreach (var item in Model.Items)
            {
                int row = grid.Rows.Add(Translator.Tr(item.Category), Translator.Tr(item.Name), item.CurrentValue ?? "", item.StoredValue ?? "");
                if (item.CurrentValue != null && item.StoredValue != null && item.CurrentValue != item.StoredValue)
                    grid.Rows[row].DefaultCellStyle.ForeColor = Color.DarkRed;
            }
        }

        public DialogResult ShowMessageBox(IWin32Window owner, string title, string header, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ZENLEVIO.Forms.MessageBox.Show(owner, title, header, message, buttons, icon);
        }
    }
}
