/*
 * Wraps one GigE Vision device, identified by its MAC address, so that it can be reopened by
 * rediscovery after a reboot. OpenDevice reuses an open connection; otherwise it creates the
 * network service on first use, broadcasts discovery, waits for an acknowledgement from the
 * matching MAC, and then opens the device. RebootDevice opens the device if needed, sends the
 * reboot and drops the handle, so the next OpenDevice has to rediscover it.
 */
using System;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  class GigEVisionUpdateDevice : IGenUpdatableDevice
  {
    /// <summary>
    /// Interval in milliseconds between repeated discovery broadcasts while waiting for an
    /// acknowledgement.
    /// </summary>
    const int EnumInterval = 2500;
    const int DefaultDiscoveryTimeout = 5000;

    string name;
    string macAddress;
    GevService service;
    GevDevice device;

    public GigEVisionUpdateDevice(GevDeviceDescriptor desc)
    {
      name = $"{desc.ManufacturerName} {desc.DeviceName} [{desc.MacAddress}]";
      macAddress = desc.MacAddress;
    }

    public string Name => name;

    public GenNodeSet OpenDevice(int discoveryTimeout)
    {
      if (device != null && device.IsOpened)
        return device.NodeSet;
      // Drops a handle that is no longer open before searching again.
      CloseDevice();
      // Create network service
      if (service == null)
        service = GevService.CreateService();
      using (var enumerator = service.CreateEnumerator())
      {
        enumerator.SendDiscoveryCmd();
        int start = Environment.TickCount;
        int enumStart = start;
        // Wait for the device to come back online
        while (true)
        {
          // Acknowledgements from other devices are ignored, and the deadline is checked only
          // after each receive returns.
          var ack = enumerator.ReceiveDiscoveryAck(1000);
          if (ack != null && ack.MacAddress == macAddress)
          {
            // Open device after it was rediscovered
            device = service.OpenDeviceSafeNonShared(ack.IpAddress);
            return device.NodeSet;
          }
          int time = Environment.TickCount;
          // Keep waiting until timeout is reached
          if (time - start > discoveryTimeout)
            break;
          if (time - enumStart >= EnumInterval)
          {
            // Re-send discovery
            enumerator.SendDiscoveryCmd();
            enumStart = time;
          }
        }
      }
      // Device not found
      throw new GenFirmwareException($"Unable to rediscover the device \"{name}\". Device is not responding.");
    }

    public GenNodeSet OpenDevice()
    {
      return OpenDevice(DefaultDiscoveryTimeout);
    }

    public void CloseDevice()
    {
      if (device != null)
      {
        device.Dispose();
        device = null;
      }
    }

    public void RebootDevice()
    {
      if (device == null)
        OpenDevice();
      // Reboot command can not be acknowledged due to intentional device loss of communication.
      device.RebootDevice();
      device.Dispose();
      device = null;
    }

    public void Dispose()
    {
      CloseDevice();
      if (service != null)
      {
        service.Dispose();
        service = null;
      }
    }
  }
}
