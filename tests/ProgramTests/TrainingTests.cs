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
using TallaRo.Data.Dialogs.DeepLearning.Config.Classification;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using TallaRo.DeepLearning.Communication.Requests;
using Locomotive.CommunicationProtocol.Extensions;
using Xunit;

namespace ProgramTests
{
    public class TrainingTests
    {
        internal static string BuildRoot()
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

        internal static void CloseService()
        {
            using (var socket = new NetMQ.Sockets.DealerSocket(">tcp://127.0.0.1:31337"))
            {
                socket.SendFrame(new Locomotive.CommunicationProtocol.ClientMessage { Close = new Locomotive.CommunicationProtocol.CommandClose() }.SerializeToBytes());
                socket.TryReceiveFrameBytes(TimeSpan.FromSeconds(2), out _);
            }
        }

        private static int LastIteration(List<ProgressReceivedEventArgs> progress)
        {
            lock (progress)
                return progress.Where(e => e.Progress.Type == AdvancementType.Iteration && e.Progress.Training.HasValue).Select(e => e.Progress.Step.Value.Current).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// The training job as the controller joins it: ServerCommunication connects to the service
        /// that ServiceHelper starts, TrainingManager trains on a classification config, reports
        /// progress and the finish, saves the model and infers; the model details show the
        /// training's date and the settings as set; a long training stops within a few iterations
        /// of the stop; once the service closes, the client reports it offline.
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
                config.Flavor1.Iterations = 3;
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
                ObtainedModelInformation information = null;
                server.ErrorOccurred += e => error = e;
                server.PostTrainingModelInformationReceived += i => information = i;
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

                // A machine with a CPU and a GPU: each kind of device is numbered from 0.
                WelcomeMessage welcome = null;
                server.WelcomeMessageReceived += m => { if (m.Devices.OfType<Gpu>().Any()) welcome = m; };
                var machine = new Locomotive.CommunicationProtocol.Information { LocomotiveVersion = new Locomotive.CommunicationProtocol.LocomotiveVersion { BranchVersion = new Locomotive.CommunicationProtocol.Version() }, DevicesInformation = new Locomotive.CommunicationProtocol.DevicesInformation() };
                machine.DevicesInformation.AvailableDevices.Add(new Locomotive.CommunicationProtocol.DeviceInformation { CpuInformation = new Locomotive.CommunicationProtocol.CpuInformation { Name = "cpu" } });
                machine.DevicesInformation.AvailableDevices.Add(new Locomotive.CommunicationProtocol.DeviceInformation { GpuInformation = new Locomotive.CommunicationProtocol.GpuInformation { Name = "gpu", ComputeCapability = new Locomotive.CommunicationProtocol.Version { Major = 8 } } });
                new GetInformationRequest(server).ProcessAnswer(new Locomotive.CommunicationProtocol.ServerMessage { GetInfo = new Locomotive.CommunicationProtocol.ResponseGetInformation { Information = machine } }.SerializeToBytes());
                Assert.Equal(0, welcome.Devices.OfType<Gpu>().Single().Id);

                manager.StartTraining(config);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(120)));
                Assert.True(!closed.ErrorOccurred, error);
                Assert.True(closed.NewModelSaved);
                Assert.NotEmpty(progress);
                Assert.True(config.ServiceStateFile.Exists);
                Assert.True(File.Exists(config.ModelFile));

                var fourth = Gray(config, folder, "x", 210, null);
                var parameters = new InferRawRequestParameters(fourth, config);
                // Awaited off the test's own context, which the wait blocks and the request's end resumes on.
                Assert.True(System.Threading.Tasks.Task.Run(() => server.InferRaw(parameters, CancellationToken.None)).Wait(TimeSpan.FromSeconds(60)));
                Assert.True(fourth.Confidences.Single(c => c.Class.Name == "bright").Value > fourth.Confidences.Single(c => c.Class.Name == "dark").Value);

                var details = ServiceDetailsParser.Parse(information, config).Items;
                Assert.InRange(DateTime.Parse(details.Single(i => i.Name == "Training date").StoredValue), DateTime.UtcNow.AddHours(-1), DateTime.UtcNow);
                var scale = details.Single(i => i.Name == "Min. Scale [%]");
                Assert.Equal(scale.CurrentValue, scale.StoredValue);

                config.Flavor1.Iterations = 1000;
                finished.Reset();
                lock (progress)
                    progress.Clear();
                manager.StartTraining(config);
                watch.Restart();
                while (LastIteration(progress) < 3 && watch.Elapsed.TotalSeconds < 60)
                    Thread.Sleep(10);
                int stoppedAt = LastIteration(progress);
                // While it runs, a second training is refused.
                Assert.Throws<Exception>(() => manager.StartTraining(config));
                manager.StopTraining(StopReason.UserCancelled);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(60)));
                Assert.InRange(LastIteration(progress), 3, stoppedAt + 5);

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

        /// <summary>
        /// "Versions..." opens the models history window, whose chart draws a column for the score
        /// of each version (Mono's own chart control throws as the window is made).
        /// </summary>
        [Fact]
        public void ModelsHistoryWindowChartsTheScoresOfTheVersions()
        {
            using (var window = new ModelSelectorWindow())
            using (var bitmap = new Bitmap(564, 400))
            {
                window.SetModels(new List<ModelDescription>
                {
                    new ModelDescription { Name = "1", Version = 1, Results = new ClassificationResults { Accuracy = 40 } },
                    new ModelDescription { Name = "2", Version = 2, Results = new ClassificationResults { Accuracy = 90 } },
                });
                var chart = (System.Windows.Forms.DataVisualization.Charting.Chart)window.Controls.Find("scoresChart", true).Single();
                Assert.Equal(new double[] { 40, 90 }, chart.Series[0].Points.Select(p => p.YValues[0]));
                chart.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                // The columns are the chart's blue.
                int blue = Enumerable.Range(0, bitmap.Width).Count(x => Enumerable.Range(0, bitmap.Height).Any(y => bitmap.GetPixel(x, y).B > 200 && bitmap.GetPixel(x, y).R < 100));
                Assert.True(blue > 20);
            }
        }
    }
}
