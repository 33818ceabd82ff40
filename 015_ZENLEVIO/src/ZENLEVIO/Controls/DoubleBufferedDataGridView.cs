using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A data grid that paints through a back buffer, so scrolling and updates do not flicker.
    /// </summary>
    public class DoubleBufferedDataGridView : DataGridView
    {
        private bool addingItem;

        public DoubleBufferedDataGridView()
        {
            DoubleBuffered = true;
        }

        private int ListCount => DataSource == null ? 0 : BindingContext[DataSource, DataMember].Count;

        /// <summary>
        /// Mono's grid follows each move of the bound list's position with its current cell. When
        /// the first item comes into an empty list it does so before it shows the item's row, onto
        /// the new-row placeholder, which would add another item; that move is left out, and so
        /// are those while the user's new item is added.
        /// </summary>
        protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
        {
            if (addingItem || (rowIndex >= 0 && rowIndex == NewRowIndex && ListCount > rowIndex))
                return false;
            return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
        }

        /// <summary>
        /// Entering the new-row placeholder adds an item to the bound list at once and puts the
        /// current cell on its row. Mono's own way takes the placeholder out before the item's row
        /// comes, which loses the current cell, or cancels the item again.
        /// </summary>
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            if (DataSource == null)
            {
                base.OnUserAddedRow(e);
                return;
            }
            int column = CurrentCellAddress.X;
            var manager = BindingContext[DataSource, DataMember];
            addingItem = true;
            try
            {
                manager.AddNew();
                manager.EndCurrentEdit();
            }
            finally
            {
                addingItem = false;
            }
            base.SetCurrentCellAddressCore(column, manager.Count - 1, true, false, false);
        }
    }
}
