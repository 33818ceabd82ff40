/*
 * Lets the user open a firmware update package, keeps only the updates whose conditions match one
 * device, and runs the chosen update while showing its progress. OnShown posts LoadUpdateFile to
 * run after the form appears; it asks for the file, loads the package, checks each update against
 * the opened device, reads the device's firmware version and fills the list. Choosing a list item
 * sets selectedUpdate, and UpdateSelection redraws the details. btUpdate_Click confirms and awaits
 * the update. Progress events store timing values that the timer extends between events. While
 * updatingFirmware is true, closing and most handlers are blocked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZENLEVIO.Common;
using GenicamKit.UI.Tools.FirmwareUpdater;

namespace GenicamKit.UI.Tools
{
    internal partial class FirmwareUpdateTool : Form
    {
        private readonly IGenUpdatableDevice         device;
        /// <summary>
        /// Holds the compatible subset of the package's updates in package order; its indexes match
        /// the list box items one to one, so SelectedIndex maps straight into it.
        /// </summary>
        private readonly List<GenUpdate>             updates;
                         /// <summary>
                         /// Null until LoadUpdateFile succeeds and disposed in OnClosed; having no
                         /// access modifier, it is private by default.
                         /// </summary>
                         GenFirmwareUpdate           firmware;
        private          GenUpdate                   selectedUpdate;
        /// <summary>
        /// Holds the device version after ExtractVersion shortening; stays null if the device node
        /// is missing, unreadable or empty, which turns off the version comparisons.
        /// </summary>
        private          string                      deviceFirmwareVersion;
        /// <summary>
        /// Starts true so SelectedIndexChanged events raised while the list is being filled are
        /// ignored.
        /// </summary>
        private          bool                        listUpdating = true;
        private          bool                        updatingFirmware;
        /// <summary>
        /// These four are set from the last progress event; lastProgressTime is the
        /// Environment.TickCount value in milliseconds when that event arrived.
        /// </summary>
        private          int                         currentProgressTime;
        private          int                         currentStepTime;
        private          int                         totalProgressTime;
        private          int                         lastProgressTime;

        public FirmwareUpdateTool (IGenUpdatableDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            this.device = device;
            updates = new List<GenUpdate>();
            // Must run before the translation assignments below, because the controls are created
            // here.
            InitializeComponent();

            // Translations
            groupDevice.Text = Translator.Tr("Device");
            groupUpdates.Text = Translator.Tr("Available updates");
            groupDetails.Text = Translator.Tr("Update details");
            linkReleaseNotes.Text = Translator.Tr("Release notes");
            linkOnlineReleaseNotes.Text = Translator.Tr("Release notes") + " (online)";
            lbUpdatePrompt.Text = Translator.Tr("Updating firmware...");
            btUpdate.Text = Translator.Tr("Update firmware");
            btClose.Text = Translator.Tr("Close");

            lbDeviceName.Text = device.Name;
            UpdateTitle();
            // firmware is still null at this point, so this leaves the update button disabled.
            SetUpdateMode(false);
        }

        protected override void OnClosed (EventArgs e)
        {
            updates.Clear();
            selectedUpdate = null;
            if (firmware != null)
            {
                firmware.Dispose();
                firmware = null;
            }
            base.OnClosed(e);
        }

        private void UpdateTitle ()
        {
            string title = Translator.Tr("GenICam Device Firmware Update");
            if (firmware != null && !string.IsNullOrEmpty(firmware.FileName))
            {
                Text = string.Format("{0} [{1}]", title, firmware.FileName);
            }
            else
            {
                Text = title;
            }
        }

        /// <summary>
        /// Switches between the selection layout and the progress layout; groupProgress sits at the
        /// same position as groupUpdates and covers groupDetails too, so only one set is visible.
        /// Hiding ControlBox removes the title bar close button while updating, and the timer runs
        /// only in update mode.
        /// </summary>
        private void SetUpdateMode (bool updating)
        {
            updatingFirmware = updating;
            ControlBox = !updating;
            groupDetails.Visible = groupUpdates.Visible = !updating;
            groupProgress.Visible = updating;
            btClose.Enabled = !updating;
            btUpdate.Enabled = !updating && firmware != null && selectedUpdate != null;
            progressTimer.Enabled = updating;
        }

        private void LoadUpdateFile ()
        {
            // Loads at most once per form; a second call after a successful load does nothing.
            if (firmware != null || updatingFirmware)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;

            // Select update package
            string filename;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = Translator.Tr("Open GenICam Firmware Update File...");
                dlg.Filter = "Gen Update File|*.guf";
                dlg.CheckFileExists = true;

                // Cancelling the file dialog closes the whole tool, because it cannot do anything
                // without a package.
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    Close();
                    return;
                }
                filename = dlg.FileName;
            }
            Activate();

            // Disabling the form and forcing a repaint shows it as busy while the load below
            // blocks the UI thread.
            Enabled = false;
            Update();
            selectedUpdate = null;
            deviceFirmwareVersion = null;
            updates.Clear();
            
            // Load update package
            try
            {
                // Passes the UI language as a two-letter code such as "en"; any load failure is
                // reported and the tool closes.
                firmware = GenFirmwareUpdate.Load(filename, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            UpdateTitle();
            Update();

            // Check which updates are compatible with the device
            try
            {
                // Any exception from opening the device, checking conditions or reading the
                // version node ends in the catch below, which closes the tool.
                GenNodeSet remoteDevice = device.OpenDevice();
                foreach (GenUpdate update in firmware.Updates)
                {
                    if (update.CheckConditions(remoteDevice))
                    {
                        updates.Add(update);
                    }
                }

                // Read current firmware version
                if (remoteDevice.PeekNode("DeviceFirmwareVersion") is StringNode node && node.IsReadable())
                {
                    deviceFirmwareVersion = node.GetValue();
                    if (!string.IsNullOrEmpty(deviceFirmwareVersion))
                    {
                        // Extract baseline version (some version info might be implementation specific extension,
                        // but updates might specify something stricter)
                        foreach (GenUpdate update in updates)
                        {
                            string version = update.ExtractVersion(deviceFirmwareVersion);
                            if (!string.IsNullOrEmpty(version))
                            {
                                deviceFirmwareVersion = version;
                                break;
                            }
                        }
                        lbDeviceVersion.Text = $"{Translator.Tr("Current firmware version")}: {deviceFirmwareVersion}";
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Failed to access the device and verify the firmware update. " + ex.Message;
                MessageBox.Show(this, msg, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // Compatible updates?
            if (updates.Count == 0)
            {
                MessageBox.Show(this, Translator.Tr("Firmware package \"{0}\" does not contain any compatible updates for the selected device.", firmware.FileName), Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
                return;
            }

            // List updates
            firmware.ReportProgress += Firmware_ReportProgress;
            // Set again before the items are rebuilt so the Clear and Add calls cannot change the
            // selection through the handler.
            listUpdating = true;
            listUpdates.BeginUpdate();
            listUpdates.Items.Clear();
            foreach (GenUpdate update in updates)
            {
                // Shows the first line of the description plus the version, e.g. "Fix
                // exposure\nMore text" with version 1.2 becomes "Fix exposure [1.2]"; ind > 0
                // means a description starting with a newline is kept whole and only trimmed.
                string item = update.Desciption;
                int ind = item.IndexOf('\n');
                if (ind > 0)
                {
                    item = item.Substring(0, ind);
                }
                item = string.Format("{0} [{1}]", item.Trim(), update.Version);
                listUpdates.Items.Add(item);
            }
            listUpdates.EndUpdate();
            // Cleared before the next line so that setting SelectedIndex to 0 reaches the handler,
            // which selects the first update and fills the details; updates is known to be
            // non-empty here.
            listUpdating = false;
            listUpdates.SelectedIndex = 0;

            Enabled = true;
            Cursor = DefaultCursor;
        }

        private void UpdateSelection ()
        {
            if (selectedUpdate == null)
            {
                lbDescription.Text = string.Empty;
                linkReleaseNotes.Enabled = false;
                linkOnlineReleaseNotes.Enabled = false;
            }
            else
            {
                // Turns bare newlines into CRLF and appends a Version line.
                string descr = selectedUpdate.Desciption.Replace("\n", "\r\n") + string.Format("\r\n{0}: {1}", Translator.Tr("Version"), selectedUpdate.Version);
                if (!string.IsNullOrEmpty(deviceFirmwareVersion) && !string.IsNullOrEmpty(selectedUpdate.Version))
                {
                    // A negative result means the device is older, e.g. device 1.2 against update
                    // 1.3 gives cmp < 0 and the text "(newer)".
                    int cmp = GenFirmwareVersionComparer.Compare(deviceFirmwareVersion, selectedUpdate.Version, selectedUpdate.VersionStyle);
                    string ver;
                    if (cmp < 0)
                    {
                        ver = Translator.Tr("newer");
                    }
                    else if (cmp == 0)
                    {
                        ver = Translator.Tr("same as the device");
                    }
                    else
                    {
                        ver = Translator.Tr("older");
                    }
                    descr += string.Format(" ({0})", ver);
                }

                // Warns unless user sets are fully kept and sequencer sets keep at least some
                // persistence.
                if (selectedUpdate.UserSetPersistance != GenUpdate.GenPersistance.Full || selectedUpdate.SequencerSetPersistance == GenUpdate.GenPersistance.None)
                {
                    descr += "\r\n" + Translator.Tr("Warning: Update might erase user configuration and/or sequencer sets.");
                }

                lbDescription.Text = descr;
                linkReleaseNotes.Enabled = !string.IsNullOrEmpty(selectedUpdate.ReleaseNotes);
                linkOnlineReleaseNotes.Enabled = !string.IsNullOrEmpty(selectedUpdate.ReleaseNotesURL);
            }

            // Does not check firmware itself; selectedUpdate is only non-null when the list
            // handler found firmware loaded.
            btUpdate.Enabled = !updatingFirmware && selectedUpdate != null;
        }

        protected override void OnShown (EventArgs e)
        {
            base.OnShown(e);
            if (firmware == null && !updatingFirmware)
            {
                // BeginInvoke defers loading until the Shown processing has finished, so the file
                // dialog opens over a visible form.
                BeginInvoke(new Action(LoadUpdateFile));
            }
        }

        protected override void OnClosing (CancelEventArgs e)
        {
            // The base runs first so subscribers see the event, then Cancel is forced to true
            // while updating, overriding any handler.
            base.OnClosing(e);
            if (updatingFirmware)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// btClose is also the CancelButton, so Escape reaches this handler and is ignored during
        /// an update.
        /// </summary>
        private void btClose_Click (object sender, EventArgs e)
        {
            if (updatingFirmware)
            {
                return;
            }

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void listUpdates_SelectedIndexChanged (object sender, EventArgs e)
        {
            if (listUpdating || updatingFirmware)
            {
                return;
            }

            // SelectedIndex is -1 when nothing is selected, which clears selectedUpdate.
            int idx = listUpdates.SelectedIndex;
            if (firmware == null || idx < 0 || idx >= updates.Count)
            {
                selectedUpdate = null;
            }
            else
            {
                selectedUpdate = updates[idx];
            }
            UpdateSelection();
        }

        private void linkReleaseNotes_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (selectedUpdate == null || string.IsNullOrEmpty(selectedUpdate.ReleaseNotes) || updatingFirmware)
            {
                return;
            }

            // Small form to show the release notes in a textbox with fixed-type font
            using (Form form = new Form())
            {
                form.Text = Translator.Tr("Release notes");
                form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                form.ShowIcon = false;
                form.ShowInTaskbar = false;
                form.Size = new Size(950, 800);
                form.StartPosition = FormStartPosition.CenterScreen;

                TextBox txt = new TextBox();
                txt.Multiline = true;
                txt.WordWrap = false;
                txt.ScrollBars = ScrollBars.Vertical;
                txt.ReadOnly = true;
                txt.BackColor = SystemColors.Window;
                txt.Dock = DockStyle.Fill;
                txt.Font = new Font("Consolas", 9);
                txt.Text = selectedUpdate.ReleaseNotes.Replace("\n", "\r\n");
                // Puts the caret at the start with nothing selected, so the text is not shown
                // highlighted.
                txt.Select(0, 0);
                form.Controls.Add(txt);
                form.ShowDialog(this);
            }
        }

        private void linkOnlineReleaseNotes_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (selectedUpdate == null || string.IsNullOrWhiteSpace(selectedUpdate.ReleaseNotesURL) || updatingFirmware)
            {
                return;
            }

            // Validate URL to be http/https
            string url = selectedUpdate.ReleaseNotesURL.Trim();
            try
            {
                // The Uri constructor throws on a relative or malformed string, which is caught
                // and ignored; only absolute http and https addresses go on, e.g. a file: URI
                // returns at the scheme check.
                Uri uri = new Uri(url);
                if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                {
                    return;
                }
                if (!uri.IsAbsoluteUri || uri.IsFile)
                {
                    return;
                }
            }
            catch (Exception)
            {
                return;
            }

            // Shell execution hands the address to the system's default handler, usually the
            // browser.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        private void Firmware_ReportProgress (object sender, ReportProgressEventArgs e)
        {
            // Progress events may be raised off the UI thread; this re-posts the same call to the
            // UI thread and returns.
            if (InvokeRequired)
            {
                BeginInvoke(new GenFirmwareUpdate.ReportProgressDelegate(Firmware_ReportProgress), sender, e);
                return;
            }

            currentProgressTime = e.ElapsedTime;
            currentStepTime = e.StepTime;
            totalProgressTime = e.TotalTime;
            lastProgressTime = Environment.TickCount;

            lbUpdateStatus.Text = e.StepName;
            // Scales to Maximum minus 10, so event progress reaches at most 490 of 500 and only a
            // finished update fills the bar; e.g. elapsed 30 of total 60 gives 30 * 490 / 60 =
            // 245.
            progressBar.Value = currentProgressTime * (progressBar.Maximum - 10) / totalProgressTime;
        }

        private void progressTimer_Tick (object sender, EventArgs e)
        {
            // Stays idle until the first event brings positive step and total times, since both
            // are zeroed when an update starts.
            if (currentStepTime <= 0 || totalProgressTime <= 0)
            {
                return;
            }

            int dt = Environment.TickCount - lastProgressTime;
            // Extends progress by the milliseconds since the last event, capped at the step length
            // and at the total; e.g. elapsed 1000, step 2000, total 10000 and 500 ms passed gives
            // 1500, so the bar shows 1500 * 490 / 10000 = 73.
            int tick = Math.Min(currentProgressTime + Math.Min(dt, currentStepTime), totalProgressTime);
            progressBar.Value = tick * (progressBar.Maximum - 10) / totalProgressTime;
        }

        /// <summary>
        /// As an async void handler it frees the UI thread during the await, so the timer and
        /// progress events keep the form updating.
        /// </summary>
        private async void btUpdate_Click (object sender, EventArgs e)
        {
            if (updatingFirmware || firmware == null || selectedUpdate == null || device == null)
            {
                return;
            }

            // Already up-to-date?
            if (!string.IsNullOrEmpty(deviceFirmwareVersion)
                && !string.IsNullOrEmpty(selectedUpdate.Version)
                && selectedUpdate.VersionStyle != GenUpdate.GenVersionStyle.Unknown
                && GenFirmwareVersionComparer.Compare(deviceFirmwareVersion, selectedUpdate.Version, selectedUpdate.VersionStyle) >= 0)
            {
                if (MessageBox.Show(this, Translator.Tr("The device is already running the same or newer version of the firmware. Do you want to perform the update anyway?"), Translator.Tr("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return;
                }
            }

            // Confirm
            string msg = Translator.Tr("Ready to update the firmware of {0} to version {1}.", device.Name, selectedUpdate.Version) + "\r\n\r\n"
                + Translator.Tr("Do not turn off or unplug the device or the computer during the update process.") + "\r\n\r\n"
                + Translator.Tr("Are you sure you want to perform the update?");

            if (MessageBox.Show(this, msg, Translator.Tr("GenICam Device Firmware Update"), MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
            {
                return;
            }

            // Resets progress so the timer does nothing until the first progress event.
            currentProgressTime = 0;
            currentStepTime = 0;
            totalProgressTime = 0;
            lastProgressTime = Environment.TickCount;
            SetUpdateMode(true);

            // Firmware update
            try
            {
                // The await resumes on the UI thread, so the controls below can be touched
                // directly.
                await firmware.BeginUpdate(selectedUpdate, device);
                progressTimer.Stop();
                progressBar.Value = progressBar.Maximum;
                MessageBox.Show(this, Translator.Tr("Device firmware update finished successfully."), Translator.Tr("GenICam Device Firmware Update"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                progressTimer.Stop();
                MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Leaving update mode first is required, because OnClosing cancels any close while
            // updatingFirmware is true; the result is OK whether the update succeeded or failed.
            SetUpdateMode(false);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
