/*
 * Shows a grid of parameter sets and runs them one by one as trainings, keeping each row's status,
 * times, scores and messages. Each row is a BaseParameter in a BindingList of ElementType built by
 * Init. StartTraining or ContinueTraining queues row indexes and starts a background Worker.
 * Worker waits on the reset event and posts PerformTraining to the context given to Init.
 * PerformTraining takes the next row and raises IterationStarted. Outside code writes results into
 * the row at the shared field index through ApplyParameters, SetScore, ReportProblem and the other
 * setters, then calls ReportFinish, which signals the next step, or ReportCancel. The grid can
 * also be saved as XML or exported and imported as semicolon-separated text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using TallaRo.Controls;
using TallaRo.Data.Dialogs;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;
using ZENLEVIO.Forms;
using WelreVio.GridSearch;
using WelreVio.GridSearch.Properties;
using MessageBox = ZENLEVIO.Forms.MessageBox;

namespace TallaRo.GridSearch
{
    public partial class GridSearchForm : Form
    {
        /// <summary>
        /// Sets up the save-directory picker, a blank status image, the grid's event handlers, the
        /// fonts used for hints and best results, and the captions and scaled icons.
        /// </summary>
        public GridSearchForm()
        {
            InitializeComponent();

            // DefaultSaveDirectory is virtual, so a subclass override runs here before the
            // subclass constructor body has run; it must not rely on fields that constructor sets.
            modelsLocation.FileName = DefaultSaveDirectory;
            modelsLocation.LoaderMode = LoadFile.Mode.SaveFile;

            // A 1x1 transparent bitmap that CellFormatting returns for the placeholder new row, so
            // that row's image cell draws nothing visible.
            emptyImage = new Bitmap(1, 1);
            using (var g = Graphics.FromImage(emptyImage))
            {
                g.Clear(Color.Transparent);
            }

            // With EditOnF2, typing does not open a cell editor; ParametersGrid_MouseUp starts
            // editing on a left click instead.
            parametersGrid.EditMode = DataGridViewEditMode.EditOnF2;
            parametersGrid.ColumnHeadersHeight = HighDPIHelper.Rescale(23);
            parametersGrid.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            parametersGrid.RowHeadersDefaultCellStyle.Padding = new Padding(0);
            // The end-edit and validated handlers recolour rows, DataError keeps a bad value in
            // the editor, and CellPainting and CellFormatting draw default-value hints and status
            // images.
            parametersGrid.CellEndEdit += ParametersGrid_CellEndEdit;
            parametersGrid.CellValidated += ParametersGrid_CellValidated;
            parametersGrid.DataError += ParametersGrid_DataError;
            parametersGrid.SelectionChanged += parametersGrid_SelectionChanged;
            parametersGrid.MouseUp +=ParametersGrid_MouseUp;
            parametersGrid.CellPainting += ParametersGrid_CellPainting;
            parametersGrid.Paint += ParametersGrid_Paint;
            parametersGrid.CellFormatting += ParametersGrid_CellFormatting;

            // Both fonts are derived from the form's Font, so they match its size. Italic draws
            // default-value hints in empty cells, and bold marks the best time and score cells.
            italicFont = new Font(Font, FontStyle.Italic);
            boldFont = new Font(Font, FontStyle.Bold);
            // Runs after the designer's InitializeComponent, so it replaces the designer's caption
            // texts.
            Retranslate();
            
            // The designer's icons are replaced with versions scaled for the current DPI.
            removeToolStripMenuItem.Image = HighDPIHelper.ScaleImage(Resources.del_16);
            
            clearButton.Image = HighDPIHelper.ScaleImage(Resources.del_all_24);
            removeRowButton.Image = HighDPIHelper.ScaleImage(Resources.del_24);
            
            stopButton.Image = HighDPIHelper.ScaleImage(Resources.program_stop_small);
            startButton.Image = HighDPIHelper.ScaleImage(Resources.training_start_small);
            continueButton.Image = HighDPIHelper.ScaleImage(Resources.training_resume_small);
        }

        /// <summary>
        /// Sets every visible caption and tool tip through Translator.Tr. The "..." and ":"
        /// suffixes are appended outside the call, so the lookup keys do not contain them.
        /// </summary>
        private void Retranslate()
        {
            removeRowButton.Text = Translator.Tr("Remove");
            clearButton.Text = Translator.Tr("Clear");
            parametersLink.Text = Translator.Tr("Show columns") + "...";
            endConditionGroupBox.Text =
                Translator.Tr("Stopping conditions of a single training");
            parametersGroupBox.Text = Translator.Tr("Training parameters");
            showReportLinkLabel.Text = Translator.Tr("Show report") + "...";
            generateGridLinkLabel.Text = Translator.Tr("Generate new grid") + "...";
            additionalOptions.Text = Translator.Tr("Additional options") + "...";
            label1.Text = Translator.Tr("Specify training parameters for each automatic training") + ":";
            optionsGroupBox.Text = Translator.Tr("Options");
            locationLabel.Text = Translator.Tr("Saved models location") + ":";
            saveReportsCheck.Text = Translator.Tr("Save reports");
            saveModelsCheck.Text = Translator.Tr("Save models");
            exportGridToCSVFileToolStripMenuItem.Text = Translator.Tr("Export grid to CSV file");
            importGridFromCSVFileToolStripMenuItem.Text = Translator.Tr("Import grid from CSV File");
            startButton.Text = Translator.Tr("Start");
            stopButton.Text = Translator.Tr("Stop");
            duplicateLink.Text = Translator.Tr("Duplicate row");
            duplicateToolStripMenuItem.Text = Translator.Tr("Duplicate row");
            noIterWithProgressCheck.Text = Translator.Tr("Iterations Without Improvement")+":";
            validationScoreCheck.Text = Translator.Tr("Validation Accuracy")+":";
            maxIterationsSelectorCheck.Text = Translator.Tr("Iteration Count")+":";
            maxTimerSelectorCheck.Text = Translator.Tr("Time [min]")+":";
            continueButton.Text = Translator.Tr("Continue");
            loadModelToolStripMenuItem.Text = Translator.Tr("Open model in editor") + "...";
            openModelDirectoryToolStripMenuItem.Text = Translator.Tr("Navigate to model directory") + "...";
            removeToolStripMenuItem.Text = Translator.Tr("Remove row");
            closeButton.Text = Translator.Tr("Close");
            showReportToolStripMenuItem.Text = Translator.Tr("Show report") + "...";
            progressLabel.Text = Translator.Tr("Progress") + ":";
            toolTip1.SetToolTip(maxIterationsSelectorCheck, Translator.Tr("Number of iterations if no iterations count was specified in parameters grid."));
            toolTip1.SetToolTip(modelsLocation, Translator.Tr("Select directory where ready models should be saved."));
            toolTip1.SetToolTip(parametersLink, Translator.Tr("Show/hide additional parameters for automatic training."));
            toolTip1.SetToolTip(showReportLinkLabel, Translator.Tr("Show training report for selected row."));
            toolTip1.SetToolTip(generateGridLinkLabel, Translator.Tr("Create a new grid by permuting user parameters."));
            toolTip1.SetToolTip(clearButton, Translator.Tr("Remove all rows from the grid."));
            toolTip1.SetToolTip(saveReportsCheck, Translator.Tr("Turn on/off saving reports after training."));
            toolTip1.SetToolTip(saveModelsCheck, Translator.Tr("Turn on/off saving models on hard drive."));
            toolTip1.SetToolTip(duplicateLink, Translator.Tr("Create new rows based on selected rows."));
            toolTip1.SetToolTip(startButton, Translator.Tr("Perform an automatic training for all defined parameters sets."));
            toolTip1.SetToolTip(continueButton, Translator.Tr("Perform automatic training for parameters sets which was not trained before."));
            toolTip1.SetToolTip(locationLabel, Translator.Tr("The directory where all models and reports will be saved after training."));
            importLink.Text = Translator.Tr("Import from editor");
            toolTip1.SetToolTip(importLink, Translator.Tr("Create a new row from settings defined in editor."));
        }
        
        /// <summary>
        /// When the grid is disabled, this paints a Control-coloured layer with alpha 200 of 255
        /// over the whole grid after it has drawn itself, so the contents show through faintly.
        /// </summary>
        private void ParametersGrid_Paint(object sender, PaintEventArgs args)
        {
            if (!parametersGrid.Enabled)
            {
                using (var scb = new SolidBrush(Color.FromArgb(200, SystemColors.Control)))
                {
                    args.Graphics.FillRectangle(scb, new Rectangle(0, 0, parametersGrid.Width, parametersGrid.Height));
                }
            }
        }

        /// <summary>
        /// The placeholder new row has no list item behind it, so it is skipped before ValidateRow
        /// indexes the list.
        /// </summary>
        private void ParametersGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == parametersGrid.NewRowIndex) return;
            ValidateRow(e.RowIndex);
        }

        /// <summary>
        /// Custom cell painting. In column index 0, an invalid row gets a small marker image in the
        /// cell's corner. In other columns, an empty cell gets its default value drawn as a grey
        /// italic hint.
        /// </summary>
        private void ParametersGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells (index -1) and the placeholder row have no BaseParameter behind them,
            // so default painting is used.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) return;
            if (e.RowIndex == parametersGrid.NewRowIndex) return;
            BaseParameter p = this[e.RowIndex];
            DataGridViewCell cell = parametersGrid[e.ColumnIndex, e.RowIndex];
            if (e.ColumnIndex == 0)
            {
                string msg = "";
                // The cell is painted fully first, and then the marker is drawn on top. Setting
                // Handled stops the grid's own painting from drawing over it.
                if (!p.IsValid(ref msg, defaultParameter))
                {
                    e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                    int sz = 8;
                    // Places an 8x8 icon in the bottom-right corner. For a cell spanning x 0..24,
                    // the icon covers x 16..24.
                    Point cp = new Point(e.CellBounds.Right - sz, e.CellBounds.Bottom - sz);
                    Rectangle icon = new Rectangle(cp, new Size(sz, sz));
                    e.Graphics.DrawImage(Resources.del_16, icon);
                    e.Handled = true; 
                }
            }
            else
            {
                string value = cell.Value?.ToString();
                // Cells that show a value paint normally; only empty cells get a hint.
                if (!string.IsNullOrEmpty(value)) return;

                Rectangle bounds = e.CellBounds;
                bool isCombo = false;
                if (cell is DataGridViewComboBoxCell)
                {
                    isCombo = true;
                    // For combo cells, the hint rectangle is 20 px narrower so the text does not
                    // run under the drop-down button.
                    bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width-20, bounds.Height);
                }
                
                // Background and content are painted before the hint text, and Handled keeps the
                // grid from repainting over it afterwards.
                e.PaintBackground(e.ClipBounds, true);
                e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
                e.Handled = true;

                using (StringFormat sf = new StringFormat(StringFormat.GenericDefault))
                {
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.Character;
                    sf.FormatFlags = StringFormatFlags.LineLimit;
                    Brush brush = Brushes.DimGray;
                    // Selected non-combo cells use a lighter brush for the hint.
                    if (cell.Selected && !isCombo)
                        brush = Brushes.LightGray;
                    string parName = parametersGrid.Columns[e.ColumnIndex].Name;
                    // A default value set on the row itself wins over the form-wide defaultValues
                    // dictionary built from DefaultParameter. If neither gives any text, no hint
                    // is drawn.
                    bool hasCustomDefault = p.HasCustomDefaultValue(parName);
                    string val;
                    if (hasCustomDefault)
                        val = p.GetDefaultValue(parName)?.ToString();
                    else
                        defaultValues.TryGetValue(parametersGrid.Columns[e.ColumnIndex].Name, out val);
                    if (!string.IsNullOrEmpty(val))
                        e.Graphics.DrawString(val, italicFont, brush, bounds, sf);
                }
            }
        }

        /// <summary>
        /// A right click on a cell commits any edit, selects only that cell, adjusts the row menu
        /// and shows it at the mouse. A left click on a cell opens its editor at once, and a left
        /// click elsewhere ends editing.
        /// </summary>
        private void ParametersGrid_MouseUp(object sender, MouseEventArgs e)
        {
            var info = parametersGrid.HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && info.Type == DataGridViewHitTestType.Cell)
            {
                parametersGrid.EndEdit();
                parametersGrid.ClearSelection();
                parametersGrid[info.ColumnIndex, info.RowIndex].Selected = true;
                PrepareContextMenu(info.RowIndex);
                rowContextMenu.Show(parametersGrid, e.Location);
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (info.Type == DataGridViewHitTestType.Cell)
                {
                    // Any exception while starting the edit is swallowed, and the click then has
                    // no effect.
                    try
                    {
                        DataGridViewCell cell = parametersGrid[info.ColumnIndex, info.RowIndex];
                        cell.Selected = true;
                        parametersGrid.BeginEdit(true);
                        // For combo cells, sending F4 opens the drop-down, so a single click both
                        // starts editing and shows the list.
                        if (parametersGrid[info.ColumnIndex, info.RowIndex].EditType == typeof(DataGridViewComboBoxEditingControl))
                        {
                            // BeginEdit may fail to enter edit mode, for example on a read-only
                            // cell. In that case no drop-down is opened.
                            if (!cell.IsInEditMode) return;
                            DataGridViewComboBoxEditingControl comboBox = this.ActiveControl as DataGridViewComboBoxEditingControl;
                            if (!comboBox.DroppedDown)
                                SendKeys.Send("{F4}");
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    parametersGrid.EndEdit();
                }
            }
        }

        /// <summary>
        /// For column index 0, picks the status image and tool tip from the row's Status. It also
        /// makes Ok rows read-only and None or Fail rows editable, so finished results cannot be
        /// changed until the row is trained again.
        /// </summary>
        private void ParametersGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 0) return;
            var cell = parametersGrid[0, e.RowIndex];
            if (e.RowIndex == parametersGrid.NewRowIndex)
            {
                // The placeholder row gets the blank bitmap.
                e.Value = emptyImage;
            }
            else if(e.RowIndex < list.Count)
            {
                Status value = this[e.RowIndex].Status;
                bool readOnly = parametersGrid.Rows[cell.RowIndex].ReadOnly;
                cell.Style.BackColor = Color.LightGray;
                // Target line width, in characters, for wrapping the failure tool tip.
                var max = 120;
                string tooltip;
                switch (value)
                {
                    case Status.Fail:
                        e.Value = Resources.status_fail;
                        string message =
                            Translator.Tr("Error occurred during training.") + Environment.NewLine + Environment.NewLine +
                            this[e.RowIndex].Message;
                        var sb = new StringBuilder();
                        // The message is split on NewLine with empty parts kept, so blank lines
                        // from the text survive as empty tool-tip lines.
                        var parts = message.Split(new[] {Environment.NewLine}, StringSplitOptions.None);
                        foreach (var part in parts)
                        {
                            if (string.IsNullOrEmpty(part))
                            {
                                sb.AppendLine();
                            }
                            else
                            {
                                string[] words = part.Split(' ');
                                string line = "";
                                foreach (string w in words)
                                {
                                    // Words are joined until the line grows past max. That line is
                                    // emitted including the word that crossed the limit, so a line
                                    // of 118 characters plus " xyz" is emitted as one
                                    // 122-character line.
                                    if (line == "") line = w; else line += " " + w;
                                    if (line.Length > max)
                                    {
                                        sb.AppendLine(line);
                                        line = "";
                                    }
                                }

                                if (!string.IsNullOrEmpty(line)) sb.AppendLine(line);
                            }
                        }

                        tooltip = sb.ToString();
                        // ReadOnly is written only when it differs from the desired value.
                        if (readOnly) parametersGrid.Rows[cell.RowIndex].ReadOnly = false;
                        break;
                    case Status.None:
                        e.Value = Resources.status_unknown;
                        tooltip = Translator.Tr("Not started.");
                        if (readOnly) parametersGrid.Rows[cell.RowIndex].ReadOnly = false;
                        break;
                    case Status.Ok:
                        e.Value = Resources.status_ok;
                        tooltip = Translator.Tr("Success");
                        if (!readOnly) parametersGrid.Rows[cell.RowIndex].ReadOnly = true;
                        break;
                    // Any Status value not listed here throws, so a new Status member needs its
                    // own case.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                string msg = "";
                // For an invalid row, the validation message is appended after the status text,
                // separated by a blank line.
                bool valid = this[e.RowIndex].IsValid(ref msg, defaultParameter);
                if (valid)
                    cell.ToolTipText = tooltip;
                else
                    cell.ToolTipText = tooltip + Environment.NewLine + Environment.NewLine + msg;
            }
        }

        /// <summary>
        /// Fires whenever the user leaves a cell, even without a change. ValidateRow ignores
        /// negative indexes and indexes past the list.
        /// </summary>
        private void ParametersGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            int idx = e.RowIndex;
            ValidateRow(idx);
        }

        /// <summary>
        /// Cancel keeps the editor open with the bad value, so the grid does not raise the
        /// exception. The message tells the user to fix the value or press Esc.
        /// </summary>
        private void ParametersGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
            MessageBox.Show(e.Exception.Message, Translator.Tr("Enter correct value or cancel edition with [ESC] key."),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Uses the first distinct row among the selected cells. Duplicate is disabled on the
        /// placeholder row. For a real row, Show report is enabled only if its report file exists.
        /// </summary>
        private void parametersGrid_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewRow r = (from DataGridViewCell c in parametersGrid.SelectedCells select c.OwningRow).Distinct()
                .FirstOrDefault();
            if (r != null)
            {
                duplicateLink.Enabled = r.Index != parametersGrid.NewRowIndex;
                // For the placeholder row, or a row not yet in the list, the report link keeps its
                // previous state.
                if (r.Index == parametersGrid.NewRowIndex) return;
                if (r.Index >= list.Count) return;
                var par = this[r.Index];
                try
                {
                    // Exceptions from File.Exists are ignored, which also leaves the link's
                    // previous state.
                    showReportLinkLabel.Enabled = File.Exists(par.ReportFile);
                }
                catch
                {
                    // ignored
                }
            }
        }

        private int ParametersCount => list.Count;

        readonly Bitmap emptyImage;
        readonly Font italicFont;
        Font boldFont;
        /// <summary>
        /// The list row being trained; every Set* and Report* method writes into this[index]. It
        /// starts at -1 until Train runs. ReportFinish increments it, but the next Train overwrites
        /// it with the dequeued row.
        /// </summary>
        int index = -1;
        /// <summary>
        /// Sits between list and the grid. Bulk changes suspend it and then call ResetBindings to
        /// redraw.
        /// </summary>
        BindingSource source = new BindingSource();
        /// <summary>
        /// Runs Worker for one training run. FinishTraining and Dispose join it, and FormClosing
        /// refuses to close while it is alive.
        /// </summary>
        Thread workerThread;
        /// <summary>
        /// Set by the Stop button. PerformTraining checks it before taking the next row, so the
        /// current training is not interrupted and the run ends at the next step.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Given to Init. Worker posts every step through it, so PerformTraining and the events run
        /// on that context's thread rather than on the worker.
        /// </summary>
        SynchronizationContext context;
        /// <summary>
        /// A new source is created for each run. Cancelling it, from FinishTraining, ReportCancel
        /// or Dispose, makes reset.Wait throw inside Worker, which then returns.
        /// </summary>
        CancellationTokenSource cancellationSource;
        CancellationToken token;
        /// <summary>
        /// Handshake between the UI side and Worker. StartTraining, ContinueTraining and
        /// ReportFinish set it; Worker waits on it, resets it and posts one step. It starts
        /// unsignalled.
        /// </summary>
        ManualResetEventSlim reset = new ManualResetEventSlim(false);
        /// <summary>
        /// Row indexes still to train, used as a queue from the front.
        /// </summary>
        List<int> trainingCases = new List<int>();
        /// <summary>
        /// Queue length at the start of the run, used as the progress total.
        /// </summary>
        int trainingCasesCount = 0;
        /// <summary>
        /// A BindingList&lt;ElementType&gt; created by Init; every list access before Init would
        /// fail.
        /// </summary>
        IBindingList list;
        BaseParameter defaultParameter;
        /// <summary>
        /// Maps property name to the default value's text. It holds only properties whose default
        /// is non-null.
        /// </summary>
        Dictionary<string, string> defaultValues = new Dictionary<string, string>();

        /// <summary>
        /// Background loop. Each signal of reset produces exactly one posted PerformTraining; the
        /// loop ends when token is cancelled, either while waiting or before the next check.
        /// </summary>
        public void Worker()
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    reset.Wait(token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }

                // Reset comes before Post, so the Set that ReportFinish makes for the posted step
                // always happens after this point and is not cleared.
                reset.Reset();
                // Post is asynchronous, so the worker goes straight back to Wait and never runs
                // training code itself.
                context.Post(d => PerformTraining(), null);
            }
        }

        /// <summary>
        /// Raised from Train on the context thread after this[index] has been reset. The form does
        /// nothing more for that row until ReportFinish or ReportCancel is called.
        /// </summary>
        public event Action IterationStarted;
        public event Action IterationFinished;
        public event Action TrainingStarted;
        public event Action<object> ImportDataRequested;
        /// <summary>
        /// ValidateParameters starts a run only if this returns true. With no handler the result is
        /// null and the run is refused; with several handlers, only the last one's result counts.
        /// </summary>
        public event Func<bool> BeforeTrainingStarted;
        public event Action<string> OpenReportRequested;
        public event Action<string> OpenModelRequested;

        bool hasEndConditions = true;
        /// <summary>
        /// Shows or hides the end-condition group and moves optionsGroupBox by that group's height.
        /// The equality check keeps a repeated assignment from shifting it twice.
        /// </summary>
        public bool HasEndConditions
        {
            get
            {
                return hasEndConditions;
            }
            set
            {
                if (hasEndConditions == value)
                    return;
                hasEndConditions = value;
                endConditionGroupBox.Visible = value;
                if (value)
                    optionsGroupBox.Top += endConditionGroupBox.Height;
                else
                    optionsGroupBox.Top -= endConditionGroupBox.Height;
            }
        }

        /// <summary>
        /// Setting this rebuilds defaultValues. Only this setter rebuilds it, so changing the same
        /// object in place leaves the dictionary as it was.
        /// </summary>
        public BaseParameter DefaultParameter
        {
            get
            {
                return defaultParameter;
            }
            set
            {
                defaultParameter = value;
                UpdateDefaultValueDictionary();
            }
        }
        
        /// <summary>
        /// Backed by the modelsLocation picker's FileName.
        /// </summary>
        public string Directory
        {
            get { return modelsLocation.FileName; }
            set { modelsLocation.FileName = value; }
        }

        public bool StoreReports => saveReportsCheck.Checked;

        public bool StoreModels => saveModelsCheck.Checked;
       
        /// <summary>
        /// Must be a BaseParameter type with a public parameterless constructor, because
        /// ProduceList, Activator.CreateInstance, AddNew and the casts rely on that. It must be set
        /// before Init.
        /// </summary>
        public Type ElementType { get; set; }

        /// <summary>
        /// Casts the list item, so it throws if the item is not a BaseParameter.
        /// </summary>
        BaseParameter this[int i] => (BaseParameter) list[i];
        
        /// <summary>
        /// Clears the row's end time, status and message and stamps its start time. It records
        /// iterationStart for UpdateTime, then hands the row to IterationStarted handlers.
        /// </summary>
        private void Train(int id)
        {
            index = id;
            this[index].StartTime = DateTime.Now;
            this[index].EndTime = null;
            this[index].Status = Status.None;
            this[index].Message = "";
            iterationStart = DateTime.Now;
            IterationStarted?.Invoke();
        }

        /// <summary>
        /// A row still at Status.None becomes Ok; one marked Fail by ReportProblem stays Fail.
        /// Grid, progress and best results are refreshed, and reset.Set lets Worker post the next
        /// step.
        /// </summary>
        public void ReportFinish()
        {
            this[index].EndTime = DateTime.Now;
            if (this[index].Status == Status.None)
                this[index].Status = Status.Ok;
            source.ResetBindings(true);
            UpdateProgress();
            UpdateBestResults();
            index++;
            reset.Set();
        }

        /// <summary>
        /// Among Ok rows, finds the highest RawTestSetScore, the highest Score and the lowest time.
        /// Then it bolds exactly those cells, after clearing the old bold.
        /// </summary>
        private void UpdateBestResults()
        {
            if (list == null)
                return;
            BaseParameter bestTestSetScore = null;
            BaseParameter bestOverallScore = null;
            BaseParameter bestTime = null;
            foreach (BaseParameter p in list.OfType<BaseParameter>())
            {
                if (p.Status != Status.Ok)
                    continue;
                if (p.RawTestSetScore != null)
                {
                    // On equal scores the later row wins, because the earlier one is kept only
                    // when strictly greater. Scores 0.8, 0.9 and 0.9 make the third row best.
                    if (bestTestSetScore == null) bestTestSetScore = p;
                    else bestTestSetScore = (bestTestSetScore.RawTestSetScore > p.RawTestSetScore) ? bestTestSetScore : p;
                }
                if (p.Score != null)
                {
                    if (bestOverallScore == null) bestOverallScore = p;
                    else bestOverallScore = (bestOverallScore.Score > p.Score) ? bestOverallScore : p;
                }
                if (p.GetTimeInSeconds() != null)
                {
                    if (bestTime == null)
                    {
                        bestTime = p;
                        continue;
                    }

                    // On equal times the earlier row stays, because it is replaced only by a
                    // strictly smaller time.
                    if (bestTime.GetTimeInSeconds() > p.GetTimeInSeconds()) bestTime = p;
                }
            };
            // idx follows list order, which is also grid row order through the binding, so cell
            // lookups by idx hit the same row as p.
            int idx = 0;
            foreach (BaseParameter p in list.OfType<BaseParameter>())
            {
                DataGridViewCell timeCell = parametersGrid["Time", idx];
                DataGridViewCell scoreCell = parametersGrid["OverallScore", idx];
                DataGridViewCell testSetScore = parametersGrid["TestSetScore", idx];
                ResetBold(timeCell);
                ResetBold(scoreCell);
                ResetBold(testSetScore);
                ApplyBold(p, bestTime, timeCell);
                ApplyBold(p, bestOverallScore, scoreCell);
                ApplyBold(p, bestTestSetScore, testSetScore);
                idx++;
            }
            // Statistics are refreshed together with the bold markers.
            UpdateStatistics();
        }

        /// <summary>
        /// Averages cover only Ok rows that have the value, while total time adds up every row's
        /// time whatever its status. For example, Ok scores 0.8, 0.9 and null average to 0.85,
        /// shown as "0.85" under F2.
        /// </summary>
        private void UpdateStatistics()
        {
            float sumTestSet = 0;
            int countTestSet = 0;
            float sumOverall = 0;
            int countOverall = 0;
            float timeSum = 0;
            foreach (var par in list.OfType<BaseParameter>().Where(bp => bp.Status == Status.Ok))
            {
                if (par.RawTestSetScore.HasValue)
                {
                    sumTestSet += par.RawTestSetScore.Value;
                    countTestSet++;
                }

                if (par.Score.HasValue)
                {
                    sumOverall += par.Score.Value;
                    countOverall++;
                }
            }
            foreach (var par in list.OfType<BaseParameter>())
            {
                timeSum += par.GetTimeInSeconds() ?? 0;
            }

            // With no rows to count, the average is null and is shown as "-".
            var scoreAvg = countOverall > 0 ? (float?) (sumOverall / countOverall) : null;
            var testSetAvgScore = countTestSet > 0 ? (float?) ((sumTestSet / countTestSet)) : null;
            
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(Translator.Tr("Avg. Score: {0}", scoreAvg?.ToString("F2") ?? "-"));
            sb.AppendLine(Translator.Tr("Avg. Test Score: {0}", testSetAvgScore?.ToString("F2") ?? "-"));
            var time = TimeSpan.FromSeconds(timeSum);
            // The "hh" part is the hours component of the TimeSpan, so whole days are not shown.
            // 90000 seconds, which is 1 day and 1 hour, shows as "01:00:00".
            var str = "hh\\:mm\\:ss";
             sb.AppendLine(Translator.Tr("Total time: {0}", time.ToString(str)));
             statisticsLabel.Text = sb.ToString();
        }

        /// <summary>
        /// Uses reference equality, so only the single best object is bolded. A null best bolds
        /// nothing.
        /// </summary>
        private void ApplyBold(BaseParameter p, BaseParameter bestTime, DataGridViewCell timeCell)
        {
            if (p != bestTime)
                return;
                timeCell.Style.Font = boldFont;
        }

        /// <summary>
        /// Only a bold font is removed; other font styles set on the cell stay.
        /// </summary>
        private void ResetBold(DataGridViewCell timeCell)
        {
            if (timeCell.Style.Font != null && timeCell.Style.Font.Bold) 
                timeCell.Style.Font = null;
        }

        /// <summary>
        /// Marks the current row Fail. It adds "User canceled." only when userCancelled is true and
        /// no message is already set. Then it restores the controls and cancels the token so Worker
        /// exits.
        /// </summary>
        public void ReportCancel(bool userCancelled)
        {
            this[index].EndTime = DateTime.Now;
            this[index].Status = Status.Fail;
            if (userCancelled && string.IsNullOrEmpty(this[index].Message))
                this[index].Message = Translator.Tr("User canceled.");
            UpdateButtonsState(true);
            statusBar.Value = 0;
            UpdateStatus(false);
            // Unlike FinishTraining, this does not Join the worker or raise IterationFinished, and
            // it does not set reset, so no further step is posted.
            cancellationSource.Cancel();
            parametersGrid.Invalidate();
            source.ResetBindings(false);
            parametersGrid.Refresh();
            timeUpdater.Enabled = false;
        }

        /// <summary>
        /// Adds messages one after another, separated by a blank line, and marks the row Fail so
        /// ReportFinish will not turn it into Ok.
        /// </summary>
        public void ReportProblem(string problem)
        {
            if (string.IsNullOrEmpty(this[index].Message))
                this[index].Message = problem;
            else this[index].Message += Environment.NewLine + Environment.NewLine + problem;
            this[index].Status = Status.Fail;
        }

        /// <summary>
        /// Runs on the context thread. It trains the front queued row, or ends the run when the
        /// queue is empty or Stop was pressed.
        /// </summary>
        internal void PerformTraining()
        {
            if (trainingCases.Any() && !stop)
            {
                var c = trainingCases[0];
                trainingCases.RemoveAt(0);
                Train(c);
            }
            else
                FinishTraining();
        }

        private void UpdateStatus(bool state)
        {
            progressLabel.Visible = state;
            progressValueLabel.Visible = state;
            statusBar.Visible = state;
            estimatedLabel.Visible = state;
        }

        /// <summary>
        /// Ends a run: it hides progress, stops and joins the worker, re-enables the controls,
        /// notifies IterationFinished and refreshes the grid and results.
        /// </summary>
        private void FinishTraining()
        {
            statusBar.Value = 0;
            UpdateStatus(false);
            // Cancelling must come before Join. The worker blocks in reset.Wait until the token is
            // cancelled, so Join alone would not return.
            cancellationSource.Cancel();
            workerThread.Join();
            UpdateButtonsState(true);
            IterationFinished?.Invoke();
            UpdateProgress();
            parametersGrid.Invalidate();
            source.ResetBindings(false);
            parametersGrid.Refresh();
            timeUpdater.Enabled = false;
            UpdateBestResults();
        }

        /// <summary>
        /// val is the number of queued rows already taken. With 5 queued and 3 left, val is 2, so
        /// the bar shows 2 of 5 and the label reads "3/5", the 1-based number of the row now
        /// running.
        /// </summary>
        private void UpdateProgress()
        {
            var val = Math.Min(trainingCasesCount, trainingCasesCount - trainingCases.Count);
            statusBar.Maximum = trainingCasesCount;
            statusBar.Value = Math.Max(0, val);
            progressValueLabel.Text = $"{val+1}/{trainingCasesCount}";
            UpdateTime();
        }

        /// <summary>
        /// Set by Train. UpdateTime measures how long the current row has been running from this
        /// time.
        /// </summary>
        DateTime iterationStart;

        /// <summary>
        /// Estimates remaining time as the average whole-second duration of Ok rows times the
        /// number of None rows, minus the time the current row has run. It is called on every timer
        /// tick as well as from UpdateProgress.
        /// </summary>
        private void UpdateTime()
        {
            string estimatedTimeString = "-";
            int count = 0;
            int estimatedMaxSum = 0;
            int statusNoneCount = 0;
            foreach (BaseParameter p in list.OfType<BaseParameter>())
            {
                if (p.Status == Status.None)
                {
                    statusNoneCount++;
                }
                if (p.Status != Status.Ok)
                    continue;
                // A lifted subtraction: if either time is null the result is null and the row is
                // not counted.
                TimeSpan? time = p.EndTime - p.StartTime;
                if (time == null)
                    continue;
                count++;
                estimatedMaxSum += (int) time.Value.TotalSeconds;
            }

            // Example: Ok rows of 60 and 120 seconds give an average of 90. Three None rows,
            // including the one running, give 270; after 30 seconds of the current row, 240
            // seconds shows as "00:04:00".
            if (count > 0 && statusNoneCount > 0 && estimatedMaxSum > 0)
            {
                float avg = (float) estimatedMaxSum / count;
                int estimatedMax = (int) (statusNoneCount * avg);
                TimeSpan delta = DateTime.Now - iterationStart;
                // Once the current row has run past the whole estimate, "-" is shown.
                if (delta.TotalSeconds < estimatedMax)
                {
                    estimatedTimeString = TimeSpan.FromSeconds(estimatedMax - delta.TotalSeconds)
                        .ToString("hh\\:mm\\:ss");
                }
            }

            estimatedLabel.Text = Translator.Tr("Estimated time: {0}", estimatedTimeString);
        }

        /// <summary>
        /// Mirrors the last UpdateButtonsState call; PrepareContextMenu reads it to gate editing
        /// commands.
        /// </summary>
        bool IsEditable = true;
        /// <summary>
        /// true restores editing after a run. false locks the grid and every command except Stop
        /// while training.
        /// </summary>
        private void UpdateButtonsState(bool isEditable)
        {
            parametersGrid.ReadOnly = !isEditable;
            stopButton.Enabled = !isEditable;
            startButton.Enabled = isEditable;
            continueButton.Enabled = isEditable;
            showReportLinkLabel.Enabled = isEditable;
            generateGridLinkLabel.Enabled = isEditable;
            optionsGroupBox.Enabled = isEditable;
            endConditionGroupBox.Enabled = isEditable;
            removeRowButton.Enabled = isEditable;
            clearButton.Enabled = isEditable;
            parametersLink.Enabled = isEditable;
            duplicateLink.Enabled = isEditable;
            additionalOptions.Enabled = isEditable;
            flowLayoutPanel1.Enabled = isEditable;
            IsEditable = isEditable;
        }

        public void SetScore(float? score)
        {
            this[index].Score = score;
        }

        public void SetScoreForTestSet(float? testSetScore)
        {
            this[index].RawTestSetScore = testSetScore;
        }

        /// <summary>
        /// Each unchecked box gives null. Checked values come from the NumericUpDown decimals, cast
        /// to int or float.
        /// </summary>
        private void GetEndConditions(out int? maxIter, out int? maxTime, out int? noImprovement, out float? validation)
        {
            maxIter = null;
            if (maxIterationsSelectorCheck.Checked)
                maxIter = (int) maxIterationsSelector.Value;
            maxTime = null;
            if (maxTimerSelectorCheck.Checked)
                maxTime = (int) maxTimerSelector.Value;
            noImprovement = null;
            if (noIterWithProgressCheck.Checked)
                noImprovement = (int) noIterWithProgressSelector.Value;
            validation = null;
            if (validationScoreCheck.Checked)
                validation = (float)validationScoreSelector.Value;
        }

        /// <summary>
        /// Passes the data, the defaults and the current end conditions to the running row's
        /// Assign.
        /// </summary>
        public void ApplyParameters(object data)
        {
            GetEndConditions(out int? maxIter, out int? maxTime, out int? noImprovement, out float? validation);
            this[index].Assign(data, defaultParameter, maxIter, maxTime, noImprovement, validation);
        }

        /// <summary>
        /// Builds BindingList&lt;type&gt; through reflection; type must not be null.
        /// </summary>
        internal static IBindingList ProduceList(Type type)
        {
            var baseType = typeof(BindingList<>);
            var constructedListType = baseType.MakeGenericType(type);
            return (IBindingList)Activator.CreateInstance(constructedListType);
        }

        /// <summary>
        /// Binds a fresh list to the grid and generates its columns. It adds an image column
        /// "_status" shown first, and hooks ListChanged to keep progress and row numbers current.
        /// </summary>
        public virtual void Init(SynchronizationContext context)
        {
            this.context = context;
            
            parametersGrid.AutoGenerateColumns = true;
            parametersGrid.Columns.Clear();
            // Runs before the list is bound, so it acts before the grid generates its columns.
            BaseParameterTypeDescriptor.InitFields(defaultParameter);

            list = ProduceList(ElementType);
            source.DataSource = list;
            parametersGrid.DataSource = source;
            source.ResetBindings(true);

            // Needs the Time, OverallScore, TestSetScore and ModelName columns generated just
            // above; without them SetDefaultVisibility fails.
            SetDefaultVisibility();
            List<string> names = new List<string>();
            var properties = defaultParameter.GetParameterProperties();
            foreach (var p in properties)
            {
                names.Add(p.Name);
            }
            foreach (DataGridViewColumn c in parametersGrid.Columns)
            {
                c.Width = HighDPIHelper.Rescale(75);
            }
            // Added after autogeneration, so its collection index is last; DisplayIndex 0 and
            // Frozen keep it visible at the left.
            var statusColumn = new DataGridViewImageColumn(false);
            statusColumn.Name = "_status";
            statusColumn.HeaderText = "";
            statusColumn.ToolTipText = Translator.Tr("Training status");
            statusColumn.CellTemplate.Style.BackColor = Color.LightGray;
            parametersGrid.Columns.Add(statusColumn);
            statusColumn.DisplayIndex = 0;
            statusColumn.Width = 24;
            statusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            statusColumn.Frozen = true;
            statusColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
            source.ListChanged += (o, a) => 
            {
                // Bulk loads set disableUpdatingIndexes so this does not run once per added item;
                // they call ShowRowNumber once at the end.
                if (disableUpdatingIndexes) return;
                UpdateProgress();
                ShowRowNumber();
            };
            UpdateProgress();
        }

        /// <summary>
        /// A cache shared by every instance of the form. It holds the pixel widths of 1 to 11 nines
        /// in DefaultFont, measured once; index 0 is unused.
        /// </summary>
        static int[] sizes = null;
        private void ShowRowNumber()
        {
            foreach (DataGridViewRow r in parametersGrid.Rows)
            {
                if(r.IsNewRow)
                    continue;
                // Row headers show 1-based numbers.
                r.HeaderCell.Value = (r.Index + 1).ToString();
            }

            if (sizes == null)
            {
                using (Graphics g = this.CreateGraphics()) 
                {
                    sizes = new int[12];
                    for (int i = 1; i < 12; i++)
                    {
                        SizeF s = g.MeasureString(new string('9', i), DefaultFont);    
                        sizes[i] = (int)s.Width;
                    }
                }
            }
            // Digit count of the list size, clamped to 1..11. With 250 rows it is 3, so the header
            // width is Rescale(40) plus the width of "999".
            var maxLength = Math.Max(1, Math.Min(11, list.Count.ToString().Length));
            parametersGrid.RowHeadersWidth = HighDPIHelper.Rescale(40) + sizes[maxLength];
        }

        /// <summary>
        /// Replaces the list with generated objects while grid painting and per-item index updates
        /// are switched off, then renumbers, validates each row and updates progress.
        /// </summary>
        private void AssignResult(IEnumerable<object> objects)
        {
            // Cleared before disableUpdatingIndexes is set, so the Clear still triggers the normal
            // progress and row-number update.
            list.Clear();

            disableUpdatingIndexes = true;
            const int Redraw = 11;
            // Sending the Redraw message with false stops the grid from painting while rows are
            // added; the matching call with true turns painting back on.
            Win32Wrappers.SendMessage(parametersGrid.Handle, Redraw, false, 0);
            
            foreach (var o in objects)
            {
                list.Add(o);
            }

            ShowRowNumber();

            Win32Wrappers.SendMessage(parametersGrid.Handle, Redraw, true, 0);
            disableUpdatingIndexes = false;

            parametersGrid.Refresh();
            source.ResetBindings(true);
            foreach (DataGridViewRow r in parametersGrid.Rows)
            {
                if(r.IsNewRow)
                    continue;
                ValidateRow(r.Index);
            }
            UpdateProgress();
        }

        /// <summary>
        /// Checks the rows, resets every row's statistics, queues every row, creates a new
        /// cancellation token and starts Worker. The final Set triggers the first step.
        /// </summary>
        private void StartTraining()
        {
            if (!ValidateParameters())
                return;

            foreach (var p in list)
                ((BaseParameter)p).ResetStatistics();
            source.ResetBindings(false);
            stop = false;
            cancellationSource?.Dispose();
            cancellationSource = new CancellationTokenSource();
            token = cancellationSource.Token;
            TrainingStarted?.Invoke();
            
            UpdateButtonsState(false);
            UpdateStatus(true);
            trainingCases.Clear();
            for (int i = 0; i < list.Count; i++)
                trainingCases.Add(i);
            trainingCasesCount = trainingCases.Count;
            UpdateBestResults();
            UpdateProgress();
            timeUpdater.Enabled = true;
            workerThread = new Thread(Worker);
            workerThread.Start();
            // If this Set happens before Worker reaches Wait, the event stays signalled and the
            // first Wait still returns.
            reset.Set();
        }

        /// <summary>
        /// Allowed only if some row is still None. It queues every row that is not Ok, so Fail rows
        /// are trained again too. Statuses Ok, Fail and None queue rows 1 and 2.
        /// </summary>
        private void ContinueTraining()
        {
            bool any = list.OfType<BaseParameter>().Any(b => b.Status == Status.None);
            if (!any)
            {
                MessageBox.Show(Translator.Tr("No trainings to continue"), Translator.Tr("Unable to continue training. No parameters can be trained."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ValidateParameters())
                return;
            
            statusBar.Value = 0;
            stop = false;
            cancellationSource?.Dispose();
            cancellationSource = new CancellationTokenSource();
            token = cancellationSource.Token;
            TrainingStarted?.Invoke();
            UpdateButtonsState(false);
            UpdateStatus(true);
            trainingCases.Clear();
            for (int i = 0; i < list.Count; i++)
            {
                if(!((BaseParameter)list[i]).Status.Equals(Status.Ok))
                    trainingCases.Add(i);
            }
            trainingCasesCount = trainingCases.Count;
            UpdateProgress();
            timeUpdater.Enabled = true;
            workerThread = new Thread(Worker);
            workerThread.Start();
            reset.Set();
        }

        /// <summary>
        /// Commits any open edit, then refuses to start if there are no rows, if any row is
        /// invalid, or if BeforeTrainingStarted does not return true.
        /// </summary>
        private bool ValidateParameters()
        {
            parametersGrid.EndEdit();
            if (ParametersCount <= 0)
            {
                MessageBox.Show(Translator.Tr("Unable to perform training. No parameters specified."), Translator.Tr("Please specify at least one training parameters set."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            string message = "";
            foreach (BaseParameter p in list)
            {
                if (!p.IsValid(ref message, defaultParameter))
                {
                    MessageBox.Show(Translator.Tr("Training parameters sets contains invalid values."),
                        Translator.Tr("Unable to perform training. Some entries are invalid, correct them."),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
            
            var valid = BeforeTrainingStarted?.Invoke();
            if (valid != true)
                return false;

            return true;
        }

        /// <summary>
        /// Only sets the flag; the running training continues and the run ends at the next
        /// PerformTraining.
        /// </summary>
        private void StopTraining()
        {
            stop = true;
        }

        /// <summary>
        /// The dialog receives the names of visible columns; on OK its objects replace the grid's
        /// rows. The finally block resumes binding even if the load throws.
        /// </summary>
        private void Generate()
        {
            using (GenerateGridForm generateGrid = new GenerateGridForm())
            {

                var cols = parametersGrid.Columns.OfType<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.Name);
                generateGrid.InitControls(ElementType, cols.ToList());
                DialogResult result = generateGrid.ShowDialog();
                if (result != DialogResult.OK)
                    return;
                try
                {
                    source.SuspendBinding();
                    AssignResult(generateGrid.Objects);
                }
                finally
                {
                    source.ResumeBinding();
                    source.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Colours every cell of a row: grey for special columns, pink (255,220,220) if the row is
        /// invalid, otherwise white. Every cell except column index 0 gets the validation message
        /// as its tool tip; for a valid row the message is left as returned.
        /// </summary>
        private void ValidateRow(int rowIndex)
        {
            if (rowIndex < 0)
                return;
            if (rowIndex >= list.Count)
                return;
            string msg = "";
            bool isValid = this[rowIndex].IsValid(ref msg, defaultParameter);
            DataGridViewRow row = parametersGrid.Rows[rowIndex];
            DataGridViewCellCollection cells = row.Cells;
            DataGridViewColumnCollection cols = row.DataGridView.Columns;
            for (int i = 0; i < cells.Count; i++)
            {
                var name = cols[i].Name;
                // Column index 0 keeps the tool tip built in CellFormatting.
                if(i != 0)
                    cells[i].ToolTipText = msg;
                if (SpecialColumns.Contains(name))
                {
                    cells[i].Style.BackColor = Color.LightGray;
                }
                else if (!isValid)
                    cells[i].Style.BackColor = Color.FromArgb(255, 220, 220);
                else
                    cells[i].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Result columns. They are read-only and grey, stay visible in SetColumnsVisibility, and
        /// are left out of the column chooser.
        /// </summary>
        string[] SpecialColumns = new[] {"Time", "ModelName", "OverallScore", "TestSetScore"};

        private void ShowReport_Click(object sender, EventArgs e)
        {
            ShowReport();
        }

        /// <summary>
        /// RowCount &gt; 1 means at least one row besides the placeholder. The first selected
        /// cell's row supplies the report path for OpenReportRequested.
        /// </summary>
        private void ShowReport()
        {
            if (parametersGrid.RowCount > 1 && parametersGrid.SelectedCells.Count > 0 && parametersGrid.SelectedCells[0].RowIndex < list.Count)
            {
                BaseParameter p = this[parametersGrid.SelectedCells[0].RowIndex];
                OpenReportRequested?.Invoke(p.ReportFile);
            }
        }
        
        private void SelectModel()
        {
            if (parametersGrid.RowCount > 1 && parametersGrid.SelectedCells.Count > 0 && parametersGrid.SelectedCells[0].RowIndex < list.Count)
            {
                BaseParameter p = this[parametersGrid.SelectedCells[0].RowIndex];
                OpenModelRequested?.Invoke(p.ModelPath);
            }
        }

        /// <summary>
        /// Both setters write into the row now being trained.
        /// </summary>
        public void SetReportFile(string reportFile)
        {
            this[index].ReportFile = reportFile;
        }

        public void SetModelPath(string modelPath)
        {
            this[index].ModelPath = modelPath;
        }

        /// <summary>
        /// Subclasses override these two to choose the initially visible columns and the initial
        /// save directory.
        /// </summary>
        protected virtual string[] ColumnsVisibleByDefault => new string[0];
        protected virtual string DefaultSaveDirectory => "";

        /// <summary>
        /// Applies the default visible columns and greys the special columns. It sets widths and
        /// read-only on the four result columns and moves them to the right end.
        /// </summary>
        protected void SetDefaultVisibility()
        {
            SetColumnsVisibility(ColumnsVisibleByDefault);

            foreach (DataGridViewColumn c in parametersGrid.Columns)
            {
                string columnName = c.Name;
                if (SpecialColumns.Contains(columnName))
                {
                    c.DefaultCellStyle.BackColor = Color.LightGray;
                }
            }
            DataGridViewColumn t = parametersGrid.Columns["Time"];
            t.Width = HighDPIHelper.Rescale(70);
            t.ReadOnly = true;
            DataGridViewColumn os = parametersGrid.Columns["OverallScore"];
            os.Width = HighDPIHelper.Rescale(70);
            os.ReadOnly = true;
            DataGridViewColumn ts = parametersGrid.Columns["TestSetScore"];
            ts.Width = HighDPIHelper.Rescale(80);
            ts.ReadOnly = true;
            DataGridViewColumn n = parametersGrid.Columns["ModelName"];
            n.Width = HighDPIHelper.Rescale(60);
            n.ReadOnly = true;

            // Each assignment moves that column to the last place and shifts the earlier ones
            // left. The final order at the right end is ModelName, Time, OverallScore,
            // TestSetScore.
            n.DisplayIndex = parametersGrid.Columns.Count - 1;
            t.DisplayIndex = parametersGrid.Columns.Count - 1;
            os.DisplayIndex = parametersGrid.Columns.Count - 1;
            ts.DisplayIndex = parametersGrid.Columns.Count - 1;
        }

        /// <summary>
        /// Hides every column except special columns and names starting with "_", such as
        /// "_status". It then shows each named column; names that match no column are ignored.
        /// </summary>
        private void SetColumnsVisibility(IEnumerable<string> visibleColumns)
        {
            var cols = parametersGrid.Columns.OfType<DataGridViewColumn>().ToList();
            // hide all but special columns
            foreach (var c in cols)
            {
                if (SpecialColumns.Contains(c.Name))
                    continue;
                if (c.Name.StartsWith("_"))
                    continue;
                c.Visible = false;
            }

            foreach (var name in visibleColumns)
            {
                foreach (var c in cols)
                {
                    if (c.Name != name) continue;
                    c.Visible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes a header from the first row's exportable properties, then one line per row.
        /// Values are joined with ";" and null is written as "-". An empty list produces an empty
        /// file.
        /// </summary>
        private void ExportToCsv()
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = Translator.Tr("CSV files") + "|*.csv";
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                    return;
                var sb = new StringBuilder();
                bool first = true;
                foreach (var o in list.OfType<BaseParameter>())
                {
                    if (first)
                    {
                        first = false;
                        List<string> header = new List<string>();
                        foreach (var p in o.GetParameterProperties())
                        {
                            // The same filter is used for the header and the values, so each value
                            // lines up with its header name.
                            if (p.IgnoreExporting || p.Readonly || p.IgnoreInProperty)
                                continue;
                            header.Add(p.Name);
                        }

                        sb.AppendLine(string.Join(";", header));
                    }

                    List<string> line = new List<string>();
                    foreach (var p in o.GetParameterProperties())
                    {
                        if (p.IgnoreExporting || p.Readonly || p.IgnoreInProperty)
                            continue;
                        line.Add((p.Value ?? "-").ToString());
                    }

                    sb.AppendLine(string.Join(";", line));
                }

                File.WriteAllText(dialog.FileName, sb.ToString());
            }
        }

        /// <summary>
        /// Reads the header line and creates one ElementType object per later line. Each value is
        /// converted to its property's type and set; "-" leaves the property untouched. For header
        /// "A;B" and line "3;-", only A is set, from "3".
        /// </summary>
        private void ImportFromCsv()
        {
            try
            {
                source.SuspendBinding();
                disableUpdatingIndexes = true;

                using (var dialog = new OpenFileDialog())
                {
                    dialog.CheckFileExists = true;
                    dialog.Filter = Translator.Tr("CSV files") + "|*.csv";
                    DialogResult result = dialog.ShowDialog();
                    // A return inside the try still runs the finally block, so binding is resumed
                    // even when the dialog is cancelled.
                    if (result != DialogResult.OK)
                        return;
                    // The list is cleared only after a file is chosen. An empty file then leaves
                    // the grid empty.
                    list.Clear();
                    string[] lines = File.ReadAllLines(dialog.FileName);
                    if (lines.Length == 0)
                        return;
                    Type t = ElementType;
                    string[] header = lines[0].Split(';');

                    for (int i = 1; i < lines.Count(); i++)
                    {
                        var instance = Activator.CreateInstance(t);
                        var objPar = instance as BaseParameter;
                        string[] lineData = lines[i].Split(';');
                        var column = 0;
                        foreach (string data in lineData)
                        {
                            if (data == "-")
                            {
                                column++;
                                continue;
                            }

                            var prop = header[column];
                            Type type = objPar.GetParameterType(prop);
                            object convertedValue;
                            // Nullable types go through their TypeConverter; other types use
                            // Convert.ChangeType, which uses the current culture.
                            if (Nullable.GetUnderlyingType(type) != null)
                            {
                                TypeConverter converter = TypeDescriptor.GetConverter(type);
                                convertedValue = converter.ConvertFrom(data);
                            }
                            else
                            {
                                convertedValue = Convert.ChangeType(data, type);
                            }
                            objPar.SetValue(prop, convertedValue);
                            column++;
                        }

                        list.Add(instance);
                    }
                }

            }
            catch (Exception)
            {
                // Any failure stops the import here. Rows added before the failure stay in the
                // list.
                MessageBox.Show(Translator.Tr("Unable to import settings from CSV file"), 
                    Translator.Tr("Check if file is truncated or malformed."), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores binding and row numbers, validates every row, and shows each column
                // that now has a value in some row.
                source.ResumeBinding();
                source.ResetBindings(false);
                disableUpdatingIndexes = false;
                ShowRowNumber();
                ValidateAllRows();
                AssureAllFieldsAreVisible();
            }
        }

        private void ValidateAllRows()
        {
            if (list == null)
                return;
            for (var i = 0; i < list.Count; i++)
            {
                ValidateRow(i);
            }
        }

        private void removeRowButton_Click(object sender, EventArgs e)
        {
            RemoveRows();
        }

        /// <summary>
        /// Asks for confirmation, then removes the distinct rows of the selected cells, skipping
        /// the placeholder. Removing a bound grid row also removes its list item.
        /// </summary>
        private void RemoveRows()
        {
            var selectedRows =
                (from DataGridViewCell c in parametersGrid.SelectedCells select c.OwningRow).Distinct().ToList();
            if (!selectedRows.Any())
                return;
            var messageParameters = new MessageBoxParameters
            {
                Header =
                    selectedRows.Count > 1
                        ? Translator.Tr("Do you want to remove selected rows?")
                        : Translator.Tr("Do you want to remove selected row?"),
                Buttons = MessageBoxButtons.YesNo,
                Icon = MessageBoxIcon.Question
            };
            
            if (MessageBox.ShowCustom(messageParameters) != DialogResult.Yes)
                return;
            
            try
            {
                parametersGrid.CancelEdit();
                source.SuspendBinding();
                try
                {
                    foreach (DataGridViewRow row in selectedRows.Where(r => !r.IsNewRow))
                    {
                        parametersGrid.Rows.Remove(row);
                    }
                }
                finally
                {
                    source.ResumeBinding();
                }
            }
            catch { }
            UpdateBestResults();
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            RemoveAllRows();
        }

        /// <summary>
        /// Asks for confirmation, empties the list and refreshes the bold markers and statistics.
        /// </summary>
        private void RemoveAllRows()
        {
            var messageParameters = new MessageBoxParameters
            {
                Header =
                    Translator.Tr("Do you want to remove all rows?"),
                Buttons = MessageBoxButtons.YesNo,
                Icon = MessageBoxIcon.Question
            };
            
            if (MessageBox.ShowCustom(messageParameters) != DialogResult.Yes)
                return;
            
            list.Clear();
            source.ResetBindings(true);
            UpdateBestResults();
        }

        private void parametersLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowHideColumns();
        }

        /// <summary>
        /// Offers every column in a chooser except special columns, names starting with "#" or "_",
        /// and properties marked IgnoreInProperty, then applies the visibility choices on OK.
        /// </summary>
        private void ShowHideColumns()
        {
            using (var f = new ColumnsVisibilityForm())
            {
                var columns = new List<ColumnsVisibilityForm.Column>();
                foreach (var col in parametersGrid.Columns.Cast<DataGridViewColumn>())
                {
                    var colName = col.Name;
                    var param = FindPropertyByName(colName);
                    if (SpecialColumns.Contains(colName))
                        continue;
                    if (colName.StartsWith("#"))
                        continue;
                    if (colName.StartsWith("_"))
                        continue;
                    if (param.IgnoreInProperty)
                        continue;
                    columns.Add(new ColumnsVisibilityForm.Column(colName, param.NameWithShort, col.Visible, param.Tooltip));
                }

                var assembly = Assembly.GetExecutingAssembly();
                var name = assembly.GetName();
                // When the executing assembly's build number is below 1000, the CustomParameters
                // column is left out of the chooser.
                if (name.Version.Build < 1000)
                {
                    columns.RemoveAll(i => i.Name == "CustomParameters");
                }
                
                f.Columns = columns;
                if (f.ShowDialog(this) != DialogResult.OK) 
                    return;
                
                foreach (var item in f.Columns)
                {
                    parametersGrid.Columns[item.Name].Visible = item.Checked;
                }
            }

        }

        /// <summary>
        /// The location label and picker are enabled only while Save models is checked.
        /// </summary>
        void updateSaveModelState()
        {
            locationLabel.Enabled = saveModelsCheck.Checked;
            modelsLocation.Enabled = saveModelsCheck.Checked;
        }

        private void saveModelsCheck_CheckedChanged(object sender, EventArgs e)
        {
            updateSaveModelState();
        }

        private void additionalOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            contextMenuStrip1.Show(this, additionalOptions.Location);
        }
        
        private void exportGridToCSVFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportToCsv();
        }

        private void importGridFromCSVFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportFromCsv();
        }

        private void startButton_Click(object sender, EventArgs e)
        {
            StartTraining();
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            StopTraining();
        }

        private void generateGridLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Generate();
        }

        private void showReportLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowReport();
        }
        
        /// <summary>
        /// Rebuilds the name-to-text map from DefaultParameter, skipping properties whose value is
        /// null.
        /// </summary>
        private void UpdateDefaultValueDictionary()
        {
            defaultValues.Clear();
            foreach (var p in defaultParameter.GetParameterProperties())
            {
                if (p.Value != null)
                {
                    defaultValues[p.Name] = p.Value.ToString();
                }
            }
        }

        private void duplicateLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DuplicateRow();
        }

        /// <summary>
        /// Appends a clone of each selected row, except the placeholder, to the end of the list
        /// with its statistics reset, and colours the new row. Exceptions are swallowed.
        /// </summary>
        private void DuplicateRow()
        {
            try
            {
                parametersGrid.CancelEdit();
                var indexes =
                    (from DataGridViewCell c in parametersGrid.SelectedCells select c.OwningRow).Distinct().ToList();
                try
                {
                    source.SuspendBinding();
                    foreach (var row in indexes.Where(r => !r.IsNewRow))
                    {
                        // This local shadows the field index, so the row being trained is not
                        // affected.
                        var index = row.Index;
                        BaseParameter clone = this[index].Clone();
                        clone.ResetStatistics();
                        list.Add(clone);
                        ValidateRow(list.Count - 1);
                    }
                }
                finally
                {
                    source.ResumeBinding();
                }
            }
            catch { }
        }

        /// <summary>
        /// While true, the ListChanged handler added in Init skips its progress and row-number
        /// update.
        /// </summary>
        bool disableUpdatingIndexes = false;

        /// <summary>
        /// Packs the default parameter, end conditions, save options, visible column names and
        /// every row into XML. Any exception makes it return null.
        /// </summary>
        public string SerializeToString()
        {
            try
            {
                Serialization serialization = new Serialization();
                serialization.DefaultParameter = DefaultParameter.SerializeToString();
                GetEndConditions(out int? maxIter, out int? maxTime, out int? noImprovement, out float? validation);
                serialization.MaxTrainingIterations = maxIter;
                serialization.MaxTrainingTime = maxTime;
                serialization.NoImprovementLimit = noImprovement;
                serialization.ValidationScore = validation;
                serialization.SaveModels = saveModelsCheck.Checked;
                serialization.SaveReports = saveReportsCheck.Checked;
                serialization.Columns = parametersGrid.Columns.Cast<DataGridViewColumn>()
                    .Where(c => c.Visible)
                    .Select(c => c.Name)
                    .ToList();
                
                List<string> parameters = new List<string>();
                for (int i = 0; i < list.Count; i++)
                {
                    // The loop stops at the placeholder row's index; when that index equals
                    // list.Count, every list item is written.
                    if (parametersGrid.NewRowIndex == i)
                    {
                        break;
                    }

                    parameters.Add(((BaseParameter) list[i]).SerializeToString());
                }
                serialization.Parameters = parameters;

                using (var textWriter = new StringWriter())
                {
                    Serialization.Serializer.Serialize(textWriter, serialization);
                    return textWriter.ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Restores the state written by SerializeToString. Null or empty input is ignored.
        /// Exceptions are swallowed, so settings after the failing step are not applied, but the
        /// finally block still renumbers rows, shows columns with values and updates best results.
        /// </summary>
        public void DeserializeFromString(string data)
        {
            if (string.IsNullOrEmpty(data))
                return;
            try
            {
                source.SuspendBinding();
                disableUpdatingIndexes = true;
                using (var textReader = new StringReader(data))
                {
                    var serialization = (Serialization) Serialization.Serializer.Deserialize(textReader);
                    list.Clear();
                    foreach (string p in serialization.Parameters)
                    {
                        var instance = (BaseParameter) Activator.CreateInstance(ElementType);
                        instance.DeserializeFromString(p);
                        list.Add(instance);
                    }
                    // Rows are checked here against defaultParameter as it is before the saved
                    // default is loaded below.
                    ValidateAllRows();

                    if(serialization.DefaultParameter != null)
                        DefaultParameter.DeserializeFromString(serialization.DefaultParameter);
                    
                    if (!serialization.MaxTrainingIterations.HasValue)
                    {
                        maxIterationsSelectorCheck.Checked = false;
                    }
                    else
                    {
                        maxIterationsSelectorCheck.Checked = true;
                        // A NumericUpDown throws when the value lies outside its Minimum and
                        // Maximum; the empty catch then skips the remaining settings.
                        maxIterationsSelector.Value = serialization.MaxTrainingIterations.Value;
                    }

                    if (!serialization.MaxTrainingTime.HasValue)
                    {
                        maxTimerSelectorCheck.Checked = false;
                    }
                    else
                    {
                        maxTimerSelectorCheck.Checked = true;
                        maxTimerSelector.Value = serialization.MaxTrainingTime.Value;
                    }

                    if (!serialization.NoImprovementLimit.HasValue)
                    {
                        noIterWithProgressCheck.Checked = false;
                    }
                    else
                    {
                        noIterWithProgressCheck.Checked = true;
                        noIterWithProgressSelector.Value = serialization.NoImprovementLimit.Value;
                    }

                    if (!serialization.ValidationScore.HasValue)
                    {
                        validationScoreCheck.Checked = false;
                    }
                    else
                    {
                        validationScoreCheck.Checked = true;
                        validationScoreSelector.Value = (decimal) serialization.ValidationScore.Value;
                    }

                    SetColumnsVisibility(serialization.Columns);

                    saveModelsCheck.Checked = serialization.SaveModels;
                    saveReportsCheck.Checked = serialization.SaveReports;
                    updateSaveModelState();
                }
            }
            catch {}
            finally
            {
                source.ResumeBinding();
                source.ResetBindings(false);
                disableUpdatingIndexes = false;
                ShowRowNumber();
                AssureAllFieldsAreVisible();
                UpdateBestResults();
            }
        }

        /// <summary>
        /// XML form of the grid state. XmlSerializer leaves the initializer values in place for
        /// elements missing from the XML, so a document without them gets 50, 50 and true.
        /// </summary>
        public class Serialization
        {
            public string DefaultParameter { get; set; }

            public int? MaxTrainingIterations { get; set; } = 50;
            
            public int? MaxTrainingTime { get; set; } = 50;

            public int? NoImprovementLimit { get; set; }

            public float? ValidationScore { get; set; }

            public bool SaveModels { get; set; } = true;

            public bool SaveReports { get; set; } = true;

            public List<string> Columns { get; set; } = new List<string>();

            public List<string> Parameters { get; set; } = new List<string>();

            /// <summary>
            /// Built once and kept static. An XmlSerializer created with XmlAttributeOverrides
            /// generates a new serialization assembly on each construction, and those assemblies
            /// are not unloaded.
            /// </summary>
            public static XmlSerializer Serializer = new XmlSerializer(typeof(Serialization), new XmlAttributeOverrides());
        }

        /// <summary>
        /// For the placeholder row every item is disabled. Otherwise the report item needs an
        /// existing report file, and the model items need an existing ModelPath directory.
        /// Duplicate, remove and load model also need IsEditable.
        /// </summary>
        private void PrepareContextMenu(int index)
        {
            if (index == parametersGrid.NewRowIndex)
            {
                showReportToolStripMenuItem.Enabled = false;
                duplicateToolStripMenuItem.Enabled = false;
                removeToolStripMenuItem.Enabled = false;
                openModelDirectoryToolStripMenuItem.Enabled = false;
                loadModelToolStripMenuItem.Enabled = false;
            }
            else
            {
                var p = this[index];
                if (!string.IsNullOrEmpty(p.ReportFile))
                {
                    try
                    {
                        // If File.Exists throws, the report item keeps its previous Enabled state.
                        showReportToolStripMenuItem.Enabled = File.Exists(p.ReportFile);
                    }
                    catch
                    {
                        // ignored
                    }
                }
                else showReportToolStripMenuItem.Enabled = false;

                bool doesModelExists = false;
                if (!string.IsNullOrEmpty(p.ModelPath))
                {
                    try
                    {
                        doesModelExists = System.IO.Directory.Exists(p.ModelPath);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                openModelDirectoryToolStripMenuItem.Enabled = doesModelExists;
                loadModelToolStripMenuItem.Enabled = doesModelExists && IsEditable;
                
                duplicateToolStripMenuItem.Enabled = IsEditable;
                removeToolStripMenuItem.Enabled = IsEditable;
            }
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RemoveRows();
        }

        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateRow();
        }

        private void showReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowReport();
        }

        private void openModelDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenModelDirectory();
        }

        /// <summary>
        /// Opens Explorer with the "/select," switch so it shows the model directory selected
        /// inside its parent folder; nothing happens if the directory does not exist.
        /// </summary>
        private void OpenModelDirectory()
        {
            if (parametersGrid.RowCount > 1 && parametersGrid.SelectedCells.Count > 0 && parametersGrid.SelectedCells[0].RowIndex < list.Count)
            {
                BaseParameter p = this[parametersGrid.SelectedCells[0].RowIndex];
                if (System.IO.Directory.Exists(p.ModelPath))
                {
                    var arg = "/select,\"" + p.ModelPath + "\"";
                    var pi = new ProcessStartInfo("Explorer.exe", arg);
                    pi.UseShellExecute = true;
                    Process.Start(pi);
                }
            }
        }

        private void loadModelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectModel();
        }

        /// <summary>
        /// Each end-condition selector is enabled only while its checkbox is checked;
        /// GetEndConditions reads the checkbox, not the selector's Enabled state.
        /// </summary>
        private void maxIterationsSelectorCheck_CheckedChanged(object sender, EventArgs e)
        {
            maxIterationsSelector.Enabled = maxIterationsSelectorCheck.Checked;
        }

        private void maxTimerSelectorCheck_CheckedChanged(object sender, EventArgs e)
        {
            maxTimerSelector.Enabled = maxTimerSelectorCheck.Checked;
        }

        private void noIterWithProgressCheck_CheckedChanged(object sender, EventArgs e)
        {
            noIterWithProgressSelector.Enabled = noIterWithProgressCheck.Checked;
        }

        private void validationScoreCheck_CheckedChanged(object sender, EventArgs e)
        {
            validationScoreSelector.Enabled = validationScoreCheck.Checked;
        }

        private void continueButton_1(object sender, EventArgs e)
        {
            ContinueTraining();
        }

        private void closeButton_1(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing is refused while the worker thread is alive. FinishTraining joins it, and
        /// ReportCancel cancels its token so it exits.
        /// </summary>
        private void GridSearchForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (workerThread?.IsAlive ?? false)
            {
                MessageBox.Show(Translator.Tr("Training must be stopped"), Translator.Tr("Stop training before closing this window."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns null when DefaultParameter has no property with that name.
        /// </summary>
        private ParameterProperty FindPropertyByName(string name)
        {
            var p = defaultParameter.GetParameterProperties().FirstOrDefault(prop => prop.Name == name);
            return p;
        }

        /// <summary>
        /// Called by subclasses. It matches columns by DataPropertyName and uses ShortName, or Name
        /// when that is null, as the header text.
        /// </summary>
        protected void InitTooltips()
        {
            foreach (var column in parametersGrid.Columns.OfType<DataGridViewColumn>())
            {
                var dataProperty = column.DataPropertyName;
                var property = FindPropertyByName(dataProperty);
                if (property == null)
                    continue;
                column.ToolTipText = property.Tooltip;
                column.HeaderText = property.ShortName ?? property.Name;
            }
        }

        /// <summary>
        /// Colours and bolds once the form is shown, when the grid has created its rows.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ValidateAllRows();
            UpdateBestResults();
        }

        /// <summary>
        /// Fires every 500 ms while a run is active, as set by the designer, and refreshes the time
        /// estimate.
        /// </summary>
        private void timeUpdater_Tick(object sender, EventArgs e)
        {
            UpdateTime();
        }

        /// <summary>
        /// Makes a column visible when any row has a non-null value for that property. It never
        /// hides columns.
        /// </summary>
        private void AssureAllFieldsAreVisible()
        {
            HashSet<string> nonEmptyProperties = new HashSet<string>();
            foreach (BaseParameter parameter in list)
            {
                var type = parameter.GetType();
                var props = parameter.GetParameterProperties();
                foreach (var property in props)
                {
                    if (property.IgnoreInProperty)
                        continue;
                    var p = property.Value;
                    if (p != null)
                    {
                        nonEmptyProperties.Add(property.Name);
                    }
                }
            }

            foreach (DataGridViewColumn column in parametersGrid.Columns)
            {
                if (nonEmptyProperties.Contains(column.Name))
                    column.Visible = true;
            }
        }

        /// <summary>
        /// AddNew appends a new ElementType object. ImportDataRequested handlers fill it, and then
        /// the last row is validated and columns with values are shown.
        /// </summary>
        private void importLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var instance = list.AddNew();
            ImportDataRequested?.Invoke(instance);
            ValidateRow(list.Count - 1);
            AssureAllFieldsAreVisible();
        }

        /// <summary>
        /// Cancels before joining, so a Worker still waiting on reset exits and Join returns. Then
        /// it releases the token source, the italic font and the blank image.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            if (disposing)
            {
                source?.Dispose();
                cancellationSource?.Cancel();
                workerThread?.Join();
                cancellationSource?.Dispose();
                italicFont?.Dispose();
                emptyImage?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
