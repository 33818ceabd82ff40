using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.GridSearch
{
    /// <summary>
    /// Lets the user tick the grid columns to show.
    /// </summary>
    public class ColumnsVisibilityForm : Form
    {
        public class Column
        {
            public string Name { get; }
            public string DisplayName { get; }
            public bool Checked { get; set; }
            public string Tooltip { get; }

            public Column(string name, string displayName, bool isChecked, string tooltip)
            {
                Name = name;
                DisplayName = displayName;
                Checked = isChecked;
                Tooltip = tooltip;
            }

            public override string ToString() => DisplayName ?? Name;
        }

        private readonly CheckedListBox list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private List<Column> columns = new List<Column>();

        public ColumnsVisibilityForm()
        {
            Text = Translator.Tr("Visible columns");
            Width = 320;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = Translator.Tr("&OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
            FormClosing += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    for (int i = 0; i < list.Items.Count; i++)
                        ((Column)list.Items[i]).Checked = list.GetItemChecked(i);
            };
        }

        public List<Column> Columns
        {
            get { return columns; }
            set
            {
                columns = value;
                list.Items.Clear();
                foreach (var column in columns)
                    list.Items.Add(column, column.Checked);
            }
        }
    }
}
