using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.Tools;

namespace TallaRo.Data.Dialogs.Tools
{
    /// <summary>
    /// Keeps the tools of an editor and which of them the view uses.
    /// </summary>
    public class ToolsManager
    {
        private readonly ViewPanel viewPanel;
        private readonly List<ITool> tools = new List<ITool>();
        private int changeDisabled;

        public ToolsManager(ViewPanel viewPanel)
        {
            this.viewPanel = viewPanel;
        }

        public IEnumerable<ITool> Tools => tools;

        public void AddTool(ITool tool)
        {
            if (tool != null && !tools.Contains(tool))
            {
                tools.Add(tool);
            }
        }

        public void ActivateTool(ITool tool)
        {
            if (changeDisabled > 0 || tool == null)
            {
                return;
            }
            if (viewPanel.CurrentTool != tool)
            {
                viewPanel.CurrentTool?.Deactivate();
            }
            AddTool(tool);
            tool.Activate();
            viewPanel.CurrentTool = tool;
            viewPanel.Cursor = tool.Cursor;
        }

        public void DeactivateTool(ITool tool)
        {
            tool.Deactivate();
            if (viewPanel.CurrentTool == tool)
            {
                viewPanel.CurrentTool = null;
            }
        }

        public void DisableToolChange()
        {
            changeDisabled++;
        }

        public void EnableToolChange()
        {
            changeDisabled = Math.Max(0, changeDisabled - 1);
        }
    }
}

namespace TallaRo.Data.Dialogs
{
    /// <summary>
    /// A swatch showing the colour new regions are drawn in.
    /// </summary>
    public class ColorSwitch : Control
    {
        private Color currentColor = Color.Red;

        public Color CurrentColor
        {
            get { return currentColor; }
            set { currentColor = value; Invalidate(); }
        }

        /// <summary>
        /// Leaves out the frame around the swatch (themed windows draw their own).
        /// </summary>
        public bool DisableBorder { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var brush = new SolidBrush(currentColor))
            {
                e.Graphics.FillRectangle(brush, 4, 4, Width - 8, Height - 8);
            }
            if (!DisableBorder)
            {
                e.Graphics.DrawRectangle(SystemPens.ControlDark, 3, 3, Width - 7, Height - 7);
            }
            base.OnPaint(e);
        }
    }

}

namespace TallaRo.Data.Dialogs.RegionEditor
{
    /// <summary>
    /// An editor of regions over an image: a tool strip (undo, redo, clear, zoom), a panel of
    /// tool buttons (pan, zoom, edit, brush, eraser, polygons, rectangle, ellipse) and the canvas.
    /// </summary>
    public class RegionEditorControl : UserControl
    {
        protected ViewPanel canvas;
        protected Panel canvasHolder;
        protected Panel leftPanel;
        protected Panel toolsPanel;
        protected ToolStrip toolStrip;
        protected ToolStripButton undoButton;
        protected ToolStripButton redoButton;
        protected ToolStripSeparator toolStripSeparatorAfterUndoTools;
        protected ToolStripButton clearButton;
        protected ToolStripSeparator toolStripSeparatorAfterClearTool;
        protected ToolStripButton adjustToContentButton;
        protected ToolStripComboBox scaleComboBox;
        protected ToolStripLabel postProcessingSelector;
        protected ColorSwitch colorSwitch;
        protected ToolButton panToolButton;
        protected ToolButton zoomToolButton;
        protected ToolButton editToolButton;
        protected ToolButton brushToolButton;
        protected ToolButton eraserToolButton;
        protected ToolButton freeHandPolygonToolButton;
        protected ToolButton polygonToolButton;
        protected ToolButton rectToolButton;
        protected ToolButton ellipseToolButton;
        protected ToolButton bucketFillToolButton;
        protected bool isAutomaticSelection;
        private ITool defaultTool;
        private RegionShape primaryLayer;

        public RegionEditorControl()
        {
            canvas = new ViewPanel { Dock = DockStyle.Fill };
            canvasHolder = new Panel { Dock = DockStyle.Fill };
            canvasHolder.Controls.Add(canvas);
            toolsPanel = new Panel { Dock = DockStyle.Fill };
            leftPanel = new Panel { Dock = DockStyle.Left, Width = 40 };
            leftPanel.Controls.Add(toolsPanel);
            colorSwitch = new ColorSwitch { Dock = DockStyle.Bottom, Height = 32 };
            leftPanel.Controls.Add(colorSwitch);

            undoButton = new ToolStripButton("Undo") { Enabled = false };
            undoButton.Click += (s, e) => canvas.Undo();
            redoButton = new ToolStripButton("Redo") { Enabled = false };
            redoButton.Click += (s, e) => canvas.Redo();
            toolStripSeparatorAfterUndoTools = new ToolStripSeparator();
            clearButton = new ToolStripButton("Clear");
            clearButton.Click += (s, e) =>
            {
                canvas.CurrentLayer?.Clear();
                canvas.CommitChanges(CommitSource.Interface);
            };
            toolStripSeparatorAfterClearTool = new ToolStripSeparator();
            adjustToContentButton = new ToolStripButton("Fit");
            adjustToContentButton.Click += (s, e) => AdjustCanvas();
            scaleComboBox = new ToolStripComboBox();
            scaleComboBox.Items.AddRange(new object[] { "25%", "50%", "100%", "200%", "400%" });
            scaleComboBox.SelectedIndexChanged += (s, e) =>
            {
                canvas.Scale = float.Parse(scaleComboBox.Text.TrimEnd('%'), CultureInfo.InvariantCulture) / 100;
                canvas.Invalidate();
            };
            postProcessingSelector = new ToolStripLabel { Visible = false };
            toolStrip = new ToolStrip { Dock = DockStyle.Top };
            toolStrip.Items.AddRange(new ToolStripItem[]
            {
                undoButton, redoButton, toolStripSeparatorAfterUndoTools, clearButton, toolStripSeparatorAfterClearTool,
                adjustToContentButton, scaleComboBox, postProcessingSelector
            });
            canvas.UndoStateChanged += (s, e) =>
            {
                undoButton.Enabled = canvas.CanUndo;
                redoButton.Enabled = canvas.CanRedo;
            };

            ToolsManager = new ToolsManager(canvas);
            panToolButton = AddToolButton(0);
            zoomToolButton = AddToolButton(1);
            editToolButton = AddToolButton(2);
            brushToolButton = AddToolButton(3);
            eraserToolButton = AddToolButton(4);
            freeHandPolygonToolButton = AddToolButton(5);
            polygonToolButton = AddToolButton(6);
            rectToolButton = AddToolButton(7);
            ellipseToolButton = AddToolButton(8);
            bucketFillToolButton = new ToolButton { Visible = false };

            Controls.Add(canvasHolder);
            Controls.Add(leftPanel);
            Controls.Add(toolStrip);
        }

