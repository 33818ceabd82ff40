using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Amr;
using HMI;
using HMI.Data;
using Xunit;

namespace ProgramTests
{
    [Collection("Engine")]
    public class HmiTests
    {
        // A program as the engine hands it out: macrofilter Main, whose second item defines the
        // identifiers text, pass and image on its outputs.
        const string Program = "macrofilter Main\n  Delay 1\n  Inspect outText=text outPass=pass outImage=image\n";

        const string Hmi = @"<HMI>
  <ClientSize>400, 300</ClientSize>
  <WindowMode>FullScreen</WindowMode>
  <Controls>
    <Control Type='System.Windows.Forms.Label' Name='label1'><Location>10, 10</Location><Text>label</Text>
      <Binding Property='Text' Macro='Main' Variant='0' Source='text'/></Control>
    <Control Type='HMI.Controls.CheckBox' Name='checkBox1'><Location>10, 40</Location><Text>Pass</Text>
      <Binding Property='Checked' Source='pass'/></Control>
    <Control Type='System.Windows.Forms.TextBox' Name='textBox1'><Location>10, 70</Location><Text>typed</Text></Control>
    <Control Type='HMI.Controls.View2DBox' Name='view1'><Location>10, 100</Location><Size>200, 150</Size>
      <Binding Property='Image' Source='image'/></Control>
  </Controls>
</HMI>";

        static HMIRuntimeBindingManager Load(RuntimePanel panel, out HMIStateManager state, ref HMIGlobalOptions options)
        {
            var document = new XmlDocument();
            document.LoadXml(Hmi);
            var services = new HMIServiceContainer();
            state = new HMIStateManager(null, panel);
            services.AddService(typeof(IStateManager), state);
            var deserialization = new HMIRuntimeDeserialization(panel, services, new ProgramAnalyzer(Program));
            Loader.LoadHMI(document, panel, deserialization, ref options);
            deserialization.ResumeControlsLayout();
            return deserialization.CreateRuntimeBinder();
        }

        static InputPropertyBinder Binder(HMIRuntimeBindingManager binding, string port) =>
            binding.InputBinders.Single(b => b.FilterPortName == port);

        [Fact]
        public void LoadedHmiShowsProgramValuesInItsBoundControls()
        {
            using (var panel = new RuntimePanel())
            {
                var options = new HMIGlobalOptions();
                var binding = Load(panel, out _, ref options);
                Assert.Equal(HMIWindowMode.FullScreen, options.WindowMode);
                Assert.Equal(new System.Drawing.Size(400, 300), options.ClientSize);
                Assert.Equal(4, panel.Controls.Count);
                Assert.True(binding.ContainsMacroInputBindings("Main", 0));
                Assert.Equal(1, Binder(binding, "outPass").FilterInstanceIndex);
                Binder(binding, "outText").SetData(new String("Hello"));
                Binder(binding, "outPass").SetData(new Bool(true));
                var image = Type.Env.NewData("Image").asStruct();
                image["Width"] = new Int(2);
                image["Height"] = new Int(1);
                image["Depth"] = new Int(1);
                image["Pitch"] = new Int(2);
                image["Data"] = new Blob(new byte[] { 0, 255 });
                Binder(binding, "outImage").SetData(image);
                Assert.Equal("Hello", panel.Controls["label1"].Text);
                Assert.True(((CheckBox)panel.Controls["checkBox1"]).Checked);
                Assert.Equal(2, ((HMI.Controls.View2DBox)panel.Controls["view1"]).ImageWidth);
            }
        }

        [Fact]
        public void PassFailOverlayMatchesStatusesByListPositionAcrossNilItems()
        {
            using (var box = new HMI.Controls.View2DBox())
            {
                var layer = new HMI.Controls.View2DBoxPassFailPrimitive(box, 1) { Statuses = new[] { true, true, false } };
                System.Func<int, List> points = nilAt =>
                {
                    var list = (List)Type.Env.NewData("Point2D?Array");
                    for (int i = 0; i < 3; ++i)
                    {
                        var item = new Conditional("Point2D");
                        if (i != nilAt)
                            item.Value = Type.Env.NewData("Point2D");
                        list.Add(item);
                    }
                    return list;
                };
                var converter = AmrConverters.FindFrom(layer.GetType(), points(1).Type);
                object target = layer;
                converter.ConvertFromAmr(points(1), ref target); // the failed third item is drawn
                Assert.Equal(layer.FailColor, layer.Color);
                converter.ConvertFromAmr(points(2), ref target); // the failed item is nil
                Assert.Equal(layer.PassColor, layer.Color);
            }
        }

