/*
 * Stands in for a property whose value is invalid, drawn with the controller's invalid brush and
 * shown with type "Unknown" and value "Invalid value". Every editing action is a no-op. The row
 * cannot be hidden, offers no menu items and reports a non-nil value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    public class Zombie : RowPresenter
    {
        internal override Brush CustomBackBrush
        {
            get { return ParentController.InvalidPropertyBrush; }
        }

        public Zombie(PropertiesControl parentController, string name, bool isHidden, bool isConnected, string tip)
            : base(parentController, null)
        {
            // Only the name and connection state are kept from the arguments.
            Name = name;
            Connected = isConnected;
            SetState(ItemState.CustomBackColor, true);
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

        public override void Hide()
        {
        }

        public override void Show()
        {
        }

        internal override bool IsHideable
        {
            get { return false; }
        }

        public override bool IsValueNil()
        {
            return false;
        }

        public override string GetTypeAsString()
        {
            return ParentController.Tr("Unknown");
        }

        public override string GetValueAsString()
        {
            return ParentController.Tr("Invalid value");
        }

        public override IEnumerable<ContextMenuItem> GetMenuItems()
        {
            yield break;
        }

        protected override System.Drawing.Color GetFontColor(ColumnName columnName)
        {
            // Hidden rows are greyed here as well, before hover, selection and connection are
            // considered.
            if (!ParentController.Enabled || ValueHidden || IsFrozen)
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

        protected override Font GetFontStyle(ColumnName columnName)
        {
            // The regular font is used for every column.
            return ParentController.Font;
        }
    }
}
