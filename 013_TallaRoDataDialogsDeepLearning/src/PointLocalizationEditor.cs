/*
 * Provides an image-labeling editor in which the user places, moves, removes and reclassifies
 * class-tagged points on a canvas, and afterwards reviews predicted points with their scores.
 * Statistics passed to ShowElementStatistics rebuild two shape lists: `locations` for the labeled
 * points and `results` for the predicted ones. It also fills the side list box, so the canvas and
 * the list show the same set. User edits never change that data here directly; they are turned
 * into OnAddNewObjectRequested, OnObjectUpdateRequested and OnRemoveSelectedObjectRequested calls,
 * and the refreshed data comes back through ShowElementStatistics and SelectObject. The
 * `ignoreChange` flag and the temporary detaching of event handlers stop selection changes from
 * bouncing between the canvas and the list box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Controls;
using TallaRo.Data.Dialogs.Tools;
using BravaRex;
using ZENLEVIO.Common;
using Label=System.Windows.Forms.Label;

namespace TallaRo.Data.Dialogs.DeepLearning
{
	internal class PointLocalizationEditor : ObjectLocationBaseEditor, IPointLocalizationEditor
	{
		/// <summary>
		/// Point under the cursor while PointRemoveTool is active; LocationWithClass.Paint outlines
		/// that point in red.
		/// </summary>
		private PointLocalizationEditor.LocationWithClass HoveredPoint
		{
			get;
			
			
			set;
		}

		/// <summary>
		/// Set by ShowSpecificSettings and used with Downsample to size each point's highlight
		/// circle; both are 0 until settings arrive, which gives a zero-sized circle.
		/// </summary>
		private int FeatureSize
		{
			get;
			
			
			set;
		}

		private int Downsample
		{
			get;
			
			
			set;
		}

		private ToolStripButton pointsImportButton;
		private ToolStripLabel pointsLabel;
		private SampleEditorBase.ToolStripImageSeparator pointsSeparator;
		private ToolStripDropDownButton pointsExportButton;
		/// <summary>
		/// Shapes for labeled points; `results` holds the predicted points, shown only on the
		/// Results tab.
		/// </summary>
		private readonly List<LocationWithClass> locations = new List<LocationWithClass>();
		private readonly List<LocationWithClass> results = new List<LocationWithClass>();
		/// <summary>
		/// True while a selection is being pushed out, so ShapesManagerOnSelectionChanged ignores
		/// the SelectionChanged events that this causes.
		/// </summary>
		private bool ignoreChange;
		private ToolStripItem exportCurrentClassButton;
		private ToolStripItem exportAllClassesButton;
		private TrainingObject selectedObject;
		private readonly ToolButton addToolButton = new ToolButton();
		private readonly ToolButton removeToolButton = new ToolButton();
		private readonly ToolButton pointEditTool = new ToolButton();
		private Label label;
		private ListBoxWithColors objectsListBox;
		private Button removeInstanceButton;
		private readonly ClassesMenu classesMenu = new ClassesMenu();
		private readonly Font boldFont = new Font(Control.DefaultFont, FontStyle.Bold);
		private Button changeInstanceClassButton;

		private readonly CustomRemoveShapeModifier shapeModifier;
		private Panel pointsPanel;
		private System.ComponentModel.IContainer components;
		private ToolTip toolTip1;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private Panel mapPanel;
		private PictureBox helpBox;
		private MeanAveragePresenter predictionsGrid;
		private Label mapLabel;

		/// <summary>
		/// The order matters: shapeModifier must exist before PrepareTools, because PrepareTools
		/// assigns it to pointEditTool and makes it the default canvas tool.
		/// </summary>
		public PointLocalizationEditor() : base()
		{
			InitializeComponent();

			UsesClassSelectorPanel = true;
			PrepareThreeTabs(Translator.Tr("Labeling Points"), Properties.Resources.label_classes, Tab.Work);

			PrepareTopTools();
			PreparePointsPanel();

			PrepareImportExport();

			classesMenu.ClassSelected += ClassesMenuOnClassSelected;
			classesMenu.Menu.ShowCheckMargin = false;

			UndoToolsVisible = false;
			leftPanel.Visible = true;

			CurrentTab = Tab.Work;

			var jointModifier = new JointModiferWithoutTools(canvas, shapesManager);
			shapeModifier = new CustomRemoveShapeModifier(canvas, shapesManager, new ShapeModifier[]
			{
				jointModifier,
			}, this);
			jointModifier.PropertyContextMenuValueChanged += tx;
			canvas.LargerEditorPointSnapSize = true;

			PrepareTools();

			classificationPanel.AutoScroll = true;
			classificationPanel.AutoScrollMargin = new System.Drawing.Size(0, 50);

			Retranslate();

			helpBox.Paint += ty;

			// The points and results panels are lifted out of the tab control and placed directly
			// in classificationPanel, where both are Fill-docked; OnTabChanged then brings the one
			// for the current tab to the front.
			mapPanel.Parent.Controls.Remove(mapPanel);
			pointsPanel.Parent.Controls.Remove(pointsPanel);
			tabControl1.Parent.Controls.Remove(tabControl1);

			pointsPanel.Dock = DockStyle.None;
			mapPanel.Dock = DockStyle.None;

			// headerStrip is removed and added again after the panels so that it keeps its place
			// in the docking order ahead of the Fill-docked panels.
			classificationPanel.Controls.Remove(headerStrip);
			classificationPanel.Controls.Add(pointsPanel);
			classificationPanel.Controls.Add(mapPanel);
			classificationPanel.Controls.Add(headerStrip);
			pointsPanel.Dock = DockStyle.Fill;
			mapPanel.Dock = DockStyle.Fill;

			mapPanel.PerformLayout();
			predictionsGrid.PerformLayout();
		}

		private void Retranslate()
		{
			mapLabel.Text = Translator.Tr("Training Average Precision") + ":";

			resultsLabel.Text = Translator.Tr("Tools");
			label.Text = Translator.Tr("Selected Points") + ":";

			toolTip1.SetToolTip(helpBox, Translator.Tr("Average Precision is a measure of how the points found after\n a training match the points marked by a user (Ground Truth)."));
			toolTip1.SetToolTip(removeInstanceButton, Translator.Tr("Remove selected point."));
			toolTip1.SetToolTip(changeInstanceClassButton, Translator.Tr("Change point class."));
		}

		/// <summary>
		/// Adds the Points import and export items to the tool strip and registers them with
		/// VisibilityManager for the Work tab; each click handler does nothing when no element is
		/// selected.
		/// </summary>
		private void PrepareImportExport()
		{
			pointsSeparator = new SampleEditorBase.ToolStripImageSeparator();
			toolStrip.Items.Add(pointsSeparator);
			pointsLabel = new ToolStripLabel(Translator.Tr("Points") + ":");
			toolStrip.Items.Add(pointsLabel);

			pointsImportButton = new ToolStripButton
				{
					Text = Translator.Tr("Import"),
					ToolTipText = Translator.Tr("Import points from a CSV file..."),
					Image = Properties.Resources.import
				};

			pointsImportButton.Click += (sender, args) =>
				{
					if(!IsAnyElementSelected)
					{
						return;
					}
					OnImportButtonClicked();
				};

			toolStrip.Items.Add(pointsImportButton);
			pointsExportButton = new ToolStripDropDownButton
				{
					Text = Translator.Tr("Export"),
					ToolTipText = Translator.Tr("Export points to a CSV file..."),
					Image = Properties.Resources.export
				};

			exportCurrentClassButton = this.pointsExportButton.DropDownItems.Add(Translator.Tr("Current Class"));
			exportCurrentClassButton.Image = Properties.Resources.export;
			exportCurrentClassButton.Click += (sender, args) =>
				{
					if(!IsAnyElementSelected)
					{
						return;
					}
					OnExportButtonClicked(ExportSelectionType.SelectedOnly);
				};
			exportAllClassesButton = this.pointsExportButton.DropDownItems.Add(Translator.Tr("All Classes"));
			exportAllClassesButton.Image = Properties.Resources.export;
			exportAllClassesButton.Click += (sender, args) =>
				{
					if(!IsAnyElementSelected)
					{
						return;
					}
					OnExportButtonClicked(ExportSelectionType.AllClasses);
				};

			toolStrip.Items.Add(pointsExportButton);

			InitAutoLabelButton(Tab.Work);
			InitAutoAssignSetsButton(Tab.Work);

			VisibilityManager.AddItem(pointsImportButton, Tab.Work, false);
			VisibilityManager.AddItem(pointsExportButton, Tab.Work, false);
			VisibilityManager.AddItem(pointsSeparator, Tab.Work, false);
			VisibilityManager.AddItem(pointsLabel, Tab.Work, false);
		}

		/// <summary>
		/// Stacks the point edit, add and remove tool buttons at a rescaled 40 px spacing below the
		/// zoom button. Next it moves the whole column up by a fixed, unscaled 56 px, and hides the
		/// drawing tools this editor does not use.
		/// </summary>
		private void PrepareTools()
		{
			editToolButton.Parent.Controls.Add(pointEditTool);
			toolsPanel.SuspendLayout();

			colorSwitch.Visible = false;

			pointEditTool.Location = this.editToolButton.Location;
			pointEditTool.Size = this.editToolButton.Size;
			pointEditTool.Image = HighDPIHelper.ScaleImage(Properties.Resources.Arrow);
			pointEditTool.Tool = shapeModifier;

			InitToolButton(pointEditTool);

			toolsPanel.Controls.Add(pointEditTool);

			addToolButton.Location = new Point(zoomToolButton.Location.X, zoomToolButton.Location.Y + HighDPIHelper.Rescale(40));
			addToolButton.Size = this.editToolButton.Size;
			addToolButton.Image = HighDPIHelper.ScaleImage(Properties.Resources.Arrow);
			addToolButton.Tool = new PointCreatorTool(canvas, this);
			this.addToolButton.Image = HighDPIHelper.ScaleImage(Properties.Resources.addPoint);

			toolsPanel.Controls.Add(addToolButton);
			InitToolButton(addToolButton);

			removeToolButton.Location = new Point(addToolButton.Location.X, addToolButton.Location.Y + HighDPIHelper.Rescale(40));
			removeToolButton.Size = this.editToolButton.Size;
			removeToolButton.Image = HighDPIHelper.ScaleImage(Properties.Resources.Arrow);
			removeToolButton.Tool = new PointRemoveTool(canvas, this);
			this.removeToolButton.Image = HighDPIHelper.ScaleImage(Properties.Resources.removePoint);

			toolsPanel.Controls.Add(removeToolButton);
			InitToolButton(removeToolButton);

			toolsPanel.ResumeLayout();
			pointEditTool.BringToFront();

			// The shape modifier becomes both the current tool and the tool that
			// ResetToolToDefault returns to.
			canvas.CurrentTool = pointEditTool.Tool;
			SetDefaultTool(pointEditTool.Tool);

			this.shapesManager.SelectionChanged += ShapesManagerOnSelectionChanged;
			this.shapesManager.SuspendUndoChanges();
			shapeModifier.ChangeCommitted += ChangeCommitted;

			this.editToolButton.Visible = false;

			var buttonOffset = 56;
			this.pointEditTool.Top -= buttonOffset;
			this.panToolButton.Top -= buttonOffset;
			this.zoomToolButton.Top -= buttonOffset;
			this.addToolButton.Top -= buttonOffset;
			this.removeToolButton.Top -= buttonOffset;

			roiSelectorButton.Location = pointEditTool.Location;
			roiSelectorButton.Size = pointEditTool.Size;

			freeHandPolygonToolButton.Visible = false;
			brushToolButton.Visible = false;
			eraserToolButton.Visible = false;
			polygonToolButton.Visible = false;
			ellipseToolButton.Visible = false;
			rectToolButton.Visible = false;
			bucketFillToolButton.Visible = false;
		}

		/// <summary>
		/// Runs after a point has been dragged. If the new spot equals another labeled point's
		/// exported location, the point snaps back to InitialPosition. Either way the result is
		/// sent as an update request, and InitialPosition is then reset to the stored point so that
		/// the next revert starts from there.
		/// </summary>
		private void ChangeCommitted()
		{
			LocationWithClass selectedPoint = this.shapesManager.SelectedShapes.OfType<LocationWithClass>().FirstOrDefault();
			if(selectedPoint == null)
			{
				return;
			}

			Config.LocationObjectData modifiedData = new LocationObjectData();
			modifiedData.Location = selectedPoint.ExportAsLocation();
			foreach(var location in locations)
			{
				if(location.ExportAsLocation() == modifiedData.Location && location != selectedPoint)
				{
					//restore position
					modifiedData.Location = selectedPoint.InitialPosition;
					selectedPoint.Import(selectedPoint.InitialPosition);
					break;
				}
			}
			OnObjectUpdateRequested(modifiedData, selectedPoint.LocationObject);
			selectedPoint.InitialPosition = selectedPoint.LocationObject.Point;
		}

		/// <summary>
		/// Copies the canvas selection onto the labeled points and reports it, but only on the Work
		/// tab. Only the first selected point is kept, so at most one point stays selected.
		/// </summary>
		private void ShapesManagerOnSelectionChanged(object sender, EventArgs e)
		{
			if(this.ignoreChange)
			{
				return;
			}
			var selectedPoint = this.shapesManager.Shapes.OfType<LocationWithClass>().FirstOrDefault(p => p.Selected);
			if(CurrentTab != Tab.Work)
			{
				return;
			}

			try
			{
				this.ignoreChange = true;
				foreach(var location in this.locations)
				{
					location.Selected = (location == selectedPoint);
				}

				OnSelectedObjectChanged(selectedPoint?.LocationObject);
			}
			finally
			{
				this.ignoreChange = false;
			}
		}

		private void PreparePointsPanel()
		{
			this.objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;
			// On a right-click over an item, that item is selected first, so the Remove entry and
			// the class entries apply to it.
			this.objectsListBox.MouseDown += (sender, args) =>
				{
					if(this.objectsListBox.Items.Count == 0)
					{
						return;
					}

					if(args.Button != MouseButtons.Right)
					{
						return;
					}

					var index = this.objectsListBox.IndexFromPoint(args.Location);
					if(index == -1)
					{
						return;
					}

					this.objectsListBox.SelectedIndex = index;

					var removeItem = new ToolStripMenuItem(Translator.Tr("Remove point"));
					removeItem.Click += (o, eventArgs) => RemoveInstance();

					var menu = new WelreVio.Controls.ContextMenuStrip();
					menu.Items.Add(removeItem);
					menu.Items.Add(new ToolStripSeparator());

					UpdateClassesMenu();

					// ToList is needed because adding a ToolStripItem to another strip removes it
					// from its old owner, which changes the collection being enumerated.
					// UpdateClassesMenu rebuilds the items on every call.
					foreach(var item in this.classesMenu.Menu.Items.Cast<ToolStripMenuItem>().ToList())
					{
						menu.Items.Add(item);
					}

					menu.Show(this.objectsListBox, args.Location);
				};
			this.removeInstanceButton.Click += (sender, args) => RemoveInstance();
			this.changeInstanceClassButton.Click += (sender, args) =>
				{
					UpdateClassesMenu();
					this.classesMenu.Menu.Show(pointsPanel, new Point(this.changeInstanceClassButton.Left, this.changeInstanceClassButton.Bottom));
				};
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Rebuilds the class menu from the current class list, so class edits made since the last
		/// open appear in it.
		/// </summary>
		private void UpdateClassesMenu()
		{
			var list = this.classesItems.Select(i => new TrainingClass(i.Name, i.Color, false)).ToList();
			this.classesMenu.UpdateContent(null, list);
		}

		private void ClassesMenuOnClassSelected(TrainingClass trainingClass)
		{
			this.OnSetCurrentObjectClassRequested(trainingClass);
			this.objectsListBox.Invalidate();
		}

		private void OnObjectsListBoxOnSelectedValueChanged(object sender, EventArgs args)
		{
			// ignoreChange is set so that canvas selection changes caused by this report are not
			// reported a second time by ShapesManagerOnSelectionChanged.
			var item = this.objectsListBox.SelectedItem as TrainingObjectWrapper;
			try
			{
				this.ignoreChange = true;
				OnSelectedObjectChanged(item?.Object);
			}
			finally
			{
				this.ignoreChange = false;
			}
		}

		private void RemoveInstance()
		{
			// A null argument asks for removal of whatever object is currently selected.
			this.OnRemoveSelectedObjectRequested(null);
			UpdateInstanceButtonsState(this.objectsListBox.SelectedItem != null);
		}

		protected override void UpdateToolsPanelState()
		{
			SetToolsPanelEnabled(IsAnyElementSelected && CurrentTab == Tab.Work);
		}


		public override void OnElementChanged()
		{
			base.OnElementChanged();
			pointsImportButton.Enabled = this.IsAnyElementSelected;
			pointsExportButton.Enabled = this.IsAnyElementSelected;
			autoLabelButton.Enabled = this.IsAnyElementSelected;
		}

		/// <summary>
		/// Roi tab: labeled points are deselected and frozen. Results tab: labeled points are
		/// hidden and predictions shown. Work tab: labeled points are editable. History is cleared
		/// before the switch.
		/// </summary>
		protected override void OnTabChanged(Tab newTab)
		{
			ClearHistory();
			if(newTab == Tab.Roi)
			{
				foreach(var shape in locations)
				{
					shape.Selected = false;
				}
			}

			foreach(var location in this.locations)
			{
				location.Hidden = newTab == Tab.Results;
				location.Frozen = newTab == Tab.Roi;
			}
			foreach(var result in this.results)
			{
				result.Hidden = newTab != Tab.Results;
			}

			addToolButton.Enabled = newTab == Tab.Work;
			removeToolButton.Enabled = newTab == Tab.Work;
			pointsPanel.Enabled = newTab == Tab.Work;

			if(newTab == Tab.Work || newTab == Tab.Roi)
			{
				pointsPanel.BringToFront();
			}
			if(newTab == Tab.Results)
			{
				mapPanel.BringToFront();
			}

			predictionsGrid.Enabled = newTab == Tab.Results;
			resultsLabel.Text = newTab == Tab.Results ? Translator.Tr("Results Analysis") : Translator.Tr("Tools");
			UpdateToolsPanelState();
		}

		protected override void ClearEditor()
		{
			base.ClearEditor();
			ClearRegion();
			this.predictionsGrid.Clear();
			base.ResetToolToDefault();

			ClearResultInstances();
			UpdateInstanceButtonsState(false);
		}

		private void ClearResultInstances()
		{
			shapesManager.RemoveShapes(locations);
			shapesManager.RemoveShapes(results);
			objectsListBox.Items.Clear();
			results.Clear();
			locations.Clear();
			canvas.Invalidate();
		}

		public void UpdateGeneralStatistics(GeneralStatistics statistics)
		{

		}

		/// <summary>
		/// Statistics of any other type are ignored before the base class sees them. Shape-set and
		/// undo events are suspended while both point lists are rebuilt, then resumed.
		/// </summary>
		public override void ShowElementStatistics(ElementStatistics elementStatistics)
		{
			ObjectDetectionElementStatistics statistics = elementStatistics as ObjectDetectionElementStatistics;
			if(statistics == null)
			{
				return;
			}
			base.ShowElementStatistics(elementStatistics);
			this.predictionsGrid.ShowStatistics(statistics, this.classesItems.Select(ci => ci.Name).ToList());

			this.shapesManager.SuspendShapeSetEvents();
			this.shapesManager.SuspendUndoChanges();

			UpdateObjectsList(statistics.Masks);

			UpdatePointsList(statistics.Masks, locations);
			UpdateResultPointsList(statistics.Results, results);

			this.shapesManager.ResumeUndoChanges(false);
			this.shapesManager.ResumeShapeSetEvents(true);

			this.canvas.Invalidate();
		}

		/// <summary>
		/// Replaces every shape in pointsList with a new one for each LocationObject in masks;
		/// other TrainingObject types are skipped. Visibility, frozen state and selection follow
		/// the current tab and selectedObject.
		/// </summary>
		private void UpdatePointsList(List<TrainingObject> masks, List<LocationWithClass> pointsList)
		{
			this.shapesManager.RemoveShapes(pointsList);
			pointsList.Clear();
			foreach(LocationObject location in masks.OfType<LocationObject>())
			{
				LocationWithClass p = new LocationWithClass(this.canvas, location.Point, location.Class, location, this);
				pointsList.Add(p);
				this.shapesManager.AddShape(p);
				p.Hidden = (CurrentTab == Tab.Results);
				p.Frozen = (CurrentTab != Tab.Work);
				p.Selected = (location == this.selectedObject);
			}
		}

		/// <summary>
		/// Same rebuild for predictions, which ResultLocationWithClass always creates frozen.
		/// </summary>
		private void UpdateResultPointsList(List<TrainingObject> masks, List<LocationWithClass> pointsList)
		{
			this.shapesManager.RemoveShapes(pointsList);
			pointsList.Clear();
			foreach(LocationObject location in masks.OfType<LocationObject>())
			{
				var p = new ResultLocationWithClass(this.canvas, location.Point, location.Class, location, this);
				pointsList.Add(p);
				this.shapesManager.AddShape(p);
				p.Hidden = (CurrentTab != Tab.Results);
			}
		}

		/// <summary>
		/// Both selection handlers are detached so that refilling the list does not report
		/// selection changes; the finally block reattaches them even if filling throws.
		/// </summary>
		private void UpdateObjectsList(List<TrainingObject> masks)
		{
			this.objectsListBox.SelectedValueChanged -= OnObjectsListBoxOnSelectedValueChanged;
			this.shapesManager.SelectionChanged -= ShapesManagerOnSelectionChanged;

			this.objectsListBox.BeginUpdate();
			try
			{
				var list = masks.ToList();
				objectsListBox.UpdateList(list.Count);
				for(int i = 0; i < list.Count; ++i)
				{
					((TrainingObjectWrapper)objectsListBox.Items[i]).Object = list[i];
				}

				if(selectedObject != null && objectsListBox.Items.Count > 0)
				{
					// IndexOf gives -1 when the selected object is no longer in masks, and setting
					// SelectedIndex to -1 clears the list selection.
					int selectedIndex = masks.IndexOf(selectedObject);
					objectsListBox.SelectedIndex = selectedIndex;
				}
			}
			finally
			{
				this.objectsListBox.EndUpdate();
				this.objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;
				shapesManager.SelectionChanged += ShapesManagerOnSelectionChanged;
			}
		}

		/// <summary>
		/// Settings of any other type are ignored; for point-localization settings the canvas is
		/// redrawn so that highlight circles take their new size.
		/// </summary>
		public void ShowSpecificSettings(AlgorithmSpecificSettings settings)
		{
			PointLocalizationSpecificSettings pls = settings as PointLocalizationSpecificSettings;
			if(pls != null)
			{
				this.FeatureSize = pls.FeatureSize;
				this.Downsample = pls.Downsample;
				this.canvas.Invalidate();
			}
		}

		#region UI events

		private void UpdateInstanceButtonsState(bool state)
		{
			removeInstanceButton.Enabled = state;
			changeInstanceClassButton.Enabled = state;
		}


		/// <summary>
		/// A left double-click with the edit tool on the Work tab adds a point, like a click with
		/// the add tool.
		/// </summary>
		private void canvas_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
			{
				return;
			}

			if(CurrentTab != Tab.Work)
			{
				return;
			}

			if(canvas.CurrentTool != shapeModifier)
			{
				return;
			}
			var point = canvas.GetNativePoint(e.Location);
			AddPoint(Point.Truncate(point));
		}

		/// <summary>
		/// A point is only requested when every existing labeled point is at least 2 units away
		/// from it, measured in image coordinates; at exactly 2 it is accepted. The new shape
		/// appears only once refreshed statistics come back.
		/// </summary>
		private void AddPoint(Point point)
		{
			var pointF = new PointF(point.X, point.Y);
			if(this.locations.Any())
			{
				if(locations.Min(p => Geometry.PointToPointDistance(new PointF(p.X, p.Y), pointF)) < 2)
				{
					return;
				}
			}

			var data = new LocationObjectData();
			data.Location = new BravaRex.Location(point.X, point.Y);
			OnAddNewObjectRequested(data);
		}

		/// <summary>
		/// Makes the given object the selected one on the canvas and in the list, with both
		/// handlers detached so that this does not trigger OnSelectedObjectChanged again; selecting
		/// the same object again does nothing.
		/// </summary>
		public void SelectObject(TrainingObject trainingObject)
		{
			if(trainingObject == this.selectedObject)
			{
				return;
			}
			this.selectedObject = trainingObject;
			this.shapesManager.SelectionChanged -= ShapesManagerOnSelectionChanged;
			this.objectsListBox.SelectedValueChanged -= OnObjectsListBoxOnSelectedValueChanged;
			try
			{
				foreach(var point in this.locations)
				{
					point.Selected = (selectedObject == point.LocationObject);
				}
				var selectWrapper = this.objectsListBox.Items.OfType<TrainingObjectWrapper>().FirstOrDefault(it => it.Object == selectedObject);
				this.objectsListBox.SelectedItem = selectWrapper;
				UpdateInstanceButtonsState(selectWrapper != null);
			}
			finally
			{
				this.shapesManager.SelectionChanged += ShapesManagerOnSelectionChanged;
				this.objectsListBox.SelectedValueChanged += OnObjectsListBoxOnSelectedValueChanged;
			}
		}

		#endregion
		
		/// <summary>
		/// When the add or remove tool is restored, its button is clicked in code and the tool is
		/// reset and reactivated; isAutomaticSelection is set during this and cleared in finally.
		/// </summary>
		protected override void RestoreTool(ITool currentTool)
		{
			base.RestoreTool(currentTool);
			isAutomaticSelection = true;
			try
			{
				if(currentTool is PointCreatorTool)
				{
					addToolButton.PerformClick();
					currentTool.Reset();
					currentTool.Activate();
				}
				if(currentTool is PointRemoveTool)
				{
					removeToolButton.PerformClick();
					currentTool.Reset();
					currentTool.Activate();
				}
			}
			finally
			{
				isAutomaticSelection = false;
			}
		}

		protected override void classSelector_ClassChanged(string name, Color color)
		{
			OnSelectedClassChanged(name);
		}

		protected override void classSelector_ClassesEditorButtonPressed(object sender, EventArgs e)
		{
			base.ResetToolToDefault();
			OnClassesEditorButtonPressed(this, EventArgs.Empty);
		}

		/// <summary>
		/// Frees the bold font, the class menu, the scaled tool images and the predictions grid
		/// before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			boldFont?.Dispose();
			classesMenu?.Dispose();
			addToolButton?.Image?.Dispose();
			removeToolButton?.Image?.Dispose();
			predictionsGrid?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the side panel: the points list with its remove and change-class buttons, and the
		/// results panel with the precision grid and the help icon; it also hooks the canvas
		/// double-click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.pointsPanel = new System.Windows.Forms.Panel();
			this.objectsListBox = new TallaRo.Data.Dialogs.DeepLearning.ListBoxWithColors();
			this.label = new System.Windows.Forms.Label();
			this.removeInstanceButton = new System.Windows.Forms.Button();
			this.changeInstanceClassButton = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.mapPanel = new System.Windows.Forms.Panel();
			this.helpBox = new System.Windows.Forms.PictureBox();
			this.predictionsGrid = new TallaRo.Data.Dialogs.DeepLearning.Controls.MeanAveragePresenter();
			this.mapLabel = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolsContainer.ContentPanel.SuspendLayout();
			this.toolsContainer.SuspendLayout();
			this.toolsPanel.SuspendLayout();
			this.canvasHolder.SuspendLayout();
			this.leftPanel.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.pointsPanel.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.mapPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.helpBox)).BeginInit();
			this.SuspendLayout();
			// 
			// toolsContainer.ContentPanel
			// 
			this.toolsContainer.ContentPanel.Size = new System.Drawing.Size(1022, 602);
			// 
			// toolsContainer
			// 
			this.toolsContainer.Size = new System.Drawing.Size(1022, 690);
			// 
			// canvasHolder
			// 
			this.canvasHolder.Size = new System.Drawing.Size(968, 602);
			// 
			// canvas
			// 
			this.canvas.Size = new System.Drawing.Size(958, 592);
			this.canvas.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.canvas_MouseDoubleClick);
			// 
			// leftPanel
			// 
			this.leftPanel.Size = new System.Drawing.Size(54, 602);
			// 
			// classificationPanel
			// 
			this.classificationPanel.Controls.Add(this.tabControl1);
			this.classificationPanel.Controls.Add(this.headerStrip);
			this.classificationPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.classificationPanel.Location = new System.Drawing.Point(1022, 0);
			this.classificationPanel.Name = "classificationPanel";
			this.classificationPanel.Size = new System.Drawing.Size(220, 660);
			this.classificationPanel.TabIndex = 3;
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 40);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(220, 620);
			this.tabControl1.TabIndex = 11;
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.pointsPanel);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(212, 594);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Points&Roi";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// pointsPanel
			//
			this.pointsPanel.Controls.Add(this.removeInstanceButton);
			this.pointsPanel.Controls.Add(this.changeInstanceClassButton);
			this.pointsPanel.Controls.Add(this.objectsListBox);
			this.pointsPanel.Controls.Add(this.label);
			this.pointsPanel.Location = new System.Drawing.Point(0, 0);
			this.pointsPanel.Name = "pointsPanel";
			this.pointsPanel.Size = new System.Drawing.Size(220, 249);
			this.pointsPanel.TabIndex = 0;
			// 
			// objectsListBox
			//
			this.objectsListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.objectsListBox.IndexColumnVisible = true;
			this.objectsListBox.Location = new System.Drawing.Point(3, 23);
			this.objectsListBox.Name = "objectsListBox";
			this.objectsListBox.Size = new System.Drawing.Size(211, 185);
			this.objectsListBox.TabIndex = 1;
			// 
			// label
			// 
			this.label.Location = new System.Drawing.Point(5, 4);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(100, 18);
			this.label.TabIndex = 0;
			this.label.Text = "Selected Points:";
			// 
			// removeInstanceButton
			// 
			this.removeInstanceButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.del_image;
			this.removeInstanceButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.removeInstanceButton.Enabled = false;
			this.removeInstanceButton.Location = new System.Drawing.Point(5, 213);
			this.removeInstanceButton.Name = "removeInstanceButton";
			this.removeInstanceButton.Size = new System.Drawing.Size(24, 24);
			this.removeInstanceButton.TabIndex = 5;
			//
			// changeInstanceClassButton
			//
			this.changeInstanceClassButton.BackgroundImage = global::TallaRo.Data.Dialogs.Properties.Resources.label_classes;
			this.changeInstanceClassButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.changeInstanceClassButton.Enabled = false;
			this.changeInstanceClassButton.Location = new System.Drawing.Point(31, 213);
			this.changeInstanceClassButton.Name = "changeInstanceClassButton";
			this.changeInstanceClassButton.Size = new System.Drawing.Size(24, 24);
			this.changeInstanceClassButton.TabIndex = 6;
			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.mapPanel);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(212, 594);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Results";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// mapPanel
			//
			this.mapPanel.Controls.Add(this.helpBox);
			this.mapPanel.Controls.Add(this.predictionsGrid);
			this.mapPanel.Controls.Add(this.mapLabel);
			this.mapPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mapPanel.Location = new System.Drawing.Point(3, 3);
			this.mapPanel.Name = "mapPanel";
			this.mapPanel.Size = new System.Drawing.Size(206, 588);
			this.mapPanel.TabIndex = 9;
			// 
			// helpBox
			// 
			this.helpBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.helpBox.Image = global::TallaRo.Data.Dialogs.Properties.Resources.help_16px;
			this.helpBox.Location = new System.Drawing.Point(182, 4);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(16, 16);
			this.helpBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.helpBox.TabIndex = 9;
			this.helpBox.TabStop = false;
			// 
			// predictionsGrid
			//
			this.predictionsGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.predictionsGrid.Enabled = false;
			this.predictionsGrid.Location = new System.Drawing.Point(3, 27);
			this.predictionsGrid.Name = "predictionsGrid";
			this.predictionsGrid.Size = new System.Drawing.Size(198, 262);
			this.predictionsGrid.TabIndex = 3;
			// 
			// mapLabel
			// 
			this.mapLabel.Location = new System.Drawing.Point(3, 6);
			this.mapLabel.Name = "mapLabel";
			this.mapLabel.Size = new System.Drawing.Size(143, 18);
			this.mapLabel.TabIndex = 8;
			this.mapLabel.Text = "Training Average Precision:";
			// 
			// PointLocalizationEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Name = "PointLocalizationEditor";
			this.Size = new System.Drawing.Size(1242, 690);
			this.toolsContainer.ContentPanel.ResumeLayout(false);
			this.toolsContainer.ResumeLayout(false);
			this.toolsContainer.PerformLayout();
			this.toolsPanel.ResumeLayout(false);
			this.canvasHolder.ResumeLayout(false);
			this.leftPanel.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.pointsPanel.ResumeLayout(false);
			this.pointsPanel.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.mapPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.helpBox)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The explicit interface members pass through to the base class.
		/// </summary>
		Color ISamplesEditor.LayerColor
		{
			get { return base.LayerColor; }
			set { base.LayerColor = value; }
		}

		void ISamplesEditor.Invalidate()
		{
			base.Invalidate();
		}

		bool ISamplesEditor.Focus()
		{
			return base.Focus();
		}

		/// <summary>
		/// Canvas tool that adds a point where the left button is released on the Work tab; Escape
		/// returns to the default tool.
		/// </summary>
		private class PointCreatorTool : ToolBase
		{
			private readonly PointLocalizationEditor editor;
			private bool wasButtonDown = false;

			public PointCreatorTool(ViewPanel viewPanel, PointLocalizationEditor editor)
				: base(viewPanel)
			{
				this.editor = editor;
				this.defaultCursor = Cursors.Cross;
			}

			public override string Description
			{
				get
				{
					return Translator.Tr("Adds a new point to the training set.");
				}
			}

			public override string Name
			{
				get
				{
					return Translator.Tr("Shape Tool");
				}
			}

			protected override void Dispose(bool disposing)
			{
			}

			public override bool OnMouseDown(MouseEventArgs e)
			{
				this.wasButtonDown = true;
				return base.OnMouseDown(e);
			}

			/// <summary>
			/// wasButtonDown makes sure only a release that follows a press seen by this tool adds
			/// a point. Coordinates are truncated, so a native point of (12.7, 3.2) becomes (12,
			/// 3).
			/// </summary>
			public override bool OnMouseUp(MouseEventArgs e)
			{
				if(!wasButtonDown)
				{
					return base.OnMouseUp(e);
				}

				this.wasButtonDown = false;
				if(e.Button != MouseButtons.Left)
				{
					return base.OnMouseUp(e);
				}

				if(editor.CurrentTab != Tab.Work)
				{
					return base.OnMouseUp(e);
				}
				var point = editor.canvas.GetNativePoint(e.Location);
				editor.AddPoint(Point.Truncate(point));
				return base.OnMouseUp(e);
			}

			public override void OnKeyUp(KeyEventArgs e)
			{
				if(e.KeyCode == Keys.Escape)
				{
					e.Handled = true;
					editor.ResetToolToDefault();
					return;
				}
				base.OnKeyUp(e);
			}

		}

		/// <summary>
		/// Canvas tool that highlights the point under the cursor and removes it on a left-button
		/// release on the Work tab; Escape returns to the default tool.
		/// </summary>
		private class PointRemoveTool : ToolBase
		{
			private readonly PointLocalizationEditor editor;
			private bool wasButtonDown = false;

			public PointRemoveTool(ViewPanel viewPanel, PointLocalizationEditor editor)
				: base(viewPanel)
			{
				this.editor = editor;
				this.defaultCursor = Cursors.Cross;
			}

			public override string Description
			{
				get
				{
					return Translator.Tr("Removes point from the image.");
				}
			}

			public override string Name
			{
				get
				{
					return Translator.Tr("Eraser");
				}
			}

			protected override void Dispose(bool disposing)
			{
			}
			/// <summary>
			/// The first shape that contains the cursor becomes HoveredPoint. When nothing is hit,
			/// any earlier hover is cleared, with a redraw so the red outline goes away.
			/// </summary>
			public override bool OnMouseMove(MouseEventArgs e)
			{
				foreach(LocationWithClass location in editor.shapesManager.Shapes.OfType<LocationWithClass>())
				{
					PointF point = editor.canvas.GetNativePoint(e.Location);
					if(location.ContainsPoint(point))
					{
						editor.HoveredPoint = location;
						editor.canvas.Invalidate();
						return true;
					}
				}
				if(editor.HoveredPoint != null)
				{
					editor.HoveredPoint = null;
					editor.canvas.Invalidate();
				}

				return base.OnMouseMove(e);
			}

			public override bool OnMouseDown(MouseEventArgs e)
			{
				this.wasButtonDown = true;
				return base.OnMouseDown(e);
			}

			public override bool OnMouseUp(MouseEventArgs e)
			{
				if(!wasButtonDown)
				{
					return base.OnMouseUp(e);
				}

				this.wasButtonDown = false;

				if(e.Button != MouseButtons.Left)
				{
					return base.OnMouseUp(e);
				}

				if(editor.CurrentTab != Tab.Work)
				{
					return base.OnMouseUp(e);
				}

				bool toInvalidate = false;
				foreach(LocationWithClass location in editor.shapesManager.Shapes.OfType<LocationWithClass>())
				{
					PointF point = editor.canvas.GetNativePoint(e.Location);
					if(location.ContainsPoint(point))
					{
						editor.OnRemoveSelectedObjectRequested(location.LocationObject);
						toInvalidate = true;
						break;
					}
				}

				// After a removal the hover is cleared, so the removed shape is no longer held as
				// HoveredPoint.
				if(toInvalidate)
				{
					editor.HoveredPoint = null;
				}

				return base.OnMouseUp(e);
			}

			public override void OnKeyUp(KeyEventArgs e)
			{
				if(e.KeyCode == Keys.Escape)
				{
					e.Handled = true;
					editor.ResetToolToDefault();
					return;
				}
				base.OnKeyUp(e);
			}
		}

		/// <summary>
		/// Joint modifier that contributes no tool strip items.
		/// </summary>
		private class JointModiferWithoutTools : JointsModifier
		{
			public JointModiferWithoutTools(IDisplay display, ShapesManager shapesManager)
				: base(display, shapesManager)
			{

			}

			public override IEnumerable<ToolStripItem> GetToolStripItems()
			{
				yield break;
			}
		}

		/// <summary>
		/// Handles property changes made through the joint modifier's context menu the same way as
		/// a committed drag.
		/// </summary>
		private void tx(object sender, EventArgs args)
		{
			ChangeCommitted();
		}

		/// <summary>
		/// Edit tool for points. Delete requests removal of the current selection, the A key is
		/// swallowed, and every other key goes to the base class.
		/// </summary>
		private class CustomRemoveShapeModifier : ShapeModifierTool
		{
			private readonly PointLocalizationEditor editor;
			public Action ChangeCommitted;

			public CustomRemoveShapeModifier(IDisplay display, ShapesManager shapesManager, ICollection<IShapeModifier> supportedModifiers, PointLocalizationEditor editor)
				: base(display, shapesManager, supportedModifiers)
			{
				this.editor = editor;
			}

			public override void OnKeyDown(KeyEventArgs e)
			{
				switch(e.KeyData)
				{
					case Keys.Delete:
						editor.OnRemoveSelectedObjectRequested(null);
						e.Handled = true;
						break;
					case Keys.A:
						break;
					default:
						base.OnKeyDown(e);
						break;
				}
			}

			/// <summary>
			/// Returns only the current modifier's context items, with the point converted to shape
			/// space; the separator flag is not used.
			/// </summary>
			public override IEnumerable<ToolStripItem> GetContextMenuItems(Point location)
			{
				List<ToolStripItem> result = new List<ToolStripItem>();
				bool addSeparator = false;
				if(CurrentModifier != null)
				{
					result.AddRange(CurrentModifier.GetContextMenuItems(display.ViewToShapeSpace(location), ref addSeparator));
				}

				foreach(var item in result)
				{
					yield return item;
				}
			}

			/// <summary>
			/// The ChangeCommitted callback runs only when the base class reports that it handled
			/// the release; PrepareTools sets it to the editor's ChangeCommitted.
			/// </summary>
			public override bool OnMouseUp(MouseEventArgs e)
			{
				var b = base.OnMouseUp(e);
				if(b)
				{
					var c = ChangeCommitted;
					if(c != null)
					{
						c();
					}
				}
				return b;
			}
		}

		/// <summary>
		/// Canvas point that carries its training class and LocationObject, and draws a circle
		/// whose size depends on the editor's feature settings.
		/// </summary>
		internal class LocationWithClass : TallaRo.Shapes.Location
		{
			[Browsable(false)]
			protected TrainingClass Class
			{
				get;
				
				
				set;
			}

			[Browsable(false)]
			public LocationObject LocationObject
			{
				get;
			}

			[Browsable(false)]
			protected PointLocalizationEditor Parent
			{
				get;
				
				
				set;
			}

			[Browsable(false)]
			public BravaRex.Location InitialPosition
			{
				get;
				
				
				set;
			}

			public LocationWithClass(ViewPanel canvas, BravaRex.Location location, TrainingClass @class,
									 LocationObject point, PointLocalizationEditor parent)
				: this(canvas, new Point(location.X, location.Y), @class, point, parent)
			{
				this.InitialPosition = location;
			}

			public LocationWithClass(ViewPanel canvas, Point location, TrainingClass @class, LocationObject locationObject, PointLocalizationEditor parent)
				: base(canvas)
			{
				this.Class = @class;
				this.LocationObject = locationObject;
				X = location.X;
				Y = location.Y;
				this.Parent = parent;
			}

			/// <summary>
			/// Draws in control coordinates: the transform is reset, and the old transform and
			/// smoothing are restored in finally before base.Paint. Nothing at all is drawn when
			/// the point is hidden or has no class.
			/// </summary>
			public override void Paint(PaintEventArgs e)
			{
				if(Hidden || Class == null)
				{
					return;
				}

				// The circle spans FeatureSize times 2^Downsample image units. With FeatureSize 8
				// and Downsample 2 that is 32, a radius of 16. With FeatureSize 5 and Downsample
				// 0, integer division gives a radius of 2.
				var highlightSize = (int)(Parent.FeatureSize * Math.Pow(2, Parent.Downsample)) / 2;
				var topLeft = ((ViewPanel)Display).ShapeToControl(X - highlightSize, Y - highlightSize);
				var bottomRight = ((ViewPanel)Display).ShapeToControl(X + highlightSize, Y + highlightSize);
				var width = bottomRight.X - topLeft.X;
				var height = bottomRight.Y - topLeft.Y;

				// The circle is not drawn when it would exceed 10000 control pixels in either
				// direction.
				var tooLarge = width > 10000 || height > 10000;
				var highlightRect = new RectangleF(topLeft, new SizeF(width, height));

				var color = Class?.AsColor ?? Color.Red;

				var oldTransform = e.Graphics.Transform;
				var oldSmoothing = e.Graphics.SmoothingMode;
				try
				{
					e.Graphics.ResetTransform();
					e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
					// A selected point also gets a translucent fill in its class color, at alpha
					// 120.
					if(Selected)
					{
						using(var brush = new SolidBrush(Color.FromArgb(120, color)))
						{
							if(!tooLarge)
							{
								e.Graphics.FillEllipse(brush, highlightRect);
							}
						}
					}

					// Frozen points get a gray outline, and the hovered point under the remove
					// tool gets a red one; hover wins when both apply.
					var oldColor = color;
					if(Frozen)
					{
						color = Color.Gray;
					}
					if(Parent.HoveredPoint == this)
					{
						color = Color.Red;
					}
					using(var pen = new Pen(color, 2))
					{
						if(!tooLarge)
						{
							e.Graphics.DrawEllipse(pen, highlightRect);
						}
					}
					color = oldColor;
				}
				finally
				{
					e.Graphics.SmoothingMode = oldSmoothing;
					e.Graphics.Transform = oldTransform;
				}
				base.Paint(e);
			}
		}

		/// <summary>
		/// Frozen predicted point drawn as a 16-pixel cross with its score as a percentage.
		/// </summary>
		internal class ResultLocationWithClass : LocationWithClass
		{
			public ResultLocationWithClass(ViewPanel canvas, BravaRex.Location location, TrainingClass @class,
										   LocationObject point, PointLocalizationEditor parent)
				: base(canvas, location, @class, point, parent)
			{
				this.Frozen = true;
			}

			public override void Paint(PaintEventArgs e)
			{
				if(Hidden || Class == null)
				{
					return;
				}

				var oldTransform = e.Graphics.Transform;
				e.Graphics.ResetTransform();
				var color = Class?.AsColor ?? Color.Red;
				try
				{
					var point = Parent.canvas.ShapeToControl(X, Y);

					using(var pen = new Pen(color, 3))
					{
						e.Graphics.DrawLine(pen, point.X - 8, point.Y, point.X + 8, point.Y);
						e.Graphics.DrawLine(pen, point.X, point.Y - 8, point.X, point.Y + 8);
					}

					// The score is scaled and formatted with one decimal place and the invariant
					// culture, so 0.8734 shows as "87.3%". The label sits on a translucent black
					// box centered 9 px below the cross.
					var scoreFloat = LocationObject.Score * 100.0f;
					var scoreString = scoreFloat.ToString("F1", CultureInfo.InvariantCulture) + "%";
					var scoreSize = e.Graphics.MeasureString(scoreString, DefaultFont);
					var scoreRectangle = new RectangleF(
						point.X - scoreSize.Width / 2,
						point.Y + 9,
						scoreSize.Width,
						scoreSize.Height);
					using(var backgroundBrush = new SolidBrush(Color.FromArgb(110, Color.Black)))
					using(var stringFormat = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
					{
						e.Graphics.FillRectangle(backgroundBrush, scoreRectangle);
						e.Graphics.DrawString(scoreString,
											  DefaultFont,
											  Brushes.White,
											  scoreRectangle,
											  stringFormat);
					}
				}
				finally
				{
					e.Graphics.Transform = oldTransform;
				}
			}
		}

		/// <summary>
		/// Grays out the help icon when it is disabled by painting half-transparent control color
		/// (alpha 128) over it.
		/// </summary>
		private void ty(object sender, PaintEventArgs args)
		{
			if(this.helpBox.Enabled)
			{
				return;
			}

			using(var brush = new SolidBrush(Color.FromArgb(128, SystemColors.Control)))
			{
				args.Graphics.FillRectangle(brush, 0, 0, helpBox.Width, helpBox.Height);
			}
		}
	}
}
