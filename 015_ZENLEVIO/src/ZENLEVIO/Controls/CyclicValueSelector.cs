using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// A tool strip button that shows one of its values with its text and image; each click
    /// moves on to the next value, after the last back to the first.
    /// </summary>
    public class CyclicValueSelector<T> : ToolStripButton
    {
        private readonly List<Tuple<string, Image, T>> items = new List<Tuple<string, Image, T>>();
        private int index = -1;

        public event Action ValueChanged;

        public CyclicValueSelector()
        {
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        public T Value => index >= 0 ? items[index].Item3 : default(T);

        public void Add(string text, Image image, T value)
        {
            items.Add(Tuple.Create(text, image, value));
            if (index < 0)
                Select(0);
        }

        public void Clear()
        {
            items.Clear();
            index = -1;
            Text = string.Empty;
            Image = null;
        }

        /// <summary>
        /// Shows the given value; ValueChanged is raised when it differs from the one shown.
        /// </summary>
        public void SetIndex(T value)
        {
            int i = items.FindIndex(item => EqualityComparer<T>.Default.Equals(item.Item3, value));
            if (i >= 0 && i != index)
            {
                Select(i);
                ValueChanged?.Invoke();
            }
        }

        /// <summary>
        /// Makes the button wide enough for the longest text with its image.
        /// </summary>
        public void AdjustSizeToContent()
        {
            Width = items.Select(item => TextRenderer.MeasureText(item.Item1 ?? string.Empty, Font).Width + (item.Item2?.Width ?? 0))
                .DefaultIfEmpty(0).Max() + Padding.Horizontal + 8;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (items.Count > 1)
            {
                Select((index + 1) % items.Count);
                ValueChanged?.Invoke();
            }
        }

        private void Select(int i)
        {
            index = i;
            Text = items[i].Item1;
            Image = items[i].Item2;
        }
    }
}
