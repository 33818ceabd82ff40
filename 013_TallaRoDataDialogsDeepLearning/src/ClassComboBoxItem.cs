/*
 * Holds a class name with its color and a solid brush made from that color; ToString returns the
 * name, so list controls display it as the item text.
 */
using System;
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ClassComboBoxItem
    {
        public readonly String Name;
        public readonly Color Color;
        public readonly Brush Brush;
        public ClassComboBoxItem(String name, Color color)
        {
            Name = name;
            Color = color;
            Brush = new SolidBrush(color);
        }
        public override String ToString()
        {
            return Name;
        }
    }
}
