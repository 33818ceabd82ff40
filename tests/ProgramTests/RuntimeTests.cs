using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using HMI;
using TallaRo;
using TallaRo.CommandLine;
using TallaRo.Runtime;
using WelreVio;
using Xunit;
using ZENLEVIO.Common;
using ZENLEVIO.Common.ProgramExecutor;

namespace ProgramTests
{
    // The runtime (021) behind its licence check, on the engine stand-in (stubs/Executor).
    [Collection("Engine")]
    public class RuntimeTests
    {
        [System.Runtime.InteropServices.DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        // The test runner loads the assemblies from shadow copies, away from the native stand-ins; loaded here by
        // their paths, they are found by their names.
        static RuntimeTests()
        {
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libExecutor.so"), 2);
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libWin32.so"), 2);
        }

        class NotifiedWindow : System.Windows.Forms.Form
        {
            public ThreadNotificationManager Manager;

            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                if (Manager == null || !Manager.ProcessTargetWindowMessage(ref m))
                    base.WndProc(ref m);
            }
        }

        [Fact]
        public void ANotificationSentFromTheProgramThreadRunsOnTheWindowThread()
        {
            using (var window = new NotifiedWindow())
            {
                int windowThread = Thread.CurrentThread.ManagedThreadId, ranOn = -1;
                window.Manager = new ThreadNotificationManager(window.Handle, arg => ranOn = Thread.CurrentThread.ManagedThreadId);
                var programThread = new Thread(() => window.Manager.SendNotification("update")) { IsBackground = true };
                programThread.Start();
                for (int i = 0; i < 300 && programThread.IsAlive; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(windowThread, ranOn);
            }
        }

        static string MakeProject(string code, string hmi = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), "runtime-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "p.avcode"), code);
            if (hmi != null)
                File.WriteAllText(Path.Combine(dir, "p.hmi"), hmi);
            File.WriteAllText(Path.Combine(dir, "p.avproj"), "<TallaRoProject Version='5.4.0'><Files><Program Path='p.avcode'/>" + (hmi != null ? "<HMI Path='p.hmi'/>" : "") + "</Files></TallaRoProject>");
            return Path.Combine(dir, "p.avproj");
        }

        // Loads a project as TallaRoExecutor.LoadProgram does and runs it with the given call until it stops.
        static (List<ApplicationStatus> statuses, bool byError) Run(string code, Action<ProgramRunner> start, string hmiFile = null, Action<ProgramRunner, XmlDocument> loadHmi = null)
        {
            string startMacro = "Main";
            CommonUtils.ExtractProjectPaths(MakeProject(code, hmiFile), out XmlDocument hmi, out string autoView, out string version,
                out List<UserFiltersLibraryDescription> libraries, out Amr.Struct files, ref startMacro);
            var writer = new Amr.Writer();
            files.Type.WriteDataToBinary(writer, files);
            Assert.True(Executor.LoadProgramFromFiles(writer.ExportData(), version));

            var runner = new ProgramRunner { ApplicationStatus = ApplicationStatus.Loaded };
            var statuses = new List<ApplicationStatus>();
            var stopped = new ManualResetEvent(false);
            bool byError = false;
            runner.ApplicationStatusChanged += (s, e) => { lock (statuses) statuses.Add(runner.ApplicationStatus); };
            runner.ProgramStopped += (s, e) => { byError = e.IsStoppedByError; stopped.Set(); };
            runner.InitProgram(startMacro, ProgramAnalyzer.FromExecutor().GetWorkerMacrofilters());
            loadHmi?.Invoke(runner, hmi);
            start(runner);
            Assert.True(stopped.WaitOne(10000));
            return (statuses, byError);
        }

        [Fact]
        public void ProgramRunnerRunsAProjectUntilItsIterationsEnd()
        {
            var (statuses, byError) = Run("macrofilter Main\n iterations 3\n GrabImage\n Delay 20\nworker Background\n Delay 5\n",
                runner => runner.RunProgram(ApplicationStatus.Started));
            Assert.True(new[] { ApplicationStatus.Started, ApplicationStatus.Loaded }.SequenceEqual(statuses), string.Join(", ", statuses));
            Assert.False(byError);
        }

