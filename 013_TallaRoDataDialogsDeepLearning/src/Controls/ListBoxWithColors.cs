using System.Drawing;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// A list box whose items show a colour swatch before their text.
    /// </summary>
    public class ListBoxWithColors : ListBox
    {
        /// <summary>
        /// An item: a colour and a text.
        /// </summary>
        public class ColorTextPair
        {
            private readonly Color color;
            private readonly string text;

            public ColorTextPair()
            {
            }

            public ColorTextPair(Color color, string text)
            {
                this.color = color;
                this.text = text;
            }

            public virtual Color Color => color;

            public virtual string Text => text;

            public override string ToString() => Text;
        }

        public ListBoxWithColors()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 18;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var item = Items[e.Index];
                var color = (item as ColorTextPair)?.Color ?? Color.Transparent;
                var swatch = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, swatch);
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, new Point(swatch.Right + 4, e.Bounds.Y + 1), e.ForeColor);
            }

            e.DrawFocusRectangle();
        }
    }
}
