using System;
using System.IO;
using System.Linq;
using Locomotive.CommunicationProtocol;
using Locomotive.CommunicationProtocol.Extensions;
using Microsoft.Win32;
using NetMQ;
using NetMQ.Sockets;
using TallaRo;
using TallaRo.Data.Dialogs.DeepLearning;
using Xunit;

namespace ProgramTests
{
    public class ServiceTests
    {
        /// <summary>The root of the build: the folder holding bin/, above the test's own folder.</summary>
        private static string BuildRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        [Fact]
        public void MessagesSurviveTheWireAndDescribeThemselvesThroughTheDescriptor()
        {
            var message = new ClientMessage { AddSamples = new CommandAddSamples() };
            message.AddSamples.Sample.Add(new AnnotatedSample
            {
                Sample = new Sample { Id = "a", Uri = "file:///a.png", Roi = new Roi { Rectangle2D = new Rectangle2D { Origin = new Point2D { X = 1 }, Width = 4, Height = 3 } } },
                Annotations = { new Annotation { ClassName = new ClassName { Name = "good" } } },
            });
            var received = new ClientMessage();
            received.DeserializeFromBytes(message.SerializeToBytes());
            Assert.Equal(message, received);
            Assert.Contains("\"addSamples\"", received.ToString());
            Assert.Equal("ClientMessage", ClientMessage.Descriptor.Name);
        }

        [Fact]
        public void ReadingAnIntFromAConnectionClosedEarlyFails()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var client = new System.Net.Sockets.TcpClient("127.0.0.1", ((System.Net.IPEndPoint)listener.LocalEndpoint).Port))
                {
                    using (var server = listener.AcceptSocket())
                        server.Send(new byte[] { 1, 2 });
                    var read = System.Threading.Tasks.Task.Run(() => TallaRo.Data.Dialogs.DeepLearning.Communication.SocketHelpers.ReadInt(client.Client));
                    Assert.True(((System.Threading.Tasks.Task)read).ContinueWith(t => { }).Wait(5000));
                    Assert.IsType<EndOfStreamException>(read.Exception?.InnerException);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// The welcome message is written and read by the XML serializer, its GPUs with it.
        /// </summary>
        [Fact]
        public void WelcomeMessageIsWrittenAndReadAsXml()
        {
            var welcome = new TallaRo.Data.Dialogs.DeepLearning.Communication.WelcomeMessage { Major = 5 };
            welcome.Devices.Add(new TallaRo.Data.Dialogs.DeepLearning.Communication.Cpu { Name = "cpu" });
            welcome.Devices.Add(new TallaRo.Data.Dialogs.DeepLearning.Communication.Gpu { Name = "gpu", Id = 0 });
            var serializer = new System.Xml.Serialization.XmlSerializer(welcome.GetType());
            var writer = new StringWriter();
            serializer.Serialize(writer, welcome);
            var read = (TallaRo.Data.Dialogs.DeepLearning.Communication.WelcomeMessage)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(5, read.Major);
            Assert.Equal("gpu", ((TallaRo.Data.Dialogs.DeepLearning.Communication.Gpu)read.Devices.Single()).Name);
        }

        /// <summary>
        /// A request made while the service is offline is dropped by the client, and the wait of
        /// its caller, who has no token to cancel it, ends then and not at the long timeout.
        /// </summary>
        [Fact]
        public void RequestMadeWhileOfflineEndsWhenTheClientDropsIt()
        {
            var server = new ServerCommunication { SuppressConnecting = true };
            server.Start(new System.Threading.SynchronizationContext());
            try
            {
                var request = server.RemoveSamples(System.Threading.CancellationToken.None);
                Assert.True(request.ContinueWith(t => { }).Wait(10000));
                Assert.True(request.IsCanceled);
            }
            finally
            {
                server.Stop();
                server.Dispose();
            }
        }

        [Fact]
        public void ServiceHelperStartsTheServiceOfTheRegisteredInstallFolder()
        {
            string key = @"HKEY_CURRENT_USER\" + DeepLearningLocator.RegistryKey;
            var previous = Registry.GetValue(key, DeepLearningLocator.RegistryValue, null);
            Registry.SetValue(key, DeepLearningLocator.RegistryValue, Path.Combine(BuildRoot(), "bin"));
            try
            {
                var helper = new ServiceHelper();
                Assert.Equal(Path.Combine(BuildRoot(), "bin", "Service", "service.exe"), helper.ServicePath);
                helper.StartService();
                using (var socket = new DealerSocket(">tcp://127.0.0.1:31337"))
                {
                    socket.SendFrame(new ClientMessage { GetSupportedModelTypes = new CommandGetSupportedModelTypes() }.SerializeToBytes());
                    Assert.True(socket.TryReceiveFrameBytes(TimeSpan.FromSeconds(20), out var answer));
                    Assert.Contains(ModelType.ObjectClassification, ServerMessage.Parser.ParseFrom(answer).GetSupportedModelTypes.ModelTypes);
                    socket.SendFrame(new ClientMessage { Close = new CommandClose() }.SerializeToBytes());
                    Assert.True(socket.TryReceiveFrameBytes(TimeSpan.FromSeconds(5), out answer));
                }
            }
            finally
            {
                Registry.SetValue(key, DeepLearningLocator.RegistryValue, previous ?? "");
                NetMQConfig.Cleanup(false);
            }
        }
    }
}
