/*
 * Shows the GenTL providers found by a GenService as a tree of system, interface and device nodes,
 * and either opens settings tools for them or lets the caller pick a device address, pixel format
 * or parameter name, which it returns with DialogResult.OK. The caller sets Mode,
 * SelectParameterScope, AllowSettingsChange and the Selected* properties before showing the form,
 * because OnShown runs the first refresh and may act on them at once. The service is created on
 * first use, kept across refreshes and disposed when the form closes. Tree nodes hold the opened
 * modules, so every rebuild disposes the old nodes first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GenicamKit.UI.Properties;
using GenicamKit.UI.Tools;
using ZENLEVIO.Common;

namespace GenicamKit.UI
{
	public class GenTLDeviceManager : Form
	{
		#region Private Fields

		/// <summary>
		/// Passed as the device enumeration timeout for the first refresh and for the refresh after
		/// diagnostics; the Refresh button passes -1 instead.
		/// </summary>
		private const int DeviceEnumerationTimeOut = 600;
		/// <summary>
		/// Italic font for the "(no devices)" placeholder row, derived from the tree font.
		/// </summary>
		private readonly Font noDeviceTextFont;
		/// <summary>
		/// Bold font for device rows and for the context menu item that matches the double-click
		/// action.
		/// </summary>
		private readonly Font boldFont;
		/// <summary>
		/// Keeps OnShown from enumerating again if the form is shown a second time.
		/// </summary>
		private bool initialRefreshDone;
		/// <summary>
		/// Created on first use by RefreshModulesTree or ShowAppSettings, reused by every later
		/// refresh, and disposed in OnFormClosed after the tree nodes are freed.
		/// </summary>
		private GenService genService;
		private BrowserMode mode;
		private bool allowSettingsChange = true;
		/// <summary>
		/// Read only by AutoSelectDevice, to pick which node set is opened for parameter selection.
		/// </summary>
		private SettingsScope selectParameterScope;
		/// <summary>
		/// Holds the DPI-scaled copies added to nodeImages, so Dispose can release them.
		/// </summary>
		private List<Bitmap> scaledBitmaps;
		#endregion

		#region Constructor

		public GenTLDeviceManager()
		{
			InitializeComponent();

			// Scaled copies are made from the designer images first, then ImageSize is changed and
			// the copies are added to the list.
			scaledBitmaps = new List<Bitmap>();
			foreach (Bitmap bitmap in nodeImages.Images)
			{
				scaledBitmaps.Add(TallaRo.Controls.HighDPIHelper.ScaleImage(bitmap));
			}
			nodeImages.ImageSize = TallaRo.Controls.HighDPIHelper.Rescale(new Size(16, 16));
			foreach (Bitmap nodeImage in scaledBitmaps)
			{
				nodeImages.Images.Add(nodeImage);
			}

			this.btTools.Image = GenicamKit.UI.Tools.Common.CreateDropdownArrowImage();

			// Both fonts are built from the tree's current font, so they follow its family and
			// size.
			noDeviceTextFont = new Font(treeModules.Font, FontStyle.Italic);
			boldFont = new Font(treeModules.Font, FontStyle.Bold);

			// StandAlone is the starting mode: the Close button reads "Close" and Select is hidden
			// until a caller changes Mode.
			SetSelectionMode(BrowserMode.StandAlone);

			TranslateControl();
		}
		private void TranslateControl()
		{
			this.Text = Translator.Tr("General Device Manager");
			lbTitle.Text = Translator.Tr("Available GenTL infrastructure:");
			btRefresh.Text = Translator.Tr("Refresh");
			btTools.Text = Translator.Tr("Tools");
			btSelect.Text = Translator.Tr("Select");
		}

		#endregion

		#region Automatic device selection

		protected override void OnShown(EventArgs e)
		{
			// The first enumeration runs here rather than in the constructor, so the form is
			// already on screen while the "Refreshing..." label is shown.
			base.OnShown(e);

			if (!this.initialRefreshDone)
			{
				this.initialRefreshDone = true;
				this.RefreshModulesTree(DeviceEnumerationTimeOut);

				// A selection exists only if RefreshModulesTree found the device named by
				// SelectedDevice; focusing the tree makes that highlight visible.
				if (this.treeModules.SelectedNode != null)
				{
					treeModules.Focus();
				}

				// In the two modes that pick a value inside a device, the tool for that value is
				// opened at once when the device can be chosen without doubt.
				if (mode == BrowserMode.SelectPixelFormat
					|| mode == BrowserMode.SelectParameterName)
				{
					this.AutoSelectDevice();
				}
			}
		}

		/// <summary>
		/// Opens the pixel-format or parameter tool without user input when one device is clearly
		/// meant. It uses the node selected by the refresh, or, when nothing is selected, the only
		/// device in the tree, but only if SelectedDevice is not valid. Example: no selection, two
		/// devices in the tree, so it returns; no selection, one device, SelectedDevice invalid, so
		/// that device is used. With no devices at all, pixel-format mode still opens its tool with
		/// no device.
		/// </summary>
		private void AutoSelectDevice()
		{
			DeviceTreeNode deviceNode = this.treeModules.SelectedNode as DeviceTreeNode;

			// A selected device whose id differs from the requested address is not acted on.
			if (deviceNode != null
				&& deviceNode.DeviceInfo.HasValue
				&& this.SelectedDevice.IsValid
				&& deviceNode.DeviceInfo.Value.Id != this.SelectedDevice.DeviceId)
			{
				return;
			}

			if (deviceNode == null)
			{
				// Nothing was selected, so the requested device, if any, was not found; count
				// every device in the tree to decide whether the choice is unambiguous.
				List<DeviceTreeNode> allDeviceNodes = new List<DeviceTreeNode>();
				this.GetAllDeviceNodes(this.treeModules.Nodes, allDeviceNodes);

				if (allDeviceNodes.Count > 1)
				{
					return;
				}
				else if (allDeviceNodes.Count == 1)
				{
					// With a valid address that did not match, the single device present is not
					// the requested one, so nothing is opened.
					if (this.SelectedDevice.IsValid)
					{
						return;
					}
					deviceNode = allDeviceNodes[0];
				}
			}

			// A device row without an id cannot be opened, so nothing is shown for it.
			if (deviceNode != null && (!deviceNode.DeviceInfo.HasValue || string.IsNullOrWhiteSpace(deviceNode.DeviceInfo.Value.Id)))
			{
				return;
			}
			if (mode == BrowserMode.SelectPixelFormat)
			{
				if (deviceNode != null)
				{
					this.SelectPixelFormat(deviceNode.DeviceInfo);
				}
				else
				{
					this.SelectPixelFormat(null);
				}
			}
			else if (mode == BrowserMode.SelectParameterName && deviceNode != null && deviceNode.DeviceInfo.HasValue)
			{
				// Every scope except the device's own node set needs a valid SelectedDevice before
				// it opens.
				if (this.selectParameterScope != SettingsScope.Device && !this.SelectedDevice.IsValid)
				{
					return;
				}

				switch (this.selectParameterScope)
				{
					case SettingsScope.Device:
						this.ShowDeviceSettings(deviceNode.DeviceInfo.Value, true);
						break;

					case SettingsScope.DeviceModule:
						this.ShowDeviceModuleSettings(true);
						break;

					case SettingsScope.DeviceStreamModule:
						this.ShowDeviceStreamModuleSettings(true);
						break;

					case SettingsScope.InterfaceModule:
						if (deviceNode.DeviceInfo.Value.ParentInterface != null)
						{
							this.ShowModuleSettings(deviceNode.DeviceInfo.Value.ParentInterface, true);
						}
						break;

					case SettingsScope.SystemModule:
						// The system module is found by walking up from the device node to its
						// SystemTreeNode ancestor.
						GenTLSystem system = this.GetSystemModuleOf(deviceNode);
						this.ShowModuleSettings(system, true);
						break;
				}
			}
		}

		/// <summary>
		/// Depth-first walk that adds every DeviceTreeNode carrying device info, skipping
		/// placeholder rows but still visiting their children.
		/// </summary>
		private void GetAllDeviceNodes(System.Collections.IEnumerable nodes, IList<DeviceTreeNode> devices)
		{
			foreach (TreeNode node in nodes)
			{
				DeviceTreeNode deviceNode = node as DeviceTreeNode;
				if (deviceNode != null
					&& deviceNode.DeviceInfo.HasValue)
				{
					devices.Add(deviceNode);
				}

				this.GetAllDeviceNodes(node.Nodes, devices);
			}
		}

		/// <summary>
		/// Returns the nearest SystemTreeNode at or above the given node, or null when the walk
		/// reaches the root without one.
		/// </summary>
		private GenTLSystem GetSystemModuleOf(TreeNode node)
		{
			for (; node != null; node = node.Parent)
			{
				SystemTreeNode systemNode = node as SystemTreeNode;
				if (systemNode != null)
				{
					return systemNode.Module;
				}
			}

			return null;
		}

		#endregion

		#region Disposing

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The nodes are freed before the service is disposed, because they hold modules opened
			// through it.
			this.FreeModulesTree();
			if (this.genService != null)
			{
				this.genService.FreeUnusedModules();
				this.genService.Dispose();
				this.genService = null;
			}

			base.OnFormClosed(e);
		}
		#endregion


		#region Public Properties

		public BrowserMode Mode
		{
			get
			{
				return this.mode;
			}
			set
			{
				// The setter only calls SetSelectionMode when the mode changes, so assigning the
				// current mode leaves the buttons as they are.
				if (value != this.mode)
				{
					this.SetSelectionMode(value);
				}
			}
		}

		public SettingsScope SelectParameterScope
		{
			get { return selectParameterScope; }
			set { selectParameterScope = value; }
		}

		/// <summary>
		/// When false, every settings tool and the Application Settings item stay closed, and the
		/// Tools button stays disabled after each refresh.
		/// </summary>
		public bool AllowSettingsChange
		{
			get
			{
				return this.allowSettingsChange;
			}
			set
			{
				this.allowSettingsChange = value;
			}
		}

		/// <summary>
		/// Sets the mode and the button labels: StandAlone has only a Close button, and each
		/// selecting mode shows Select next to Cancel.
		/// </summary>
		public void SetSelectionMode(BrowserMode mode)
		{
			this.mode = mode;
			switch (mode)
			{
				case BrowserMode.StandAlone:
					btClose.Text = Translator.Tr("Close");
					btSelect.Visible = false;
					break;

				case BrowserMode.SelectDevice:
				case BrowserMode.SelectPixelFormat:
				case BrowserMode.SelectParameterName:
					btClose.Text = Translator.Tr("Cancel");
					btSelect.Visible = true;
					break;
			}
		}
		/// <summary>
		/// Read before the first refresh to preselect a device; written in SelectDevice mode when a
		/// device is chosen.
		/// </summary>
		public GenTLDeviceAddress SelectedDevice { get; set; }

		public string SelectedPixelFormat { get; set; }

		public string SelectedParameterName { get; set; }
		#endregion

		#region Private Methods

		/// <summary>
		/// Builds an interface node with one child per device found by EnumDevices, or a single
		/// "(no devices)" row when none is found. HasDevices is set for the caller, which expands
		/// the node. If enumeration throws, the partly built node is disposed and the exception is
		/// rethrown; the caller owns iface and disposes it.
		/// </summary>
		private InterfaceTreeNode CreateInterfaceNode(GenTLInterface iface, int deviceEnumerationTimeout)
		{
			InterfaceTreeNode node = new InterfaceTreeNode(iface);
			try
			{
				// Image indexes follow the designer list: 1 for providers, 2 for interfaces, 3 for
				// the empty placeholder row.
				node.ImageIndex = node.SelectedImageIndex = 2;
				GenTLDeviceInfo[] infos = iface.EnumDevices(true, deviceEnumerationTimeout);
				for (int j = 0; j < infos.Length; j++)
				{
					DeviceTreeNode tnDevice = new DeviceTreeNode(infos[j]);
					tnDevice.NodeFont = this.boldFont;
					node.Nodes.Add(tnDevice);
					node.HasDevices = true;
				}

				if (node.Nodes.Count == 0)
				{
					// The placeholder is a plain TreeNode, not an IBrowserTreeNode, so selecting
					// it clears the details panel and disables Select.
					TreeNode tnNoDevice = node.Nodes.Add(string.Format("({0})", Translator.Tr("no devices")));
					tnNoDevice.NodeFont = this.noDeviceTextFont;
					tnNoDevice.ImageIndex = tnNoDevice.SelectedImageIndex = 3;
				}

				return node;
			}
			catch
			{
				this.DisposeNodes(node.Nodes);
				node.Dispose();
				throw;
			}
		}
		/// <summary>
		/// Opens each interface reported by the provider and adds its node. A GenException for one
		/// interface shows a message and skips only that interface. Any other exception disposes
		/// that interface and its node, then the outer catch disposes every node built so far
		/// before rethrowing.
		/// </summary>
		private SystemTreeNode CreateSystemNode(GenTLSystem system, int deviceEnumerationTimeout)
		{
			SystemTreeNode node = new SystemTreeNode(system);
			try
			{
				node.ImageIndex = node.SelectedImageIndex = 1;
				string[] interfaces = system.EnumInterfaces();
				for (int i = 0; i < interfaces.Length; i++)
				{
					string id = interfaces[i];
					GenTLInterface iface = null;
					InterfaceTreeNode tnInterface = null;
					try
					{
						iface = system.OpenInterface(id);
						tnInterface = this.CreateInterfaceNode(iface, deviceEnumerationTimeout);
					}
					catch (GenException ex)
					{
						if (tnInterface != null)
						{
							tnInterface.Dispose();
							tnInterface = null;
						}

						if (iface != null)
						{
							iface.Dispose();
							iface = null;
						}

						MessageBox.Show(this, string.Format("{0}\r\n\r\n{1}", string.Format(Translator.Tr("Unable to open GenTL interface \"{0}\" of provider \"{1}\"."), id, system.GetDisplayName()), ex.Message), Translator.Tr("Enumeration error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					catch
					{
						if (tnInterface != null)
						{
							tnInterface.Dispose();
						}

						if (iface != null)
						{
							iface.Dispose();
						}

						throw;
					}
					if (tnInterface != null)
					{
						node.Nodes.Add(tnInterface);
						// Interfaces with devices are expanded, and the flag is passed up so
						// RefreshModulesTree expands the provider too.
						if (tnInterface.HasDevices)
						{
							tnInterface.Expand();
							node.HasDevices = true;
						}
					}
				}

				return node;
			}
			catch
			{
				this.DisposeNodes(node.Nodes);
				node.Dispose();
				throw;
			}
		}

		/// <summary>
		/// Finds the device row matching SelectedDevice under one provider, comparing vendor name,
		/// interface transport type and device id in that order. It returns null when the address
		/// is invalid or nothing matches.
		/// </summary>
		private DeviceTreeNode FindSelectedDevice(SystemTreeNode sysNode)
		{
			if (sysNode == null || !this.SelectedDevice.IsValid)
				return null;

			if (sysNode.Module.GetVendor() != this.SelectedDevice.VendorName)
				return null;

			foreach (var ifaceObj in sysNode.Nodes)
			{
				var ifaceNode = ifaceObj as InterfaceTreeNode;
				if (ifaceNode == null || ifaceNode.Module.GetTLType() != this.SelectedDevice.TLType)
					continue;

				foreach (var devObj in ifaceNode.Nodes)
				{
					var devNode = devObj as DeviceTreeNode;
					if (devNode != null && devNode.DeviceInfo.HasValue && devNode.DeviceInfo.Value.Id == this.SelectedDevice.DeviceId)
						return devNode;
				}
			}
			return null;
		}

		/// <summary>
		/// Rebuilds the whole tree on the UI thread. The controls are disabled and the old nodes
		/// freed first. Each provider is opened and turned into a node in a temporary list, and the
		/// list is added to the tree in a single BeginUpdate/EndUpdate block. A provider that fails
		/// with GenException is reported and skipped. A GenException outside that loop disposes the
		/// collected nodes and shows "Enumeration error" in the tree area.
		/// </summary>
		private void RefreshModulesTree(int deviceEnumerationTimeout)
		{
			this.btRefresh.Enabled = false;
			this.btClose.Enabled = false;
			this.btTools.Enabled = false;
			this.treeModules.Enabled = false;
			this.FreeModulesTree();
			this.lbEmptyTreeText.Text = Translator.Tr("Refreshing...");
			this.lbEmptyTreeText.Visible = true;
			// Update repaints now, so the disabled controls and the "Refreshing..." label appear
			// before enumeration blocks the thread.
			Update();
			List<SystemTreeNode> tmpSystemNodes = new List<SystemTreeNode>();
			DeviceTreeNode selectedDeviceNode = null;

			try
			{
				if (this.genService == null)
				{
					this.genService = GenService.CreateService();
				}

				int libraries = this.genService.GetLibrariesCount();
				for (int i = 0; i < libraries; i++)
				{
					GenTLSystem system = null;
					SystemTreeNode tnSystem = null;

					try
					{
						system = this.genService.OpenLibrary(i);
						tnSystem = this.CreateSystemNode(system, deviceEnumerationTimeout);
					}
					catch (GenException ex)
					{
						if (tnSystem != null)
						{
							tnSystem.Dispose();
							tnSystem = null;
						}

						if (system != null)
						{
							system.Dispose();
							system = null;
						}

						MessageBox.Show(this, string.Format("{0}\r\n\r\n{1}", string.Format(Translator.Tr("Unable to open GenTL provider \"{0}\"."), this.genService.GetLibraryPath(i)), ex.Message), Translator.Tr("Enumeration error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						continue;
					}
					catch
					{
						if (tnSystem != null)
						{
							tnSystem.Dispose();
						}

						if (system != null)
						{
							system.Dispose();
						}

						throw;
					}

					tmpSystemNodes.Add(tnSystem);

					// Only the first provider with a matching device is used; later matches are
					// ignored.
					if (selectedDeviceNode == null)
					{
						selectedDeviceNode = this.FindSelectedDevice(tnSystem);
					}
				}

				if (tmpSystemNodes.Count == 0)
				{
					this.lbEmptyTreeText.Text = Translator.Tr("No GenTL providers available");
					this.lbEmptyTreeText.Visible = true;
				}
				else
				{
					this.lbEmptyTreeText.Visible = false;
					this.treeModules.BeginUpdate();
					try
					{
						for (int i = 0; i < tmpSystemNodes.Count; i++)
						{
							SystemTreeNode systemNode = tmpSystemNodes[i];
							this.treeModules.Nodes.Add(systemNode);
							if (systemNode.HasDevices)
							{
								systemNode.Expand();
							}
						}

						if (selectedDeviceNode != null)
						{
							// Setting SelectedNode raises AfterSelect, which fills the details
							// panel for the preselected device.
							this.treeModules.SelectedNode = selectedDeviceNode;
						}
					}
					finally
					{
						this.treeModules.EndUpdate();
					}					
				}
			}
			catch (GenException ex)
			{
				if (tmpSystemNodes != null)
				{
					this.DisposeNodes(tmpSystemNodes);
				}

				MessageBox.Show(this, ex.Message, Translator.Tr("Enumeration error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.lbEmptyTreeText.Text = Translator.Tr("Enumeration error");
				this.lbEmptyTreeText.Visible = true;
			}
			finally
			{
				// The finally block sets the Select button again from the final selection, so it
				// stays disabled when nothing was preselected or enumeration failed.
				IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;

				this.btRefresh.Enabled = true;
				this.btClose.Enabled = true;
				this.btTools.Enabled = this.allowSettingsChange;
				this.btSelect.Enabled = node != null && node.DeviceInfo.HasValue;
				this.treeModules.Enabled = true;
			}
		}

		/// <summary>
		/// Clears the details panel, disposes every node and its module handle, and only then
		/// clears the tree, so no handle is left open.
		/// </summary>
		private void FreeModulesTree()
		{
			this.DeselectNode();
			this.DisposeNodes(this.treeModules.Nodes);
			this.treeModules.Nodes.Clear();
		}

		/// <summary>
		/// Disposes children before their parent and clears each child collection. Only nodes that
		/// implement IDisposable are disposed, so plain rows such as the placeholder are skipped.
		/// </summary>
		private void DisposeNodes(System.Collections.IEnumerable nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node != null)
				{
					this.DisposeNodes(node.Nodes);
					node.Nodes.Clear();
					IDisposable disposable = node as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		private void DeselectNode()
		{
			this.groupDetails.Text = string.Empty;
			this.txSelectedDetails.Text = string.Empty;
			this.btSelect.Enabled = false;
		}

		/// <summary>
		/// Runs a GenicamTree dialog through the given action while this form is disabled and shows
		/// the wait cursor. In selection mode it passes in the current parameter name; on OK it
		/// stores the chosen name and closes this form with OK. When nothing is being selected, the
		/// result is forced to Cancel, so the manager stays open whatever the tool returns. Any
		/// exception re-enables the form and is shown in a message box.
		/// </summary>
		private void CreateGenApiTreeTool(bool selectParameter, Func<GenicamTree, DialogResult> action)
		{
			Cursor = Cursors.WaitCursor;
			this.Enabled = false;
			this.Update();
			DialogResult result;

			try
			{
				using (GenicamTree tool = new GenicamTree())
				{
					tool.StartPosition = FormStartPosition.CenterParent;
					tool.ShowInTaskbar = false;

					if (selectParameter)
					{
						tool.SelectedParameterName = this.SelectedParameterName;
						tool.SelectionMode = true;
						result = action(tool);
						if (result == DialogResult.OK)
						{
							this.SelectedParameterName = tool.SelectedParameterName;
						}
					}
					else
					{
						action(tool);
						result = DialogResult.Cancel;
					}
				}

				this.Enabled = true;
				this.Cursor = this.DefaultCursor;
				if (result == DialogResult.OK)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
			}
			catch (Exception ex)
			{
				this.Enabled = true;
				this.Cursor = this.DefaultCursor;
				System.Windows.Forms.MessageBox.Show(this, ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Opens the module's own node set; all three module levels are handled here.
		/// </summary>
		private void ShowModuleSettings(IGenTLModule module, bool selectParameter)
		{
			if (!this.allowSettingsChange)
			{
				return;
			}

			this.CreateGenApiTreeTool(selectParameter, tool =>
			{
				tool.GenicamNodeSet = module.ModuleNodeSet;
				return tool.ShowDialog(this);
			});
		}

		private void ShowModuleSettings(bool selectParameter)
		{
			IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;

			if (node == null || node.Module == null)
			{
				return;
			}

			this.ShowModuleSettings(node.Module, selectParameter);
		}

		/// <summary>
		/// The device is opened only while the tool is shown and disposed when ShowDialog returns,
		/// because of the using block inside the action.
		/// </summary>
		private void ShowDeviceSettings(GenTLDeviceInfo deviceInfo, bool selectParameter)
		{
			if (!this.allowSettingsChange)
			{
				return;
			}

			this.CreateGenApiTreeTool(selectParameter, tool =>
			{
				using (GenTLDevice device = deviceInfo.ParentInterface.OpenDevice(deviceInfo.Id))
				{
					tool.GenicamNodeSet = device.DeviceNodeSet;
					return tool.ShowDialog(this);
				}
			});
		}

		private void ShowDeviceSettings(bool selectParameter)
		{
			IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;

			if (node == null || !node.DeviceInfo.HasValue)
			{
				return;
			}

			this.ShowDeviceSettings(node.DeviceInfo.Value, selectParameter);
		}

		/// <summary>
		/// Same flow as ShowDeviceSettings, but it shows the device module node set rather than the
		/// remote device node set.
		/// </summary>
		private void ShowDeviceModuleSettings(bool selectParameter)
		{
			IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;

			if (node == null || !node.DeviceInfo.HasValue || !this.allowSettingsChange)
			{
				return;
			}

			GenTLDeviceInfo deviceInfo = node.DeviceInfo.Value;

			this.CreateGenApiTreeTool(selectParameter, tool =>
			{
				using (GenTLDevice device = deviceInfo.ParentInterface.OpenDevice(deviceInfo.Id))
				{
					tool.GenicamNodeSet = device.ModuleNodeSet;
					return tool.ShowDialog(this);
				}
			});
		}

		/// <summary>
		/// Shows the node set returned by GetStreamNodeSet for the selected device.
		/// </summary>
		private void ShowDeviceStreamModuleSettings(bool selectParameter)
		{
			IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;

			if (node == null || !node.DeviceInfo.HasValue || !this.allowSettingsChange)
			{
				return;
			}

			GenTLDeviceInfo deviceInfo = node.DeviceInfo.Value;

			this.CreateGenApiTreeTool(selectParameter, tool =>
			{
				using (GenTLDevice device = deviceInfo.ParentInterface.OpenDevice(deviceInfo.Id))
				{
					tool.GenicamNodeSet = device.GetStreamNodeSet();
					return tool.ShowDialog(this);
				}
			});
		}

		/// <summary>
		/// Needs the selection to be a device under an interface under a provider, all of them
		/// IBrowserTreeNode. The library path and ids are read before the tree is freed, because
		/// SaveDeviceDiagnostic gets only these values and not the open objects. The tree is freed
		/// before the call and rebuilt afterwards.
		/// </summary>
		private void SaveDeviceDiagnostics(object sender, EventArgs e)
		{
			TreeNode node = this.treeModules.SelectedNode;
			if (node == null || !(node is IBrowserTreeNode))
			{
				return;
			}

			TreeNode parentNode = node.Parent;
			if (parentNode == null || !(parentNode is IBrowserTreeNode))
			{
				return;
			}

			TreeNode grandParentNode = parentNode.Parent;
			if (grandParentNode == null || !(grandParentNode is IBrowserTreeNode))
			{
				return;
			}

			GenTLDeviceInfo? deviceInfo;
			GenTLInterface tlIface;
			GenTLSystem tlSystem;
			string tlLibFilePath;
			string interfaceID;
			string deviceID;
			string diagnosticsFileName;
			string diagnosticsFilePath;

			deviceInfo = ((IBrowserTreeNode)node).DeviceInfo;
			tlIface = ((IBrowserTreeNode)parentNode).Module as GenTLInterface;
			tlSystem = ((IBrowserTreeNode)grandParentNode).Module as GenTLSystem;
			if (!deviceInfo.HasValue || tlIface == null || tlSystem == null)
			{
				return;
			}

			tlLibFilePath = tlSystem.GetLibraryPath();
			interfaceID = tlIface.GetID();
			deviceID = deviceInfo.Value.Id;
			try
			{
				// The suggested name joins vendor and device display name; if building it throws,
				// a fixed default name is used.
				diagnosticsFileName = string.Format("{0}_{1}_GenTL.zip", tlSystem.GetVendor(), deviceInfo.Value.DisplayName);
			}
			catch (Exception)
			{
				diagnosticsFileName = "DeviceDiagnostics_GenTL.zip";
			}

			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "Zip archive|*.zip";
				dlg.OverwritePrompt = true;
				dlg.ValidateNames = true;
				dlg.FileName = GenicamKit.UI.Tools.Common.TextToSafeFileName(diagnosticsFileName);

				if (dlg.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}

				diagnosticsFilePath = dlg.FileName;
			}

			using (WaitDialog dlg = new WaitDialog())
			{
				try
				{
					dlg.PromptText = Translator.Tr("Gathering device diagnostics...");

					this.Enabled = false;
					this.Update();

					dlg.StartPosition = FormStartPosition.Manual;
					// Centers the wait dialog on this form by hand. Example: Left 100, Width 514
					// and dialog width 300 give x = 100 + 107 = 207.
					dlg.Location = new Point(this.Left + (this.Width - dlg.Width) / 2, this.Top + (this.Height - dlg.Height) / 2);
					dlg.ShowInTaskbar = false;
					dlg.Show(this);
					dlg.Update();

					// Releases every module the tree holds before the diagnostic runs; genService
					// is not null here, because the device rows exist only after a refresh created
					// it.
					FreeModulesTree();
					this.Update();

					this.genService.SaveDeviceDiagnostic(diagnosticsFilePath, tlLibFilePath, interfaceID, deviceID);
				}
				catch (GenException ex)
				{
					MessageBox.Show(dlg, "Diagnostic interrupted: " + ex.Message + "\r\n\r\nA partial diagnostic file has been saved.", Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}

				catch (Exception ex)
				{
					MessageBox.Show(dlg, "Diagnostic failed: " + ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				dlg.Close();
			}

			this.Enabled = true;
			this.Focus();
			this.Update();
			// Frees unused modules, then rebuilds the tree that was freed before the diagnostic
			// ran.
			this.genService.FreeUnusedModules();
			this.RefreshModulesTree(DeviceEnumerationTimeOut);
		}

		/// <summary>
		/// Creates the service if no refresh has done so yet, shows the application settings node
		/// set, and saves the global settings after the dialog closes, whatever it returned.
		/// </summary>
		private void ShowAppSettings(object sender, EventArgs e)
		{
			if (!this.allowSettingsChange)
			{
				return;
			}

			if (this.genService == null)
			{
				this.genService = GenService.CreateService();
			}

			this.CreateGenApiTreeTool(false, tool =>
			{
				using (GenNodeSet settingsNodeSet = this.genService.CreateAppSettingsSet())
				{
					tool.GenicamNodeSet = settingsNodeSet;
					return tool.ShowDialog(this);
				}
			});

			this.genService.SaveGlobalSettings();
		}

		/// <summary>
		/// Handles the Shift-only menu items, whose Tag holds an index from 0 to 3. The device is
		/// opened only long enough to load the XML text and suggested name, and it is closed before
		/// the save dialog appears. A load failure resets the cursor, shows the error and stops.
		/// </summary>
		private void SaveDeviceXmlDescription(object sender, EventArgs e)
		{
			ToolStripMenuItem item = sender as ToolStripMenuItem;
			if (item == null)
			{
				return;
			}

			int? xmlIndex = item.Tag as int?;
			if (!xmlIndex.HasValue)
			{
				return;
			}

			IBrowserTreeNode node = this.treeModules.SelectedNode as IBrowserTreeNode;
			if (node == null || !node.DeviceInfo.HasValue)
			{
				return;
			}

			string xmlText;
			string suggestedFileName;

			try
			{
				Cursor = Cursors.WaitCursor;

				GenTLDeviceInfo deviceInfo = node.DeviceInfo.Value;
				using (GenTLDevice device = deviceInfo.ParentInterface.OpenDevice(deviceInfo.Id))
				{
					device.LoadXmlDescription(xmlIndex.Value, out xmlText, out suggestedFileName);
				}
			}
			catch (Exception ex)
			{
				Cursor = this.DefaultCursor;
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Cursor = this.DefaultCursor;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = Translator.Tr("XML Files|*.xml|All files|*.*");
				dlg.FileName = FileInfo.EscapeFileName(suggestedFileName);

				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}

				System.IO.File.WriteAllText(dlg.FileName, xmlText);
			}
		}

		/// <summary>
		/// Shows the pixel format tool, prefilled with SelectedPixelFormat. With a device, its node
		/// set is attached; if opening it fails with GenException, the tool still opens without a
		/// node set. On OK the chosen format is stored and this form closes with OK; otherwise the
		/// form is re-enabled. The device stays open until the tool closes and is disposed in
		/// finally.
		/// </summary>
		private void SelectPixelFormat(GenTLDeviceInfo? deviceInfo)
		{
			Cursor = Cursors.WaitCursor;
			this.Enabled = false;
			this.Update();
			GenTLDevice device = null;

			try
			{
				PixelFormatTool tool = new PixelFormatTool();
				tool.StartPosition = FormStartPosition.CenterParent;
				tool.ShowInTaskbar = false;
				tool.SelectedFormat = this.SelectedPixelFormat;

				try
				{
					if (deviceInfo != null)
					{
						device = deviceInfo.Value.ParentInterface.OpenDevice(deviceInfo.Value.Id);
						tool.Text = string.Format(Translator.Tr("{0} pixel formats"), deviceInfo.Value.DisplayName);
						tool.DeviceNodeSet = device.DeviceNodeSet;
					}
				}
				catch (GenException ex)
				{
					MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					tool.DeviceNodeSet = null;
				}

				if (tool.ShowDialog() == DialogResult.OK)
				{
					this.SelectedPixelFormat = tool.SelectedFormat;
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				else
				{
					this.Enabled = true;
					this.Cursor = this.DefaultCursor;
				}
			}
			catch (Exception ex)
			{
				this.Enabled = true;
				this.Cursor = this.DefaultCursor;
				MessageBox.Show(ex.Message, Translator.Tr("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (device != null)
				{
					device.Dispose();
				}
			}
		}

		/// <summary>
		/// Fills a device or module context menu for the current mode. enableDeviceSelection is
		/// true for right-click menus; there the item matching the double-click action is shown
		/// bold, and in SelectDevice and SelectPixelFormat modes a Select item is added. Device
		/// rows always get the diagnostics item. Module rows get items only when settings changes
		/// are allowed.
		/// </summary>
		private void FillNodeContextMenu(ContextMenuStrip menu, IBrowserTreeNode browserNode, bool enableDeviceSelection)
		{
			if (browserNode.DeviceInfo.HasValue)
			{
				if (this.mode == BrowserMode.SelectParameterName && this.allowSettingsChange)
				{
					ToolStripItem itemSelectDeviceParameter = menu.Items.Add(Translator.Tr("Select Device Parameter..."), null, this.SelectNode);
					if (enableDeviceSelection)
					{
						itemSelectDeviceParameter.Font = this.boldFont;
					}

					menu.Items.Add(Translator.Tr("Select Device Module Parameter..."), null, (_s, _e) => this.ShowDeviceModuleSettings(true));
					menu.Items.Add(Translator.Tr("Select Stream Module Parameter..."), null, (_s, _e) => this.ShowDeviceStreamModuleSettings(true));
					menu.Items.Add("-");
				}
				else if (enableDeviceSelection && this.mode != BrowserMode.StandAlone)
				{
					ToolStripItem itemSelectDevice = menu.Items.Add(Translator.Tr("Select"), null, this.SelectNode);
					if (enableDeviceSelection)
					{
						itemSelectDevice.Font = this.boldFont;
					}
					menu.Items.Add("-");
				}

				if (this.allowSettingsChange)
				{
					ToolStripItem itemDeviceSettings = menu.Items.Add(Translator.Tr("Device Settings..."), null, (_s, _e) => this.ShowDeviceSettings(false));
					// In StandAlone mode a double-click opens device settings, so that item is the
					// bold default.
					if (this.mode == BrowserMode.StandAlone)
					{
						if (enableDeviceSelection)
						{
							itemDeviceSettings.Font = this.boldFont;
						}
						menu.Items.Add("-");
					}
					menu.Items.Add(Translator.Tr("Device Module Settings..."), null, (_s, _e) => this.ShowDeviceModuleSettings(false));
					menu.Items.Add(Translator.Tr("Stream Module Settings..."), null, (_s, _e) => this.ShowDeviceStreamModuleSettings(false));
					menu.Items.Add("-");
				}

				menu.Items.Add(Translator.Tr("Save Device Diagnostic to File..."), null, this.SaveDeviceDiagnostics);
				// The XML export items are added only when Shift is held while the menu is built;
				// they are labelled #1 to #4 and tagged 0 to 3.
				if ((Control.ModifierKeys & Keys.Shift) != 0)
				{
					menu.Items.Add("-");
					for (int i = 0; i < 4; i++)
					{
						ToolStripItem item = menu.Items.Add(string.Format("Save XML Description File #{0}...", i + 1), null, this.SaveDeviceXmlDescription);
						item.Tag = i;
					}
				}
			}
			else if (browserNode.Module != null && this.allowSettingsChange)
			{
				if (this.mode == BrowserMode.SelectParameterName)
				{
					ToolStripItem itemSelectModuleParameter = menu.Items.Add(Translator.Tr("Select Module Parameter..."), null, (_s, _e) => this.ShowModuleSettings(true));
					if (enableDeviceSelection)
					{
						itemSelectModuleParameter.Font = this.boldFont;
					}
					menu.Items.Add("-");
				}
				menu.Items.Add(Translator.Tr("Module Settings..."), null, (_s, _e) => this.ShowModuleSettings(false));
			}
		}

		/// <summary>
		/// Runs the mode's action on a device row: settings in StandAlone, the pixel format tool,
		/// or the parameter tool. In SelectDevice mode it fills SelectedDevice from the provider
		/// vendor, the interface and the device id, then closes with OK. It returns without
		/// selecting if the row is not under an interface and a provider.
		/// </summary>
		private void SelectDevice(DeviceTreeNode deviceNode)
		{
			switch (this.mode)
			{
				case BrowserMode.StandAlone:
					this.ShowDeviceSettings(deviceNode.DeviceInfo.Value, false);
					break;

				case BrowserMode.SelectPixelFormat:
					this.SelectPixelFormat(deviceNode.DeviceInfo);
					break;

				case BrowserMode.SelectParameterName:
					this.ShowDeviceSettings(deviceNode.DeviceInfo.Value, true);
					break;

				case BrowserMode.SelectDevice:
					InterfaceTreeNode ifaceNode = deviceNode.Parent as InterfaceTreeNode;
					if (ifaceNode == null || ifaceNode.Module == null)
					{
						return;
					}
					SystemTreeNode sysNode = ifaceNode.Parent as SystemTreeNode;
					if (sysNode == null || sysNode.Module == null)
					{
						return;
					}

					SelectedDevice = new GenTLDeviceAddress
					{
						VendorName = sysNode.Module.GetVendor(),
						TLType = (ModifierKeys & Keys.Shift) == 0 ? ifaceNode.Module.GetTLType() : string.Format("!id:{0}", ifaceNode.Module.GetID()),
						DeviceId = deviceNode.DeviceInfo.Value.Id
					};
					DialogResult = DialogResult.OK;
					Close();
					break;
			}
		}

		#endregion Private Methods

		#region Event Handlers

		/// <summary>
		/// Shared by double-click, the Select button and the bold menu items. Device rows go to
		/// SelectDevice; in SelectParameterName mode, provider and interface rows open their module
		/// tool in selection mode; other rows are ignored.
		/// </summary>
		private void SelectNode(object sender, EventArgs e)
		{
			IBrowserTreeNode node;

			node = this.treeModules.SelectedNode as DeviceTreeNode;
			if (node != null && node.DeviceInfo.HasValue)
			{
				this.SelectDevice((DeviceTreeNode)node);
				return;
			}

			if (this.mode == BrowserMode.SelectParameterName)
			{
				node = this.treeModules.SelectedNode as IBrowserTreeNode;
				if (node != null && node.Module != null)
				{
					this.ShowModuleSettings(node.Module, true);
					return;
				}
			}
		}

		private void btRefresh_Click(object sender, EventArgs e)
		{
			// Manual refreshes pass -1 instead of DeviceEnumerationTimeOut.
			this.RefreshModulesTree(-1);
		}

		private void btClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void treeModules_AfterSelect(object sender, TreeViewEventArgs e)
		{
			IBrowserTreeNode node = e.Node as IBrowserTreeNode;
			if (node == null)
			{
				this.DeselectNode();
				return;
			}

			this.groupDetails.Text = node.DisplayName;
			this.txSelectedDetails.Text = node.DetailsDescription;
			// Select is enabled only for rows that SelectNode can act on: devices, or modules in
			// parameter-name mode.
			this.btSelect.Enabled = node.DeviceInfo.HasValue
				|| (this.mode == BrowserMode.SelectParameterName
				&& node.Module != null);
		}

		private void treeModules_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				TreeNode node = this.treeModules.GetNodeAt(e.Location);
				if (node == null)
				{
					return;
				}
				// The row under the cursor is selected first, because every menu handler acts on
				// SelectedNode rather than on the clicked row.
				this.treeModules.SelectedNode = node;

				IBrowserTreeNode browserNode = node as IBrowserTreeNode;
				if (browserNode == null)
				{
					return;
				}

				ContextMenuStrip menu = new ContextMenuStrip();
				this.FillNodeContextMenu(menu, browserNode, true);

				if (menu.Items.Count > 0)
				{
					menu.Show(this.treeModules, e.Location);
				}
			}
		}

		/// <summary>
		/// Builds the same menu as a right-click, but with enableDeviceSelection false, so there
		/// are no bold items and no Select item. It adds Application Settings when allowed, and
		/// opens the menu under the button only when it has items.
		/// </summary>
		private void btTools_Click(object sender, EventArgs e)
		{
			ContextMenuStrip menu = new ContextMenuStrip();

			IBrowserTreeNode treeNode = this.treeModules.SelectedNode as IBrowserTreeNode;
			if (treeNode != null)
			{
				this.FillNodeContextMenu(menu, treeNode, false);
			}

			if (this.allowSettingsChange)
			{
				if (menu.Items.Count > 0)
				{
					menu.Items.Add("-");
				}

				menu.Items.Add(Translator.Tr("Application Settings..."), null, this.ShowAppSettings);
			}

			if (menu.Items.Count > 0)
			{
				menu.Show(this, new Point(this.btTools.Left + 4, this.btTools.Bottom));
			}
		}

		/// <summary>
		/// Handles both HelpRequested and HelpButtonClicked; only the latter passes
		/// CancelEventArgs, and cancelling it stops the form from entering its help-pointer mode
		/// after the page is shown.
		/// </summary>
		private void GenTLDeviceManager_HelpRequested(object sender, EventArgs hlpevent)
		{
			WelreVio.TallaRoHelp.Show("technical_issues/GenTLDevices.html");
			if (hlpevent is CancelEventArgs)
				(hlpevent as CancelEventArgs).Cancel = true;
		}
		#endregion

		#region Disposing

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// The scaled bitmaps are released whatever the disposing flag is.
			foreach (var image in this.scaledBitmaps)
			{
				image?.Dispose();
			}

			base.Dispose(disposing);
		}


		#endregion

		

		#region Designer Generated Code

		/// <summary>
		/// Owns the image list, so disposing it releases nodeImages.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView treeModules;
		private System.Windows.Forms.Button btRefresh;
		private System.Windows.Forms.GroupBox groupDetails;
		private System.Windows.Forms.TextBox txSelectedDetails;
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.Label lbEmptyTreeText;
		private System.Windows.Forms.Label lbTitle;
		private System.Windows.Forms.ImageList nodeImages;
		private System.Windows.Forms.Button btSelect;
		private System.Windows.Forms.Button btTools;
		private System.ComponentModel.ComponentResourceManager resources;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(GenTLDeviceManager));
			this.treeModules = new System.Windows.Forms.TreeView();
			this.nodeImages = new System.Windows.Forms.ImageList(this.components);
			this.btRefresh = new System.Windows.Forms.Button();
			this.groupDetails = new System.Windows.Forms.GroupBox();
			this.txSelectedDetails = new System.Windows.Forms.TextBox();
			this.btClose = new System.Windows.Forms.Button();
			this.lbEmptyTreeText = new System.Windows.Forms.Label();
			this.lbTitle = new System.Windows.Forms.Label();
			this.btSelect = new System.Windows.Forms.Button();
			this.btTools = new System.Windows.Forms.Button();
			this.groupDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeModules
			// 
			this.treeModules.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.treeModules.FullRowSelect = true;
			this.treeModules.HideSelection = false;
			this.treeModules.ImageIndex = 0;
			this.treeModules.ImageList = this.nodeImages;
			this.treeModules.Location = new System.Drawing.Point(12, 41);
			this.treeModules.Name = "treeModules";
			this.treeModules.SelectedImageIndex = 0;
			this.treeModules.Size = new System.Drawing.Size(490, 205);
			this.treeModules.TabIndex = 3;
			this.treeModules.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeModules_AfterSelect);
			this.treeModules.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeModules_MouseClick);
			this.treeModules.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SelectNode);
			// 
			// nodeImages
			// 
			this.nodeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("nodeImages.ImageStream")));
			this.nodeImages.TransparentColor = System.Drawing.Color.Transparent;
			this.nodeImages.Images.SetKeyName(0, "library.png");
			this.nodeImages.Images.SetKeyName(1, "plugin.png");
			this.nodeImages.Images.SetKeyName(2, "exe.png");
			this.nodeImages.Images.SetKeyName(3, "empty.png");
			// 
			// btRefresh
			// 
			this.btRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btRefresh.Location = new System.Drawing.Point(316, 12);
			this.btRefresh.Name = "btRefresh";
			this.btRefresh.Size = new System.Drawing.Size(90, 23);
			this.btRefresh.TabIndex = 1;
			this.btRefresh.Text = "#";
			this.btRefresh.UseVisualStyleBackColor = true;
			this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
			// 
			// groupDetails
			// 
			this.groupDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupDetails.Controls.Add(this.txSelectedDetails);
			this.groupDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 238);
			this.groupDetails.Location = new System.Drawing.Point(12, 252);
			this.groupDetails.Name = "groupDetails";
			this.groupDetails.Size = new System.Drawing.Size(490, 66);
			this.groupDetails.TabIndex = 5;
			this.groupDetails.TabStop = false;
			// 
			// txSelectedDetails
			// 
			this.txSelectedDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txSelectedDetails.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txSelectedDetails.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.txSelectedDetails.Location = new System.Drawing.Point(5, 15);
			this.txSelectedDetails.Multiline = true;
			this.txSelectedDetails.Name = "txSelectedDetails";
			this.txSelectedDetails.ReadOnly = true;
			this.txSelectedDetails.WordWrap = false;
			this.txSelectedDetails.Size = new System.Drawing.Size(480, 49);
			this.txSelectedDetails.TabIndex = 0;
			this.txSelectedDetails.TabStop = false;
			// 
			// btClose
			// 
			this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btClose.Location = new System.Drawing.Point(392, 324);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(110, 26);
			this.btClose.TabIndex = 7;
			this.btClose.Text = "#";
			this.btClose.UseVisualStyleBackColor = true;
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// lbEmptyTreeText
			// 
			this.lbEmptyTreeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbEmptyTreeText.BackColor = System.Drawing.SystemColors.Window;
			this.lbEmptyTreeText.Location = new System.Drawing.Point(18, 46);
			this.lbEmptyTreeText.Name = "lbEmptyTreeText";
			this.lbEmptyTreeText.Size = new System.Drawing.Size(478, 23);
			this.lbEmptyTreeText.TabIndex = 4;
			this.lbEmptyTreeText.Text = "###";
			this.lbEmptyTreeText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lbEmptyTreeText.Visible = false;
			// 
			// lbTitle
			// 
			this.lbTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lbTitle.AutoEllipsis = true;
			this.lbTitle.Location = new System.Drawing.Point(9, 22);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(298, 13);
			this.lbTitle.TabIndex = 0;
			this.lbTitle.Text = "#";
			this.lbTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// btSelect
			// 
			this.btSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btSelect.Location = new System.Drawing.Point(276, 324);
			this.btSelect.Name = "btSelect";
			this.btSelect.Size = new System.Drawing.Size(110, 26);
			this.btSelect.TabIndex = 6;
			this.btSelect.Text = "#";
			this.btSelect.UseVisualStyleBackColor = true;
			this.btSelect.Visible = false;
			this.btSelect.Click += new System.EventHandler(this.SelectNode);
			// 
			// btTools
			// 
			this.btTools.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btTools.Enabled = false;
			this.btTools.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btTools.Location = new System.Drawing.Point(412, 12);
			this.btTools.Name = "btTools";
			this.btTools.Size = new System.Drawing.Size(90, 23);
			this.btTools.TabIndex = 2;
			this.btTools.Text = "#";
			this.btTools.UseVisualStyleBackColor = true;
			this.btTools.Click += new System.EventHandler(this.btTools_Click);
			// 
			// GenTLDeviceManager
			// 
			this.AcceptButton = this.btSelect;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btClose;
			this.ClientSize = new System.Drawing.Size(514, 362);
			this.Controls.Add(this.btTools);
			this.Controls.Add(this.lbTitle);
			this.Controls.Add(this.lbEmptyTreeText);
			this.Controls.Add(this.btSelect);
			this.Controls.Add(this.btClose);
			this.Controls.Add(this.groupDetails);
			this.Controls.Add(this.btRefresh);
			this.Controls.Add(this.treeModules);
			this.Icon = GenicamKit.UI.Properties.Resources.DramevanIcon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.HelpButton = true;
			this.MinimumSize = new System.Drawing.Size(300, 280);
			this.Name = "GenTLDeviceManager";
			this.Text = "#";
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.GenTLDeviceManager_HelpRequested);
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.GenTLDeviceManager_HelpRequested);
			this.groupDetails.ResumeLayout(false);
			this.groupDetails.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Chooses both the buttons and what selecting a device does; the values are fixed from 0
		/// to 3.
		/// </summary>
		public enum BrowserMode
		{
			StandAlone = 0,
			SelectDevice = 1,
			SelectPixelFormat = 2,
			SelectParameterName = 3
		}

		/// <summary>
		/// Chooses which node set AutoSelectDevice opens in SelectParameterName mode; it has no
		/// effect in the other modes.
		/// </summary>
		public enum SettingsScope
		{
			Device,
			DeviceModule,
			DeviceStreamModule,
			InterfaceModule,
			SystemModule
		}
	}
}
