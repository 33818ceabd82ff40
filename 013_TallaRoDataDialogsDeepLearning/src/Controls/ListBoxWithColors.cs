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

        /// <summary>
        /// Shows each item's number (from 1) before its swatch.
        /// </summary>
        public bool IndexColumnVisible { get; set; }

        /// <summary>
        /// Makes the list hold count object items, keeping the first ones; the caller points each
        /// at its object.
        /// </summary>
        public void UpdateList(int count)
        {
            while (Items.Count > count)
                Items.RemoveAt(Items.Count - 1);
            while (Items.Count < count)
                Items.Add(new TrainingObjectWrapper(null));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var item = Items[e.Index];
                var color = (item as ColorTextPair)?.Color ?? Color.Transparent;
                int indexWidth = 0;
                if (IndexColumnVisible)
                {
                    indexWidth = e.Bounds.Height + 8;
                    TextRenderer.DrawText(e.Graphics, (e.Index + 1).ToString(), e.Font, new Point(e.Bounds.X + 2, e.Bounds.Y + 1), e.ForeColor);
                }
                var swatch = new Rectangle(e.Bounds.X + indexWidth + 2, e.Bounds.Y + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
                using (var brush = new SolidBrush(color))
                    e.Graphics.FillRectangle(brush, swatch);
                e.Graphics.DrawRectangle(Pens.Black, swatch);
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, new Point(swatch.Right + 4, e.Bounds.Y + 1), e.ForeColor);
            }

            e.DrawFocusRectangle();
        }
    }
}
