/*
 * Shows mean average precision per class in a read-only grid with four columns: class, current
 * image, whole set, and a narrow spacer. ShowStatistics rebuilds the rows: a bold Average row
 * first, then one row per requested class, with values shown as percentages or "-". The class cell
 * is custom painted so its name sits on a lightened class color. A translucent overlay marks the
 * disabled state. UpdateColumnsSize rescales the column widths whenever the size or the row count
 * changes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Controls;
using ZENLEVIO.Common;
using TallaRo.Colors;
namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    class MeanAveragePresenter : Control
    {
        private readonly DataGridView grid = new DataGridView();
        private DataGridViewTextBoxColumn averageColumn, classColumn, currentColumn, lastColumn;
        private readonly Font boldFont;
        private Pen gridLinePen;


        public MeanAveragePresenter()
        {
            // Layout and grid initialization stay suspended until all columns and properties are
            // set. The matching EndInit and ResumeLayout come at the end of the constructor.
            SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.grid).BeginInit();

            // Frozen keeps the class column in place during horizontal scrolling.
            classColumn = new System.Windows.Forms.DataGridViewTextBoxColumn
            {
                Frozen = true,
                HeaderText = Translator.Tr("Class"),
                Name = "Class",
                ReadOnly = true,
                SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable,
                Width = 80
            };

            currentColumn = new System.Windows.Forms.DataGridViewTextBoxColumn
            {
                HeaderText = Translator.Tr("Curr.")+" [%]",
                Name = "Image",
                ReadOnly = true,
                Width = 60,
                SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable

            };

            currentColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            currentColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            currentColumn.ToolTipText = Translator.Tr("Value of mean average precision for selected image.");

            averageColumn = new System.Windows.Forms.DataGridViewTextBoxColumn
            {
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None,
                HeaderText = Translator.Tr("All")+" [%]",
                Name = "WholeSet",
                ReadOnly = true,
                Width = 60,
                SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable
            };

            averageColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            averageColumn.HeaderCell.Style.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            averageColumn.ToolTipText = Translator.Tr("Average value of mean average precision for all images in this class.");

            // The spacer column has an empty header. UpdateColumnsSize shows it and widens it to
            // reserve room next to the vertical scrollbar.
            lastColumn = new System.Windows.Forms.DataGridViewTextBoxColumn
            {
                AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None,
                HeaderText = "",
                Name = "WholeSet",
                ReadOnly = true,
                Width = 5,
                SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable
            };

            lastColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            grid.AllowUserToAddRows = false;
            grid.AllowUserToResizeRows = false;
            grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.BackgroundColor = SystemColors.ControlLightLight;
            grid.Columns.AddRange(new DataGridViewColumn[]{classColumn , currentColumn ,  averageColumn, lastColumn });
            grid.MultiSelect = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.ScrollBars = ScrollBars.Vertical;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.Location = new System.Drawing.Point(0, 0);
            grid.Size = new System.Drawing.Size(95, 100);

            // Selection colors match the normal colors, so full-row selection never appears
            // highlighted.
            grid.DefaultCellStyle.SelectionBackColor = grid.DefaultCellStyle.BackColor;
            grid.DefaultCellStyle.SelectionForeColor = grid.DefaultCellStyle.ForeColor;

            grid.Dock = DockStyle.Fill;
            this.Controls.Add(grid);
            // The header height is rescaled for high-DPI displays.
            grid.ColumnHeadersHeight = HighDPIHelper.Rescale(grid.ColumnHeadersHeight);

            ((System.ComponentModel.ISupportInitialize)this.grid).EndInit();

            grid.Paint += GridOnPaint;
            grid.CellPainting += GridOnCellPainting;

            // boldFont styles the Average row and gridLinePen draws grid lines in custom-painted
            // cells. Dispose releases both.
            boldFont = new Font(DefaultFont, FontStyle.Bold);
            gridLinePen = new Pen(grid.GridColor);
            Width = 100;
            Height = 100;

            ResumeLayout();
            PerformLayout();

        }

        /// <summary>
        /// Only data cells of the class column are custom painted; header cells have RowIndex -1
        /// and go through the default painting.
        /// </summary>
        private void GridOnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
                return;

            // The text backdrop is the cell's back color, which ShowStatistics sets to the class
            // color, blended with white by RGBColor.Blend at 0.3.
            var backcolor = RGBColor.Blend(e.CellStyle.BackColor, Color.White, 0.3f);
            using (var brush = new SolidBrush(backcolor))
            {
                e.Graphics.FillRectangle(SystemBrushes.ControlLightLight, e.CellBounds);
                // Bottom and right grid lines are drawn here because marking the cell handled also
                // suppresses the default borders.
                e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom-1, e.CellBounds.Right-1, e.CellBounds.Bottom-1);
                e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right-1, e.CellBounds.Top, e.CellBounds.Right-1, e.CellBounds.Bottom);
                if (e.Value != null)
                {
                    // The cast expects a string value, which is what ShowStatistics stores.
                    var str = (string)e.Value;
                    var size = e.Graphics.MeasureString((string)e.Value, e.CellStyle.Font);
                    // Centers the text vertically. A cell height of 22 and a text height of 15
                    // give 7 after the cast, and integer division gives 3.
                    var yy = (int) (e.CellBounds.Height - size.Height) / 2;
                    var rect = new RectangleF( 3 + e.CellBounds.X, yy + e.CellBounds.Y, size.Width, size.Height);
                    e.Graphics.FillRectangle(brush, rect);
                    e.Graphics.DrawString(str, e.CellStyle.Font, Brushes.Black, rect);
                }
                

                // Handled stops the grid from painting over this cell.
                e.Handled = true;
            }

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            boldFont?.Dispose();
            gridLinePen?.Dispose();
        }

        /// <summary>
        /// Null in either value means there is no result, and the grid then shows "-".
        /// </summary>
        public class Score
        {
            /// <summary>
            /// Value on overall dataset
            /// </summary>
            public double? OverallValue { get; set; }

            /// <summary>
            /// Value on currently selected image
            /// </summary>
            public double? PerImageValue { get; set; }
        }


        /// <summary>
        /// When disabled, a Control-colored fill with alpha 140 is laid over the grid's bounds.
        /// </summary>
        private void GridOnPaint(object sender, PaintEventArgs e)
        {
            if (!Enabled)
            {
                using (var brush = new SolidBrush(Color.FromArgb(140, SystemColors.Control)))
                {
                    e.Graphics.FillRectangle(brush, grid.Bounds);
                }
            }
        }

        /// <summary>
        /// Rows appear only for names in classes; results for other classes are ignored. Duplicate
        /// names in the list share one dictionary entry and therefore one row.
        /// </summary>
        public void ShowStatistics(ObjectDetectionElementStatistics stat, List<string> classes)
        {
            var scoreDict = new Dictionary<string, Score>();

            grid.Rows.Clear();
            // The Average row is added first with "-" placeholders, so it keeps "-" when a result
            // set is null.
            var averageRow = grid.Rows[grid.Rows.Add()];
            averageRow.Cells[0].Value = Translator.Tr("Average");
            averageRow.Cells[0].ToolTipText = Translator.Tr("Average");
            averageRow.Cells[1].Value = "-";
            averageRow.Cells[2].Value = "-";
            averageRow.Cells[0].Style.Font = boldFont;
            averageRow.Cells[1].Style.Font = boldFont;
            averageRow.Cells[2].Style.Font = boldFont;

            var overall = stat.OverallAveragePrecisionResults;
            var perimage = stat.AveragePrecisionResults;

            foreach (var cls in classes)
            {
                scoreDict[cls] = new Score();
            }

            //Overall
            if (overall?.PerClassAveragePrecision != null)
            {
                foreach (var perClass in overall.PerClassAveragePrecision)
                {
                    if (scoreDict.ContainsKey(perClass.Class))
                    {
                        // Fractions become percentages: 0.8734 becomes 87.34, shown as "87.3" by
                        // F1.
                        scoreDict[perClass.Class].OverallValue = perClass.Value * 100;
                    }
                }
                
                // Per-class results can exist while the mean is null; the whole-set average then
                // stays "-".
                if (overall.MeanAveragePrecision == null)
                {
                    averageRow.Cells[2].Value = "-";
                }
                else
                {
                    averageRow.Cells[2].Value = (overall.MeanAveragePrecision.Value * 100).ToString("F1");
                }
            }

            //per image
            if (perimage?.PerClassAveragePrecision != null)
            {
                foreach (var perClass in perimage.PerClassAveragePrecision)
                {
                    if (scoreDict.ContainsKey(perClass.Class))
                    {
                        scoreDict[perClass.Class].PerImageValue = perClass.Value * 100;
                    }
                }
                if (perimage.MeanAveragePrecision != null)
                {
                    // Nullable arithmetic keeps the result nullable, which is why ?. is used
                    // before formatting.
                    averageRow.Cells[1].Value = (perimage.MeanAveragePrecision * 100)?.ToString("F1");
                }
                else
				{
                    averageRow.Cells[1].Value = "-";
                }
            }

            foreach (var className in scoreDict.Keys)
            {
                var row = grid.Rows[grid.Rows.Add()];
                var score = scoreDict[className];

                row.Cells[0].Value = className;
                row.Cells[0].ToolTipText = className;

                // The class color comes from stat.Classes, matched by exact name. With no match,
                // the cell keeps its default back color.
                var cls = stat.Classes.FirstOrDefault(c => c.Name == className);
                if (cls != null)
				{
                    row.Cells[0].Style.BackColor = cls.AsColor;
                }

                row.Cells[1].Value = score.PerImageValue?.ToString("F1") ?? "-";
                row.Cells[2].Value = score.OverallValue?.ToString("F1") ?? "-";
            }

            // Columns are resized after the rows are filled, because the row count decides whether
            // the spacer column is needed.
            UpdateColumnsSize();

        }

		/// <summary>
		/// Only the rows are removed; columns and sizes stay as they are.
		/// </summary>
		public void Clear()
		{
			grid.Rows.Clear();
		}

		protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateColumnsSize();
        }
        /// <summary>
        /// The base widths 80, 60 and 60 add up to 200, so cf scales them to the available width.
        /// At a width of 300 with no spacer, cf is 1.5 and the widths become 120, 90 and 90.
        /// </summary>
        private void UpdateColumnsSize()
        {
            int desiredRightColumnWidth = 0;
            // One more row than the height can show counts as overflow, so the spacer is reserved
            // slightly before the scrollbar appears.
            int desiredVisibleRows = Height/grid.RowTemplate.Height + 1;
            // The grid's vertical scrollbar is found among its child controls; if none is found it
            // counts as hidden.
            bool scrollIsVisible = grid.Controls.OfType<VScrollBar>().FirstOrDefault()?.Visible ?? false;
            if (scrollIsVisible || desiredVisibleRows <= grid.RowCount)
            {
                // While the spacer is visible, a DPI-scaled 16 px is taken from the width before
                // scaling the other columns.
                desiredRightColumnWidth = HighDPIHelper.Rescale(16);
                lastColumn.Visible = true;
            }
            else
                lastColumn.Visible = false;

            var cf = (Width - desiredRightColumnWidth)/200f;
            // Widths are kept at their columns' minimum, which Mono's grid enforces by throwing.
            classColumn.Width = Math.Max(classColumn.MinimumWidth, (int) (80 * cf));
            currentColumn.Width = Math.Max(currentColumn.MinimumWidth, (int) (60 * cf));
            averageColumn.Width = Math.Max(averageColumn.MinimumWidth, (int) (60 * cf));
            lastColumn.Width = Math.Max(lastColumn.MinimumWidth, desiredRightColumnWidth);
        }
    }
}
