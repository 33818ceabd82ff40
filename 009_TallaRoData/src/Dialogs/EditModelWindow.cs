using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using BravaRex;
using BravaRex.Designers;
using BravaRexKit;
using TallaRo.Data;
using TallaRo.Data.Dialogs;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;
using Image = BravaRex.Image;
using Path = BravaRex.Path;
using Size = System.Drawing.Size;
using Region = BravaRex.Region;

namespace TemplateMatchingPlugin
{
	/// <summary>
	/// The model definition window of the template-matching designers: the model image with its
	/// region of interest (drawn with the mouse), the creation parameters in a property grid, a
	/// preview of the edges or center after each change, and the model built on OK.
	/// </summary>
	internal partial class EditModelWindow : Form
	{
		private readonly ModelManager modelManager;
		private readonly PropertiesControl properties = new PropertiesControl { Dock = DockStyle.Fill };
		private readonly PropertiesDataManager dataManager;
		private readonly ModelView view = new ModelView { Dock = DockStyle.Fill };
		private readonly Button loadImageButton = new Button { AutoSize = true };
		private readonly Label statusLabel = new Label { AutoSize = true, Padding = new Padding(6), MinimumSize = new Size(200, 0) };
		private readonly InfoMessage info = new InfoMessage { Dock = DockStyle.Top };
		private string firstPageAtLoad;
		private Amr.Struct referenceImage;

		public EditModelWindow(TMModelType modelType)
		{
			modelManager = new ModelManager(modelType);
			Size = new Size(900, 600);
			StartPosition = FormStartPosition.CenterParent;
			var okButton = new Button { Text = Translator.Tr("OK"), AutoSize = true };
			var cancelButton = new Button { Text = Translator.Tr("Cancel"), AutoSize = true, DialogResult = DialogResult.Cancel };
			loadImageButton.Text = Translator.Tr("Load Image...");
			okButton.Click += (s, e) => Accept();
			loadImageButton.Click += (s, e) => ChooseImage();
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
			buttons.Controls.AddRange(new Control[] { cancelButton, okButton, loadImageButton, statusLabel });
			var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel2 };
			split.Panel1.Controls.Add(view);
			split.Panel2.Controls.Add(properties);
			Controls.Add(split);
			split.SplitterDistance = split.Width - 340;
			Controls.Add(buttons);
			Controls.Add(info);
			info.Message = Translator.Tr("Draw the region of the model on the image with the mouse.");
			AcceptButton = okButton;
			CancelButton = cancelButton;

			dataManager = new PropertiesDataManager(modelManager, properties);
			properties.PropertyChanged += dataManager.DataChanged;
			properties.PropertyChanged += (s, e) => Preview();
			view.RegionDrawn += SetRegion;
			modelManager.ModelCreated += () =>
			{
				if (!modelManager.IsClosing && IsHandleCreated)
					BeginInvoke(ShowResults);
			};
		}

		/// <summary>Hides the region drawing: the region stays as it was given.</summary>
		public bool HideSelectors
		{
			get { return view.SelectorHidden; }
			set { view.SelectorHidden = value; }
		}

		/// <summary>Whether the user may load another image.</summary>
		public bool LoadImageButtonVisible
		{
			get { return loadImageButton.Visible; }
			set { loadImageButton.Visible = value; }
		}

		/// <summary>Whether the hint above the image is shown.</summary>
		public bool InfoMessageVisible
		{
			get { return info.Visible; }
			set { info.Visible = value; }
		}

		/// <summary>The model built on OK, as Amr data, or null.</summary>
		public object GetData()
		{
			return modelManager.ResultData;
		}

		public void SetAttribute(string name, string value, byte[] data)
		{
			if (name == "FIRST_PAGE_AT_LOAD")
				firstPageAtLoad = value;
		}

		/// <summary>Takes a saved definition (XML of ModelParameters).</summary>
		public void LoadParameters(byte[] data)
		{
			using (var stream = new MemoryStream(data))
				modelManager.Parameters.Load((ModelParameters)new XmlSerializer(typeof(ModelParameters)).Deserialize(stream));
		}

