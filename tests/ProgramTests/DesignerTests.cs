using System.Drawing;
using System.Linq;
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

        /// <summary>The edge-model window builds a model from an image with a parameter set in its grid and saves it as PLUGINCONFIG.</summary>
        [Fact]
        public void EdgeModelWindowBuildsAndSavesItsParameters()
        {
            string png = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "designer-" + System.Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 10, 8, 20, 14);
                }
                bitmap.Save(png);
            }
            using (var window = new EditModelWindow(TMModelType.EdgeModel))
            {
                window.SetImage(ModelManager.LoadImage(png));
                var grid = window.Controls.OfType<System.Windows.Forms.SplitContainer>().Single().Panel2.Controls.OfType<PropertiesControl>().Single();
                ((RValue)grid.Properties.Single(p => ((RowPresenter)p).Name == "inEdgeMagnitudeThreshold")).SetValueFromText("20");
                typeof(EditModelWindow).GetMethod("Accept", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(window, null);
                Assert.Equal(System.Windows.Forms.DialogResult.OK, window.DialogResult);
                Assert.NotNull(window.GetData());

                byte[] saved = window.SaveParameters();
                Assert.Contains("<EdgeMagnitudeThreshold>20</EdgeMagnitudeThreshold>", System.Text.Encoding.UTF8.GetString(saved));
                using (var reopened = new EditModelWindow(TMModelType.EdgeModel))
                {
                    reopened.LoadParameters(saved);
                    Assert.Equal(saved, reopened.SaveParameters());
                }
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
