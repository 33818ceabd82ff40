/*
 * A grid-search window runs deep-learning parameter sets. Init builds a default parameter from a
 * training config and swaps nullable-bool columns for three-way combo boxes. JoinController must
 * then be called, because it wires the grid's events to the controller. Each started row gets a
 * timestamped model path, pushes its parameters into the model facade, turns on automatic training
 * and calls train. ReportRowFinished closes the row using the controller and model path set by
 * those handlers.
 */
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Config.Common;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using TallaRo.GridSearch;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows {
	internal class GridSearchForm_DL : GridSearchForm {
		private GroupBox thresholdPanel;

		private ComboBox selectorCombo;

		private Label tipLabel;

		private TrainingMode mode;

		public TrainingMode Mode {
			get {
				return mode;
			}
			set {
				mode = value;
				ModeChanged();
			}
		}

		/// <summary>
		/// Set in Init to the runtime type of the config's property facade.
		/// </summary>
		public Type CurrentFacadeType { get; private set; }

		public GridSearchForm_DL() {
			InitializeComponent();
		}

		/// <summary>
		/// A fixed folder under the user's documents folder.
		/// </summary>
		protected override string DefaultSaveDirectory {
			get {
				return Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DeepLearningAutomaticSearch"));
			}
		}

		protected override string[] ColumnsVisibleByDefault {
			get {
				return new string[5] { "PatchSize", "NetworkDepth", "Downsample", "FeatureSize", "TileSize" };
			}
		}

		private void ModeChanged() {
		}

		/// <summary>
		/// ElementType and DefaultParameter are set before base.Init. The loop that follows then
		/// finds grid columns by header text, and First throws if no column matches a property
		/// name.
		/// </summary>
		public void Init(SynchronizationContext context, TrainingConfig config) {
			DLBaseParameter dLBaseParameter = config.GetDefaltParameter();
			base.ElementType = dLBaseParameter.GetType();
			PropertyFacade propertiesFacade = config.GetPropertiesFacade();
			dLBaseParameter.ImportFromFacade(propertiesFacade, false);
			base.DefaultParameter = dLBaseParameter;
			CurrentFacadeType = propertiesFacade.GetType();
			base.Init(context);
			PropertyInfo[] properties = base.ElementType.GetProperties();
			foreach (PropertyInfo property in properties) {
				BrowsableAttribute customAttribute = property.GetCustomAttribute<BrowsableAttribute>();
				// Properties marked Browsable(false) are skipped. Properties with no such
				// attribute are processed.
				if (customAttribute != null && !customAttribute.Browsable) {
					continue;
				}
				// The old column is hidden and renamed with a leading "#" so the new column can
				// use the property's name. The replacement is inserted at the old column's index,
				// which takes the old column's place and pushes the hidden one right.
				if (property.PropertyType == typeof(bool?)) {
					DataGridViewColumn toReplace = parametersGrid.Columns.OfType<DataGridViewColumn>().First((DataGridViewColumn c) => c.HeaderText == property.Name);
					toReplace.Visible = false;
					toReplace.Name = "#" + toReplace.Name;
					DataGridViewComboBoxColumn dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
					// The three entries map an empty choice to null, "True" to true and "False" to
					// false, so a cell can stay unset.
					dataGridViewComboBoxColumn.DataSource = new List<object> {
						new {
							Value = (bool?)null,
							Name = ""
						},
						new {
							Value = (bool?)true,
							Name = "True"
						},
						new {
							Value = (bool?)false,
							Name = "False"
						}
					};
					dataGridViewComboBoxColumn.DataPropertyName = property.Name;
					dataGridViewComboBoxColumn.HeaderText = property.Name;
					dataGridViewComboBoxColumn.ValueMember = "Value";
					dataGridViewComboBoxColumn.DisplayMember = "Name";
					dataGridViewComboBoxColumn.Name = property.Name;
					dataGridViewComboBoxColumn.Width = HighDPIHelper.Rescale(75);
					parametersGrid.Columns.Insert(toReplace.Index, dataGridViewComboBoxColumn);
				}
			}
			base.SetDefaultVisibility();
			base.InitTooltips();
		}

		private void PrepareTooltips(TrainingConfig config, PropertyFacade facade) {
		}

		/// <summary>
		/// Adds 100 to the base form's height and puts the threshold group into the base
		/// flowLayoutPanel2. The combo's index 0 (All Images) and index 1 (Test Images) are read by
		/// GetAdditionalTrainingOptions.
		/// </summary>
		private void InitializeComponent() {
			SuspendLayout();
			base.Height += 100;
			thresholdPanel = new GroupBox();
			thresholdPanel.SuspendLayout();
			flowLayoutPanel2.SuspendLayout();
			thresholdPanel.Size = new System.Drawing.Size(HighDPIHelper.Rescale(290), HighDPIHelper.Rescale(108));
			thresholdPanel.Text = Translator.Tr("Threshold selector");
			flowLayoutPanel2.Controls.Add(thresholdPanel);
			tipLabel = new Label();
			tipLabel.Text = Translator.Tr("Images set used to find best threshold:");
			tipLabel.AutoSize = true;
			tipLabel.Location = new System.Drawing.Point(10, 30);
			selectorCombo = new ComboBox();
			selectorCombo.Items.Add(Translator.Tr("All Images"));
			selectorCombo.Items.Add(Translator.Tr("Test Images"));
			selectorCombo.Location = new System.Drawing.Point(15, 60);
			selectorCombo.Size = new System.Drawing.Size(HighDPIHelper.Rescale(250), HighDPIHelper.Rescale(25));
			selectorCombo.SelectedIndex = 0;
			selectorCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			thresholdPanel.Controls.Add(tipLabel);
			thresholdPanel.Controls.Add(selectorCombo);
			thresholdPanel.ResumeLayout();
			flowLayoutPanel2.ResumeLayout();
			ResumeLayout();
			PerformLayout();
		}

		/// <summary>
		/// Null until JoinController is called. ReportRowFinished and CancelRun dereference it.
		/// </summary>
		private DeepLearningController controller;

		/// <summary>
		/// Replaced at each row's start and read by ReportRowFinished for that row.
		/// </summary>
		private string rowModelPath;

		/// <summary>
		/// Joins the window to the model's controller: the grid saved with the model comes back,
		/// each row is trained by train (the editor's Train command) with the row's parameters on the
		/// model and the controller's automatic training on, and the grid is saved with the model
		/// after a run and when the window closes.
		/// </summary>
		internal void JoinController(DeepLearningController controller, Action<AdditionalTrainingOptions> train) {
			this.controller = controller;
			DeserializeFromString(controller.GetAutomaticTrainingConfig());
			BeforeTrainingStarted += () => true;
			ImportDataRequested += row => ((DLBaseParameter)row).ImportFromFacade(controller.GetModelFacade(), true);
			IterationStarted += () => {
				rowModelPath = Path.Combine(Directory, DateTime.Now.ToString("yyyyMMddHHmmssff"));
				// The row's parameters go into the model facade before training is set up and
				// started, so the run uses them.
				ApplyParameters(controller.GetModelFacade());
				controller.InitAutomaticTraining(StoreModels, StoreReports, rowModelPath, Directory);
				train(GetAdditionalTrainingOptions());
			};
			IterationFinished += () => {
				controller.DisableAutomaticTraining();
				// The grid is saved after every row, as well as on close.
				controller.StoreAutomaticConfig(SerializeToString());
			};
			FormClosed += (s, e) => controller.StoreAutomaticConfig(SerializeToString());
		}

		/// <summary>
		/// The end of the current row's training: its scores, and the model and report stored under
		/// the row's name when the training kept a model.
		/// </summary>
		internal void ReportRowFinished(float? overallScore, float? testSetScore, bool userCanceled, bool graceful) {
			SetScore(overallScore);
			SetScoreForTestSet(testSetScore);
			// Results are stored only for a graceful finish. The report path is the model path's
			// file name plus ".html" inside Directory.
			if (graceful) {
				controller.StoreAutomaticResult(StoreReports, StoreModels, rowModelPath, Directory);
				if (StoreModels)
					SetModelPath(rowModelPath);
				if (StoreReports)
					SetReportFile(Path.Combine(Directory, Path.GetFileName(rowModelPath) + ".html"));
			}
			if (userCanceled)
				CancelRun(true);
			else
				ReportFinish();
		}

		/// <summary>
		/// Ends the run at the current row, which fails, and turns the automatic training off.
		/// </summary>
		internal void CancelRun(bool userCanceled) {
			ReportCancel(userCanceled);
			controller.DisableAutomaticTraining();
		}

		internal AdditionalTrainingOptions GetAdditionalTrainingOptions() {
			AdditionalTrainingOptions additionalTrainingOptions = new AdditionalTrainingOptions();
			// Index 0 selects all images. Any other index selects the test set.
			if (selectorCombo.SelectedIndex == 0) {
				additionalTrainingOptions.ThresholdOptimizationSet = AdditionalTrainingOptions.OptimizationSet.All;
			} else {
				additionalTrainingOptions.ThresholdOptimizationSet = AdditionalTrainingOptions.OptimizationSet.Test;
			}
			return additionalTrainingOptions;
		}
	}
}
