/*
 * Shows a modal window that lists GigE Vision devices found by a background enumerator, and
 * depending on the mode either lets the user manage them or hands back a chosen address, pixel
 * format or GenICam parameter name through the Current* properties. The constructor wires the
 * enumerator's DeviceFound and RunWorkerCompleted events, and OnShown starts the first
 * enumeration. Each found device is marshalled to the UI thread and added to the list or updates
 * an existing entry. When the first run completes, the pixel format or parameter picker may open
 * on its own. Callers set Mode, the Current* properties and AllowSettingsChange before showing the
 * window, and read the Current* properties back when DialogResult is OK; menu actions each open
 * the device briefly through a GevService.
 */
using System;

using WelreVio;
using ZENLEVIO.Common;



using GenicamKit.UI.Properties;
using GenicamKit.UI.Tools;
using GenicamKit.UI.Tools.FirmwareUpdater;

using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GenicamKit.UI
{
    /// <summary>
    /// This is a modal dialog containing a list view that displays all devices
    /// that are found at the current time. This can be used either from a GUI application
    /// or from a plugin (VisionPro, LabVIEW, MATLAB) running in the main thread.
    /// </summary>
    public class GigEDeviceManager : Form
    {
        /// <summary>
        /// Plugin mode indicates what kind of window should be presented to a user: with devices list,
        /// proper idenfitication mode selection and control buttons.
        /// </summary>
        public enum PluginMode
        {
            None,
            StandAlone,
            /// <summary>
            /// The only mode that shows the identify box and returns a device address in
            /// CurrentAddress.
            /// </summary>
            DeviceSelect,
            /// <summary>
            /// Returns a pixel format in CurrentPixelFormat; the picker can also open with no
            /// device at all.
            /// </summary>
            PixelFormatPick,
            /// <summary>
            /// Returns a parameter name in CurrentParameterName; this mode needs a reachable
            /// device.
            /// </summary>
            ParameterNamePick,
        }

        /// <summary>
        /// Records how the user identified the device last time, so the next window can preselect
        /// the same radio button.
        /// </summary>
        private enum AddressType
        {
            None,
            Ip,
            Mac,
            SN,
        }

        /// <summary>
        /// Holds the result in DeviceSelect mode: an IP, a MAC, or a serial number prefixed with
        /// "SN:". It is also read as input, because each found device that matches it is
        /// preselected and its identify radio button is checked.
        /// </summary>
        public string CurrentAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to the pixel format tool as the preselected format, and replaced by the user's
        /// choice only when that tool returns OK.
        /// </summary>
        public string CurrentPixelFormat
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to the parameter tree as the preselected name, and replaced only when the tree
        /// returns OK.
        /// </summary>
        public string CurrentParameterName
        {
            get;
            set;
        }

        /// <summary>
        /// Static, so it is shared by every instance in the process. SelectDevice writes it and the
        /// constructor reads it.
        /// </summary>
        private static AddressType lastAddressType = AddressType.None;
        /// <summary>
        /// Raises its events off the UI thread, so both handlers re-invoke themselves on the form's
        /// thread before they touch controls.
        /// </summary>
        private BackgroundEnumerator enumerator;

        /// <summary>
        /// Mode enumeration defines what kind of task this window is expected to fulfill.
        /// </summary>
        private PluginMode mode = PluginMode.None;

        /// <summary>
        /// Time in miliseconds to refresh device list when the first device enumeration is being done after opening
        /// </summary>
        private int shortInitialRefresh = 500;

        /// <summary>
        /// Time in miliseconds to refresh device list when the first device enumeration is being done after opening
        /// </summary>
        private int initialRefreshTime = 1000;

        /// <summary>
        /// Time in miliseconds to refresh device list when the refresh button has been pressed on the list
        /// </summary>
        private int forcedRefreshTime = 4000;

        /// <summary>
        /// Makes OnShown start an enumeration only the first time the window is shown.
        /// </summary>
        private bool initialEnumerationDone = false;
        /// <summary>
        /// Set by the first completed enumeration, or by a Select click. Until then, DeviceFound
        /// focuses preselected items and completion may open a picker automatically; after that,
        /// neither happens.
        /// </summary>
        private bool initialEnumerationFinished = false;

        /// <summary>
        /// Read by the menu builders and by each settings handler. When false, the transport
        /// settings, device settings, network setup, force IP and XML directory actions are hidden
        /// and refuse to run.
        /// </summary>
        private bool allowSettingsChange = true;

        /// <summary>
        /// Currently opened GenicamKit.UI.Tools.GenicamTree window.
        /// </summary>
        private GenicamTree activeSettingsTree = null;

        /// <summary>
        /// These flags mirror the visibility of the two group boxes. They start true because the
        /// layout code shows both boxes. ShowBoxVisiblity reads both flags to stack the boxes, so
        /// each flag must be updated before that method runs.
        /// </summary>
        private bool boxFirewallWarningVisible = true;
        private bool boxIdentifyMethodVisible = true;

        /// <summary>
        /// Owns the image list, so disposing components releases it.
        /// </summary>
        private IContainer components;
        private ListView listDevices;
        private ColumnHeader columnDeviceIp;
        private ColumnHeader columnDeviceMac;
        private ColumnHeader columnDeviceSN;
        private Label lbListName;
        private Button btRefresh;
        private GroupBox groupIdentifyMethod;
        private RadioButton radioIdentifyBySN;
        private RadioButton radioIdentifyByMac;
        private RadioButton radioIdentifyByIp;
        private Button btCancel;
        private Button btSelect;
        private Label lbEmptyText;
        private Button btTools;
        private GroupBox groupFirewallIssueWarning;
        private ColumnHeader columnUserId;
        private SpinWaitControl waitSpinner;
        private Label lbFirewallWarning;
        private ColumnHeader columnDeviceName;
        private ImageList imageList;

        /// <summary>
        /// The standalone argument controls only the firewall warning and the help button. The mode
        /// always starts as StandAlone, and a caller can change it through Mode before the window
        /// is shown.
        /// </summary>
        public GigEDeviceManager(bool standalone)
        {
            this.InitializeComponent();

            // update column width properly
            int totalWidth = 0;
            // Scales the layout-code column widths so they fill the list's width less a 4 px
            // border and a vertical scrollbar. Example: the widths total 210+95+110+110+90=615,
            // and a list 698 wide with a 17 px scrollbar gives 677. The name column then becomes
            // floor(210/615*677)=231.
            int spaceWidth = this.listDevices.Width - 4 - SystemInformation.VerticalScrollBarWidth;
            for (int i = 0; i < this.listDevices.Columns.Count; ++i)
            {
                totalWidth += this.listDevices.Columns[i].Width;
            }
            for (int i = 0; i < this.listDevices.Columns.Count; ++i)
            {
                int newWidth = (int)Math.Floor(this.listDevices.Columns[i].Width / (double)totalWidth * spaceWidth);
                this.listDevices.Columns[i].Width = newWidth;
            }

            // The warning icon becomes image index 0, which DeviceFound assigns to devices whose
            // subnet state is InvalidState.
            this.imageList.Images.Add(Resources.warning_16px);

            CurrentAddress = string.Empty;
            CurrentPixelFormat = string.Empty;
            CurrentParameterName = string.Empty;

            // Handlers are attached once, here. RefreshList reuses this single enumerator for
            // every run.
            enumerator = new BackgroundEnumerator();

            enumerator.DeviceFound += this.enumerator_DeviceFound;
            enumerator.RunWorkerCompleted += this.enumerator_RunWorkerCompleted;

            btTools.Image = Common.CreateDropdownArrowImage();

            TranslateWindow();

            // The field starts as None, so this call applies the stand-alone labels, buttons and
            // identify box visibility.
            SetPluginMode(PluginMode.StandAlone);

            // The warning box starts visible, so ShowFirewallWarning(true) changes nothing. Only
            // false hides it and shrinks the window. Outside standalone use, the warning is kept
            // only when GevService.IsUdpOpen reports false for the running executable.
            if (standalone)
            {
                ShowFirewallWarning(false);
                HelpButton = false;
            }
            else
            {
                ShowFirewallWarning(!GevService.IsUdpOpen(Application.ExecutablePath));
                HelpButton = true;
            }

            // Restores the last identification choice. None, meaning no device has been selected
            // yet in this process, falls back to IP.
            switch (lastAddressType)
            {
                case AddressType.None:
                case AddressType.Ip:
                    radioIdentifyByIp.Checked = true;
                    break;
                case AddressType.Mac:
                    radioIdentifyByMac.Checked = true;
                    break;
                case AddressType.SN:
                    radioIdentifyBySN.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Replaces the "#" placeholder texts set by the layout code with strings from
        /// Translator.Tr. It must run after InitializeComponent.
        /// </summary>
        private void TranslateWindow()
        {
            this.Text = Translator.Tr("GigE Vision Device Manager");

            btRefresh.Text = Translator.Tr("Refresh");
            btTools.Text = Translator.Tr("Tools");

            lbFirewallWarning.Text = Translator.Tr("WARNING: Application will be unable to stream video from device when firewall is activated. Be sure to enable UDP incoming traffic for Aurora Vision Studio and Aurora Vision Executor in system firewall.");

            groupIdentifyMethod.Text = Translator.Tr("Identify this device in network by");
            radioIdentifyByIp.Text = Translator.Tr("IP Address");
            radioIdentifyByMac.Text = Translator.Tr("MAC Address");
            radioIdentifyBySN.Text = Translator.Tr("Serial number");
            btSelect.Text = Translator.Tr("Select");

            columnDeviceName.Text = Translator.Tr("Device name");
            columnDeviceIp.Text = Translator.Tr("IP Address");
            columnDeviceMac.Text = Translator.Tr("MAC Address");
            columnDeviceSN.Text = Translator.Tr("Serial number");
            columnUserId.Text = Translator.Tr("User ID");
        }

        /// <summary>
        /// Mode property allows to switch between plugin and standalone mode when are still visible on the screen.
        /// </summary>
        public PluginMode Mode
        {
            // The setter goes through SetPluginMode, so changing the mode while the window is
            // visible also updates the label, the buttons and the identify box.
            set { SetPluginMode(value); }
            get { return this.mode; }
        }

        /// <summary>
        /// If false, this GigE Vision device manager will not allow user to enter settings (network interface and
        /// application transport settings).
        /// </summary>
        public bool AllowSettingsChange
        {
            set { this.allowSettingsChange = value; }
            get { return this.allowSettingsChange; }
        }

        /// <summary>
        /// Set plugin operating mode.
        /// </summary>
        public void SetPluginMode(PluginMode mode)
        {
            // Returning early when the mode is unchanged keeps repeated calls from redoing the
            // label and button setup.
            if (this.mode == mode)
                return;

            this.mode = mode;

            switch (mode)
            {
                // The default branch covers None and StandAlone. Select is hidden and Cancel reads
                // "Close", since nothing is returned in these modes.
                default:
                    lbListName.Text = Translator.Tr("GigE Vision devices found in network:");
                    btSelect.Visible = false;
                    btCancel.Text = Translator.Tr("Close");
                    ShowIdentifyModeBox(false);
                    break;
                case PluginMode.PixelFormatPick:
                    lbListName.Text = Translator.Tr("Select device for which search for pixel formats:");
                    btSelect.Visible = true;
                    btCancel.Text = Translator.Tr("Cancel");
                    ShowIdentifyModeBox(false);
                    break;
                case PluginMode.ParameterNamePick:
                    lbListName.Text = Translator.Tr("Select device for which select parameter:");
                    btSelect.Visible = true;
                    btCancel.Text = Translator.Tr("Cancel");
                    ShowIdentifyModeBox(false);
                    break;
                case PluginMode.DeviceSelect:
                    lbListName.Text = Translator.Tr("Select source device:");
                    btSelect.Visible = true;
                    btCancel.Text = Translator.Tr("Cancel");
                    // Only DeviceSelect shows the identify box, because only SelectDevice reads
                    // the radio buttons.
                    ShowIdentifyModeBox(true);
                    break;
            }
        }

        /// <summary>
        /// Enumeration starts here rather than in the constructor, so it uses whatever mode the
        /// caller set after construction. The pick modes wait 500 ms and the others 1000 ms.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (!this.initialEnumerationDone)
            {
                this.initialEnumerationDone = true;
                if (mode == PluginMode.PixelFormatPick || mode == PluginMode.ParameterNamePick)
                {
                    RefreshList(shortInitialRefresh);
                }
                else
                {
                    RefreshList(initialRefreshTime);
                }
            }
        }

        private void ShowFirewallWarning(bool visible)
        {
            // The guard matters because ShowBoxVisiblity adds or subtracts the box height on every
            // call. A repeated call would resize the window twice.
            if (this.boxFirewallWarningVisible == visible)
                return;

            this.boxFirewallWarningVisible = visible;

            ShowBoxVisiblity(visible, groupFirewallIssueWarning);
        }

        private void ShowIdentifyModeBox(bool visible)
        {
            if (this.boxIdentifyMethodVisible == visible)
                return;

            this.boxIdentifyMethodVisible = visible;

            ShowBoxVisiblity(visible, groupIdentifyMethod);
        }

        /// <summary>
        /// Grows or shrinks the window and its minimum size by the box's height plus its vertical
        /// margins. It then stacks the visible boxes upward from the Cancel button and gives the
        /// list the space left above them. Example: the identify box is 56+8+3=67 tall, so hiding
        /// it lowers the minimum height from 360 to 293.
        /// </summary>
        private void ShowBoxVisiblity(bool visible, GroupBox box)
        {
            box.Visible = visible;

            int heightDelta = box.Height + box.Margin.Vertical;
            Size minimumSize;
            Size size;

            if (visible)
            {
                minimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height + heightDelta);
                size = new Size(this.Size.Width, this.Size.Height + heightDelta);
            }
            else
            {
                minimumSize = new Size(this.MinimumSize.Width, this.MinimumSize.Height - heightDelta);
                size = new Size(this.Size.Width, this.Size.Height - heightDelta);
            }

            MinimumSize = minimumSize;
            Size = size;

            // With the layout-code values, y starts at 299-5=294. The identify box takes 67, so
            // y=227 and its top is 235. The firewall box takes 72+7=79, so y=148 and its top is
            // 152.
            var y = btCancel.Top - btCancel.Margin.Top;

            if (boxIdentifyMethodVisible)
            {
                y -= groupIdentifyMethod.Height + groupIdentifyMethod.Margin.Vertical;
                groupIdentifyMethod.Top = y + groupIdentifyMethod.Margin.Top;
            }

            if (boxFirewallWarningVisible)
            {
                y -= groupFirewallIssueWarning.Height + groupFirewallIssueWarning.Margin.Vertical;
                groupFirewallIssueWarning.Top = y + groupFirewallIssueWarning.Margin.Top;
            }

            // The list ends where the topmost visible box begins. With the values above, that is
            // 148-41=107.
            listDevices.Height = y - listDevices.Top;
        }

        /// <summary>
        /// Opens pixel format selection tool for the device currently selected in window.
        /// </summary>
        private void SelectPixelFormat(GevDeviceDescriptor selectedDevice)
        {
            // The selectedDevice argument may be null, either when the first enumeration found
            // nothing or when Select was clicked with no selection in this mode. The tool then
            // opens without a node set. The device opened here is disposed in the finally block,
            // after the tool closes.
            PixelFormatTool pixelFormatTool = new PixelFormatTool();
            GevDevice device = null;

            try
            {
                if (selectedDevice != null)
                {
                    pixelFormatTool.Text = string.Format(Translator.Tr("{0} {1} pixel formats"),
                                                         selectedDevice.ManufacturerName, selectedDevice.DeviceName);

                    try
                    {
                        using (GevService service = GevService.CreateService())
                        {
                            // The device is opened by its IP address. It is kept past the using
                            // block because the tool reads its node set while shown.
                            device = service.OpenDevice(selectedDevice.IpAddress);
                            pixelFormatTool.DeviceNodeSet = device.NodeSet;
                        }
                    }
                    catch (GenException ex)
                    {
                        // A failure to open the device is reported, and the tool still opens with
                        // no node set, so a format can be picked without the device.
                        MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        device = null;
                        pixelFormatTool.DeviceNodeSet = null;
                    }
                }

                // The current format is passed in as the preselection.
                pixelFormatTool.SelectedFormat = CurrentPixelFormat;
                pixelFormatTool.ShowInTaskbar = false;
                pixelFormatTool.StartPosition = FormStartPosition.CenterParent;

                if (pixelFormatTool.ShowDialog(this) != DialogResult.OK)
                    return;
            }
            finally
            {
                if (device != null)
                {
                    device.Dispose();
                }

                pixelFormatTool.Dispose();
            }

            // Reached only when the tool returned OK. If the user cancels, this window stays open.
            CurrentPixelFormat = pixelFormatTool.SelectedFormat;
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Return selected device detail
        /// </summary>
        private void SelectDevice(GevDeviceDescriptor selectedDevice)
        {
            // A null descriptor leaves the window open. The radio buttons decide the returned
            // form: the MAC address, "SN:" followed by the serial number (serial 12345 gives
            // "SN:12345"), or the IP address by default. The same choice is remembered in
            // lastAddressType.
            if (selectedDevice == null)
                return;

            if (radioIdentifyByMac.Checked)
            {
                CurrentAddress = selectedDevice.MacAddress;
                lastAddressType = AddressType.Mac;
            }
            else if (radioIdentifyBySN.Checked)
            {
                CurrentAddress = string.Format("SN:{0}", selectedDevice.SerialNumber);
                lastAddressType = AddressType.SN;
            }
            else
            {
                CurrentAddress = selectedDevice.IpAddress;
                lastAddressType = AddressType.Ip;
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Return selected device detail
        /// </summary>
        private void SelectParameter(GevDeviceDescriptor desc)
        {
            // A null descriptor leaves the window open. The tree runs in selection mode with the
            // current name preselected. Any exception while opening the device or showing the tree
            // is reported, and this window stays open.
            if (desc == null)
                return;

            // Opening the dialog will take a while so we set an appropriate cursor
            Cursor.Current = this.Cursor = Cursors.WaitCursor;

            try
            {
                using (GenicamTree win = new GenicamTree())
                {
                    win.SelectionMode = true;
                    win.SelectedParameterName = CurrentParameterName;
                    using (GevService service = GevService.CreateService())
                    using (GevDevice device = service.OpenDevice(desc.IpAddress))
                    {
                        win.GenicamNodeSet = device.NodeSet;
                        win.Text = string.Format(Translator.Tr("{0} {1} GenICam Parameter Selection"),
                                                 desc.ManufacturerName,
                                                 desc.DeviceName);

                        // The wait cursor is cleared before the modal tree appears, so it doesn't
                        // stay up while the user browses.
                        this.Cursor = DefaultCursor;
                        win.StartPosition = FormStartPosition.CenterParent;
                        win.ShowInTaskbar = false;

                        if (win.ShowDialog(this) != DialogResult.OK)
                            return;
                    }
                    // The service and device have already been disposed by this point. Only the
                    // tree's selected name is read here.
                    CurrentParameterName = win.SelectedParameterName;
                }
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                this.Cursor = DefaultCursor;
                MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SaveDeviceXmlDescription(object sender, System.EventArgs e)
        {
            // Get the command menu item that was clicked, and get 0 or 1 from the tag.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            // The menu items carry a boxed 0 or 1 in Tag, set in listDevices_MouseClick. Any other
            // Tag yields null and nothing happens.
            int? xmlFileNumber = item.Tag as int?;
            if (!xmlFileNumber.HasValue)
                return;

            // Needs exactly one selected row that carries a device descriptor.
            if ((listDevices.SelectedItems.Count != 1) ||
                !(listDevices.SelectedItems[0].Tag is GevDeviceDescriptor))
            {
                return;
            }

            string xmlContent, xmlFileName;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                GevDeviceDescriptor dev = (GevDeviceDescriptor)(listDevices.SelectedItems[0].Tag);
                using (GevService service = GevService.CreateService())
                {
                    using (GevDevice device = service.OpenDevice(dev.IpAddress))
                    {
                        // Reads the device's primary or secondary XML description, chosen by the
                        // tag number. It returns both the content and the file name the device
                        // reports.
                        device.LoadXmlDescription(xmlFileNumber.Value, out xmlContent, out xmlFileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset on both the error path and the success path before any
                // dialog opens.
                this.Cursor = DefaultCursor;
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.Cursor = DefaultCursor;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = Translator.Tr("XML Files|*.xml|All files|*.*");
                // The device-reported name is escaped before it is offered as the default file
                // name.
                dlg.FileName = FileInfo.EscapeFileName(xmlFileName);
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                File.WriteAllText(dlg.FileName, xmlContent);
            }
        }

        /// <summary>
        /// Refresh a list of enumerated devices
        /// </summary>
        private void RefreshList(int enumerationTime, uint ipAddress = 0u)
        {
            // A request made while a run is in progress is dropped, not queued. A nonzero
            // ipAddress comes only from the Find Specific Device dialog.
            if (enumerator.IsBusy)
                return;

            // Refresh stays disabled until RunWorkerCompleted re-enables it. The list is cleared
            // so this run repopulates it from scratch.
            btRefresh.Enabled = false;

            listDevices.Items.Clear();

            // The "Refreshing..." text covers the empty list until DeviceFound adds the first row.
            lbEmptyText.Text = Translator.Tr("Refreshing...");
            lbEmptyText.Visible = true;
            waitSpinner.AnimationEnabled = true;

            enumerator.EnumerateAsync(enumerationTime, ipAddress);
        }

        private void RefreshListImageState()
        {
            // We just can't erase images.
            // It doesn't work even with this solution:
            // http://stackoverflow.com/questions/7850192/erasing-values-in-imagelist-in-c-sharp

            // So we recreate the thing from scratch.
            // Also, the .NET implementation is wrong - the image list is only created if there are images.
            // More about it at: http://stackoverflow.com/questions/8619675/emptying-image-list-cleared-yet-control-references-old-deleted-items

            bool imageExists = false;
            // Checks whether any row shows the warning icon. Rows without an icon have ImageIndex
            // -1.
            foreach (ListViewItem item in listDevices.Items)
            {
                if (item.ImageIndex != -1)
                {
                    imageExists = true;
                    break;
                }
            }

            if (imageExists)
            {
                // Attaches the image list only while at least one row uses it. Otherwise the block
                // below detaches it, so rows don't keep an icon gap.
                listDevices.SmallImageList = imageList;
            }
            else if (listDevices.SmallImageList != null)
            {
                listDevices.BeginUpdate();
                try
                {
                    listDevices.SmallImageList = null;
                    // Workaround for subsequent image list changes - image list will be destroyed if not used at least once.
                    listDevices.View = View.List;
                    listDevices.View = View.Details;
                }
                finally
                {
                    listDevices.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Cancel pending device enumeration
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A running enumeration is asked to cancel. Events that arrive later find the form
            // disposed and return early.
            if (enumerator != null && enumerator.IsBusy)
            {
                enumerator.CancelAsync();
                Thread.Sleep(0); // Yield to let the cancellation be handled.
            }

            base.OnFormClosing(e);
        }

        #region Button Actions

        private void enumerator_DeviceFound(object sender, BackgroundEnumerator.DeviceFoundEventArgs e)
        {
            // A late event after the window has closed must not touch disposed controls.
            if (this.IsDisposed)
                return;

            if (InvokeRequired)
            {
                // The handler runs again on the UI thread through Invoke. Invoke blocks the
                // enumerator until the row has been added.
                Invoke(new BackgroundEnumerator.DeviceFoundHandler(this.enumerator_DeviceFound), sender, e);
                return;
            }
            
            // device has been found by there was an adaptation object. It means
            // that some information may have changed in subnet state of a device,
            // and an icon attention should be added or removed from item
            
            foreach (ListViewItem existingItem in listDevices.Items)
            {
                GevDeviceDescriptor existingDesc = existingItem.Tag as GevDeviceDescriptor;
                // Rows are matched by IP address, so a second report for the same IP updates that
                // row instead of adding another.
                if (existingDesc == null || existingDesc.IpAddress != e.Description.IpAddress)
                    continue;

                // adapting device descriptor found -- state of a device will be changed
                // earlier "from state" or will be changed to "to state"
                if ((existingDesc.SubnetState == GevDeviceSubnetState.NotInSubnet && e.Description.SubnetState != GevDeviceSubnetState.NotInSubnet) ||
                    (existingDesc.SubnetState != GevDeviceSubnetState.InSubnet && e.Description.SubnetState == GevDeviceSubnetState.InSubnet))
                {
                    existingItem.Tag = e.Description;
                    existingItem.ImageIndex = e.Description.SubnetState == GevDeviceSubnetState.InvalidState ? 0 : -1;
                    RefreshListImageState();
                }

                // already adapted
                return;
            }

            // A new row's sub items follow the column order: name, IP, MAC, serial number, user
            // ID. The descriptor is kept in Tag for every later action.
            var desc = e.Description;
            var item = new ListViewItem();
            item.Text = string.Format("{0} {1}", desc.ManufacturerName, desc.DeviceName);
            item.ImageIndex = desc.SubnetState == GevDeviceSubnetState.InvalidState ? 0 : -1;
            item.SubItems.Add(desc.IpAddress);
            item.SubItems.Add(desc.MacAddress);
            item.SubItems.Add(desc.SerialNumber);
            item.SubItems.Add(desc.UserId);
            item.Tag = desc;
            // The first device found hides the "Refreshing..." text.
            if (lbEmptyText.Visible)
                lbEmptyText.Visible = false;
            listDevices.Items.Add(item);
            RefreshListImageState();

            // Preselects the row matching CurrentAddress by IP, then by MAC, then by serial number
            // contained in the address, and checks the matching radio button. Example: "SN:12345"
            // contains serial 12345, so Serial number is checked. The empty-serial guard keeps a
            // device without a serial from matching any address.
            if (e.Description.IpAddress == CurrentAddress)
            {
                item.Selected = true;
                radioIdentifyByIp.Checked = true;
            }
            else if (e.Description.MacAddress == CurrentAddress)
            {
                item.Selected = true;
                radioIdentifyByMac.Checked = true;
            }
            else if (!string.IsNullOrEmpty(e.Description.SerialNumber) && CurrentAddress.Contains(e.Description.SerialNumber))
            {
                item.Selected = true;
                radioIdentifyBySN.Checked = true;
            }

            // Focus moves to the preselected row only during the first enumeration, so later
            // refreshes don't steal focus.
            if (!initialEnumerationFinished) // Maintain selection when enumerating using a timer.
            {
                if (item.Selected)
                    listDevices.Focus();
            }
        }

        /// <summary>
        /// Runs once per enumeration, marshalled like DeviceFound. It stops the spinner, reports
        /// any error, sets the empty-list text and re-enables Refresh.
        /// </summary>
        private void enumerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (this.IsDisposed)
                return;

            if (InvokeRequired)
            {
                Invoke(new RunWorkerCompletedEventHandler(enumerator_RunWorkerCompleted), sender, e);
                return;
            }

            waitSpinner.AnimationEnabled = false;

            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, Translator.Tr("Device enumeration error"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (listDevices.Items.Count == 0)
            {
                lbEmptyText.Text = Translator.Tr("No device found in network");
                lbEmptyText.Visible = true;
            }
            else
            {
                lbEmptyText.Visible = false;
            }

            btRefresh.Enabled = true;

            // Automatic picking happens at most once, after the first run, and only when that run
            // was not cancelled and the mode is one of the two pick modes.
            if (!initialEnumerationFinished)
            {
                initialEnumerationFinished = true;

                if (e.Cancelled == false && (mode == PluginMode.PixelFormatPick || mode == PluginMode.ParameterNamePick))
                {
                    GevDeviceDescriptor deviceDescriptor = null;
                    // The candidate is the single row preselected by DeviceFound. Failing that,
                    // when no address was supplied and exactly one device answered, that device is
                    // selected and used.
                    if (listDevices.Items.Count > 0 && listDevices.SelectedItems.Count == 1)
                    {
                        deviceDescriptor = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
                    }
                    else if (listDevices.Items.Count == 1 && string.IsNullOrEmpty(CurrentAddress))
                    {
                        listDevices.Items[0].Selected = true;
                        deviceDescriptor = listDevices.Items[0].Tag as GevDeviceDescriptor;
                    }

                    // The candidate is dropped unless it matches CurrentAddress by the same three
                    // fields DeviceFound uses.
                    if (deviceDescriptor != null && !string.IsNullOrEmpty(CurrentAddress)
                        && deviceDescriptor.IpAddress != CurrentAddress
                        && deviceDescriptor.MacAddress != CurrentAddress
                        && !CurrentAddress.Contains(deviceDescriptor.SerialNumber)
                        )
                    {
                        deviceDescriptor = null;
                    }
                    if (deviceDescriptor != null && deviceDescriptor.SubnetState != GevDeviceSubnetState.InSubnet)
                        deviceDescriptor = null; // Don't automatically select invalid devices.

                    // The pixel picker also opens when no device was found, so a format can still
                    // be chosen. If devices were found but none qualified, the user picks a row.
                    // The parameter picker opens only with a qualifying device.
                    if (mode == PluginMode.PixelFormatPick)
                    {
                        if (deviceDescriptor != null || listDevices.Items.Count == 0)
                            SelectPixelFormat(deviceDescriptor);
                    }
                    else if (mode == PluginMode.ParameterNamePick && deviceDescriptor != null)
                    {
                        SelectParameter(deviceDescriptor);
                    }
                }
            }
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            // The result is set explicitly before closing, so callers see Cancel even though the
            // button also carries that result.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btRefresh_Click(object sender, EventArgs e)
        {
            // A manual refresh listens for 4000 ms, longer than the opening run.
            RefreshList(forcedRefreshTime);
        }

        private void itemFindByIp_Click(object sender, EventArgs e)
        {
            // This item appears only under Shift in the Tools menu and is disabled during a run.
            // The search listens for twice the initial time, 2000 ms, for the IP address entered
            // in the dialog.
            using (InputIpDialog dlg = new InputIpDialog())
            {
                dlg.Text = "Find Device";
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;
                RefreshList(initialRefreshTime * 2, dlg.IPAddress);
            }
        }

        private void listDevices_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // In PixelFormatPick mode, Select stays enabled with no selection because
            // SelectPixelFormat accepts a null device. In the other modes it follows the
            // selection.
            btSelect.Enabled = e.IsSelected || mode == PluginMode.PixelFormatPick;
        }

        /// <summary>
        /// Returns true at once unless the state is InvalidState. In that case the user is warned
        /// and the method returns true only on Yes.
        /// </summary>
        private bool CheckDeviceSubnetState(GevDeviceDescriptor desc)
        {
            if (desc.SubnetState != GevDeviceSubnetState.InvalidState)
                return true;

            string message;
            message = desc.DeviceName + "\r\n\r\n";
            message += Translator.Tr("Selected device has an invalid network configuration. The device address resides in a different subnet than the local computer's network adapter and may be unreachable.") + "\r\n";
            message += Translator.Tr("To access this device, assign a temporary IP address from the local subnet and setup the device's network adapter for current network configuration.");
            message += "\r\n\r\n";
            message += Translator.Tr("Do you want to access this device with current configuration anyway?");

            if (MessageBox.Show(this, message, Translator.Tr("Invalid device configuration"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return false;

            return true;
        }

        private void btSelect_Click(object sender, EventArgs e)
        {
            GevDeviceDescriptor desc;
            // A missing selection gives a null descriptor, which still goes to the mode handler.
            // SelectDevice and SelectParameter then do nothing, while SelectPixelFormat opens
            // without a device.
            if (listDevices.SelectedItems.Count != 1)
            {
                desc = null;
            }
            else
            {
                desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            }

            if (desc != null)
            {
                if (!CheckDeviceSubnetState(desc))
                    return;
            }

            // Setting this flag keeps a first enumeration that is still running from opening a
            // picker after the user has already acted.
            this.initialEnumerationFinished = true;

            switch (mode)
            {
                default:
                    return;
                case PluginMode.DeviceSelect:
                    SelectDevice(desc);
                    return;
                case PluginMode.PixelFormatPick:
                    SelectPixelFormat(desc);
                    return;
                case PluginMode.ParameterNamePick:
                    SelectParameter(desc);
                    return;
            }
        }

        private void listDevices_DoubleClick(object sender, EventArgs e)
        {
            // In standalone mode a double-click opens the device settings tree. In every other
            // mode it acts like Select.
            if (mode == PluginMode.StandAlone)
                itemSetup_Click(sender, EventArgs.Empty);
            else
                btSelect_Click(sender, EventArgs.Empty);
        }

        private void btTools_Click(object sender, EventArgs e)
        {
            // A new menu is built on each click, so item states reflect the current selection and
            // modifier keys.
            ContextMenuStrip menu = new ContextMenuStrip();

            AddDeviceContextMenuItems(menu);

            if ((ModifierKeys & Keys.Shift) != 0)
            {
                ToolStripMenuItem findItem = new ToolStripMenuItem("&Find Specific Device...");
                findItem.Click += itemFindByIp_Click;
                if (enumerator != null && enumerator.IsBusy)
                    findItem.Enabled = false;
                menu.Items.Add(findItem);
            }

            if (allowSettingsChange)
            {
                ToolStripMenuItem settingsItem = new ToolStripMenuItem(Translator.Tr("Application Transport Settings..."));
                ToolStripMenuItem genicamDirItem = new ToolStripMenuItem(Translator.Tr("Open GenICam XML Files Directory"));
                settingsItem.Click += itemSettings_Click;
                genicamDirItem.Click += itemGenicamDir_Click;

                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(settingsItem);
                menu.Items.Add(genicamDirItem);
            }

            // The menu drops down just under the Tools button's lower left corner.
            menu.Show(btTools, new Point(4, btTools.Height));
        }

        private void itemForceIp_Click(object sender, EventArgs e)
        {
            if (!allowSettingsChange)
                return;

            using (ForceIpTool forceIpWindow = new ForceIpTool())
            {
                // With one device selected, the force IP tool is prefilled from its descriptor.
                // Otherwise it opens empty.
                if (listDevices.SelectedItems.Count == 1)
                {
                    var selectedDevice = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
                    if (selectedDevice != null)
                    {
                        // Hint the user with network-related values that the selected device will likely respond to.
                        forceIpWindow.LoadSuggestedValues(selectedDevice);
                    }
                }
                forceIpWindow.ShowDialog(this);
                // The list is refreshed only when the tool reports a changed address.
                if (forceIpWindow.AddressChanged)
                    RefreshList(initialRefreshTime);
            }
        }

        /// <summary>
        /// Details and diagnostics are always added. The settings actions appear only when
        /// allowSettingsChange is true. Items that act on a device are disabled unless exactly one
        /// row is selected. Shift with one selection adds the firmware update item before the
        /// separator.
        /// </summary>
        private void AddDeviceContextMenuItems(ContextMenuStrip menu)
        {
            var detailItem = new ToolStripMenuItem(Translator.Tr("Device &Details..."));
            var diagItem = new ToolStripMenuItem(Translator.Tr("Save Device Diagnostic to File..."));

            detailItem.Enabled = diagItem.Enabled = (listDevices.SelectedItems.Count == 1);

            detailItem.Click += itemDetail_Click;
            diagItem.Click += itemDiagnostic_Click;

            if (allowSettingsChange)
            {
                var fixIpItem = new ToolStripMenuItem(Translator.Tr("Assign Temporary &IP for Unreachable Device..."));
                var deviceSettingsItem = new ToolStripMenuItem(Translator.Tr("Access Device &Settings..."));
                var setupAdapterItem = new ToolStripMenuItem(Translator.Tr("Setup Device &Network Interface..."));

                deviceSettingsItem.Enabled = setupAdapterItem.Enabled = (listDevices.SelectedItems.Count == 1);

                fixIpItem.Click += itemForceIp_Click;
                deviceSettingsItem.Click += itemSetup_Click;
                setupAdapterItem.Click += itemNetSetup_Click;

                menu.Items.Add(deviceSettingsItem);
                menu.Items.Add(setupAdapterItem);
                menu.Items.Add(detailItem);
                menu.Items.Add(diagItem);

                if (listDevices.SelectedItems.Count == 1 && (ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    var firmwareUpdateItem = new ToolStripMenuItem(Translator.Tr("&Update Device Firmware") + " (Experimental)...", null, itemUpdateFirmware_Click);
                    menu.Items.Add(firmwareUpdateItem);
                }

                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(fixIpItem);
            }
            else
            {
                menu.Items.Add(detailItem);
                menu.Items.Add(diagItem);
            }
        }

        private void itemSetup_Click(object sender, EventArgs e)
        {
            // Any settings tree still open from an earlier call is closed and disposed first, so
            // at most one exists.
            if (activeSettingsTree != null)
            {
                GenicamTree tree = activeSettingsTree;
                if (!tree.IsDisposed)
                    tree.Close();
                tree.Dispose();
                activeSettingsTree = null;
            }

            if (!allowSettingsChange)
                return;
            if (listDevices.SelectedItems.Count != 1)
                return;

            GevDeviceDescriptor desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            if (desc == null)
                return;

            if (!CheckDeviceSubnetState(desc))
                return;

            try
            {
                // Opening the dialog will take a while so we set an appropriate cursor
                Cursor.Current = this.Cursor = Cursors.WaitCursor;
                // The tree is shown modeless, so this window is disabled by hand. The tree's
                // FormClosed handler re-enables it.
                this.Enabled = false;
                this.Update();

                activeSettingsTree = new GenicamTree();
                activeSettingsTree.StartPosition = FormStartPosition.CenterParent;
                activeSettingsTree.ShowInTaskbar = false;
                activeSettingsTree.Text = string.Format(Translator.Tr("{0} {1} GenICam settings"),
                                                        desc.ManufacturerName,
                                                        desc.DeviceName);

                GevDevice device = null;
                // The device outlives this using block. It is disposed when the tree closes.
                using (GevService service = GevService.CreateService())
                {
                    device = service.OpenDevice(desc.IpAddress);
                }
                // The handler captures this call's device, so each tree disposes its own device,
                // clears the field and re-enables the manager.
                activeSettingsTree.FormClosed += delegate {
							      if (device != null)
                                      device.Dispose();
                                  activeSettingsTree = null;
                                  this.Enabled = true;
                              };
                activeSettingsTree.GenicamNodeSet = device.NodeSet;
                this.Enabled = false;
                this.Cursor = DefaultCursor;
                activeSettingsTree.Show(this);
            }
            catch (Exception ex)
            {
                // On failure, the manager is re-enabled and any partly built tree is disposed,
                // since FormClosed never fires for a tree that was never shown.
                this.Cursor = DefaultCursor;
                this.Enabled = true;
                MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (activeSettingsTree != null)
                {
                    activeSettingsTree.Dispose();
                    activeSettingsTree = null;
                }
            }
        }

        private void itemNetSetup_Click(object sender, EventArgs e)
        {
            if (!allowSettingsChange)
                return;
            if (listDevices.SelectedItems.Count != 1)
                return;

            GevDeviceDescriptor desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            if (desc == null)
                return;

            if (!CheckDeviceSubnetState(desc))
                return;

            // The tool is given the device's IP and MAC addresses. A failure while filling it in
            // is reported, and the tool still opens.
            IpConfigTool win = new IpConfigTool();

            try
            {
                win.DeviceIpAddress = desc.IpAddress;
                win.DeviceMacAddress = desc.MacAddress;
                win.Text = string.Format(Translator.Tr("{0} {1} network interface setup"),
                                         desc.ManufacturerName,
                                         desc.DeviceName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            win.StartPosition = FormStartPosition.CenterParent;
            win.ShowInTaskbar = false;
            win.ShowDialog(this);

            // An OK result means the device's address may have changed, so the list is refreshed.
            if (win.DialogResult == DialogResult.OK)
            {
                RefreshList(initialRefreshTime);
            }
        }

        private void itemDetail_Click(object sender, EventArgs e)
        {
            if (listDevices.SelectedItems.Count != 1)
                return;
            GevDeviceDescriptor desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            if (desc == null)
                return;

            // Shows the stored descriptor's details in a modal window. No device connection is
            // made here.
            using (var win = new DeviceDetails(desc))
            {
                win.ShowDialog(this);
            }
        }

        private void itemUpdateFirmware_Click(object sender, EventArgs e)
        {
            if (listDevices.SelectedItems.Count != 1)
                return;
            GevDeviceDescriptor desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            if (desc == null)
                return;
            // The update wrapper and the tool are both disposed when the tool closes. An OK result
            // triggers a refresh, since the device may have restarted.
            using (GigEVisionUpdateDevice updateDevice = new GigEVisionUpdateDevice(desc))
            using (FirmwareUpdateTool firmwareUpdateTool = new FirmwareUpdateTool(updateDevice))
            {
                firmwareUpdateTool.ShowInTaskbar = false;
                firmwareUpdateTool.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Enabled = false;
                DialogResult result = firmwareUpdateTool.ShowDialog(this);
                this.Enabled = true;
                if (result == DialogResult.OK)
                    RefreshList(initialRefreshTime);
            }
        }

        private void itemDiagnostic_Click(object sender, EventArgs e)
        {
            if (listDevices.SelectedItems.Count != 1)
                return;
            GevDeviceDescriptor desc = listDevices.SelectedItems[0].Tag as GevDeviceDescriptor;
            if (desc == null)
                return;

            string filePath;
            using (var dlg = new SaveFileDialog())
            {
                // The target path is chosen first. If the user cancels, no diagnostic is gathered.
                dlg.Filter = "Zip archive|*.zip";
                dlg.OverwritePrompt = true;
                dlg.ValidateNames = true;
                // The default name is "{manufacturer}_{device}_GigEVision.zip", passed through
                // Common.TextToSafeFileName.
                dlg.FileName = Common.TextToSafeFileName(string.Format("{0}_{1}_GigEVision.zip", desc.ManufacturerName, desc.DeviceName));
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                filePath = dlg.FileName;
            }

            try
            {
                WaitDialog wait = new WaitDialog();
                try
                {
                    wait.PromptText = Translator.Tr("Gathering device diagnostics...");
                    this.Enabled = false;
                    this.Update();
                    wait.StartPosition = FormStartPosition.Manual;
                    // Centres the wait window over the manager. Example: Left 100, width 738 and a
                    // wait window 300 wide give x = 100 + 438/2 = 319.
                    wait.Location = new Point(
                        this.Left + (this.Width - wait.Width) / 2,
                        this.Top + (this.Height - wait.Height) / 2);
                    wait.ShowInTaskbar = false;
                    wait.Show(this);
                    wait.Update();

                    using (GevService service = GevService.CreateService())
                    {
                        // The diagnostic identifies the device by its MAC address, not its IP.
                        service.SaveDeviceDiagnostic(filePath, desc.MacAddress);
                    }
                }
                finally
                {
                    // The wait window is closed and the manager re-enabled even when gathering
                    // throws. The outer catch then reports the error.
                    wait.Close();
                    wait.Dispose();
                    this.Enabled = true;
                    this.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Unable to perform device diagnostic. {0}", ex.Message), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens Genicam XML files directory
        /// </summary>
        private void itemGenicamDir_Click(object sender, EventArgs e)
        {
            if (!allowSettingsChange)
                return;

            // An empty or null path means the directory could not be prepared, and an error is
            // shown instead of opening it.
            string path = FileInfo.PrepareAndGetGenicamXmlPath();

            if (!string.IsNullOrEmpty(path))
            {
                // UseShellExecute opens the directory with the shell's default handler.
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            else
            {
                MessageBox.Show(Translator.Tr("Directory is inaccessible."), Translator.Tr("Error"),
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void itemSettings_Click(object sender, EventArgs e)
        {
            if (!allowSettingsChange)
                return;

            // Edits the application transport settings node set in a modal tree.
            // SaveGlobalSettings runs after the tree closes, whatever the tree returned.
            using (GevService service = GevService.CreateService())
            {
                using (GenNodeSet set = service.CreateAppSettingsSet())
                {
                    using (GenicamTree tree = new GenicamTree())
                    {
                        tree.GenicamNodeSet = set;
                        tree.StartPosition = FormStartPosition.CenterParent;
                        tree.ShowInTaskbar = false;

                        tree.ShowDialog(this);
                    }
                }

                service.SaveGlobalSettings();
            }
        }
        #endregion

        private void listDevices_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The context menu opens only on a right click with exactly one selected row.
                if (listDevices.SelectedItems.Count != 1)
                    return;

                ContextMenuStrip contextMenu = new ContextMenuStrip();

                AddDeviceContextMenuItems(contextMenu);

                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    contextMenu.Items.Add("-");
                    // Each item's Tag is the boxed file number read by SaveDeviceXmlDescription: 0
                    // for the primary file, 1 for the secondary.
                    contextMenu.Items.Add("Save XML Description Primary File...", null, SaveDeviceXmlDescription).Tag = 0;
                    contextMenu.Items.Add("Save XML Description Secondary File...", null, SaveDeviceXmlDescription).Tag = 1;
                }

                contextMenu.Show(listDevices, e.Location);
            }
        }

        private void GigEDeviceManager_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // HelpButton is true only outside standalone use, so help is ignored in standalone
            // mode.
            if (!HelpButton)
                return;

            TallaRoHelp.Show("technical_issues/gigevision/Index.html");
            // Cancelling the event stops the default help handling after the help page opens.
            e.Cancel = true;
        }

        private void GigEDeviceManager_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (!HelpButton)
                return;

            TallaRoHelp.Show("technical_issues/gigevision/Index.html");
            // Marking the event handled stops F1 from bubbling further.
            hlpevent.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases components, which includes the image list, before the base form disposes
            // its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and their layout. The "#" texts are placeholders that
        /// TranslateWindow replaces, and the firewall picture is a local owned by its group box.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.columnDeviceName = new ColumnHeader();
            this.lbFirewallWarning = new Label();
            this.listDevices = new ListView();
            this.columnDeviceIp = new ColumnHeader();
            this.columnDeviceMac = new ColumnHeader();
            this.columnDeviceSN = new ColumnHeader();
            this.columnUserId = new ColumnHeader();
            this.lbListName = new Label();
            this.btRefresh = new Button();
            this.groupIdentifyMethod = new GroupBox();
            this.radioIdentifyBySN = new RadioButton();
            this.radioIdentifyByMac = new RadioButton();
            this.radioIdentifyByIp = new RadioButton();
            this.btCancel = new Button();
            this.btSelect = new Button();
            this.lbEmptyText = new Label();
            this.btTools = new Button();
            this.groupFirewallIssueWarning = new GroupBox();
            this.imageList = new ImageList(this.components);
            this.waitSpinner = new SpinWaitControl();
            PictureBox pictureFirewallWarning = new PictureBox();
            ((ISupportInitialize)pictureFirewallWarning).BeginInit();
            this.groupIdentifyMethod.SuspendLayout();
            this.groupFirewallIssueWarning.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureFirewallWarning
            // 
            pictureFirewallWarning.Image = Resources.warning_transparent;
            pictureFirewallWarning.Location = new Point(9, 12);
            pictureFirewallWarning.Name = "pictureFirewallWarning";
            pictureFirewallWarning.Size = new Size(48, 48);
            pictureFirewallWarning.SizeMode = PictureBoxSizeMode.Zoom;
            pictureFirewallWarning.TabIndex = 0;
            pictureFirewallWarning.TabStop = false;
            // 
            // columnDeviceName
            // 
            this.columnDeviceName.Text = "#";
            this.columnDeviceName.Width = 210;
            // 
            // lbFirewallWarning
            // 
            this.lbFirewallWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbFirewallWarning.Location = new Point(63, 8);
            this.lbFirewallWarning.Name = "lbFirewallWarning";
            this.lbFirewallWarning.Size = new Size(630, 57);
            this.lbFirewallWarning.TabIndex = 0;
            this.lbFirewallWarning.Text = "#";
            this.lbFirewallWarning.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // listDevices
            // 
            this.listDevices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listDevices.AutoArrange = false;
            this.listDevices.Columns.AddRange(new ColumnHeader[] {
                this.columnDeviceName,
                this.columnDeviceIp,
                this.columnDeviceMac,
                this.columnDeviceSN,
                this.columnUserId});
            this.listDevices.FullRowSelect = true;
            this.listDevices.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listDevices.HideSelection = false;
            this.listDevices.LabelWrap = false;
            this.listDevices.Location = new Point(12, 41);
            this.listDevices.MultiSelect = false;
            this.listDevices.Name = "listDevices";
            this.listDevices.ShowGroups = false;
            this.listDevices.Size = new Size(698, 104);
            this.listDevices.TabIndex = 4;
            this.listDevices.UseCompatibleStateImageBehavior = false;
            this.listDevices.View = View.Details;
            this.listDevices.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.listDevices_ItemSelectionChanged);
            this.listDevices.DoubleClick += new EventHandler(this.listDevices_DoubleClick);
            this.listDevices.MouseClick += new MouseEventHandler(this.listDevices_MouseClick);
            // 
            // columnDeviceIp
            // 
            this.columnDeviceIp.Text = "#";
            this.columnDeviceIp.Width = 95;
            // 
            // columnDeviceMac
            // 
            this.columnDeviceMac.Text = "#";
            this.columnDeviceMac.Width = 110;
            // 
            // columnDeviceSN
            // 
            this.columnDeviceSN.Text = "#";
            this.columnDeviceSN.Width = 110;
            // 
            // columnUserId
            // 
            this.columnUserId.Text = "#";
            this.columnUserId.Width = 90;
            // 
            // lbListName
            // 
            this.lbListName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbListName.AutoEllipsis = true;
            this.lbListName.Location = new Point(9, 22);
            this.lbListName.Name = "lbListName";
            this.lbListName.Size = new Size(480, 13);
            this.lbListName.TabIndex = 0;
            this.lbListName.Text = "#";
            this.lbListName.TextAlign = ContentAlignment.BottomLeft;
            // 
            // btRefresh
            // 
            this.btRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btRefresh.Location = new Point(524, 12);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new Size(90, 23);
            this.btRefresh.TabIndex = 2;
            this.btRefresh.Text = "#";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new EventHandler(this.btRefresh_Click);
            // 
            // groupIdentifyMethod
            // 
            this.groupIdentifyMethod.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupIdentifyMethod.Controls.Add(this.radioIdentifyBySN);
            this.groupIdentifyMethod.Controls.Add(this.radioIdentifyByMac);
            this.groupIdentifyMethod.Controls.Add(this.radioIdentifyByIp);
            this.groupIdentifyMethod.Location = new Point(11, 235);
            this.groupIdentifyMethod.Margin = new Padding(3, 8, 3, 3);
            this.groupIdentifyMethod.Name = "groupIdentifyMethod";
            this.groupIdentifyMethod.Size = new Size(699, 56);
            this.groupIdentifyMethod.TabIndex = 7;
            this.groupIdentifyMethod.TabStop = false;
            this.groupIdentifyMethod.Text = "#";
            // 
            // radioIdentifyBySN
            // 
            this.radioIdentifyBySN.AutoSize = true;
            this.radioIdentifyBySN.Location = new Point(220, 25);
            this.radioIdentifyBySN.Name = "radioIdentifyBySN";
            this.radioIdentifyBySN.Size = new Size(32, 17);
            this.radioIdentifyBySN.TabIndex = 2;
            this.radioIdentifyBySN.Text = "#";
            this.radioIdentifyBySN.UseVisualStyleBackColor = true;
            // 
            // radioIdentifyByMac
            // 
            this.radioIdentifyByMac.AutoSize = true;
            this.radioIdentifyByMac.Location = new Point(115, 25);
            this.radioIdentifyByMac.Name = "radioIdentifyByMac";
            this.radioIdentifyByMac.Size = new Size(32, 17);
            this.radioIdentifyByMac.TabIndex = 1;
            this.radioIdentifyByMac.Text = "#";
            this.radioIdentifyByMac.UseVisualStyleBackColor = true;
            // 
            // radioIdentifyByIp
            // 
            this.radioIdentifyByIp.AutoSize = true;
            this.radioIdentifyByIp.Location = new Point(23, 25);
            this.radioIdentifyByIp.Name = "radioIdentifyByIp";
            this.radioIdentifyByIp.Size = new Size(32, 17);
            this.radioIdentifyByIp.TabIndex = 0;
            this.radioIdentifyByIp.Text = "#";
            this.radioIdentifyByIp.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(598, 299);
            this.btCancel.Margin = new Padding(3, 5, 3, 3);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(112, 26);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "#";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // btSelect
            // 
            this.btSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btSelect.Location = new Point(480, 299);
            this.btSelect.Name = "btSelect";
            this.btSelect.Size = new Size(112, 26);
            this.btSelect.TabIndex = 8;
            this.btSelect.Text = "#";
            this.btSelect.UseVisualStyleBackColor = true;
            this.btSelect.Click += new EventHandler(this.btSelect_Click);
            // 
            // lbEmptyText
            // 
            this.lbEmptyText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbEmptyText.BackColor = SystemColors.Window;
            this.lbEmptyText.Location = new Point(18, 73);
            this.lbEmptyText.Name = "lbEmptyText";
            this.lbEmptyText.Size = new Size(684, 15);
            this.lbEmptyText.TabIndex = 5;
            this.lbEmptyText.TextAlign = ContentAlignment.MiddleCenter;
            this.lbEmptyText.Visible = false;
            // 
            // btTools
            // 
            this.btTools.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btTools.ImageAlign = ContentAlignment.MiddleRight;
            this.btTools.Location = new Point(620, 12);
            this.btTools.Name = "btTools";
            this.btTools.Size = new Size(90, 23);
            this.btTools.TabIndex = 3;
            this.btTools.Text = "#";
            this.btTools.UseVisualStyleBackColor = true;
            this.btTools.Click += new EventHandler(this.btTools_Click);
            // 
            // groupFirewallIssueWarning
            // 
            this.groupFirewallIssueWarning.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupFirewallIssueWarning.Controls.Add(this.lbFirewallWarning);
            this.groupFirewallIssueWarning.Controls.Add(pictureFirewallWarning);
            this.groupFirewallIssueWarning.Location = new Point(11, 152);
            this.groupFirewallIssueWarning.Margin = new Padding(3, 4, 3, 3);
            this.groupFirewallIssueWarning.Name = "groupFirewallIssueWarning";
            this.groupFirewallIssueWarning.Size = new Size(699, 72);
            this.groupFirewallIssueWarning.TabIndex = 6;
            this.groupFirewallIssueWarning.TabStop = false;
            // 
            // imageList
            // 
            this.imageList.ColorDepth = ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new Size(16, 16);
            this.imageList.TransparentColor = Color.Transparent;
            // 
            // waitSpinner
            // 
            this.waitSpinner.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.waitSpinner.Location = new Point(495, 12);
            this.waitSpinner.Name = "waitSpinner";
            this.waitSpinner.Size = new Size(23, 23);
            this.waitSpinner.TabIndex = 1;
            // 
            // GigEDeviceManager
            // 
            this.AcceptButton = this.btSelect;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(722, 337);
            this.Controls.Add(this.lbEmptyText);
            this.Controls.Add(this.btSelect);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.groupIdentifyMethod);
            this.Controls.Add(this.btTools);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.lbListName);
            this.Controls.Add(this.listDevices);
            this.Controls.Add(this.groupFirewallIssueWarning);
            this.Controls.Add(this.waitSpinner);
            this.Icon = Resources.DramevanIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(460, 360);
            this.Name = "GigEDeviceManager";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "#";
            this.HelpButtonClicked += new CancelEventHandler(this.GigEDeviceManager_HelpButtonClicked);
            this.HelpRequested += new HelpEventHandler(this.GigEDeviceManager_HelpRequested);
            ((ISupportInitialize)pictureFirewallWarning).EndInit();
            this.groupIdentifyMethod.ResumeLayout(false);
            this.groupIdentifyMethod.PerformLayout();
            this.groupFirewallIssueWarning.ResumeLayout(false);
            this.groupFirewallIssueWarning.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
