using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using BravaRex;
using TallaRo.Data.Dialogs.DeepLearning;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using TallaRo.Data.Dialogs.DeepLearning.Importers;
using TallaRo.Data.Dialogs.DeepLearning.Importers.Zillin;
using Xunit;
using IOException = System.IO.IOException;
using Path = System.IO.Path;

namespace ProgramTests
{
    public class DeepLearningEditorTests
    {
        public class ModeHolder
        {
            public TrainingMode Mode;
        }

        class Element : IElement
        {
            public int Id;
        }

        class Provider : IElementsProvider
        {
            public List<IElement> Elements = new List<IElement>();
            public List<IElement> GetElements() => Elements;
        }

        [Fact]
        public void LauncherModeNamesAreTheEditorsModesAndConfigsKeepTheEditorsNames()
        {
            Assert.Equal(TrainingMode.Supervised, TrainingMode.ObjectDetection);
            Assert.Equal(TrainingMode.PointLocalization, TrainingMode.OCR);
            var writer = new StringWriter();
            new XmlSerializer(typeof(ModeHolder)).Serialize(writer, new ModeHolder { Mode = TrainingMode.ObjectDetection });
            Assert.Contains("<Mode>Supervised</Mode>", writer.ToString());
        }

        [Fact]
        public void RecentModelPathsPutTheNewestFirstOnceAndKeepTen()
        {
            var settings = new DLSettings();
            for (int i = 0; i < 12; i++)
                settings.AddRecentModelPath("/models/m" + i, TrainingMode.Classification);
            settings.AddRecentModelPath("/MODELS/m5", TrainingMode.Classification);
            Assert.Equal(10, settings.RecentModelPaths.Count);
            Assert.Equal("/MODELS/m5", settings.RecentModelPaths[0].Path);
            Assert.Single(settings.RecentModelPaths, p => p.Path.ToLowerInvariant() == "/models/m5");
        }

        [Fact]
        public void FilterKeepsTheSelectedElementsThatPassAndMovesTheCurrentOne()
        {
            var provider = new Provider();
            provider.Elements.AddRange(Enumerable.Range(0, 4).Select(i => new Element { Id = i }));
            var manager = new SelectionManager(provider);
            IElement changedTo = null;
            manager.CurrentElementChanged += e => changedTo = e;

            manager.SelectMultipleElements(new[] { provider.Elements[1], provider.Elements[2] });
            manager.SetFilter(e => ((Element)e).Id % 2 == 0);

            Assert.Equal(new[] { provider.Elements[2] }, manager.SelectedElements);
            Assert.Same(provider.Elements[2], changedTo);
            manager.SelectElementAt(5);
            Assert.Equal(1, manager.CurrentElementIndex);
        }

        [Fact]
        public void ConfusionTableOfTheStatisticsRoundTripsThroughItsText()
        {
            var table = new ConfusionTable { TruePositive = 7, FalsePositive = 2, TrueNegative = 9, FalseNegative = 1 };
            var text = new ConfusionTableTextSerializer(table).Text;
            var read = new ConfusionTableTextSerializer { Text = text }.Value;
            Assert.Equal(new long[] { 7, 2, 9, 1 }, new[] { read.TruePositive, read.FalsePositive, read.TrueNegative, read.FalseNegative });
            Assert.Equal(0, new ConfusionTableTextSerializer { Text = "" }.Value.TruePositive);
        }

        [Fact]
        public void ZillinProjectWrittenByTheExporterIsReadBackWithItsShapesAndAnswers()
        {
            var project = new ZillinProject { ProjectName = "p" };
            project.Questions.Add(new ZillinQuestionDefinition { Text = "Status", AnswerType = "StatusPassFail" });
            var dataSet = new ZillinDataSet { Name = "d" };
            var annotation = new ZillinAnnotation();
            annotation.Segmentation.Add(new ZillinSegmentation { ClassName = "scratch", Selection = ShapesFactory.SerializeToString(new Rectangle2D(1, 2, 0, 3, 4)) });
            annotation.Answers.Add(new ZillinAnswer { Question = "Status", Answer = "Fail" });
            var image = new ZillinImage { Name = "a.png" };
            image.ZillinAnnotations.Add(annotation);
            dataSet.ZillinImages.Add(image);
            project.ZillinDataSets.Add(dataSet);
            var path = System.IO.Path.GetTempFileName();
            using (var writer = new StreamWriter(path))
                Assert.True(new ZillinExporter().ExportProject(writer, project));

            var read = (ZillinProject)ImporterFactory.Create(ImporterType.Zillin).ImportProject(path);
            var sets = read.DataSets.Single().Images.Single().Annotations.Single().ImportedShapesSets;
            var scratch = sets.Single(set => set.ClassName == "scratch");
            Assert.Equal("a.png", ((ZillinShapesSet)scratch).ParentAnnotation.ParentImage.Name);
            Assert.True(scratch.Shapes.Single().IsCompatible(ShapeCompatibility.Rectangle));
            Assert.Equal(12, scratch.Shapes.Single().GetRegion(10, 10).Area);
            Assert.True(sets.Single(set => set.ClassName == "Status").Shapes.Single().GetBool());
            File.Delete(path);
        }

