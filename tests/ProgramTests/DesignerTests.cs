using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TallaRo.Data;
using TemplateMatchingPlugin;
using Xunit;
using ZENLEVIO.Controls;
using ZENLEVIO.Controls.PropertyType;

namespace ProgramTests
{
    public class DesignerTests
    {
        /// <summary>An edit typed into a row is reported with the row's port name; text out of the type's range is ignored.</summary>
        [Fact]
        public void GridRowEditIsReportedWithinItsRange()
        {
            var grid = new PropertiesControl();
            var type = new Amr.IntType(0, 12);
            var row = PropertiesFactory.Produce(grid, "inLevel", type, Amr.Type.WriteDataToRValue(type.NewData()), null);
            grid.AddProperty(row);
            PropertyChangedArgs reported = null;
            grid.PropertyChanged += (s, e) => reported = e;

            row.SetValueFromText("13");
            Assert.Null(reported);
            row.SetValueFromText("7");
            Assert.Equal("inLevel", reported.PortName);
            Assert.Equal(7, ((Amr.Data)reported.Value).asStruct()[1].asUnion().Value.asInt().Value);
        }

        public class Settings
        {
            public int Count { get; set; } = 3;
            public string Label { get; set; } = "first";
        }

        /// <summary>The serializing grid shows an object's properties and writes an edit back into the object.</summary>
        [Fact]
        public void SerializingGridWritesAnEditBackIntoItsObject()
        {
            var settings = new Settings();
            var grid = new SerializingPropertiesControl { DataSource = settings };
            string changed = null;
            grid.PropertyValueChanged += (name, value) => changed = name;

            var count = grid.Properties.OfType<RValue>().Single(p => p.Name == "Count");
            Assert.Equal("3", count.GetValueAsString());
            count.SetValueFromText("5");
            Assert.Equal(5, settings.Count);
            Assert.Equal("Count", changed);
        }

        /// <summary>A field edited in a structure row is written into the root row's value.</summary>
        [Fact]
        public void StructureFieldEditReachesTheRoot()
        {
            var grid = new PropertiesControl();
            var type = Amr.Type.Env.GetType("Point2D");
            var row = PropertiesFactory.Produce(grid, "inPoint", type, Amr.Type.WriteDataToRValue(type.NewData()), null);
            Amr.Struct reported = null;
            grid.PropertyChanged += (s, e) => reported = e.Value;

            ((RValue)row.Children.First()).SetValueFromText("2.5");
            Assert.Equal(2.5f, Amr.Type.CreateDataFromRValue(type, reported).asStruct()["X"].asReal().Value);
        }

        /// <summary>
        /// The edge-model designer, found by its data type, builds a model on the image handed in
        /// with a parameter set in its grid, and writes that definition as PLUGINCONFIG.
        /// </summary>
        [Fact]
        public void EdgeModelDesignerBuildsAndSavesItsDefinition()
        {
            Amr.Data image;
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 10, 8, 20, 14);
                }
                using (var img = new BravaRex.Image(bitmap))
                    image = BravaRex.Amr.Convert.ToAmr(img, true);
            }
            WelreVio.Data.DataHandlerManager.Instance.TryLoadFromFile(typeof(ModelManager).Assembly.Location);
            using (var dialog = WelreVio.Data.DataHandlerManager.Instance.GetDialogEditor("EdgeModel"))
            {
                dialog.SetResources(new List<WelreVio.Data.IDataResource> { new WelreVio.Data.BackgroundImageResource { Image = image } });
                var window = ((TallaRo.Data.Dialogs.PluginDialogEditModel)dialog).Window;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Row(window.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<PropertiesControl>().Single(), "inEdgeMagnitudeThreshold").SetValueFromText("20");
                    typeof(EditModelWindow).GetMethod("Accept", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog(null));
                Assert.NotNull(dialog.GetData());

                var config = ((WelreVio.Data.IAttributeContainer)dialog).Attributes().Single();
                Assert.Equal("PLUGINCONFIG", config.Item1);
                Assert.EndsWith(".EdgeModel.avconfig", config.Item2);
                Assert.Contains("<EdgeMagnitudeThreshold>20</EdgeMagnitudeThreshold>", System.Text.Encoding.UTF8.GetString(config.Item3));
            }
        }

        private static RValue Row(PropertiesControl grid, string name)
        {
            return grid.Properties.OfType<RValue>().SingleOrDefault(r => r.Name == name);
        }

        /// <summary>The rows follow the model kind; an enum row and an optional row set to Auto write their values back.</summary>
        [Fact]
        public void ParameterRowsFollowTheModelKind()
        {
            var elastic = new ModelManager(TMModelType.EdgeModel_Elastic);
            var grid = new PropertiesControl();
            grid.PropertyChanged += new TallaRo.Data.Dialogs.PropertiesDataManager(elastic, grid).DataChanged;
            Assert.Null(Row(grid, "inMaxPyramidLevel"));
            Row(grid, "inGradientDifferenceTolerance").SetValueFromText("High");
            Assert.Equal(BravaRex.AngleDifferenceTolerance.High, elastic.Parameters.GradientDifferenceTolerance);

            var gray = new ModelManager(TMModelType.GrayModel2);
            grid = new PropertiesControl();
            grid.PropertyChanged += new TallaRo.Data.Dialogs.PropertiesDataManager(gray, grid).DataChanged;
            Assert.Null(Row(grid, "inEdgeMagnitudeThreshold"));
            Row(grid, "inMaxPyramidLevel").SetValueFromText("3");
            Assert.Equal(3, gray.Parameters.MaxPyramidLevel);
            Row(grid, "inMaxPyramidLevel").SetValueFromText("Auto");
            Assert.Null(gray.Parameters.MaxPyramidLevel);
        }
    }
}
