/*
 * Extends the shared elements-presenter control for deep-learning training images. It adds import
 * and export drop-downs whose contents depend on the TrainingMode assigned to Mode, a top strip
 * with a missing-images link, and a menu of extra constraints beside the filter combo box. The
 * control does not change elements itself: it raises events such as class change, set-type change,
 * export, import, path replacement and filter change for the owner to handle, then refreshes
 * through UpdateContents and Invalidate. The nested ViewElement classes draw the tiles,
 * DeepLearningViewElementFactory chooses one per TrainingMode, and tiles call back into this
 * control through grandparentDL.
 */
#region using
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Controls;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using Label = ElementsPresenterControl.Label;
using WelreVio.Controls;
using TallaRo.Data.Dialogs.Properties;
using ContextMenuStrip = WelreVio.Controls.ContextMenuStrip;
using LinkLabel = WelreVio.Controls.LinkLabel;
using ToolStripMenuItem = System.Windows.Forms.ToolStripMenuItem;
using Cursors = TallaRo.Studio.Cursors;
using ZENLEVIO.Common;
#endregion

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Selection and filtering state come from the base SelectionManager. The public events,
    /// SelectedElements, Classes, HasValidationSet and Mode form the contract with the owning
    /// dialog.
    /// </summary>
    public class ElementsPresenterControl_DL : ElementsPresenterControl
    {
        #region public
        /// <summary>
        /// The first eight events start with an empty handler, so they are not null even with no
        /// subscriber. ExportSelected, ExportAll, Item_Click and addImagesAndMark_Supervised_Click
        /// rely on this and raise them with a plain Invoke.
        /// </summary>
        public event Action<List<TrainingElement>, TrainingClass> ElementClassChangeRequested = (a, b) => { };
        public event Action<List<TrainingElement>, TypeOfSet> ElementTypeOfSetChangeRequested = (a, b) => { };
        public event Action<TrainingClass> OpenAddImagesDialogAndMarkRequested = (a) => { };
        public event Action OpenAddImagesAndMasksDialogRequested = () => { };
        public event Action<List<TrainingElement>> ExportImagesAndMasksRequested = (a) => { };
        public event Action ImportDataFromFiles = (() => { });
        public event Action ImportDataFromFiles2 = (() => { });
        public event Action ExportToZillin = (() => { });
        /// <summary>
        /// These three events have no initializer and stay null until something subscribes, so
        /// every raise uses ?.Invoke. A handler of AdditionalFiltersRequested fills the empty list
        /// it receives, and ShowAdditionalFilters builds its menu from that list.
        /// </summary>
        public event Action<List<AdditionalFilter>> AdditionalFiltersRequested;
        /// <summary>
        /// Raised with the same list object the request handler filled, after each filter's State
        /// has been rewritten from the menu check marks.
        /// </summary>
        public event Action<List<AdditionalFilter>> AdditionalFiltersChanged;
        public event Action ReplaceMultipleImagesPathsRequested;

        /// <summary>
        /// Builds a new list on every read and drops any selected element that is not a
        /// TrainingElement. A caller that keeps the list sees the selection as it was when the
        /// property was read.
        /// </summary>
        public List<TrainingElement> SelectedElements
        {
            get { return SelectionManager.SelectedElements.OfType<TrainingElement>().ToList(); }
        }

        /// <summary>
        /// Decides whether Validation is part of the set-type cycle on a tile's badge click and
        /// whether tiles offer "Move to Validation Set".
        /// </summary>
        public bool HasValidationSet { get; set; }
        private TrainingMode mode;
        #endregion

        public ElementsPresenterControl_DL()
        {
            // Both sizes pass through HighDPIHelper.Rescale before they reach the presenter, as
            // most pixel sizes here do.
            elementsPresenter.SetCustomLineHeight(HighDPIHelper.Rescale(125), HighDPIHelper.Rescale(72));

            // Space toggles the actual class of the selection, but only in the two unsupervised
            // modes; in other modes the key does nothing here.
            elementsPresenter.SpacePressed += delegate
            {
                if (Mode == TrainingMode.Unsupervised || Mode == TrainingMode.Unsupervised2)
                {
                    if (SelectedElements.Any())
                    {
                        // The first selected element decides the direction for the whole
                        // selection. For example, with the first element TrueClass and the rest of
                        // another class, toPos is false and every selected element is set to
                        // FromBool(false).
                        bool toPos = !(SelectedElements.First().ActualClass == TrainingClass.TrueClass);
                        SetActualClassForSelected(TrainingClass.FromBool(toPos));
                    }
                }
            };
            addImagesAndMarkButton.Image = Resources.addAndMark;
            exportToZillin.Image = Resources.export2;
            exportToZillin.Text = Translator.Tr("Export to Zillin...");
            // The menu items only raise events; the owner does the import or export work.
            exportToZillin.Click += delegate (object s, EventArgs a) { ExportToZillin?.Invoke(); };
            exportImagesAndMasksButton.Image = Resources.exportAll;

            // Icon and text set here are replaced in Classification mode by the Mode setter, which
            // gives the item a different image and an "Import objects from files" caption.
            importDataFromFilesButton.Image = DeepLearning.Properties.Resources.importAll;
            importDataFromFilesButton.Click += delegate (object s, EventArgs a) { ImportDataFromFiles?.Invoke(); };
            importDataFromFilesButton.Text = Translator.Tr("Import images and points from CSV file") + "...";

            importFromZillin.Image = Resources.import2;
            importFromZillin.Click += delegate (object s, EventArgs a) { ImportDataFromFiles2?.Invoke(); };
            importFromZillin.Text = Translator.Tr("Import from Zillin...");

            // The shared classes menu sends the picked class to the whole current selection.
            // Classification tiles open this same menu from their class selector and their "Set
            // class" submenu.
            classesMenu.ClassSelected += SetActualClassForSelected;

            // Adds one item per TypeOfSet value, captioned with the enum name.
            foreach (var enumValue in typeof(TypeOfSet).GetEnumValues())
            {
                ToolStripMenuItem item = new ToolStripMenuItem(enumValue.ToString());
                // Each iteration captures its own enumValue, so each item sends its own set type.
                // SelectedElements is read when the item is clicked, not when it is built.
                item.Click += delegate (object o, EventArgs args) { SetTypeOfSetForSelected(SelectedElements, (TypeOfSet)enumValue); };
                typeOfSetMenu.Items.Add(item);
            }

            // The warning strip has to exist before MissingImagePanelVisible is read or written,
            // because that property uses missingImagesPanel without a null check.
            CreateMissingImagesInfoPanel();

            // The filter button is built in code instead of a field initializer so it can be
            // placed in toolStrip2's table layout below.
            additionalFiltersButton = new ToolStripButton();
            additionalFiltersButton.Image = Resources.find;
            additionalFiltersButton.AutoSize = false;
            additionalFiltersButton.Dock = DockStyle.Fill;
            additionalFiltersButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            additionalFiltersButton.Width = HighDPIHelper.Rescale(23);
            additionalFiltersButton.Height = HighDPIHelper.Rescale(23);
            additionalFiltersButton.ToolTipText =
                Translator.Tr("Apply additional constrains to already selected filter.");
            additionalFiltersButton.Click += delegate (object sender, EventArgs args)
            {
                ShowAdditionalFilters();
            };

            // Puts toolStrip2 into a one-row, three-column table: the label and the button size to
            // their content, and the combo box in the percent column takes the rest of the width.
            // Layout is suspended while the cells are assigned.
            toolStrip2.SuspendLayout();
            toolStrip2.Items.Add(additionalFiltersButton);

            toolStrip2.LayoutStyle = ToolStripLayoutStyle.Table;
            TableLayoutSettings settings = (TableLayoutSettings)toolStrip2.LayoutSettings;
            settings.RowCount = 1;
            settings.ColumnCount = 3;
            settings.SetColumn(filterLabel, 0);
            settings.SetColumn(filterComboBox, 1);
            settings.SetColumn(additionalFiltersButton, 2);
            settings.SetRow(filterLabel, 0);
            settings.SetRow(filterComboBox, 0);
            settings.SetRow(additionalFiltersButton, 0);
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent));
            settings.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            // A 100 percent width for the only percent column means the combo box gets all the
            // space the two auto-sized columns leave.
            settings.ColumnStyles[1].Width = 100;

            // ResumeLayout(false) skips an immediate pass, and PerformLayout then applies the new
            // table once.
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
        }

        #region components

        /// <summary>
        /// These items are created once and reused. The Mode setter decides which drop-down each
        /// one joins and sets its text.
        /// </summary>
        private readonly ToolStripMenuItem addImagesAndMarkButton = new ToolStripMenuItem();
        private readonly ToolStripMenuItem exportImagesAndMasksButton = new ToolStripMenuItem();
        private readonly ToolStripMenuItem exportToZillin = new ToolStripMenuItem();
        private readonly ToolStripMenuItem importDataFromFilesButton = new ToolStripMenuItem();
        private readonly ToolStripMenuItem importFromZillin = new ToolStripMenuItem();
        private readonly ToolStripDropDownButton importButton = new ToolStripDropDownButton();
        private readonly ToolStripDropDownButton exportButton = new ToolStripDropDownButton();
        /// <summary>
        /// One classes menu is shared by all Classification tiles. Each tile refreshes it with
        /// UpdateContent before showing it, and Dispose releases it.
        /// </summary>
        private readonly ClassesMenu classesMenu = new ClassesMenu();
        /// <summary>
        /// Holds one item per TypeOfSet value, filled in the constructor.
        /// </summary>
        private readonly ContextMenuStrip typeOfSetMenu = new ContextMenuStrip();

        private Panel missingImagesPanel;
        private FlowLayoutPanel missingImagesFlowPanel;
        private LinkLabel missingImagesLabel;
        private PictureBox missingImagesPictureBox;

        /// <summary>
        /// Hidden from the designer. It must be non-null before the import drop-down opens in the
        /// modes that list classes, because AddImagesAndMarkButton_DropDownOpening loops over it
        /// without a check. Classification tiles read it when their class selector is clicked.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<TrainingClass> Classes { get; set; }

        /// <summary>
        /// Passes through to the filter button's Enabled flag, so turning it off also blocks
        /// ShowAdditionalFilters from that button.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DefaultValue(TrainingMode.NotSet)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AdditionalFiltersEnabled
        {
            get { return additionalFiltersButton.Enabled; }
            set { additionalFiltersButton.Enabled = value; }
        }

        /// <summary>
        /// Gets the list captured when a tile's context menu was built, SelectedElements from the
        /// type-of-set menu, or null from a tile's badge click, and passes it to the handler
        /// unchanged. The control then refreshes so the badges show the new sets.
        /// </summary>
        private void SetTypeOfSetForSelected(List<TrainingElement> elements, TypeOfSet typeOfSet)
        {
            ElementTypeOfSetChangeRequested?.Invoke(elements, typeOfSet);
            UpdateContents();
            Invalidate();
        }

        /// <summary>
        /// Used by classesMenu.ClassSelected, so a class picked in the shared menu applies to
        /// everything selected at that moment.
        /// </summary>
        private void SetActualClassForSelected(TrainingClass newClass)
        {
            SetActualClass(SelectedElements, newClass);
        }

        /// <summary>
        /// Same raise-then-refresh order as SetTypeOfSetForSelected. The unsupervised tile's check
        /// box passes null for elements.
        /// </summary>
        private void SetActualClass(List<TrainingElement> elements, TrainingClass newClass)
        {
            ElementClassChangeRequested?.Invoke(elements, newClass);
            UpdateContents();
            Invalidate();
        }

        /// <summary>
        /// Exports only the TrainingElements currently selected.
        /// </summary>
        private void ExportSelected()
        {
            ExportImagesAndMasksRequested.Invoke(SelectedElements);
        }

        /// <summary>
        /// Exports what the current filter shows, not the whole collection.
        /// </summary>
        private void ExportAll()
        {
            ExportImagesAndMasksRequested.Invoke(SelectionManager.FilteredElements.OfType<TrainingElement>().ToList());
        }

        /// <summary>
        /// Rebuilds the class list under "Add images and mark" every time the import drop-down
        /// opens.
        /// </summary>
        private void InitImagesAndMarkButton()
        {
            importButton.DropDownOpening += AddImagesAndMarkButton_DropDownOpening;
        }

        /// <summary>
        /// Builds a fresh ClassStripMenuItem for each entry in Classes on every opening, so classes
        /// added or renamed since the last opening appear without extra wiring.
        /// </summary>
        private void AddImagesAndMarkButton_DropDownOpening(object sender, EventArgs e)
        {
            // Old items are being discarded, so their images are disposed and detached first to
            // release the bitmap resources before the items are cleared.
            foreach (ToolStripItem item in addImagesAndMarkButton.DropDownItems)
            {
                item.Image?.Dispose();
                item.Image = null;
            }

            addImagesAndMarkButton.DropDownItems.Clear();

            foreach (var trainingClass in Classes)
            {
                var item = new ClassStripMenuItem(trainingClass);
                item.Click += Item_Click;
                addImagesAndMarkButton.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Ignores senders that are not ClassStripMenuItem. Otherwise it asks the owner to open the
        /// add-images dialog pre-marked with that item's class, then refreshes the list.
        /// </summary>
        private void Item_Click(object sender, EventArgs e)
        {
            if (!(sender is ClassStripMenuItem menuItem))
            {
                return;
            }
            OpenAddImagesDialogAndMarkRequested.Invoke(menuItem.Class);
            UpdateContents();
        }

        /// <summary>
        /// Supervised mode has no class submenu: the item itself opens the images-and-masks dialog.
        /// </summary>
        private void addImagesAndMark_Supervised_Click(object sender, EventArgs args)
        {
            OpenAddImagesAndMasksDialogRequested.Invoke();
            UpdateContents();
        }

        /// <summary>
        /// Export items are enabled only while the filter shows at least one element. A null
        /// SelectionManager disables them instead of throwing.
        /// </summary>
        public override void UpdateContents()
        {
            base.UpdateContents();
            exportImagesAndMasksButton.Enabled = SelectionManager?.FilteredElements.Any() ?? false;
            exportToZillin.Enabled = SelectionManager?.FilteredElements.Any() ?? false;
        }

        /// <summary>
        /// Set by InitExportMenuItems and read by ExportImagesAndMasksButton_DropDownOpening to
        /// enable or disable them.
        /// </summary>
        private ToolStripMenuItem exportItem;
        private ToolStripMenuItem exportAllItem;

        /// <summary>
        /// Adds "Export" for the selection and "Export All" for the filtered elements under the
        /// given item, and enables them each time it opens.
        /// </summary>
        private void InitExportMenuItems(ToolStripMenuItem menuItem)
        {
            exportItem = new ToolStripMenuItem(Translator.Tr("Export") + "...");
            exportItem.Click += (o, eventArgs) => ExportSelected();
            menuItem.DropDownItems.Add(exportItem);
            exportAllItem = new ToolStripMenuItem(Translator.Tr("Export All") + "...");
            exportAllItem.Click += (o, eventArgs) => ExportAll();
            menuItem.DropDownItems.Add(exportAllItem);
            menuItem.DropDownOpening += ExportImagesAndMasksButton_DropDownOpening;
        }

        /// <summary>
        /// For example, with ten filtered elements and none selected, Export All is enabled and
        /// Export is disabled. A null SelectionManager disables both.
        /// </summary>
        private void ExportImagesAndMasksButton_DropDownOpening(object sender, EventArgs e)
        {
            exportAllItem.Enabled = SelectionManager?.FilteredElements.Any() ?? false;
            exportItem.Enabled = SelectionManager?.SelectedElements.Any() ?? false;
        }

        #endregion

        #region mode change

        /// <summary>
        /// Setting the mode does all the menu wiring; nothing else here puts items into
        /// importButton or exportButton. Set it once the control exists, before the user opens
        /// those drop-downs.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DefaultValue(TrainingMode.NotSet)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TrainingMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;

                InsertCustomToolStripItem(1, exportButton);
                exportButton.Image = Resources.export2;
                InsertCustomToolStripItem(1, importButton);
                importButton.Image = Resources.import2;
                importButton.ToolTipText = Translator.Tr("Import...");
                exportButton.ToolTipText = Translator.Tr("Export...");
                importButton.Text = Translator.Tr("Import");
                exportButton.Text = Translator.Tr("Export");
                // The two unsupervised modes and Classification get the per-class "Add images and
                // mark" submenu, image export and importFromZillin. Classification also gets the
                // "Import objects from files" item.
                if (mode == TrainingMode.Unsupervised || mode == TrainingMode.Unsupervised2 || mode == TrainingMode.Classification)
                {
                    InitImagesAndMarkButton();
                    addImagesAndMarkButton.Text = Translator.Tr("Add images and mark") + "...";
                    importButton.DropDownItems.Add(addImagesAndMarkButton);

                    InitExportMenuItems(exportImagesAndMasksButton);
                    exportImagesAndMasksButton.Text = Translator.Tr("Export images...");
                    exportButton.DropDownItems.Add(exportImagesAndMasksButton);

                    // Only Classification replaces the icon and caption set in the constructor
                    // with the object-import ones.
                    if (mode == TrainingMode.Classification)
                    {
                        importDataFromFilesButton.Image = Resources.importAll;
                        importDataFromFilesButton.Text =
                            Translator.Tr("Import objects from files...");
                        importButton.DropDownItems.Add(importDataFromFilesButton);
                    }

                    importButton.DropDownItems.Add(importFromZillin);
                }

                else if (mode == TrainingMode.Supervised)
                {
                    // Supervised wires a direct Click on addImagesAndMarkButton instead of the
                    // drop-down rebuild, so no class is chosen and the images-and-masks dialog
                    // opens.
                    addImagesAndMarkButton.Click += addImagesAndMark_Supervised_Click;
                    addImagesAndMarkButton.Text = Translator.Tr("Add images and masks") + "...";
                    importButton.DropDownItems.Add(addImagesAndMarkButton);
                    importButton.DropDownItems.Add(importFromZillin);

                    InitExportMenuItems(exportImagesAndMasksButton);
                    exportImagesAndMasksButton.Text = Translator.Tr("Export images and masks...");
                    exportButton.DropDownItems.Add(exportImagesAndMasksButton);
                }
                else if (mode == TrainingMode.InstanceSegmentation)
                {
                    InitExportMenuItems(exportImagesAndMasksButton);
                    exportImagesAndMasksButton.Text = Translator.Tr("Export images and masks...");
                    exportButton.DropDownItems.Add(exportImagesAndMasksButton);

                    importButton.DropDownItems.Add(importFromZillin);
                }
                else if (mode == TrainingMode.PointLocalization)
                {
                    // PointLocalization exports to CSV and imports through
                    // importDataFromFilesButton, which keeps the CSV caption set in the
                    // constructor.
                    InitExportMenuItems(exportImagesAndMasksButton);
                    exportImagesAndMasksButton.Text = Translator.Tr("Export images and points to the CSV file") + "...";
                    addImagesAndMarkButton.Text = Translator.Tr("Add images and points...");
                    exportButton.DropDownItems.Add(exportImagesAndMasksButton);

                    importButton.DropDownItems.Add(importDataFromFilesButton);
                    importButton.DropDownItems.Add(importFromZillin);
                }
                else if (mode == TrainingMode.ObjectLocalization)
                {
                    InitExportMenuItems(exportImagesAndMasksButton);

                    importButton.DropDownItems.Add(importFromZillin);
                }
                // Runs for every mode, including NotSet, so exportToZillin is always in the export
                // drop-down after Mode is set.
                exportButton.DropDownItems.Add(exportToZillin);

            }
        }
        #endregion

        #region image grabber
        /// <summary>
        /// Passes through to the warning strip created in the constructor, which starts visible.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MissingImagePanelVisible
        {
            get
            {
                return missingImagesPanel.Visible;
            }
            set
            {
                missingImagesPanel.Visible = value;
            }
        }

        /// <summary>
        /// Builds the top strip: a warning icon and a "Fix missing images" link in a flow panel,
        /// docked at the top of the tool strip container's content area.
        /// </summary>
        private void CreateMissingImagesInfoPanel()
        {
            missingImagesPanel = new Panel();
            missingImagesFlowPanel = new FlowLayoutPanel();
            missingImagesPictureBox = new PictureBox();

            // Layout is suspended on both panels while children and sizes are set, then resumed in
            // reverse order so one pass arranges everything.
            this.missingImagesPanel.SuspendLayout();
            this.missingImagesFlowPanel.SuspendLayout();

            this.missingImagesPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.missingImagesPanel.Height = HighDPIHelper.Rescale(22);
            this.missingImagesPanel.Visible = true;

            this.missingImagesFlowPanel.Size = HighDPIHelper.Rescale(new Size(100, 20));
            this.missingImagesFlowPanel.Dock = DockStyle.Fill;
            this.missingImagesFlowPanel.Margin = Padding.Empty;
            this.missingImagesFlowPanel.Padding = Padding.Empty;
            this.missingImagesFlowPanel.FlowDirection = FlowDirection.LeftToRight;
            // No wrapping keeps the icon and link on one row. With AutoEllipsis the link text is
            // cut with an ellipsis rather than pushed to a second line in the 22-pixel-high strip.
            this.missingImagesFlowPanel.WrapContents = false;

            this.missingImagesLabel = new LinkLabel();
            this.missingImagesLabel.Text = Translator.Tr("Fix missing images") + "...";
            this.missingImagesLabel.AutoEllipsis = true;
            this.missingImagesLabel.AutoSize = true;
            this.missingImagesLabel.TextAlign = ContentAlignment.MiddleRight;
            this.missingImagesLabel.MinimumSize = new Size(0, 22);
            this.missingImagesLabel.Padding = Padding.Empty;
            this.missingImagesLabel.Margin = Padding.Empty;
            // Clicking the link raises ReplaceMultipleImagesPathsRequested for the owner to
            // handle.
            this.missingImagesLabel.Click += MissingImagesLabelOnClick;

            this.missingImagesPictureBox.Image = TallaRo.Data.Dialogs.Properties.Resources.warning_48px;
            this.missingImagesPictureBox.Size = new Size(16, 16);
            this.missingImagesPictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            this.missingImagesFlowPanel.Controls.Add(this.missingImagesPictureBox);
            this.missingImagesFlowPanel.Controls.Add(this.missingImagesLabel);

            this.missingImagesPanel.Controls.Add(this.missingImagesFlowPanel);

            this.missingImagesFlowPanel.ResumeLayout();
            this.missingImagesPanel.ResumeLayout();

            this.missingImagesPanel.PerformLayout();

            // Docked at the top of the content panel, above the elements list.
            this.toolStripContainer.ContentPanel.Controls.Add(missingImagesPanel);
        }

        private void MissingImagesLabelOnClick(object sender, EventArgs e)
        {
            ReplaceMultipleImagesPathsRequested?.Invoke();
        }

        #endregion

        #region additional filters

        private ToolStripButton additionalFiltersButton;
        /// <summary>
        /// Created on the first ShowAdditionalFilters and reused afterwards; ClearAdditionalFilters
        /// does nothing while it is still null.
        /// </summary>
        private ContextMenuStrip additionalFiltersMenu;

        /// <summary>
        /// Rebuilds the filter menu on every show from a list the owner fills through
        /// AdditionalFiltersRequested. Check marks start from each filter's State, and the list is
        /// stored in the menu's Tag so UpdateAdditionalFilters can write the states back into the
        /// same objects.
        /// </summary>
        public void ShowAdditionalFilters()
        {
            // The Closing handler is attached only when the menu is created, so reusing the menu
            // does not stack duplicate handlers.
            if (additionalFiltersMenu == null)
            {
                additionalFiltersMenu = new ContextMenuStrip();
                additionalFiltersMenu.Closing += CancelOnMenuClosing;
            }

            additionalFiltersMenu.Items.Clear();
            List<AdditionalFilter> newTable = new List<AdditionalFilter>();
            // With no subscriber the list stays empty and the menu shows only "Clear all filters"
            // and a separator.
            AdditionalFiltersRequested?.Invoke(newTable);
            additionalFiltersMenu.Tag = newTable;
            // The clear item has no Tag, so UpdateAdditionalFilters skips it when it collects
            // states.
            additionalFiltersMenu.Items.Add(Translator.Tr("Clear all filters")).Click +=
                (sender, args) => ClearAdditionalFilters(true);
            additionalFiltersMenu.Items.Add(new ToolStripSeparator());

            foreach (AdditionalFilter filter in newTable)
            {
                // Only InclusiveList filters get a menu entry. Filters of other types stay in the
                // list with their State untouched and are still passed to
                // AdditionalFiltersChanged.
                if (filter.Type == FilterType.InclusiveList)
                {
                    ToolStripMenuItem newItem = (ToolStripMenuItem)additionalFiltersMenu.Items.Add(filter.Name);
                    // The filter name in Tag is the key UpdateAdditionalFilters uses to find the
                    // filter again. If two filters share a name, only the first one in the list
                    // receives the checked options.
                    newItem.Tag = filter.Name;
                    bool isStateSetAtInit = false;
                    // "Select all" and "Select none" have no Tag, which tells them apart from
                    // option items. The parent entry is checked only when at least one option
                    // exists.
                    newItem.DropDownItems.Add(Translator.Tr("Select all")).Click += (sender, args) =>
                    {
                        foreach (ToolStripMenuItem item in newItem.DropDownItems.OfType<ToolStripMenuItem>())
                        {
                            if (item.Tag != null)
                            {
                                item.Checked = true;
                                newItem.Checked = true;
                            }
                        }

                        UpdateAdditionalFilters(true);
                    };
                    // Unchecks every option and the parent entry, then publishes the empty states.
                    newItem.DropDownItems.Add(Translator.Tr("Select none")).Click += (sender, args) =>
                    {
                        foreach (ToolStripMenuItem item in newItem.DropDownItems.OfType<ToolStripMenuItem>())
                        {
                            if (item.Tag != null)
                            {
                                item.Checked = false;
                            }
                        }

                        newItem.Checked = false;
                        UpdateAdditionalFilters(true);
                    };
                    newItem.DropDownItems.Add(new ToolStripSeparator());

                    // Each option's text is also its Tag, and that string is what ends up in
                    // filter.State.
                    foreach (string option in filter.Options)
                    {
                        ToolStripMenuItem newSubItem = (ToolStripMenuItem)newItem.DropDownItems.Add(option);
                        newSubItem.Tag = option;
                        newSubItem.CheckOnClick = true;
                        // CheckOnClick has already flipped the option before this handler runs.
                        // The parent is checked when any sub-item is checked, and since Select all
                        // and Select none are never checked, that means any option is checked.
                        newSubItem.Click += (sender, args) =>
                        {
                            newItem.Checked = newItem.DropDownItems.OfType<ToolStripMenuItem>()
                                .Any(item => item.Checked);
                            UpdateAdditionalFilters(true);
                        };
                        // A null State leaves every option unchecked.
                        if (filter.State?.Contains(option) ?? false)
                        {
                            newSubItem.Checked = true;
                            isStateSetAtInit = true;
                        }

                        // Keeps the option's own drop-down open when one of its items is clicked.
                        newSubItem.DropDown.Closing += CancelOnMenuClosing;
                    }

                    // The parent shows a check mark when the restored state had at least one
                    // option checked.
                    newItem.Checked = isStateSetAtInit;
                    // Keeps the option submenu open after a click, so several options can be
                    // toggled in a row.
                    newItem.DropDown.Closing += CancelOnMenuClosing;
                }
            }

            // Opens the menu just below the filter button, in toolStrip2's coordinates.
            Point menuPosition = new Point(additionalFiltersButton.Bounds.X, additionalFiltersButton.Bounds.Bottom);
            additionalFiltersMenu.Show(toolStrip2, menuPosition);
        }

        /// <summary>
        /// Cancels closing only when it was caused by clicking an item. Clicking elsewhere,
        /// pressing Escape or similar reasons still close the menu.
        /// </summary>
        private void CancelOnMenuClosing(object sender, ToolStripDropDownClosingEventArgs args)
        {
            if (args.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                args.Cancel = true;
            }
        }

        /// <summary>
        /// Needs additionalFiltersMenu to exist. It is only reached from menu clicks and from
        /// ClearAdditionalFilters after its null check.
        /// </summary>
        private void UpdateAdditionalFilters(bool notify)
        {
            List<AdditionalFilter> newTable = (List<AdditionalFilter>)additionalFiltersMenu.Tag;
            bool isAnyFilterSet = false;
            foreach (ToolStripMenuItem item in additionalFiltersMenu.Items.OfType<ToolStripMenuItem>())
            {
                if (item.Tag != null)
                {
                    // Top-level entries without a filter Tag, such as "Clear all filters", are
                    // skipped. A tag with no matching filter is also ignored.
                    AdditionalFilter filter = newTable.FirstOrDefault(f => f.Name == (string)item.Tag);
                    if (filter != null)
                    {
                        // State becomes the Tags of the checked sub-items, as an empty array
                        // rather than null when none are checked. For example, options A, B and C
                        // with B and C checked give State ["B", "C"].
                        filter.State = item.DropDownItems.OfType<ToolStripMenuItem>().Where(o => o.Checked)
                            .Select(s => (string)s.Tag).ToArray();
                        if (filter.State.Any())
                        {
                            isAnyFilterSet = true;
                        }
                    }
                }
            }
            toolStrip2.SuspendLayout();
            // The button shows the "on" icon while any listed filter has at least one option
            // checked, and the plain icon otherwise.
            if (isAnyFilterSet)
            {
                additionalFiltersButton.Image = Resources.find_on;
            }
            else
            {
                additionalFiltersButton.Image = Resources.find;
            }
            toolStrip2.ResumeLayout();
            // Owners get the same list instance they filled in AdditionalFiltersRequested, now
            // with updated State values.
            AdditionalFiltersChanged?.Invoke(newTable);
        }

        /// <summary>
        /// The two menus created in field initializers are not child controls, so they are disposed
        /// here before the base class disposes the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.classesMenu?.Dispose();
            this.typeOfSetMenu?.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Unchecks every entry and option, then goes through UpdateAdditionalFilters. Every
        /// InclusiveList filter ends with an empty State, the icon is reset and
        /// AdditionalFiltersChanged is raised. Before the first show there is nothing to clear, so
        /// no event is raised.
        /// </summary>
        public void ClearAdditionalFilters(bool notify)
        {
            if (this.additionalFiltersMenu == null)
            {
                return;
            }

            foreach (ToolStripMenuItem item in this.additionalFiltersMenu.Items.OfType<ToolStripMenuItem>())
            {
                item.Checked = false;
                foreach (ToolStripMenuItem subItem in item.DropDownItems.OfType<ToolStripMenuItem>())
                {
                    subItem.Checked = false;
                }
            }

            UpdateAdditionalFilters(notify);
        }

        #endregion

        #region FilterComboBoxItem_DL

        /// <summary>
        /// Lets callers write filters against TrainingElement. The `as` cast hands null to
        /// filterFunction for any element of another type, so the function must accept null.
        /// </summary>
        public class FilterComboBoxItem_DL : FilterComboBoxItem
        {
            public FilterComboBoxItem_DL(string name, Func<TrainingElement, bool> filterFunction)
                : base(name, el => filterFunction(el as TrainingElement))
            { }
        }

        #endregion

        #region ViewElementFactory
        /// <summary>
        /// TrainingMode must be set before the presenter asks for tiles. NotSet or any value
        /// outside the listed cases throws InvalidOperationException.
        /// </summary>
        public class DeepLearningViewElementFactory : ViewElementAbstractFactory
        {
            public TrainingMode TrainingMode { get; set; }
            public override ViewElement Create(ElementsPresenter parent, ViewModeType viewMode)
            {
                switch (TrainingMode)
                {
                    case TrainingMode.Supervised:
                    case TrainingMode.InstanceSegmentation:
                    case TrainingMode.PointLocalization:
                    case TrainingMode.ObjectLocalization:
                        return new ViewElement_DL(parent, viewMode);
                    case TrainingMode.Unsupervised:
                    case TrainingMode.Unsupervised2:
                        return new ViewElement_Unsupervised(parent, viewMode);
                    case TrainingMode.Classification:
                        return new ViewElement_Classification(parent, viewMode);
                }
                throw new InvalidOperationException();
            }
        }
        #endregion

        #region ViewElement_DL
        /// <summary>
        /// Base deep-learning tile: a clickable set-type badge and an optional training-score
        /// label. Subclasses add class-specific widgets and call back into the owning control
        /// through grandparentDL.
        /// </summary>
        public class ViewElement_DL : ViewElement
        {
            /// <summary>
            /// Null when the presenter's parent is not an ElementsPresenterControl_DL, and every
            /// handler here dereferences it.
            /// </summary>
            protected ElementsPresenterControl_DL grandparentDL;
            /// <summary>
            /// Assigned on each UpdateContents(element, index) and null before the first one. Click
            /// handlers and CreateContextMenu read it, so they assume the tile has been filled.
            /// </summary>
            protected TrainingElement elementDL;
            private Label setTypeLabel;
            protected Label trainingScoreLabel;
            /// <summary>
            /// -1 means the width has not been measured yet.
            /// </summary>
            private int cachedLabelSize = -1;

            /// <summary>
            /// Measures the Test, Train and Not set captions in the badge font, keeps the widest,
            /// and adds horizontal padding. The result is cached for the tile's lifetime, so it
            /// reflects the font the badge had at first read. The Validate and Other captions are
            /// not measured; a longer caption still widens its own badge through PreferredSize.
            /// </summary>
            public int TrainLabelSize
            {
                get
                {
                    if (cachedLabelSize == -1)
                    {
                        var labels = new[]
                        {
                            Tuple.Create(TypeOfSet.Test, "Test".TrContext("current image belongs to test set")),
                            Tuple.Create(TypeOfSet.Training, "Train".TrContext("current image belongs to training set")),
                            Tuple.Create(TypeOfSet.NotSet, "Not set".TrContext("current image is ignored")),
                        };

                        // For example, caption widths of 30, 34 and 45 pixels give 45, and a
                        // padding of 2 on each side makes the cached value 49.
                        this.cachedLabelSize = labels.Max(t => TextRenderer.MeasureText(t.Item2, this.setTypeLabel.Font).Width);

                        this.cachedLabelSize += this.setTypeLabel.Padding.Left + this.setTypeLabel.Padding.Right;
                    }

                    return this.cachedLabelSize;
                }
            }

            public ViewElement_DL(ElementsPresenter parentPresenter, ViewModeType viewMode) : base(parentPresenter, viewMode)
            {
                grandparentDL = parentPresenter.parent as ElementsPresenterControl_DL;
                // List view gets a smaller rescaled thumbnail than the base default.
                if (viewMode == ViewModeType.List)
                    this.thumbnailPictureBox.Size = HighDPIHelper.Rescale(new Size(56, 63));

                // The score label is only added to labels in the two handled view modes. In other
                // modes it is never placed.
                this.trainingScoreLabel = new Label();

                this.setTypeLabel = new Label();
                this.setTypeLabel.BackColor = Color.LightGray;
                this.setTypeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
                this.setTypeLabel.Click += SetTypeLabel_Click;
                Controls.Add(this.setTypeLabel);

                // Large-icon tiles put the badge under the thumbnail and the score in the
                // top-right corner. List tiles stack both to the right of the thumbnail.
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    this.setTypeLabel.Location = HighDPIHelper.Rescale(new Point(5, 101));
                    this.setTypeLabel.Font = parentPresenter.biggerFont;
                    // This starting X is provisional; UpdateContents moves the label so its right
                    // edge meets the tile edge.
                    this.trainingScoreLabel.Location = HighDPIHelper.Rescale(new Point(this.Width - 20, 5));
                    this.trainingScoreLabel.AutoSize = true;
                    this.trainingScoreLabel.BackColor = Color.Transparent;
                    this.trainingScoreLabel.Font = parentPresenter.biggerFont;
                    labels.Add(this.trainingScoreLabel);
                }
                else if (viewMode == ViewModeType.List)
                {
                    this.setTypeLabel.Location = HighDPIHelper.Rescale(new Point(62, 20));
                    this.trainingScoreLabel.Location = HighDPIHelper.Rescale(new Point(60, 37));
                    this.trainingScoreLabel.AutoSize = true;
                    this.trainingScoreLabel.BackColor = Color.Transparent;
                    labels.Add(this.trainingScoreLabel);
                }
                this.setTypeLabel.Size = this.setTypeLabel.PreferredSize;
            }

            /// <summary>
            /// Cycles the set type of the selection. With HasValidationSet the order is Training,
            /// Validation, Test, Training. Without it, Training goes to Test, and Test, NotSet or
            /// any other value goes to Training.
            /// </summary>
            private void SetTypeLabel_Click(object sender, EventArgs e)
            {
                grandparentDL.classesMenu.UpdateContent(elementDL.ActualClass, grandparentDL.Classes);
                // A tile that is already part of a multi-selection keeps that selection. Otherwise
                // the click first selects only this element, so the change applies to what the
                // user clicked.
                if (!IsSelected())
                {
                    parentPresenter.SelectElementExclusive(element);
                }

                TypeOfSet newSetType;
                if (elementDL.TypeOfSet == TypeOfSet.Training)
                {
                    if (grandparentDL.HasValidationSet)
                        newSetType = TypeOfSet.Validation;
                    else
                        newSetType = TypeOfSet.Test;
                }
                else if (elementDL.TypeOfSet == TypeOfSet.Validation)
                {
                    newSetType = TypeOfSet.Test;
                }
                else
                {
                    newSetType = TypeOfSet.Training;
                }

                // Passes null instead of a list to ElementTypeOfSetChangeRequested.
                grandparentDL.SetTypeOfSetForSelected(null, newSetType);
            }

            /// <summary>
            /// elementDL is assigned before base.UpdateContents so any code reached from it sees
            /// the current element. The element must be a TrainingElement; otherwise elementDL is
            /// null and the TypeOfSet reads below throw.
            /// </summary>
            public override void UpdateContents(IElement element, int index)
            {
                elementDL = element as TrainingElement;
                base.UpdateContents(element, index);
                grandparentDL.elementsPresenter.tip.SetToolTip(this.setTypeLabel, Translator.Tr("Select set type for this element."));
                trainingScoreLabel.Tooltip = Translator.Tr("Computed image score.");
                var minWidth = this.TrainLabelSize;
                // Each set gets its own caption and colour. Any TypeOfSet value not listed falls
                // through to "Other" on cyan.
                if (elementDL.TypeOfSet == TypeOfSet.Test)
                {
                    setTypeLabel.Text = "Test".TrContext("current image belongs to test set");
                    setTypeLabel.BackColor = Color.LightGoldenrodYellow;
                    setTypeLabel.ForeColor = Color.Black;
                }
                else if (elementDL.TypeOfSet == TypeOfSet.Training)
                {
                    setTypeLabel.Text = "Train".TrContext("current image belongs to training set");
                    setTypeLabel.BackColor = Color.LightSkyBlue;
                    setTypeLabel.ForeColor = Color.Black;
                }
                else if (elementDL.TypeOfSet == TypeOfSet.NotSet)
                {
                    setTypeLabel.Text = "Not set".TrContext("current image is ignored");
                    setTypeLabel.BackColor = Color.DarkRed;
                    setTypeLabel.ForeColor = Color.White;
                }
                else if (elementDL.TypeOfSet == TypeOfSet.Validation)
                {
                    setTypeLabel.Text = "Validate".TrContext("validation name, shrotcut");
                    setTypeLabel.BackColor = Color.Orange;
                    setTypeLabel.ForeColor = Color.Black;
                }
                else
                {
                    setTypeLabel.Text = "Other".TrContext("unknown image set");
                    setTypeLabel.BackColor = Color.Cyan;
                    setTypeLabel.ForeColor = Color.Black;
                }
                // The badge is at least TrainLabelSize wide so badges line up across tiles. For
                // example, a 32-pixel "Test" with a 49-pixel minimum becomes 49, while a wider
                // caption keeps its own width.
                var size = this.setTypeLabel.PreferredSize;
                size.Width = Math.Max(minWidth, size.Width);
                this.setTypeLabel.Size = size;

                // F2 rounds to two decimals, so 0.8765 shows as 0.88, and no score shows an empty
                // label. In large icons the label is right-aligned to the tile width after sizing.
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    trainingScoreLabel.Text = elementDL.TrainingScore.HasValue ? elementDL.TrainingScore.Value.ToString("F2") : "";
                    trainingScoreLabel.Size = trainingScoreLabel.PreferredSize;
                    trainingScoreLabel.Left = Width - trainingScoreLabel.Width;
                }
                else if (viewMode == ViewModeType.List)
                {
                    trainingScoreLabel.ForeColor = GetForeColor();
                    // List view adds a "Training Score: " prefix and uses the tile's foreground
                    // colour.
                    trainingScoreLabel.Text = elementDL.TrainingScore.HasValue ? Translator.Tr("Training Score: ") + elementDL.TrainingScore.Value.ToString("F2") : "";
                    trainingScoreLabel.Size = trainingScoreLabel.PreferredSize;
                }
            }

            /// <summary>
            /// Every item is inserted at index 0, so the last one added ends up on top. The final
            /// order, top down, is: set moves, then the path items and a separator for external
            /// images, then a separator, Copy File Name(s), Export, and the base menu's items.
            /// </summary>
            protected override ContextMenuStrip CreateContextMenu()
            {
                var contextMenu = base.CreateContextMenu();
                ToolStripMenuItem exportItem = new ToolStripMenuItem(Translator.Tr("Export") + "...");
                exportItem.Image = TallaRo.Data.Dialogs.Properties.Resources.export;
                exportItem.Click += (o, eventArgs) => grandparentDL.ExportSelected();
                contextMenu.Items.Insert(0, exportItem);

                string copyText = Translator.Tr("Copy File Name");
                // The caption turns plural when more than one element is selected when the menu is
                // built.
                if (grandparentDL.SelectedElements.Count > 1)
                {
                    copyText = Translator.Tr("Copy File Names");
                }

                var copyFileNameItem = new ToolStripMenuItem(copyText);
                copyFileNameItem.Image = TallaRo.Data.Dialogs.Properties.Resources.copy;
                copyFileNameItem.Click += (o, eventArgs) =>
                {
                    // File names are read from the selection at click time and copied one per
                    // line.
                    IEnumerable<string> fileNames = grandparentDL.SelectedElements.Select(s => s.FriendlyFileName);
                    Clipboard.SetText(string.Join(Environment.NewLine, fileNames));
                };
                contextMenu.Items.Insert(0, copyFileNameItem);

                contextMenu.Items.Insert(0, new ToolStripSeparator());

                // Path items appear only for elements backed by an external image file.
                if (elementDL.HasExternalImage)
                {
                    var navigateToItem = new ToolStripMenuItem(Translator.Tr("Navigate to") + "...");
                    // "Navigate to" is disabled for invalid elements, and the click checks Valid
                    // again because the element may change between building the menu and clicking.
                    navigateToItem.Enabled = elementDL.Valid;
                    navigateToItem.Click += (o, eventArgs) =>
                    {
                        if (elementDL.Valid)
                            ExplorerHelper.NavigateTo(elementDL.FullPath);
                    };
                    contextMenu.Items.Insert(0, navigateToItem);
                    // Relative conversion is offered only when the stored path is rooted.
                    if (elementDL.IsOriginalPathRooted)
                    {

                        var convertPathToRelative = new ToolStripMenuItem(Translator.Tr("Make file path relative"));
                        convertPathToRelative.Click += (o, eventArgs) =>
                        {
                            parentPresenter.RequestImagesPathTransform();
                        };
                        contextMenu.Items.Insert(0, convertPathToRelative);
                    }

                    var changePathItem = new ToolStripMenuItem(Translator.Tr("Change file path") + "...");
                    changePathItem.Image = TallaRo.Data.Dialogs.Properties.Resources.open_16;
                    changePathItem.Click += (o, eventArgs) =>
                    {
                        parentPresenter.RequestImagePathChange(elementDL);
                    };
                    contextMenu.Items.Insert(0, changePathItem);
                    contextMenu.Items.Insert(0, new ToolStripSeparator());
                }

                // The selection is captured when the menu is built, so the move items act on that
                // list even if the selection changes before the click.
                var selected = grandparentDL.SelectedElements;
                // Only sets different from the clicked element's current one are offered.
                // Validation is offered only when the owner has a validation set.
                if (elementDL.TypeOfSet != TypeOfSet.Test)
                {
                    var miToTestSet = new ToolStripMenuItem(Translator.Tr("Move to Test Set"));
                    miToTestSet.Click += (o, eventArgs) => grandparentDL.SetTypeOfSetForSelected(selected, TypeOfSet.Test);
                    contextMenu.Items.Insert(0, miToTestSet);
                }

                if (elementDL.TypeOfSet != TypeOfSet.Training)
                {
                    var miToTrainSet = new ToolStripMenuItem(Translator.Tr("Move to Train Set"));
                    miToTrainSet.Click += (o, eventArgs) => grandparentDL.SetTypeOfSetForSelected(selected, TypeOfSet.Training);
                    contextMenu.Items.Insert(0, miToTrainSet);
                }

                if (elementDL.TypeOfSet != TypeOfSet.Validation && grandparentDL.HasValidationSet)
                {
                    var miToValidationSet = new ToolStripMenuItem(Translator.Tr("Move to Validation Set"));
                    miToValidationSet.Click += (o, eventArgs) => grandparentDL.SetTypeOfSetForSelected(selected, TypeOfSet.Validation);
                    contextMenu.Items.Insert(0, miToValidationSet);
                }

                return contextMenu;
            }
        }
        #endregion

        #region ViewElement_Unsupervised

        /// <summary>
        /// Unsupervised tile: the thumbnail border shows the predicted class colour, a score label
        /// shows the computed score, and a check box toggles the actual class between the two
        /// classes.
        /// </summary>
        public class ViewElement_Unsupervised : ViewElement_DL
        {
            protected Label scoreLabel;
            protected ImageCheckBox actualStateCheckBox;

            public ViewElement_Unsupervised(ElementsPresenter parentPresenter, ViewModeType viewMode) : base(parentPresenter, viewMode)
            {
                scoreLabel = new Label();
                actualStateCheckBox = new ImageCheckBox();
                // The inherited training-score label is hidden because scoreLabel takes its place.
                this.trainingScoreLabel.Visible = false;
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    thumbnailPictureBox.BorderWidth = HighDPIHelper.Rescale(5);
                    scoreLabel.Location = HighDPIHelper.Rescale(new Point(5, 5));
                    scoreLabel.AutoSize = true;
                    scoreLabel.BackColor = System.Drawing.Color.DimGray;
                    scoreLabel.ForeColor = System.Drawing.Color.White;
                    scoreLabel.Font = parentPresenter.biggerFont;
                    labels.Add(scoreLabel);
                    actualStateCheckBox.Size = HighDPIHelper.Rescale(new Size(50, 50));
                    actualStateCheckBox.BackColor = Color.Transparent;
                    actualStateCheckBox.Click += ActualStateCheckBoxOnClick;
                    Controls.Add(actualStateCheckBox);
                }
                else if (viewMode == ViewModeType.List)
                {
                    thumbnailPictureBox.BorderWidth = HighDPIHelper.Rescale(3);
                    scoreLabel.Location = HighDPIHelper.Rescale(new Point(60, 37));
                    scoreLabel.AutoSize = true;
                    scoreLabel.BackColor = Color.Transparent;
                    labels.Add(scoreLabel);
                    actualStateCheckBox.Size = HighDPIHelper.Rescale(new Size(40, 40));
                    actualStateCheckBox.Click += ActualStateCheckBoxOnClick;
                    Controls.Add(actualStateCheckBox);
                }
            }

            /// <summary>
            /// TrueClass becomes FromBool(false); any other class, including none, becomes
            /// FromBool(true). Selection is handled as for the badge click, and null is passed for
            /// the element list.
            /// </summary>
            protected void ActualStateCheckBoxOnClick(object sender, EventArgs eventArgs)
            {
                TrainingClass newClass = TrainingClass.FromBool(elementDL.ActualClass != TrainingClass.TrueClass);
                if (!IsSelected())
                {
                    parentPresenter.SelectElementExclusive(element);
                }

                grandparentDL.SetActualClass(null, newClass);
            }

            /// <summary>
            /// Redraws the border, check box and score from elementDL after the base update.
            /// </summary>
            protected override void UpdateContents()
            {
                base.UpdateContents();
                scoreLabel.Tooltip = Translator.Tr("Computed image score.");
                grandparentDL.elementsPresenter.tip.SetToolTip(actualStateCheckBox, Translator.Tr("Click to toggle the actual class."));
                // Without a prediction the border falls back to gray.
                thumbnailPictureBox.BorderColor = elementDL.Predicted?.AsColor ?? System.Drawing.Color.Gray;
                actualStateCheckBox.Checked = TrainingClass.ToBoolConditional(elementDL.ActualClass);
                // The X at which the check box starts: tile width minus a rescaled 4-pixel margin
                // minus the box width. At 100% scale a 221-pixel tile with a 50-pixel box gives
                // 167.
                int otherWidgetsWidth = Width - HighDPIHelper.Rescale(4) - actualStateCheckBox.Width;
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    actualStateCheckBox.Location = new Point(otherWidgetsWidth, HighDPIHelper.Rescale(71));
                    scoreLabel.Text = elementDL.Score?.ToString("F2") ?? "";
                    scoreLabel.Size = scoreLabel.PreferredSize;
                }
                else if (viewMode == ViewModeType.List)
                {
                    actualStateCheckBox.Location = new Point(otherWidgetsWidth, HighDPIHelper.Rescale(15));
                    // The name label is cut at the check box's left edge so the two do not
                    // overlap.
                    nameLabel.Width = Math.Min(nameLabel.PreferredWidth, Width - actualStateCheckBox.Width - nameLabel.Left);
                    scoreLabel.ForeColor = GetForeColor();
                    // Shows "Score: " plus two decimals, for example "Score: 0.42", or nothing
                    // when the score is null.
                    scoreLabel.Text = elementDL.Score != null ? Translator.Tr("Score: ") + elementDL.Score?.ToString("F2") : "";
                    scoreLabel.Size = scoreLabel.PreferredSize;
                }
            }

            /// <summary>
            /// Adds a separator and the good/bad labelling items above the base menu. Each item
            /// acts on the selection captured when the menu is built.
            /// </summary>
            protected override ContextMenuStrip CreateContextMenu()
            {
                var contextMenu = base.CreateContextMenu();
                ToolStripSeparator separator = new ToolStripSeparator();
                contextMenu.Items.Insert(0, separator);
                var selected = grandparentDL.SelectedElements;
                // Only the class the element does not already have is offered. An element that is
                // neither TrueClass nor FalseClass gets both items.
                if (elementDL.ActualClass != TrainingClass.FalseClass)
                {
                    var miLabelAsBad = new ToolStripMenuItem(Translator.Tr("Label as Bad"));
                    miLabelAsBad.Click += (sender, args) => grandparentDL.SetActualClass(selected, TrainingClass.FalseClass);
                    contextMenu.Items.Insert(0, miLabelAsBad);
                }

                if (elementDL.ActualClass != TrainingClass.TrueClass)
                {
                    var miLabelAsGood = new ToolStripMenuItem(Translator.Tr("Label as Good"));
                    miLabelAsGood.Click += (sender, args) => grandparentDL.SetActualClass(selected, TrainingClass.TrueClass);
                    contextMenu.Items.Insert(0, miLabelAsGood);
                }

                return contextMenu;
            }
        }

        #endregion
        #region ViewElement_Classification
        /// <summary>
        /// Classification tile: a clickable selector shows the actual class in its colour, and a
        /// result label shows the predicted class and its score.
        /// </summary>
        public class ViewElement_Classification : ViewElement_DL
        {
            protected ClassSelector classSelector;
            protected Label resultValueLabel;
            protected Label classLabel;
            protected Label resultLabel;

            public ViewElement_Classification(ElementsPresenter parentPresenter, ViewModeType viewMode)
                : base(parentPresenter, viewMode)
            {
                classSelector = new ClassSelector();
                resultValueLabel = new Label();
                resultValueLabel.Tooltip = Translator.Tr("Predicted class");
                // Large-icon tiles put the class selector under the thumbnail and the prediction
                // at the top. List tiles show "Class:" and "Result:" captions with their values to
                // the right.
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    classSelector.Location =
                        HighDPIHelper.Rescale(new Point(0, 101));
                    classSelector.AutoSize = false;
                    classSelector.Size =
                        HighDPIHelper.Rescale(new Size(221, 20));
                    classSelector.AutoEllipsis = true;
                    classSelector.Cursor = Cursors.Hand;
                    classSelector.Font = this.parentPresenter.biggerFont;
                    classSelector.Click += ClassSelectorOnClick;
                    Controls.Add(classSelector);
                    resultValueLabel.Location =
                        HighDPIHelper.Rescale(new Point(5, 5));
                    resultValueLabel.AutoSize = false;
                    resultValueLabel.Size =
                        HighDPIHelper.Rescale(new Size(221, 20));
                    resultValueLabel.Font = this.parentPresenter.biggerFont;
                    resultValueLabel.AutoEllipsis = true;
                    this.labels.Add(resultValueLabel);
                }
                else if (viewMode == ViewModeType.List)
                {
                    classLabel = new Label();
                    classLabel.Location =
                        HighDPIHelper.Rescale(new Point(60, 37));
                    classLabel.AutoSize = true;
                    classLabel.Text = Translator.Tr("Class") + ":";
                    classLabel.Margin = Padding.Empty;
                    classLabel.BackColor = Color.Transparent;
                    this.labels.Add(classLabel);
                    classSelector.Location =
                        HighDPIHelper.Rescale(new Point(60, 37));
                    classSelector.AutoSize = false;
                    classSelector.AutoEllipsis = true;
                    classSelector.Size = HighDPIHelper.Rescale(
                        new Size(100, 13));
                    classSelector.Cursor = Cursors.Hand;
                    classSelector.Click += ClassSelectorOnClick;
                    Controls.Add(classSelector);
                    resultLabel = new Label();
                    resultLabel.Location =
                        HighDPIHelper.Rescale(new Point(60, 54));
                    resultLabel.AutoSize = true;
                    resultLabel.Margin = Padding.Empty;
                    resultLabel.BackColor = Color.Transparent;
                    this.labels.Add(resultLabel);
                    resultValueLabel.Location = HighDPIHelper.Rescale(
                        new Point(60, 54));
                    resultValueLabel.AutoSize = false;
                    resultValueLabel.AutoEllipsis = true;
                    resultValueLabel.Size =
                        HighDPIHelper.Rescale(new Size(100, 13));
                    this.labels.Add(resultValueLabel);
                }
            }

            /// <summary>
            /// Refreshes the shared classes menu with this element's class and the owner's Classes,
            /// selects the element if needed, and shows the menu at the mouse. The pick reaches the
            /// whole selection through ClassSelected and SetActualClassForSelected.
            /// </summary>
            protected void ClassSelectorOnClick(object sender, EventArgs eventArgs)
            {
                grandparentDL.classesMenu.UpdateContent(elementDL.ActualClass,
                    grandparentDL.Classes);
                if (!IsSelected())
                {
                    parentPresenter.SelectElementExclusive(element);
                }

                grandparentDL.classesMenu.Menu.Show(Control.MousePosition);
            }

            /// <summary>
            /// Large icons clip the prediction to the tile width and right-align the selector. List
            /// view places each value just right of its caption and clips it to the remaining
            /// width.
            /// </summary>
            protected override void UpdateContents()
            {
                base.UpdateContents();
                if (viewMode == ViewModeType.Icons_LargeSymbols)
                {
                    UpdateResultValueLabel();
                    this.resultValueLabel.Width = Math.Min(
                        this.resultValueLabel.PreferredWidth,
                        Width - this.resultValueLabel.Margin.Horizontal);
                    UpdateClassSelector();
                    this.classSelector.Width = Math.Min(this.classSelector.PreferredWidth,
                        Width - this.classSelector.Margin.Horizontal);
                    this.classSelector.Left = Width - this.classSelector.Width - this.classSelector.Margin.Right;
                }
                else if (viewMode == ViewModeType.List)
                {
                    classLabel.ForeColor = GetForeColor();
                    resultLabel.ForeColor = GetForeColor();
                    classLabel.Size = classLabel.PreferredSize;
                    // "Result:" appears only when both a prediction and a score exist, the same
                    // condition UpdateResultValueLabel uses for its text.
                    resultLabel.Text = elementDL.Predicted != null && elementDL.Score != null ? Translator.Tr("Result") + ":" : "";
                    resultLabel.Size = resultLabel.PreferredSize;
                    UpdateResultValueLabel();
                    this.resultValueLabel.Left = resultLabel.Right;
                    this.resultValueLabel.Width = Math.Min(this.resultValueLabel.PreferredWidth,
                        Width - this.resultValueLabel.Left - this.resultValueLabel.Margin.Horizontal);
                    UpdateClassSelector();
                    this.classSelector.Left = classLabel.Right;
                    this.classSelector.Width = Math.Min(this.classSelector.PreferredWidth,
                        Width - this.classSelector.Left - this.classSelector.Margin.Horizontal);
                }
            }

            /// <summary>
            /// "Set class" is added only when the owner has set Classes. Its drop-down is the
            /// shared classes menu, opening to the left.
            /// </summary>
            protected override ContextMenuStrip CreateContextMenu()
            {
                var contextMenu = base.CreateContextMenu();
                if (grandparentDL.Classes != null)
                {
                    grandparentDL.classesMenu.UpdateContent(elementDL.ActualClass,
                        grandparentDL.Classes);
                    ToolStripSeparator separator = new ToolStripSeparator();
                    contextMenu.Items.Insert(0, separator);
                    var cmClasses = new ToolStripMenuItem(Translator.Tr("Set class"));
                    cmClasses.DropDownDirection = ToolStripDropDownDirection.Left;
                    cmClasses.DropDown = grandparentDL.classesMenu.Menu;
                    contextMenu.Items.Insert(0, cmClasses);
                }

                return contextMenu;
            }

            /// <summary>
            /// Formats the prediction as name and percentage, for example a class named A with
            /// score 0.873 shows as "A (87.3 %)" in the current culture's percent style. The class
            /// colour becomes the background and GetReadableForeColor picks the text colour for it.
            /// Without a prediction and score the text is cleared and the background made
            /// transparent.
            /// </summary>
            protected void UpdateResultValueLabel()
            {
                if (elementDL.Predicted != null &&
                    elementDL.Score != null)
                {
                    resultValueLabel.Text = string.Format("{0} ({1:P1})",
                        elementDL.Predicted.Name,
                        elementDL.Score);
                    resultValueLabel.ForeColor =
                        GetReadableForeColor(elementDL.Predicted.AsColor);
                    resultValueLabel.BackColor = elementDL.Predicted.AsColor;
                }
                else
                {
                    resultValueLabel.Text = "";
                    resultValueLabel.BackColor = Color.Transparent;
                }
            }

            /// <summary>
            /// Shows the actual class name on that class's colour. ActualClass must be non-null,
            /// because its Name and AsColor are read without a check.
            /// </summary>
            protected void UpdateClassSelector()
            {
                classSelector.Text = string.Format("{0}",
                    elementDL.ActualClass.Name);
                classSelector.ForeColor =
                    GetReadableForeColor(elementDL.ActualClass.AsColor);
                classSelector.BackColor = elementDL.ActualClass.AsColor;
            }
        }
        #endregion
    }


}
