/*
 * Declares the read-only texts, module and optional device info of a browser tree node.
 */
namespace GenicamKit.UI {
  /// @cond SOME_INTERNALS
  interface IBrowserTreeNode
  {
    string DisplayName { get; }
    string DetailsDescription { get; }
    IGenTLModule Module { get; }
    GenTLDeviceInfo? DeviceInfo { get; }
  }

  /// @endcond
}
