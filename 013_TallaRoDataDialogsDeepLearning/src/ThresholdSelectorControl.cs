/*
 * A WinForms control for picking two thresholds on a value axis, drawn over bar histograms of
 * training and test data. The outer control holds the value range, pan offset, zoom and cumulative
 * mode. The nested ThresholdSelector reads that state through its parent reference to map values
 * to pixels, paint both Histogram objects and handle dragging, panning and wheel zoom. Toolbar
 * buttons and a context menu change zoom and cumulative mode, then invalidate the plot. After a
 * drag ends or a value is typed in, the control raises ThresholdChanged with both thresholds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TallaRo.Controls;
using ZENLEVIO.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Linq;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
	/// <summary>
	/// Docks the plot to fill and the toolbar to the left; the two histograms are created once in
	/// the constructor and only their contents change afterwards.
	/// </summary>
	class ThresholdSelectorControl : UserControl
	{
		/// <summary>
		/// Full data range; histogram bins are spread evenly from minimum to maximum when painted.
		/// </summary>
		private float minimum;
		private float maximum;
		/// <summary>
		/// Data value shown at the horizontal centre of the plot; the nested selector writes it
		/// directly while panning.
		/// </summary>
		private float offset;
		/// <summary>
		/// Read by painting to choose between per-bin and running-sum bar heights.
		/// </summary>
		private bool cumulative;

		private IContainer components;
		private ThresholdSelector thresholdSelector;
		private ToolStripContainer toolStripContainer;
		private WelreVio.Controls.ToolStrip toolStrip;
		private ToolStripButton zoomInButton;
		private ToolStripButton zoomOutButton;
		private ToolStripButton zoomResetButton;
		private ToolStripButton cumulativeButton;

		/// <summary>
		/// At zoom 1 the whole Minimum..Maximum range is visible; higher zoom narrows the visible
		/// window by that factor.
		/// </summary>
		private const float minZoom = 0.01f;
		private const float maxZoom = 10.0f;
		private float zoom = 1.0f;

		public ThresholdSelectorControl()
		{
			InitializeComponent();
			// Invalidating this control also repaints the inner plot, so a caller can fill
			// histogram data and invalidate this control alone.
			Invalidated += OnInvalidated;

			// Histogram1 gets a reversed running sum and a handle at the top; Histogram2 a forward
			// sum and a handle at the bottom. KeepOrderOfThresholds keeps Histogram1's threshold
			// at or below Histogram2's.
			Histogram1 = new Histogram(Color.Green, true, false);
			Histogram2 = new Histogram(Color.Red, false, true);

			// minimum already starts at 0, so only the Maximum assignment runs ResetView; its Zoom
			// setter touches the zoom buttons, which is why InitializeComponent must run first.
			Minimum = 0.0f;
			Maximum = 255.0f;

			Retranslate();
		}

		void OnInvalidated(object sender, InvalidateEventArgs e)
		{
			thresholdSelector.Invalidate();
		}

		/// <summary>
		/// Reapplies translated tooltips here and passes on to the plot for its context-menu texts.
		/// </summary>
		public void Retranslate()
		{
			zoomInButton.ToolTipText = Translator.Tr("Zooms in the current view");
			zoomOutButton.ToolTipText = Translator.Tr("Zooms out the current view");
			zoomResetButton.ToolTipText = Translator.Tr("Fit to content");
			cumulativeButton.ToolTipText = Translator.Tr("Cumulative histogram");
			thresholdSelector.Retranslate();
		}

		public Histogram Histogram1 { get; }

		public Histogram Histogram2 { get; }

		[DefaultValue(0)]
		public float Minimum
		{
			get => minimum;
			set
			{
				// Only a real change resets pan and zoom; assigning the same value keeps the
				// current view.
				if (minimum != value)
				{
					minimum = value;
					ResetView();
				}
			}
		}
		
		[DefaultValue(255)]
		public float Maximum
		{
			get => maximum;
			set
			{
				if (maximum != value)
				{
					maximum = value;
					ResetView();
				}
			}
		}

		/// <summary>
		/// Centres the view on the range midpoint at zoom 1, e.g. 0..255 gives offset 127.5 and
		/// shows exactly 0..255. It does not repaint; callers invalidate.
		/// </summary>
		public void ResetView()
		{
			offset = (Minimum + Maximum) / 2;
			Zoom = 1.0f;
		}

		/// <summary>
		/// Value whose bar gets an outlined overlay; null matches no bar, since comparisons with a
		/// null float? are false.
		/// </summary>
		[DefaultValue(null)]
		public float? Highlighted { get; set; }

		[DefaultValue(1.0f)]
		public float Zoom
		{
			get => zoom;
			set
			{
				// Clamps to minZoom..maxZoom and disables the button that would go past a limit,
				// e.g. 9.5 * 1.1 = 10.45 is stored as 10 and zoom-in is disabled.
				zoom = Math.Max(minZoom, Math.Min(maxZoom, value));
				zoomInButton.Enabled = zoom < maxZoom;
				zoomOutButton.Enabled = zoom > minZoom;
			}
		}

		/// <summary>
		/// Scales zoom by 1.1 per step and moves offset so the value at center keeps its screen
		/// position.
		/// </summary>
		private void PerformZoom(float steps, float center)
		{
			float scale = (float)Math.Pow(1.1, steps);
			Zoom *= scale;
			// Example: offset 127.5, center 200, one step: offset becomes 200 - 72.5 / 1.1 ≈
			// 134.09, so 200 stays where it was on screen.
			offset = center - (center - offset) / scale;
		}

		/// <summary>
		/// Half the visible width is (Maximum - Minimum) / 2 / zoom; with 0..255, offset 127.5 and
		/// zoom 2 the window is 63.75..191.25.
		/// </summary>
		public float VisibleMinimum => offset - 1.0f / zoom * (Maximum - Minimum) / 2;
		public float VisibleMaximum => offset + 1.0f / zoom * (Maximum - Minimum) / 2;

		/// <summary>
		/// Keeps the context-menu item and the toolbar button in step with the flag; repainting is
		/// left to the caller.
		/// </summary>
		[DefaultValue(false)]
		public bool Cumulative
		{
			get => cumulative;
			set
			{
				cumulative = value;
				thresholdSelector.menuItemToggleCumulative.Checked = value;
				cumulativeButton.Checked = value;
			}
		}

		public event EventHandler<ThresholdChangedArgs> ThresholdChanged;

		/// <summary>
		/// Raised from the plot only when a drag ends or an edited value is accepted, never during
		/// mouse moves.
		/// </summary>
		private void OnThresholdChanged()
		{
			if (ThresholdChanged != null)
				ThresholdChanged(this, new ThresholdChangedArgs(Histogram1.Threshold, Histogram2.Threshold));
		}

		private void ZoomInButton_Click(object sender, EventArgs e)
		{
			// Zooming around offset itself leaves offset unchanged, so the view narrows about its
			// centre.
			PerformZoom(1.0f, offset);
			thresholdSelector.Invalidate();
		}

		private void ZoomOutButton_Click(object sender, EventArgs e)
		{
			PerformZoom(-1.0f, offset);
			thresholdSelector.Invalidate();
		}

		private void ZoomResetButton_Click(object sender, EventArgs e)
		{
			ResetView();
			thresholdSelector.Invalidate();
		}

		private void CumulativeButton_CheckedChanged(object sender, EventArgs e)
		{
			// The button toggles itself on click; its new state becomes the Cumulative flag.
			Cumulative = cumulativeButton.Checked;
			thresholdSelector.Invalidate();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The histograms own GDI brushes and pens, so they are released together with the
			// control.
			Histogram1.Dispose();
			Histogram2.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			thresholdSelector = new ThresholdSelector(this);
			toolStripContainer = new ToolStripContainer();
			toolStrip = new WelreVio.Controls.ToolStrip();
			zoomInButton = new ToolStripButton();
			zoomOutButton = new ToolStripButton();
			zoomResetButton = new ToolStripButton();
			cumulativeButton = new ToolStripButton();
			toolStripContainer.SuspendLayout();
			SuspendLayout();
			// 
			// thresholdSelector
			// 
			thresholdSelector.Name = "thresholdSelector";
			thresholdSelector.Dock = DockStyle.Fill;
			// 
			// toolStripContainer
			// 
			toolStripContainer.Name = "toolStripContainer";
			toolStripContainer.Dock = DockStyle.Left;
			toolStripContainer.LeftToolStripPanel.Controls.Add(toolStrip);
			toolStripContainer.AutoSize = true;
			// 
			// toolStrip
			// 
			toolStrip.Name = "toolStrip";
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.ImageScalingSize = new Size(HighDPIHelper.Rescale(16), HighDPIHelper.Rescale(16));
			toolStrip.Items.Add(zoomInButton);
			toolStrip.Items.Add(zoomOutButton);
			toolStrip.Items.Add(zoomResetButton);
			toolStrip.Items.Add(cumulativeButton);
			// 
			// zoomInButton
			// 
			zoomInButton.Name = "zoomInButton";
			zoomInButton.ToolTipText = "Zooms in the current view";
			zoomInButton.Image = Properties.Resources.zoomInIcon;
			zoomInButton.Click += ZoomInButton_Click;
			// 
			// zoomOutButton
			// 
			zoomOutButton.Name = "zoomOutButton";
			zoomOutButton.ToolTipText = "Zooms out the current view";
			zoomOutButton.Image = Properties.Resources.zoomOutIcon;
			zoomOutButton.Click += ZoomOutButton_Click;
			// 
			// zoomResetButton
			// 
			zoomResetButton.Name = "zoomResetButton";
			zoomResetButton.ToolTipText = "Fit to content";
			zoomResetButton.Image = Properties.Resources.adjustToContent;
			zoomResetButton.Click += ZoomResetButton_Click;
			// 
			// cumulativeButton
			// 
			cumulativeButton.Name = "cumulativeButton";
			cumulativeButton.ToolTipText = "Cumulative histogram";
			cumulativeButton.Image = Properties.Resources.cumulativeHistogram;
			cumulativeButton.CheckOnClick = true;
			cumulativeButton.CheckedChanged += CumulativeButton_CheckedChanged;
			// 
			// ThresholdSelectorControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = "ThresholdSelectorControl";
			Controls.Add(thresholdSelector);
			Controls.Add(toolStripContainer);
			toolStripContainer.ResumeLayout(false);
			toolStripContainer.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Per-bin counts for training and test data, a threshold and the GDI objects used to draw
		/// them in one colour.
		/// </summary>
		internal class Histogram : IDisposable
		{
			private Color color;
			private float threshold;

			public List<int> DataTraining { get; set; }
			public List<int> DataTest { get; set; }

			public float Threshold
			{
				get => threshold;
				// The clamp is fixed at 0..255 regardless of Minimum and Maximum, e.g. 300 becomes
				// 255 and -5 becomes 0.
				set => threshold = Math.Max(0.0f, Math.Min(255.0f, value));
			}

			/// <summary>
			/// Each colour change disposes the previous brushes and pens and builds new ones:
			/// half-transparent fill for training bars, a checkerboard hatch for test bars, an
			/// opaque handle brush and DPI-scaled pens.
			/// </summary>
			public Color Color
			{
				get => color;
				set
				{
					Brush?.Dispose();
					BrushTest?.Dispose();
					DisabledBrush?.Dispose();
					Pen?.Dispose();
					DisabledPen?.Dispose();
					BorderPen?.Dispose();
					color = value;
					Brush = new SolidBrush(Color.FromArgb(128, color));
					BrushTest = new HatchBrush(
						HatchStyle.SmallCheckerBoard, Color.FromArgb(128, color), Color.FromArgb(128, Color.White));
					HandleBrush = new SolidBrush(color);
					DisabledBrush = new SolidBrush(
						Color.FromArgb(128, (int)color.GetBrightness(), (int)color.GetBrightness(),
							(int)color.GetBrightness()));
					float penWidth = 2.0f * HighDPIHelper.RelativeDPI;
					Pen = new Pen(color, penWidth);
					DisabledPen = new Pen(
						Color.FromArgb((int)color.GetBrightness(), (int)color.GetBrightness(), (int)color.GetBrightness()),
						penWidth);
					BorderPen = new Pen(color);
				}
			}

			public Brush Brush { get; private set; }
			public Brush BrushTest { get; private set; }
			public Brush HandleBrush { get; private set; }
			public Brush DisabledBrush { get; private set; }
			public Pen Pen { get; private set; }
			public Pen DisabledPen { get; private set; }
			public Pen BorderPen { get; private set; }

			/// <summary>
			/// With ReversedCumulative each running sum starts from the right end; HandleIsDown
			/// puts the handle image at the bottom of the plot.
			/// </summary>
			public bool ReversedCumulative { get; private set; }
			public bool HandleIsDown { get; private set; }

			public Histogram(Color color, bool reversedCumulative, bool handleIsDown)
			{
				Color = color;
				DataTraining = new List<int>();
				DataTest = new List<int>();
				ReversedCumulative = reversedCumulative;
				HandleIsDown = handleIsDown;
			}

			public void Dispose()
			{
				Brush?.Dispose();
				BrushTest?.Dispose();
				HandleBrush?.Dispose();
				DisabledBrush?.Dispose();
				Pen?.Dispose();
				DisabledPen?.Dispose();
				BorderPen?.Dispose();
				// Nulling the fields makes a second Dispose call do nothing through the ?.
				// operator.
				Brush = null;
				BrushTest = null;
				HandleBrush = null;
				DisabledBrush = null;
				Pen = null;
				DisabledPen = null;
				BorderPen = null;
			}
		}

		/// <summary>
		/// Painted plot. As a nested class it reads and writes the outer control's private offset
		/// and zoom and calls its private zoom and event methods.
		/// </summary>
		class ThresholdSelector : UserControl
		{
			private static readonly int lineGrabRadius = HighDPIHelper.Rescale(10);
			/// <summary>
			/// The handle image width sets a right-hand margin so a handle at the right edge is not
			/// cut off.
			/// </summary>
			private static readonly int thresholdHandleWidth =
				HighDPIHelper.Rescale(Properties.Resources.thresholdHandleLower.Width);

			private readonly Brush textBrush = Brushes.Black;
			private readonly Brush textBackgroundBrush;
			private readonly Brush notSelectedBrush;
			private readonly Brush selectedBrush;
			private readonly Brush uncertainBrush;
			private readonly Brush highlightedBrush;
			/// <summary>
			/// Recomputed on every paint; the mouse handlers map pixels with the layout from the
			/// last paint.
			/// </summary>
			private Rectangle contentRectangle;

			/// <summary>
			/// Top of the vertical scale, recomputed at the start of every paint.
			/// </summary>
			private int maxHistogramValue;

			private ThresholdSelectorControl parent;

			private ContextMenuStrip contextMenu;
			private ToolStripMenuItem menuItemEditValue;
			internal ToolStripMenuItem menuItemToggleCumulative;

			/// <summary>
			/// Histogram whose threshold follows the left button; null when no drag is in progress.
			/// </summary>
			private Histogram draggedHistogram;
			/// <summary>
			/// Threshold line found under the last mouse press; the Edit value menu item acts on
			/// it.
			/// </summary>
			private Histogram underCursor;
			/// <summary>
			/// Non-null only while a middle-button pan is in progress; holds the offset and x where
			/// it started.
			/// </summary>
			private float? backgroundDraggingInitialOffset;
			private int? backgroundDraggingInitialMouseX;

			public ThresholdSelector(ThresholdSelectorControl parent)
			{
				this.parent = parent;
				// User painting into a double buffer avoids flicker while dragging.
				SetStyle(
					ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
					true);
				menuItemEditValue = new ToolStripMenuItem(Translator.Tr("Edit value"));
				menuItemEditValue.Click += MenuItemEditValueOnClick;
				menuItemToggleCumulative = new ToolStripMenuItem(Translator.Tr("Cumulative histogram"));
				menuItemToggleCumulative.CheckOnClick = true;
				menuItemToggleCumulative.Click += MenuItemToggleCumulativeOnClick;
				contextMenu = new ContextMenuStrip();
				contextMenu.Items.Add(menuItemEditValue);
				contextMenu.Items.Add(menuItemToggleCumulative);
				ContextMenuStrip = contextMenu;
				textBackgroundBrush = new SolidBrush(Color.FromArgb(192, Color.LightGray));
				notSelectedBrush = new SolidBrush(Color.FromArgb(255, 245, 245, 220));
				selectedBrush = new SolidBrush(Color.FromArgb(128, Color.White));
				uncertainBrush = new SolidBrush(Color.FromArgb(128, 255, 255, 0));
				highlightedBrush = new SolidBrush(Color.FromArgb(64, Color.White));
				maxHistogramValue = 0;
				Retranslate();
			}

			public void Retranslate()
			{
				menuItemEditValue.Text = Translator.Tr("Edit value");
				menuItemToggleCumulative.Text = Translator.Tr("Cumulative histogram");
			}

			protected override void Dispose(bool disposing)
			{
				textBackgroundBrush.Dispose();
				notSelectedBrush.Dispose();
				selectedBrush.Dispose();
				uncertainBrush.Dispose();
				highlightedBrush.Dispose();
				base.Dispose(disposing);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics g = e.Graphics;
				UpdateMaxHistogramValue();

				//	Size of the rectangle in the upper left corner, reserved for writing the band values
				Size bandValuesSize = TextRenderer.MeasureText((1.23f).ToString("N2"), Font);
				// The top and bottom margins take the height of a sample two-decimal label; the
				// left margin takes the width of the largest count.
				int bandValuesTopHeight = bandValuesSize.Height;
				bandValuesSize = TextRenderer.MeasureText(maxHistogramValue.ToString(), Font);
				int bandValuesLeftWidth = bandValuesSize.Width;

				//	Rectangle representing the size of the plot itself
				contentRectangle = new Rectangle(bandValuesLeftWidth, bandValuesTopHeight,
					Width - bandValuesLeftWidth - thresholdHandleWidth / 2, Height - 2 * bandValuesTopHeight);

				//	Background of the text that displays the maximum band values
				g.FillRectangle(textBackgroundBrush, new Rectangle(contentRectangle.Left, contentRectangle.Bottom,
					contentRectangle.Width, Height - contentRectangle.Bottom));
				g.FillRectangle(textBackgroundBrush, new Rectangle(0, contentRectangle.Top, contentRectangle.Left,
					contentRectangle.Height));

				//	Highlighting the threshold selection region
				Rectangle selectedRegion = new Rectangle(
					ThresholdToPixel(parent.Histogram1.Threshold), contentRectangle.Y,
					ThresholdToPixel(parent.Histogram2.Threshold) - ThresholdToPixel(parent.Histogram1.Threshold),
					contentRectangle.Height);
				// The band between the two threshold pixels gets the opaque fill only when
				// enabled; both sides outside it get the translucent fill.
				if (Enabled)
				{
					g.FillRectangle(notSelectedBrush, selectedRegion);
				}
				Rectangle left = new Rectangle(contentRectangle.X, contentRectangle.Y,
					selectedRegion.Left - contentRectangle.Left, contentRectangle.Height);
				Rectangle right = new Rectangle(selectedRegion.Right, contentRectangle.Y,
					contentRectangle.Right - selectedRegion.Right, contentRectangle.Height);
				g.FillRectangle(selectedBrush, left);
				g.FillRectangle(selectedBrush, right);

				//	Bars for the data 
				PaintHistogram(g, parent.Histogram1, true);
				// Each histogram's test bars are painted before its training bars, and Histogram2
				// after Histogram1, so later bars cover earlier ones.
				PaintHistogram(g, parent.Histogram1, false);
				PaintHistogram(g, parent.Histogram2, true);
				PaintHistogram(g, parent.Histogram2, false);

				//	Vertical mid-line
				int midLevel = ThresholdToPixel((parent.Histogram1.Threshold + parent.Histogram2.Threshold) / 2);
				// Line at the average of the two thresholds.
				g.DrawLine(Pens.Black, midLevel, contentRectangle.Top, midLevel, contentRectangle.Bottom - 1);

				//	Threshold lines
				PaintThreshold(g, parent.Histogram2);
				// Histogram1 is drawn after Histogram2 so its line, and below its handle, lie on
				// top where they meet.
				PaintThreshold(g, parent.Histogram1);

				//	Threshold input handles
				PaintThresholdHandle(g, parent.Histogram2);
				PaintThresholdHandle(g, parent.Histogram1);

				//	Threshold values - top part
				int threshold1Pixel = ThresholdToPixel(parent.Histogram1.Threshold);
				string threshold1Text = parent.Histogram1.Threshold.ToString("N2");
				Size textSize1 = TextRenderer.MeasureText(threshold1Text, Font);
				Point textPosition1 = new Point(threshold1Pixel - textSize1.Width / 2, 0);
				textPosition1.X = Math.Max(0, Math.Min(Width - textSize1.Width - 1, textPosition1.X));
				Rectangle textRect1 = new Rectangle(textPosition1, textSize1);

				int threshold2Pixel = ThresholdToPixel(parent.Histogram2.Threshold);
				string threshold2Text = parent.Histogram2.Threshold.ToString("N2");
				Size textSize2 = TextRenderer.MeasureText(threshold2Text, Font);
				Point textPosition2 = new Point(threshold2Pixel - textSize2.Width / 2, 0);
				textPosition2.X = Math.Max(0, Math.Min(Width - textSize2.Width - 1, textPosition2.X));
				Rectangle textRect2 = new Rectangle(textPosition2, textSize2);

				// Overlapping labels are placed back to back around the middle of the overlap,
				// e.g. 40..100 and 80..140 give xx = 90, so they become 30..90 and 90..150; xx is
				// clamped to keep both inside the control.
				if (textRect1.IntersectsWith(textRect2))
				{
					int xx = textRect2.Left + (textRect1.Right - textRect2.Left) / 2;
					xx = Math.Max(textRect1.Width, Math.Min(Width - textRect2.Width - 1, xx));
					textRect1.X = xx - textRect1.Width;
					textRect2.X = xx;
				}

				g.FillRectangle(textBackgroundBrush, textRect1);
				if (!Enabled)
				{
					g.DrawRectangle(Pens.Gray, textRect1);
				}
				else
				{
					g.DrawRectangle(parent.Histogram1.BorderPen, textRect1);
				}
				g.DrawString(threshold1Text, Font, textBrush, textRect1.Location);

				g.FillRectangle(textBackgroundBrush, textRect2);
				if (!Enabled)
				{
					g.DrawRectangle(Pens.Gray, textRect2);
				}
				else
				{
					g.DrawRectangle(parent.Histogram2.BorderPen, textRect2);
				}
				g.DrawString(threshold2Text, Font, textBrush, textRect2.Location);

				//	Visible range values - bottom part
				string minString = parent.VisibleMinimum.ToString("N2");
				SizeF minStringSize = TextRenderer.MeasureText(minString, Font);
				PointF minPoint = new PointF(contentRectangle.Left, Height - minStringSize.Height);
				g.DrawString(minString, Font, textBrush, minPoint);

				string maxString = parent.VisibleMaximum.ToString("N2");
				SizeF maxStringSize = TextRenderer.MeasureText(maxString, Font);
				PointF maxPoint = new PointF(contentRectangle.Right - maxStringSize.Width, Height - maxStringSize.Height);
				g.DrawString(maxString, Font, textBrush, maxPoint);

				//	Histogram scale values - left part
				string topBandValue = maxHistogramValue.ToString();
				PointF topBandPoint = new PointF(0, contentRectangle.Top);
				g.DrawString(topBandValue, Font, textBrush, topBandPoint);

				string bottomBandValue = (0).ToString();
				SizeF bottomBandSize = TextRenderer.MeasureText(bottomBandValue, Font);
				PointF bottomBandPoint =
					new PointF(contentRectangle.Left - bottomBandSize.Width, contentRectangle.Bottom - bottomBandSize.Height);
				g.DrawString(bottomBandValue, Font, textBrush, bottomBandPoint);
			}

			/// <summary>
			/// In cumulative mode the tallest bar is the list's total, otherwise its largest bin.
			/// Null or empty lists are skipped, and the result is 0 when none remain.
			/// </summary>
			private void UpdateMaxHistogramValue()
			{
				List<List<int>> histogramsDatas = new List<List<int>>
				{
					parent.Histogram1.DataTraining, parent.Histogram1.DataTest,
					parent.Histogram2.DataTraining, parent.Histogram2.DataTest
				};

				maxHistogramValue = histogramsDatas
					.Where(i => i != null && i.Any())
					.Select(i => parent.Cumulative ? i.Sum() : i.Max())
					.DefaultIfEmpty(0)
					.Max();
			}

			/// <summary>
			/// Draws one bar per bin of the chosen list, scaled against maxHistogramValue and
			/// placed by the bin's data range.
			/// </summary>
			private void PaintHistogram(Graphics g, Histogram histogram, bool testSet)
			{
				List<int> data = testSet ? histogram.DataTest : histogram.DataTraining;
				if (data != null && data.Any())
				{
					// A zero scale would divide by zero when computing bar heights, so nothing is
					// drawn.
					if (maxHistogramValue == 0)
						return;

					// Bins [2, 3, 5] give forward bars 2, 5, 10 and reversed bars 10, 8, 5; the
					// reversed sum is shown before the bin is subtracted.
					int cumulativeValue = histogram.ReversedCumulative ? data.Sum() : 0;
					for (int i = 0; i < data.Count; i++)
					{
						int value;
						if (parent.Cumulative)
						{
							if (histogram.ReversedCumulative)
							{
								value = cumulativeValue;
								cumulativeValue -= data[i];
							}
							else
							{
								cumulativeValue += data[i];
								value = cumulativeValue;
							}
						}
						else
						{
							value = data[i];
						}
						// Integer scaling, e.g. value 5, plot height 200 and scale 10 give a
						// 100-pixel bar.
						int barHeight = value * contentRectangle.Height / maxHistogramValue;
						// Bin edges in data units, e.g. range 0..255 with 5 bins puts bin 1 at
						// 51..102.
						float valueBegin = parent.Minimum + i * (parent.Maximum - parent.Minimum) / data.Count;
						float valueEnd = parent.Minimum + (i + 1) * (parent.Maximum - parent.Minimum) / data.Count;
						int barLeft = ThresholdToPixel(valueBegin);
						int barRight = ThresholdToPixel(valueEnd);
						Rectangle rectangle =
							new Rectangle(barLeft, contentRectangle.Bottom - barHeight, barRight - barLeft, barHeight);

						g.FillRectangle(Enabled ? (testSet ? histogram.BrushTest : histogram.Brush) : histogram.DisabledBrush,
							rectangle);

						// Bins lying strictly between the two thresholds get an extra overlay.
						if (valueBegin > parent.Histogram1.Threshold &&
							valueEnd < parent.Histogram2.Threshold &&
							Enabled)
							g.FillRectangle(uncertainBrush, rectangle);

						// The outline is one pixel smaller than the bar so it is drawn inside it.
						if (parent.Highlighted > valueBegin && parent.Highlighted < valueEnd)
						{
							g.FillRectangle(highlightedBrush, rectangle);
							g.DrawRectangle(Pens.Black,
								new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1));
						}

					}
				}
			}

			private void PaintThreshold(Graphics g, Histogram histogram)
			{
				// The line and handle are drawn only while DataTraining is set.
				if (histogram.DataTraining != null)
				{
					int centerHandle = ThresholdToPixel(histogram.Threshold);
					g.DrawLine(Enabled ? histogram.Pen : histogram.DisabledPen, centerHandle, contentRectangle.Top,
						centerHandle, contentRectangle.Bottom - 1);
				}
			}

			private void PaintThresholdHandle(Graphics g, Histogram histogram)
			{
				if (histogram.DataTraining != null)
				{
					Image threshHandle;
					if (histogram.HandleIsDown)
						threshHandle = Enabled ? Properties.Resources.thresholdHandleLower : Properties.Resources.thresholdHandleLowerOff;
					else
						threshHandle = Enabled ? Properties.Resources.thresholdHandleUpper : Properties.Resources.thresholdHandleUpperOff;


					// The handle image is centred on the threshold pixel.
					int left = ThresholdToPixel(histogram.Threshold) - HighDPIHelper.Rescale(threshHandle.Width,null,0) / 2;
					// Bottom handles sit on the plot's lower edge, top handles on its upper edge.
					int top = histogram.HandleIsDown ? contentRectangle.Bottom - HighDPIHelper.Rescale(threshHandle.Height) : contentRectangle.Top;
					g.DrawImage(threshHandle, new RectangleF(left, top, HighDPIHelper.Rescale(threshHandle.Width), HighDPIHelper.Rescale(threshHandle.Height)));
				}

			}

			/// <summary>
			/// Maps the visible window linearly onto the plot, clamped to its edges so off-screen
			/// thresholds pin to the border. Example: window 63.75..191.25, left 30, width 255 maps
			/// 127.5 to 157.
			/// </summary>
			private int ThresholdToPixel(float threshold)
			{
				// Lower bound on the width guards the division.
				float visibleWidth = Math.Max(parent.VisibleMaximum - parent.VisibleMinimum, 0.0001f);
				return (int)Math.Max(contentRectangle.Left,
					Math.Min(contentRectangle.Right,
						(threshold - parent.VisibleMinimum) * contentRectangle.Width / visibleWidth +
						contentRectangle.Left));
			}

			/// <summary>
			/// Inverse of ThresholdToPixel without clamping; e.g. x 157 in the example above gives
			/// 127.0. The Threshold setter still clamps to 0..255.
			/// </summary>
			private float PixelToThreshold(int x)
			{
				return (x - contentRectangle.Left) * (parent.VisibleMaximum - parent.VisibleMinimum) / contentRectangle.Width +
					   parent.VisibleMinimum;
			}

			private bool IsClose(int a, int b, int radius)
			{
				return Math.Abs(a - b) <= radius;
			}

			/// <summary>
			/// When the thresholds cross, the other one is moved onto the moved one, so dragging
			/// one past the other pushes both together.
			/// </summary>
			private void KeepOrderOfThresholds(Histogram master)
			{
				if (parent.Histogram1.Threshold > parent.Histogram2.Threshold)
				{
					if (master == parent.Histogram1)
						parent.Histogram2.Threshold = parent.Histogram1.Threshold;
					else
						parent.Histogram1.Threshold = parent.Histogram2.Threshold;
				}
			}

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				// Hit test against each threshold line within the grab radius, inclusive.
				bool isClose1 = parent.Histogram1 != null &&
								IsClose(ThresholdToPixel(parent.Histogram1.Threshold), e.X, lineGrabRadius);
				bool isClose2 = parent.Histogram2 != null &&
								IsClose(ThresholdToPixel(parent.Histogram2.Threshold), e.X, lineGrabRadius);
				if (isClose1 && !isClose2)
				{
					underCursor = parent.Histogram1;
				}
				else if (!isClose1 && isClose2)
				{
					underCursor = parent.Histogram2;
				}
				else if (isClose1 && isClose2)
				{
					// When both lines are in reach, the upper half of the plot picks Histogram1,
					// whose handle is at the top, and the lower half picks Histogram2.
					underCursor = e.Y < (contentRectangle.Bottom + contentRectangle.Top) / 2
						? parent.Histogram1
						: parent.Histogram2;
				}
				else
				{
					underCursor = null;
				}

				if (e.Button == MouseButtons.Left)
				{
					draggedHistogram = underCursor;
					if (draggedHistogram != null)
					{
						Cursor = TallaRo.Studio.Cursors.ClosedHand;
						// The threshold jumps to the cursor on press, not only on the first move.
						draggedHistogram.Threshold = PixelToThreshold(e.X);
						KeepOrderOfThresholds(draggedHistogram);
						Invalidate();
					}
				}
				else
				{
					if (e.Button == MouseButtons.Right)
					{
						// The right-button menu opens through ContextMenuStrip; this only decides
						// whether Edit value is offered.
						menuItemEditValue.Enabled = underCursor != null;
					}
					else if (e.Button == MouseButtons.Middle)
					{
						// Records where a middle-button pan starts; OnMouseMove measures the drag
						// from here.
						backgroundDraggingInitialOffset = parent.offset;
						backgroundDraggingInitialMouseX = e.X;
						Cursor = TallaRo.Studio.Cursors.ClosedHand;
						Invalidate();
					}
				}
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);

				if (e.Button == MouseButtons.Left)
				{
					if (draggedHistogram != null)
					{
						draggedHistogram.Threshold = PixelToThreshold(e.X);
						KeepOrderOfThresholds(draggedHistogram);
						Invalidate();
					}
				}
				else if (e.Button == MouseButtons.Middle)
				{
					if (backgroundDraggingInitialOffset != null)
					{
						// Moves the view with the cursor: range 255, zoom 1 and width 255 make a
						// 10-pixel drag to the right lower offset by 10.
						parent.offset = backgroundDraggingInitialOffset.Value -
										(e.X - backgroundDraggingInitialMouseX.Value) * (parent.Maximum - parent.Minimum) / parent.zoom /
										contentRectangle.Width;
						Invalidate();
					}
				}
				else
				{
					// With no button held, the cursor shows an open hand over a grabbable line.
					if (parent.Histogram1 != null && IsClose(ThresholdToPixel(parent.Histogram1.Threshold), e.X, lineGrabRadius) ||
						parent.Histogram2 != null && IsClose(ThresholdToPixel(parent.Histogram2.Threshold), e.X, lineGrabRadius))
						Cursor = TallaRo.Studio.Cursors.OpenedHand;
					else
						Cursor = DefaultCursor;
				}
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				if (draggedHistogram != null)
				{
					draggedHistogram = null;
					Cursor = DefaultCursor;
					// Listeners hear about the new thresholds only once, when the drag ends.
					parent.OnThresholdChanged();
				}
				if (backgroundDraggingInitialOffset != null)
				{
					backgroundDraggingInitialOffset = null;
					backgroundDraggingInitialMouseX = null;
					Cursor = DefaultCursor;
				}
			}

			protected override void OnMouseWheel(MouseEventArgs e)
			{
				base.OnMouseWheel(e);
				// One wheel notch gives one step of 1.1x zoom around the value under the cursor;
				// negative deltas zoom out.
				parent.PerformZoom((float)e.Delta / SystemInformation.MouseWheelScrollDelta, PixelToThreshold(e.X));
				Invalidate();
			}

			/// <summary>
			/// Asks for a new value for the line under the last press and repeats until a number is
			/// accepted or the dialog is cancelled.
			/// </summary>
			private void MenuItemEditValueOnClick(object sender, EventArgs eventArgs)
			{
				if (underCursor != null)
				{
					string val = underCursor.Threshold.ToString("F3");
					bool validData = false;
					do
					{
						MessageBoxParameters mp = new MessageBoxParameters
						{
							Owner = this,
							Title = Translator.Tr("Deep Learning Editor"),
							Header = Translator.Tr("Enter new threshold value"),
							InputText = val,
							Buttons = MessageBoxButtons.OKCancel,
							Icon = MessageBoxIcon.Question
						};

						DialogResult dialogResult = ZENLEVIO.Forms.MessageBox.ShowCustom(mp);

						// The rejected text is kept so the next prompt shows it for correction.
						val = mp.InputText;
						if (dialogResult == DialogResult.OK)
						{
							// Parsing follows the current culture; the accepted value is still
							// clamped to 0..255 and ordered against the other threshold.
							if (float.TryParse(val, out float value))
							{
								underCursor.Threshold = value;
								KeepOrderOfThresholds(underCursor);
								parent.OnThresholdChanged();
								Invalidate();
								validData = true;
							}
							else
							{
								ZENLEVIO.Forms.MessageBox.Show(this, Translator.Tr("Deep Learning Editor"), Translator.Tr("Invalid value"),
									string.Format(Translator.Tr("{0} is not a valid floating point value."), val), MessageBoxButtons.OK,
									MessageBoxIcon.Exclamation);
							}

						}
						else
						{
							validData = true;
						}
					} while (!validData);
				}
			}

			private void MenuItemToggleCumulativeOnClick(object sender, EventArgs e)
			{
				// Copies the menu item's toggled state into Cumulative, which also updates the
				// toolbar button.
				parent.Cumulative = menuItemToggleCumulative.Checked;
				Invalidate();
			}
		}
	}
}
