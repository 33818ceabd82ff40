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
    public class HmiTests
    {
        // A program as the engine hands it out: macrofilter Main, whose second item defines the
        // identifiers text, pass and image on its outputs.
        const string Program = "macrofilter Main\n  Delay 1\n  Inspect outText=text outPass=pass outImage=image\n";

        static void DefineImage()
        {
            if (Type.Env.HasType("Image"))
                return;
            var plainType = new EnumType();
            foreach (var item in new[] { "Int8", "UInt8", "Int16", "UInt16", "Int32", "Real" })
                plainType.AddItem(item);
            Type.Env.AddTypeDef("PlainType", plainType);
            var image = new StructType();
            foreach (var field in new[] { "Width", "Height", "Depth", "Type", "Pitch", "Data" })
                image.AddField(field, new TypeRef(field == "Type" ? "PlainType" : field == "Data" ? "Blob" : "Integer"));
            Type.Env.AddTypeDef("Image", image);
        }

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
                Assert.Equal("Hello", panel.Controls["label1"].Text);
                Assert.True(((CheckBox)panel.Controls["checkBox1"]).Checked);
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

        [Fact]
        public void UserControlsLoaderOffersTheControlsOfTheHmiLibraries()
        {
            UserControlsLoader.AddSourceDir(Path.GetDirectoryName(new System.Uri(typeof(HmiTests).Assembly.CodeBase).LocalPath), false);
            UserControlsLoader.AddPredefinedLibrary("HMI.DeepLearning.dll");
            UserControlsLoader.Load();
            var names = UserControlsLoader.ControlTypes.Select(t => t.Name).ToList();
            Assert.Contains("DeepLearningStartButton", names);
        }
    }
}
