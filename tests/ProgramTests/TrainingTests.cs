using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using NetMQ;
using TallaRo;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.DeepLearning.Communication.Requests;
using Locomotive.CommunicationProtocol.Extensions;
using Xunit;

namespace ProgramTests
{
    public class TrainingTests
    {
        private static string BuildRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        private static TrainingElement Gray(TrainingConfig config, string folder, string name, int level, TrainingClass @class)
        {
            string path = Path.Combine(folder, name + ".png");
            using (var bitmap = new Bitmap(32, 32))
            {
                using (var g = Graphics.FromImage(bitmap))
                    g.Clear(Color.FromArgb(level, level, level));
                bitmap.Save(path, ImageFormat.Png);
            }
            return new TrainingElement { FileName = name + ".png", OriginalImagePath = path, ImageSize = new Size(32, 32), ActualClass = @class, Parent = config };
        }

        private static void CloseService()
        {
            using (var socket = new NetMQ.Sockets.DealerSocket(">tcp://127.0.0.1:31337"))
            {
                socket.SendFrame(new Locomotive.CommunicationProtocol.ClientMessage { Close = new Locomotive.CommunicationProtocol.CommandClose() }.SerializeToBytes());
                socket.TryReceiveFrameBytes(TimeSpan.FromSeconds(2), out _);
            }
        }

        /// <summary>
        /// The training job as the controller joins it: ServerCommunication connects to the service
        /// that ServiceHelper starts, TrainingManager trains on a classification config, reports
        /// progress and the finish, saves the model and infers; once the service closes, the
        /// client reports it offline.
        /// </summary>
        [Fact]
        public void TrainingManagerTrainsSavesAndInfersThroughTheService()
        {
            string key = @"HKEY_CURRENT_USER\" + DeepLearningLocator.RegistryKey;
            var previous = Registry.GetValue(key, DeepLearningLocator.RegistryValue, null);
            string folder = Path.Combine(Path.GetTempPath(), "training-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Registry.SetValue(key, DeepLearningLocator.RegistryValue, Path.Combine(BuildRoot(), "bin"));
            var server = new ServerCommunication();
            var helper = new ServiceHelper();
            bool serviceClosed = false;
            try
            {
                var dark = new TrainingClass { Name = "dark" };
                var bright = new TrainingClass { Name = "bright" };
                var creator = new DeepLearningPluginCreator();
                var controller = creator.CreateController((IDeepLearningPluginView)creator.CreateView(), server, helper);
                var config = new ClassificationTrainingConfig { ModelDirectoryName = "v1" };
                config.Initialize(controller, folder, "model", TrainingMode.Classification);
                config.AddClass(dark);
                config.AddClass(bright);
                config.Elements.AddRange(new[] { Gray(config, folder, "d1", 20, dark), Gray(config, folder, "d2", 40, dark), Gray(config, folder, "b1", 230, bright) });
                Directory.CreateDirectory(config.ModelsDir);

                var manager = controller.TrainingManager;
                var context = new SynchronizationContext();
                var progress = new List<ProgressReceivedEventArgs>();
                CloseEventArgs closed = null;
                var finished = new ManualResetEventSlim();
                string error = null;
                server.ErrorOccurred += e => error = e;
                manager.ExportPathRequested += (out FileInfo weaver, out FileInfo state) => { weaver = new FileInfo(config.ModelFile); state = config.ServiceStateFile; };
                manager.ProgressReceived += e => { lock (progress) progress.Add(e); };
                manager.TrainingFinished += e => { closed = e; finished.Set(); };
                server.Start(context);
                manager.SetContext(context);
                helper.StartService();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (server.Status != ServerStatus.Online && watch.Elapsed.TotalSeconds < 60)
                    Thread.Sleep(100);
                Assert.Equal(ServerStatus.Online, server.Status);

                manager.StartTraining(config);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(120)));
                Assert.True(!closed.ErrorOccurred, error);
                Assert.True(closed.NewModelSaved);
                Assert.NotEmpty(progress);
                Assert.True(config.ServiceStateFile.Exists);
                Assert.True(File.Exists(config.ModelFile));

                var fourth = Gray(config, folder, "x", 210, null);
                var parameters = new InferRawRequestParameters(fourth, config);
                server.InferRaw(parameters, CancellationToken.None).Wait(TimeSpan.FromSeconds(60));
                Assert.True(fourth.Confidences.Single(c => c.Class.Name == "bright").Value > fourth.Confidences.Single(c => c.Class.Name == "dark").Value);

                // The client makes no new connection after this one ends, so its worker cleans
                // NetMQ's context up only once, at the disconnect, not under a later socket.
                server.SuppressConnecting = true;
                CloseService();
                serviceClosed = true;
                watch.Restart();
                while (server.Status == ServerStatus.Online && watch.Elapsed.TotalSeconds < 30)
                    Thread.Sleep(100);
                Assert.Equal(ServerStatus.Offline, server.Status);
            }
            finally
            {
                // The service is closed while the client still runs: once stopped, the client's
                // worker may clean NetMQ's context up under a new socket.
                if (!serviceClosed)
                    CloseService();
                server.SuppressConnecting = true;
                server.Stop();
                server.Dispose();
                Registry.SetValue(key, DeepLearningLocator.RegistryValue, previous ?? "");
                NetMQConfig.Cleanup(false);
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }
    }
}