        /// <summary>
        /// The set an image has is the set it has again when the Zillin export's name for it is
        /// imported.
        /// </summary>
        [Fact]
        public void ZillinSetNamesAreReadBackAsTheSetsTheyWereWrittenFor()
        {
            var map = typeof(DeepLearningController).GetMethods(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Where(m => m.Name == "MapTypeOfSet").ToList();
            var write = map.Single(m => m.ReturnType == typeof(string));
            var read = map.Single(m => m.ReturnType == typeof(TypeOfSet?));
            foreach (var set in new[] { TypeOfSet.NotSet, TypeOfSet.Training, TypeOfSet.Validation, TypeOfSet.Test })
                Assert.Equal(set, (TypeOfSet?)read.Invoke(null, new[] { write.Invoke(null, new object[] { set }) }));
        }

        /// <summary>
        /// A model's Detail Level of 3, imported into an object localization row of the grid
        /// search, stays in the row and in the row's XML.
        /// </summary>
        [Fact]
        public void ObjectLocalizationDetailLevelIsImportedIntoAGridRowAndWritten()
        {
            var row = new TallaRo.Data.Dialogs.DeepLearning.Windows.Parameters.LRParameters();
            row.ImportFromFacade(new ObjectLocalizationFlavor1Facade { DetailLevel = 3 }, true);
            Assert.Equal(3, row.GetParameter("DetailLevel").Value);
            Assert.Contains("<DetailLevel>3</DetailLevel>", row.SerializeToString());
        }

        class FailingCreator : IDeepLearningPluginCreator
        {
            public IDeepLearningPluginView CreateView() => throw new InvalidOperationException("no view");
            public IServerCommunication CreateServerCommunication() => null;
            public IServiceHelper CreateServiceHelper() => null;
            public DeepLearningController CreateController(IDeepLearningPluginView view, IServerCommunication communication, IServiceHelper service) => null;
        }

        /// <summary>
        /// Once a run of the editor ends, the name that keeps a second editor out is free again.
        /// </summary>
        [Fact]
        public void TheEditorMayOpenAgainAfterARunEnds()
        {
            var plugin = new PluginDeepLearning { PluginCreator = new FailingCreator() };
            Assert.Throws<InvalidOperationException>(() => plugin.ShowDialog(null));
            using (var mutex = new Mutex(true, "Global\\TallaRoDeepLearningEditor", out bool createdNew))
            {
                Assert.True(createdNew);
                mutex.ReleaseMutex();
            }
        }

        [Fact]
        public void ImageSaverWhoseSaveFailedStillDisposes()
        {
            var saver = new AsyncImageSaver();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "missing", "a.png");
            saver.EnqueImage(new BravaRex.Image(4, 3, PlainType.UInt8, 1), path);
            for (int i = 0; i < 250 && saver.ExceptionMessage == null; i++)
                Thread.Sleep(20);
            Assert.NotNull(saver.ExceptionMessage);
            saver.EnqueImage(new BravaRex.Image(4, 3, PlainType.UInt8, 1), path);
            Assert.True(System.Threading.Tasks.Task.Run(() => saver.Dispose()).Wait(5000));
        }

        [Fact]
        public void ProgressWindowOfWorkFinishedBeforeItIsShownClosesAtOnce()
        {
            using (var dialog = new ProgressbarDialog("title", "message", "canceling", true))
            using (var timer = new System.Windows.Forms.Timer { Interval = 3000 })
            {
                bool timedOut = false;
                timer.Tick += (s, e) => { timedOut = true; dialog.Close(); };
                timer.Start();
                dialog.Finish();
                dialog.ShowDialog();
                Assert.False(timedOut);
            }
        }

        [Fact]
        public void FolderBoxOfTheStartWindowKeepsItsBrowseButtonInside()
        {
            using (var loadFile = new ZENLEVIO.Controls.LoadFile { Size = new System.Drawing.Size(442, 22) })
            {
                var button = loadFile.Controls.OfType<Button>().Single();
                Assert.Equal(442, button.Right);
                Assert.Equal(button.Left, loadFile.Controls.OfType<ComboBox>().Single().Right);
            }
        }

