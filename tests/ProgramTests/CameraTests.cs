using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GenicamKit;
using GenicamKit.UI;
using Xunit;

namespace ProgramTests
{
    public class CameraTests
    {
        static GenTLDevice OpenStandInDevice(GenService service)
        {
            GenTLSystem system = service.OpenLibrary(0);
            GenTLInterface iface = system.OpenInterface(system.EnumInterfaces().First());
            return iface.OpenDevice(iface.EnumDevices(true, 100).Single().Id);
        }

        [Fact]
        public void DeviceValuesWrittenThroughGenApiAreReadBackAfterReopening()
        {
            using (GenService service = GenService.CreateService())
            {
                using (GenTLDevice device = OpenStandInDevice(service))
                {
                    ((IntegerNode)device.DeviceNodeSet.GetNode("Height")).SetValue(240);
                    var mode = (EnumerationNode)device.DeviceNodeSet.GetNode("AcquisitionMode");
                    mode.SetIntValue(mode.GetAvailableEntries().Single(e => e.Name == "SingleFrame").Value);
                }
                using (GenTLDevice device = OpenStandInDevice(service))
                {
                    Assert.Equal("240", device.DeviceNodeSet.GetNode("Height").GetString());
                    Assert.Equal("SingleFrame", device.DeviceNodeSet.GetNode("AcquisitionMode").GetString());
                }
            }
        }

        [Fact]
        public void NodesRefuseValuesOutsideTheirLimitsAndAccess()
        {
            using (GenService service = GenService.CreateService())
            using (GenTLDevice device = OpenStandInDevice(service))
            {
                var width = (IntegerNode)device.DeviceNodeSet.GetNode("Width");
                long before = width.GetValue();
                Assert.Throws<GenApiException>(() => width.SetValue(width.GetMax() + 16));
                Assert.Throws<GenApiException>(() => width.SetValue(width.GetMin() + 1));
                Assert.Throws<GenApiException>(() => ((StringNode)device.DeviceNodeSet.GetNode("DeviceModelName")).SetValue("x"));
                Assert.Equal(before, width.GetValue());
                Assert.Null(device.DeviceNodeSet.PeekNode("NoSuchFeature"));
                Assert.Throws<ApplicationException>(() => device.DeviceNodeSet.GetNode("NoSuchFeature"));
            }
        }

        [Fact]
        public void GigEDiscoveryReportsTheDeviceAndItsSubnetState()
        {
            using (GevService service = GevService.CreateService())
            using (GevEnumerator enumerator = service.CreateEnumerator())
            {
                enumerator.SendDiscoveryCmd();
                GevDeviceDescriptor desc = enumerator.ReceiveDiscoveryAck(100);
                Assert.Equal(GevDeviceSubnetState.InSubnet, desc.SubnetState);
                service.ForceIp(desc.MacAddress, "10.0.0.5", "255.255.255.0", "0.0.0.0");
                try
                {
                    enumerator.SendDiscoveryCmd();
                    Assert.Equal(GevDeviceSubnetState.InvalidState, enumerator.ReceiveDiscoveryAck(100).SubnetState);
                }
                finally
                {
                    service.ForceIp(desc.MacAddress, desc.IpAddress, desc.SubnetMask, desc.DefaultGateway);
                }
                Assert.Null(enumerator.ReceiveDiscoveryAck(10));
            }
        }

