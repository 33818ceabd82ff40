/*
 * Builds a comparison dialog that lays out a grid with one row per report item and one column per
 * model, plus a caption column. Setting Models runs CreateReport. BuildReport gathers values from
 * each model's results through reflection, field visualizers and parsed training details into a
 * RowDictionary keyed by name and group. CreateReport then adds header, group, value and chart
 * controls to reportTable, and caches every control with its cell in tableControls. That cache
 * drives hover highlighting, group collapsing and column sizing. In selector mode a row of buttons
 * under the grid lets the user pick a model, and the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Properties;
using ZENLEVIO.Common;
using TallaRo.Colors;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls
{
    /// <summary>
    /// Display report comparing two or more deep learning models.
    /// </summary>
    public sealed partial class ModelsComparerForm : Form, IModelsComparerForm
    {
        /// <summary>
        /// Palette for the series of cumulative ROC charts, picked by series index modulo its
        /// length, so a ninth series reuses the first color.
        /// </summary>
        private static readonly Color[] ModelColors = new Color[]
        {
            Color.DarkOrange, Color.DarkMagenta, Color.DarkGreen, Color.DarkSlateBlue, Color.DarkRed, Color.DarkCyan, Color.DarkBlue, Color.DarkGreen,
        };

        private const float AlternateRowColorModifier = 0.97f;
        /// <summary>
        /// Factor passed to Color.Scale for the background of rows with an even index within their
        /// group.
        /// </summary>
        private const float AlternateColumnColorModifier = 1.05f;
        /// <summary>
        /// Left padding in pixels for captions; it is also added to preferred widths when sizing
        /// the caption column.
        /// </summary>
        private const int IntendSize = 25;
        /// <summary>
        /// The four strings below are tooltips for the comparison icons in CreateTextLabel; the
        /// constructor fills them with translated text.
        /// </summary>
        internal string ValueIsBetter;
        internal string ValueIsWorse;
        internal string ValueIsEqual;
        internal string ValueIsDifferent;
        /// <summary>
        /// Cache of every control in reportTable and each of its direct children, with its cell
        /// position and its background color after striping. BuildControlsCache fills it; hover
        /// highlighting, group collapsing and FitReportColumns read it.
        /// </summary>
        private readonly List<ControlState> tableControls = new List<ControlState>();
        /// <summary>
        /// Group captions that start collapsed once the report is built; the list is matched
        /// against CategoryPanel.Text.
        /// </summary>
        private readonly List<string> categoriesHiddenByDefault;
        /// <summary>
        /// Translated group name for rows from parsed training details; it is used both as that
        /// group's key and as a default-hidden entry, so both places carry the same string.
        /// </summary>
        private readonly string modelDetailsLabel;
        private IList<ModelDescription> models;
        private readonly Font boldFont;
        /// <summary>
        /// Row index currently tinted by HighlightLine; null before the first highlight.
        /// </summary>
        private int? currentHighlightedLine;
        private bool selectorMode;

        private System.ComponentModel.IContainer components;
        private Panel reportPanel;
        private TableLayoutPanel reportTable;
        private Panel bottomPanel;
        private Button okButton;
        private Panel selectorTablePanel;
        private TableLayoutPanel selectorTable;
        private Label selectorLabel;
        private ToolTip toolTip;

        /// <summary>
        /// Mode in which has been presented the trained model.
        /// </summary>
        public IList<ModelDescription> Models
        {
            get => models;
            set
            {
                // Assigning rebuilds the whole report at once, and CreateReport reads selectorMode
                // for ordering and labels, so SelectorMode must be set before Models to take
                // effect in the grid.
                models = value;
                CreateReport();
            }
        }

        /// <summary>
        /// Indicates whether form is in the selection mode.
        /// </summary>
        public bool SelectorMode
        {
            get => selectorMode;
            set
            {
                // Only the caption and the bottom panels change here; the grid built for the
                // previous mode is kept until Models is assigned again.
                selectorMode = value;
                Retranslate();
                UpdateSelector();
            }
        }

        /// <summary>
        /// The model selected by user. Filterd by <see cref="SelectorMode"/> property.
        /// </summary>
        public string SelectedModel { get; set; }

        /// <summary>
        /// Creates an instance of <see cref="ModelsComparerForm"/>
        /// </summary>
        public ModelsComparerForm()
        {
            // Translated before the hidden list is seeded so the list entry and the group name of
            // detail rows are the same string.
            modelDetailsLabel = Translator.Tr("Model Details");

            categoriesHiddenByDefault = new List<string>() { modelDetailsLabel };

            InitializeComponent();

            DoubleBuffered = true;

            boldFont = new Font(Font, FontStyle.Bold);

            // The containers are hooked as well as the cells: they are not in tableControls, so
            // moving over empty space makes Control_MouseMove clear the highlight.
            reportTable.MouseMove += Control_MouseMove;
            reportPanel.MouseMove += Control_MouseMove;
            selectorTablePanel.MouseMove += Control_MouseMove;
            selectorLabel.MouseMove += Control_MouseMove;
            selectorTable.MouseMove += Control_MouseMove;

            // Applies the initial mode (false), showing the OK panel and hiding the selector
            // panel.
            UpdateSelector();

            ValueIsBetter = Translator.Tr("This value is better than in the compared model");
            ValueIsWorse = Translator.Tr("This value is worse than in the compared model");
            ValueIsEqual = Translator.Tr("This value is equal int the compared model");
            ValueIsDifferent = Translator.Tr("This value is different from the compared model, which may make other statistics unreliable.");

            Retranslate();
        }

        private void Retranslate()
        {
            if (selectorMode)
            {
                Text = Translator.Tr("Selecting models");
            }
            else
            {
                Text = Translator.Tr("Comparing models");
            }
        }

        private void UpdateSelector()
        {
            // The selector buttons and the OK button are shown one at a time; selector mode is
            // closed through Button_Click instead of OK.
            selectorTablePanel.Visible = selectorMode;
            bottomPanel.Visible = !selectorMode;
        }

        /// <summary>
        /// Builds a column heading from the model version. In selector mode a current model with
        /// version 3 gives the translated "{0} (new)" filled with 3, and any other model gets
        /// "(old)"; outside selector mode only the current model gets a suffix.
        /// </summary>
        private static string TranslateModelName(ModelDescription model, bool selectorMode)
        {
            string txt;
            if (selectorMode)
            {
                txt = model.IsCurrent ? Translator.Tr("{0} (new)") : Translator.Tr("{0} (old)");
            }
            else
            {
                txt = model.IsCurrent ? Translator.Tr("{0} (current)") : "{0}";
            }

            return string.Format(txt, model.Version);
        }

        /// <summary>
        /// Rebuilds the grid from models in a fixed order. BuildReport collects the rows, the
        /// header and the group and value rows are added, and FitReportRows clears the column
        /// styles. BuildControlsCache runs before FitReportColumns, which measures cached caption
        /// controls. InitSelectorButtons copies the finished column styles, and collapsing hidden
        /// groups comes last because OpenChanged hides controls found through the cache.
        /// </summary>
        private void CreateReport()
        {
            if (selectorMode)
            {
                // The key is 0 for non-current models and 1 for the current one, so the current
                // model ends up in the last column and old models keep their order.
                models = models.OrderBy(m => m.IsCurrent ? 1 : 0).ToList();
            }
            else
            {
                models = models.OrderBy(m => m.Name).ToList();
            }

            // Layout stays suspended while many controls are added, and resumes after the styles
            // are set.
            reportTable.SuspendLayout();

            // Classes: category name, item name, values, comparison method
            // Fill with categories and items
            // Items: First is value name (+ comparison), rest are values for the element
            RowDictionary categories = new RowDictionary();

            BuildReport(categories);

            // Create top headers
            CreateTopHeader();

            // Create values in the table
            int groups = categories.Select(c => c.Group).Distinct().Count();
            // One caption column plus one column per model; with 3 models there are 4 columns.
            reportTable.ColumnCount = models.Count + 1;
            // With 2 groups and 5 rows this gives 9: row 0 holds the header and rows 1 to 7 hold
            // the group bars and item rows.
            reportTable.RowCount = categories.Count + 2 + groups;
            // Row 0 is taken by CreateTopHeader, so group bars and items start at row 1.
            int globalRowId = 1;
            foreach (IGrouping<string, ReportRowIdentifier> grouping in categories.GroupBy(c => c.Group))
            {
                CategoryPanel cp = new CategoryPanel();
                // Group bars get a fixed scaled height, while the rows under them are auto-sized
                // by FitReportRows.
                cp.Height = HighDPIHelper.Rescale(17);
                cp.Dock = DockStyle.Fill;
                cp.Text = grouping.Key;
                cp.Font = boldFont;
                cp.OpenChanged += CategoryPanelOpenChanged;

                // Make color gray
                cp.BackColor = RGBColor.Blend(cp.BackColor, SystemColors.ControlDarkDark, 0.7f);

                // The group bar sits in column 0 and spans every column so it reads as one
                // full-width bar.
                reportTable.Controls.Add(cp, 0, globalRowId);
                reportTable.SetColumnSpan(cp, reportTable.ColumnCount);
                globalRowId++;

                // StartId and EndId bound, inclusively, the rows that this group bar hides and
                // shows; they cover the item rows and not the bar itself.
                cp.StartId = globalRowId;
                int categoryId = 0;
                foreach (ReportRowIdentifier row in grouping)
                {
                    // Add a label,
                    IRowElement sample = row.Elements.FirstOrDefault();
                    // A row with no elements gets no controls, but it still takes a row index and
                    // a stripe index so later rows keep their places and colors.
                    if (sample == null)
                    {
                        globalRowId++;
                        categoryId++; // If category is empty it breaks alterantion.
                        continue;
                    }

                    // The type of the first element decides the layout: RowElement gives one cell
                    // per model, and CumulativeRowElement gives one chart across all model
                    // columns.
                    if (sample is RowElement)
                    {
                        CreateBasicReportLine(row, globalRowId, categoryId);
                    }

                    if (sample is CumulativeRowElement)
                    {
                        CreateCumulativeLine(row, globalRowId, categoryId);
                    }

                    globalRowId++;
                    categoryId++;
                }

                // globalRowId has already moved past the last item, so the last row of this group
                // is one less.
                cp.EndId = globalRowId - 1;
            }

            // Clears the designer row styles; FitReportRows then adds one style for each row in
            // RowCount.
            reportTable.RowStyles.Clear();

            FitReportRows();

            // Must run after every cell is added and striped, so each cached DefaultColor is the
            // striped color that highlighting restores.
            BuildControlsCache();

            // Needs tableControls filled, because the caption column width comes from the
            // preferred widths of cached column-0 controls.
            FitReportColumns();

            reportTable.Padding = new Padding(0);

            // The table is auto-sized inside the scrolling reportPanel; its height is set from the
            // preferred height plus a margin so the panel can scroll to the end.
            reportTable.Height = reportTable.PreferredSize.Height + 20;

            reportTable.ResumeLayout();
            reportTable.PerformLayout();

            // The minimum width grows with the column count: 3 models give 4 × 220 scaled pixels,
            // and the minimum height is 300 scaled pixels.
            MinimumSize = new Size((models.Count + 1) * HighDPIHelper.Rescale(220), HighDPIHelper.Rescale(300));

            // Runs after FitReportColumns because the selector table copies reportTable's column
            // styles to line up its buttons.
            InitSelectorButtons();

            foreach (ControlState cs in tableControls)
            {
                if (cs.Control is CategoryPanel cp && categoriesHiddenByDefault.Contains(cp.Text))
                {
                    // Setting Open to false raises OpenChanged, which hides the rows of this group
                    // through the cache.
                    cp.Open = false;
                }
            }
        }

        /// <summary>
        /// Fills row 0 with a bold "Version" caption in column 0 and one bold heading per model in
        /// the model columns, in the order of models.
        /// </summary>
        private void CreateTopHeader()
        {
            // Create header for the categories
            var header = new Label();
            header.Text = Translator.Tr("Version");
            header.Font = boldFont;
            header.Dock = DockStyle.Fill;
            header.TextAlign = ContentAlignment.MiddleLeft;
            header.Padding = new Padding(HighDPIHelper.Rescale(IntendSize), 0, 0, 0);
            header.Margin = Padding.Empty;
            // Row index 0 counts as even, so the header cells get the stripe color.
            ColorizeControl(header, 0, 0);
            reportTable.Controls.Add(header, 0, 0);

            // Create labels for models versions
            for (int i = 0; i < models.Count; i++)
            {
                ModelDescription model = models[i];
                var lbl = new Label();
                lbl.Font = boldFont;
                lbl.Text = TranslateModelName(model, selectorMode);
                lbl.Dock = DockStyle.Fill;
                lbl.TextAlign = ContentAlignment.MiddleLeft;
                lbl.Padding = new Padding(HighDPIHelper.Rescale(20), 0, 0, 0);
                lbl.Margin = Padding.Empty;
                ColorizeControl(lbl, i + 1, 0);
                reportTable.Controls.Add(lbl, i + 1, 0);
            }
        }

        /// <summary>
        /// Shows or hides every cached control whose row lies between the sender's StartId and
        /// EndId. The cache holds child controls too, so captions and values inside panels change
        /// with their cells.
        /// </summary>
        private void CategoryPanelOpenChanged(object sender, EventArgs args)
        {
            CategoryPanel panel = (CategoryPanel)sender;

            List<ControlState> affectedControls =
                tableControls.Where(tc => tc.Y >= panel.StartId && tc.Y <= panel.EndId).ToList();

            // Layout is suspended on the form, the table and every cached control, so the
            // visibility changes cause one layout pass instead of one per control.
            SuspendLayout();

            reportTable.SuspendLayout();

            foreach (ControlState ts in tableControls)
            {
                ts.Control.SuspendLayout();
            }

            foreach (ControlState ts in affectedControls)
            {
                ts.Control.Visible = panel.Open;
            }

            foreach (ControlState ts in tableControls)
            {
                ts.Control.ResumeLayout();
            }

            reportTable.ResumeLayout();

            ResumeLayout();
            PerformLayout();
        }

        /// <summary>
        /// Fills categories with rows for each model that has results. For each such model it adds
        /// the image counts, every browsable public property of the results object, its field
        /// visualizers, and parsed training details when both the training parameters and the
        /// plugin config are present. Rows with the same name and group are merged, so each row
        /// ends up with one element per contributing model.
        /// </summary>
        private void BuildReport(RowDictionary categories)
        {
            // If no model has a test-set element, the "Test Images" caption is hidden by default;
            // otherwise "All Images" is.
            if (models.SelectMany(m => m.Results?.Elements ?? Enumerable.Empty<ElementResultsBase>()).Where(e => e.TypeOfSet == TypeOfSet.Test).Count() == 0)
            {
                categoriesHiddenByDefault.Add(Translator.Tr("Test Images"));
            }
            else
            {
                categoriesHiddenByDefault.Add(Translator.Tr("All Images"));
            }

            // Collect all report items.
            foreach (ModelDescription model in models)
            {
                // Models without results add no rows at all; their cells are later filled with
                // empty labels.
                Type t = model.Results?.GetType();
                if (t != null)
                {
                    // Counts use the elements' TypeOfSet: the test count includes only test-set
                    // elements, and the total includes all elements.
                    int testimgs = model.Results.Elements.Where(e => e.TypeOfSet == TypeOfSet.Test).Count();
                    int setimgs = model.Results.Elements.Count;

                    // Image counts use DifferentAreWarning, so a warning icon marks models trained
                    // or tested on a different number of images.
                    categories.AddRow(
                        model,
                        setimgs,
                        Translator.Tr("All images"),
                        Translator.Tr("General"),
                        ComparisionMethod.DifferentAreWarning,
                        Translator.Tr("Number of all images"));
                    categories.AddRow(
                        model, testimgs, Translator.Tr("Test Images"), Translator.Tr("General"), ComparisionMethod.DifferentAreWarning,
                        Translator.Tr("Number of images in test set"));

                    // Add all classification properties
                    foreach (System.Reflection.PropertyInfo pi in t.GetProperties())
                    {
                        // Attributes are read with inheritance, so attributes declared on
                        // base-class properties also apply.
                        object[] att = pi.GetCustomAttributes(true);

                        // Skip unbrowsables
                        if ((att.OfType<System.ComponentModel.BrowsableAttribute>().FirstOrDefault()?.Browsable ?? true))
                        {
                            // A property without a Browsable attribute counts as browsable; its
                            // display name is the translated Description if there is one,
                            // otherwise the property name.
                            string name = pi.Name;
                            var desc = att.OfType<System.ComponentModel.DescriptionAttribute>().FirstOrDefault();
                            if (desc != null)
                            {
                                name = Translator.Tr(desc.Description);
                            }

                            string tooltip = null;
                            var tooltipAttr = att.OfType<TooltipAttribute>().FirstOrDefault();
                            if (tooltipAttr != null)
                            {
                                tooltip = Translator.Tr(tooltipAttr.Value);
                            }

                            // A property whose getter throws still gets a row, with a null value
                            // shown as "-".
                            object value = null;
                            try
                            {
                                value = pi.GetValue(model.Results);
                            }
                            catch
                            {
                                // If getter fails we use null for the missing value.
                            }

                            // Read comparison method
                            ComparisionMethod method = ComparisionMethod.None;
                            // Without a ComparisionMethod attribute the row shows plain values
                            // with no comparison icons.
                            ComparisionMethodAttribute cmatr = att.OfType<ComparisionMethodAttribute>().FirstOrDefault();
                            if (cmatr != null)
                            {
                                method = cmatr.Value;
                            }

                            // Read category
                            string category = Translator.Tr("General");
                            // Group choice: the translated SectionAttribute name wins, then a
                            // translated Category attribute, then "General".
                            SectionAttribute catr = att.OfType<SectionAttribute>().FirstOrDefault();
                            if (catr != null)
                            {
                                category = catr.TranslatedName;
                            }

                            if (catr == null)
                            {
                                System.ComponentModel.CategoryAttribute iatr = att.OfType<System.ComponentModel.CategoryAttribute>().FirstOrDefault();
                                if (iatr != null)
                                {
                                    category = Translator.Tr(iatr.Category);
                                }
                            }

                            categories.AddRow(model, value, name, category, method, tooltip);
                        }
                    }

                    if (model.Results?.FieldVisualizers != null)
                    {
                        foreach (FieldVisualizer visualizer in model.Results?.FieldVisualizers)
                        {
                            // Non-cumulative visualizers become ordinary rows whose value is the
                            // visualizer itself, and CreateRowControl turns them into charts.
                            // Cumulative ones go through AddVisualizer so that all models share
                            // one spanning row.
                            if (!visualizer.IsCumulative)
                            {
                                string groupName = string.IsNullOrEmpty(visualizer.Group) ? Translator.Tr("Visualizer") : Translator.Tr(visualizer.Group);

                                categories.AddRow(model, visualizer, visualizer.Title, groupName, ComparisionMethod.None, null);
                            }
                            else
                            {
                                categories.AddVisualizer(model, visualizer);
                            }
                        }
                    }

                    // Both strings are needed: the training parameters give the model information,
                    // and the plugin config XML gives the training mode and the config that
                    // ServiceDetailsParser reads together with that information.
                    if (!string.IsNullOrEmpty(model.TrainingParameters) && !string.IsNullOrEmpty(model.PluginConfig))
                    {
                        ObtainedModelInformation modelinfo = ObtainedModelInformation.Deserialize(model.TrainingParameters);
                        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                        // The config text is parsed twice, once as XML to read the training mode
                        // and once as UTF-8 bytes that DeserializeConfig reads in that mode.
                        doc.LoadXml(model.PluginConfig);
                        byte[] trainingConfig = System.Text.Encoding.UTF8.GetBytes(model.PluginConfig);

                        TrainingMode cfgmode = TrainingConfig.ReadModeFromXml(doc);

                        using (TrainingConfig cfg = TrainingConfig.DeserializeConfig(trainingConfig, cfgmode, null))
                        {
                            cfg.ConvertKeysToReferences();

                            ModelDetailsData data = ServiceDetailsParser.Parse(modelinfo, cfg);
                            List<string> addedNames = new List<string>();
                            foreach (ModelDetailsItem item in data.Items)
                            {
                                string name = item.Name;
                                // addedNames is reset for each model, so within one model a
                                // repeated display name falls back to InternalName and the rows
                                // stay separate, with no merging into one row.
                                if (addedNames.Contains(name))
                                {
                                    name = item.InternalName;
                                }

                                // These two items are dropped before their names are recorded, so
                                // they never appear in the grid.
                                if (item.InternalName == "modelPath" || item.InternalName == "serviceVersion")
                                {
                                    continue; // Do not perform comparison for model path and serviceVersion
                                }

                                // Detail rows use ComparisionMethod.None, so their values are
                                // listed without icons.
                                categories.AddRow(model, item.StoredValue, Translator.Tr(name), modelDetailsLabel, ComparisionMethod.None, null);
                                addedNames.Add(name);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the selector table under the grid: a scaled 35-pixel button row and a 5-pixel
        /// spacer row, with a "Select new/old model" button under each model column. Column 0 stays
        /// empty so the buttons line up with the grid.
        /// </summary>
        private void InitSelectorButtons()
        {
            selectorTable.RowCount = 2;
            selectorTable.ColumnCount = reportTable.ColumnCount;
            selectorTable.ColumnStyles.Clear();
            selectorTable.RowStyles.Clear();

            selectorTable.RowStyles.Add(new RowStyle(SizeType.Absolute, HighDPIHelper.Rescale(35)));
            selectorTable.RowStyles.Add(new RowStyle(SizeType.Absolute, HighDPIHelper.Rescale(5)));

            // The styles are copied value by value into new ColumnStyle objects, so each table
            // keeps its own styles.
            foreach (ColumnStyle style in reportTable.ColumnStyles)
            {
                selectorTable.ColumnStyles.Add(new ColumnStyle(style.SizeType, style.Width));
            }

            for (int i = 0; i < models.Count; i++)
            {
                ModelDescription model = models[i];
                var button = new Button();
                button.Dock = DockStyle.Fill;
                if (model.IsCurrent)
                {
                    button.Text = Translator.Tr("Select new model");
                }
                else
                {
                    button.Text = Translator.Tr("Select old model");
                }

                button.UseVisualStyleBackColor = true;
                // The model name stored in Tag is what Button_Click puts in SelectedModel.
                button.Tag = model.Name;
                button.Click += Button_Click;
                selectorTable.Controls.Add(button, i + 1, 0);
            }
        }

        /// <summary>
        /// Records each top-level cell with its column and row, and each direct child of that cell
        /// with the parent's position and color, marking only the top-level entry IsTop. It also
        /// hooks MouseMove on all of them so hovering over any part of a cell selects its row.
        /// </summary>
        private void BuildControlsCache()
        {
            foreach (Control c in reportTable.Controls)
            {
                int x = reportTable.GetColumn(c);
                int y = reportTable.GetRow(c);
                // Captured after ColorizeControl has run, so this is the striped color.
                Color defaultColor = c.BackColor;

                ControlState s = new ControlState(c, defaultColor, x, y, true);
                tableControls.Add(s);
                c.MouseMove += Control_MouseMove;

                foreach (Control child in c.Controls)
                {
                    s = new ControlState(child, defaultColor, x, y, false);
                    tableControls.Add(s);
                    child.MouseMove += Control_MouseMove;
                }
            }
        }

        /// <summary>
        /// Column 0 gets an absolute width of at least 150 scaled pixels, widened to the widest
        /// preferred width of a column-0 control plus IntendSize. The model columns split the rest
        /// by percent: with 3 models each gets 100/3 ≈ 33.3%.
        /// </summary>
        private void FitReportColumns()
        {
            // First column is the description
            ColumnStyle descStyle = new ColumnStyle();
            descStyle.SizeType = SizeType.Absolute;
            int maxwidth = HighDPIHelper.Rescale(150);
            // Group bars also sit in column 0, so their preferred widths count toward the caption
            // width.
            var firstColumnControls = tableControls.Where(ts => ts.X == 0).ToList();
            if (firstColumnControls.Any())
            {
                maxwidth = Math.Max(maxwidth, firstColumnControls.Max(ts => ts.Control.PreferredSize.Width + IntendSize));
            }

            descStyle.Width = maxwidth;
            reportTable.ColumnStyles.Add(descStyle);

            // Fit all columns to the parent size by default.
            for (int i = 1; i < reportTable.ColumnCount; i++)
            {
                ColumnStyle style = new ColumnStyle();
                style.SizeType = SizeType.Percent;
                // With no models ColumnCount is 1 and this loop does not run.
                style.Width = 100f / models.Count;
                reportTable.ColumnStyles.Add(style);
            }
        }

        /// <summary>
        /// Gives row 0 a fixed scaled height of 30 and auto-sizes every other row, so value rows
        /// and chart rows take their controls' heights.
        /// </summary>
        private void FitReportRows()
        {
            for (int i = 0; i < reportTable.RowCount; i++)
            {
                RowStyle style = new RowStyle();
                if (i == 0)
                {
                    // Header row has 30px height.
                    style.SizeType = SizeType.Absolute;
                    style.Height = HighDPIHelper.Rescale(30);
                }
                else
                {
                    // Visualization rows will have auto size.
                    style.SizeType = SizeType.AutoSize;
                }

                reportTable.RowStyles.Add(style);
            }

            // Clears the designer's two 50% column styles so FitReportColumns can add one fresh
            // style per column.
            reportTable.ColumnStyles.Clear();
        }

        /// <summary>
        /// Adds a caption in column 0 and one chart that spans all model columns, drawn from every
        /// model that contributed to the row.
        /// </summary>
        private void CreateCumulativeLine(ReportRowIdentifier row, int i, int categoryId)
        {
            // Only models that have the visualizer are sources, so a model without it has no
            // series in the chart.
            List<ModelDescription> sources = row.Elements.OfType<CumulativeRowElement>().Select(cre => cre.Model).ToList();

            // Create description
            var desc = CreateCaptionLabel(row);
            ColorizeControl(desc, 0, categoryId);
            reportTable.Controls.Add(desc, 0, i);

            // Create the visualizer
            Control results = CreateCumulativeVisualizer(row.Name, selectorMode, sources);
            reportTable.SetColumnSpan(results, models.Count);
            reportTable.Controls.Add(results, 1, i);
        }

        /// <summary>
        /// Adds a caption, then one cell per contributing model in that model's column, then empty
        /// labels for the other model columns. Every cell therefore exists, so striping, hover and
        /// collapsing cover the whole row.
        /// </summary>
        private void CreateBasicReportLine(ReportRowIdentifier list, int rowId, int categoryId)
        {
            Control desc = CreateCaptionLabel(list);
            ColorizeControl(desc, 0, categoryId);
            reportTable.Controls.Add(desc, 0, rowId);

            // Picks the reference value for the comparison icons once for the whole row, before
            // any cell is built.
            RowElement itemSample = FindComparisonValue(list);
            var added = new List<int>();

            // Trim model rows
            if (list.Elements.Count > models.Count)
            {
                // A row can hold more elements than there are models when names repeat within one
                // model; only as many elements as there are models are kept.
                list.Elements = list.Elements.Take(models.Count).ToList();
            }

            foreach (RowElement model in list.Elements.OfType<RowElement>())
            {
                // Placement follows the model's position in models rather than its position in the
                // row, so a model missing from the row leaves a gap that the next loop fills.
                int modelIndex = models.IndexOf(model.Model);
                added.Add(modelIndex);

                Control rowControl = CreateRowControl(model, itemSample);
                reportTable.Controls.Add(rowControl, 1 + modelIndex, rowId);
                ColorizeControl(rowControl, modelIndex + 1, categoryId);
            }

            // Fill missing entries
            for (int i = 0; i < models.Count; i++)
            {
                // added holds the column indexes already filled; for example, with 3 models and
                // only the first two contributing, index 2 gets an empty label.
                if (!added.Contains(i))
                {
                    var panel = new Label();
                    panel.Dock = DockStyle.Fill;
                    panel.Margin = Padding.Empty;
                    panel.Padding = Padding.Empty;
                    reportTable.Controls.Add(panel, 1 + i, rowId);
                    ColorizeControl(panel, i + 1, categoryId);
                }
            }
        }

        /// <summary>
        /// Chooses the element that the others are compared with, or null for no icons. In selector
        /// mode it is the first element from a non-current model, so the new model is compared with
        /// an old one.
        /// </summary>
        private RowElement FindComparisonValue(ReportRowIdentifier list)
        {
            RowElement itemSample = null; // If comparison is meaningful only.

            if (selectorMode)
            {
                // Use first as the sample
                itemSample = list.Elements.OfType<RowElement>().FirstOrDefault(re => !re.Model.IsCurrent);
            }
            else
            {
                var nonEmptyEntries = list.Elements.OfType<RowElement>().ToList();
                // Outside selector mode, rows with only null values get no reference.
                if (nonEmptyEntries.Any(e => e.Value != null))
                {
                    // Find method and all entries with the same method.
                    ComparisionMethod type = nonEmptyEntries[0].Method;
                    // If the elements use different methods, the first element is the reference
                    // and no value ordering is done.
                    if (nonEmptyEntries.All(r => r.Method == type))
                    {
                        // Sort values by value...
                        var sorted = nonEmptyEntries.Where(e => e.Value != null).Where(it =>
                        {
                            double _;
                            return CanConvertToDouble(it.Value, out _);
                        }).Select(it => new { value = Convert.ToDouble(it.Value), it = it }).OrderBy(p => p.value).ToList();

                        if (sorted.Count == 1)
                        {
                            itemSample = null; // We have only a single model, comparison is meaningless.
                        }
                        else if (type == ComparisionMethod.LargestIsBetter)
                        {
                            // For LargestIsBetter with values 0.7, 0.8 and 0.9 the reference is
                            // 0.9, so 0.9 gets the equal icon and the others get the down icon.
                            itemSample = sorted.Last().it;
                        }
                        else if (type == ComparisionMethod.SmallestIsBetter)
                        {
                            itemSample = sorted.First().it;
                        }
                        else
                        {
                            // For other methods, including DifferentAreWarning, the first element
                            // is the reference, and differing values then get the warning icon.
                            itemSample = nonEmptyEntries[0];
                        }
                    }
                    else
                    {
                        itemSample = nonEmptyEntries[0];
                    }
                }
            }

            return itemSample;
        }

        /// <summary>
        /// Scales the background of rows with an even index by AlternateColumnColorModifier; odd
        /// rows keep their color. The index is counted within each group, so stripes restart under
        /// every group bar.
        /// </summary>
        private static void ColorizeControl(Control control, int column, int row)
        {
            if (row % 2 == 0)
            {
                control.BackColor = control.BackColor.Scale(AlternateColumnColorModifier);
            }
        }

        /// <summary>
        /// Returns the previously tinted row's top-level controls to their cached colors, then
        /// blends the new row's top-level controls toward yellow. Passing -1 only clears, because
        /// no cached control sits in row -1.
        /// </summary>
        private void HighlightLine(int line)
        {
            int lastHighlight;
            // Hovering within the same row repaints nothing.
            if (line == currentHighlightedLine)
            {
                return;
            }

            if (currentHighlightedLine.HasValue)
            {
                lastHighlight = currentHighlightedLine.Value;
                foreach (ControlState state in tableControls.Where(cs => cs.Y == lastHighlight))
                {
                    if (state.IsTop)
                    {
                        state.Control.BackColor = state.DefaultColor;
                    }
                }
            }

            foreach (ControlState state in tableControls.Where(cs => cs.Y == line))
            {
                if (state.IsTop)
                {
                    state.Control.BackColor = RGBColor.Blend(state.DefaultColor, Color.Yellow, 0.9f);
                }
            }

            // Stored even for -1, so repeated clears return early.
            currentHighlightedLine = line;
        }

        /// <summary>
        /// Builds a full-width panel for a cumulative visualizer. The visualizer definition is
        /// looked up by title in the first source model; only the "cumulative_roc" name gets a
        /// chart, and any other name gives an empty panel.
        /// </summary>
        private static Control CreateCumulativeVisualizer(string name, bool selectorMode, List<ModelDescription> sources)
        {
            FieldVisualizer visualizer = sources.First().Results.FieldVisualizers.FirstOrDefault(fv => fv.Title == name);
            var panel = new Panel();
            panel.Dock = DockStyle.Fill;

            if (visualizer?.Name == "cumulative_roc")
            {
                // Create cumulative ROC
                panel.Height = HighDPIHelper.Rescale(350);

                // Add the diagram
                var rocDiagram = new ROCGraph();
                rocDiagram.SuspendLayout();
                rocDiagram.Height = HighDPIHelper.Rescale(350);
                rocDiagram.Width = HighDPIHelper.Rescale(300);
                rocDiagram.Tag = "XC";
                rocDiagram.BeginUpdate();

                int valueno = 0;
                foreach (ModelDescription model in sources)
                {
                    TrainingResultsBase results = model.Results;
                    // Parameters[0] names a property of the results object that holds the ROC
                    // points; a model whose results lack that property returns null and adds no
                    // series.
                    var points = (List<RocPoint>)results
                        .GetType()
                        .GetProperty(visualizer.Parameters[0])
                        ?.GetValue(results);
                    if (points != null)
                    {
                        var cumulativeSeries = new RocSeries();
                        // valueno only advances when a series is added, so the colors stay
                        // consecutive even when some models are skipped.
                        cumulativeSeries.Color = ModelColors[(valueno % ModelColors.Length)];
                        cumulativeSeries.Name = TranslateModelName(model, selectorMode);
                        cumulativeSeries.Points = points;
                        rocDiagram.AddSeries(cumulativeSeries);
                        valueno++;
                    }
                }

                rocDiagram.EndUpdate();
                rocDiagram.Mode = ROCGraph.ROCMode.Precision_Recall;
                panel.Controls.Add(rocDiagram);
                rocDiagram.ResumeLayout();
                // Keeps the fixed-width chart centered when the panel is resized: a 900-pixel
                // panel with a 300-pixel chart puts the chart at Left 300.
                panel.Layout += (sender, args) =>
                {
                    rocDiagram.Left = (panel.Width / 2) - (rocDiagram.Width / 2);
                    rocDiagram.PerformLayout();
                };
            }

            panel.Margin = Padding.Empty;
            panel.Padding = Padding.Empty;

            return panel;
        }

        /// <summary>
        /// Wraps the row name in a padded label inside a panel sized to the label plus 10 pixels of
        /// height. The label's tooltip joins the distinct non-empty tooltips of the row's elements,
        /// so the same tooltip from three models is shown once.
        /// </summary>
        private Control CreateCaptionLabel(ReportRowIdentifier identifier)
        {
            // Create panel
            var panel = new Panel();

            var label = new Label();
            label.Text = identifier.Name;
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(IntendSize, 0, 0, 0);
            label.Margin = Padding.Empty;
            label.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(label);

            panel.Dock = DockStyle.Fill;
            panel.Height = label.PreferredHeight + 10;
            panel.Width = label.PreferredWidth;
            panel.Margin = Padding.Empty;
            panel.Padding = Padding.Empty;

            var tooltips = identifier.Elements
                .OfType<RowElement>()
                .Select(e => e.Tooltip)
                .Where(tooltip => !string.IsNullOrEmpty(tooltip))
                .Distinct()
                .ToArray();

            if (tooltips.Any())
            {
                this.toolTip.SetToolTip(label, string.Join(Environment.NewLine, tooltips));
            }

            return panel;
        }

        /// <summary>
        /// Returns a chart panel when the value is a field visualizer, otherwise a text label with
        /// an optional comparison icon.
        /// </summary>
        private Control CreateRowControl(RowElement model, RowElement defaultItem)
        {
            object referenceValue = defaultItem?.Value;
            // In selector mode the reference element's own cell gets no icon; outside selector
            // mode the reference cell compares with itself and gets the equal icon.
            if (defaultItem == model && selectorMode)
            {
                referenceValue = null; // No comparison is necessary
            }

            if (model?.Value is FieldVisualizer visualizer)
            {
                var panel = new Panel();

                // Only the visualizer named "Roc" gets a chart; others give an empty panel.
                if (visualizer.Name == "Roc")
                {
                    CreateRocDiagram(model, visualizer, panel);
                }

                return panel;
            }

            return CreateTextLabel(model, referenceValue);
        }

        private bool CanConvertToDouble(object o, out double value)
        {
            value = 0;
            try
            {
                value = Convert.ToDouble(o);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows the value as text, with float and double values rounded to two decimals (0.91234
        /// becomes "0.91") and null shown as "-". A left-docked icon is added when the row has a
        /// comparison method and both values are present.
        /// </summary>
        private Control CreateTextLabel(RowElement model, object referenceValue)
        {
            // Create label with value
            var pnl = new Panel();
            var label = new Label();
            string txt = model.Value?.ToString() ?? "-";
            if (model.Value is float f)
            {
                txt = f.ToString("F2");
            }

            if (model.Value is double d)
            {
                txt = d.ToString("F2");
            }

            label.Text = txt;
            label.Dock = DockStyle.Fill;
            label.Padding = Padding.Empty;
            label.Margin = Padding.Empty;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Height = HighDPIHelper.Rescale(20);
            pnl.Controls.Add(label);

            // create image for the comparison
            if (model.Method != ComparisionMethod.None && model.Value != null && referenceValue != null)
            {
                var pb = new PictureBox();
                pb.Dock = DockStyle.Left;
                pb.BackgroundImageLayout = ImageLayout.Zoom;
                pb.Height = pb.Width = HighDPIHelper.Rescale(20);
                double rv = Convert.ToDouble(referenceValue);
                double mv = Convert.ToDouble(model.Value);

                // For LargestIsBetter a reference above this value shows the down icon, a
                // near-zero difference shows the equal icon, and anything else shows the up icon.
                // In selector mode, a new value of 0.85 against an old 0.8 therefore shows up.
                if (model.Method == ComparisionMethod.LargestIsBetter)
                {
                    if (rv > mv)
                    {
                        pb.BackgroundImage = Resources.score_down;
                        this.toolTip.SetToolTip(pb, this.ValueIsWorse);
                    }
                    else if (Math.Abs(rv - mv) < 4e-323)
                    {
                        pb.BackgroundImage = Resources.score_equal;
                        this.toolTip.SetToolTip(pb, this.ValueIsEqual);
                    }
                    else
                    {
                        pb.BackgroundImage = Resources.score_up;
                        this.toolTip.SetToolTip(pb, this.ValueIsBetter);
                    }

                    pnl.Controls.Add(pb);
                }

                // SmallestIsBetter mirrors the test above: a reference below this value means this
                // value is worse.
                if (model.Method == ComparisionMethod.SmallestIsBetter)
                {
                    if (rv < mv)
                    {
                        pb.BackgroundImage = Resources.score_down;
                        this.toolTip.SetToolTip(pb, this.ValueIsWorse);
                    }
                    else if (Math.Abs(rv - mv) < 4e-323)
                    {
                        pb.BackgroundImage = Resources.score_equal;
                        this.toolTip.SetToolTip(pb, this.ValueIsEqual);
                    }
                    else
                    {
                        pb.BackgroundImage = Resources.score_up;
                        this.toolTip.SetToolTip(pb, this.ValueIsBetter);
                    }

                    pnl.Controls.Add(pb);
                }

                // DifferentAreWarning adds an icon only when the values differ; equal values show
                // just the text.
                if (model.Method == ComparisionMethod.DifferentAreWarning && Math.Abs(rv - mv) > 4e-323)
                {
                    {
                        pb.BackgroundImage = Resources.score_warning;
                        this.toolTip.SetToolTip(pb, this.ValueIsDifferent);
                        pnl.Controls.Add(pb);
                    }
                }
            }

            pnl.Dock = DockStyle.Fill;
            pnl.Height = HighDPIHelper.Rescale(20);
            pnl.MinimumSize = new Size(30, 20);
            pnl.Padding = Padding.Empty;
            pnl.Margin = Padding.Empty;

            return pnl;
        }

        /// <summary>
        /// Draws a 200 by 200 scaled precision-recall chart for one model: Parameters[0] names the
        /// property with all-image points and Parameters[1] the property with test-image points.
        /// Each series is added only if its property exists and holds a list.
        /// </summary>
        private static void CreateRocDiagram(RowElement model, FieldVisualizer visualizer, Panel panel)
        {
            TrainingResultsBase results = model.Model.Results;
            Type reportType = results.GetType();
            System.Reflection.PropertyInfo rocprop = reportType.GetProperty(visualizer.Parameters[0]);
            System.Reflection.PropertyInfo rocprop2 = reportType.GetProperty(visualizer.Parameters[1]);

            var points = (List<RocPoint>)rocprop?.GetValue(results);
            var points2 = (List<RocPoint>)rocprop2?.GetValue(results);

            var rocDiag = new ROCGraph();
            rocDiag.Height = HighDPIHelper.Rescale(200);
            rocDiag.Width = HighDPIHelper.Rescale(200);
            rocDiag.Tag = "XC";
            rocDiag.BeginUpdate();
            rocDiag.Mode = ROCGraph.ROCMode.Precision_Recall;
            if (points != null)
            {
                RocSeries allimg = new RocSeries();
                allimg.Color = Color.DarkGreen;
                allimg.Name = Translator.Tr("All images");
                allimg.Points = points;
                rocDiag.AddSeries(allimg);
            }

            if (points2 != null)
            {
                RocSeries testimg = new RocSeries();
                testimg.Color = Color.DarkBlue;
                testimg.Name = Translator.Tr("Test images");
                testimg.Points = points2;
                rocDiag.AddSeries(testimg);
            }

            rocDiag.EndUpdate();
            panel.Dock = DockStyle.Fill;
            panel.MinimumSize = new Size(100, HighDPIHelper.Rescale(256));
            panel.Controls.Add(rocDiag);
            panel.Padding = Padding.Empty;
            panel.Margin = Padding.Empty;
        }

        /// <summary>
        /// Used only in selector mode: it stores the model name from the button's Tag and closes
        /// the dialog with OK.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            string name = ((Control)sender).Tag as string;
            SelectedModel = name;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Maps the control under the mouse to its cached row and highlights it. Controls outside
        /// the cache clear the highlight, and header cells leave the current highlight as it is.
        /// </summary>
        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            ControlState c = tableControls.FirstOrDefault(cs => cs.Control == sender);
            if (c == null)
            {
                HighlightLine(-1);
                return;
            }

            if (c.Y == 0)
            {
                return;
            }

            HighlightLine(c.Y);
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Leaving the form clears any row highlight.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            HighlightLine(-1);
        }

        /// <summary>
        /// The designer container is disposed first, then the bold font shared by headers and group
        /// bars.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);

            boldFont?.Dispose();
        }

        /// <summary>
        /// Builds the fixed layout: a scrolling report panel fills the form, and an OK panel and a
        /// hidden selector panel are docked at the bottom. The report's rows and columns are
        /// replaced later by CreateReport.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelsComparerForm));
            toolTip = new ToolTip(components);
            reportPanel = new Panel();
            reportTable = new TableLayoutPanel();
            bottomPanel = new Panel();
            okButton = new Button();
            selectorTablePanel = new Panel();
            selectorTable = new TableLayoutPanel();
            selectorLabel = new Label();
            reportPanel.SuspendLayout();
            bottomPanel.SuspendLayout();
            selectorTablePanel.SuspendLayout();
            SuspendLayout();

            // reportPanel
            reportPanel.AutoScroll = true;
            reportPanel.Controls.Add(reportTable);
            reportPanel.Dock = DockStyle.Fill;
            reportPanel.Location = new Point(0, 0);
            reportPanel.Name = "reportPanel";
            reportPanel.Size = new Size(712, 529);
            reportPanel.TabIndex = 0;

            // reportTable
            reportTable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            reportTable.AutoSize = true;
            reportTable.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            reportTable.ColumnCount = 2;
            reportTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            reportTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            reportTable.Location = new Point(0, 0);
            reportTable.Name = "reportTable";
            reportTable.RowCount = 2;
            reportTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            reportTable.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            reportTable.Size = new Size(712, 0);
            reportTable.TabIndex = 0;

            // bottomPanel
            bottomPanel.BackColor = SystemColors.ControlDark;
            bottomPanel.Controls.Add(okButton);
            bottomPanel.Dock = DockStyle.Bottom;
            bottomPanel.Location = new Point(0, 529);
            bottomPanel.Name = "bottomPanel";
            bottomPanel.Size = new Size(712, 43);
            bottomPanel.TabIndex = 1;

            // okButton
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(625, 8);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 0;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButton_Click;

            // selectorTablePanel
            selectorTablePanel.BackColor = SystemColors.ControlDark;
            selectorTablePanel.Controls.Add(selectorTable);
            selectorTablePanel.Controls.Add(selectorLabel);
            selectorTablePanel.Dock = DockStyle.Bottom;
            selectorTablePanel.Location = new Point(0, 572);
            selectorTablePanel.Name = "selectorTablePanel";
            selectorTablePanel.Size = new Size(712, 71);
            selectorTablePanel.TabIndex = 2;
            selectorTablePanel.Visible = false;

            // selectorTable
            selectorTable.ColumnCount = 2;
            selectorTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            selectorTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            selectorTable.Dock = DockStyle.Fill;
            selectorTable.Location = new Point(0, 20);
            selectorTable.Name = "selectorTable";
            selectorTable.RowCount = 2;
            selectorTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            selectorTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            selectorTable.Size = new Size(712, 51);
            selectorTable.TabIndex = 0;

            // selectorLabel
            selectorLabel.AutoSize = true;
            selectorLabel.Dock = DockStyle.Top;
            selectorLabel.Location = new Point(0, 0);
            selectorLabel.MinimumSize = new Size(0, 20);
            selectorLabel.Name = "selectorLabel";
            selectorLabel.Size = new Size(151, 20);
            selectorLabel.TabIndex = 0;
            selectorLabel.Text = "Select model for further usage:";
            selectorLabel.TextAlign = ContentAlignment.MiddleLeft;

            // ModelsComparerForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(712, 643);
            Controls.Add(reportPanel);
            Controls.Add(bottomPanel);
            Controls.Add(selectorTablePanel);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "ModelsComparerForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Compare models...";
            reportPanel.ResumeLayout(false);
            reportPanel.PerformLayout();
            bottomPanel.ResumeLayout(false);
            selectorTablePanel.ResumeLayout(false);
            selectorTablePanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Explicit interface member that forwards to Form.ShowDialog with the given owner.
        /// </summary>
        DialogResult IModelsComparerForm.ShowDialog(IWin32Window window)
        {
            return ShowDialog(window);
        }

        /// <summary>
        /// Clickable group bar that paints a plus or minus icon and its text, and raises
        /// OpenChanged when toggled; its StartId and EndId give the rows it controls.
        /// </summary>
        private sealed class CategoryPanel : Panel
        {
            private bool open = true;
            /// <summary>
            /// Width of the area at the left where the plus/minus icon is centered.
            /// </summary>
            private readonly int tickSize = HighDPIHelper.Rescale(15);
            public event EventHandler OpenChanged;

            public bool Open
            {
                get => open;

                set
                {
                    // Setting the same value raises nothing, so repeated collapses cause no extra
                    // layout work.
                    if (value == open)
                    {
                        return;
                    }

                    open = value;
                    Invalidate();
                    OpenChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public CategoryPanel()
            {
                Cursor = Cursors.Hand;
                BackColor = SystemColors.Control;
                Padding = Padding.Empty;
                Margin = Padding.Empty;
                DoubleBuffered = true;
            }

            /// <summary>
            /// The icon is drawn at its scaled size, and the text is drawn after it, 3 pixels to
            /// the right and centered vertically.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Bitmap img;
                if (open)
                {
                    img = Resources.minus;
                }
                else
                {
                    img = Resources.plus;
                }

                Size size = HighDPIHelper.Rescale(img.Size);
                // hoffset is the x offset and woffset the y offset; with tickSize 15 and an icon 9
                // wide, integer division gives 7 − 4 = 3.
                int hoffset = tickSize / 2 - size.Width / 2;
                int woffset = Height / 2 - size.Height / 2;
                e.Graphics.DrawImage(
                    img,
                    new Rectangle(hoffset, woffset, size.Width, size.Height));

                SizeF trueSize = e.Graphics.MeasureString(Text, Font);

                using (var sf = new StringFormat())
                {
                    sf.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString(
                        Text, Font, Brushes.Black, new RectangleF(hoffset + size.Width + 3, 0, trueSize.Width + 10, Height), sf);
                }
            }

            public int StartId { get; set; }

            public int EndId { get; set; }

            /// <summary>
            /// A click flips the state directly and always raises OpenChanged.
            /// </summary>
            protected override void OnClick(EventArgs e)
            {
                open = !open;
                Invalidate();

                OpenChanged?.Invoke(this, EventArgs.Empty);

                base.OnClick(e);
            }
        }

        /// <summary>
        /// One model's value in a row, with the comparison method and tooltip read from that
        /// model's property attributes.
        /// </summary>
        private class RowElement : IRowElement
        {
            public ModelDescription Model { get; }

            public object Value { get; }

            public ComparisionMethod Method { get; }

            public string Tooltip { get; }

            public RowElement(ModelDescription model, object value, ComparisionMethod method, string tooltip)
            {
                Model = model;
                Value = value;
                Method = method;
                Tooltip = tooltip;
            }
        }

        /// <summary>
        /// Marks that a model contributes to a cumulative chart row; the chart reads the data from
        /// the model itself.
        /// </summary>
        private class CumulativeRowElement : IRowElement
        {
            public ModelDescription Model { get; }

            public CumulativeRowElement(ModelDescription model)
            {
                this.Model = model;
            }
        }

        /// <summary>
        /// Cache entry for one grid control: its cell position, the color to restore after a
        /// highlight, and whether it is a top-level cell (only those are recolored).
        /// </summary>
        private class ControlState
        {
            public Control Control { get; }

            public Color DefaultColor { get; }

            public int X { get; }

            public int Y { get; }

            public bool IsTop { get; }

            public ControlState(Control control, Color defaultColor, int x, int y, bool isTop)
            {
                Control = control;
                DefaultColor = defaultColor;
                X = x;
                Y = y;
                this.IsTop = isTop;
            }
        }

        /// <summary>
        /// One grid row, identified by its name and group, holding the elements of every model that
        /// contributed to it.
        /// </summary>
        private class ReportRowIdentifier
        {
            public string Name { get; set; }

            public string Group { get; set; }

            public List<IRowElement> Elements { get; set; } = new List<IRowElement>();
        }

        /// <summary>
        /// Ordered list of rows where adding merges by name and group through a linear search, so
        /// rows appear in the order they were first added across all models.
        /// </summary>
        private class RowDictionary : List<ReportRowIdentifier>
        {
            public void AddRow(ModelDescription model, object value, string name, string group, ComparisionMethod method, string tooltip)
            {
                var el = new RowElement(model, value, method, tooltip);
                var row = this.FirstOrDefault(rri => rri.Name == name && rri.Group == group);
                if (row != null)
                {
                    row.Elements.Add(el);
                }
                else
                {
                    var newrri = new ReportRowIdentifier() { Name = name, Group = group };
                    newrri.Elements.Add(el);
                    Add(newrri);
                }
            }

            /// <summary>
            /// Same merging as AddRow, but the group defaults to the translated "Visualizer" and
            /// the row is keyed by the visualizer title.
            /// </summary>
            public void AddVisualizer(ModelDescription model, FieldVisualizer visualizer)
            {
                string groupName = string.IsNullOrEmpty(visualizer.Group) ? Translator.Tr("Visualizer") : Translator.Tr(visualizer.Group);

                var el = new CumulativeRowElement(model);
                var row = this.FirstOrDefault(rri => rri.Name == visualizer.Title && rri.Group == groupName);
                if (row != null)
                {
                    row.Elements.Add(el);
                }
                else
                {
                    var newrri = new ReportRowIdentifier() { Name = visualizer.Title, Group = groupName };
                    newrri.Elements = new List<IRowElement>() { el };
                    Add(newrri);
                }
            }
        }
    }
}
