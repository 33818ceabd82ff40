// Stand-in for the cameras and GenTL producers behind the native GenICam layer: one producer with
// a GigE Vision and a USB3 Vision interface, one GigE Vision device on this machine's loopback
// network, and their GenApi node sets, all held in memory. Values written through the nodes stay
// in the device until the process ends; nothing is sent off this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace GenicamLib
{
    /// <summary>An error raised by the native layer; 002 turns it into its own exceptions.</summary>
    public unsafe class NativeException : Exception
    {
        private GenError* error;

        public NativeException(string message) : base(message) { }

        public GenError* Error => error != null ? error : (error = Native.New<GenError>(Message));
    }

    public class SimEntry
    {
        public string Name;
        public long Value;
        public bool Available = true;
    }

    /// <summary>One GenApi node: its kind names its primary interface (IInteger, IFloat, ...).</summary>
    public class SimNode
    {
        public string Name, DisplayName, Description, ToolTip, Kind, Unit;
        public bool Readable = true, Writable = true, Implemented = true;
        public int CacheMode;
        public long Int, Min = long.MinValue, Max = long.MaxValue, Inc = 1;
        public int Representation;
        public double Float, FMin = double.MinValue, FMax = double.MaxValue, FInc;
        public int Precision = 2;
        public string Text = string.Empty;
        public int MaxLength = 64;
        public bool Bool;
        public List<SimEntry> Entries = new List<SimEntry>();
        public List<string> Features = new List<string>();
        public List<string> Selectors = new List<string>();
        public byte[] Register;
        public Action Run;

        void CheckWrite()
        {
            if (!Implemented || !Writable)
                throw new NativeException($"Node {Name} is not writable.");
        }

        public void SetInt(long value)
        {
            CheckWrite();
            if (value < Min || value > Max)
                throw new NativeException($"Value {value} of {Name} is out of range [{Min}, {Max}].");
            if (Inc > 1 && (value - Min) % Inc != 0)
                throw new NativeException($"Value {value} of {Name} does not match the increment {Inc}.");
            Int = value;
        }

        public void SetFloat(double value)
        {
            CheckWrite();
            if (value < FMin || value > FMax)
                throw new NativeException($"Value {value} of {Name} is out of range [{FMin}, {FMax}].");
            Float = value;
        }

        public void SetBool(bool value) { CheckWrite(); Bool = value; }

        public void SetText(string value)
        {
            CheckWrite();
            if (value.Length > MaxLength)
                throw new NativeException($"Value of {Name} is longer than {MaxLength} characters.");
            Text = value;
        }

        public void SetEntry(long value)
        {
            CheckWrite();
            if (!Entries.Any(e => e.Available && e.Value == value))
                throw new NativeException($"Value {value} is not an available entry of {Name}.");
            Int = value;
        }

        public void WriteRegister(byte[] data)
        {
            CheckWrite();
            if (data.Length > Register.Length)
                throw new NativeException($"Data is longer than register {Name}.");
            Array.Copy(data, Register, data.Length);
        }

        public void Execute() { CheckWrite(); Run?.Invoke(); }

        public string ValueText()
        {
            switch (Kind)
            {
                case "Integer": return Int.ToString();
                case "Float": return Float.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case "Boolean": return Bool ? "1" : "0";
                case "String": return Text;
                case "Enumeration": return Entries.FirstOrDefault(e => e.Value == Int)?.Name;
                default: return null;
            }
        }
    }

    /// <summary>A device description: its nodes by name and the files of its file access.</summary>
    public class SimNodeSet
    {
        public readonly string ModelName, VendorName;
        public readonly Dictionary<string, SimNode> Nodes = new Dictionary<string, SimNode>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public SimNodeSet(string vendor, string model) { VendorName = vendor; ModelName = model; }

        public SimNode Add(string kind, string name, Action<SimNode> setup = null)
        {
            var node = new SimNode { Kind = kind, Name = name, DisplayName = name, Description = name, ToolTip = name };
            setup?.Invoke(node);
            Nodes[name] = node;
            return node;
        }

        public SimNode Category(string name, params string[] features) => Add("Category", name, n => n.Features.AddRange(features));

        public SimNode ReadOnly(string name, string value) => Add("String", name, n => { n.Text = value; n.Writable = false; });

        public void UploadFile(string name, byte[] data)
        {
            if (!Files.ContainsKey(name))
                throw new NativeException($"File {name} is not provided by the device.");
            Files[name] = data;
        }

        /// <summary>The GenApi XML text of this description (one element per node, in plain form).</summary>
        public string ToXml()
        {
            var root = new XElement("RegisterDescription", new XAttribute("ModelName", ModelName), new XAttribute("VendorName", VendorName));
            foreach (var node in Nodes.Values)
            {
                var element = new XElement(node.Kind, new XAttribute("Name", node.Name));
                element.Add(node.Features.Select(f => new XElement("pFeature", f)));
                element.Add(node.Entries.Select(e => new XElement("EnumEntry", new XAttribute("Name", e.Name), new XElement("Value", e.Value))));
                if (node.ValueText() != null)
                    element.Add(new XElement("Value", node.ValueText()));
                if (node.Kind == "Integer")
                    element.Add(new XElement("Min", node.Min), new XElement("Max", node.Max), new XElement("Inc", node.Inc));
                if (node.Unit != null)
                    element.Add(new XElement("Unit", node.Unit));
                root.Add(element);
            }
            return new XDocument(new XDeclaration("1.0", "utf-8", null), root).ToString();
        }
    }

    public class SimDevice
    {
        public string Id, Vendor, Model, Serial, Version, UserId;
        public SimNodeSet Remote, Module, Stream;
        public uint Ip, Mask, Gateway;
        public long Mac;
        public bool Opened;
        public SimInterface Interface;

        public string DisplayName => $"{Vendor} {Model} ({Serial})";

        /// <summary>A reset drops every connection and takes the persistent IP when it is enabled.</summary>
        public void Reboot()
        {
            Opened = false;
            if (Remote.Nodes["GevCurrentIPConfigurationPersistentIP"].Bool)
            {
                Ip = (uint)Remote.Nodes["GevPersistentIPAddress"].Int;
                Mask = (uint)Remote.Nodes["GevPersistentSubnetMask"].Int;
                Gateway = (uint)Remote.Nodes["GevPersistentDefaultGateway"].Int;
            }
            Remote.Nodes["GevCurrentIPAddress"].Int = Ip;
        }
    }

    public class SimInterface
    {
        public string Id, DisplayName, TLType;
        public SimNodeSet Module;
        public readonly List<SimDevice> Devices = new List<SimDevice>();
    }

    public class SimSystem
    {
        public string Id, DisplayName, Vendor, Version, Path, TLType;
        public SimNodeSet Module;
        public readonly List<SimInterface> Interfaces = new List<SimInterface>();
    }

    /// <summary>A discovery in progress: each discovery command queues the acknowledgements of the
    /// devices that answer it.</summary>
    public class SimDiscovery
    {
        private readonly Queue<SimDevice> acks = new Queue<SimDevice>();

        public void Send(uint ipAddress)
        {
            lock (acks)
                foreach (var device in SimWorld.Instance.GigE.Where(d => ipAddress == 0 || d.Ip == ipAddress))
                    acks.Enqueue(device);
        }

        public SimDevice Receive(int timeout)
        {
            lock (acks)
                if (acks.Count > 0)
                    return acks.Dequeue();
            Thread.Sleep(Math.Max(0, timeout));
            return null;
        }
    }

    /// <summary>Everything the stand-in holds: producers, the GigE devices and the application
    /// settings, which are kept in a settings file beside the GenApi XML directory.</summary>
    public class SimWorld
    {
        public static readonly SimWorld Instance = new SimWorld();

        public readonly List<SimSystem> Systems = new List<SimSystem>();
        public readonly List<SimDevice> GigE = new List<SimDevice>();
        public readonly SimNodeSet AppSettings = new SimNodeSet("Stand-in", "Application settings");
        public readonly uint LocalIp = 0x7F000001, LocalMask = 0xFF000000;
        public readonly string GenApiXmlDir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GenICam", "xml");

        string SettingsPath => System.IO.Path.Combine(GenApiXmlDir, "..", "settings.txt");

        SimWorld()
        {
            var camera = CreateCamera("StandIn", "GC-640", "SN0001", 0x7F000002, 0x0000A1B2C3D4E5);
            GigE.Add(camera);
            var system = new SimSystem { Id = "StandInTL", DisplayName = "Stand-in GenTL Producer", Vendor = "StandIn", Version = "1.0", Path = typeof(SimWorld).Assembly.Location, TLType = "Mixed" };
            system.Module = ModuleSet("SystemInformation", ("TLID", system.Id), ("TLVendorName", system.Vendor), ("TLVersion", system.Version), ("TLPath", system.Path), ("TLType", system.TLType));
            system.Interfaces.Add(CreateInterface("GEV-lo", "GigE Vision (loopback)", "GEV", camera));
            system.Interfaces.Add(CreateInterface("U3V-0", "USB3 Vision", "U3V"));
            Systems.Add(system);
            AppSettings.Category("Root", "DiscoveryTimeout", "HeartbeatTimeout");
            AppSettings.Add("Integer", "DiscoveryTimeout", n => { n.Int = 1000; n.Min = 100; n.Max = 10000; n.Unit = "ms"; });
            AppSettings.Add("Integer", "HeartbeatTimeout", n => { n.Int = 3000; n.Min = 500; n.Max = 60000; n.Unit = "ms"; });
            if (File.Exists(SettingsPath))
                foreach (var line in File.ReadAllLines(SettingsPath).Select(l => l.Split('=')))
                    if (line.Length == 2 && AppSettings.Nodes.TryGetValue(line[0], out SimNode node) && long.TryParse(line[1], out long value))
                        node.Int = value;
        }

        public void SaveSettings()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(SettingsPath));
            File.WriteAllLines(SettingsPath, AppSettings.Nodes.Values.Where(n => n.Kind == "Integer").Select(n => $"{n.Name}={n.Int}"));
        }

        static SimNodeSet ModuleSet(string category, params (string name, string value)[] infos)
        {
            var set = new SimNodeSet("StandIn", category);
            set.Category("Root", category);
            set.Category(category, infos.Select(i => i.name).ToArray());
            foreach (var info in infos)
                set.ReadOnly(info.name, info.value);
            return set;
        }

        static SimInterface CreateInterface(string id, string name, string type, params SimDevice[] devices)
        {
            var iface = new SimInterface { Id = id, DisplayName = name, TLType = type, Module = ModuleSet("InterfaceInformation", ("InterfaceID", id), ("InterfaceType", type)) };
            foreach (var device in devices)
            {
                device.Interface = iface;
                iface.Devices.Add(device);
            }
            return iface;
        }

        static SimDevice CreateCamera(string vendor, string model, string serial, uint ip, long mac)
        {
            var d = new SimDevice { Id = $"{vendor}-{serial}", Vendor = vendor, Model = model, Serial = serial, Version = "1.0.0", UserId = string.Empty, Ip = ip, Mask = 0xFF000000, Mac = mac };
            var r = d.Remote = new SimNodeSet(vendor, model);
            r.Category("Root", "DeviceControl", "ImageFormatControl", "AcquisitionControl", "TransportLayerControl");
            r.Category("DeviceControl", "DeviceVendorName", "DeviceModelName", "DeviceSerialNumber", "DeviceFirmwareVersion", "DeviceUserID", "DeviceReset");
            r.ReadOnly("DeviceVendorName", vendor);
            r.ReadOnly("DeviceModelName", model);
            r.ReadOnly("DeviceSerialNumber", serial);
            r.ReadOnly("DeviceFirmwareVersion", d.Version);
            r.Add("String", "DeviceUserID", n => n.MaxLength = 16);
            r.Add("Command", "DeviceReset", n => n.Run = d.Reboot);
            r.Category("ImageFormatControl", "Width", "Height", "PixelFormat", "ReverseX");
            r.Add("Integer", "Width", n => { n.Int = 640; n.Min = 16; n.Max = 1920; n.Inc = 16; n.Unit = "px"; });
            r.Add("Integer", "Height", n => { n.Int = 480; n.Min = 8; n.Max = 1080; n.Inc = 2; n.Unit = "px"; });
            r.Add("Enumeration", "PixelFormat", n => n.Entries.AddRange(new[] { "Mono8", "Mono16", "RGB8" }.Select((e, i) => new SimEntry { Name = e, Value = i })));
            r.Add("Boolean", "ReverseX");
            r.Category("AcquisitionControl", "AcquisitionMode", "ExposureTime", "TriggerSoftware");
            r.Add("Enumeration", "AcquisitionMode", n => n.Entries.AddRange(new[] { "Continuous", "SingleFrame" }.Select((e, i) => new SimEntry { Name = e, Value = i })));
            r.Add("Float", "ExposureTime", n => { n.Float = 1000; n.FMin = 10; n.FMax = 1000000; n.FInc = 1; n.Unit = "us"; n.Precision = 1; });
            r.Add("Command", "TriggerSoftware");
            r.Category("TransportLayerControl", "GevMACAddress", "GevCurrentIPAddress", "GevCurrentIPConfigurationPersistentIP", "GevPersistentIPAddress", "GevPersistentSubnetMask", "GevPersistentDefaultGateway");
            r.Add("Integer", "GevMACAddress", n => { n.Int = mac; n.Writable = false; n.Representation = 6; });
            r.Add("Integer", "GevCurrentIPAddress", n => { n.Int = ip; n.Writable = false; n.Representation = 5; });
            r.Add("Boolean", "GevCurrentIPConfigurationPersistentIP");
            foreach (var name in new[] { "GevPersistentIPAddress", "GevPersistentSubnetMask", "GevPersistentDefaultGateway" })
                r.Add("Integer", name, n => { n.Min = 0; n.Max = uint.MaxValue; n.Representation = 5; });
            r.Files["Firmware"] = new byte[0];
            d.Module = ModuleSet("DeviceInformation", ("DeviceID", d.Id), ("DeviceVendorName", vendor), ("DeviceModelName", model));
            d.Stream = ModuleSet("StreamInformation", ("StreamID", "Stream0"));
            d.Stream.Nodes["StreamInformation"].Features.Add("StreamBufferHandlingMode");
            d.Stream.Add("Enumeration", "StreamBufferHandlingMode", n => n.Entries.AddRange(new[] { "OldestFirst", "NewestOnly" }.Select((e, i) => new SimEntry { Name = e, Value = i })));
            return d;
        }

        public SimDevice FindGigE(string address)
        {
            var device = GigE.FirstOrDefault(d => IpText(d.Ip) == address || MacText(d.Mac) == address);
            if (device == null)
                throw new NativeException($"No GigE Vision device answers at {address}.");
            return device;
        }

        public static string IpText(uint ip) => $"{ip >> 24}.{(ip >> 16) & 0xFF}.{(ip >> 8) & 0xFF}.{ip & 0xFF}";

        public static string MacText(long mac) => string.Join(":", Enumerable.Range(0, 6).Select(i => ((mac >> (40 - 8 * i)) & 0xFF).ToString("X2")));

        /// <summary>Writes a device's description and current values into a zip file.</summary>
        public static void SaveDiagnostic(string path, SimDevice device)
        {
            File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("description.xml").Open()))
                    writer.Write(device.Remote.ToXml());
                using (var writer = new StreamWriter(zip.CreateEntry("values.txt").Open()))
                    foreach (var node in device.Remote.Nodes.Values.Where(n => n.Readable && n.ValueText() != null))
                        writer.WriteLine($"{node.Name}={node.ValueText()}");
            }
        }
    }
}
