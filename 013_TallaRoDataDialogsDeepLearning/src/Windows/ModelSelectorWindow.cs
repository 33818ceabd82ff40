/*
 * Lists trained model descriptions with their all-images score, test-set score and size, next to a
 * column chart of both scores by version. The host hands in models through SetModels, and
 * UpdateList rebuilds both the list and the chart from the shared models field using the current
 * sort order, which column clicks toggle. Removing and switching are not done here. Removal raises
 * ModelRemoveRequested and only edits the list when a handler sets ok to true. Switching sets
 * DialogResult to OK and raises ModelChangeRequested with the chosen name. Comparing opens a
 * ModelsComparerForm for up to four selected models, and toolbar enablement follows the selection.
 */
#region SelrirenUsing

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using ZENLEVIO.Common;

#endregion

namespace TallaRo.Data.Dialogs.DeepLearning.Windows;

public class ModelSelectorWindow : Form, IModelSelectorWindow
{
    #region InnerTypes

    /// <summary>
    /// Double buffering reduces flicker while UpdateList clears and refills every row.
    /// </summary>
    internal sealed class ModelListView : ListView
    {
        public ModelListView()
        {
            DoubleBuffered = true;
        }
    }

    internal sealed class ModelListViewItem : ListViewItem
    {
        public ModelDescription Model { get; set; }

        /// <summary>
        /// Version is the row text, then columns hold the all-images score, the test score (three
        /// decimals) and the size. The current model uses the parent's boldFont, so the parent must
        /// create it before any row is built.
        /// </summary>
        public ModelListViewItem(ModelSelectorWindow parent, ModelDescription model)
        {
            Model = model;
            // When Results is null, the null-conditional yields null for both scores and their
            // columns show a dash.
            var all = model.Results?.GetAllImagesScore();
            var test = model.Results?.GetTestSetScore();
            var size = model.Size;

            SubItems.Add(all?.ToString(@"F3") ?? @"-");
            SubItems.Add(test?.ToString(@"F3") ?? @"-");
            var fSizeHelper = new FileSize(size);
            SubItems.Add(fSizeHelper.ToShortString());
            Text = model.Version.ToString();
            ToolTipText = model.Name;
            if (model.IsCurrent) Font = parent.boldFont;
            // Rows for models that are not IsService1Model keep the default color and a tooltip
            // holding only the name.
            if (!model.IsService1Model) return;
            ForeColor = Color.DarkRed;
            ToolTipText += @" " + Translator.Tr("This model was trained using incompatible service version.");
        }
    }

    /// <summary>
    /// Each sortable column has a base member and a Reverse member. Sorter treats both the same,
    /// and UpdateList reverses the sorted copy for the Reverse ones.
    /// </summary>
    public enum Sorting
    {
        Name,
        NameReverse,
        Size,
        SizeReverse,
        All,
        AllReverse,
        Test,
        TestReverse
    }

    /// <summary>
    /// Evaluated lazily on every access, so after rows are selected or removed it reflects the
    /// selection at that moment.
    /// </summary>
    private IEnumerable<ModelListViewItem> SelectedItems => modelListView.SelectedItems.OfType<ModelListViewItem>();

    #endregion InnerTypes

    /// <summary>
    /// Holds the same list object passed to SetModels, so the RemoveAll in RemoveMenuItem_Click
    /// also shrinks the caller's list.
    /// </summary>
    private List<ModelDescription> models = [];
    /// <summary>
    /// Internal so ModelListViewItem can apply it; this form owns it and disposes it in Dispose.
    /// </summary>
    internal Font boldFont;
    private Sorting order = Sorting.Name;

    #region ModelsRegion

    public event ModelRemoveRequestDelegate ModelRemoveRequested;
    public event Action<string> ModelChangeRequested;

    #endregion ModelsRegion