        [Fact]
        public void AFailingFilterStopsTheRunAsAnError()
        {
            var (statuses, byError) = Run("macrofilter Main\n GrabImage\n Fail\n", runner => runner.RunProgram(ApplicationStatus.Started));
            Assert.True(byError);
            Assert.Equal(ApplicationStatus.Loaded, statuses.Last());
        }

        [Fact]
        public void StepPausesAfterOneIterationAndStopEndsAnEndlessProgram()
        {
            var (statuses, byError) = Run("macrofilter Main\n Delay 10\n", runner =>
            {
                runner.IterateProgram();
                for (int i = 0; i < 200 && runner.ApplicationStatus != ApplicationStatus.InfiniteLoopPaused; i++)
                    Thread.Sleep(10);
                runner.StopProgram();
            });
            Assert.True(new[] { ApplicationStatus.IterationStep, ApplicationStatus.InfiniteLoopPaused, ApplicationStatus.Stopped, ApplicationStatus.Loaded }.SequenceEqual(statuses), string.Join(", ", statuses));
            Assert.False(byError);
        }

        [Fact]
        public void TheHmiShowsTheProgramsOutputsAndHandsItsControlValuesToTheProgram()
        {
            var panel = new RuntimePanel();
            var (_, byError) = Run("macrofilter Main\n iterations 3\n Say Hello in=name outText=greeting outCount:Integer=count outImage:Image=image\n",
                runner => runner.RunProgram(ApplicationStatus.Started),
                @"<HMI><Controls>
  <Control Type='System.Windows.Forms.Label' Name='greeting'><Binding Property='Text' Source='greeting'/></Control>
  <Control Type='System.Windows.Forms.Label' Name='count'><Binding Property='Text' Source='count'/></Control>
  <Control Type='System.Windows.Forms.TextBox' Name='name'><Text>World</Text><Binding Property='Text' Variable='name'/></Control>
  <Control Type='HMI.Controls.View2DBox' Name='view'><Binding Property='Image' Source='image'/></Control>
</Controls></HMI>",
                (runner, hmi) =>
                {
                    // As TallaRoExecutor.LoadHMI and its macrofilter break handler join them.
                    var services = new HMIServiceContainer();
                    services.AddService(typeof(IStateManager), new HMIStateManager(null, panel));
                    services.AddService(typeof(HMI.Data.IHMIEventHandler), runner);
                    var deserialization = new HMIRuntimeDeserialization(panel, services, ProgramAnalyzer.FromExecutor());
                    var options = new HMIGlobalOptions();
                    Loader.LoadHMI(hmi, panel, deserialization, ref options);
                    var binding = deserialization.CreateRuntimeBinder();
                    runner.MacroBreak = (macro, variant, instance, atEnd) =>
                    {
                        if (atEnd)
                            binding.UpdateMacroInputs(macro, variant, instance);
                        else
                            binding.UpdateMacroOutputs(macro);
                    };
                });
            Assert.False(byError);
            Assert.Equal(("Hello World", "3"), (panel.Controls["greeting"].Text, panel.Controls["count"].Text));
        }

        [Fact]
        public void AnAvexeWrittenWithTheEncryptorOpensAgain()
        {
            byte[] program = Encoding.UTF8.GetBytes("macrofilter Inspection\n Delay 1\n");
            program = BitConverter.GetBytes(program.Length).Concat(program).ToArray();
            string xml = "<AVExe Version='5.4.1' StartUpProgramName='Inspection' ProjectId='7'><Program>" + Convert.ToBase64String(program) + "</Program><AutoPreview>outImage</AutoPreview></AVExe>";
            var encrypt = typeof(AVExeExtractor).Assembly.GetType("TallaRo.AVExeEncryptor").GetMethod("Encrypt");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".avexe");
            File.WriteAllBytes(file, (byte[])encrypt.Invoke(null, new object[] { Encoding.UTF8.GetBytes(xml) }));

