/*
 * Tool-strip combo box that owner-draws its hosted ComboBox so each entry shows a colored swatch
 * and a class name. The static DrawClass holds the drawing logic and is also called by
 * ClassesComboBox.
 */
using System.Windows.Forms;
using System.Drawing;
namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    class ClassesToolStripComboBox : ToolStripComboBox
    {
        private readonly StringFormat format;
        public ClassesToolStripComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            // The DrawItem handler is attached only when a hosted ComboBox exists; without it no
            // owner drawing happens.
            if (ComboBox != null)
            {
                ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
                ComboBox.DrawItem += ClassesComboBoxOnDrawItem;
            }
            format = new StringFormat
            {
                LineAlignment = StringAlignment.Center, 
                Alignment = StringAlignment.Near, 
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.LineLimit
            };
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The shared StringFormat is disposed after the base class has been disposed.
            format?.Dispose();
        }

        private void ClassesComboBoxOnDrawItem(object sender, DrawItemEventArgs e)
        {
            // The sender is used for the Enabled check and passed to DrawClass, which uses it to
            // choose the gray swatch.
            var ctrl = sender as Control;
            if (ctrl == null)
                return;
            e.DrawBackground();
            e.DrawFocusRectangle();

            if (!ctrl.Enabled)
            {
                e.Graphics.Clear(SystemColors.ControlLight);
            }

            if (e.Index == -1)
                return;
            var item = Items[e.Index] as ClassComboBoxItem;
            DrawClass(e, item, ctrl, Control.DefaultFont, format);
        }

        /// <summary>
        /// Draws a square swatch whose side is the item height minus 3, inset 5 px from the left
        /// and 1 px from the top. For bounds (0,0,100,16) the swatch is (5,1,13,13) and the name
        /// starts at x 20. A disabled control gets a gray swatch, and long names are cut off with
        /// an ellipsis by the format.
        /// </summary>
        internal static void DrawClass(DrawItemEventArgs e, ClassComboBoxItem item, Control ctrl, Font font, StringFormat format)
        {
            var bounds = e.Bounds;
            var brushSize = new Rectangle(bounds.X + 5, bounds.Y + 1, bounds.Height-3, bounds.Height-3);
            var brush = item.Brush;
            if (!ctrl.Enabled)
            {
                brush = Brushes.Gray;
            }
            e.Graphics.FillRectangle(brush, brushSize);
            e.Graphics.DrawRectangle(Pens.Black, brushSize);
            var textBounds = new RectangleF(brushSize.Right + 2, bounds.Y, bounds.Width - brushSize.Width - 2, bounds.Height);
            e.Graphics.DrawString(item.Name, font, Brushes.Black, textBounds, format);
        }
    }
}