        [Fact]
        public void StateManagerRestoresTheSavedStatePorts()
        {
            using (var panel = new RuntimePanel())
            {
                var options = new HMIGlobalOptions();
                Load(panel, out var state, ref options);
                var check = (CheckBox)panel.Controls["checkBox1"];
                string file = Path.GetTempFileName();
                check.Checked = true;
                state.SaveState(file, panel);
                check.Checked = false;
                panel.Controls["textBox1"].Text = "changed";
                state.LoadState(file, panel);
                Assert.True(check.Checked);
                Assert.Equal("changed", panel.Controls["textBox1"].Text); // not a state port
                File.Delete(file);
            }
        }

        class Host : IHMIProgramControlProvider
        {
            public void StartProgram() { }
            public void IterateProgram() { }
            public void StopProgram() { }
        }

        [Fact]
        public void ChangeLoggerWritesTheEditsOfItsControlsToItsFile()
        {
            string log = Path.GetTempFileName();
            var document = new XmlDocument();
            document.LoadXml($@"<HMI><Controls>
  <Control Type='HMI.Controls.ChangeLogger' Name='changeLogger1'><LogFile>{log}</LogFile></Control>
  <Control Type='HMI.Controls.CheckBox' Name='checkBox1'><LogChanges Provider='changeLogger1'>True</LogChanges></Control>
</Controls></HMI>");
            using (var panel = new RuntimePanel())
            {
                var services = new HMIServiceContainer();
                var controller = new ProgramControllersManager(new Host());
                var state = new HMIStateManager(null, panel);
                services.AddService(typeof(IProgramControlService), controller);
                services.AddService(typeof(IStateManager), state);
                var options = new HMIGlobalOptions();
                Loader.LoadHMI(document, panel, new HMIRuntimeDeserialization(panel, services, new ProgramAnalyzer(Program)), ref options);
                controller.OnApplicationLoaded();
                ((CheckBox)panel.Controls["checkBox1"]).Checked = true;
                state.SaveState(Path.GetTempFileName(), panel); // writes the pending edit first
                string[] lines = File.ReadAllLines(log);
                Assert.Contains("checkBox1: Yes", lines[0]);
                Assert.Contains("HMI state saved", lines[1]);
            }
            File.Delete(log);
        }

        [Fact]
        public void AnalyzerReadsTheProgramLoadedInTheEngine()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RuntimeTests).TypeHandle); // loads the engine
            byte[] text = System.Text.Encoding.UTF8.GetBytes(Program + "worker Camera\n  Grab outFrame=frame\n");
            lock (typeof(RuntimeTests))
                Assert.True(ZENLEVIO.Common.Executor.SetProgramData(System.BitConverter.GetBytes(text.Length).Concat(text).ToArray()));
            var analyzer = ProgramAnalyzer.FromExecutor();
            Assert.Equal(new[] { "Camera" }, analyzer.GetWorkerMacrofilters());
            analyzer.FindIdentifierSource("Camera", "frame", 0, out int item, out string port);
            Assert.Equal((0, "outFrame"), (item, port));
            Assert.Equal("WorkerStructure", analyzer.GetMacrofilter("Camera")["Structure"].asUnion().TypeName);
        }

        [Fact]
        public void TextBoxBoundToAnIntegerVariableWritesTextThatFailsToParseAsZero()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RuntimeTests).TypeHandle); // loads the engine
            const string program = "macrofilter Main\n  Inspect inCount:Integer=count\n";
            var document = new XmlDocument();
            document.LoadXml("<HMI><Controls><Control Type='System.Windows.Forms.TextBox' Name='textBox1'><Text>abc</Text><Binding Property='Text' Variable='count'/></Control></Controls></HMI>");
            byte[] text = System.Text.Encoding.UTF8.GetBytes(program);
            using (var panel = new RuntimePanel())
            lock (typeof(RuntimeTests))
            {
                Assert.True(ZENLEVIO.Common.Executor.SetProgramData(System.BitConverter.GetBytes(text.Length).Concat(text).ToArray()));
                var deserialization = new HMIRuntimeDeserialization(panel, new HMIServiceContainer(), new ProgramAnalyzer(program));
                var options = new HMIGlobalOptions();
                Loader.LoadHMI(document, panel, deserialization, ref options);
                var binding = deserialization.CreateRuntimeBinder();
                binding.UpdateMacroOutputs("Main");
                Assert.Equal(0, System.Runtime.InteropServices.Marshal.ReadInt32(ZENLEVIO.Common.Executor.GetGlobalParameterStream("count")));
                panel.Controls["textBox1"].Text = "12";
                binding.UpdateMacroOutputs("Main");
                Assert.Equal(12, System.Runtime.InteropServices.Marshal.ReadInt32(ZENLEVIO.Common.Executor.GetGlobalParameterStream("count")));
            }
        }

        [Fact]
        public void TextWrittenToARealReadsItsDecimalPointOnACommaLocale()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Data real = Type.Env.NewData("Real");
                AmrConverters.FindTo(typeof(string), real.Type).ConvertToAmr("1.5", ref real);
                Assert.Equal(1.5f, real.asFloat().Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ProgramControllerReportsStartAndStopOnlyWhenExecutionChanges()
        {
            var controller = new ProgramControllersManager(new Host());
            var events = new List<ProgramEventType>();
            controller.ProgramEvent += (s, e) => events.Add(e.EventType);
            controller.OnApplicationLoaded();
            controller.OnProgramStateChanged(true, false, false, true);
            controller.OnProgramStateChanged(true, false, false, true);
            controller.OnProgramStateChanged(false, true, true, false);
            Assert.Equal(new[] { ProgramEventType.ApplicationLoaded, ProgramEventType.ProgramStarted, ProgramEventType.ProgramStopped }, events.ToArray());
        }

        [Fact]
        public void AutoViewShowsTheFirstIdentifierAsImageAndTheOthersAsOverlays()
        {
            using (var parent = new Panel())
            {
                var binding = Loader.CreateAutoViewHMI(parent, "image; pass", new ProgramAnalyzer(Program));
                var view = (HMI.Controls.View2DBox)parent.Controls[0];
                Binder(binding, "outImage").SetData(Type.Env.NewData("Image"));
                Assert.Equal(new[] { "outImage", "outPass" }, binding.InputBinders.Select(b => b.FilterPortName));
                Assert.Throws<System.InvalidOperationException>(() => Binder(binding, "outPass").SetData(new Bool(true))); // no overlay of a Bool
            }
        }

        [Fact]
        public void UserControlsLoaderOffersTheControlsOfTheHmiLibraries()
        {
            UserControlsLoader.AddSourceDir(Path.GetDirectoryName(new System.Uri(typeof(HmiTests).Assembly.CodeBase).LocalPath), false);
            UserControlsLoader.AddPredefinedLibrary("HMI.DeepLearning.dll");
            UserControlsLoader.AddPredefinedLibrary("HMI.ShapeDesigners.dll");
            UserControlsLoader.Load();
            var names = UserControlsLoader.ControlTypes.Select(t => t.Name).ToList();
            Assert.Contains("DeepLearningStartButton", names);
            Assert.Contains("Circle2DEditor", names);
            Assert.Contains("CameraCalibrationEditor", names);
        }

        [Fact]
        public void ShapeEditorValueComesBackFromTheStateFile()
        {
            foreach (var converter in new HMI.ShapeDesigners.GeometricShapesProvidier().GetCustomConverters())
                AmrConverters.Add(converter); // as UserControlsLoader does for the library
            using (var panel = new RuntimePanel())
            {
                var editor = (Control)System.Activator.CreateInstance(typeof(HMI.ShapeDesigners.BasicAmrType).Assembly.GetType("HMI.ShapeDesigners.Circle2DEditor"));
                panel.Controls.Add(editor);
                var state = new HMIStateManager(null, panel);
                state.AddComponent("circleEditor", editor);
                var circle = Type.Env.NewData("Circle2D").asStruct();
                circle["Radius"] = new Float(5);
                var property = System.ComponentModel.TypeDescriptor.GetProperties(editor)["Value"];
                object value = property.GetValue(editor);
                AmrConverters.FindFrom(property.PropertyType, circle.Type).ConvertFromAmr(circle, ref value);
                property.SetValue(editor, value);
                string file = Path.GetTempFileName();
                state.SaveState(file, panel);
                property.SetValue(editor, null);
                Assert.Equal("Circle2D(Point2D(0, 0), 0)", editor.Text);
                state.LoadState(file, panel);
                Assert.Equal("Circle2D(Point2D(0, 0), 5)", editor.Text);
                File.Delete(file);
            }
        }
    }
}
