/*
 * Shows a placeholder row for a property whose type has not been chosen yet, drawn with the
 * controller's uninstantiated brush and showing "<T>" as its type and value. Clicking the value
 * column, or choosing "Select Type" from the context menu, passes the row to the controller's port
 * instantiation request. The row holds no value, so the nil, restore and default operations do
 * nothing and IsValueNil reports false. Hiding and showing flip ValueHidden, report the change
 * through UpdateData and force a repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TallaRo.Studio;
using Amr;
using TallaRo.Plugins.PropertiesTypes;

namespace ZENLEVIO.Controls.PropertyType
{
    public class Uninstantiated : RowPresenter
    {
        internal override Brush CustomBackBrush
        {
            get { return ParentController.UninstantiatedPropertyBrush; }
        }

        public Uninstantiated(PropertiesControl parentController, string name, bool isHidden, bool isConnected, string tip)
            : base(parentController, null)
        {
            Name = name;
            Connected = isConnected;
            Tooltip = tip;
            ValueHidden = isHidden;

            // Turns on the custom back color, taken from CustomBackBrush above, and makes the row
            // selectable although it holds no value.
            SetState(ItemState.CustomBackColor, true);
            SetState(ItemState.Selectable, true);
        }

        public override void SetNil()
        {
        }

        public override void RestoreFromNil()
        {
        }

        public override void SetDefaultData()
        {
        }

        internal override bool IsHideable
        {
            get { return true; }
        }

        public override bool IsValueNil()
        {
            return false;
        }

        public override string GetTypeAsString()
        {
            return "<T>";
        }

        public override string GetValueAsString()
        {
            return string.Format("<T> ({0})", ParentController.Tr("Click to select type"));
        }

        public override IEnumerable<ContextMenuItem> GetMenuItems()
        {
            yield return new ContextMenuItem(ParentController.Tr("Select Type") + "...", SelectFilterType);
            yield return new ContextMenuItem("-");

            // Hide or Show appears only while editing is not locked, and only the one matching the
            // current hidden state; both use Ctrl+H.
            if (IsHideable && !ParentController.IsEditingLocked())
            {
                if (!ValueHidden)
                {
                    yield return new ContextMenuItem(
                        ParentController.Tr("Hide Property"),
                        Hide,
                        Keys.H | Keys.Control);
                }
                else
                {
                    yield return new ContextMenuItem(
                        ParentController.Tr("Show Property"),
                        Show,
                        Keys.H | Keys.Control);
                }
            }
        }

        protected override System.Drawing.Color GetFontColor(ColumnName columnName)
        {
            // Disabled or frozen rows are greyed first, and hover or selection takes precedence
            // over the connected color.
            if (!ParentController.Enabled || IsFrozen)
            {
                return SystemColors.GrayText;
            }

            if (HasState(ItemState.Hover) || HasState(ItemState.Selected))
            {
                return SystemColors.HighlightText;
            }

            if (Connected)
            {
                return ParentController.ForeColor;
            }

            return base.GetFontColor(columnName);
        }

        internal override void OnClick(MouseEventArgs e)
        {
            // Only the value column starts type selection; other columns keep the base click
            // handling.
            if (ParentController.SelectedColumn == ColumnName.Value)
            {
                SelectFilterType();
            }
            else
            {
                base.OnClick(e);
            }
        }

        private void SelectFilterType()
        {
            // Requests for port instantiation are redirected to the parent's controller.
            ParentController.OnRequestPortInstatiation(this);
        }

        public override void Hide()
        {
            if (IsHideable)
            {
                ValueHidden = true;
                // Passes true here and false in Show, matching the new ValueHidden, with Name as
                // both the property and the change target.
                ParentController.UpdateData(this, Name, true, null, ChangeReason.HideValue, Name);
                ParentController.ForceRepaint();
            }
        }

        public override void Show()
        {
            if (IsHideable)
            {
                ValueHidden = false;
                ParentController.UpdateData(this, Name, false, null, ChangeReason.ShowValue, Name);
                ParentController.ForceRepaint();
            }
        }

        public override void OnMouseOver(ColumnName column, ref bool revertCursor, ref bool suppressCursorChange, ref Cursor newCursor)
        {
            // Over the value column the cursor becomes a hand and stays so; other columns leave
            // the ref values untouched.
            if (column == ColumnName.Value)
            {
                newCursor = TallaRo.Studio.Cursors.Hand;
                suppressCursorChange = true;
                revertCursor = false;
            }
        }
    }
}
