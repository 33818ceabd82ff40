/*
 * Shows a list of startup services in a grid with Add, Edit and Remove buttons, and raises
 * ListChanged when cells are edited, a dialog closes with OK, or items are removed. The grid is
 * bound through AdditionalServices. Add, Edit and Remove all go back through that setter, which
 * rebinds the grid and updates the Remove button. Column layout is applied on Load, and button
 * captions come from Translator.
 */
using TallaRo.Runtime.StartupServices;
using ZENLEVIO.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TallaRo.Runtime.Settings
{
    public partial class StartupListControl : UserControl, ITranslatableControl
    {
        /// <summary>
        /// Compared with ColumnIndex, which is the column's position in the Columns collection, not
        /// its DisplayIndex; this column alone may be left empty.
        /// </summary>
        private const int ArgumentsColumnIndex = 2;

        /// <summary>
        /// Value must not be null. Every assignment, even of the same list, builds a new binding so
        /// the grid redraws from the list, and Remove is enabled only when items exist.
        /// </summary>
        public List<IStartupService> AdditionalServices
        {
            get => additionalServices;
            set
            {
                additionalServices = value;
                dataGridView.DataSource = new BindingSource(new BindingList<IStartupService>(value), null);
                RemoveBtn.Enabled = additionalServices.Any();
            }
        }

        private List<IStartupService> additionalServices;

        /// <summary>
        /// Raised with empty args after a cell edit, after Add or Edit closes with OK, and after a
        /// removal.
        /// </summary>
        public EventHandler ListChanged;

        public StartupListControl()
        {
            InitializeComponent();

            Translator.RegisterTranslation(this);

            Load += OnLoad;
            dataGridView.DataError += DataGridViewOnDataError;
            dataGridView.CellValidating += DataGridViewOnCellValidating;
            dataGridView.CellValueChanged += DataGridViewOnCellValueChanged;
            dataGridView.CellToolTipTextNeeded += DataGridViewOnCellToolTipTextNeeded;
        }

        /// <summary>
        /// Each column is looked up by its bound property name and skipped if the grid has not
        /// generated it. State columns are hidden, and the visible order becomes FilePath,
        /// Arguments, Timeout, with FilePath filling the width.
        /// </summary>
        private void InitializeDataView()
        {
            if (dataGridView.Columns["Ready"] != null)
            {
                dataGridView.Columns["Ready"].Visible = false;
            }

            if (dataGridView.Columns["ShouldReportError"] != null)
            {
                dataGridView.Columns["ShouldReportError"].Visible = false;
            }

            if (dataGridView.Columns["IsCanceled"] != null)
            {
                dataGridView.Columns["IsCanceled"].Visible = false;
            }

            if (dataGridView.Columns["Arguments"] != null)
            {
                dataGridView.Columns["Arguments"].DisplayIndex = 1;
            }

            if (dataGridView.Columns["Timeout"] != null)
            {
                dataGridView.Columns["Timeout"].DisplayIndex = 2;
                dataGridView.Columns["Timeout"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            }

            if (dataGridView.Columns["FilePath"] != null)
            {
                dataGridView.Columns["FilePath"].DisplayIndex = 0;
                dataGridView.Columns["FilePath"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dataGridView.Columns["FilePath"].HeaderText = "Application";
            }
        }

        /// <summary>
        /// Removes the items of the selected rows from the given list in place, then returns a new
        /// List of what remains. Removal runs from highest index to lowest so earlier removals
        /// don't shift later ones. With rows 1 and 3 selected among five items, index 3 goes first,
        /// then 1. Indices outside the list are skipped.
        /// </summary>
        private List<IStartupService> RemoveSafely(IList<IStartupService> copiedList)
        {
            var selectedRowsIndices = new int[dataGridView.SelectedRows.Count];
            for (var i = 0; i < dataGridView.SelectedRows.Count; i++)
            {
                selectedRowsIndices[i] = dataGridView.SelectedRows[i].Index;
            }

            var sortedList = selectedRowsIndices.ToList();
            sortedList.Sort();
            foreach (var item in Enumerable.Reverse(sortedList.ToArray()))
            {
                if (item >= 0 && item < copiedList.Count)
                {
                    copiedList.RemoveAt(item);
                }
            }
            return copiedList.ToList();
        }

        /// <summary>
        /// An empty value in any column but the arguments column cancels the edit, discarding the
        /// typed value.
        /// </summary>
        private void DataGridViewOnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (string.IsNullOrEmpty(e.FormattedValue.ToString()) && e.ColumnIndex != ArgumentsColumnIndex)
            {
                dataGridView.CancelEdit();
            }
        }

        private void DataGridViewOnCellValueChanged(object sender, DataGridViewCellEventArgs e) 
            => ListChanged?.Invoke(this, EventArgs.Empty); 

        private void DataGridViewOnDataError(object sender, DataGridViewDataErrorEventArgs e) => e.Cancel = false;

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (!(sender is DataGridView dataGreed))
            {
                return;
            }

            RemoveBtn.Enabled = ((DataGridView)sender).SelectedRows.Count > 0;
            // Edit needs exactly one selected row because its dialog handles a single service.
            EditButton.Enabled = ((DataGridView)sender).SelectedRows.Count == 1;
        }

        private void DataGridViewOnCellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {
            // Negative RowIndex is a header cell. The row index is used as the list index, so rows
            // must stay in list order.
            if (e.RowIndex >= 0)
            {
                e.ToolTipText = AdditionalServices[e.RowIndex]?.GetTip();
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            InitializeDataView();
        }

        private void AddBtn_Click(object sender, EventArgs e)
        {
            using (var dialog = new StartupProcessWindow(this))
            {
                // Rebinds on every close, whatever the result, so changes the dialog made show up;
                // ListChanged is raised only for OK.
                dialog.FormClosed += delegate
                {
                    AdditionalServices = AdditionalServices;
                };
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                ListChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            if (!AdditionalServices.Any() || dataGridView.SelectedRows.Count != 1)
            {
                return;
            }

            using (var dialog = new StartupProcessWindow(this, AdditionalServices[dataGridView.SelectedRows[0].Index]))
            {
                dialog.FormClosed += delegate
                {
                    AdditionalServices = AdditionalServices;
                };
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                ListChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void RemoveBtn_Click(object sender, EventArgs e)
        {
            if (!AdditionalServices.Any() || dataGridView.SelectedRows.Count < 1)
            {
                return;
            }

            // Taken before the rebind resets the rows. Afterwards the row now at that index is
            // selected if it exists. With five rows and row 2 removed, the former row 3 is
            // selected. Removing the last row skips the step.
            var lastRowIndex = dataGridView.SelectedRows[dataGridView.SelectedRows.Count - 1].Index;
            AdditionalServices = RemoveSafely(AdditionalServices);
            ListChanged?.Invoke(this, EventArgs.Empty);

            if (dataGridView.Rows.Count > lastRowIndex)
            {
                dataGridView.Rows[0].Selected = false;
                dataGridView.Rows[lastRowIndex].Selected = true;
            }
        }

        public void Retranslate()
        {
            AddBtn.Text = Translator.Tr("Add");
            EditButton.Text = Translator.Tr("Edit");
            RemoveBtn.Text = Translator.Tr("Remove");
        }

        public bool IsTranslatableControlDisposed()
        {
            return IsDisposed;
        }
    }
}
