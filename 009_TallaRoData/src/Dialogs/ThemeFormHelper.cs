/*
 * Applies a theme's foreground and background colors to a control and all its descendants, then
 * restyles some control types. Buttons and radio buttons get a flat one-pixel border in a color
 * midway between the two theme colors. Panels and labels lose their borders, and tool strip items
 * are recolored.
 */
using System.Drawing;
using System.Windows.Forms;

using ZENLEVIO.Controls;
using TallaRo.Data.Dialogs.RegionEditor;

namespace TallaRo.Data.Dialogs
{
    public static class ThemeFormHelper
    {
        public static void ChangeColors(Control c, Color foreColor, Color backColor)
        {
            // Returning here also leaves every control nested inside the ViewPanel unthemed.
            if (c is ViewPanel) return; //avoid changing of ViewPanel.BackColor
            c.ForeColor = foreColor;
            c.BackColor = backColor;
            // Each channel is averaged with integer division, so white on black gives (255+0)/2 =
            // 127, a mid gray.
            int r = (backColor.R + foreColor.R) / 2, g = (backColor.G + foreColor.G) / 2, b = (backColor.B + foreColor.B) / 2;
            foreach (Control i in c.Controls)
                ChangeColors(i, foreColor, backColor);
            if (c is Button)
            {
                Button b2 = c as Button;
                b2.FlatStyle = FlatStyle.Flat;
                b2.FlatAppearance.BorderColor = Color.FromArgb(r, g, b);
                b2.FlatAppearance.BorderSize = 1;
            }
            if (c is RadioButton)
            {
                RadioButton rb = c as RadioButton;
                rb.FlatStyle = FlatStyle.Flat;
                rb.FlatAppearance.BorderColor = Color.FromArgb(r, g, b);
                rb.FlatAppearance.BorderSize = 1;
            }
            if (c is Panel)
                (c as Panel).BorderStyle = BorderStyle.None;
            if (c is Label)
                (c as Label).BorderStyle = BorderStyle.None;
            if (c is PropertiesControl)
                (c as PropertiesControl).ThemeChanged(backColor);
            if (c is ToolStrip)
            {
                ToolStrip ts = c as ToolStrip;
                // Tool strip items are not in Controls, so the recursion never reaches them and
                // they are recolored here; only one level of split-button drop-down items is
                // covered.
                foreach (ToolStripItem i in ts.Items)
                {
                    i.BackColor = backColor;
                    i.ForeColor = foreColor;
                    if (i is ToolStripSplitButton)
                        foreach (ToolStripItem ii in (i as ToolStripSplitButton).DropDownItems)
                        {
                            ii.BackColor = backColor;
                            ii.ForeColor = foreColor;
                        }
                }
            }
            if (c is ColorSwitch)
                (c as ColorSwitch).DisableBorder = true;
        }
    }
}
