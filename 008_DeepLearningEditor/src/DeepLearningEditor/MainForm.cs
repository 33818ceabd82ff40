/*
 * Runs the start window, which either takes a folder holding an existing model or a type for a new
 * model, and then hands off to a plugin dialog editor. The constructor loads languages, an
 * optional custom icon, plugins and recent paths, and fills the type list. Init stores the parsed
 * options that MainForm_Load and OpenPlugin read, so it must run before the form loads for a
 * command-line model path to open automatically. OpenPlugin resolves a training mode, maps it to
 * an editor type, passes flags as named resources, shows the editor modally and turns its result
 * resources into Program.ErrorCode. Language changes in the settings rebuild the language menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using TallaRo;
using TallaRo.Controls;
using TallaRo.Data.Dialogs;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using WelreVio.Data;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;
using ZENLEVIO.Forms;
using Control = System.Windows.Forms.Control;

namespace DeepLearningEditor
{
    public partial class MainForm : Form, ITranslatableControl
    {
        /// <summary>
        /// Base set of modes offered for new models; the static constructor may extend it before
        /// any instance is built.
        /// </summary>
        private static TrainingMode[] trainingModes = { TrainingMode.ObjectDetection, TrainingMode.Classification, TrainingMode.AnomalyDetection, TrainingMode.OCR };

        static MainForm()
        {
            // On trunk builds three more modes are appended, so the list grows from four entries
            // to seven.
            if (VersionInformation.IsTrunk)
            {
                List<TrainingMode> additionalTrainingModes = new List<TrainingMode>();
                additionalTrainingModes.AddRange(trainingModes);
                additionalTrainingModes.Add(TrainingMode.Extraction);
                additionalTrainingModes.Add(TrainingMode.BarcodeReader);
                additionalTrainingModes.Add(TrainingMode.Segmentation);
                trainingModes = additionalTrainingModes.ToArray();
            }
        }

        /// <summary>
        /// Filled once by FillAlgorithmsComboBox in name-sorted order; its keys become the combo's
        /// SelectedValue, which OpenPlugin casts back to TrainingMode.
        /// </summary>
        readonly Dictionary<TrainingMode, string> comboBoxDictionary = new Dictionary<TrainingMode, string>();
        private IDataDialog dialogEditor;
        /// <summary>
        /// Index 0 holds the hint for an existing model and index 1 the hint for a new one; it is
        /// filled by Retranslate and read by ValidateControls.
        /// </summary>
        private string[] selectionInformations;
        private CommandLine commandLine;

        public MainForm()
        {
            InitializeComponent();

            // Minimum and maximum share the height of 225 (scaled for DPI), so the window can be
            // resized only in width.
            MinimumSize = HighDPIHelper.Rescale(new Size(572, 225));
            MaximumSize = HighDPIHelper.Rescale(new Size(1900, 225));

            DLSettings.Instance.LoadLanguages();
            // Any later change of the settings language, including one from the language menu,
            // reapplies it to the translator and rebuilds the indicator.
            DLSettings.Instance.LanguageChanged += (s, e) =>
            {
                UpdateLanguageIndicators();
            };

            // A custom_icon.ico beside the entry assembly replaces the form icon; the flag also
            // tells Dispose to release that icon.
            string iconPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "custom_icon.ico");
            if (File.Exists(iconPath))
            {
                DLSettings.Instance.UseCustomIcon = true;
                using (var imageFile = Image.FromFile(iconPath))
                {
                    var customIcon = Icon.FromHandle(((Bitmap)imageFile).GetHicon());
                    Icon = customIcon;
                    DLSettings.Instance.CustomIcon = customIcon;
                }
            }

            RefreshLanguageIndicator();
            RefreshLanguageCheckStates();

            Translator.RegisterTranslation(this);
            string pluginsFolderPath = Path.Combine(Application.StartupPath, "Plugins");
            List<string> errorCollection = new List<string>();
            // Load failures are collected instead of shown one by one, then reported together in a
            // single message.
            DataHandlerManager.Instance.AssemblyLoadFailed += (error) =>
            {
                errorCollection.Add(error);
            };

            // Without a Plugins folder nothing is loaded, and OpenPlugin will then report that no
            // editor matches the mode.
            if (Directory.Exists(pluginsFolderPath))
            {
                DataHandlerManager.Instance.TryLoadFromDirectory(pluginsFolderPath);
            }

            if (errorCollection.Count > 0)
            {
                ShowError(Translator.Tr("Unable to load assemblies:\n") + string.Join("\n", errorCollection));
            }

            directorySelector.RecentFiles = DLSettings.Instance.RecentModelPaths.Select(f => f.Path).ToList();
            FillAlgorithmsComboBox();
            Closed += Form_Closed;
        }

        /// <summary>
        /// Order matters: the translator language is set first, then the thread UI culture, then
        /// the menu is rebuilt and its check marks are set.
        /// </summary>
        private void UpdateLanguageIndicators()
        {
            Translator.SetLanguageBySymbol(DLSettings.Instance.Language);
            Translator.SetCurrentThreadUICulture();
            RefreshLanguageIndicator();
            RefreshLanguageCheckStates();
        }

        internal void Init(CommandLine options)
        {
            commandLine = options;

            void SelectLanguageAndUpdateIndicators(string lang)
            {
                DLSettings.Instance.Language = lang;
                UpdateLanguageIndicators();
            }

            // An exactly known symbol wins; otherwise "zh-hans" maps to zh_CN and "zh-hant" to
            // zh_TW if those are loaded. Any other value is ignored and the current language
            // stays, e.g. "zh-hans" with only zh_CN loaded selects zh_CN.
            if (options != null && !string.IsNullOrEmpty(commandLine.Language))
            {
                if (Translator.HasLanguageSymbol(commandLine.Language))
                {
                    SelectLanguageAndUpdateIndicators(commandLine.Language);
                    return;
                }

                if (commandLine.Language == "zh-hans" && Translator.HasLanguageSymbol("zh_CN"))
                {
                    SelectLanguageAndUpdateIndicators("zh_CN");
                    return;
                }

                if (commandLine.Language == "zh-hant" && Translator.HasLanguageSymbol("zh_TW"))
                {
                    SelectLanguageAndUpdateIndicators("zh_TW");
                    return;
                }
            }
        }

        /// <summary>
        /// Reads each mode's display name from an empty configuration object, then sorts the pairs
        /// by that name with culture-sensitive string comparison.
        /// </summary>
        private void FillAlgorithmsComboBox()
        {
            List<Tuple<TrainingMode, string>> comboBoxFillingList = new List<Tuple<TrainingMode, string>>();
            for (int i = 0; i < trainingModes.Length; i++)
            {
                string editorName = ConfigurationFactory.CreateEmptyObject(trainingModes[i]).EditorName;
                comboBoxFillingList.Add(Tuple.Create(trainingModes[i], editorName));
            }

            comboBoxFillingList.Sort((a, b) =>
            {
                return a.Item2.CompareTo(b.Item2);
            });

            foreach (Tuple<TrainingMode, string> t in comboBoxFillingList)
            {
                comboBoxDictionary.Add(t.Item1, t.Item2);
            }

            // The binding shows the dictionary Value (editor name) and returns the Key (mode), so
            // the list shows names while code reads modes.
            newModelComboBox.DataSource = new BindingSource(comboBoxDictionary, null);
            newModelComboBox.DisplayMember = "Value";
            newModelComboBox.ValueMember = "Key";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The custom icon was built from an icon handle here, so it is released only in
                // that case.
                if (DLSettings.Instance.UseCustomIcon)
                {
                    Icon?.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears and rebuilds the drop-down with one item per loaded language, labelled with its
        /// symbol in upper case. The header shows the current language symbol the same way.
        /// </summary>
        private void RefreshLanguageIndicator()
        {
            languageIndicatorMenuItem.DropDownItems.Clear();

            var loaded = Translator.LoadedLanguages.Select(x => Translator.GetSymbolByName(x.LanguageName)).ToList();
            languageIndicatorMenuItem.Text = DLSettings.Instance.Language.ToUpperInvariant();

            foreach (string symbol in loaded)
            {
                var item = new ToolStripMenuItem
                {
                    Text = symbol.ToUpperInvariant(),
                    Name = "languageToolStripMenuItemForSymbol" + symbol,
                    AutoSize = true
                };

                item.Click += languageStripItemClick;
                languageIndicatorMenuItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Maps the clicked label back to a loaded symbol, ignoring case, and falls back to "en"
        /// when none matches; setting Language raises the settings event handled in the
        /// constructor.
        /// </summary>
        private void languageStripItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            var symbol =
                Translator
                    .LoadedLanguages
                    .Where(x => Translator.GetSymbolByName(x.LanguageName)
                        .Equals(item.Text, StringComparison.InvariantCultureIgnoreCase))
                    .Select(x => Translator.GetSymbolByName(x.LanguageName));

            DLSettings.Instance.Language = symbol.FirstOrDefault() ?? "en";
            item.Checked = true;
        }

        private void RefreshLanguageCheckStates()
        {
            foreach (ToolStripMenuItem item in languageIndicatorMenuItem.DropDownItems)
            {
                // Comparison ignores case because item labels are upper-cased symbols while the
                // setting keeps its own casing.
                item.Checked = item.Text.Equals(DLSettings.Instance.Language, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public void Retranslate()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            selectionInformations = new string[]
            {
                Translator.Tr("Please select a path to folder containing the pluginconfig.xml file."),
                Translator.Tr("Please select type of a model that you would like to create.")
            }; 
            newModelRadioBtn.Text = Translator.Tr("Create new model");
            existingModelRadioBtn.Text = Translator.Tr("Use existing model");
            btnOK.Text = Translator.Tr("&OK");
            btnExit.Text = Translator.Tr("&Exit");
            Text = Translator.Tr("Deep Learning Editor") + string.Format(" {0}.{1}", version.Major, version.Minor);
            languageIndicatorMenuItem.ToolTipText = Translator.Tr("Language");
            ValidateControls();
        }

        public bool IsTranslatableControlDisposed()
        {
            return IsDisposed;
        }

        private void Form_Closed(object sender, EventArgs e)
        {
            DLSettings.Save();
        }

        private void LanguageIndicatorMenuItemOnDropDownOpening(object sender, EventArgs eventArgs)
        {
            var item = sender as ToolStripMenuItem;
            if (item == null)
            {
                return;
            }

            var toolStrip = item.GetCurrentParent();

            var cursorX = Cursor.Position.X;
            var screenMaxX = Screen.FromControl(toolStrip).Bounds.Right;
            // Opens leftward while the cursor is left of the screen's right edge, e.g. with edge
            // 1920 and cursor 1900 it opens BelowLeft, and rightward otherwise.
            item.DropDownDirection = screenMaxX > cursorX ? ToolStripDropDownDirection.BelowLeft : ToolStripDropDownDirection.BelowRight;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            OpenPlugin();
        }

        private void ShowError(string errorMessage)
        {
            ZENLEVIO.Forms.MessageBox.Show(errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void OpenPlugin()
        {
            try
            {
                // If pluginconfig.xml has no Mode element, Unknown is passed on to GetTypeFromMode
                // unchanged.
                TrainingMode trainingMode = TrainingMode.Unknown;

                if (newModelRadioBtn.Checked)
                {
                    trainingMode = (TrainingMode)newModelComboBox.SelectedValue;
                }
                else
                {
                    string xmlCfgPath = Path.Combine(directorySelector.FileName, "pluginconfig.xml");
                    if (!File.Exists(xmlCfgPath))
                    {
                        ShowError(Translator.Tr("Configuration file not found"));
                        return;
                    }

                    var xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.Load(xmlCfgPath);

                    // Only the first Mode element counts: after trimming its text it must parse as
                    // a TrainingMode name, e.g. " OCR " gives OCR, otherwise the file is rejected.
                    foreach (System.Xml.XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                    {
                        if (node.Name != "Mode")
                        {
                            continue;
                        }

                        if (Enum.TryParse(node.InnerText.Trim(), out trainingMode))
                        {
                            break;
                        }

                        ShowError(Translator.Tr("Invalid configuration file"));
                        return;
                    }
                }

                string editorType = ConfigurationFactory.GetTypeFromMode(trainingMode);
                if (string.IsNullOrEmpty(editorType))
                {
                    ShowError(Translator.Tr("Unable to determine editor mode. {0}", trainingMode.ToString()));
                    return;
                }

                dialogEditor = DataHandlerManager.Instance.GetDialogEditor(editorType);
                if (dialogEditor == null)
                {
                    ShowError(Translator.Tr("Unable to determine editor mode. {0}", editorType));
                    return;
                }

                // For an existing model the data's string value carries the selected folder path.
                Amr.Data newData = Amr.Type.Env.NewData(editorType);
                if (existingModelRadioBtn.Checked)
                {
                    newData.asString().Value = directorySelector.FileName;
                }

                // Command-line flags become named CustomResources set to true; a new model also
                // gets CreateOnly.
                List<WelreVio.Data.IDataResource> resourceList = new List<WelreVio.Data.IDataResource>();
                if (commandLine != null)
                {
                    if (commandLine.AlwaysOnTop)
                    {
                        resourceList.Add(new CustomResource("AlwaysOnTop", true));
                    }

                    if (commandLine.DisableChangingLocation)
                    {
                        resourceList.Add(new CustomResource("DisableChangingLocation", true));
                    }

                    if (commandLine.StartService)
                    {
                        resourceList.Add(new CustomResource("StartServiceAfterLoad", true));
                    }

                    if (commandLine.Train)
                    {
                        resourceList.Add(new CustomResource("StartTrainingAfterLoad", true));
                    }
                }

                if (newModelRadioBtn.Checked)
                {
                    resourceList.Add(new CustomResource("CreateOnly", true));
                }

                dialogEditor.SetResources(resourceList);
                dialogEditor.SetData(newData, editorType);
                // Blocks until the editor closes, after which the resources it returns are read
                // back.
                dialogEditor.ShowDialog(null);

                var resultResourceList = dialogEditor.GetResources();
                if (resultResourceList != null)
                {
                    // FinishedCorrectly sets 0 and ErrorOccurred sets 1. Since the second check
                    // runs later, 1 wins when both are present, and neither leaves ErrorCode
                    // unchanged.
                    if (resultResourceList
                        .OfType<CustomResource>()
                        .Any(cr => cr.Name == "FinishedCorrectly"))
                    {
                        Program.ErrorCode = 0;
                    }

                    if (resultResourceList
                        .OfType<CustomResource>()
                        .Any(cr => cr.Name == "ErrorOccurred"))
                    {
                        Program.ErrorCode = 1;
                    }
                }

                dialogEditor.Dispose();


                // With a model path on the command line the run is one-shot: the form closes once
                // the editor returns.
                if (commandLine?.ModelPathDefined ?? false)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The form stays open. The dialog shows the message and puts the main exception,
                // one level of inner exception and their stack traces into its details.
                string errorMessage = ex.Message;
                var details = new StringBuilder();
                details.AppendLine("[Main exception]");
                details.AppendLine(ex.Message);
                details.AppendLine();
                if (ex.InnerException != null)
                {
                    details.AppendLine("[Internal exception]");
                    details.AppendLine(ex.InnerException.Message);
                    details.AppendLine();
                }

                if (!string.IsNullOrEmpty(ex.StackTrace))
                {
                    details.AppendLine("[Main exception stack trace]");
                    details.AppendLine("--------------------");
                    details.AppendLine(ex.StackTrace);
                    details.AppendLine();
                }

                if (ex.InnerException != null && !string.IsNullOrEmpty(ex.InnerException.StackTrace))
                {
                    details.AppendLine("[Internal exception stack trace]");
                    details.AppendLine("--------------------");
                    details.AppendLine(ex.InnerException.StackTrace);
                }

                ZENLEVIO.Forms.MessageBox.ShowCustom(new MessageBoxParameters()
                {
                    Title = Translator.Tr("Deep Learning Editor"),
                    Header = Translator.Tr("Unexpected error occurred"),
                    Message = errorMessage,
                    Details = details.ToString(),
                    Buttons = MessageBoxButtons.OK,
                    Icon = MessageBoxIcon.Error
                });
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void existingModelRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        private void newModelRadioBtn_CheckedChanged(object sender, EventArgs e)
        {
            ValidateControls();
        }

        /// <summary>
        /// Enables only the input that matches the checked option and shows its hint;
        /// selectionInformations must already be filled.
        /// </summary>
        private void ValidateControls()
        {
            directorySelector.Enabled = existingModelRadioBtn.Checked;
            newModelComboBox.Enabled = newModelRadioBtn.Checked;

            if (directorySelector.Enabled)
            {
                selectionInformationLabel.Text = selectionInformations[0];
            }
            else
            {
                selectionInformationLabel.Text = selectionInformations[1];
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // commandLine is null when Init was not called, so nothing opens automatically.
            if (!string.IsNullOrEmpty(commandLine?.ModelPath))
            {
                directorySelector.FileName = commandLine.ModelPath;
                // Checking this option makes OpenPlugin take the folder branch that reads
                // pluginconfig.xml.
                existingModelRadioBtn.Checked = true;
                OpenPlugin();
            }
        }
    }
}
