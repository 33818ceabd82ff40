using System.Drawing;
using System.IO;
using BravaRex;
using BravaRex.Serialization;
using BravaRexKit;
using Xunit;
using Image = BravaRex.Image;
using Region = BravaRex.Region;

namespace ProgramTests
{
    public class VisionTests
    {
        private static string TempFile(string name)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "vision-" + System.Guid.NewGuid().ToString("N") + name);
        }

        /// <summary>
        /// A 6x4 PNG, black but for a white 2x3 block at (1, 1).
        /// </summary>
        private static string MakePng()
        {
            string path = TempFile(".png");
            using (var bitmap = new Bitmap(6, 4))
            {
                for (int y = 0; y < 4; y++)
                    for (int x = 0; x < 6; x++)
                        bitmap.SetPixel(x, y, x >= 1 && x < 3 && y >= 1 && y < 4 ? Color.White : Color.Black);
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void PngLoadsThresholdsAndSavesBack()
        {
            string png = MakePng(), copy = TempFile(".png");
            using (var image = new Image())
            using (var region = new Region())
            using (var loaded = new Image())
            {
                SELRIREN.LoadImage(png, false, image);
                Assert.Equal(6, image.Width);
                Assert.Equal(4, image.Height);
                Assert.Equal(3, image.Depth);

                SELRIREN.ThresholdToRegion(image, 128f, null, 0f, region);
                Assert.Equal(3, region.Size);
                Assert.Equal(6, region.Area);
                Assert.Equal(new PointRun(1, 1, 2), region[0]);

                image.Save(copy);
                SELRIREN.LoadImage(copy, false, loaded);
                Assert.Equal(image, loaded);
            }
        }

        /// <summary>An indexed bitmap whose palette has a colored entry before gray ones loads as a color image.</summary>
        [Fact]
        public void IndexedBitmapWithColoredPaletteEntryLoadsAsColor()
        {
            using (var bitmap = new Bitmap(2, 1, System.Drawing.Imaging.PixelFormat.Format8bppIndexed))
            {
                var palette = bitmap.Palette;
                for (int i = 0; i < palette.Entries.Length; i++)
                    palette.Entries[i] = i == 0 ? Color.Red : Color.FromArgb(i, i, i);
                bitmap.Palette = palette;
                using (var image = new Image(bitmap))
                    Assert.Equal(3, image.Depth);
            }
        }

        [Fact]
        public void ImageAndRegionReadBackEqualThroughSerializer()
        {
            using (var image = new Image(3, 2, PlainType.UInt8, 1))
            using (var region = new Region(3, 2))
            using (var image2 = new Image())
            using (var region2 = new Region())
            {
                SELRIREN.EmptyImage(3, 2, new Pixel(7f, 0f, 0f, 0f), 1, PlainType.UInt8, image);
                SELRIREN.CreateRectangleRegion(new Rectangle2D(0f, 0f, 0f, 2f, 1f), 3, 2, region);
                var stream = new MemoryStream();
                Serializer.Write(stream, image);
                Serializer.Write(stream, region);
                stream.Position = 0;
                Serializer.Read(stream, image2);
                Serializer.Read(stream, region2);
                Assert.Equal(image, image2);
                Assert.Equal(region, region2);
                Assert.NotEqual(region, new Region(3, 2));

                string file = TempFile(".bin");
                Serializer.Save(file, region);
                Assert.Equal(region, Serializer.Load<Region>(file));
                Assert.Throws<FileNotFoundException>(() => Serializer.Load<Region>(file + ".missing"));
            }
        }
    
        [Fact]
        public void ValuesConvertToAmrDataAndBytesAndBack()
        {
            var rectangle = new Rectangle2D(1f, 2f, 30f, 4f, 5f);
            Assert.Equal(rectangle, BravaRex.Amr.Convert.ToRectangle2D(BravaRex.Amr.Convert.ToAmr(rectangle, true), true));
            Assert.Equal(rectangle, BravaRex.Amr.Convert.ToRectangle2D(BravaRex.Amr.Convert.ToBytes(rectangle, true), true));
            using (var region = new Region(4, 3))
            using (var image = new Image(3, 2, PlainType.UInt8, 3))
            {
                SELRIREN.CreateRectangleRegion(new Rectangle2D(1f, 0f, 0f, 2f, 2f), 4, 3, region);
                SELRIREN.EmptyImage(3, 2, new Pixel(1f, 2f, 3f, 0f), 3, PlainType.UInt8, image);
                var regionData = BravaRex.Amr.Convert.ToAmr(region, true);
                Assert.Equal("Region", regionData.TypeName);
                Assert.Equal(region, BravaRex.Amr.Convert.ToRegion(regionData, true));
                Assert.Equal(region, BravaRex.Amr.Convert.ToRegion(BravaRex.Amr.Convert.ToBytes(region, true), true));
                var imageData = BravaRex.Amr.Convert.ToAmr(image, true);
                Assert.Equal(3, imageData.asStruct()["Width"].asInt().Value);
                Assert.Equal(image, BravaRex.Amr.Convert.ToImage(imageData));
                Assert.Equal(image, BravaRex.Amr.Convert.ToImage(BravaRex.Amr.Convert.ToBytes(image, true), true));
            }
        }

        /// <summary>Models and maps whose inner wrappers are not set dispose without throwing.</summary>
        [Fact]
        public void ModelsAndMapsDispose()
        {
            var objects = new System.IDisposable[]
            {
                new PinholeCameraModel(), new LineScanCameraModel(), new TelecentricCameraModel(), new AnyCameraModel(),
                new DataCode(), new TextSegmentation(), new GrayGoldenTemplate(), new EdgeGoldenTemplate(),
                new CircleFittingMap(), new ArcFittingMap(), new SegmentFittingMap(), new CharacterSample()
            };
            foreach (var disposable in objects)
                disposable.Dispose();
        }
    }
}
