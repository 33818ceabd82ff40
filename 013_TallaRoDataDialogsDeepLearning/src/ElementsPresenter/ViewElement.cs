using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using Label = ElementsPresenterControl.Label;

/// <summary>
/// One tile of the thumbnail list: the thumbnail and the name of an element, drawn highlighted
/// while it is selected. A click selects it alone, Ctrl+click adds or removes it, the right button
/// opens CreateContextMenu's menu. Subclasses add labels to `labels`; they are shown on the tile.
/// </summary>
public class ViewElement : Panel
{
    protected readonly ElementsPresenter parentPresenter;
    public readonly ViewModeType viewMode;
    protected IElement element;
    protected readonly List<Label> labels = new List<Label>();
    protected readonly Label nameLabel = new Label();
    protected readonly ThumbnailPictureBox thumbnailPictureBox = new ThumbnailPictureBox();
    private Image shownThumbnail;

    public ViewElement(ElementsPresenter parent, ViewModeType viewMode)
    {
        parentPresenter = parent;
        this.viewMode = viewMode;
        Margin = new Padding(HighDPIHelper.Rescale(2));
        thumbnailPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        nameLabel.AutoSize = true;
        nameLabel.BackColor = Color.Transparent;
        if (viewMode == ViewModeType.List)
        {
            thumbnailPictureBox.Location = HighDPIHelper.Rescale(new Point(2, 4));
            thumbnailPictureBox.Size = HighDPIHelper.Rescale(new Size(56, 63));
            nameLabel.Location = HighDPIHelper.Rescale(new Point(60, 3));
        }
        else
        {
            thumbnailPictureBox.Location = Point.Empty;
            thumbnailPictureBox.Size = HighDPIHelper.Rescale(new Size(226, 80));
            nameLabel.Location = HighDPIHelper.Rescale(new Point(5, 82));
        }
        Controls.Add(nameLabel);
        Controls.Add(thumbnailPictureBox);
        foreach (Control c in new Control[] { this, thumbnailPictureBox, nameLabel })
            c.MouseUp += OnTileMouseUp;
    }

    public IElement Element => element;

    public bool IsSelected() => parentPresenter.parent.SelectionManager?.SelectedElements.Contains(element) ?? false;

    /// <summary>
    /// The text colour that reads on the tile's background.
    /// </summary>
    protected Color GetForeColor() => IsSelected() ? SystemColors.HighlightText : SystemColors.ControlText;

    /// <summary>
    /// Black on light colours, white on dark ones.
    /// </summary>
    protected Color GetReadableForeColor(Color background) =>
        background.R * 299 + background.G * 587 + background.B * 114 > 128000 ? Color.Black : Color.White;

    public virtual void UpdateContents(IElement element, int index)
    {
        this.element = element;
        foreach (var label in labels.Where(l => !Controls.Contains(l)))
        {
            Controls.Add(label);
            label.MouseUp += OnTileMouseUp;
        }
        UpdateContents();
    }

    protected virtual void UpdateContents()
    {
        var trainingElement = element as TrainingElement;
        nameLabel.Text = trainingElement?.FriendlyFileName ?? element?.ToString();
        nameLabel.ForeColor = GetForeColor();
        ShowThumbnail(trainingElement?.ThumbnailImage ?? trainingElement?.ThumbnailImageBase);
        BackColor = IsSelected() ? SystemColors.Highlight : SystemColors.Control;
        foreach (var label in labels)
            label.BringToFront();
    }

    /// <summary>
    /// The tile shows its own copy of the element's thumbnail, since the element's is replaced and
    /// disposed when the thumbnail is redrawn (on other threads too); a thumbnail disposed before
    /// it is copied leaves the tile empty until the next update.
    /// </summary>
    private void ShowThumbnail(Image source)
    {
        if (ReferenceEquals(source, shownThumbnail))
            return;
        shownThumbnail = source;
        var old = thumbnailPictureBox.Image;
        try
        {
            thumbnailPictureBox.Image = source == null ? null : new Bitmap(source);
        }
        catch (ArgumentException)
        {
            thumbnailPictureBox.Image = null;
            shownThumbnail = null;
        }
        old?.Dispose();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            thumbnailPictureBox.Image?.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// The menu of the right button; subclasses put their commands in it.
    /// </summary>
    protected virtual WelreVio.Controls.ContextMenuStrip CreateContextMenu() => new WelreVio.Controls.ContextMenuStrip();

    private void OnTileMouseUp(object sender, MouseEventArgs e)
    {
        parentPresenter.Focus();
        if (e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) != 0)
        {
            parentPresenter.ToggleElement(element);
        }
        else if (e.Button == MouseButtons.Left || !IsSelected())
        {
            parentPresenter.SelectElementExclusive(element);
        }
        if (e.Button == MouseButtons.Right)
        {
            CreateContextMenu().Show((Control)sender, e.Location);
        }
    }

    /// <summary>
    /// A picture box with a coloured border of a given width.
    /// </summary>
    public class ThumbnailPictureBox : PictureBox
    {
        public int BorderWidth { get; set; }

        public Color BorderColor { get; set; } = Color.Gray;

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (BorderWidth > 0)
                using (var pen = new Pen(BorderColor, BorderWidth))
                    pe.Graphics.DrawRectangle(pen, BorderWidth / 2f, BorderWidth / 2f, Width - BorderWidth, Height - BorderWidth);
        }
    }
}
