/*
 * Provides the three kinds of node in a GenTL browser tree, each exposing a display name, a
 * details text and either a module or device info through IBrowserTreeNode. System and interface
 * nodes own their module and dispose it. Device nodes carry only a GenTLDeviceInfo value, report
 * no module, and need no disposal.
 */
using System;
using System.Reflection;

namespace GenicamKit.UI
{
  class SystemTreeNode : System.Windows.Forms.TreeNode, IDisposable, IBrowserTreeNode
  {
    private GenTLSystem module;

    /// <summary>
    /// Starts false; code outside these classes sets it.
    /// </summary>
    public bool HasDevices { get; set; }

    public SystemTreeNode(GenTLSystem module)
    {
      this.HasDevices = false;
      this.module = module;
      // Text is captured once, while DisplayName queries the module on each read.
      this.Text = module.GetDisplayName();
    }

    /// <summary>
    /// Unused interfaces are closed before the system module is released. Nulling the field makes a
    /// second Dispose a no-op, but the name and details properties then dereference null.
    /// </summary>
    public void Dispose()
    {
      if (module != null)
      {
        module.CloseUnusedInterfaces();
        module.Dispose();
        module = null;
      }
    }

    public string DisplayName => module.GetDisplayName();

    public string DetailsDescription => string.Format(
      "     ID: {0}    Version: {1}\r\nLibrary: {2}\r\n Vendor: {3}",
      module.GetID(), module.GetVersion(), module.GetPathName(), module.GetVendor());

    /// <summary>
    /// Explicit implementation returns the module as IGenTLModule, while the public Module keeps
    /// the concrete type.
    /// </summary>
    IGenTLModule IBrowserTreeNode.Module => module;

    public GenTLSystem Module => module;

    /// <summary>
    /// Null marks this node as a module node rather than a device.
    /// </summary>
    public GenTLDeviceInfo? DeviceInfo => null;
  }

  class InterfaceTreeNode : System.Windows.Forms.TreeNode, IDisposable, IBrowserTreeNode
  {
    private GenTLInterface module;

    public bool HasDevices { get; set; }

    public InterfaceTreeNode(GenTLInterface module)
    {
      this.HasDevices = false;
      this.module = module;
      this.Text = module.GetDisplayName();
    }

    /// <summary>
    /// Nulling the field after Dispose makes repeated calls harmless.
    /// </summary>
    public void Dispose()
    {
      if (module != null)
      {
        module.Dispose();
        module = null;
      }
    }

    public string DisplayName => module.GetDisplayName();

    public string DetailsDescription => string.Format(
      "        ID: {0}\r\nTechnology: {1}", 
      module.GetID(), module.GetTLType());

    IGenTLModule IBrowserTreeNode.Module => module;

    public GenTLInterface Module => module;


    public GenTLDeviceInfo? DeviceInfo => null;
  }


  class DeviceTreeNode : System.Windows.Forms.TreeNode, IBrowserTreeNode
  {
    private GenTLDeviceInfo deviceInfo;

    public DeviceTreeNode(GenTLDeviceInfo deviceInfo)
    {
      this.deviceInfo = deviceInfo;
      this.Text = deviceInfo.DisplayName;
    }

    public string DisplayName => deviceInfo.DisplayName;

    public string DetailsDescription => string.Format(
      "   ID: {0}\r\nModel: {1}", 
      deviceInfo.Id, deviceInfo.Model);

    /// <summary>
    /// Device nodes have no opened module, so callers must check DeviceInfo instead.
    /// </summary>
    public IGenTLModule Module => null;

    public GenTLDeviceInfo? DeviceInfo => deviceInfo;
  }

}
