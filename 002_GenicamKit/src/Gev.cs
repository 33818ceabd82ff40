using System;
using System.Linq;
using GenicamLib;
using GenicamLib.GenApi;
using GenicamLib.Gev;

namespace GenicamKit
{
    [Flags]
    public enum GevIpModes
    {
        None = 0,
        PersistentIp = 1,
        Dhcp = 2,
        Lla = 4
    }

    public enum GevDeviceClass
    {
        Transmitter,
        Receiver,
        Transceiver,
        Peripheral
    }

    /// <summary>Whether a device's address lies in the subnet of the local interface it answered on.</summary>
    public enum GevDeviceSubnetState
    {
        InSubnet,
        NotInSubnet,
        InvalidState
    }

    public partial class GevException
    {
        internal unsafe GevException(GenError* error, int code)
            : base(error)
        {
            m_GevErrorCode = code;
        }

        /// <summary>Runs a native GigE Vision call and turns the error it raises into a GevException.</summary>
        internal static unsafe T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (NativeException ex)
            {
                // GEV_STATUS_ERROR (0x8FFF) is the only status the stand-in raises.
                throw new GevException(ex.Error, 0x8FFF);
            }
        }
    }

    internal partial class GevDeviceHandle
    {
        internal unsafe GevDeviceHandle(IGevDevice* device) { m_ptr = device; }

        private unsafe void free() { Native.Free(m_ptr); m_ptr = null; }
    }

    internal partial class GevEnumeratorHandle
    {
        internal unsafe GevEnumeratorHandle(IGevEnumerator* enumerator) { m_ptr = enumerator; }

        private unsafe void free() { Native.Free(m_ptr); m_ptr = null; }
    }

    public sealed partial class GevDevice
    {
        internal unsafe GevDevice(IGevDevice* device) { m_Device = new GevDeviceHandle(device); }

        private unsafe SimDevice Sim => m_Device.Get()->Device;

        public GenNodeSet NodeSet => NodeSets.Open(ref m_GenNodes, Sim.Remote);

        /// <summary>False once the device has dropped the connection, e.g. after a reset.</summary>
        public bool IsOpened => Sim.Opened;

        public void LoadXmlDescription(int index, out string xmlText, out string fileName)
        {
            if (index != 0)
                throw GevException.Call<Exception>(() => throw new NativeException($"The device has no secondary XML description."));
            xmlText = Sim.Remote.ToXml();
            fileName = $"{Sim.Vendor}_{Sim.Model}.xml";
        }

        public void RebootDevice() => Sim.Reboot();
    }

    public sealed partial class GevEnumerator
    {
        internal unsafe GevEnumerator(IGevEnumerator* enumerator) { m_Enumerator = new GevEnumeratorHandle(enumerator); }

        private unsafe SimDiscovery Sim => m_Enumerator.Get()->Discovery;

        public void SendDiscoveryCmd() => Sim.Send(0);

        /// <summary>Asks only the device at the given address to answer.</summary>
        public void SendDiscoveryCmd(uint ipAddress) => Sim.Send(ipAddress);

        /// <summary>The next device that answered, or null when none answers within the timeout (ms).</summary>
        public GevDeviceDescriptor ReceiveDiscoveryAck(int timeout)
        {
            SimDevice device = Sim.Receive(timeout);
            if (device == null)
                return null;
            SimWorld world = SimWorld.Instance;
            bool persistent = device.Remote.Nodes["GevCurrentIPConfigurationPersistentIP"].Bool;
            return new GevDeviceDescriptor
            {
                m_LocalInterfaceDesc = "Loopback",
                m_LocalIpAddress = IpToString(world.LocalIp),
                m_LocalSubnetMask = IpToString(world.LocalMask),
                m_LocalInterfaceMTU = 1500,
                m_LocalInterfaceSpeed = 1000,
                m_SpecVersion = "2.0",
                m_Class = GevDeviceClass.Transmitter,
                m_SupportedIpConfig = GevIpModes.PersistentIp | GevIpModes.Dhcp | GevIpModes.Lla,
                m_CurrentIpConfig = persistent ? GevIpModes.PersistentIp : GevIpModes.Lla,
                m_IpAddress = IpToString(device.Ip),
                m_SubnetMask = IpToString(device.Mask),
                m_DefaultGateway = IpToString(device.Gateway),
                m_MacAddress = SimWorld.MacText(device.Mac),
                m_DeviceName = device.Model,
                m_ManufacturerName = device.Vendor,
                m_DeviceVersion = device.Version,
                m_SerialNumber = device.Serial,
                m_UserId = device.Remote.Nodes["DeviceUserID"].Text,
                m_SubnetState = ((device.Ip ^ world.LocalIp) & world.LocalMask) == 0 ? GevDeviceSubnetState.InSubnet : GevDeviceSubnetState.InvalidState
            };
        }
    }

    public partial class GevService
    {
        private unsafe SimWorld Sim => (SimWorld)Native.Of(m_Service);

        public unsafe GevEnumerator CreateEnumerator() => new GevEnumerator(Native.New<IGevEnumerator>(new SimDiscovery()));

        /// <summary>Opens the device at an IP (or MAC) address.</summary>
        public unsafe GevDevice OpenDevice(string address)
        {
            SimDevice device = GevException.Call(() => Sim.FindGigE(address));
            device.Opened = true;
            return new GevDevice(Native.New<IGevDevice>(device));
        }

        public GevDevice OpenDeviceSafeNonShared(string address) => OpenDevice(address);

        public string GetGenApiXmlDir() => Sim.GenApiXmlDir;

        public unsafe GenNodeSet CreateAppSettingsSet() => new GenNodeSet(Native.New<IGenNodeSet>(Sim.AppSettings));

        public void SaveGlobalSettings() => Sim.SaveSettings();

        public void SaveDeviceDiagnostic(string filePath, string macAddress) => SimWorld.SaveDiagnostic(filePath, GevException.Call(() => Sim.FindGigE(macAddress)));

        /// <summary>Gives the device with the MAC address a temporary IP configuration until it resets.</summary>
        public void ForceIp(string macAddress, string ipAddress, string subnetMask, string defaultGateway)
        {
            SimDevice device = GevException.Call(() => Sim.FindGigE(macAddress));
            device.Ip = ParseIp(ipAddress);
            device.Mask = ParseIp(subnetMask);
            device.Gateway = ParseIp(defaultGateway);
            device.Remote.Nodes["GevCurrentIPAddress"].Int = device.Ip;
        }

        private static uint ParseIp(string text) => System.Net.IPAddress.Parse(text).GetAddressBytes().Aggregate(0u, (ip, b) => (ip << 8) | b);
    }
}
