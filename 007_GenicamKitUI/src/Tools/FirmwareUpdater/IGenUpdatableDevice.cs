using System;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  /// <summary>
  /// General interface for update device communication: USB3 Vision, GigE Vision, Any GenTL Device
  /// </summary>
  /// @cond SOME_INTERNALS
  interface IGenUpdatableDevice : IDisposable
  {
    /// <summary>
    /// Name of the device in format <vendor> <model> <S/N> (can be waited).
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Open connection to the device (return existing connection if it is already open)
    /// </summary>
    /// <param name="discoveryTimeout">Time to wait for rediscovery of the device before camera is declared lost (like after reboot device).</param>
    /// <returns>Device GenNodeSet</returns>
    /// @throws GenTLException
    /// @throws TransportLayerException
    GenNodeSet OpenDevice(int discoveryTimeout);

    /// <summary>
    /// Open connection to the device (return existing connection if it is already open)
    /// </summary>
    /// <returns>Device GenNodeSet</returns>
    /// @throws GenTLException
    /// @throws TransportLayerException
    GenNodeSet OpenDevice();

    /// <summary>
    /// Close the device
    /// </summary>
    void CloseDevice();

    /// <summary>
    /// Reboot device
    /// </summary>
    void RebootDevice();
  }

  /// @endcond
}
