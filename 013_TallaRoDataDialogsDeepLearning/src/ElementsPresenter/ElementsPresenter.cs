using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;

/// <summary>
/// The scrolling area of the thumbnail list: one tile (ViewElement) per filtered element, made by
/// the owner's factory. Space is handed on as SpacePressed.
/// </summary>
public class ElementsPresenter : FlowLayoutPanel
{
    public readonly ElementsPresenterControl parent;
    public readonly ToolTip tip = new ToolTip();
    public readonly Font biggerFont;
    private readonly List<ViewElement> tiles = new List<ViewElement>();
    private int iconsHeight = HighDPIHelper.Rescale(125), listHeight = HighDPIHelper.Rescale(72);

    public event Action SpacePressed;

    public ElementsPresenter(ElementsPresenterControl parent)
    {
        this.parent = parent;
        biggerFont = new Font(Font.FontFamily, Font.Size + 2);
        AutoScroll = true;
        BackColor = SystemColors.Window;
        SetStyle(ControlStyles.Selectable, true);
    }

    public ViewModeType ViewMode { get; set; } = ViewModeType.Icons_LargeSymbols;

    /// <summary>
    /// The height of a tile in the large icons view and in the list view.
    /// </summary>
    public void SetCustomLineHeight(int iconsHeight, int listHeight)
    {
        this.iconsHeight = iconsHeight;
        this.listHeight = listHeight;
    }

    /// <summary>
    /// Makes the tiles again when the filtered elements or the view changed, then fills each.
    /// </summary>
    public void UpdateContents()
    {
        var elements = parent.SelectionManager?.FilteredElements.ToList() ?? new List<IElement>();
        if (tiles.Count != elements.Count || tiles.Any(t => t.viewMode != ViewMode))
        {
            SuspendLayout();
            Controls.Clear();
            tiles.ForEach(t => t.Dispose());
            tiles.Clear();
            if (parent.ElementFactory != null)
            {
                foreach (var element in elements)
                {
                    var tile = parent.ElementFactory.Create(this, ViewMode);
                    tile.Size = ViewMode == ViewModeType.List
                        ? new Size(ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 6, listHeight)
                        : new Size(HighDPIHelper.Rescale(226), iconsHeight);
                    tiles.Add(tile);
                }
                Controls.AddRange(tiles.ToArray());
            }
            ResumeLayout();
        }

        for (int i = 0; i < tiles.Count; i++)
            tiles[i].UpdateContents(elements[i], i);
    }

    internal IEnumerable<ViewElement> Tiles => tiles;

    /// <summary>
    /// Asks that only this element be selected.
    /// </summary>
    public void SelectElementExclusive(IElement element)
    {
        parent.RequestSelection(new HashSet<IElement> { element });
        UpdateContents();
    }

    internal void ToggleElement(IElement element)
    {
        parent.RequestSelection(element, !parent.SelectionManager.SelectedElements.Contains(element));
        UpdateContents();
    }

    public void RequestImagePathChange(IElement element) => parent.RequestPathChange(element);

    /// <summary>
    /// Asks that the paths of the selected elements be made relative.
    /// </summary>
    public void RequestImagesPathTransform() => parent.RequestPathsTransform(parent.SelectionManager.SelectedElements.ToList());

    /// <summary>
    /// After a scroll the owner hears which element is now the first one in sight, so its
    /// thumbnail can be made first.
    /// </summary>
    protected override void OnScroll(ScrollEventArgs se)
    {
        base.OnScroll(se);
        ReportFirstVisible();
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        ReportFirstVisible();
    }

    private void ReportFirstVisible()
    {
        var first = tiles.FirstOrDefault(t => t.Bottom > 0);
        if (first?.Element != null)
            parent.ReportFirstVisible(first.Element);
    }

    protected override bool IsInputKey(Keys keyData) => keyData == Keys.Space || base.IsInputKey(keyData);

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        if (e.KeyCode == Keys.Space)
            SpacePressed?.Invoke();
    }
}
