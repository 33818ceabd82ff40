/*
 * Draws each item of a drop-down-only combo box as a colored class swatch followed by the class
 * name. The drawing itself is done by ClassesToolStripComboBox.DrawClass, so both combo box
 * variants look the same.
 */
using System.Windows.Forms;
using System.Drawing;
namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    class ClassesComboBox : ComboBox
    {
        private readonly StringFormat format;
        public ClassesComboBox()
        {
            // Owner drawing with fixed item height routes every item through OnDrawItem below.
            // DropDownList prevents typed text.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            format = new StringFormat
            {
                LineAlignment = StringAlignment.Center, 
                Alignment = StringAlignment.Near, 
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.LineLimit
            };
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            if (!Enabled)
            {
                // Disabled items are repainted with ControlLight before the swatch and name are
                // drawn on top.
                e.Graphics.Clear(SystemColors.ControlLight);
            }

            // Index -1 means there is no item to draw, such as an empty selection, so only the
            // background is painted.
            if (e.Index == -1)
                return;
            var item = Items[e.Index] as ClassComboBoxItem;
            ClassesToolStripComboBox.DrawClass(e, item, this, DefaultFont, format);
        }
    }
}
