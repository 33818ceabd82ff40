using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BravaRex;
using TallaRo.Data.Dialogs.TrainingEditorBase;
using WelreVio.Data;
using ZENLEVIO.Common;
using ZENLEVIO.Forms;
using Image = BravaRex.Image;
using Path = BravaRex.Path;
using MessageBox = ZENLEVIO.Forms.MessageBox;

namespace TallaRo.Data.Dialogs.CalibrationV2
{
    /// <summary>
    /// The calibration designer's window in its plainest form: the image list, a view of the
    /// current image, the parameters, one button a job and the results.
    /// </summary>
    internal class CalibrationWindow : Form, IView
    {
        private readonly ListBox imagesList = new ListBox { Dock = DockStyle.Left, Width = 260, SelectionMode = SelectionMode.MultiExtended };
        private readonly PictureBox imageView = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly PropertyGrid parametersGrid = new PropertyGrid { Dock = DockStyle.Right, Width = 240, ToolbarVisible = false };
        private readonly TextBox statistics = new TextBox { Dock = DockStyle.Bottom, Height = 80, Multiline = true, ReadOnly = true };
        private readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly ComboBox setCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 110 };
        private readonly List<string> loadingErrors = new List<string>();
        private SelectionManager selectionManager;
        private IModel model;
        private ParametersSet parameters = new ParametersSet();
        private bool updatingList;

        public CalibrationWindow()
        {
            Text = Translator.Tr("Calibration Editor");
            Size = new System.Drawing.Size(1000, 640);
            setCombo.Items.AddRange(Enum.GetNames(typeof(ImageSetType)));
            setCombo.SelectedIndex = 0;
            buttons.Controls.Add(setCombo);
            AddButton("Add images...", () => RequestAddNewImageWithDialog?.Invoke(SelectedSet));
            AddButton("Remove", () => RequestRemoveElement?.Invoke(imagesList.SelectedItems.Cast<IElement>().ToList(), SelectedSet));
            AddButton("Find boards", () => RequestFindBoards?.Invoke());
            AddButton("Calibrate", () => RequestCalibration?.Invoke());
            AddButton("Find transform boards", () => RequestFindBoardsForTransform_Multigrid?.Invoke(true));
            AddButton("Estimate transform", () => RequestTransformEstimation?.Invoke());
            AddButton("Create rectification map", () => RequestSpatialMapCreation?.Invoke());
            var ok = AddButton("OK", () => { DialogResult = DialogResult.OK; });
            AddButton("Cancel", () => { DialogResult = DialogResult.Cancel; });
            imagesList.SelectedIndexChanged += (s, e) =>
            {
                if (!updatingList)
                {
                    RequestSelectImages?.Invoke(new HashSet<IElement>(imagesList.SelectedItems.Cast<IElement>()), SelectedSet);
                }
            };
            parametersGrid.PropertyValueChanged += (s, e) => ParametersChanged?.Invoke(SelectedSet);
            Controls.Add(imageView);
            Controls.Add(imagesList);
            Controls.Add(parametersGrid);
            Controls.Add(statistics);
            Controls.Add(buttons);
            FormClosing += (s, e) =>
            {
                bool cancel = false;
                if (DialogResult != DialogResult.OK)
                {
                    CancelRequested?.Invoke(ref cancel);
                }

                e.Cancel = cancel;
            };
        }

        private ImageSetType SelectedSet => (ImageSetType)setCombo.SelectedIndex;

        private Button AddButton(string text, Action action)
        {
            var button = new Button { Text = Translator.Tr(text), AutoSize = true };
            button.Click += (s, e) => action();
            buttons.Controls.Add(button);
            return button;
        }

        /// <summary>The errors met while loading, to be shown once the window opens.</summary>
        public IReadOnlyList<string> LoadingErrors => loadingErrors;

        /// <summary>The image list's items, as listed.</summary>
        public IEnumerable<object> ListedImages => imagesList.Items.Cast<object>();

        public IWin32Window Window => this;

        public event Func<bool> RequestCalibration;
        public event Func<bool> RequestFindBoards;
        public event Action<List<IElement>, ImageSetType> RequestRemoveElement;
        public event Action<IElement, bool, ImageSetType> RequestSelectImage;
        public event Action<HashSet<IElement>, ImageSetType> RequestSelectImages;
        public event Action<ImageSetType> ParametersChanged;
        public event Action<ImageSetType> RequestModelReset;
        public event Func<ImageSetType, int> RequestAddNewImageWithDialog;
        public event Func<ImageSetType, string[], bool> RequestAddNewImage;
        public event Action RequestGeneralData;
        public event Action PointListChanged;
        public event Func<bool> RequestTransformEstimation;
        public event Func<int, bool, bool?> RequestFindBoardsForTransform;
        public event Func<bool, bool?> RequestFindBoardsForTransform_Multigrid;
        public event Func<bool> RequestSpatialMapCreation;
        public event RefBoolHandler CancelRequested;
        public event RefBoolHandler ModelSizeNotificationRequested;
        public event Action<CalibrationElement, string> ElementPathChangeRequested;
        public event Func<Image, ImageSetType, bool> RequestImportElementFromProgram;
        public event DefaultParametersHandler DefaultParametersRequested;
        public event Action<List<Path>> RequestUnmapSourcePixels;
        public event DefaultOriginHandler RequestCalculateDefaultOrigin;
        public event Action InverseAxisChanged;
        public event Action BoardThicknessChanged;