            byte[] code = null; XmlDocument hmi = null; string autoView = null, version = null, macro = "Main";
            List<UserFiltersLibraryDescription> libraries = null; List<string> modules = null; uint? projectId = null;
            AVExeExtractor.ExtractExeFile(file, ref code, ref hmi, ref autoView, ref libraries, ref modules, ref version, ref macro, ref projectId);
            Assert.Equal(program, code);
            Assert.Equal(("5.4.1", "Inspection", "outImage", 7u), (version, macro, autoView, projectId.Value));
            Assert.True(Executor.SetProgramData(code));
            var runner = new ProgramRunner();
            runner.InitProgram(macro, ProgramAnalyzer.FromExecutor().GetWorkerMacrofilters());
            Assert.StartsWith("Macrofilter Inspection: 1 items", ProgramAnalyzer.FromExecutor().DumpStatisticsToString(runner.StartupMacroName, false));

            File.WriteAllBytes(file, Encoding.UTF8.GetBytes(xml));
            Assert.Throws<InvalidDataException>(() => AVExeExtractor.ExtractExeFile(file, ref code, ref hmi, ref autoView, ref libraries, ref modules, ref version, ref macro, ref projectId));
        }

        [Fact]
        public void WithoutALicenceTheSilentCheckLogsTheErrorAndATypedKeyIsRefused()
        {
            var errors = new List<string>();
            EventHandler<LogItemEventArgs> onItem = (s, e) => { if (e.LogItem.Level == TallaRo.LogLevel.Error) errors.Add(e.LogItem.Message); };
            Log.Instance.ItemAdded += onItem;
            try
            {
                Assert.False(AVEProgram.CheckLicense(true));
            }
            finally
            {
                Log.Instance.ItemAdded -= onItem;
            }
            Assert.Contains(errors, m => m.StartsWith("No valid license key."));

            using (var form = new RegistrationForm(CLILicenser.ProductType.Executor, false, true) { Key = "AAAA-BBBB-CCCC-DDDD" })
            {
                form.Register();
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                Assert.StartsWith("The license key was refused", form.Status);
            }
            Assert.False(File.Exists(Path.Combine(CLILicenser.KeyPath, CLILicenser.ProductType.Executor + ".avkey")));
        }

        [Fact]
        public void OptionsReadTheCommandLine()
        {
            var options = CmdOptions.TryCreate<AveOptions>(new[] { "-c", "--auto-close", "--log-level", "debug", "--log-pipe", "p1" });
            Assert.True(options.ConsoleMode && options.AutoClose && options.CreateLogPipe && !options.HasProgram);
            Assert.Equal(TallaRo.LogLevel.Debug, options.LogLevel);
            Assert.Null(CmdOptions.TryCreate<AveOptions>(new[] { "--program", "/no/such/project.avproj" }));
        }