		public byte[] SaveParameters()
		{
			using (var stream = new MemoryStream())
			{
				new XmlSerializer(typeof(ModelParameters)).Serialize(stream, modelManager.Parameters.Export());
				return stream.ToArray();
			}
		}

		/// <summary>Sets the model image; a region from another image size is replaced by the whole image.</summary>
		public void SetImage(Amr.Struct image)
		{
			modelManager.Parameters.ImageData = image;
			using (Image img = BravaRex.Amr.Convert.ToImage(image, true))
			using (Region roi = modelManager.Parameters.RegionData == null ? null : BravaRex.Amr.Convert.ToRegion(modelManager.Parameters.RegionData, true))
				if (roi == null || roi.FrameWidth != img.Width || roi.FrameHeight != img.Height)
					SetRegion(new Rectangle(0, 0, img.Width, img.Height), false);
		}

		/// <summary>Shows the current values and region; called just before the window opens (the preview follows when it is shown).</summary>
		public void BeforeDialogShow()
		{
			if (referenceImage != null && (modelManager.Parameters.ImageData == null || firstPageAtLoad == "ReferenceImage"))
				SetImage(referenceImage);
			if (modelManager.Parameters.RegionData != null)
				using (Region roi = BravaRex.Amr.Convert.ToRegion(modelManager.Parameters.RegionData, true))
				{
					var box = new Box();
					SELRIREN.RegionBoundingBox(roi, ref box);
					view.RegionBox = new Rectangle(box.X, box.Y, box.Width, box.Height);
				}
			dataManager.UpdateProperties(this, EventArgs.Empty);
		}