        /// <summary>A .guf: a zip holding, uncompressed, the zip "package.zip" with control.xml.</summary>
        static string WriteGuf(string controlXml)
        {
            var package = new MemoryStream();
            using (var zip = new ZipArchive(package, ZipArchiveMode.Create, true))
            using (var writer = new StreamWriter(zip.CreateEntry("control.xml").Open()))
                writer.Write(controlXml);
            byte[] data = package.ToArray(), name = System.Text.Encoding.ASCII.GetBytes("package.zip");
            uint crc = ~data.Aggregate(~0u, (c, b) => Enumerable.Range(0, 8).Aggregate(c ^ b, (x, _) => (x >> 1) ^ (0xEDB88320 & (uint)-(int)(x & 1))));
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".guf");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                foreach (bool central in new[] { false, true })
                {
                    w.Write(central ? 0x02014b50 : 0x04034b50);
                    if (central)
                        w.Write((short)20);
                    w.Write((short)20); w.Write((short)0); w.Write((short)0); w.Write(0);
                    w.Write(crc); w.Write(data.Length); w.Write(data.Length); w.Write((short)name.Length); w.Write((short)0);
                    if (central)
                    {
                        w.Write((short)0); w.Write((short)0); w.Write((short)0); w.Write(0); w.Write(0);
                    }
                    w.Write(name);
                    if (!central)
                        w.Write(data);
                }
                w.Write(0x06054b50); w.Write(0); w.Write((short)1); w.Write((short)1);
                w.Write(46 + name.Length); w.Write(30 + name.Length + data.Length); w.Write((short)0);
            }
            return path;
        }

        [Fact]
        public void FirmwarePackageOffersOnlyUpdatesWhoseConditionsTheDeviceMeets()
        {
            const string control = "<GenFwUpdate SchemaMajorVersion='1' SchemaMinorVersion='0'>"
                + "<Procedure Id='P'><FeatureExecute><FeatureName>DeviceReset</FeatureName></FeatureExecute></Procedure>"
                + "<Update ProcedureId='P'><Info><Entry Key='Version'>2.0</Entry></Info><Condition Feature='DeviceModelName'>^GC-640$</Condition></Update>"
                + "<Update ProcedureId='P'><Condition Feature='DeviceModelName'>^Other$</Condition></Update></GenFwUpdate>";
            MethodInfo load = typeof(GenTLDeviceManager).Assembly.GetType("GenicamKit.UI.Tools.FirmwareUpdater.GenFirmwareUpdate").GetMethod("Load");
            object firmware = load.Invoke(null, new object[] { WriteGuf(control), "en" });
            var updates = ((System.Collections.IEnumerable)firmware.GetType().GetProperty("Updates").GetValue(firmware)).Cast<object>().ToList();
            using (GenService service = GenService.CreateService())
            using (GenTLDevice device = OpenStandInDevice(service))
                Assert.Equal(new object[] { true, false }, updates.Select(u => u.GetType().GetMethod("CheckConditions").Invoke(u, new object[] { device.DeviceNodeSet })));
            var broken = Assert.Throws<TargetInvocationException>(() => load.Invoke(null, new object[] { WriteGuf(control.Replace("<Condition", "<Bogus/><Condition")), "en" }));
            Assert.Equal("GenFirmwareException", broken.InnerException.GetType().Name);
        }

        [Fact]
        public void DeviceManagerShowsTheStandInDeviceUnderItsProducerAndInterface()
        {
            using (var manager = new GenTLDeviceManager())
            {
                manager.Show();
                Application.DoEvents();
                var tree = manager.Controls.OfType<TreeView>().Single();
                TreeNode device = tree.Nodes[0].Nodes[0].Nodes[0];
                Assert.Equal("StandIn GC-640 (SN0001)", device.Text);
                manager.Close();
            }
        }

        [Fact]
        public void DeviceDialogPluginHandsBackTheAddressOfTheSelectedGigEDevice()
        {
            var data = Amr.Type.Env.NewData("GevAddress");
            TallaRo.Data.Dialogs.IDataDialog plugin = new TallaRo.Data.Dialogs.PluginGenDevice();
            plugin.SetData(data, "Address");
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var manager = Application.OpenForms.OfType<GigEDeviceManager>().FirstOrDefault();
                var list = manager == null ? null : (ListView)typeof(GigEDeviceManager).GetField("listDevices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
                if (list == null || list.Items.Count == 0)
                    return; // the discovery has not answered yet
                timer.Stop();
                list.Items[0].Selected = true;
                ((Button)typeof(GigEDeviceManager).GetField("btSelect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager)).PerformClick();
            };
            timer.Start();
            Assert.Equal(DialogResult.OK, plugin.ShowDialog(null));
            Assert.Equal("127.0.0.2", ((Amr.Data)plugin.GetData()).asString().Value);
        }
    }
}
