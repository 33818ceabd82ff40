/*
 * A dialog previews automatic labeling. It takes a region from Heatmap at the current Threshold,
 * opens it with a box kernel of size Open, and draws it in red over a three-channel copy of the
 * image at BackgroundPath. Both track bars share one handler that refreshes the labels and starts
 * a timer, and the timer's tick stops it and redraws. Heatmap and BackgroundPath must be set
 * before the form loads, or nothing is drawn.
 */
using TallaRo.Controls;
using System;
using System.Windows.Forms;
using BravaRex;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows {
	public class AutoMarkThresholdSelector : Form {
		/// <summary>
		/// Loaded from BackgroundPath on the first draw that gets this far, then reused. A later
		/// change of BackgroundPath does not reload it.
		/// </summary>
		private BravaRex.Image background;

		private global::System.ComponentModel.IContainer components;

		private PictureBox picture;

		private TrackBar thresholdTrackBar;

		private Button cancelBtn;

		private Button okBtn;

		private Label thresholdLevelLabel;

		private Label thresholdLabel;

		private global::System.Windows.Forms.Timer timer;

		private Label openRegionLabel;

		private TrackBar openTrackBar;

		private Label openLabel;

		private Button defaultButton;

		/// <summary>
		/// Backed by the track bar, whose range is 0 to 254. Assigning a value outside that range
		/// throws, and any change fires the value-changed handler.
		/// </summary>
		public int Threshold {
			get {
				return thresholdTrackBar.Value;
			}
			set {
				thresholdTrackBar.Value = value;
			}
		}

		public int Open {
			get {
				return openTrackBar.Value;
			}
			set {
				openTrackBar.Value = value;
			}
		}

		public BravaRex.Image Heatmap { get; internal set; }

		public string BackgroundPath { get; internal set; }

		public AutoMarkThresholdSelector() {
			InitializeComponent();
			// The designer sets both labels to "0" while Threshold starts at 128, so they are
			// refreshed here.
			UpdateLabels();
			Retranslate();
		}

		private void Retranslate() {
			Text = Translator.Tr("Automatic Labeling Options");
			openRegionLabel.Text = Translator.Tr("Region opening") + ":";
			thresholdLevelLabel.Text = Translator.Tr("Threshold level") + ":";
			cancelBtn.Text = Translator.Tr("Cancel");
			okBtn.Text = Translator.Tr("Save && Label");
			defaultButton.Text = Translator.Tr("Default");
		}

		public void UpdateImage() {
			try {
				if (string.IsNullOrEmpty(BackgroundPath)) {
					return;
				}
				if (Heatmap == null) {
					return;
				}
				if (background == null) {
					background = new BravaRex.Image();
					BravaRexKit.SELRIREN.LoadImage(BackgroundPath, false, background);
				}
				using (BravaRex.Image selrirenImage = new BravaRex.Image()) {
					BravaRexKit.SELRIREN.ConvertToMultichannel(background, 3, selrirenImage);
					using (BravaRex.Region region = new BravaRex.Region()) {
						using (BravaRex.Region openedRegion = new BravaRex.Region()) {
							BravaRexKit.SELRIREN.ThresholdToRegion(Heatmap, Threshold, null, 0f, region);
							BravaRexKit.SELRIREN.OpenRegion(region, BravaRex.KernelShape.Box, Open, openedRegion);
							BravaRexKit.SELRIREN.DrawRegion(selrirenImage, openedRegion, BravaRex.Pixel.Red, 0.7f);
						}
					}
					picture.Image?.Dispose();
					picture.Image = selrirenImage.CreateBitmap();
				}
			} catch {
				picture.Image?.Dispose();
				picture.Image = null;
			}
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			UpdateImage();
		}

		private void trackBar_ValueChanged(object sender, EventArgs e) {
			timer.Start();
			UpdateLabels();
		}

		private void UpdateLabels() {
			openLabel.Text = Open.ToString() + " px";
			thresholdLabel.Text = Threshold.ToString();
		}

		private void okBtn_Click(object sender, EventArgs e) {
			base.DialogResult = DialogResult.OK;
		}

		private void cancelBtn_Click(object sender, EventArgs e) {
			base.DialogResult = DialogResult.Cancel;
		}

		private void timer1_Tick(object sender, EventArgs e) {
			timer.Stop();
			UpdateImage();
		}

		/// <summary>
		/// Restores the designer's starting values. Each assignment fires the value-changed
		/// handler, which schedules a redraw.
		/// </summary>
		private void button1_Click(object sender, EventArgs e) {
			Threshold = 128;
			Open = 0;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			// The picture's bitmap and the background image are not held by components, so they
			// are disposed here.
			if (disposing) {
				picture.Image?.Dispose();
				background?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(TallaRo.Data.Dialogs.DeepLearning.Windows.AutoMarkThresholdSelector));
			picture = new System.Windows.Forms.PictureBox();
			thresholdTrackBar = new System.Windows.Forms.TrackBar();
			cancelBtn = new System.Windows.Forms.Button();
			okBtn = new System.Windows.Forms.Button();
			thresholdLevelLabel = new System.Windows.Forms.Label();
			thresholdLabel = new System.Windows.Forms.Label();
			timer = new System.Windows.Forms.Timer(components);
			openRegionLabel = new System.Windows.Forms.Label();
			openTrackBar = new System.Windows.Forms.TrackBar();
			openLabel = new System.Windows.Forms.Label();
			defaultButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)picture).BeginInit();
			((System.ComponentModel.ISupportInitialize)thresholdTrackBar).BeginInit();
			((System.ComponentModel.ISupportInitialize)openTrackBar).BeginInit();
			base.SuspendLayout();
			picture.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			picture.Location = new System.Drawing.Point(13, 13);
			picture.Name = "picture";
			picture.Size = new System.Drawing.Size(515, 318);
			picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			picture.TabIndex = 0;
			picture.TabStop = false;
			thresholdTrackBar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			thresholdTrackBar.Location = new System.Drawing.Point(12, 352);
			thresholdTrackBar.Maximum = 254;
			thresholdTrackBar.Name = "thresholdTrackBar";
			thresholdTrackBar.Size = new System.Drawing.Size(469, 45);
			thresholdTrackBar.TabIndex = 1;
			thresholdTrackBar.Value = 128;
			thresholdTrackBar.ValueChanged += new System.EventHandler(trackBar_ValueChanged);
			cancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			cancelBtn.Location = new System.Drawing.Point(453, 497);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Size = new System.Drawing.Size(75, 23);
			cancelBtn.TabIndex = 2;
			cancelBtn.Text = "Cancel";
			cancelBtn.UseVisualStyleBackColor = true;
			cancelBtn.Click += new System.EventHandler(cancelBtn_Click);
			okBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			okBtn.Location = new System.Drawing.Point(346, 497);
			okBtn.Name = "okBtn";
			okBtn.Size = new System.Drawing.Size(101, 23);
			okBtn.TabIndex = 3;
			okBtn.Text = "Save && Mark";
			okBtn.UseVisualStyleBackColor = true;
			okBtn.Click += new System.EventHandler(okBtn_Click);
			thresholdLevelLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			thresholdLevelLabel.AutoSize = true;
			thresholdLevelLabel.Location = new System.Drawing.Point(12, 334);
			thresholdLevelLabel.Name = "label1";
			thresholdLevelLabel.Size = new System.Drawing.Size(111, 13);
			thresholdLevelLabel.TabIndex = 4;
			thresholdLevelLabel.Text = "Select threshold level:";
			thresholdLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			thresholdLabel.AutoSize = true;
			thresholdLabel.Location = new System.Drawing.Point(495, 356);
			thresholdLabel.Name = "thresholdLabel";
			thresholdLabel.Size = new System.Drawing.Size(13, 13);
			thresholdLabel.TabIndex = 5;
			thresholdLabel.Text = "0";
			timer.Tick += new System.EventHandler(timer1_Tick);
			openRegionLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			openRegionLabel.AutoSize = true;
			openRegionLabel.Location = new System.Drawing.Point(13, 398);
			openRegionLabel.Name = "label4";
			openRegionLabel.Size = new System.Drawing.Size(50, 13);
			openRegionLabel.TabIndex = 11;
			openRegionLabel.Text = "Opening:";
			openTrackBar.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			openTrackBar.Location = new System.Drawing.Point(13, 416);
			openTrackBar.Maximum = 500;
			openTrackBar.Name = "openTrackBar";
			openTrackBar.Size = new System.Drawing.Size(468, 45);
			openTrackBar.TabIndex = 10;
			openTrackBar.ValueChanged += new System.EventHandler(trackBar_ValueChanged);
			openLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			openLabel.AutoSize = true;
			openLabel.Location = new System.Drawing.Point(494, 420);
			openLabel.Name = "openLabel";
			openLabel.Size = new System.Drawing.Size(13, 13);
			openLabel.TabIndex = 12;
			openLabel.Text = "0";
			defaultButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			defaultButton.Location = new System.Drawing.Point(16, 497);
			defaultButton.Name = "button1";
			defaultButton.Size = new System.Drawing.Size(75, 23);
			defaultButton.TabIndex = 13;
			defaultButton.Text = "Default";
			defaultButton.UseVisualStyleBackColor = true;
			defaultButton.Click += new System.EventHandler(button1_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(540, 533);
			base.Controls.Add(defaultButton);
			base.Controls.Add(openLabel);
			base.Controls.Add(openRegionLabel);
			base.Controls.Add(openTrackBar);
			base.Controls.Add(thresholdLabel);
			base.Controls.Add(thresholdLevelLabel);
			base.Controls.Add(okBtn);
			base.Controls.Add(cancelBtn);
			base.Controls.Add(thresholdTrackBar);
			base.Controls.Add(picture);
			base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			base.Name = "AutoMarkThresholdSelector";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Automatic Marking";
			TopMost = true;
			((System.ComponentModel.ISupportInitialize)picture).EndInit();
			((System.ComponentModel.ISupportInitialize)thresholdTrackBar).EndInit();
			((System.ComponentModel.ISupportInitialize)openTrackBar).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
