/*
 * Three-column table laid out as a description, an "All" value and a "Test" value, split 50/25/25
 * percent. Rows are added under a caller-chosen key object, which is stored in three dictionaries
 * and in each label's Tag. Set later updates the value labels by that key. A shared context menu
 * copies either one label's text or a whole row, and it finds the row through the Tag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;
namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    class StatisticsTable : TableLayoutPanel
    {
        /// <summary>
        /// labels with results (current image)
        /// </summary>
        readonly Dictionary<object, Label> labels = new Dictionary<object, Label>();

        /// <summary>
        /// labels with results (test images)
        /// </summary>
        readonly Dictionary<object, Label> testLabels = new Dictionary<object, Label>();

        /// <summary>
        /// labels with descriptions
        /// </summary>
        readonly Dictionary<object, Label> descriptionLabels = new Dictionary<object, Label>();

        /// <summary>
        /// bold font
        /// </summary>
        Font boldFont = new Font(DefaultFont, FontStyle.Bold);

        /// <summary>
        /// context menus for labels
        /// </summary>
        readonly ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

        public StatisticsTable()
        {
            AutoSize = true;
            BackColor = System.Drawing.SystemColors.ControlLightLight;
            ColumnCount = 3;
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            Dock = DockStyle.Fill;
            Padding = new Padding(5, 0, 5, 0);
            RowCount = 1;
            RowStyles.Add(new RowStyle());
            // SourceControl is the label the menu was opened on. Empty text is not copied.
            contextMenuStrip.Items.Add(Translator.Tr("Copy")).Click += (sender, args) =>
            {
                if (!string.IsNullOrEmpty(contextMenuStrip.SourceControl.Text))
                    Clipboard.SetText(contextMenuStrip.SourceControl.Text);
            };
            // The row is found through the label's Tag, so the untagged header labels copy
            // nothing. A row with an empty test value copies "description current"; otherwise it
            // copies "description current test".
            contextMenuStrip.Items.Add(Translator.Tr("Copy row")).Click += (sender, args) =>
            {
                var type = contextMenuStrip.SourceControl.Tag;
                if (type == null)
                    return;
                if (!descriptionLabels.ContainsKey(type))
                    return;
                string currentValue = "";
                if (labels.TryGetValue(type, out var currentLabel))
                    currentValue = currentLabel.Text;
                string testValue = "";
                if (testLabels.TryGetValue(type, out var testLabel))
                    testValue = testLabel.Text;
                if (string.IsNullOrEmpty(testValue))
                    Clipboard.SetText(descriptionLabels[type].Text + " " + currentValue);
                else
                    Clipboard.SetText(descriptionLabels[type].Text + " " + currentValue + " " + testValue);
            };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            boldFont?.Dispose();
        }

        /// <summary>
        /// Resets the row count and styles so later rows start again from index 0.
        /// </summary>
        internal void Clear()
        {
            RowCount = 0;
            RowStyles.Clear();
        }


        /// <summary>
        /// Returns the index of the newly added row. With RowCount at 3, it returns 3 and RowCount
        /// becomes 4.
        /// </summary>
        public int AddEmptyRow()
        {
            int ret = RowCount;
            RowCount++;
            return ret;
        }

        /// <summary>
        /// Header labels get no Tag, so Copy row ignores them.
        /// </summary>
        public void AddHeaders()
        {
            var y = AddEmptyRow();
            AddLabelXy("", 0, y, ContentAlignment.MiddleRight);
            AddLabelXy(Translator.Tr("All"), 1, y, ContentAlignment.MiddleRight).Font = boldFont;
            AddLabelXy(Translator.Tr("Test"), 2, y, ContentAlignment.MiddleRight).Font = boldFont;
        }
        /// <summary>
        /// Adds a row of description, "All" and "Test" cells, all tagged with type. Adding the same
        /// type again points the dictionaries at the new labels.
        /// </summary>
        public void AddRow(object type, string text)
        {
            var y = AddEmptyRow();
            RowStyles.Add(new RowStyle());

            var label = AddDescLabel(text, 0, y);
            var label1 = AddLabelXy("-", 1, y);
            var label2 = AddLabelXy("-", 2, y);
            label.Tag = label1.Tag = label2.Tag = type;
            labels[type] = label1;
            testLabels[type] = label2;
            descriptionLabels[type] = label;
        }


        /// <summary>
        /// The single value spans both value columns. No entry is made in testLabels, so Copy row
        /// copies only the description and value.
        /// </summary>
        public void AddSingleItemRow(object type, string text)
        {
            var y = AddEmptyRow();
            RowStyles.Add(new RowStyle());

            var label = AddDescLabel(text, 0, y);
            var label1 = AddLabelXy("-", 1, y);
            label.Tag = label1.Tag = type;
            labels[type] = label1;
            descriptionLabels[type] = label;
            SetColumnSpan(label1, 2);
        }

        /// <summary>
        /// Every label shares the context menu, fills its cell, and is shortened with an ellipsis
        /// when space runs out.
        /// </summary>
        public Label AddLabelXy(string text, int x, int y, ContentAlignment align = ContentAlignment.MiddleRight)
        {
            var label = new Label
            {
                AutoSize = true, 
                Dock = DockStyle.Fill, 
                TextAlign = align, 
                AutoEllipsis = true,
                Text = text,
                Padding = Padding.Empty,
                Margin = new Padding(0, 3, 0, 3),
                ContextMenuStrip = contextMenuStrip
            };
            Controls.Add(label, x, y);
            return label;
        }

        public Label AddDescLabel(string text, int x, int y, ContentAlignment align = ContentAlignment.MiddleRight)
        {
            // Description labels are left-aligned.
            return AddLabelXy(text, x, y, ContentAlignment.MiddleLeft);
        }

        /// <summary>
        /// Requires type to have entries in both labels and testLabels, as AddRow creates;
        /// otherwise the lookup throws. Null values show as empty text.
        /// </summary>
        public void Set(object type, int? value, int? test)
        {
            labels[type].Text = value?.ToString() ?? "";
            testLabels[type].Text = test?.ToString() ?? "";
        }

        /// <summary>
        /// Keys that were never added are skipped. Null shows "-", and other values use one
        /// decimal, so 12.345 is shown as "12.3".
        /// </summary>
        public void Set(object type, double? value, double? test)
        {
            string DtoS(double? d) => d == null? "-": d?.ToString("F1");

            if (labels.ContainsKey(type))
                labels[type].Text = DtoS(value);
            if (testLabels.ContainsKey(type))
                testLabels[type].Text = DtoS(test);
        }
    }
}