        [Fact]
        public void TheHmisEditorButtonsOpenTheDesignerPluginsTheRuntimeLoads()
        {
            UserControlsLoader.AddSourceDir(AppDomain.CurrentDomain.BaseDirectory, false);
            UserControlsLoader.AddPredefinedLibrary("HMI.ShapeDesigners.dll");
            UserControlsLoader.Load();
            AVEProgram.LoadDesignerPlugins(AppDomain.CurrentDomain.BaseDirectory);
            var hmi = new XmlDocument();
            hmi.LoadXml("<HMI><Controls><Control Type='HMI.ShapeDesigners.EdgeModelEditor' Name='model'/><Control Type='HMI.ShapeDesigners.CameraCalibrationEditor' Name='calibration'/></Controls></HMI>");
            var panel = new RuntimePanel();
            var services = new HMIServiceContainer();
            services.AddService(typeof(IStateManager), new HMIStateManager(null, panel));
            var options = new HMIGlobalOptions();
            Loader.LoadHMI(hmi, panel, new HMIRuntimeDeserialization(panel, services, new ProgramAnalyzer("")), ref options);

            var opened = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var window = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(f => f.Modal);
                opened.Add(window?.GetType().Name);
                window?.Close();
            };
            timer.Start();
            foreach (var button in new[] { panel.Controls["model"], panel.Controls["calibration"] })
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
            timer.Stop();
            Assert.Equal(new[] { "EditModelWindow", "CalibrationWindow" }, opened);
        }

        static byte[] Message(params object[] values)
        {
            byte[] body = ZENLEVIO.Common.Source.Serializer.Serialize(values.ToList());
            return BitConverter.GetBytes(body.Length).Concat(body).ToArray();
        }

        static byte[] Receive(NetworkStream stream)
        {
            byte[] ReadExactly(int n)
            {
                var data = new byte[n];
                for (int read = 0, got = 1; read < n; read += got)
                    if ((got = stream.Read(data, read, n - read)) == 0)
                        throw new EndOfStreamException();
                return data;
            }
            return ReadExactly(BitConverter.ToInt32(ReadExactly(4), 0));
        }

        [Fact]
        public void ARemoteClientOnLoopbackFindsTheRuntimeLogsInReadsTheStatusAndRunsTheProgram()
        {
            int runs = 0, stops = 0;
            var remote = new RemoteControl(() => runs++, () => { }, () => stops++, (out string text) => text = "", file => { })
            {
                Password = "secret",
                ApplicationStatus = ApplicationStatus.Loaded,
                CurrentProgram = "p.avproj",
            };
            remote.StartRemoteControl();
            try
            {
                using (var discovery = new UdpClient(new IPEndPoint(IPAddress.Loopback, 6342)))
                {
                    discovery.Client.ReceiveTimeout = 5000;
                    byte[] probe = ZENLEVIO.Common.Source.Serializer.Serialize(new List<object> { ZENLEVIO.Common.Source.RemoteControlConsts.BroadcastMagicNumber, 1 });
                    for (int i = 0; i < 50 && discovery.Available == 0; i++)
                    {
                        discovery.Send(probe, probe.Length, new IPEndPoint(IPAddress.Loopback, 6343));
                        Thread.Sleep(100);
                    }
                    IPEndPoint from = null;
                    Assert.Equal(2, BitConverter.ToInt32(discovery.Receive(ref from), 4));
                }

                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, 6342);
                    var stream = client.GetStream();
                    stream.ReadTimeout = 5000;
                    stream.Write(Message(21, "secret"), 0, Message(21, "secret").Length);
                    Assert.Equal(new byte[] { 22, 0, 0, 0, 1 }, Receive(stream));
                    byte[] status = Receive(stream);
                    Assert.Equal((7, (byte)ApplicationStatus.Loaded), (BitConverter.ToInt32(status, 0), status[4]));
                    Assert.Equal("p.avproj", new ZENLEVIO.Common.Source.Deserializer(status, 5).ReadString());
                    stream.Write(Message(3), 0, 8);
                    for (int i = 0; i < 100 && runs == 0; i++)
                        Thread.Sleep(20);
                    Assert.Equal(1, runs);
                    stream.Write(Message(5), 0, 8);
                    for (int i = 0; i < 100 && stops == 0; i++)
                        Thread.Sleep(20);
                    Assert.Equal(1, stops);

                    // Remote control switched off (the first time with this client connected) and on again serves the next client.
                    for (int cycle = 0; cycle < 5; cycle++)
                    {
                        remote.StopRemoteControl();
                        remote.StartRemoteControl();
                        using (var next = new TcpClient())
                        {
                            for (int i = 0; i < 50 && !next.Connected; i++)
                                try { next.Connect(IPAddress.Loopback, 6342); } catch (SocketException) { Thread.Sleep(20); }
                            next.GetStream().ReadTimeout = 5000;
                            next.GetStream().Write(Message(21, "secret"), 0, Message(21, "secret").Length);
                            Assert.Equal(new byte[] { 22, 0, 0, 0, 1 }, Receive(next.GetStream()));
                        }
                    }

                    // A length prefix that no message has (a negative one) drops its client.
                    using (var bad = new TcpClient())
                    {
                        for (int i = 0; i < 50 && !bad.Connected; i++)
                            try { bad.Connect(IPAddress.Loopback, 6342); } catch (SocketException) { Thread.Sleep(20); }
                        bad.GetStream().ReadTimeout = 5000;
                        bad.GetStream().Write(BitConverter.GetBytes(-1), 0, 4);
                        Assert.Equal(0, bad.GetStream().Read(new byte[1], 0, 1));
                    }
                }
            }
            finally
            {
                remote.StopRemoteControl();
            }
        }
    }
}
