/*
 * Windows Forms button for the HMI toolbox that launches the external Deep Learning Editor. When
 * clicked, it turns its input properties into command-line arguments: the model path is quoted,
 * optional switches are appended, and the language is passed as a hyphenated code. It starts with
 * a high-DPI-scaled icon loaded from an embedded resource. It also tracks whether the designer
 * replaced that icon, so only a changed image is serialized or reset. If the editor's executable
 * isn't found, a message box is shown instead of starting a process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TallaRo;
using TallaRo.Controls;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

namespace HMI.DeepLearning
{
    [Serializable]
    [ToolboxBitmap(typeof(DeepLearningStartButton), "DL_aux_16.png")]
    [Description("Opens Deep Learning Editor for selected model.")]
    [HMIToolbox("Deep Learning")]
    class DeepLearningStartButton : Button
    {
        /// <summary>
        /// Loaded once in the constructor and released in Dispose; it may be null if the resource
        /// failed to load.
        /// </summary>
        private Image defaultImage;

        private string defaultImageName;

        /// <summary>
        /// Set only through the public Image setter; the constructor assigns base.Image directly,
        /// leaving the default icon unflagged.
        /// </summary>
        private bool imageModified;

        /// <summary>
        /// Browsable(false) hides it from the standard property grid; OnClick quotes it as the
        /// first command-line argument.
        /// </summary>
        [HMIBrowsable(true)]
        [HMIPortProperty(HMIPortDirection.Input)]
        [Category("Data")]
        [DefaultValue("")]
        [Description("Path of a saved model. If empty or invalid the Model Path Selection dialog box opens.")]
        [Browsable(false)]
        public string ModelPath { get; set; } = "";

        [HMIBrowsable(true)]
        [HMIPortProperty(HMIPortDirection.Input)]
        [Category("Editor")]
        [DefaultValue(false)]
        [Description("Editor will always be visible as a top window.")]
        [Browsable(false)]
        public bool AlwaysOnTop { get; set; }


        [HMIBrowsable(true)]
        [HMIPortProperty(HMIPortDirection.Input)]
        [Category("Editor")]
        [DefaultValue(false)]
        [Description("Prevents the user from changing model path.")]
        [Browsable(false)]
        public bool DisableChangingLocation { get; set; }

        [HMIBrowsable(true)]
        [HMIPortProperty(HMIPortDirection.Input)]
        [Category("Editor")]
        [DefaultValue(false)]
        [Description("Selects language of the editor.")]
        [Browsable(false)]
        public Language Language { get; set; }

        /// <summary>
        /// These redeclarations exist to give DefaultValue values that match what the constructor
        /// sets, so the designer does not serialize them as changes.
        /// </summary>
        [DefaultValue(TextImageRelation.ImageBeforeText)]
        public new TextImageRelation TextImageRelation
        {
            get => base.TextImageRelation;
            set => base.TextImageRelation = value;
        }

        [DefaultValue(ContentAlignment.MiddleLeft)]
        public new ContentAlignment ImageAlign
        {
            get => base.ImageAlign;
            set => base.ImageAlign = value;
        }

        public new Image Image
        {
            get => base.Image;
            set
            {
                // The comparison is by reference, so assigning the same image instance again
                // doesn't mark it modified.
                if (!ReferenceEquals(Image, value))
                {
                    base.Image = value;
                    imageModified = true;
                }
            }
        }

        /// <summary>
        /// The Windows Forms designer finds this method and ResetImage by naming convention, from
        /// ShouldSerialize or Reset plus the property name.
        /// </summary>
        private bool ShouldSerializeImage()
        {
            return imageModified;
        }

        private void ResetImage()
        {
            if (imageModified)
            {
                base.Image = defaultImage;
                imageModified = false;
            }
        }

        public DeepLearningStartButton()
        {
            SuspendLayout();
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            AutoSize = true;
            Height = TallaRo.Controls.HighDPIHelper.Rescale(26);
            defaultImageName = "DL_aux_16.png";
            defaultImage = LoadEmbeddedImage(defaultImageName);
            base.Image = defaultImage;
            ResumeLayout(false);
        }

        /// <summary>
        /// Base disposal runs first, then the default icon is released; a user-assigned image is
        /// not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            defaultImage?.Dispose();
            defaultImage = null;
        }

        /// <summary>
        /// Resource names are namespace-qualified, e.g. "HMI.DeepLearning.DL_aux_16.png"; a missing
        /// resource or any load error yields null, leaving the button without an icon.
        /// </summary>
        private static Image LoadEmbeddedImage(string imageName)
        {
            try
            {
                var stream = typeof(DeepLearningStartButton).Assembly.GetManifestResourceStream("HMI.DeepLearning." + imageName);
                if (stream == null)
                    return null;
                using (var image = Image.FromStream(stream))
                {
                    return TallaRo.Controls.HighDPIHelper.ScaleImage(image);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Strips double quotes and doubles trailing backslashes so the closing quote isn't read as
        /// escaped under usual Windows argument parsing; C:\models\ becomes "C:\models\\", and null
        /// becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            var text = (value ?? "").Replace("\"", "");
            var trailingBackslashes = text.Length - text.TrimEnd('\\').Length;
            return "\"" + text + new string('\\', trailingBackslashes) + "\"";
        }

        protected override void OnClick(EventArgs e)
        {
            var path = DeepLearningLocator.GetDeepLearningEditorPath();
            var arguments = QuoteArgument(ModelPath);
            if (AlwaysOnTop)
                arguments += " --alwaysOnTop";
            if (DisableChangingLocation)
                arguments += " --disableChangingLocation";
            // Enum names use underscores, so zh_hant is sent as "zh-hant".
            string language = this.Language.ToString().Replace("_", "-");
            arguments += $" --language \"{language}\"";
            // The arguments are built first, but nothing starts when the editor path doesn't
            // exist.
            if (!File.Exists(path))
            {
                MessageBox.Show(this, "Unable to locate Deep Learning Editor", "Application not installed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ProcessStartInfo start = new ProcessStartInfo(path, arguments);
            // The editor runs through the shell with its own folder as the working directory; the
            // process is neither awaited nor tracked.
            start.UseShellExecute = true;
            start.WorkingDirectory = Path.GetDirectoryName(path);
            Process.Start(start);
        }
    }
}