		private void ChooseImage()
		{
			using (var dialog = new OpenFileDialog { Filter = Translator.Tr("Images") + "|*.png;*.bmp;*.jpg;*.jpeg;*.tif;*.tiff|*.*|*.*" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				SetImage(ModelManager.LoadImage(dialog.FileName));
				Preview();
			}
		}

		private void SetRegion(Rectangle box)
		{
			SetRegion(box, true);
		}

		private void SetRegion(Rectangle box, bool preview)
		{
			if (modelManager.Parameters.ImageData == null || box.Width <= 0 || box.Height <= 0)
				return;
			using (Image img = BravaRex.Amr.Convert.ToImage(modelManager.Parameters.ImageData, true))
			using (var roi = new Region())
			{
				SELRIREN.CreateRectangleRegion(new Rectangle2D(box.X, box.Y, 0, box.Width, box.Height), img.Width, img.Height, roi);
				modelManager.Parameters.RegionData = BravaRex.Amr.Convert.ToAmr(roi, true).asStruct();
			}
			view.RegionBox = box;
			if (preview)
				Preview();
		}

		/// <summary>Builds a preview (edges or center only) on the worker thread.</summary>
		private void Preview()
		{
			if (modelManager.Parameters.ImageData == null)
				return;
			if (modelManager.Parameters.SmoothingStdDev > 0.001f)
				view.Image = modelManager.SmoothModelImage(modelManager.Parameters.ImageData);
			else
				using (Image img = BravaRex.Amr.Convert.ToImage(modelManager.Parameters.ImageData, true))
					view.Image = img.CreateBitmap();
			statusLabel.Text = Translator.Tr("Computing...");
			modelManager.GenerateNewModelData(true);
		}

		private void ShowResults()
		{
			using (var edges = modelManager.ReleaseEdges())
			{
				var paths = new List<PointF[]>();
				foreach (Path path in edges)
					paths.Add(Array.ConvertAll(path.ToArray(), p => new PointF(p.X, p.Y)));
				view.Edges = paths;
			}
			var center = modelManager.GetPoint2D;
			view.Center = center.HasValue ? new PointF(center.Value.X, center.Value.Y) : null;
			statusLabel.Text = modelManager.WasErrorOccurred ? modelManager.ErrorMessage : string.Format(Translator.Tr("Model size: {0} B"), modelManager.ModelSize);
			view.Invalidate();
		}

		/// <summary>Builds the whole model; the window closes with OK only when that succeeds.</summary>
		private void Accept()
		{
			if (modelManager.Parameters.ImageData == null || modelManager.Parameters.RegionData == null)
			{
				MessageBox.Show(this, Translator.Tr("Load an image first."), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			Cursor = Cursors.WaitCursor;
			modelManager.WaitForFinishExecution();
			modelManager.GenerateNewModelData(false);
			modelManager.WaitForFinishExecution();
			Cursor = Cursors.Default;
			if (modelManager.WasErrorOccurred || modelManager.ResultData == null)
			{
				MessageBox.Show(this, modelManager.ErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			modelManager.IsClosing = true;
			ModelManager.CancelFilterExecution();
			modelManager.WaitForFinishExecution();
			base.OnFormClosing(e);
		}

		protected override void OnShown(EventArgs e)
		{
			modelManager.IsClosing = false;
			base.OnShown(e);
			Preview();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				modelManager.IsClosing = true;
				modelManager.WaitForFinishExecution();
				modelManager.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Shows the model image fitted to the panel with the region, the edges and the center.</summary>
		private class ModelView : Panel
		{
			private Point? dragStart;
			private Rectangle dragBox;

			public ModelView()
			{
				DoubleBuffered = true;
				BackColor = Color.DimGray;
			}

			public event Action<Rectangle> RegionDrawn;
			public System.Drawing.Image Image { get; set; }
			public Rectangle RegionBox { get; set; }
			public List<PointF[]> Edges { get; set; } = new List<PointF[]>();
			public PointF? Center { get; set; }
			public bool SelectorHidden { get; set; }

			private float Scale => Image == null ? 1 : Math.Min((float)ClientSize.Width / Image.Width, (float)ClientSize.Height / Image.Height);

			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);
				if (Image == null)
					return;
				e.Graphics.ScaleTransform(Scale, Scale);
				e.Graphics.DrawImage(Image, 0, 0, Image.Width, Image.Height);
				using (var pen = new Pen(Color.Yellow, 0))
					e.Graphics.DrawRectangle(pen, dragStart.HasValue ? dragBox : RegionBox);
				foreach (var edge in Edges)
					foreach (var point in edge)
						e.Graphics.FillRectangle(Brushes.Lime, point.X, point.Y, 1, 1);
				if (Center.HasValue)
					using (var pen = new Pen(Color.Red, 2 / Scale))
					{
						var c = Center.Value;
						e.Graphics.DrawLine(pen, c.X - 6, c.Y, c.X + 6, c.Y);
						e.Graphics.DrawLine(pen, c.X, c.Y - 6, c.X, c.Y + 6);
					}
			}

			private Point ToImage(Point p) => new Point((int)(p.X / Scale), (int)(p.Y / Scale));

			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				if (Image != null && !SelectorHidden)
					dragStart = ToImage(e.Location);
			}

			protected override void OnMouseMove(MouseEventArgs e)
			{
				base.OnMouseMove(e);
				if (!dragStart.HasValue)
					return;
				var p = ToImage(e.Location);
				var s = dragStart.Value;
				dragBox = Rectangle.Intersect(new Rectangle(0, 0, Image.Width, Image.Height),
					new Rectangle(Math.Min(s.X, p.X), Math.Min(s.Y, p.Y), Math.Abs(p.X - s.X), Math.Abs(p.Y - s.Y)));
				Invalidate();
			}

			protected override void OnMouseUp(MouseEventArgs e)
			{
				base.OnMouseUp(e);
				if (!dragStart.HasValue)
					return;
				dragStart = null;
				if (dragBox.Width > 1 && dragBox.Height > 1)
					RegionDrawn?.Invoke(dragBox);
				Invalidate();
			}
		}
	}
}