        public void AddLoadingError(string message)
        {
            loadingErrors.Add(message);
        }

        /// <summary>The program's images are not offered here; images come from files.</summary>
        public void SetImagesFromProgram(List<BackgroundImageResource> images)
        {
        }

        public void UpdateImagesList()
        {
            updatingList = true;
            imagesList.BeginUpdate();
            imagesList.Items.Clear();
            if (selectionManager != null)
            {
                foreach (var element in selectionManager.FilteredElements)
                {
                    imagesList.Items.Add(element);
                }

                foreach (var element in selectionManager.SelectedElements)
                {
                    imagesList.SelectedItems.Add(element);
                }
            }

            imagesList.EndUpdate();
            updatingList = false;
        }

        public string[] ChooseNewImages()
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = "Images|*.png;*.bmp;*.jpg;*.jpeg;*.tif;*.tiff|All files|*.*" })
            {
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileNames : null;
            }
        }

        public DialogResult ShowMessageBox(MessageBoxParameters parameters)
        {
            return MessageBox.ShowCustom(parameters);
        }

        public bool AskForReplacingPoints()
        {
            return MessageBox.Show(this, Translator.Tr("Calibration Editor"), Translator.Tr("Replace the existing points?"), "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        public bool AskForNewImageDirectory(out string path)
        {
            using (var dialog = new SaveFileDialog { Filter = "PNG|*.png" })
            {
                path = dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
                return path != null;
            }
        }

        public void ShowElementSpecificData(ElementStatistics stats, bool elementChanged)
        {
            var old = imageView.Image;
            imageView.Image = stats?.Image == null ? null : new Bitmap(stats.Image);
            old?.Dispose();
            if (stats != null)
            {
                statistics.Text = stats.Text;
            }
        }

        public void ShowGeneralStatistics(string text)
        {
            statistics.Text = text;
        }

        public void ResetView(ImageSetType type)
        {
        }

        public void UpdateSavingState(PluginOptions options)
        {
            Text = Translator.Tr("Calibration Editor") + (options.Changed ? " *" : "");
        }

        public void GetParameters(ref ParametersSet args)
        {
            args = parameters;
        }

        public void SetParameters(ParametersSet newParameters)
        {
            parameters = newParameters ?? new ParametersSet();
            parametersGrid.SelectedObject = parameters;
        }

        public void InitializeBeforeShow()
        {
            loadingErrors.Clear();
        }

        /// <summary>The rectification map designer starts on the images of the map.</summary>
        public void SetMode(PluginType type)
        {
            setCombo.SelectedIndex = type == PluginType.CameraModel ? 0 : (int)type;
        }

        public void RestoreFirstPage()
        {
            setCombo.SelectedIndex = 0;
        }

        public void SetSelectionManager(SelectionManager manager, IModel newModel)
        {
            selectionManager = manager;
            model = newModel;
        }

        public IProgressBarWindow CreateProgressBarWindow(string title, string description, string cancelText, bool showCancel)
        {
            return new ProgressWindow(title, description, cancelText, showCancel);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UpdateImagesList();
            if (loadingErrors.Count > 0)
            {
                MessageBox.Show(this, Translator.Tr("Calibration Editor"), Translator.Tr("Loading errors"), string.Join(Environment.NewLine, loadingErrors), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    /// <summary>A window with a label and a marquee bar, polling whether its job has finished.</summary>
    internal class ProgressWindow : Form, IProgressBarWindow
    {
        private readonly Timer timer = new Timer();
        private readonly Button cancel;
        private readonly string cancelText;

        public ProgressWindow(string title, string description, string cancelText, bool showCancel)
        {
            this.cancelText = cancelText;
            Text = title;
            Size = new System.Drawing.Size(360, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            Controls.Add(new Label { Text = description, Dock = DockStyle.Top });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Top });
            cancel = new Button { Text = Translator.Tr("Cancel"), Dock = DockStyle.Bottom, Visible = showCancel };
            cancel.Click += (s, e) =>
            {
                var args = new CancelEventHandlerArgs();
                TryCancel?.Invoke(this, args);
                cancel.Enabled = false;
                cancel.Text = this.cancelText ?? cancel.Text;
                if (args.Canceled)
                {
                    Close();
                }
            };
            Controls.Add(cancel);
            timer.Tick += (s, e) =>
            {
                var args = new FinishedEventHandlerArgs();
                Finished?.Invoke(this, args);
                if (args.Finished)
                {
                    timer.Stop();
                    Close();
                }
            };
            Shown += (s, e) => timer.Start();
        }

        public bool CancelDisabled
        {
            get => !cancel.Enabled;
            set => cancel.Enabled = !value;
        }

        public int Interval
        {
            get => timer.Interval;
            set => timer.Interval = value;
        }

        public event EventHandler<FinishedEventHandlerArgs> Finished;
        public event EventHandler<CancelEventHandlerArgs> TryCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