    #region UI Events
    /// <summary>
    /// boldFont is built from the form font before any rows exist. Column widths are then replaced
    /// with DPI-rescaled values, overriding the designer widths. UpdateButtons runs with no
    /// selection, so switch, remove and compare all start disabled.
    /// </summary>
    public ModelSelectorWindow()
    {
        InitializeComponent();
        boldFont = new Font(Font, FontStyle.Bold);
        menuStrip.Opening += MenuStripOnOpening;
        scoresChart.Paint += ScoresChartOnPaint;

        Retranslate();
        versionColumn.Width = HighDPIHelper.Rescale(90);
        scoreColumn.Width = HighDPIHelper.Rescale(70);
        testColumn.Width = HighDPIHelper.Rescale(64);
        sizeColumn.Width = HighDPIHelper.Rescale(100);
        UpdateButtons();
    }

    /// <summary>
    /// Overlays a centered "No data" message only while models is empty; otherwise the chart paints
    /// normally.
    /// </summary>
    private void ScoresChartOnPaint(object sender, PaintEventArgs e)
    {
        const string message = @"No data";
        if (models.Any()) return;

        using var stringFormat = new StringFormat();
        stringFormat.Alignment = StringAlignment.Center;
        stringFormat.LineAlignment = StringAlignment.Center;
        var layout = new Rectangle(Point.Empty, scoresChart.Size);
        e.Graphics.DrawString(Translator.Tr(message), DefaultFont, Brushes.Black, layout, stringFormat);
    }
    private void Retranslate()
    {
        switchMenuItem.Text = Translator.Tr("Switch to this model") + @"...";
        versionColumn.Text = Translator.Tr("Version");
        scoreColumn.Text = Translator.Tr("Score");
        testColumn.Text = Translator.Tr("Test");
        sizeColumn.Text = Translator.Tr("Size");
        closeButton.Text = Translator.Tr("Close");
        compareMenuItem.Text = Translator.Tr("Compare models") + @"...";
        Text = Translator.Tr("Models History");
    }

    public void SetModels(List<ModelDescription> newModels)
    {
        models = newModels;
        UpdateList(models);
    }

    /// <summary>
    /// True only when exactly one row is selected and it is the current model; with zero or several
    /// selected it is false.
    /// </summary>
    private bool IsCurrentSelected {
        get {
            var count = SelectedItems.Count();
            var isCurrent = false;
            if (count == 1) {
                isCurrent = SelectedItems.First().Model.IsCurrent;
            }

            return isCurrent;
        }
    }

    /// <summary>
    /// Recomputed each time the menu opens, since the selection may have changed. Compare stays
    /// enabled even with zero selected, and CompareModels then returns at once.
    /// </summary>
    private void MenuStripOnOpening(object sender, CancelEventArgs e)
    {
        var count = SelectedItems.Count();
        removeMenuItem.Enabled = (count > 0);

        if (count < 2)
            removeMenuItem.Text = Translator.Tr("Remove model");
        else removeMenuItem.Text = Translator.Tr("Remove models");

        // nie można przełączyć się na model, który jest obecnie używany
        switchMenuItem.Enabled = (count == 1 && !IsCurrentSelected);
        compareMenuItem.Enabled = count <= 4;
    }

    /// <summary>
    /// Asks the subscriber for permission first, and only then drops the rows and the matching
    /// descriptions and redraws.
    /// </summary>
    private void RemoveMenuItem_Click(object sender, EventArgs e)
    {
        // jeśli nie ma zaznaczonych, nic nie rób
        var selected = SelectedItems.Select(m => m.Model).ToList();
        if (!selected.Any()) return;

        // Pobierz dla wszystkich zaznaczonych nazwy.
        var names = selected.Select(m => m.Name).ToList();

        // poproś o zgodę
        var ok = false;
        // ok is passed by reference. With no subscriber, or one that leaves it false, the method
        // returns with the list and models unchanged.
        ModelRemoveRequested?.Invoke(names, ref ok);
        if (!ok)
            return; // nie udało się wykonać żądania lub zażądało tego

        // wykonaj zmiany w liście
        modelListView.SuspendLayout();

        foreach (var m in SelectedItems) modelListView.Items.Remove(m);

        modelListView.ResumeLayout();

        // Removes from the backing list too, so the chart and later re-sorts no longer include the
        // removed models.
        models.RemoveAll(m => selected.Contains(m));

        // Odśwież listę, pozostałe modele znajdują się w modelList
        UpdateList(models);
    }

