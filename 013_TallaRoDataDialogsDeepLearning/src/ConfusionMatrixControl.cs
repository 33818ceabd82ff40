/*
 * A Windows Forms control that shows a square confusion matrix in a DataGridView, with an "Actual"
 * caption above it and a rotated "Predicted" caption to its left. Callers fill Labels and Values,
 * and optionally DisplayMode and UseVerticalHeader, then call UpdateData to rebuild the grid. They
 * can then call FitControlToData to size and centre the grid from the row heights and column
 * widths that UpdateData set. Row 0 and column 0 hold class names, and each value cell is tinted
 * green on the diagonal and red elsewhere. Nested types supply a header cell painted with vertical
 * text and a label drawn rotated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TallaRo.Controls;
using ZENLEVIO.Controls;
using ZENLEVIO.Common;
using TallaRo.Colors;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ConfusionMatrixControl : Control
    {
        private IContainer components;
        private DataGridView dataGridView;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelTop;
        private VerticalLabel labelLeft;

        /// <summary>
        /// Gets or sets the labels.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public List<string> Labels { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public List<List<Cell>> Values { get; set; }

        /// <summary>  
        /// Gets or sets display mode for confusion matrix control.  
        /// </summary>  
        public DisplayModeEnum DisplayMode { get; set; }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Value text turns grey while the control is disabled and black again when it is
            // re-enabled.
            dataGridView.ForeColor = this.Enabled ? Color.Black : Color.Gray;
        }

        /// <summary>
        /// Gets or sets a value indicating whether column header labels are drawn vertically.
        /// </summary>
        [DefaultValue(true)]
        public bool UseVerticalHeader { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfusionMatrixControl" /> class.
        /// </summary>
        public ConfusionMatrixControl()
        {
            // Must run first, because it creates dataGridView and the two labels that the
            // following lines use.
            this.InitializeComponent();
            this.Labels = new List<string>();
            this.Values = new List<List<Cell>>();
            this.DisplayMode = DisplayModeEnum.Integer;
            // DoubleBuffered is a non-public property of DataGridView, so reflection is the only
            // way to switch it on from outside.
            typeof(DataGridView).InvokeMember("DoubleBuffered",
      BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetProperty, null,
      this.dataGridView, new object[] { true });
            // Replaces the designer's English caption texts with the results of Translator.Tr.
            Retranslate();
        }

        private void Retranslate()
        {
            this.labelTop.Text = Translator.Tr("Actual");
            this.labelLeft.Text = Translator.Tr("Predicted");
        }

        /// <summary>
        /// Updates the view data.
        /// </summary>
        public void UpdateData()
        {
            // With a null list the grid is left as it was, so earlier contents stay on screen.
            if (this.Labels == null || this.Values == null)
            {
                return;
            }

            // The grid is cleared before the label count is checked, so an empty Labels list ends
            // with an empty grid.
            this.dataGridView.Rows.Clear();
            this.dataGridView.Columns.Clear();

            switch (this.DisplayMode)
            {
                case DisplayModeEnum.Integer:
                    this.dataGridView.DefaultCellStyle.Format = "N0";
                    break;
                case DisplayModeEnum.Float:
                    this.dataGridView.DefaultCellStyle.Format = "F3";
                    break;
                case DisplayModeEnum.Percent:
                    // P1 multiplies by 100, so values in this mode are expected as fractions: 0.25
                    // shows as 25.0 %.
                    this.dataGridView.DefaultCellStyle.Format = "P1";
                    break;
            }

            int n = this.Labels.Count;
            if (n == 0)
            {
                return;
            }

            // Small matrices of three classes or fewer get roomier padding: 4 pixels instead of 1,
            // both rescaled for DPI.
            this.dataGridView.DefaultCellStyle.Padding = new System.Windows.Forms.Padding(HighDPIHelper.Rescale(n <= 3 ? 4 : 1));

            // One extra row and one extra column hold the class names, so 3 labels give a 4 by 4
            // grid.
            DataGridViewRow[] rows = new DataGridViewRow[n + 1];
            DataGridViewColumn[] columns = new DataGridViewColumn[n + 1];
            for (int i = 0; i < n + 1; ++i)
            {
                columns[i] = new DataGridViewTextBoxColumn();
                columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                rows[i] = new DataGridViewRow();
            }

            for (int i = 0; i < n + 1; ++i)
            {
                DataGridViewCell[] cells = new DataGridViewCell[n + 1];
                for (int j = 0; j < n + 1; ++j)
                {
                    cells[j] = new DataGridViewTextBoxCell();
                    DataGridViewCell cell = cells[j];
                    // Row 0 is the header row, and its first cell (0,0) stays empty above the name
                    // column.
                    if (i == 0)
                    {
                        if (j != 0)
                        {
                            if (this.UseVerticalHeader)
                            {
                                cell = cells[j] = new DataGridViewVerticalTextBoxCell();
                            }

                            cell.Value = this.Labels[j - 1];
                        }
                    }
                    else
                    {
                        // The cell was already created above, so skipping here still leaves a
                        // blank cell and keeps every row at n+1 cells when Values has fewer rows
                        // than Labels.
                        if (i - 1 >= this.Values.Count)
                        {
                            continue;
                        }

                        if (j == 0)
                        {
                            cell.Value = this.Labels[i - 1];
                            cell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        }
                        else
                        {
                            // Short rows in Values produce blank trailing cells in the same way.
                            if (j - 1 >= this.Values[i - 1].Count)
                            {
                                continue;
                            }

                            Cell dataCell = this.Values[i - 1][j - 1];
                            cell.Value = dataCell.Value;
                            if (dataCell.Value != null)
                            {
                                // The column label is used as the actual class and the row label
                                // as the predicted one, matching the captions. Null values get no
                                // tooltip.
                                cell.ToolTipText = Translator.Tr("{0} element(s) of \"{1}\" class\nwere classified as \"{2}\"", dataCell.Value, this.Labels[j - 1], this.Labels[i - 1]);
                            }

                            // Both indices are offset by one from Labels, so i == j marks the
                            // diagonal where actual and predicted class agree.
                            Color dimmed = i == j ? Color.FromArgb(0, 160, 0) : Color.FromArgb(255, 0, 0);

                            // Selected cells blend from a darker grey than unselected ones, using
                            // the same weight, 1 - dataCell.Color.
                            cell.Style.SelectionBackColor = RGBColor.Blend(Color.FromArgb(160, 160, 160), dimmed, 1 - dataCell.Color);
                            cell.Style.BackColor = RGBColor.Blend(Color.FromArgb(211, 211, 211), dimmed, 1 - dataCell.Color);
                        }
                    }
                }

                rows[i].Cells.AddRange(cells);
            }

            // Columns are added before rows because each row already carries n+1 cells, and those
            // cells need matching columns.
            this.dataGridView.Columns.AddRange(columns);
            this.dataGridView.Rows.AddRange(rows);

            // An 80-pixel cap, rescaled for DPI, limits both the header row height and the name
            // column width.
            int maxHeight = HighDPIHelper.Rescale(80);

            for (int i = 0; i < this.dataGridView.Rows.Count; ++i)
            {
                int rowHeight = this.dataGridView.Rows[i].GetPreferredHeight(i, DataGridViewAutoSizeRowMode.AllCells, false);
                // Only the header row is capped. Vertical names taller than the cap are shortened
                // when the cell is painted.
                this.dataGridView.Rows[i].Height = i == 0 ? Math.Min(rowHeight, maxHeight) : rowHeight;
            }

            int maxWidth = 0;
            // Starts at column 1 so the name column is ignored. Every value column then gets the
            // widest preferred width, e.g. preferred widths 30, 42 and 35 all become 42.
            for (int i = 1; i < this.dataGridView.Columns.Count; ++i)
            {
                maxWidth = Math.Max(this.dataGridView.Columns[i].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false), maxWidth);
            }

            int labelWidth = this.dataGridView.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);
            this.dataGridView.Columns[0].Width = Math.Min(labelWidth, maxHeight);
            for (int i = 1; i < this.dataGridView.Columns.Count; ++i)
            {
                this.dataGridView.Columns[i].Width = maxWidth;
            }

            // Clears the selection, so no cell is highlighted after a rebuild.
            this.dataGridView.ClearSelection();
        }

        private void DataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // A click on empty grid area, outside any cell, removes the current selection.
            if (this.dataGridView.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None)
            {
                this.dataGridView.ClearSelection();
            }
        }

        /// <summary>
        /// Fits the control to data.
        /// </summary>
        public void FitControlToData()
        {
            // Sums the sizes that UpdateData set, so this method is meant to run after it.
            int width = this.dataGridView.Columns.OfType<DataGridViewColumn>().Sum(c => c.Width);
            int height = this.dataGridView.Rows.OfType<DataGridViewRow>().Sum(c => c.Height);

            int containerWidth = this.Width + this.Margin.Left + this.Margin.Right;

            this.dataGridView.Width = width + 2;
            this.dataGridView.Height = height + 2;

            // Centres the grid using the control width plus its margins, shifted right by the left
            // caption. For example, width 369 with margins 3 and 3 and a grid of 200 gives (375 -
            // 200) / 2 + 20 = 107.
            this.dataGridView.Left = (containerWidth - width) / 2 + labelLeft.Right;

            this.dataGridView.BorderStyle = BorderStyle.None;
            this.dataGridView.BackgroundColor = SystemColors.ControlLightLight;
            this.dataGridView.BackColor = this.BackColor;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose, not during
            // finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a read-only grid with no row or column headers. It is placed in cell (1,1) of a 2
        /// by 2 table, with labelTop at (1,0) and labelLeft at (0,1).
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.dataGridView = new DataGridView();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelTop = new Label();
            this.labelLeft = new VerticalLabel();
            ((ISupportInitialize)this.dataGridView).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeColumns = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView.BackgroundColor = SystemColors.Control;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.Location = new Point(23, 23);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.Size = new Size(343, 272);
            this.dataGridView.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.dataGridView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelTop, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelLeft, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(369, 298);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Dock = DockStyle.Fill;
            this.labelTop.Location = new Point(23, 0);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new Size(343, 20);
            this.labelTop.TabIndex = 1;
            this.labelTop.Text = "Actual";
            this.labelTop.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Dock = DockStyle.Fill;
            this.labelLeft.Location = new Point(0, 20);
            this.labelLeft.Margin = new System.Windows.Forms.Padding(0);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new Size(20, 278);
            this.labelLeft.TabIndex = 2;
            this.labelLeft.Tag = "XC";
            this.labelLeft.Text = "Predicted";
            // 
            // ConfusionMatrixControl
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ConfusionMatrixControl";
            this.Size = new Size(369, 298);
            ((ISupportInitialize)this.dataGridView).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Data cell. Holds data value and color of single table cell.
        /// </summary>
        internal class Cell
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Cell"/> class.
            /// </summary>
            /// <param name="value">The value.</param>
            /// <param name="color">The color.</param>
            public Cell(float? value, float color)
            {
                // A null Value gives a blank cell with no tooltip. Color is used only as a blend
                // weight in UpdateData.
                this.Value = value;
                this.Color = color;
            }

            /// <summary>
            /// The cell value. 
            /// </summary>
            public float? Value;                                   

            /// <summary>
            /// The cell color.
            /// </summary>
            public float Color;
        }

        /// <summary>
        /// Used for the header row when UseVerticalHeader is true, so long class names take height
        /// instead of width.
        /// </summary>
        private class DataGridViewVerticalTextBoxCell : DataGridViewTextBoxCell
        {
            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                // Cells without a string value fall back to the standard text box painting.
                var str = value as string;
                if (str == null)
                {
                    base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                    return;
                }

                // Draw the cell background, if specified.
                using (var br = new SolidBrush(cellState.HasFlag(DataGridViewElementStates.Selected) ? cellStyle.SelectionBackColor : cellStyle.BackColor))
                {
                    graphics.FillRectangle(br, cellBounds);
                }

                // Draw the cell borders, if specified.
                graphics.DrawRectangle(SystemPens.ControlDark, new Rectangle(cellBounds.X - 1, cellBounds.Y, cellBounds.Width, cellBounds.Height - 1));

                // The preferred size is measured vertically, so its height is the length of the
                // text.
                var textSize = GetPreferredSize(graphics, cellStyle, rowIndex, this.Size);
                // When the text is taller than the capped row, only at most the first 8 characters
                // and an ellipsis are drawn.
                if (textSize.Height > cellBounds.Height)
                {
                    str = str.Substring(0, Math.Min(8, str.Length)) + "...";
                }

                // Draw the cell text
                using (var textBrush = new SolidBrush(cellState.HasFlag(DataGridViewElementStates.Selected) ? cellStyle.SelectionForeColor : cellStyle.ForeColor))
                {
                    // The x position centres the text column: half of (cell width minus text
                    // width), plus the left padding.
                    graphics.DrawString(str, cellStyle.Font, textBrush, new RectangleF(
                        cellBounds.X + (cellBounds.Width - textSize.Width) / 2 + cellStyle.Padding.Left, 
                        cellBounds.Y + cellStyle.Padding.Top, cellBounds.Width, cellBounds.Height),
                        new StringFormat
                    {
                        FormatFlags = StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap
                    });
                }
            }

            /// <summary>
            /// UpdateData reads this through GetPreferredHeight to size row 0. The vertical
            /// measurement plus padding makes the row as tall as the name is long.
            /// </summary>
            protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
            {
                var str = this.Value as string;
                if (str == null)
                {
                    return base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
                }

                // Returns the measured text size plus the cell padding.
                return Size.Add(graphics.MeasureString(str, cellStyle.Font, SizeF.Empty, new StringFormat(StringFormatFlags.DirectionVertical)).ToSize(), cellStyle.Padding.Size);
            }
        }

        /// <summary>
        /// Draws its text turned 90 degrees counter-clockwise, so it reads from bottom to top.
        /// </summary>
        private class VerticalLabel : Label
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                var textSize = GetPreferredSize(this.Size);

                var foreColor = this.Enabled ? this.ForeColor : SystemColors.AppWorkspace;

                Graphics gfx = e.Graphics;
                using (Brush brush = new SolidBrush(foreColor))
                {
                    // Moves the origin to the vertical midpoint plus half the text length, so the
                    // rotated text is centred. With height 278 and text length 60, it runs from y
                    // 169 up to y 109.
                    gfx.TranslateTransform(0.0f, (this.Height + textSize.Height) / 2);
                    gfx.RotateTransform(-90);
                    gfx.DrawString(Text, Font, brush, 0, 0);
                }
            }

            public override Size GetPreferredSize(Size proposedSize)
            {
                // Graphics.FromHwnd uses this.Handle, which forces the label's window handle to be
                // created if it does not exist yet.
                using (var graphics = Graphics.FromHwnd(this.Handle))
                {
                    var textSize = graphics.MeasureString(Text, Font, SizeF.Empty, new StringFormat(StringFormatFlags.DirectionVertical));
                    return textSize.ToSize();
                }
            }
        }

        /// <summary>
        /// Display mode of confusion matrix control.
        /// </summary>
        internal enum DisplayModeEnum
        {
            /// <summary>
            /// Data displayed as integers.
            /// </summary>
            Integer = 0,
            /// <summary>
            /// Data displayed as floating point numbers.
            /// </summary>
            Float = 1,
            /// <summary>
            /// Data displayed as percentages.
            /// </summary>
            Percent = 2,
        }
    }
}