        /// <summary>
        /// Two images of one file name from two folders, not copied into the model, keep apart in
        /// every file written per image: the Zillin export copies both, their sample ids, masks
        /// and prepared images differ, and their names stay after the model is saved and read.
        /// </summary>
        [Fact]
        public void ImagesOfOneNameFromTwoFoldersKeepTheirOwnFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "samename-" + Guid.NewGuid().ToString("N"));
            var creator = new DeepLearningPluginCreator();
            var controller = creator.CreateController(creator.CreateView(), creator.CreateServerCommunication(), creator.CreateServiceHelper());
            try
            {
                var config = new SupervisedTrainingConfig();
                config.Initialize(controller, folder, "model", TrainingMode.Supervised);
                Directory.CreateDirectory(config.FullLocationDir);
                controller.CreateThumbnailLoader();
                var feature = new TrainingClass { Name = "Feature1" };
                config.AddClass(feature);
                var elements = new[] { 230, 20 }.Select(level =>
                {
                    string path = Path.Combine(folder, "cam" + level, "x.png");
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var bitmap = new System.Drawing.Bitmap(16, 16))
                    {
                        using (var g = System.Drawing.Graphics.FromImage(bitmap))
                            g.Clear(System.Drawing.Color.FromArgb(level, level, level));
                        bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    config.ImportImage(path, false, path, out var element, out _);
                    return element;
                }).ToArray();

                Assert.NotEqual(elements[0].GetLocomotiveId(), elements[1].GetLocomotiveId());
                Assert.NotEqual(config.GenerateMaskPath(elements[0], feature), config.GenerateMaskPath(elements[1], feature));
                Assert.NotEqual(elements[0].PreprocessedPath, elements[1].PreprocessedPath);
                Assert.True(controller.ExportDataToZillin_Internal(Path.Combine(folder, "export.json"), "set", true, "me"));
                Assert.Equal(2, Directory.GetFiles(Path.Combine(folder, "datasets", "set")).Length);
                config.ExportConfiguration(folder, "saved.xml");
                var read = TrainingConfig.DeserializeConfig(File.ReadAllBytes(Path.Combine(folder, "saved.xml")), TrainingMode.Supervised, null);
                Assert.Equal(elements.Select(e => e.UniqueName), read.Elements.Select(e => e.UniqueName));
            }
            finally
            {
                controller.Dispose();
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// An image that the model holds twice, as the import of an index file adds it, is copied
        /// once by the Zillin export; the export dialog answers an empty file name with its
        /// message and stays open.
        /// </summary>
        [Fact]
        public void ZillinExportCopiesAnImageHeldTwiceOnceAndRefusesAnEmptyFileName()
        {
            string folder = Path.Combine(Path.GetTempPath(), "twice-" + Guid.NewGuid().ToString("N"));
            var creator = new DeepLearningPluginCreator();
            var view = (IDeepLearningPluginView)creator.CreateView();
            var controller = creator.CreateController(view, creator.CreateServerCommunication(), creator.CreateServiceHelper());
            try
            {
                var config = new ClassificationTrainingConfig();
                config.Initialize(controller, folder, "model", TrainingMode.Classification);
                Directory.CreateDirectory(config.FullLocationDir);
                controller.CreateThumbnailLoader();
                config.AddClass(new TrainingClass { Name = "dark" });
                foreach (int level in new[] { 20, 230 })
                {
                    string path = Path.Combine(folder, level + ".png");
                    using (var bitmap = new System.Drawing.Bitmap(8, 8))
                    {
                        bitmap.SetPixel(0, 0, System.Drawing.Color.FromArgb(level, level, level));
                        bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    config.ImportImage(path, false, path, out var element, out _);
                    config.CreatePhonyElement(element, null);
                }

                // A message box, which the export shows on an error and the dialog on wrong
                // settings, is counted and closed.
                int boxes = 0;
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                using (var dialog = (Form)view.CreateZillinExportDialog())
                {
                    timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { boxes++; f.Close(); });
                    timer.Start();
                    Assert.True(controller.ExportDataToZillin_Internal(Path.Combine(folder, "export.json"), "set", true, "me"));
                    Assert.Equal(2, Directory.GetFiles(Path.Combine(folder, "datasets", "set")).Length);
                    Assert.Equal(0, boxes);
                    dialog.GetType().GetMethod("Accept", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, null);
                    Assert.Equal(1, boxes);
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                }
            }
            finally
            {
                controller.Dispose();
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }
    }
}