    /// <summary>
    /// Shared by the menu item and the toolbar button. Only the first selected name is sent.
    /// Setting DialogResult on a modal form closes it once the handler returns.
    /// </summary>
    private void SwitchMenuItem_Click(object sender, EventArgs e)
    {
        var names = SelectedItems.Select(m => m.Model.Name).ToList();
        if (names.Any()) {
            DialogResult = DialogResult.OK;
            ModelChangeRequested?.Invoke(names.First());
        }
    }

    // porównuje wybrane modele, jeśli tylko jeden wybrany to porównywany jest z ostatnim innym modelem na liście
    private void CompareMenuItem_Click(object sender, EventArgs e)
    {
        CompareModels();
    }

    /// <summary>
    /// When exactly one model is selected and more exist, the last other row in display order is
    /// added to the selection, so the pairing depends on the current sort. SelectedItems is then
    /// read again to pick up that row. The current model is ordered first.
    /// </summary>
    private void CompareModels()
    {
        var items = SelectedItems.ToArray();
        if (!items.Any()) return;
        if (items.Length > 4) return;
        // Example: rows shown as A, B, C in name order with B selected; the filtered reversed list
        // is C, A, so C gets selected and A is never considered.
        if (items.Length == 1 && models.Count > 1)
            modelListView.Items.OfType<ModelListViewItem>()
                            .Except(items)
                            .Reverse()
                            .ToList()
                            .First().Selected = true;

        var compareModels = SelectedItems.Select(m => m.Model)
                                                   .OrderBy(m => m.IsCurrent ? 0 : 1)
                                                   .ToList();
        if (!compareModels.Any()) return;
        using (var formEvaluated = new ModelsComparerForm {Models = compareModels})
        {
            formEvaluated.ShowDialog();
        }
        
    }


    /// <summary>
    /// Sorts a copy so the caller's list keeps its order; reverse orders sort ascending and then
    /// flip. Series.Clear also drops the designer's Series1, and an empty list returns with no
    /// series so the paint overlay shows "No data".
    /// </summary>
    internal void UpdateList(List<ModelDescription> modelsList)
    {
        modelListView.Items.Clear();
        var copy = modelsList.ToList();
        copy.Sort(Sorter);
        if (order == Sorting.AllReverse || order == Sorting.NameReverse || order == Sorting.TestReverse || order == Sorting.SizeReverse) copy.Reverse();

        foreach(var x in copy) {
            modelListView.Items.Add(new ModelListViewItem(this, x));
        }

        // update scores chart
        scoresChart.Series.Clear();
        if (!modelsList.Any()) return;

        scoresChart.ChartAreas[0].AxisX.Title = Translator.Tr("Model Version");
        // The escaped percent sign is printed literally, so a value of 85 is labeled "85%" with no
        // scaling.
        scoresChart.ChartAreas[0].AxisY.LabelStyle.Format = @"#\%";
        scoresChart.ChartAreas[0].AxisY.Title = Translator.Tr("Score");
        scoresChart.ChartAreas[0].AxisY.Maximum = 100;
        scoresChart.ChartAreas[0].AxisY.Minimum = 0;
        scoresChart.ChartAreas[0].AxisX.LineColor = Color.LightGray;
        scoresChart.ChartAreas[0].AxisY.LineColor = Color.LightGray;
        scoresChart.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.LightGray;
        scoresChart.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.LightGray;
        // Provisional. Once points are added, it is replaced by the lowest version minus one, for
        // example versions 3 to 7 give a minimum of 2.
        scoresChart.ChartAreas[0].AxisX.Minimum = 1; // Version should be >= 1

        var allSeries = scoresChart.Series.Add(Translator.Tr("All Images"));
        allSeries.ChartType = SeriesChartType.Column;
        var testSeries = scoresChart.Series.Add(Translator.Tr("Test Set"));
        testSeries.ChartType = SeriesChartType.Column;
        foreach(var m in modelsList.OrderBy(m => m.Version)) {
            // Models without Results get no bar in either series, though they still appear in the
            // list.
            if (m.Results == null) continue;
            allSeries.Points.AddXY(m.Version, m.Results.GetAllImagesScore());
            testSeries.Points.AddXY(m.Version, m.Results.GetTestSetScore());
        }

        // A bit unrelated, but fix the axis X to exclude version '0' models (otherwise axis looks ugly, and shows 1/2 of 0 value bar)
        if (modelsList.Any())
            scoresChart.ChartAreas[0].AxisX.Minimum = modelsList.Select(ml => ml.Version).Min() - 1;

        scoresChart.Legends[0].Docking = Docking.Bottom;
    }

