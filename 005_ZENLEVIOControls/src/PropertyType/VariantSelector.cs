/*
 * Turns CustomListSelector into the "Filter" row for choosing another variant of a filter, with
 * manual notification on and a translated name that Retranslate refreshes. The plugin is offered
 * only while the controller reports no active program, and it opens the same "VariantList" editor.
 * After the base drawing, the row draws a grid-colored line along its bottom edge.
 */
using System.Collections.Generic;
using System.Drawing;
using TallaRo.Studio;
using Amr;

namespace ZENLEVIO.Controls.PropertyType
{
    public class VariantSelector : CustomListSelector
    {
        public VariantSelector(PropertiesControl parentController,
            List<string> elements, string defaultOption, string currentOption)
            : base(parentController, "Filter", elements, defaultOption, currentOption, true)
        {
            // The base receives the untranslated "Filter", and both names are then replaced with
            // the translated text.
            Name = ParentController.Tr("Filter") ;
            PropertyName = ParentController.Tr("Filter");
        }

        internal override string GetToolTip(ColumnName selectedColumn)
        {
            return ParentController.Tr("Current filter variant: ") + GetTooltipValue();
        }

        public override string Tooltip
        {
            get
            {
                return ParentController.Tr("This field allows you to select other filter's variant.") + "\n\n" + GetToolTip(ColumnName.Default);
            }
            // Assigned values are ignored, so the tooltip is built from the current value each
            // time it is read.
            set
            {
            }
        }

        public override bool HasEditor
        {
            get
            {
                return false;
            }
        }

        public override bool HasPlugin
        {
            get
            {
                return !ParentController.IsProgramActive();
            }
        }

        public override void OpenPlugin(bool fastOpen)
        {
            ParentController.CreateEditPlugin(this, "VariantList", Name, fastOpen);
        }

        internal override void Retranslate()
        {
            Name = ParentController.Tr("Filter");
            PropertyName = ParentController.Tr("Filter");
            base.Retranslate();
        }

        protected override Font GetFontStyle(ColumnName columnName)
        {
            // Connected rows show the value in bold; otherwise only the name column is bold.
            if (Connected && columnName == ColumnName.Value)
            {
                return ParentController.BoldFont;
            }

            if (columnName != ColumnName.Name)
            {
                return ParentController.Font;
            }
            else
            {
                return ParentController.BoldFont;
            }
        }

        public override void DrawRow(Point position, Graphics context)
        {
            base.DrawRow(position, context);
            // The line sits on the row's last pixel row, at position.Y + LineHeight - 1, spanning
            // the full line width.
            context.DrawLine(ParentController.GridColor, 0, position.Y + ParentController.Manager.LineHeight - 1, ParentController.Manager.LineWidth, position.Y + ParentController.Manager.LineHeight - 1);
        }
    }
}
