using System;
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

        private static Amr.Data TestImage()
        {
            using (var bitmap = new Bitmap(40, 30))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Black);
                    g.FillRectangle(Brushes.White, 10, 8, 20, 14);
                }
                using (var img = new BravaRex.Image(bitmap))
                    return BravaRex.Amr.Convert.ToAmr(img, true);
            }
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
        }

        /// <summary>
        /// The edge-model designer, found by its data type, builds a model on the image handed in
        /// with a value typed into its grid and committed with Enter (the window stays open), and
        /// writes that definition as PLUGINCONFIG; reopened with it, the designer shows its region.
        /// </summary>
        [Fact]
        public void EdgeModelDesignerBuildsSavesAndReopensItsDefinition()
        {
            var image = TestImage();
            var region = new Rectangle(5, 4, 30, 20);
            WelreVio.Data.DataHandlerManager.Instance.TryLoadFromFile(typeof(ModelManager).Assembly.Location);
            Tuple<string, string, byte[]> config;
            using (var dialog = WelreVio.Data.DataHandlerManager.Instance.GetDialogEditor("EdgeModel"))
            {
                dialog.SetResources(new List<WelreVio.Data.IDataResource> { new WelreVio.Data.BackgroundImageResource { Image = image } });
                var window = ((TallaRo.Data.Dialogs.PluginDialogEditModel)dialog).Window;
                var grid = window.Controls.OfType<SplitContainer>().Single().Panel2.Controls.OfType<PropertiesControl>().Single();
                bool openAfterEnter = false;
                int ticks = 0;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    if (ticks++ == 0)
                    {
                        Call(window, "SetRegion", region);
                        Call(grid, "BeginEdit", Row(grid, "inEdgeMagnitudeThreshold"));
                        var box = grid.Controls.OfType<TextBox>().Single();
                        box.Text = "20";
                        // Enter pressed in the cell: WM_KEYDOWN through the window's message loop
                        typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.NonPublic | BindingFlags.Static)
                            .Single(m => m.Name == "PostMessage" && m.GetParameters().Length == 4).Invoke(null, new object[] { box.Handle, 0x0100, (IntPtr)Keys.Enter, IntPtr.Zero });
                        return;
                    }
                    timer.Stop();
                    openAfterEnter = window.Visible;
                    Call(window, "Accept");
                };
                timer.Start();
                Assert.Equal(DialogResult.OK, dialog.ShowDialog(null));
                Assert.True(openAfterEnter);
                Assert.NotNull(dialog.GetData());

                config = ((WelreVio.Data.IAttributeContainer)dialog).Attributes().Single();
                Assert.Equal("PLUGINCONFIG", config.Item1);
                Assert.EndsWith(".EdgeModel.avconfig", config.Item2);
                Assert.Contains("<EdgeMagnitudeThreshold>20</EdgeMagnitudeThreshold>", System.Text.Encoding.UTF8.GetString(config.Item3));
            }
            using (var dialog = WelreVio.Data.DataHandlerManager.Instance.GetDialogEditor("EdgeModel"))
            {
                ((WelreVio.Data.IAttributeContainer)dialog).SetAttribute(config.Item1, config.Item2, config.Item3);
                var window = ((TallaRo.Data.Dialogs.PluginDialogEditModel)dialog).Window;
                window.BeforeDialogShow();
                var view = typeof(EditModelWindow).GetField("view", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
                Assert.Equal(region, view.GetType().GetProperty("RegionBox").GetValue(view));
            }
        }

        /// <summary>The edge model's preview edges lie on the object's outline in image coordinates, not on the region's border.</summary>
        [Fact]
        public void EdgePreviewLiesOnTheObject()
        {
            var manager = new ModelManager(TMModelType.EdgeModel);
            manager.Parameters.ImageData = TestImage().asStruct();
            using (var roi = new BravaRex.Region())
            {
                BravaRexKit.SELRIREN.CreateRectangleRegion(new BravaRex.Rectangle2D(5, 4, 0, 30, 22), 40, 30, roi);
                manager.Parameters.RegionData = BravaRex.Amr.Convert.ToAmr(roi, true).asStruct();
            }
            manager.GenerateNewModelData(true);
            manager.WaitForFinishExecution();
            var points = manager.ReleaseEdges().SelectMany(p => p.ToArray()).ToList();
            Assert.NotEmpty(points);
            Assert.All(points, p => Assert.True(p.X > 9 && p.X < 31 && p.Y > 7 && p.Y < 23 && !(p.X > 11 && p.X < 29 && p.Y > 9 && p.Y < 21), p.ToString()));
        }

        /// <summary>
        /// A form holding 015's combo box opens; in its drop-down list a click on the disabled item
        /// is dropped and a click on another item selects it, each time the list drops down.
        /// </summary>
        [Fact]
        public void ComboBoxListSkipsItsDisabledItem()
        {
            var combo = new WelreVio.Controls.ItemDisableToolStripComboBox();
            combo.Items.AddRange(new object[] { "Alpha", new WelreVio.Controls.ItemDisableToolStripComboBox.ItemWrapper<string>("Beta", true), "Gamma" });
            using (var form = new Form())
            {
                var strip = new ToolStrip();
                strip.Items.Add(combo);
                form.Controls.Add(strip);
                form.Show();
                foreach (int pick in new[] { 2, 0 })
                {
                    int before = combo.SelectedIndex;
                    combo.ComboBox.DroppedDown = true;
                    var list = Control.FromHandle((IntPtr)Call(combo, "GetDropdownHandle"));
                    foreach (int item in new[] { 1, pick })
                    {
                        var up = Message.Create(list.Handle, 0x0202, IntPtr.Zero, (IntPtr)((combo.ComboBox.ItemHeight * item + 2) << 16 | 5));
                        list.WindowTarget.OnMessage(ref up);
                        Assert.Equal(item == 1 ? before : pick, combo.SelectedIndex);
                    }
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
