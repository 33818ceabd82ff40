using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Runtime
{
    /// <summary>
    /// Asks for a licence key when none is found. A key typed in is saved to the licence key folder and checked with the
    /// licence service; the dialog closes with OK only when the service then finds a licence for the product. A refused
    /// key is removed again and the reason is shown.
    /// </summary>
    internal class RegistrationForm : Form
    {
        private readonly CLILicenser.ProductType productType;
        private readonly TextBox keyTextBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
        private readonly Label statusLabel = new Label { AutoSize = false, Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(8, 4, 8, 0), ForeColor = Color.DarkRed };

        public RegistrationForm(CLILicenser.ProductType productType, bool allowTrial, bool showComputerId)
        {
            this.productType = productType;
            Text = Translator.Tr("Registration");
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(460, 240);

            var info = new Label { Dock = DockStyle.Top, Height = 60, Padding = new Padding(8) };
            info.Text = Translator.Tr("No valid license key was found. Enter a license key or connect the USB Dongle.");
            if (showComputerId)
                info.Text += Environment.NewLine + Translator.Tr("Computer ID: {0}", CLILicenser.AppCompId);
            var register = new Button { Text = Translator.Tr("Register"), DialogResult = DialogResult.None, Width = 90 };
            var cancel = new Button { Text = Translator.Tr("Cancel"), DialogResult = DialogResult.Cancel, Width = 90 };
            register.Click += (s, e) => Register();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(register);
            var keyPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 0, 8, 0) };
            keyPanel.Controls.Add(keyTextBox);
            Controls.Add(keyPanel);
            Controls.Add(statusLabel);
            Controls.Add(info);
            Controls.Add(buttons);
            AcceptButton = register;
            CancelButton = cancel;
        }

        /// <summary>
        /// The last refusal shown, empty before any key is checked.
        /// </summary>
        public string Status => statusLabel.Text;

        public void Register()
        {
            string key = keyTextBox.Text.Trim();
            if (key.Length == 0)
            {
                statusLabel.Text = Translator.Tr("Enter a license key.");
                return;
            }

            string keyFile = Path.Combine(CLILicenser.KeyPath, productType + ".avkey"), saveError = null;
            try
            {
                Directory.CreateDirectory(CLILicenser.KeyPath);
                File.WriteAllText(keyFile, key);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                saveError = ex.Message;
                keyFile = null;
            }

            var result = new CLILicenser.VerificationResult();
            var license = CLILicenser.FindApplicableLicense(productType, null, ref result);
            if (license != null)
            {
                CLILicenser.ApplyLicense(license.description);
                DialogResult = DialogResult.OK;
                return;
            }
            if (keyFile != null)
                File.Delete(keyFile);
            statusLabel.Text = Translator.Tr("The license key was refused: {0}", CLILicenser.LicenseCodeToString(result.errorCode))
                + (saveError != null ? " (" + saveError + ")" : "");
        }

        public string Key
        {
            get { return keyTextBox.Text; }
            set { keyTextBox.Text = value; }
        }
    }

    /// <summary>
    /// Shown while a run is paused because the licence dongle was removed: Retry checks the licence again (the caller
    /// closes the form when it is back), Abort ends the runtime.
    /// </summary>
    internal class DongleRemovedForm : Form
    {
        public DongleRemovedForm(Action retry)
        {
            Text = Translator.Tr("License Error");
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 120);
            var info = new Label { Dock = DockStyle.Fill, Padding = new Padding(8) };
            info.Text = Translator.Tr("The USB Dongle with the license was removed. The program is paused until the dongle is connected again.");
            var retryButton = new Button { Text = Translator.Tr("Retry"), Width = 90 };
            var abortButton = new Button { Text = Translator.Tr("Abort"), DialogResult = DialogResult.Abort, Width = 90 };
            retryButton.Click += (s, e) => retry();
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(abortButton);
            buttons.Controls.Add(retryButton);
            Controls.Add(info);
            Controls.Add(buttons);
        }
    }
}
