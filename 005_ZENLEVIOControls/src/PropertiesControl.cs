using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Amr;
using ZENLEVIO.Common;
using ZENLEVIO.Controls.PropertyType;

namespace ZENLEVIO.Controls
{
    /// <summary>Why a property's value was reported as changed.</summary>
    public enum ChangeReason
    {
        ValueChanged,
        PluginChanged,
        DefaultValueSet,
        SetNil,
        RestoreFromNil,
        ValueInserted,
        ValueRemoved,
        HideValue,
        ShowValue,
    }

    /// <summary>The columns of the grid: the property name and its value.</summary>
    public enum ColumnName
    {
        Name,
        Value,
        Default,
    }

    /// <summary>What the grid asks its owner to do with a value (the owner knows the clipboard format).</summary>
    public enum IoOperation
    {
        CopyValueToClipboard,
        PasteValueFromClipboard,
    }

    /// <summary>One entry of a row's context menu; a text of "-" is a separator.</summary>
    public class ContextMenuItem
    {
        public string Text { get; }
        public Action<object> Action { get; }
        public object Data { get; }
        public Keys Shortcut { get; }

        public ContextMenuItem(string text, Action<object> action = null, object data = null)
        {
            Text = text;
            Action = action;
            Data = data;
        }

        public ContextMenuItem(string text, Action action, Keys shortcut = Keys.None) : this(text, o => action())
        {
            Shortcut = shortcut;
        }
    }

    /// <summary>
    /// The property grid: rows (BaseProperty) in optional categories, a name column and a value
    /// column; a click on a value edits it in place and the change is reported by PropertyChanged.
    /// </summary>
    public class PropertiesControl : UserControl
    {
        /// <summary>A titled group of rows; rows added without a title go to the untitled group.</summary>
        protected class Category
        {
            public string title;
            public string AlternativeTitle { get; set; }
            public readonly List<BaseProperty> Rows = new List<BaseProperty>();
        }

        /// <summary>Column positions and the height of a line.</summary>
        public class ColumnsManager
        {
            public class Column
            {
                public int Left;
                public int Width;
            }

            private readonly PropertiesControl owner;
            public ColumnsManager(PropertiesControl owner) { this.owner = owner; }

            public int LineHeight => owner.Font.Height + 6;
            public int LineWidth => owner.ClientSize.Width;
            public int NameWidth => Math.Max(60, LineWidth * 2 / 5);

            public Column this[ColumnName name] => name == ColumnName.Name
                ? new Column { Left = 0, Width = NameWidth }
                : new Column { Left = NameWidth, Width = Math.Max(0, LineWidth - NameWidth) };

            public Column this[int index] => this[(ColumnName)index];
        }

        protected readonly List<Category> categories = new List<Category>();
        private readonly Label helpLabel = new Label { Dock = DockStyle.Bottom, Visible = false, AutoSize = false, Height = 48 };
        private readonly ToolTip toolTip = new ToolTip();
        private string helpUrl;
        private int suspended;
        private BaseProperty selected;
        private BaseProperty hovered;
        private Control editor;

        public event EventHandler<PropertyChangedArgs> PropertyChanged;
        public event Action<object, string> RequestHelpPage;
        public event EventHandler<RestoreFromNilArgs> RestoreFromNil;
        public event EventHandler<PortActionArgs> RequestPortInstantiation;
        /// <summary>Asked for an edit plugin by name; without a handler the grid offers the value's list itself.</summary>
        public event Action<RValue, string, string, bool> RequestEditPlugin;
        public event Func<RValue, IoOperation, object, object> RequestIoOperation;

        public ColumnsManager Manager { get; }
        public Brush InvalidPropertyBrush { get; set; } = new SolidBrush(Color.MistyRose);
        public Brush UninstantiatedPropertyBrush { get; set; } = new SolidBrush(Color.LightYellow);
        public Brush HighlightBrush { get; set; } = new SolidBrush(Color.FromArgb(245, 245, 245));
        public Brush BackgroundBrush { get; set; } = new SolidBrush(SystemColors.Window);
        public Brush FirstBackgroundBrush { get; set; } = new SolidBrush(SystemColors.Window);
        public Brush SecondBackgroundBrush { get; set; } = new SolidBrush(Color.FromArgb(240, 240, 240));
        public bool HighlightOddRows { get; set; }
        public bool HighlightOddPartial { get; set; }
        public Pen GridColor { get; set; } = new Pen(SystemColors.ControlLight);
        private Font boldFont;
        public Font BoldFont => boldFont != null && boldFont.Size == Font.Size ? boldFont : (boldFont = new Font(Font, FontStyle.Bold));
        public ColumnName SelectedColumn { get; private set; }
        public Point ScrollOffset => new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
        public bool HelpButtonVisible { get; set; }
        public bool EditingLocked { get; set; }
        public bool ProgramActive { get; set; }

