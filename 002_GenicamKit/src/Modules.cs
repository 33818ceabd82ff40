using System;
using System.Collections.Generic;
using System.Linq;
using GenicamLib;
using GenicamLib.GenApi;
using GenicamLib.GenTL;

namespace GenicamKit
{
    /// <summary>A GenTL module (system, interface or device) with its own settings node set.</summary>
    public interface IGenTLModule
    {
        GenNodeSet ModuleNodeSet { get; }
    }

    /// <summary>A device found on a GenTL interface; it is opened through its parent interface.</summary>
    public struct GenTLDeviceInfo
    {
        public string Id;
        public string DisplayName;
        public string Model;
        public GenTLInterface ParentInterface;
    }

    public partial class GenTLException
    {
        internal unsafe GenTLException(GenError* error, int code)
            : base(error)
        {
            m_TLErrorCode = code;
        }

        /// <summary>Runs a native GenTL call and turns the error it raises into a GenTLException.</summary>
        internal static unsafe T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (NativeException ex)
            {
                // GC_ERR_ERROR (-1001) is the only code the stand-in raises.
                throw new GenTLException(ex.Error, -1001);
            }
        }
    }

    internal static class NodeSets
    {
        internal static unsafe GenNodeSet Open(ref GenNodeSet field, SimNodeSet set) => field ?? (field = new GenNodeSet(Native.New<IGenNodeSet>(set)));
    }

    internal partial class SystemModuleHandle
    {
        internal unsafe SystemModuleHandle(IGenSystemModule* module) { m_ptr = module; }

        private unsafe void free() { Native.Free(m_ptr); m_ptr = null; }
    }

    internal partial class InterfaceModuleHandle
    {
        internal unsafe InterfaceModuleHandle(IGenInterfaceModule* module) { m_ptr = module; }

        internal unsafe bool IsReleased => m_ptr == null;

        private unsafe void free() { Native.Free(m_ptr); m_ptr = null; }
    }

    internal partial class DeviceModuleHandle
    {
        internal unsafe DeviceModuleHandle(IGenDeviceModule* module) { m_ptr = module; }

        private unsafe void free() { Native.Free(m_ptr); m_ptr = null; }
    }

    public sealed partial class GenTLSystem
    {
        private readonly List<GenTLInterface> m_Interfaces = new List<GenTLInterface>();

        internal unsafe GenTLSystem(IGenSystemModule* module) { m_System = new SystemModuleHandle(module); }

        private unsafe SimSystem Sim => m_System.Get()->System;

        public GenNodeSet ModuleNodeSet => NodeSets.Open(ref m_ModuleNodeSet, Sim.Module);

        public string GetID() => Sim.Id;

        public string GetDisplayName() => Sim.DisplayName;

        public string GetVendor() => Sim.Vendor;

        public string GetVersion() => Sim.Version;

        public string GetPathName() => Sim.Path;

        public string GetLibraryPath() => Sim.Path;

        /// <summary>The IDs of the producer's interfaces; the stand-in's list is always current, so
        /// neither the update flag nor the timeout changes it.</summary>
        public string[] EnumInterfaces(bool updateList, int timeout) => Sim.Interfaces.Select(i => i.Id).ToArray();

        public unsafe GenTLInterface OpenInterface(string id)
        {
            SimInterface iface = GenTLException.Call(() => Sim.Interfaces.FirstOrDefault(i => i.Id == id) ?? throw new NativeException($"Interface {id} is not present."));
            var result = new GenTLInterface(Native.New<IGenInterfaceModule>(iface));
            m_Interfaces.Add(result);
            return result;
        }

        /// <summary>Forgets the interfaces opened here that have been disposed since.</summary>
        public void CloseUnusedInterfaces() => m_Interfaces.RemoveAll(i => i.IsDisposed);
    }

    public sealed partial class GenTLInterface
    {
        internal unsafe GenTLInterface(IGenInterfaceModule* module) { m_Interface = new InterfaceModuleHandle(module); }

        private unsafe SimInterface Sim => m_Interface.Get()->Interface;

        internal bool IsDisposed => m_Interface.IsReleased;

        public GenNodeSet ModuleNodeSet => NodeSets.Open(ref m_ModuleNodeSet, Sim.Module);

        public string GetID() => Sim.Id;

        public string GetDisplayName() => Sim.DisplayName;

        public string GetTLType() => Sim.TLType;

        public GenTLDeviceInfo[] EnumDevices(bool updateList, int timeout) => Sim.Devices.Select(d => new GenTLDeviceInfo { Id = d.Id, DisplayName = d.DisplayName, Model = d.Model, ParentInterface = this }).ToArray();

        public unsafe GenTLDevice OpenDevice(string id)
        {
            SimDevice device = GenTLException.Call(() => Sim.Devices.FirstOrDefault(d => d.Id == id) ?? throw new NativeException($"Device {id} is not present."));
            device.Opened = true;
            return new GenTLDevice(Native.New<IGenDeviceModule>(device));
        }
    }

    public sealed partial class GenTLDevice
    {
        internal unsafe GenTLDevice(IGenDeviceModule* module) { m_Device = new DeviceModuleHandle(module); }

        private unsafe SimDevice Sim => m_Device.Get()->Device;

        public GenNodeSet ModuleNodeSet => NodeSets.Open(ref m_ModuleNodeSet, Sim.Module);

        public GenNodeSet DeviceNodeSet => NodeSets.Open(ref m_DeviceNodeSet, Sim.Remote);

        public GenNodeSet GetStreamNodeSet() => NodeSets.Open(ref m_StreamNodeSet, Sim.Stream);

        /// <summary>Reads the device's XML description number index (the stand-in devices hold one).</summary>
        public void LoadXmlDescription(int index, out string xmlText, out string fileName)
        {
            if (index != 0)
                throw GenTLException.Call<Exception>(() => throw new NativeException($"The device has no XML description #{index + 1}."));
            xmlText = Sim.Remote.ToXml();
            fileName = $"{Sim.Vendor}_{Sim.Model}.xml";
        }
    }

    public partial class GenService
    {
        private unsafe SimWorld Sim => (SimWorld)Native.Of(m_Service);

        public int GetLibrariesCount() => Sim.Systems.Count;

        public string GetLibraryPath(int index) => Sim.Systems[index].Path;

        public unsafe GenTLSystem OpenLibrary(int index) => new GenTLSystem(Native.New<IGenSystemModule>(Sim.Systems[index]));

        /// <summary>The stand-in's producers stay loaded; there is nothing to free.</summary>
        public void FreeUnusedModules()
        {
        }

        public unsafe GenNodeSet CreateAppSettingsSet() => new GenNodeSet(Native.New<IGenNodeSet>(Sim.AppSettings));

        public void SaveGlobalSettings() => Sim.SaveSettings();

        public void SaveDeviceDiagnostic(string filePath, string libraryPath, string interfaceId, string deviceId)
        {
            SimDevice device = GenTLException.Call(() => Sim.Systems.Where(s => s.Path == libraryPath).SelectMany(s => s.Interfaces).Where(i => i.Id == interfaceId)
                .SelectMany(i => i.Devices).FirstOrDefault(d => d.Id == deviceId) ?? throw new NativeException($"Device {deviceId} is not present."));
            SimWorld.SaveDiagnostic(filePath, device);
        }
    }
}