    /// <summary>
    /// Comparison for List.Sort that reads the order field. A null Results counts as a score of 0,
    /// so unevaluated models sort together with zero-scored ones. Unknown orders compare as equal.
    /// </summary>
    private int Sorter(ModelDescription m, ModelDescription n)
    {
        switch (order) {
            case Sorting.Name:
            case Sorting.NameReverse:
                return m.Name.CompareTo(n.Name);
            case Sorting.Size:
            case Sorting.SizeReverse:
                return m.Size.CompareTo(n.Size);
            case Sorting.All:
            case Sorting.AllReverse: {
                var a = m.Results?.GetAllImagesScore() ?? 0;
                var b = n.Results?.GetAllImagesScore() ?? 0;
                return a.CompareTo(b);
            }
            case Sorting.Test:
            case Sorting.TestReverse: {
                var a = m.Results?.GetTestSetScore() ?? 0;
                var b = n.Results?.GetTestSetScore() ?? 0;
                return a.CompareTo(b);
            }
            default:
                return 0;
        }
    }

    #endregion UI Events

    /// <summary>
    /// Close reports OK even though the designer gives closeButton a Cancel result.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.OK;
    }

    private void modelListView_MouseUp(object sender, MouseEventArgs e)
    {
        // Only a right-button release opens the context menu; its Opening handler then sets which
        // items are enabled.
        if (e.Button == MouseButtons.Right) menuStrip.Show(this, e.Location);
    }

    /// <summary>
    /// Column 0 (Version) toggles Name sorting, not version. Clicking the active column flips
    /// direction, and clicking another starts ascending. For example, All followed by a click on
    /// column 1 gives AllReverse, then a click on column 3 gives Size.
    /// </summary>
    private void modelListView_ColumnClick(object sender, ColumnClickEventArgs e)
    {
        if (e.Column == 0) order = order == Sorting.Name ? Sorting.NameReverse : Sorting.Name;
        if (e.Column == 1) order = order == Sorting.All ? Sorting.AllReverse : Sorting.All;
        if (e.Column == 2) order = order == Sorting.Test ? Sorting.TestReverse : Sorting.Test;
        if (e.Column == 3) order = order == Sorting.Size ? Sorting.SizeReverse : Sorting.Size;

        UpdateList(models);
    }

    /// <summary>
    /// Unlike the context menu, compare here needs one to four selected models.
    /// </summary>
    private void UpdateButtons()
    {
        var isCurrentSelected = IsCurrentSelected;
        var count = SelectedItems.Count();
        switchModelButton.Enabled = (count == 1 && !isCurrentSelected);
        removeModelButton.Enabled = count != 0;
        compareModelButton.Enabled = count <= 4 && count > 0;
    }

    private void modelListView_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdateButtons();
    }

    #region DisposeBoilerplate
    /// <summary>
    /// boldFont is created by this form, not by the designer, so it is released here next to
    /// components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();

        if (disposing)
            boldFont?.Dispose();

        base.Dispose(disposing);
    }
    #endregion

    #region Designer

    private System.ComponentModel.IContainer components;
    private ModelListView modelListView;
    private System.Windows.Forms.ColumnHeader versionColumn;
    private System.Windows.Forms.ColumnHeader scoreColumn;
    private System.Windows.Forms.ColumnHeader testColumn;
    private System.Windows.Forms.ColumnHeader sizeColumn;
    private System.Windows.Forms.Button closeButton;
    private System.Windows.Forms.ContextMenuStrip menuStrip;
    private System.Windows.Forms.ToolStripMenuItem removeMenuItem;
    private System.Windows.Forms.ToolStripSeparator separator;
    private System.Windows.Forms.ToolStripMenuItem switchMenuItem;
    private System.Windows.Forms.ToolStripMenuItem compareMenuItem;
    private System.Windows.Forms.DataVisualization.Charting.Chart scoresChart;
    private System.Windows.Forms.ToolTip toolTip1;
    private WelreVio.Controls.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton switchModelButton;
    private System.Windows.Forms.ToolStripButton compareModelButton;
    private System.Windows.Forms.ToolStripButton removeModelButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.Panel mainPanel;

    /// <summary>
    ///     Required method for Designer support - do not modify
    ///     the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
        System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
        System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelSelectorWindow));
        this.modelListView = new ModelListView();
        this.versionColumn = new System.Windows.Forms.ColumnHeader();
        this.scoreColumn = new System.Windows.Forms.ColumnHeader();
        this.testColumn = new System.Windows.Forms.ColumnHeader();
        this.sizeColumn = new System.Windows.Forms.ColumnHeader();
        this.closeButton = new System.Windows.Forms.Button();
        this.menuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.compareMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.separator = new System.Windows.Forms.ToolStripSeparator();
        this.switchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.scoresChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.toolStrip1 = new WelreVio.Controls.ToolStrip();
        this.switchModelButton = new System.Windows.Forms.ToolStripButton();
        this.removeModelButton = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.compareModelButton = new System.Windows.Forms.ToolStripButton();
        this.mainPanel = new System.Windows.Forms.Panel();
        this.menuStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.scoresChart)).BeginInit();
        this.toolStrip1.SuspendLayout();
        this.mainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // modelListView
        // 
        this.modelListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.modelListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.versionColumn,
        this.scoreColumn,
        this.testColumn,
        this.sizeColumn});
        this.modelListView.FullRowSelect = true;
        this.modelListView.GridLines = true;
        this.modelListView.HideSelection = false;
        this.modelListView.Location = new System.Drawing.Point(10, 3);
        this.modelListView.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.modelListView.Name = "modelListView";
        this.modelListView.Size = new System.Drawing.Size(500, 421);
        this.modelListView.TabIndex = 3;
        this.modelListView.UseCompatibleStateImageBehavior = false;
        this.modelListView.View = System.Windows.Forms.View.Details;
        this.modelListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.modelListView_ColumnClick);
        this.modelListView.SelectedIndexChanged += new System.EventHandler(this.modelListView_SelectedIndexChanged);
        this.modelListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.modelListView_MouseUp);
        // 
        // versionColumn
        // 
        this.versionColumn.Text = "Version";
        this.versionColumn.Width = 90;
        // 
        // scoreColumn
        // 
        this.scoreColumn.Text = "Score";
        this.scoreColumn.Width = 70;
        // 
        // testColumn
        // 
        this.testColumn.Text = "Test";
        this.testColumn.Width = 64;
        // 
        // sizeColumn
        // 
        this.sizeColumn.Text = "Size";
        this.sizeColumn.Width = 100;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.closeButton.Location = new System.Drawing.Point(946, 434);
        this.closeButton.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(136, 35);
        this.closeButton.TabIndex = 4;
        this.closeButton.Text = "Close";
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new System.EventHandler(this.button1_Click);
        // 
        // menuStrip
        // 
        this.menuStrip.ImageScalingSize = new System.Drawing.Size(36, 36);
        this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.removeMenuItem,
        this.compareMenuItem,
        this.separator,
        this.switchMenuItem});
        this.menuStrip.Name = "menuStrip";
        this.menuStrip.Size = new System.Drawing.Size(279, 142);
        // 
        // removeMenuItem
        // 
        this.removeMenuItem.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.del_24;
        this.removeMenuItem.Name = "removeMenuItem";
        this.removeMenuItem.Size = new System.Drawing.Size(278, 44);
        this.removeMenuItem.Text = "Remove models";
        this.removeMenuItem.Click += new System.EventHandler(this.RemoveMenuItem_Click);
        // 
        // compareMenuItem
        // 
        this.compareMenuItem.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.open_32;
        this.compareMenuItem.Name = "compareMenuItem";
        this.compareMenuItem.Size = new System.Drawing.Size(278, 44);
        this.compareMenuItem.Text = "Compare models...";
        this.compareMenuItem.Click += new System.EventHandler(this.CompareMenuItem_Click);
        // 
        // separator
        // 
        this.separator.Name = "separator";
        this.separator.Size = new System.Drawing.Size(275, 6);
        // 
        // switchMenuItem
        // 
        this.switchMenuItem.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.classify;
        this.switchMenuItem.Name = "switchMenuItem";
        this.switchMenuItem.Size = new System.Drawing.Size(278, 44);
        this.switchMenuItem.Text = "Switch to this model...";
        this.switchMenuItem.Click += new System.EventHandler(this.SwitchMenuItem_Click);
        // 
        // scoresChart
        // 
        this.scoresChart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        chartArea1.Name = "ChartArea1";
        this.scoresChart.ChartAreas.Add(chartArea1);
        legend1.Name = "Legend1";
        this.scoresChart.Legends.Add(legend1);
        this.scoresChart.Location = new System.Drawing.Point(518, 7);
        this.scoresChart.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.scoresChart.Name = "scoresChart";
        series1.ChartArea = "ChartArea1";
        series1.Legend = "Legend1";
        series1.Name = "Series1";
        this.scoresChart.Series.Add(series1);
        this.scoresChart.Size = new System.Drawing.Size(564, 400);
        this.scoresChart.TabIndex = 5;
        this.scoresChart.Text = "chart1";
        // 
        // toolStrip1
        // 
        this.toolStrip1.ImageScalingSize = new System.Drawing.Size(36, 36);
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.switchModelButton,
        this.toolStripSeparator1,
        this.compareModelButton,
        this.removeModelButton});
        this.toolStrip1.Location = new System.Drawing.Point(0, 0);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
        this.toolStrip1.TabIndex = 6;
        this.toolStrip1.Text = "toolStrip1";
        // 
        // switchModelButton
        // 
        this.switchModelButton.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.classify;
        this.switchModelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.switchModelButton.Name = "switchModelButton";
        this.switchModelButton.Text = "Switch";
        this.switchModelButton.Click += new System.EventHandler(this.SwitchMenuItem_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        // 
        // compareModelButton
        // 
        this.compareModelButton.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.open_32;
        this.compareModelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.compareModelButton.Name = "compareModelButton";
        this.compareModelButton.Text = "Compare";
        this.compareModelButton.Click += new System.EventHandler(this.CompareMenuItem_Click);
        // 
        // removeModelButton
        // 
        this.removeModelButton.Image = TallaRo.Data.Dialogs.DeepLearning.Properties.Resources.del_24;
        this.removeModelButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.removeModelButton.Name = "removeModelButton";
        this.removeModelButton.Text = "Remove";
        this.removeModelButton.Click += new System.EventHandler(this.RemoveMenuItem_Click);
        // 
        // mainPanel
        // 
        this.mainPanel.Controls.Add(this.scoresChart);
        this.mainPanel.Controls.Add(this.closeButton);
        this.mainPanel.Controls.Add(this.modelListView);
        this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainPanel.Location = new System.Drawing.Point(0, 45);
        this.mainPanel.Name = "mainPanel";
        this.mainPanel.Size = new System.Drawing.Size(1090, 475);
        this.mainPanel.TabIndex = 7;
        // 
        // ModelSelectorWindow
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.closeButton;
        this.ClientSize = new System.Drawing.Size(1090, 520);
        this.Controls.Add(this.mainPanel);
        this.Controls.Add(this.toolStrip1);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(1034, 527);
        this.Name = "ModelSelectorWindow";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Models History";
        this.menuStrip.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.scoresChart)).EndInit();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.mainPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion Designer

    #region InterfaceImplementation
    /// <summary>
    /// Explicit interface member that forwards to Form.ShowDialog with the given owner, letting
    /// callers use the window through IModelSelectorWindow.
    /// </summary>
    DialogResult IModelSelectorWindow.ShowDialog(IWin32Window parent)
    {
        return ShowDialog(parent);
    }
    #endregion
}