        public PropertiesControl()
        {
            Manager = new ColumnsManager(this);
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = SystemColors.Window;
            Controls.Add(helpLabel);
            helpLabel.Click += (s, e) => { if (helpUrl != null) RequestHelpPage?.Invoke(this, helpUrl); };
        }

        public string Tr(string text) => Translator.Tr(text);

        public bool IsEditingLocked() => EditingLocked;

        public bool IsProgramActive() => ProgramActive;

        /// <summary>All rows, top-level ones in their category order.</summary>
        public IEnumerable<BaseProperty> Properties => categories.SelectMany(c => c.Rows);

        public void AddProperty(BaseProperty property, string category = null)
        {
            var group = categories.FirstOrDefault(c => c.title == category);
            if (group == null)
                categories.Add(group = new Category { title = category });
            group.Rows.Add(property);
            ForceRepaint();
        }

        public void ClearProperties(bool dispose)
        {
            EndEdit(false);
            if (dispose)
                foreach (var row in Properties.OfType<IDisposable>())
                    row.Dispose();
            categories.Clear();
            selected = hovered = null;
            ForceRepaint();
        }

        public void SuspendRedrawing() => suspended++;

        public void ResumeRedrawing()
        {
            if (suspended > 0)
                suspended--;
            ForceRepaint();
        }

        public void ForceRepaint()
        {
            if (suspended > 0)
                return;
            int top = 0;
            foreach (var category in categories)
            {
                if (category.title != null)
                    top += Manager.LineHeight;
                foreach (var row in category.Rows)
                    top = row.ComputeLayout(top);
            }
            AutoScrollMinSize = new Size(0, top);
            Invalidate();
        }

        public void ShowHelp(string title, string text, string url, Image image)
        {
            helpUrl = url;
            helpLabel.Text = title + Environment.NewLine + text;
            helpLabel.Image = null;
            helpLabel.Visible = HelpButtonVisible;
        }

        public void ThemeChanged(Color backColor)
        {
            BackColor = backColor;
            BackgroundBrush = FirstBackgroundBrush = new SolidBrush(backColor);
            ForceRepaint();
        }

        /// <summary>Reports a row's new value (the root row carries the port name).</summary>
        public void UpdateData(BaseProperty root, ChangeReason reason, string affectedName)
        {
            var row = root as RowPresenter;
            UpdateData(root, row?.Name, root.ValueHidden, (root as RValue)?.GetValue(), reason, affectedName);
        }

        public void UpdateData(BaseProperty sender, string portName, bool isHidden, Struct value, ChangeReason reason, string affectedName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedArgs
            {
                PortName = portName,
                Value = value,
                IsHidden = isHidden,
                PropertySender = sender,
                Reason = reason,
                AffectedPortName = affectedName,
            });
            ForceRepaint();
        }

        /// <summary>In manual default mode the row is only marked as default and reported.</summary>
        public void RemoteSetDefaultData(RValue row)
        {
            row.IsManuallyDefault = true;
            UpdateData(row.GetRootProperty(), ChangeReason.DefaultValueSet, row.GetFullName());
        }

        /// <summary>The value a nil row gets back, if the owner supplies one.</summary>
        public Data GetRestoredValue(RValue row)
        {
            var args = new RestoreFromNilArgs(row);
            RestoreFromNil?.Invoke(this, args);
            return args.Handled ? args.Data : null;
        }

        public void OnRequestPortInstatiation(RowPresenter row)
        {
            RequestPortInstantiation?.Invoke(this, new PortActionArgs(row));
        }

        public object OnRequestIoOperation(RValue row, IoOperation operation, object data)
        {
            return RequestIoOperation?.Invoke(row, operation, data);
        }

        /// <summary>
        /// Opens the named plugin for a row. Without an owner's plugin, a row whose value is a list
        /// of choices (the current one first) offers the others in a menu; an enum offers its items.
        /// </summary>
        public void CreateEditPlugin(RValue row, string pluginName, string name, bool fastOpen)
        {
            if (RequestEditPlugin != null)
            {
                RequestEditPlugin(row, pluginName, name, fastOpen);
                return;
            }
            var choices = new List<Data>();
            var value = row.GetValueAsUnwrappedData();
            if (value is Amr.List list)
                choices.AddRange(list.Skip(1));
            else if (value is Amr.Enum e)
                for (int i = 0; i < e.Type.asEnumType().ItemCount; i++)
                    choices.Add(new Amr.Enum(e.Type, i));
            var menu = new ContextMenuStrip();
            foreach (var choice in choices.GroupBy(c => c.ToString()).Select(g => g.First()))
                menu.Items.Add(choice.ToString(), null, (s, a) => row.SetValueFromData(choice));
            var bounds = row.ColumnBound(ColumnName.Value);
            menu.Show(this, new Point(bounds.Left, bounds.Bottom - ScrollOffset.Y));
        }

