/*
 * Shows and edits the application settings held by SettingsManager.Settings, with nothing written
 * back until OK or Apply is pressed. The constructor builds the controls, translates their
 * captions, then copies the settings into them. Any edit fires SettingsChanged, which enables
 * Apply. OK and Apply both call UpdateSettings, which copies the controls back into the shared
 * settings object and saves it. Apply also retranslates and reloads the form, so a new language
 * shows at once and Apply is disabled again. Cancel only closes the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Runtime.StartupServices;
using ZENLEVIO.Common;

namespace TallaRo.Runtime.Settings
{
    public class SettingsWindow : Form
	{
		#region Fields

		/// <summary>
		/// Set by LoadSettings and opened by the Navigate button; it is computed from the user's
		/// documents folder, not read from the settings.
		/// </summary>
		private string _globalUSerFiltersDirectory;

		private IContainer components;
		private Button applyButton;
		private Button cancelButton;
		private Button okButton;
		private GroupBox groupStartup;
		private Button btnClearStartUp;
		private Button btnSelectStartUp;
		private TextBox textBoxStartup;
		private Label labelStartupProject;
		private GroupBox groupRemoteControl;
		private OpenFileDialog openFileDialog;
		private TextBox textBoxRemoteControlPassword;
		private Label lblRmtCtrlLbl;
		private CheckBox checkBoxRemoteControlEnabled;
		private CheckBox checkBoxSmartGrabber;
		private CheckBox checkBoxWindowsShell;
		private CheckBox checkBoxDeepLearning;
		public StartupListControl startupListControl;
		private GroupBox groupBoxGlobalUF;
		private Button buttonNavigateToGlobalUF;
		private TextBox textBoxGlobalUF;
		private Label labelGlobalUF;
		private GroupBox groupLanguage;
		private ComboBox comboLanguage;
		private Label labelUILanguage;
		private Label additionalProcessesLabel;
		private TableLayoutPanel groupsLayoutPanel;
		private TableLayoutPanel buttonsLayoutPanel;

		#endregion

		#region Nested Types

		/// <summary>
		/// Item for the language combo box. A null or empty symbol marks the "System default"
		/// entry; otherwise the symbol is appended to the name, so ("English", "en") shows as
		/// "English (en)".
		/// </summary>
		private class LanguageItem
		{
			public string DisplayName;
			public string Symbol;

			public LanguageItem(string name, string symbol)
			{
				DisplayName = string.IsNullOrEmpty(symbol) ? name : $"{name} ({symbol})";
				Symbol = symbol;
			}

			public override string ToString()
			{
				return DisplayName;
			}
		}

		#endregion

		/// <summary>
		/// InitializeComponent must run first because the other two calls write to its controls.
		/// LoadSettings runs last so that the change events fired while filling the controls are
		/// cancelled by its final disabling of Apply.
		/// </summary>
		public SettingsWindow()
        {
            InitializeComponent();
            Retranslate();
            LoadSettings();
        }

        void Retranslate()
        {
            applyButton.Text = Translator.Tr("Apply");
            cancelButton.Text = Translator.Tr("Cancel");
            okButton.Text = Translator.Tr("OK");
            groupStartup.Text = Translator.Tr("Startup");
            additionalProcessesLabel.Text = Translator.Tr("Run these programs after start: ");
            checkBoxWindowsShell.Text = Translator.Tr("Set {0} Executor as the main system application (for the current user only)", "PribeTec");
            checkBoxDeepLearning.Text = Translator.Tr("Start Deep Learning service on startup");
            btnClearStartUp.Text = Translator.Tr("Clear");
            labelStartupProject.Text = Translator.Tr("Startup project:");
            groupRemoteControl.Text = Translator.Tr("Remote Control");
            checkBoxSmartGrabber.Text = Translator.Tr("Enable smart grabber");
            lblRmtCtrlLbl.Text = Translator.Tr("Remote control password:");
            checkBoxRemoteControlEnabled.Text = Translator.Tr("Allow remote control");
            openFileDialog.Filter = Translator.Tr("Executor files (*.avproj; *.avexe)|*.avproj;*.avexe");
            groupBoxGlobalUF.Text = Translator.Tr("Global User Filters");
            labelGlobalUF.Text = Translator.Tr("Global User Filters directory:");
            buttonNavigateToGlobalUF.Text = Translator.Tr("Navigate...");
            Text = Translator.Tr("Settings");
            groupLanguage.Text = Translator.Tr("Language");
            labelUILanguage.Text = Translator.Tr("User interface language:");
        }

		private void btnSelectStartUp_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this)==DialogResult.OK)
            {
				textBoxStartup.Text = openFileDialog.FileName;
            }            
        }

        private void btnClearStartUp_Click(object sender, EventArgs e)
        {
			textBoxStartup.Text = string.Empty;
        }

		/// <summary>
		/// Writes straight into the live settings object and always saves, even when nothing
		/// changed.
		/// </summary>
		void UpdateSettings()
		{
            AVESettings settings = SettingsManager.Settings;

            settings.StarUpProgramFileName = textBoxStartup.Text;
            settings.RemoteControlEnabled = checkBoxRemoteControlEnabled.Checked;
            settings.RemoteControlPassword = textBoxRemoteControlPassword.Text;
            settings.EnableSmartGrabber = checkBoxSmartGrabber.Checked;
            settings.SetAsWindowsShell = checkBoxWindowsShell.Checked;
            settings.ShouldRunDlOnStartup = checkBoxDeepLearning.Checked;

            // Every item in the list control must be a StartupService, or Cast throws
            // InvalidCastException before anything is saved.
            settings.StartupServicesList = startupListControl.AdditionalServices.Cast<StartupService>().ToList();
            
            LanguageItem language = comboLanguage.SelectedItem as LanguageItem;
            // SelectedItem is null when nothing is selected, and then the language is left alone.
            // Choosing "System default" stores a null symbol. The culture is switched only when
            // the symbol actually differs from the stored one.
            if (language != null &&
                language.Symbol != settings.Language)
            {
                settings.Language = language.Symbol;
                SettingsManager.ApplyLanguageSetting();
                Translator.SetCurrentThreadUICulture();
            }
            SettingsManager.Save();
        }

		private void LoadSettings()
		{
		    AVESettings settings = SettingsManager.Settings;

            textBoxStartup.Text = settings.StarUpProgramFileName;
			// Makes the file dialog start from the current startup file.
			openFileDialog.FileName = textBoxStartup.Text;
            checkBoxRemoteControlEnabled.Checked = settings.RemoteControlEnabled;
			textBoxRemoteControlPassword.Text = settings.RemoteControlPassword;
            checkBoxSmartGrabber.Checked = settings.EnableSmartGrabber;
            checkBoxWindowsShell.Checked = settings.SetAsWindowsShell;
            checkBoxDeepLearning.Checked = settings.ShouldRunDlOnStartup;
            // When the service is not installed, the box is greyed out but still shows and keeps
            // the stored value.
            checkBoxDeepLearning.Enabled = settings.IsDlInstalled;

            // The list control edits clones, so edits discarded by Cancel never reach the stored
            // services.
            startupListControl.AdditionalServices = settings.StartupServicesList.Select(o => o.Clone()).Cast<IStartupService>().ToList();

            // IntPtr.Size is 4 in a 32-bit process, so the last folder is Win32 there and x64
            // otherwise.
            _globalUSerFiltersDirectory = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "PribeTec Studio 5.4 Runtime",
                "Filters",
                IntPtr.Size == 4 ? "Win32" : "x64");
            textBoxGlobalUF.Text = _globalUSerFiltersDirectory;

            comboLanguage.BeginUpdate();
            try
            {
                // Stays 0, the "System default" entry, when no loaded language matches the stored
                // symbol.
                int selectedIndex = 0;
                comboLanguage.Items.Clear();
                comboLanguage.Items.Add(new LanguageItem(Translator.Tr("System default"), null));
                foreach (ZENLEVIO.Common.Languages.Lang lang in ZENLEVIO.Common.Translator.LoadedLanguages)
                {
                    string symbol = Translator.GetSymbolByName(lang.LanguageName);
                    comboLanguage.Items.Add(new LanguageItem(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(lang.LanguageName), symbol));
                    if (symbol == settings.Language)
                    {
                        // Count - 1 is the item just added. For example, with the default entry
                        // and two languages, a match on the second language gives index 2.
                        selectedIndex = comboLanguage.Items.Count - 1;
                    }
                }
                comboLanguage.SelectedIndex = selectedIndex;
            }
            finally
            {
                comboLanguage.EndUpdate();
            }
            // Filling the controls above fired SettingsChanged, so Apply is reset here.
            applyButton.Enabled = false;
        }

		private void okButton_Click(object sender, EventArgs e)
        {
			// The form closes through the button's DialogResult.OK, after this handler has saved.
			UpdateSettings();
		}

		private void applyButton_Click(object sender, EventArgs e)
        {            
            UpdateSettings();
            // Retranslate and LoadSettings pick up a language that may have just changed, and they
            // rebuild the combo box with names in that language.
            Retranslate();
            LoadSettings();
            okButton.Focus();
        }

		private void SettingsChanged(object sender, EventArgs e)
        {
			applyButton.Enabled=true;
        }

		private void buttonNavigateToGlobalUF_Click(object sender, EventArgs e)
		{
			try
			{
				// Creates the folder first so there is something to open. Any failure, from
				// creating it or from launching the shell, is shown as an error that includes the
				// path.
				if (!Directory.Exists(_globalUSerFiltersDirectory))
				{
					Directory.CreateDirectory(_globalUSerFiltersDirectory);
				}
				Process.Start(new ProcessStartInfo(_globalUSerFiltersDirectory) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				AVEProgram.ShowMessage(_globalUSerFiltersDirectory + "\n" + ex.Message, LogLevel.Error, Translator.Tr("Cannot open global user filters directory"), null);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Captions set here are placeholders that Retranslate overwrites. Every editable input is
		/// wired to SettingsChanged. OK and Cancel carry dialog results and are the form's accept
		/// and cancel buttons.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SettingsWindow));
			this.applyButton = new Button();
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.groupStartup = new GroupBox();
			this.additionalProcessesLabel = new Label();
			this.checkBoxWindowsShell = new CheckBox();
			this.checkBoxDeepLearning = new CheckBox();
			this.startupListControl = new StartupListControl();
			this.btnClearStartUp = new Button();
			this.btnSelectStartUp = new Button();
			this.textBoxStartup = new TextBox();
			this.labelStartupProject = new Label();
			this.groupRemoteControl = new GroupBox();
			this.checkBoxSmartGrabber = new CheckBox();
			this.textBoxRemoteControlPassword = new TextBox();
			this.lblRmtCtrlLbl = new Label();
			this.checkBoxRemoteControlEnabled = new CheckBox();
			this.openFileDialog = new OpenFileDialog();
			this.groupBoxGlobalUF = new GroupBox();
			this.buttonNavigateToGlobalUF = new Button();
			this.textBoxGlobalUF = new TextBox();
			this.labelGlobalUF = new Label();
			this.groupLanguage = new GroupBox();
			this.comboLanguage = new ComboBox();
			this.labelUILanguage = new Label();
			this.groupsLayoutPanel = new TableLayoutPanel();
			this.buttonsLayoutPanel = new TableLayoutPanel();
			this.groupStartup.SuspendLayout();
			this.groupRemoteControl.SuspendLayout();
			this.groupBoxGlobalUF.SuspendLayout();
			this.groupLanguage.SuspendLayout();
			this.groupsLayoutPanel.SuspendLayout();
			this.buttonsLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// applyButton
			// 
			this.applyButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.applyButton.AutoSize = true;
			this.applyButton.Enabled = false;
			this.applyButton.Location = new Point(165, 5);
			this.applyButton.MinimumSize = new Size(75, 23);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new Size(75, 23);
			this.applyButton.TabIndex = 6;
			this.applyButton.Text = "Apply";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new EventHandler(this.applyButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.cancelButton.AutoSize = true;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(84, 5);
			this.cancelButton.MinimumSize = new Size(75, 23);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.okButton.AutoSize = true;
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(3, 5);
			this.okButton.MinimumSize = new Size(75, 23);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// groupStartup
			// 
			this.groupStartup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupStartup.AutoSize = true;
			this.groupStartup.Controls.Add(this.additionalProcessesLabel);
			this.groupStartup.Controls.Add(this.checkBoxWindowsShell);
			this.groupStartup.Controls.Add(this.checkBoxDeepLearning);
			this.groupStartup.Controls.Add(this.startupListControl);
			this.groupStartup.Controls.Add(this.btnClearStartUp);
			this.groupStartup.Controls.Add(this.btnSelectStartUp);
			this.groupStartup.Controls.Add(this.textBoxStartup);
			this.groupStartup.Controls.Add(this.labelStartupProject);
			this.groupStartup.Location = new Point(6, 6);
			this.groupStartup.Margin = new Padding(6);
			this.groupStartup.Name = "groupStartup";
			this.groupStartup.Size = new Size(538, 253);
			this.groupStartup.TabIndex = 0;
			this.groupStartup.TabStop = false;
			this.groupStartup.Text = "Startup";
			// 
			// additionalProcessesLabel
			// 
			this.additionalProcessesLabel.AutoSize = true;
			this.additionalProcessesLabel.Location = new Point(8, 71);
			this.additionalProcessesLabel.Name = "additionalProcessesLabel";
			this.additionalProcessesLabel.Size = new Size(155, 13);
			this.additionalProcessesLabel.TabIndex = 7;
			this.additionalProcessesLabel.Text = "Run these programs after start: ";
			// 
			// checkBoxWindowsShell
			// 
			this.checkBoxWindowsShell.AutoSize = true;
			this.checkBoxWindowsShell.Location = new Point(11, 19);
			this.checkBoxWindowsShell.Name = "checkBoxWindowsShell";
			this.checkBoxWindowsShell.Size = new Size(429, 17);
			this.checkBoxWindowsShell.TabIndex = 4;
			this.checkBoxWindowsShell.Text = "Set Executor as the main system application (for the current user only)";
			this.checkBoxWindowsShell.UseVisualStyleBackColor = true;
			this.checkBoxWindowsShell.CheckedChanged += new EventHandler(this.SettingsChanged);
			// 
			// checkBoxDeepLearning
			// 
			this.checkBoxDeepLearning.AutoSize = true;
			this.checkBoxDeepLearning.Location = new Point(11, 42);
			this.checkBoxDeepLearning.Name = "checkBoxDeepLearning";
			this.checkBoxDeepLearning.Size = new Size(152, 17);
			this.checkBoxDeepLearning.TabIndex = 5;
			this.checkBoxDeepLearning.Text = "Start DL service on startup";
			this.checkBoxDeepLearning.UseVisualStyleBackColor = true;
			this.checkBoxDeepLearning.CheckedChanged += new EventHandler(this.SettingsChanged);
			// 
			// startupListControl
			// 
			this.startupListControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.startupListControl.AutoSize = true;
			this.startupListControl.BackColor = Color.Transparent;
			this.startupListControl.ForeColor = SystemColors.ControlText;
			this.startupListControl.Location = new Point(9, 93);
			this.startupListControl.Margin = new Padding(0);
			this.startupListControl.Name = "startupListControl";
			this.startupListControl.Size = new Size(522, 100);
			this.startupListControl.TabIndex = 6;
			this.startupListControl.ListChanged += new EventHandler(this.SettingsChanged);
			// 
			// btnClearStartUp
			// 
			this.btnClearStartUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnClearStartUp.Location = new Point(471, 211);
			this.btnClearStartUp.Margin = new Padding(0, 3, 3, 3);
			this.btnClearStartUp.Name = "btnClearStartUp";
			this.btnClearStartUp.Size = new Size(60, 23);
			this.btnClearStartUp.TabIndex = 3;
			this.btnClearStartUp.Text = "Clear";
			this.btnClearStartUp.UseVisualStyleBackColor = true;
			this.btnClearStartUp.Click += new EventHandler(this.btnClearStartUp_Click);
			// 
			// btnSelectStartUp
			// 
			this.btnSelectStartUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSelectStartUp.Location = new Point(441, 211);
			this.btnSelectStartUp.Name = "btnSelectStartUp";
			this.btnSelectStartUp.Size = new Size(27, 23);
			this.btnSelectStartUp.TabIndex = 2;
			this.btnSelectStartUp.Text = "...";
			this.btnSelectStartUp.UseVisualStyleBackColor = true;
			this.btnSelectStartUp.Click += new EventHandler(this.btnSelectStartUp_Click);
			// 
			// textBoxStartup
			// 
			this.textBoxStartup.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxStartup.Location = new Point(207, 213);
			this.textBoxStartup.Name = "textBoxStartup";
			this.textBoxStartup.Size = new Size(228, 21);
			this.textBoxStartup.TabIndex = 1;
			this.textBoxStartup.TextChanged += new EventHandler(this.SettingsChanged);
			// 
			// labelStartupProject
			// 
			this.labelStartupProject.AutoSize = true;
			this.labelStartupProject.Location = new Point(8, 213);
			this.labelStartupProject.Name = "labelStartupProject";
			this.labelStartupProject.Size = new Size(79, 13);
			this.labelStartupProject.TabIndex = 0;
			this.labelStartupProject.Text = "Startup project:";
			// 
			// groupRemoteControl
			// 
			this.groupRemoteControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupRemoteControl.Controls.Add(this.checkBoxSmartGrabber);
			this.groupRemoteControl.Controls.Add(this.textBoxRemoteControlPassword);
			this.groupRemoteControl.Controls.Add(this.lblRmtCtrlLbl);
			this.groupRemoteControl.Controls.Add(this.checkBoxRemoteControlEnabled);
			this.groupRemoteControl.Location = new Point(6, 271);
			this.groupRemoteControl.Margin = new Padding(6);
			this.groupRemoteControl.Name = "groupRemoteControl";
			this.groupRemoteControl.Size = new Size(538, 103);
			this.groupRemoteControl.TabIndex = 1;
			this.groupRemoteControl.TabStop = false;
			this.groupRemoteControl.Text = "Remote Control";
			// 
			// checkBoxSmartGrabber
			// 
			this.checkBoxSmartGrabber.AutoSize = true;
			this.checkBoxSmartGrabber.Location = new Point(11, 71);
			this.checkBoxSmartGrabber.Name = "checkBoxSmartGrabber";
			this.checkBoxSmartGrabber.Size = new Size(126, 17);
			this.checkBoxSmartGrabber.TabIndex = 3;
			this.checkBoxSmartGrabber.Text = "Enable smart grabber";
			this.checkBoxSmartGrabber.UseVisualStyleBackColor = true;
			this.checkBoxSmartGrabber.CheckedChanged += new EventHandler(this.SettingsChanged);
			// 
			// textBoxRemoteControlPassword
			// 
			this.textBoxRemoteControlPassword.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxRemoteControlPassword.Location = new Point(207, 43);
			this.textBoxRemoteControlPassword.Name = "textBoxRemoteControlPassword";
			this.textBoxRemoteControlPassword.Size = new Size(228, 21);
			this.textBoxRemoteControlPassword.TabIndex = 2;
			this.textBoxRemoteControlPassword.TextChanged += new EventHandler(this.SettingsChanged);
			// 
			// lblRmtCtrlLbl
			// 
			this.lblRmtCtrlLbl.AutoSize = true;
			this.lblRmtCtrlLbl.Location = new Point(16, 46);
			this.lblRmtCtrlLbl.Name = "lblRmtCtrlLbl";
			this.lblRmtCtrlLbl.Size = new Size(130, 13);
			this.lblRmtCtrlLbl.TabIndex = 1;
			this.lblRmtCtrlLbl.Text = "Remote control password:";
			// 
			// checkBoxRemoteControlEnabled
			// 
			this.checkBoxRemoteControlEnabled.AutoSize = true;
			this.checkBoxRemoteControlEnabled.Location = new Point(11, 19);
			this.checkBoxRemoteControlEnabled.Name = "checkBoxRemoteControlEnabled";
			this.checkBoxRemoteControlEnabled.Size = new Size(121, 17);
			this.checkBoxRemoteControlEnabled.TabIndex = 0;
			this.checkBoxRemoteControlEnabled.Text = "Allow remote control";
			this.checkBoxRemoteControlEnabled.UseVisualStyleBackColor = true;
			this.checkBoxRemoteControlEnabled.CheckedChanged += new EventHandler(this.SettingsChanged);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Executor files (*.avproj; *.avexe)|*.avproj;*.avexe";
			// 
			// groupBoxGlobalUF
			// 
			this.groupBoxGlobalUF.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupBoxGlobalUF.Controls.Add(this.buttonNavigateToGlobalUF);
			this.groupBoxGlobalUF.Controls.Add(this.textBoxGlobalUF);
			this.groupBoxGlobalUF.Controls.Add(this.labelGlobalUF);
			this.groupBoxGlobalUF.Location = new Point(6, 386);
			this.groupBoxGlobalUF.Margin = new Padding(6);
			this.groupBoxGlobalUF.Name = "groupBoxGlobalUF";
			this.groupBoxGlobalUF.Size = new Size(538, 58);
			this.groupBoxGlobalUF.TabIndex = 2;
			this.groupBoxGlobalUF.TabStop = false;
			this.groupBoxGlobalUF.Text = "Global User Filters";
			// 
			// buttonNavigateToGlobalUF
			// 
			this.buttonNavigateToGlobalUF.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonNavigateToGlobalUF.Location = new Point(438, 19);
			this.buttonNavigateToGlobalUF.Name = "buttonNavigateToGlobalUF";
			this.buttonNavigateToGlobalUF.Size = new Size(93, 23);
			this.buttonNavigateToGlobalUF.TabIndex = 2;
			this.buttonNavigateToGlobalUF.Text = "Navigate...";
			this.buttonNavigateToGlobalUF.UseVisualStyleBackColor = true;
			this.buttonNavigateToGlobalUF.Click += new EventHandler(this.buttonNavigateToGlobalUF_Click);
			// 
			// textBoxGlobalUF
			// 
			this.textBoxGlobalUF.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxGlobalUF.Location = new Point(207, 21);
			this.textBoxGlobalUF.Name = "textBoxGlobalUF";
			this.textBoxGlobalUF.ReadOnly = true;
			this.textBoxGlobalUF.Size = new Size(228, 21);
			this.textBoxGlobalUF.TabIndex = 1;
			// 
			// labelGlobalUF
			// 
			this.labelGlobalUF.AutoSize = true;
			this.labelGlobalUF.Location = new Point(8, 25);
			this.labelGlobalUF.Name = "labelGlobalUF";
			this.labelGlobalUF.Size = new Size(138, 13);
			this.labelGlobalUF.TabIndex = 0;
			this.labelGlobalUF.Text = "Global User Filters directory:";
			// 
			// groupLanguage
			// 
			this.groupLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.groupLanguage.Controls.Add(this.comboLanguage);
			this.groupLanguage.Controls.Add(this.labelUILanguage);
			this.groupLanguage.Location = new Point(6, 456);
			this.groupLanguage.Margin = new Padding(6);
			this.groupLanguage.Name = "groupLanguage";
			this.groupLanguage.Padding = new Padding(2);
			this.groupLanguage.Size = new Size(538, 66);
			this.groupLanguage.TabIndex = 3;
			this.groupLanguage.TabStop = false;
			this.groupLanguage.Text = "Language";
			// 
			// comboLanguage
			// 
			this.comboLanguage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.comboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboLanguage.FormattingEnabled = true;
			this.comboLanguage.Location = new Point(207, 26);
			this.comboLanguage.Name = "comboLanguage";
			this.comboLanguage.Size = new Size(228, 21);
			this.comboLanguage.TabIndex = 1;
			this.comboLanguage.SelectedIndexChanged += new EventHandler(this.SettingsChanged);
			// 
			// labelUILanguage
			// 
			this.labelUILanguage.AutoSize = true;
			this.labelUILanguage.Location = new Point(8, 28);
			this.labelUILanguage.Margin = new Padding(2, 0, 2, 0);
			this.labelUILanguage.Name = "labelUILanguage";
			this.labelUILanguage.Size = new Size(123, 13);
			this.labelUILanguage.TabIndex = 0;
			this.labelUILanguage.Text = "User interface language:";
			// 
			// groupsLayoutPanel
			// 
			this.groupsLayoutPanel.ColumnCount = 1;
			this.groupsLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.groupsLayoutPanel.Controls.Add(this.groupLanguage, 0, 3);
			this.groupsLayoutPanel.Controls.Add(this.groupStartup, 0, 0);
			this.groupsLayoutPanel.Controls.Add(this.groupRemoteControl, 0, 1);
			this.groupsLayoutPanel.Controls.Add(this.groupBoxGlobalUF, 0, 2);
			this.groupsLayoutPanel.Controls.Add(this.buttonsLayoutPanel, 0, 4);
			this.groupsLayoutPanel.Dock = DockStyle.Fill;
			this.groupsLayoutPanel.Location = new Point(0, 0);
			this.groupsLayoutPanel.Name = "groupsLayoutPanel";
			this.groupsLayoutPanel.AutoScroll = true;
			this.groupsLayoutPanel.RowCount = 5;
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle());
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle());
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle());
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle());
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle());
			this.groupsLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
			this.groupsLayoutPanel.Size = new Size(550, 571);
			this.groupsLayoutPanel.TabIndex = 7;
			// 
			// buttonsLayoutPanel
			// 
			this.buttonsLayoutPanel.AutoSize = true;
			this.buttonsLayoutPanel.ColumnCount = 3;
			this.buttonsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this.buttonsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this.buttonsLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this.buttonsLayoutPanel.Controls.Add(this.okButton, 0, 0);
			this.buttonsLayoutPanel.Controls.Add(this.applyButton, 2, 0);
			this.buttonsLayoutPanel.Controls.Add(this.cancelButton, 1, 0);
			this.buttonsLayoutPanel.Dock = DockStyle.Right;
			this.buttonsLayoutPanel.Location = new Point(301, 534);
			this.buttonsLayoutPanel.Margin = new Padding(6);
			this.buttonsLayoutPanel.Name = "buttonsLayoutPanel";
			this.buttonsLayoutPanel.RowCount = 1;
			this.buttonsLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.buttonsLayoutPanel.Size = new Size(243, 31);
			this.buttonsLayoutPanel.TabIndex = 7;
			// 
			// SettingsWindow
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(550, 571);
			this.Controls.Add(this.groupsLayoutPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(566, 610);
			this.Name = "SettingsWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.groupStartup.ResumeLayout(false);
			this.groupStartup.PerformLayout();
			this.groupRemoteControl.ResumeLayout(false);
			this.groupRemoteControl.PerformLayout();
			this.groupBoxGlobalUF.ResumeLayout(false);
			this.groupBoxGlobalUF.PerformLayout();
			this.groupLanguage.ResumeLayout(false);
			this.groupLanguage.PerformLayout();
			this.groupsLayoutPanel.ResumeLayout(false);
			this.groupsLayoutPanel.PerformLayout();
			this.buttonsLayoutPanel.ResumeLayout(false);
			this.buttonsLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
