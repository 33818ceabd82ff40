using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Locomotive.CommunicationProtocol.Extensions;
using Microsoft.Win32;
using NetMQ;
using TallaRo;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Windows;
using TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters;
using TallaRo.GridSearch;
using Xunit;

namespace ProgramTests
{
    public class GridSearchTests
    {
        private static Control[] All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))).ToArray();

        /// <summary>
        /// The editor's "Open automatic training window..." opens the grid search window on the
        /// model, with the rows saved in the model; Start trains each row through the controller
        /// and the service, and each row gets its scores and its stored model back.
        /// </summary>
        [Fact]
        public void GridSearchWindowTrainsEachRowThroughTheEditor()
        {
            string key = @"HKEY_CURRENT_USER\" + DeepLearningLocator.RegistryKey;
            var previous = Registry.GetValue(key, DeepLearningLocator.RegistryValue, null);
            string folder = Path.Combine(Path.GetTempPath(), "gridsearch-" + Guid.NewGuid().ToString("N"));
            string search = Path.Combine(folder, "search");
            Directory.CreateDirectory(folder);
            Registry.SetValue(key, DeepLearningLocator.RegistryValue, Path.Combine(TrainingTests.BuildRoot(), "bin"));
            var creator = new DeepLearningPluginCreator();
            var view = creator.CreateView();
            var server = creator.CreateServerCommunication();
            var controller = creator.CreateController(view, server, creator.CreateServiceHelper());
            view.SelectionManager = controller.SelectionManager;
            try
            {
                var form = (Form)view;
                // The thumbnails load on their own thread and reach the window through its handle.
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                var config = new ClassificationTrainingConfig();
                config.Initialize(controller, folder, "model", TrainingMode.Classification);
                Directory.CreateDirectory(config.FullLocationDir);
                controller.CreateThumbnailLoader();
                config.AddClass(new TrainingClass { Name = "dark" });
                config.AddClass(new TrainingClass { Name = "bright" });
                var sets = new[] { TypeOfSet.Training, TypeOfSet.Training, TypeOfSet.Validation, TypeOfSet.Test };
                for (int i = 0; i < 8; i++)
                {
                    string path = Path.Combine(folder, i + ".png");
                    using (var bitmap = new Bitmap(32, 32))
                    {
                        using (var g = Graphics.FromImage(bitmap))
                            g.Clear(Color.FromArgb(i < 4 ? 20 + i : 230 - i, 0, 0));
                        bitmap.Save(path, ImageFormat.Png);
                    }
                    config.ImportImage(path, false, path, out var element, out _);
                    element.ActualClass = config.Classes[i / 4];
                    element.TypeOfSet = sets[i % 4];
                }
                var state = new GridSearchForm.Serialization { MaxTrainingIterations = 3, MaxTrainingTime = null };
                state.Parameters.Add(new COParameters().SerializeToString());
                state.Parameters.Add(new COParameters().SerializeToString());
                using (var writer = new StringWriter())
                {
                    GridSearchForm.Serialization.Serializer.Serialize(writer, state);
                    config.AutomaticTrainingConfig = writer.ToString();
                }
                view.InitCustomOptions(new List<CustomAttribute> { new CustomAttribute("StartServiceAfterLoad", true) });

                GridSearchForm_DL grid = null;
                string rows = null;
                var watch = System.Diagnostics.Stopwatch.StartNew();
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) =>
                    {
                        if (grid == null && server.Status == ServerStatus.Online && form.Visible)
                        {
                            All(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.ToolTipText == "Open automatic training window...").PerformClick();
                            grid = form.OwnedForms.OfType<GridSearchForm_DL>().Single();
                            grid.Directory = search;
                            All(grid).OfType<Button>().Single(b => b.Text == "Start").PerformClick();
                        }
                        else if (grid != null && All(grid).OfType<Button>().Single(b => b.Text == "Start").Enabled || watch.Elapsed.TotalSeconds > 120)
                        {
                            timer.Stop();
                            rows = grid?.SerializeToString();
                            view.Close(DialogResult.OK);
                        }
                    };
                    timer.Start();
                    controller.ShowDialog(null);
                }

                Assert.NotNull(rows);
                var results = ((GridSearchForm.Serialization)GridSearchForm.Serialization.Serializer.Deserialize(new StringReader(rows))).Parameters.Select(p =>
                {
                    var row = new COParameters();
                    row.DeserializeFromString(p);
                    return row;
                }).ToList();
                Assert.Equal(2, results.Count);
                Assert.All(results, row =>
                {
                    Assert.Equal(Status.Ok, row.Status);
                    Assert.NotNull(row.Score);
                    Assert.True(File.Exists(Path.Combine(row.ModelPath, "pluginconfig.xml")));
                    Assert.NotEmpty(Directory.GetFiles(Path.Combine(row.ModelPath, "models"), "model.avdlmodel", SearchOption.AllDirectories));
                });
            }
            finally
            {
                controller.Dispose();
                // Ends the service it started; the client no longer connects.
                TrainingTests.CloseService();
                NetMQConfig.Cleanup(false);
                Registry.SetValue(key, DeepLearningLocator.RegistryValue, previous ?? "");
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// A row's nullable stopping condition ("Integer<1,30000>?") holding a value in its range
        /// is valid, so the grid search can start with it.
        /// </summary>
        [Fact]
        public void ARowWithANullableStoppingConditionSetIsValid()
        {
            var row = new LRParameters();
            row.SetValue("MaximumIterationsWithoutImprovement", (int?)50);
            string message = null;
            Assert.True(row.IsValid(ref message, null), message);
        }
    }
}