        /// <summary>Puts an editor over the row's value cell: a list for enums and bools, else a text box.</summary>
        internal void BeginEdit(RValue row)
        {
            EndEdit(false);
            var bounds = row.ColumnBound(ColumnName.Value);
            bounds.Offset(0, -ScrollOffset.Y);
            var options = row.GetValueOptions();
            if (options != null)
            {
                var combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = bounds, Tag = row };
                combo.Items.AddRange(options);
                combo.SelectedItem = row.GetValueAsString();
                combo.SelectionChangeCommitted += (s, e) => EndEdit(true);
                editor = combo;
            }
            else
            {
                var box = new TextBox { Bounds = bounds, Text = row.IsValueNil() ? "" : row.GetValueAsString(), Tag = row };
                box.Leave += (s, e) => EndEdit(true);
                editor = box;
            }
            // Enter and Escape end the edit; taken as input keys, they do not reach the form's accept and cancel buttons.
            editor.PreviewKeyDown += (s, e) => e.IsInputKey |= e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape;
            editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
                {
                    e.SuppressKeyPress = true;
                    EndEdit(e.KeyCode == Keys.Enter);
                }
            };
            Controls.Add(editor);
            editor.Focus();
        }

        /// <summary>Ends in-place editing; with apply, the text becomes the row's value when it parses.</summary>
        public void EndEdit(bool apply)
        {
            var current = editor;
            if (current == null)
                return;
            editor = null;
            var row = (RValue)current.Tag;
            string text = current is ComboBox combo ? combo.SelectedItem as string : current.Text;
            Controls.Remove(current);
            current.Dispose();
            if (apply && text != null)
                row.SetValueFromText(text);
        }

        private BaseProperty RowAt(Point location)
        {
            int y = location.Y + ScrollOffset.Y;
            foreach (var row in Properties)
            {
                var found = row.Visible ? row.GetItemAtXY(location.X, y) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.TranslateTransform(0, -ScrollOffset.Y);
            int top = 0;
            foreach (var category in categories)
            {
                if (category.title != null)
                {
                    var bounds = new Rectangle(0, top, Manager.LineWidth, Manager.LineHeight);
                    e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
                    TextRenderer.DrawText(e.Graphics, category.AlternativeTitle ?? category.title, BoldFont, bounds, ForeColor, TextFormatFlags.VerticalCenter);
                    top += Manager.LineHeight;
                }
                foreach (var row in category.Rows)
                    top = DrawTree(row, e.Graphics);
            }
        }

        private int DrawTree(BaseProperty row, Graphics graphics)
        {
            if (!row.Visible)
                return row.Top;
            row.DrawRow(new Point(0, row.Top), graphics);
            int bottom = row.Top + row.Height;
            if (row.Expanded)
                foreach (var child in row.Children)
                    bottom = DrawTree(child, graphics);
            return bottom;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EndEdit(true);
            var row = RowAt(e.Location);
            SelectedColumn = e.X < Manager.NameWidth ? ColumnName.Name : ColumnName.Value;
            selected?.OnPropertySelectChanged(false);
            selected = row;
            if (row == null)
            {
                Invalidate();
                return;
            }
            row.OnPropertySelectChanged(true);
            if (e.Button == MouseButtons.Right)
                ShowContextMenu(row as RowPresenter, e.Location);
            else if (SelectedColumn == ColumnName.Name && row.Expandable)
            {
                row.Expanded = !row.Expanded;
                ForceRepaint();
            }
            else
                row.OnClick(e);
            Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RowAt(e.Location)?.OnDoubleClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var row = RowAt(e.Location);
            if (row == hovered)
                return;
            hovered?.OnPropertyHoverChanged(false);
            hovered = row;
            row?.OnPropertyHoverChanged(true);
            toolTip.SetToolTip(this, row?.GetToolTip(e.X < Manager.NameWidth ? ColumnName.Name : ColumnName.Value));
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hovered?.OnPropertyHoverChanged(false);
            hovered = null;
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ForceRepaint();
        }

        private void ShowContextMenu(RowPresenter row, Point location)
        {
            if (row == null)
                return;
            var items = row.GetMenuItems().ToList();
            if (row.Parent is RowPresenter parent)
                items.InsertRange(0, parent.GetMenuItemsFromParent(row));
            var menu = new ContextMenuStrip();
            foreach (var item in items)
            {
                if (item.Text == "-")
                    menu.Items.Add(new ToolStripSeparator());
                else
                    menu.Items.Add(new ToolStripMenuItem(item.Text, null, (s, a) => item.Action?.Invoke(item.Data)) { ShortcutKeys = item.Shortcut });
            }
            if (menu.Items.Count > 0)
                menu.Show(this, location);
        }
    }
}
