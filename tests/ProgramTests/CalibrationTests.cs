using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TallaRo.Data.Dialogs.CalibrationV2;
using WelreVio.Data;
using Xunit;

namespace ProgramTests
{
    public class CalibrationTests
    {
        /// <summary>A configuration of no version goes through every step: detectors renamed, points into grids, off-grid origin to Manual.</summary>
        [Fact]
        public void OldConfigurationIsUpgradedAndLoaded()
        {
            const string old = @"<Model xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <Elements><CalibrationElement><Path>board.png</Path><Set>Transform</Set><InTransformSet>true</InTransformSet></CalibrationElement></Elements>
  <CameraCalibration><PointsDetector xsi:type=""CircleBoardDetector""><WorldSquareSize>2.5</WorldSquareSize></PointsDetector></CameraCalibration>
  <TransformEstimation><PointsDetector xsi:type=""CircleBoardGridDetector"" /><Origin><X>0</X><Y>0</Y></Origin><WorldAxisX><X>1</X><Y>0</Y></WorldAxisX>
    <ImagePoints><Point2D><X>10</X><Y>20</Y></Point2D><Point2D><X>30</X><Y>20</Y></Point2D></ImagePoints>
    <WorldPoints><Point2D><X>0</X><Y>0</Y></Point2D><Point2D><X>5</X><Y>0</Y></Point2D></WorldPoints></TransformEstimation>
  <SpatialMapGenerator><Parameters><CenterPointUnit>Pixels</CenterPointUnit><OutputSizeUnit>Pixels</OutputSizeUnit></Parameters></SpatialMapGenerator>
</Model>";
            DataHandlerManager.Instance.TryLoadFromFile(typeof(PluginDialogCalibration).Assembly.Location);
            using (var dialog = (PluginDialogCalibration)DataHandlerManager.Instance.GetDialogEditor("RectificationMap"))
            {
                dialog.SetAttribute("PLUGINCONFIG", "old.avconfig", Encoding.UTF8.GetBytes(old));

                Assert.True(dialog.Controller.ProgramChanged);
                Assert.Contains(dialog.Window.LoadingErrors, e => e.Contains("Off-grid"));
                Assert.Equal("board.png", dialog.Model.ElementsReadonly.Single().Path);

                var upgraded = Encoding.UTF8.GetBytes(old);
                Assert.True(Controller.ApplyBackwardCompability(ref upgraded, dialog.Window));
                var doc = new XmlDocument();
                doc.Load(new MemoryStream(upgraded));
                Assert.Equal("7", doc.SelectSingleNode("/Model/Version").InnerText);
                Assert.Equal("CirclesDetector", doc.SelectSingleNode("/Model/CameraCalibration/PointsDetector").Attributes["xsi:type"].Value);
                Assert.Equal("2.5", doc.SelectSingleNode("/Model/CameraCalibration/PointsDetector/CircleRadius").InnerText);
                Assert.Equal("CirclesDetector", doc.SelectSingleNode("/Model/TransformEstimation/PointsDetector").Attributes["xsi:type"].Value);
                Assert.Equal("Manual", doc.SelectSingleNode("/Model/TransformEstimation/Mode").InnerText);
                Assert.Equal(2, doc.SelectNodes("/Model/TransformEstimation/Grids/TransformEstimationGrid/TransformPoints/TransformEstimationPoint").Count);
                Assert.Equal(2, doc.SelectNodes("/Model/TransformEstimation/CalculatedWorldPoints/ArrayOfPoint2D/Point2D").Count);
                Assert.False(Controller.ApplyBackwardCompability(ref upgraded, dialog.Window));
            }
        }

        /// <summary>Two images are listed; calibrating and creating the map hands a rectification map back, which a new calibration image drops.</summary>
        [Fact]
        public void AddedImagesAreListedAndGiveTheRectificationMap()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "calib" + System.Guid.NewGuid().ToString("N"))).FullName;
            var paths = new[] { Path.Combine(folder, "a.png"), Path.Combine(folder, "b.png") };
            foreach (var path in paths)
                using (var bitmap = new Bitmap(64, 48))
                    bitmap.Save(path);

            using (var dialog = new PluginDialogCalibration())
            {
                dialog.Controller.InitializeView();
                Assert.True(dialog.Controller.RequestAddNewImages(ImageSetType.SpatialMap, paths));

                var listed = dialog.Window.ListedImages.Cast<CalibrationElement>().ToList();
                Assert.Equal(paths, listed.Select(e => e.Path));
                Assert.Equal(64, listed[1].ImageFormat.Width);
                Assert.True(dialog.Controller.ProgramChanged);

                Assert.True(dialog.Controller.RequestAddNewImages(ImageSetType.Calibration, paths));
                Assert.True(dialog.Controller.RequestCalibration());
                Assert.True(dialog.Controller.RequestSpatialMapCreation());
                Assert.Equal("64x48", Encoding.UTF8.GetString(((Amr.Data)dialog.GetData()).asStruct()["Data"].asBlob().Data).Split(' ')[0]);
                Assert.True(dialog.Controller.RequestAddNewImages(ImageSetType.Calibration, paths.Take(1).ToArray()));
                Assert.Null(dialog.GetData());
                listed = dialog.Window.ListedImages.Cast<CalibrationElement>().ToList();

                dialog.Controller.RequestRemoveElement(listed.Skip(4).Cast<TallaRo.Data.Dialogs.TrainingEditorBase.IElement>().ToList(), ImageSetType.SpatialMap);
                Assert.Equal(4, dialog.Window.ListedImages.Count());
                Assert.Same(listed[3], dialog.Window.ListedImages.Last());
            }
        }
    }
}
