using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning;
using ZENLEVIO.Common;

/// <summary>
/// The thumbnail list of the images (the elements presenter): a toolbar with the filter box above
/// the tiles of the elements that pass the filter. It reads the selection from SelectionManager and
/// asks for changes through its events, which the owner hands on to the controller.
/// </summary>
public class ElementsPresenterControl : UserControl
{
    protected readonly ToolStripContainer toolStripContainer = new ToolStripContainer();
    protected readonly ToolStrip toolStrip1 = new ToolStrip();
    protected readonly ToolStrip toolStrip2 = new ToolStrip();
    protected readonly ToolStripLabel filterLabel = new ToolStripLabel();
    protected readonly ToolStripComboBox filterComboBox = new ToolStripComboBox();
    protected internal readonly ElementsPresenter elementsPresenter;

    public event Action<Func<IElement, bool>> ChangeFilterRequested;
    public event Action<IElement, bool> SelectElementRequested;
    public event Action<HashSet<IElement>> SelectMultipleElementsRequested;
    public event Action<IElement> ChangePathRequested;
    public event Action<List<IElement>> TransformPathsRequested;
    public event Action<IElement> FirstVisibleElementChanged;

    public ElementsPresenterControl()
    {
        elementsPresenter = new ElementsPresenter(this) { Dock = DockStyle.Fill };
        filterLabel.Text = Translator.Tr("Filter:");
        filterComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        filterComboBox.AutoSize = false;
        filterComboBox.Width = TallaRo.Controls.HighDPIHelper.Rescale(200);
        filterComboBox.SelectedIndexChanged += (s, e) =>
        {
            // Emptying the box chooses nothing, so asks for nothing.
            if (filterComboBox.SelectedIndex >= 0)
                ChangeFilterRequested?.Invoke((filterComboBox.SelectedItem as FilterComboBoxItem)?.Filter);
        };
        toolStrip2.Items.Add(filterLabel);
        toolStrip2.Items.Add(filterComboBox);
        toolStrip2.GripStyle = toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
        toolStripContainer.Dock = DockStyle.Fill;
        toolStripContainer.TopToolStripPanel.Controls.Add(toolStrip1);
        toolStrip2.Dock = DockStyle.Bottom;
        toolStripContainer.ContentPanel.Controls.Add(elementsPresenter);
        Controls.Add(toolStripContainer);
        Controls.Add(toolStrip2);
    }

    /// <summary>
    /// The filters the filter box offers; choosing one asks for its filter.
    /// </summary>
    public ComboBox.ObjectCollection Filters => filterComboBox.Items;

    /// <summary>
    /// The entry chosen in the filter box; choosing one asks for its filter.
    /// </summary>
    public FilterComboBoxItem SelectedFilter
    {
        get { return filterComboBox.SelectedItem as FilterComboBoxItem; }
        set { filterComboBox.SelectedItem = value; }
    }

    /// <summary>
    /// Creates the tiles; the owner sets it before the first update.
    /// </summary>
    public ViewElementAbstractFactory ElementFactory { get; set; }

    public ISelectionManagerReadOnly SelectionManager { get; set; }

    /// <summary>
    /// Builds the tiles again from the filtered elements and the selection.
    /// </summary>
    public virtual void UpdateContents()
    {
        elementsPresenter.UpdateContents();
    }

    protected void InsertCustomToolStripItem(int index, ToolStripItem item)
    {
        toolStrip1.Items.Insert(Math.Min(index, toolStrip1.Items.Count), item);
    }

    internal void RequestSelection(HashSet<IElement> elements) => SelectMultipleElementsRequested?.Invoke(elements);

    internal void RequestSelection(IElement element, bool select) => SelectElementRequested?.Invoke(element, select);

    internal void RequestPathChange(IElement element) => ChangePathRequested?.Invoke(element);

    internal void RequestPathsTransform(List<IElement> elements) => TransformPathsRequested?.Invoke(elements);

    internal void ReportFirstVisible(IElement element) => FirstVisibleElementChanged?.Invoke(element);

    /// <summary>
    /// A label whose tooltip is set as a property.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        private static readonly ToolTip tip = new ToolTip();
        private string tooltip;

        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; tip.SetToolTip(this, value); }
        }
    }

    /// <summary>
    /// A three-state mark drawn as a picture: a tick (true), a cross (false) or an empty circle
    /// (null). Clicking leaves the state to the owner.
    /// </summary>
    public class ImageCheckBox : Control
    {
        private bool? isChecked;

        public ImageCheckBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        public bool? Checked
        {
            get { return isChecked; }
            set { isChecked = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float side = System.Math.Min(Width, Height) - 4;
            var box = new RectangleF((Width - side) / 2, (Height - side) / 2, side, side);
            var color = isChecked == null ? Color.Gray : isChecked.Value ? Color.Green : Color.Red;
            using (var fill = new SolidBrush(Color.FromArgb(200, Color.White)))
            using (var pen = new Pen(color, System.Math.Max(2, side / 10)))
            {
                g.FillEllipse(fill, box);
                g.DrawEllipse(pen, box);
                float l = box.Left + side * 0.3f, r = box.Right - side * 0.3f, t = box.Top + side * 0.3f, b = box.Bottom - side * 0.3f;
                if (isChecked == true)
                {
                    g.DrawLines(pen, new[] { new PointF(l, box.Top + side / 2), new PointF(box.Left + side * 0.45f, b), new PointF(r, t) });
                }
                else if (isChecked == false)
                {
                    g.DrawLine(pen, l, t, r, b);
                    g.DrawLine(pen, l, b, r, t);
                }
            }
        }
    }
}