        public ToolsManager ToolsManager { get; }

        /// <summary>
        /// Raised when the edited region was changed outside the tools.
        /// </summary>
        public event EventHandler RegionEditorDataChanged;

        public bool ShowGrid { get; set; }

        public bool StatusBarVisible { get; set; }

        public bool IsRegionFrameEditable { get; set; }

        public bool PostProcessingToolVisible
        {
            get { return postProcessingSelector.Visible; }
            set { postProcessingSelector.Visible = value; }
        }

        /// <summary>
        /// The colour of the layer the tools draw into.
        /// </summary>
        public Color LayerColor
        {
            get { return colorSwitch.CurrentColor; }
            set
            {
                colorSwitch.CurrentColor = value;
                if (canvas.CurrentLayer != null)
                {
                    canvas.CurrentLayer.Color = Color.FromArgb(150, value);
                }
                canvas.Invalidate();
            }
        }

        private ToolButton AddToolButton(int row)
        {
            var button = new ToolButton { Size = new Size(30, 30), Left = 4, Top = 4 + 30 * row };
            toolsPanel.Controls.Add(button);
            InitToolButton(button);
            return button;
        }

        /// <summary>
        /// Gives the buttons their tools; the pan tool is the default one.
        /// </summary>
        protected void InitializeTools()
        {
            if (panToolButton.Tool != null)
            {
                return;
            }
            panToolButton.Tool = new PanTool(canvas);
            zoomToolButton.Tool = new ZoomTool(canvas);
            brushToolButton.Tool = new RegionBrushTool(canvas);
            eraserToolButton.Tool = new EraserTool(canvas);
            freeHandPolygonToolButton.Tool = new RegionFreeHandPolygonTool(canvas);
            polygonToolButton.Tool = new RegionPolygonCreatorTool(canvas);
            rectToolButton.Tool = new RegionRectangleCreatorTool(canvas);
            ellipseToolButton.Tool = new RegionEllipseCreatorTool(canvas);
            foreach (var button in toolsPanel.Controls.OfType<ToolButton>())
            {
                InitTool(button.Tool);
            }
            SetDefaultTool(panToolButton.Tool);
        }

        protected void InitToolButton(ToolButton button)
        {
            button.Click += (s, e) =>
            {
                if (button.Tool != null)
                {
                    ToolsManager.ActivateTool(button.Tool);
                }
            };
        }

        protected void InitTool(ITool tool)
        {
            ToolsManager.AddTool(tool);
        }

        protected void SetDefaultTool(ITool tool)
        {
            defaultTool = tool;
        }

        /// <summary>
        /// Makes the default tool current and checks its button.
        /// </summary>
        public void ResetToolToDefault()
        {
            if (defaultTool == null)
            {
                return;
            }
            ToolsManager.ActivateTool(defaultTool);
            foreach (var button in toolsPanel.Controls.OfType<ToolButton>())
            {
                button.Checked = button.Tool == defaultTool;
            }
        }

        public void DeactivateCurrentTool()
        {
            canvas.CurrentTool?.Deactivate();
        }

        /// <summary>
        /// Drops what the current tool is drawing.
        /// </summary>
        protected void ClearEditingTool()
        {
            canvas.CurrentTool?.Reset();
            canvas.Invalidate();
        }

        protected void SetActive(bool active)
        {
            canvas.Enabled = active;
        }

        protected void AddPrimaryLayer(RegionShape layer)
        {
            canvas.AddLayer(layer);
            canvas.CurrentLayer = layer;
            primaryLayer = layer;
        }

        protected BravaRex.Region ExportPrimaryLayer()
        {
            return primaryLayer.ExportRegion();
        }

        /// <summary>
        /// Shows the image; adjust fits it into the view.
        /// </summary>
        protected void SetBackground(BravaRex.Image image, bool adjust, bool clearLayer)
        {
            canvas.Image = image;
            if (clearLayer)
            {
                canvas.CurrentLayer?.Clear();
            }
            if (adjust)
            {
                AdjustCanvas();
            }
        }

        protected void OnRegionEditorDataChanged()
        {
            RegionEditorDataChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void AdjustCanvas()
        {
            canvas.AdjustToContent();
        }
    }
}
