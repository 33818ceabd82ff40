using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLEVIO.Controls.PropertyType
{
    /// <summary>
    /// A row of the grid with a name and a value text: it lays itself and its expanded children out
    /// line by line, draws both columns and offers its context menu.
    /// </summary>
    public class RowPresenter : BaseProperty
    {
        public RowPresenter(PropertiesControl parentController, BaseProperty parent)
            : base(parentController, parent)
        {
        }

        public string Name { get; set; }

        /// <summary>The caption shown in place of the name, if set.</summary>
        public string AlternativeName { get; set; }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>The path from the root row: "Root.Field[2].X".</summary>
        public string GetFullName()
        {
            if (!(Parent is RowPresenter parent))
                return Name;
            return parent.GetFullName() + (Name.StartsWith("[") ? "" : ".") + Name;
        }

        public virtual void SetNil() { }
        public virtual void RestoreFromNil() { }
        public virtual void SetDefaultData() { }
        public virtual void Hide() { }
        public virtual void Show() { }
        internal virtual bool IsHideable => HasState(ItemState.Hideable);
        public virtual bool IsValueNil() => false;
        public virtual string GetTypeAsString() => "";
        public virtual string GetValueAsString() => "";
        public string GetColumnValueText() => GetValueAsString();
        public virtual string GetTooltipValue() => GetValueAsString();
        public virtual string GetTooltipDefaultValue() => "";

        public virtual IEnumerable<ContextMenuItem> GetMenuItems()
        {
            yield break;
        }

        public virtual IEnumerable<ContextMenuItem> GetMenuItemsFromParent(RowPresenter child)
        {
            yield break;
        }

        protected virtual Font GetFontStyle(ColumnName columnName) => ParentController.Font;

        internal override string GetToolTip(ColumnName selectedColumn)
        {
            return string.IsNullOrEmpty(Tooltip) ? GetTooltipValue() : Tooltip;
        }

        /// <summary>A label outline: a rectangle whose right end is a point.</summary>
        public static Point[] MakeLabelPolygon(Rectangle r)
        {
            int tip = r.Height / 2;
            return new[]
            {
                new Point(r.Left, r.Top), new Point(r.Right, r.Top), new Point(r.Right + tip, r.Top + tip),
                new Point(r.Right, r.Bottom), new Point(r.Left, r.Bottom),
            };
        }

        public override void DrawRow(Point offset, Graphics context)
        {
            var manager = ParentController.Manager;
            var row = new Rectangle(0, offset.Y, manager.LineWidth, manager.LineHeight);
            context.FillRectangle(GetBackColorBrush(), row);
            int indent = 4 + IntendLevel * 12;
            var name = new Rectangle(indent, offset.Y, manager.NameWidth - indent, manager.LineHeight);
            if (Expandable)
                TextRenderer.DrawText(context, Expanded ? "−" : "+", ParentController.Font, new Rectangle(indent - 4, offset.Y, 12, manager.LineHeight), GetFontColor(ColumnName.Name), TextFormatFlags.VerticalCenter);
            name.X += Expandable ? 10 : 0;
            TextRenderer.DrawText(context, AlternativeName ?? Name, GetFontStyle(ColumnName.Name), name, GetFontColor(ColumnName.Name), TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            var value = ColumnBound(ColumnName.Value);
            value.Y = offset.Y;
            value.X += 4;
            var color = ValueHidden ? SystemColors.GrayText : GetFontColor(ColumnName.Value);
            TextRenderer.DrawText(context, GetValueAsString(), GetFontStyle(ColumnName.Value), value, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            context.DrawLine(ParentController.GridColor, manager.NameWidth, offset.Y, manager.NameWidth, offset.Y + manager.LineHeight);
        }

        public override BaseProperty GetItemAtXY(int x, int y)
        {
            if (InItemRegion(x, y) && y < Top + Height)
                return this;
            if (!Expanded)
                return null;
            foreach (var child in Children)
            {
                var found = child.GetItemAtXY(x, y);
                if (found != null)
                    return found;
            }
            return null;
        }

        public override int ComputeLayout(int topPosition)
        {
            Top = topPosition;
            Height = ParentController.Manager.LineHeight;
            int bottom = Top + Height;
            if (Expanded)
                foreach (var child in Children)
                    bottom = child.ComputeLayout(bottom);
            return bottom;
        }

        public override void Invalidate()
        {
            ParentController?.Invalidate();
        }

        public override void UpdateControl()
        {
        }
    }
}
