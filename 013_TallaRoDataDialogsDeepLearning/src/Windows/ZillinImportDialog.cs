using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Windows
{
    /// <summary>
    /// The wizard that imports a Zillin JSON project: the file and the images folder, the data
    /// sets, a folder for each data set, the pass/fail question (where the model has one) and the
    /// summary. Each page is checked by its handler before the next one is shown.
    /// </summary>
    internal class ZillinImportDialog : Form, IZillinImportDialog
    {
        private readonly Panel page = new Panel { Dock = DockStyle.Fill };
        private readonly Button backButton = new Button { Text = Translator.Tr("< Back") };
        private readonly Button nextButton = new Button { Text = Translator.Tr("Next >") };
        private readonly Button finishButton = new Button { Text = Translator.Tr("Finish") };
        private readonly LoadFile jsonSelector = new LoadFile { LoaderMode = LoadFile.Mode.Open, Filter = "JSON|*.json", Dock = DockStyle.Top };
        private readonly LoadFile imagesSelector = new LoadFile { LoaderMode = LoadFile.Mode.FolderBrowse, Dock = DockStyle.Top };
        private readonly CheckBox existingSettingsBox = new CheckBox { Text = Translator.Tr("Update annotations of the images already imported"), Dock = DockStyle.Top, Height = 28 };
        private readonly CheckedListBox dataSetsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly TableLayoutPanel directoriesTable = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, AutoScroll = true };
        private readonly ComboBox questionsBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox skipPassFailBox = new CheckBox { Text = Translator.Tr("Import without pass/fail labels"), Dock = DockStyle.Top, Height = 28 };
        private readonly TextBox summaryBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly List<Control[]> pages = new List<Control[]>();
        private readonly List<TextBox> directoryBoxes = new List<TextBox>();
        private List<DirectoryClassPair> directories = new List<DirectoryClassPair>();
        private int current;

        public ZillinImportDialog()
        {
            Text = Translator.Tr("Import from Zillin");
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(560, 340);
            Padding = new Padding(10);
            var cancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.AddRange(new Control[] { cancel, finishButton, nextButton, backButton });
            CancelButton = cancel;
            backButton.Click += (s, e) => ShowPage(PreviousPage(current));
            nextButton.Click += (s, e) => Next();
            finishButton.Click += (s, e) => DialogResult = DialogResult.OK;
            directoriesTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            directoriesTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            directoriesTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            directoriesTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            pages.Add(new Control[] { Caption("JSON file exported from Zillin"), jsonSelector, Caption("Folder of the images"), imagesSelector, existingSettingsBox });
            pages.Add(new Control[] { Caption("Data sets to import"), dataSetsList });
            pages.Add(new Control[] { Caption("Folder of the images of each data set"), directoriesTable });
            pages.Add(new Control[] { Caption("Question that tells a good image from a bad one"), questionsBox, skipPassFailBox });
            pages.Add(new Control[] { Caption("Summary"), summaryBox });
            existingSettingsBox.CheckedChanged += (s, e) => imagesSelector.Enabled = !existingSettingsBox.Checked;
            questionsBox.SelectedIndexChanged += (s, e) => SelectedQuestion = (string)questionsBox.SelectedItem;

            Controls.Add(page);
            Controls.Add(buttons);
            ShowPage(0);
        }

        public event ValidateResult ValidateStep1_Paths;
        public event ValidateResult ValidateStep2_Datasets;
        public event ValidateResult ValidateStep4_QuestionSelector;
        public event ValidateResult ValidateStep3_Directories;
        public event Action InitStep3_Directories;
        public event Action InitStep4_QuestionSelector;
        public event Action InitSummary;
        public event ValidateResult CanFinish;
        public event Func<string, string, string> ValidateStep3_DirectorySelected;

        public string JsonPath
        {
            get { return jsonSelector.FileName; }
            set { jsonSelector.FileName = value; }
        }

        public IEnumerable<string> DataSets
        {
            set
            {
                dataSetsList.Items.Clear();
                foreach (var name in value)
                    dataSetsList.Items.Add(name, true);
            }
        }

        public IEnumerable<string> SelectedDataSets => dataSetsList.CheckedItems.Cast<string>().ToList();

        public List<string> AvailableQuestions
        {
            set
            {
                questionsBox.Items.Clear();
                questionsBox.Items.AddRange(value.Cast<object>().ToArray());
                if (questionsBox.Items.Count > 0)
                    questionsBox.SelectedIndex = Math.Max(0, questionsBox.Items.IndexOf(SelectedQuestion));
            }
        }

        /// <summary>
        /// The summary comes as HTML; it is shown as its text, one list item a line.
        /// </summary>
        public string Summary
        {
            set
            {
                var text = Regex.Replace(value ?? "", @"<li>", "  - ");
                text = Regex.Replace(text, @"<br\s*/?>|</h2>", Environment.NewLine);
                text = WebUtility.HtmlDecode(Regex.Replace(text, @"<[^>]*>", ""));
                summaryBox.Text = string.Join(Environment.NewLine, text.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0));
            }
        }

        public string ImagesPath => imagesSelector.FileName;

        public string SelectedQuestion { get; set; }

        public bool HasQuestionSelector { get; set; }

        public bool UseExistingSettings => existingSettingsBox.Checked;

        /// <summary>
        /// One row a data set: its folder, which the user may change, and what the check of that
        /// folder found.
        /// </summary>
        public List<DirectoryClassPair> Directories
        {
            get
            {
                for (int i = 0; i < directories.Count && i < directoryBoxes.Count; i++)
                    directories[i].Path = directoryBoxes[i].Text;
                return directories;
            }
            set
            {
                directories = value ?? new List<DirectoryClassPair>();
                directoriesTable.Controls.Clear();
                directoryBoxes.Clear();
                foreach (var pair in directories)
                {
                    var box = new TextBox { Dock = DockStyle.Fill, Text = pair.Path };
                    var status = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
                    var browse = new Button { Text = "...", Width = 30 };
                    box.TextChanged += (s, e) => status.Text = ValidateStep3_DirectorySelected?.Invoke(box.Text, pair.ClassName) ?? "";
                    browse.Click += (s, e) =>
                    {
                        using (var dialog = new FolderBrowserDialog { SelectedPath = box.Text })
                        {
                            if (dialog.ShowDialog(this) == DialogResult.OK)
                                box.Text = dialog.SelectedPath;
                        }
                    };
                    directoriesTable.Controls.Add(new Label { Text = pair.ClassName, AutoSize = true, Anchor = AnchorStyles.Left });
                    directoriesTable.Controls.Add(box);
                    directoriesTable.Controls.Add(browse);
                    directoriesTable.Controls.Add(status);
                    directoryBoxes.Add(box);
                    status.Text = ValidateStep3_DirectorySelected?.Invoke(box.Text, pair.ClassName) ?? "";
                }
            }
        }

        public bool DataSetsReadonly
        {
            set { dataSetsList.Enabled = !value; }
        }

        public bool SkipPassFailPage
        {
            get { return skipPassFailBox.Checked; }
            set { skipPassFailBox.Checked = value; }
        }

        public bool DisableQuestionPage
        {
            set { questionsBox.Enabled = skipPassFailBox.Enabled = !value; }
        }

        private static Label Caption(string text) => new Label { Text = Translator.Tr(text) + ":", Dock = DockStyle.Top, Height = 22 };

        private bool Check(ValidateResult validate)
        {
            var result = new ValidationResult { Value = true };
            validate?.Invoke(result);
            return result.Value;
        }

        /// <summary>
        /// The question page is there only where the model has a question selector.
        /// </summary>
        private int NextPage(int index) => index == 2 && !HasQuestionSelector ? 4 : index + 1;

        private int PreviousPage(int index) => index == 4 && !HasQuestionSelector ? 2 : index - 1;

        private void Next()
        {
            var validations = new[] { ValidateStep1_Paths, ValidateStep2_Datasets, ValidateStep3_Directories, ValidateStep4_QuestionSelector };
            if (!Check(validations[current]))
                return;
            int next = NextPage(current);
            if (next == 2)
                InitStep3_Directories?.Invoke();
            else if (next == 3)
                InitStep4_QuestionSelector?.Invoke();
            else if (next == 4)
                InitSummary?.Invoke();
            if (!IsDisposed && DialogResult == DialogResult.None)
                ShowPage(next);
        }

        private void ShowPage(int index)
        {
            current = index;
            page.Controls.Clear();
            // Docked to the top in reverse, so the page reads from its first control down.
            foreach (var control in Enumerable.Reverse(pages[index]))
                page.Controls.Add(control);
            backButton.Enabled = index > 0;
            nextButton.Enabled = index < 4;
            finishButton.Enabled = index == 4 && Check(CanFinish);
            AcceptButton = index == 4 ? finishButton : nextButton;
        }
    }
}
