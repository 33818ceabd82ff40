/*
 * Image routines for the deep learning dialogs, built on SELRIREN calls over BravaRex images and
 * on System.Drawing for bitmap output. One group resizes images (RescaleBitmap, RescaleImage,
 * ResizeImageIfNeeded, CreateThumbnail). The save and copy helpers load a file, pass it through
 * those resizers or the preprocessing wrappers, and write PNG or JPEG. A second group turns a
 * model heatmap into an overlay: MakeHeatmapForImage picks Version1 or Version2, and AddChannel
 * attaches an alpha plane. The rest convert between BravaRex images, regions, bitmaps and numpy
 * buffers, and draw contour paths onto a Graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using TallaRo.Data.Dialogs.DeepLearning.Communication;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using BravaRexKit;
using Color = System.Drawing.Color;
using ColorPalette = BravaRex.ColorPalette;
using Image = BravaRex.Image;
using ImageFormat = BravaRex.ImageFormat;
using Region = BravaRex.Region;
using Size = System.Drawing.Size;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Static helpers over SELRIREN images: the methods that take an image as input and output resize it
    /// in place by calling Reset, and the methods that return a new Image or Bitmap leave disposal
    /// to the caller.
    /// </summary>
    public static class ImageHelpers
    {
        /// <summary>
        /// Interpolation codes handed to DL_PreprocessImage_Internal as plain ints (1 or 3) by
        /// PreprocessImage.
        /// </summary>
        private enum Interpolation
        {
            INTER_LINEAR = 1,
            INTER_AREA = 3
        }

        /// <summary>
        /// Divides both sides by 2^downsample, then multiplies by scale, truncating at each step.
        /// For example, 1000x800 with downsample 2 and scale 1.5 gives 250x200 and then 375x300.
        /// The early return skips work only when downsample is zero or less and scale is 1.
        /// </summary>
        public static void RescaleBitmap(Image ioImage, int downsample, float scale)
        {
            if (downsample <= 0 && Math.Abs(scale - 1f) <= float.Epsilon)
            {
                return;
            }

            var newWidth = (int)(ioImage.Width / Math.Pow(2, downsample));
            var newHeight = (int) (ioImage.Height / Math.Pow(2, downsample));
            newHeight = (int)(newHeight * scale);
            newWidth = (int)(newWidth * scale);
            // Truncation can reach zero for a large downsample or a tiny scale, and a zero-sized
            // resize is rejected here before SELRIREN is called.
            if (newWidth == 0 || newHeight == 0)
            {
                throw new Exception(Translator.Tr("Downsampling value is too big."));
            }
            
            using (var output = new Image())
            {
                SELRIREN.ResizeImage(ioImage,newWidth, newHeight, ResizeMethod.Linear, output);
                // The resized pixels replace ioImage's contents, so callers see the new size
                // through the same object.
                ioImage.Reset(output);
            }
        }

        /// <summary>
        /// Loads the file at element.FullPath, applies any custom parameter script, runs the
        /// training preprocessing with the given scale, and writes the result as PNG to
        /// element.PreprocessedPath.
        /// </summary>
        public static void SavePreprocessedImage(TrainingElement element, string parameters, float scale = 1f)
        {
            using (var img = new Image())
            using (var imgSaving = new Image())
            {
                SELRIREN.LoadImage(element.FullPath, false, img);
                CustomParameters_Preprocess(img, parameters);
                SELRIREN.DL_PreprocessTrainingImage_Internal(img, false, 0, scale, imgSaving);
                SELRIREN.SaveImage(imgSaving, ImageFileFormat.PNG, element.PreprocessedPath);
            }
        }
        /// <summary>
        /// Same load and custom preprocessing as SavePreprocessedImage, but a rectangular ROI first
        /// crops the image to that rectangle. Any other ROI type leaves the whole image in. The
        /// scale passed to preprocessing is fixed at 1.
        /// </summary>
        public static void SaveCroppedPreprocessedImage(TrainingElement element, string parameters)
        {
            using (var img = new Image())
            using (var imgCropped = new Image())
            using (var imgSaving = new Image())
            {
                SELRIREN.LoadImage(element.FullPath, false, img);
                CustomParameters_Preprocess(img, parameters);
                if (element.Roi.CurrentType == RoiShape.Type.Rectangle)
                {
                    SELRIREN.CropImageToRectangle(img,
                        element.Roi.Rectangle, null,
                        CropScaleMode.DoNotScale, InterpolationMethod.Linear,
                        0, new Pixel(0, 0, 0, 0), imgCropped);
                    SELRIREN.DL_PreprocessTrainingImage_Internal(imgCropped, false, 0, 1, imgSaving);
                }
                else
                {
                    SELRIREN.DL_PreprocessTrainingImage_Internal(img, false, 0, 1, imgSaving);
                }
                SELRIREN.SaveImage(imgSaving, ImageFileFormat.PNG, element.PreprocessedPath);
            }
        }

        /// <summary>
        /// Shrinks source in place to fit maxWidth x maxHeight while keeping its aspect ratio, and
        /// reports the applied factors. Only an image wider than maxWidth is touched; one that is
        /// only too tall stays as it is with both factors 1. Example: 2000x1000 into 1000x300 gives
        /// scale 0.5 and height 500, which exceeds 300, so scale2 is 0.6 and the result is 600x300
        /// with scaleX and scaleY both 0.3.
        /// </summary>
        internal static void RescaleImage(int maxWidth, int maxHeight, Image source, out float scaleX, out float scaleY)
        {
            scaleX = 1;
            scaleY = 1;
            if (source.Width > maxWidth)
            {
                var scale = (float)maxWidth / source.Width;
                var height = source.Height * scale;
                var width = (float) maxWidth;
                if (height > maxHeight)
                {
                    var scale2 = maxHeight / height;
                    height = maxHeight;
                    width *= scale2;
                }

                scaleX = width / source.Width;
                scaleY = height / source.Height;
                using (var image = new Image())
                {
                    SELRIREN.ResizeImage(source, (int)width, (int)height, ResizeMethod.Linear, image);
                    source.Reset(image);
                }
            }
        }

        /// <summary>
        /// Loads an image, fits it into the maximum size, and writes it as a JPEG with quality 75.
        /// The scale factors from RescaleImage are not used here.
        /// </summary>
        internal static void CopyAndRescale(string fullPath, string outName, int maxWidth, int maxHeight)
        {
            using (var img = new BravaRex.Image())
            {
                SELRIREN.LoadImage(fullPath, false, img);
                RescaleImage(maxWidth, maxHeight, img, out var scaleX, out var scaleY);
                // A four-channel image is split and rebuilt from its first three channels only, so
                // the fourth channel is dropped before the JPEG is written.
                if (img.Depth == 4)
                {
                    using (var r = new BravaRex.Image())
                    using (var g = new BravaRex.Image())
                    using (var b = new BravaRex.Image())
                    using (var i = new BravaRex.Image())
                    {
                        SELRIREN.SplitChannels(img, r, g, b, null);
                        SELRIREN.MergeChannels(r, g, b, null, i);
                        SELRIREN.SaveImageToJpeg(i, outName, 75);
                    }
                }
                else
                {
                    SELRIREN.SaveImageToJpeg(img, outName, 75);
                }
            }
        }

        /// <summary>
        /// Draws the ROI in white onto a new blank Uint8 image of roiSize with colorDepth channels.
        /// It then applies the same downsample and scale as RescaleBitmap, so the saved mask
        /// matches images reduced that way.
        /// </summary>
        public static void SaveSelectedRoi(RoiShape roi, Size roiSize, int downsample, float scale, int colorDepth, string filePath)
        {
            using (var roiRegion = new Region())
            {
                roi.Render(roiSize.Width, roiSize.Height, roiRegion);
            
                using (var roiImage = new Image(roiSize.Width, roiSize.Height, PlainType.Uint8, colorDepth))
                {
                    SELRIREN.DrawRegion(roiImage, roiRegion, Pixel.White, 1f);
                    RescaleBitmap(roiImage, downsample, scale);
                    SELRIREN.SaveImage(roiImage, filePath);
                }
            }
        }
        /// <summary>
        /// Builds a colourised heatmap at the origin's size, with an alpha channel limited to the
        /// pixels at or above minThreshold. The caller owns the returned image. The roi argument is
        /// not read here.
        /// </summary>
        public static Image MakeHeatmapForImage_Version1(Image inputImage, Image origin, Region roi, int minThreshold, int? maxThreshold)
        {

            var heatmap = new Image();
            if (inputImage.Width != origin.Width || inputImage.Height != origin.Height)
            {
                // A heatmap of a different size is stretched to the origin's width and height; one
                // of the same size is copied into a new Image instead.
                SELRIREN.ResizeImage(inputImage, origin.Width, origin.Height, ResizeMethod.Linear, heatmap);
            }
            else
            {
                heatmap?.Dispose();
                heatmap = new Image(inputImage);
            }
            using (var mask = new Region())
            {
                // The mask collects the heatmap pixels that pass minThreshold, and both the
                // colouring and the alpha below are limited to it.
                SELRIREN.ThresholdToRegion(heatmap, null, minThreshold, null, 0, mask);
                if (mask.Size > 0)
                {
                    // maskowanie (na regionie) i kolorowanie obrazu
                    using (var colorizeState = new ColorizeImageState())
                    using (var coloredImage = new Image())
                    {

                        SELRIREN.ColorizeImage(colorizeState, heatmap, mask, ColorPalette.MultiGradient, 
                            false, minThreshold, maxThreshold, coloredImage);

                        // przypisanie kolorowego heatmapu
                        heatmap.Reset(coloredImage);
                    }

                }
                else
                {
                    // jesli region jest pusty to nie widac nic w ogóle, więc pusty obraz
                    using (var tmpImage = new Image())
                    {
                        // With an empty mask the result is a four-channel Uint8 image filled with
                        // default(Pixel), of the same size, returned at once without the alpha
                        // step.
                        SELRIREN.EmptyImage(heatmap.Width, heatmap.Height, default(Pixel), 4, PlainType.Uint8, tmpImage);

                        heatmap.Reset(tmpImage);
                        return heatmap;
                    }

                }
                // robienie półprzezroczystej szarej maski na reszcie obrazu
                // oraz kanału alfa (żeby ujawnić canvas z emptyimage)
                using (var greyMask = new Image())
                using (var colorImage = new Image())
                using (var complement = new Region())
                {
                    SELRIREN.RegionComplement(mask, complement);
                    SELRIREN.DrawRegion(heatmap, complement, default(Pixel), 1f);//bez tego jest wszedzie dziura
                    // The grey mask is a one-channel float image filled with 0.5 and cleared on
                    // the complement. Multiplied by 200, it gives 100 inside the mask and 0
                    // outside, and after conversion to Uint8 it becomes the heatmap's alpha
                    // channel.
                    SELRIREN.EmptyImage(heatmap.Width, heatmap.Height, new Pixel(0.5f, 0.5f, 0.5f, 0.5f), 1, PlainType.Float, greyMask);
                    SELRIREN.DrawRegion(greyMask, complement, default(Pixel), 1f);
                    SELRIREN.MultiplyImage(greyMask, 200, colorImage);
                    SELRIREN.ConvertPixelType(colorImage, PlainType.Uint8, 0,  greyMask);
                    AddChannel(heatmap, greyMask);
                }
            }
            return heatmap;
        }

        /// <summary>
        /// Returns a new three-channel Uint8 image of the origin's size. Pixels of the (resized if
        /// needed) heatmap that pass minThreshold are painted red, and alpha is 128 there and 0
        /// elsewhere. The working heatmap copy is disposed before returning, and the caller owns
        /// the output.
        /// </summary>
        public static Image MakeHeatmapForImage_Version_DF_Threshold(Image inputImage, Image origin, int minThreshold)
        {
            var heatmap = new Image();
            var output = new Image(origin.Width, origin.Height, PlainType.Uint8, 3);
            if (inputImage.Width != origin.Width || inputImage.Height != origin.Height)
            {
                SELRIREN.ResizeImage(inputImage, origin.Width, origin.Height, ResizeMethod.Linear, heatmap);
            }
            else
            {
                heatmap.Dispose();
                heatmap = new Image(inputImage);
            }
            using (var alphaMask = new Image())
            {
                SELRIREN.EmptyImage(origin.Width, origin.Height, new Pixel(0f, 0f, 0f, 0f), 1, PlainType.Uint8, alphaMask);

                using (var mask = new Region())
                {
                    SELRIREN.ThresholdToRegion(heatmap, null, minThreshold, null, 0, mask);
                    SELRIREN.DrawRegion(output, mask, Pixel.Red,  1f);
                    // The same mask drives both the red fill and the one-channel alpha plane, so
                    // colour and opacity line up pixel for pixel.
                    SELRIREN.DrawRegion(alphaMask, mask, new Pixel(128f, 0f, 0f, 0f),  1f);
                    AddChannel(output, alphaMask);
                }
            }
            heatmap.Dispose();
            return output;
        }

        /// <summary>
        /// Keeps only the first three channels of image, appends alpha as the fourth, and writes
        /// the merged result back into image. alpha is expected to have image's width and height.
        /// </summary>
        private static void AddChannel(Image image, Image alpha)
        {
            using (var r = new BravaRex.Image())
            using (var g = new BravaRex.Image())
            using (var b = new BravaRex.Image())
            using (var output = new BravaRex.Image())
            {
                SELRIREN.SplitChannels(image, r, g, b, null);
                SELRIREN.MergeChannels(r, g, b, alpha, output);
                image.Reset(output);
            }
        }

        /// <summary>
        /// Hands all rendering to DL_RenderHeatmap_Internal with the given thresholds, ROI and
        /// flags, plus the fixed values 20, 1 and 0.6f, and returns the new image for the caller to
        /// dispose.
        /// </summary>
        public static Image MakeHeatmapForImage_Version2(Image inHeatmap,
            Image origin, int minThreshold, int? maxThreshold, Region roi,
            bool useNormalisation, bool useSmoothing)
        {
            var output = new Image();

            SELRIREN.DL_RenderHeatmap_Internal(inHeatmap, origin, roi,
                minThreshold, maxThreshold,
                useNormalisation, useSmoothing,
                20, 1, 0.6f, output);

            return output;
        }

        /// <summary>
        /// Normalises the heatmap within roi to 0..255 and maps the three thresholds through the
        /// same scale and offset the normalisation reports. The thresholds are clamped to 0..255,
        /// and the middle one is kept between the other two. Example: scale 2 and offset -10 turn
        /// minimum 5, medium 50 and maximum 200 into 0, 90 and 255.
        /// </summary>
        public static Image MakeHeatmapForImage_Version3(Image heatm, Image origin, Region roi, int minimum, int medium, int maximum)
        {
            var output = new Image();

            using (var normalizedHeatmap = new Image())
            using (var heatmapWithContrast = new Image())
            {
                SELRIREN.NormalizeImage(
                    heatm, roi,
                    0,
                    255,
                    0,
                    0,
                    default,
                    default,
                    normalizedHeatmap,
                    out var scale,
                    out var offset);

                var minColor = Math.Max(0, Math.Min(255, (minimum * scale + offset)));
                var medColor = Math.Max(0, Math.Min(255, (medium * scale + offset)));
                var maxColor = Math.Max(0, Math.Min(255, (maximum * scale + offset)));

                medColor = Math.Max(minColor, Math.Min(maxColor, medColor));

                SELRIREN.SmoothImage_Gauss(normalizedHeatmap, roi, 1, null, 1, heatmapWithContrast);
                
                using (var coloredHeatmap = new Heatmap(heatmapWithContrast, (int)minColor, (int)medColor, (int)maxColor))
                {
                    SELRIREN.VisualizeHeatmap(origin, coloredHeatmap, ColorPalette.MultiGradient, 10, false, true, output);
                    // BlendImages is called with matching channel counts: an origin whose depth
                    // differs from the rendered output is first converted to three channels.
                    if (origin.Depth == output.Depth)
                    {
                        SELRIREN.BlendImages(origin, output, 0.4f, 0.6f, output);
                    }
                    else
                    {
                        using (var colorOrigin = new Image())
                        {
                            SELRIREN.ConvertToMultichannel(origin, null, 3, colorOrigin);
                            SELRIREN.BlendImages(colorOrigin, output, 0.4f, 0.6f, output);
                        }
                    }
                }
            }

            return output;
        }

        /// <summary>
        /// A null heatmapVersion selects Version1. Any value, whatever it is, selects Version2 with
        /// normalisation and smoothing both on.
        /// </summary>
        public static Image MakeHeatmapForImage(Image inputImage, Image origin, int minThreshold, int? maxThreshold, Region roi, int? heatmapVersion)
        {
            if (!heatmapVersion.HasValue)
            {
                return MakeHeatmapForImage_Version1(inputImage, origin, roi, minThreshold, maxThreshold);
            }

            return MakeHeatmapForImage_Version2(inputImage, origin, minThreshold, maxThreshold, roi, true, true);
        }

        /// <summary>
        /// Renders the ROI at the given size and returns its complement, the area outside the ROI.
        /// The caller owns the returned Region.
        /// </summary>
        internal static Region RenderThumbnailRoi(RoiShape roiRect, Size size)
        {
            using (var fullRect = new Region())
            {
                roiRect.Render(size.Width, size.Height, fullRect);
                var rect = new Region();
                SELRIREN.RegionComplement(fullRect, rect);
                return rect;
            }
        }

        /// <summary>
        ///  Prepare image for gallery window. It boils down to scaling with preserved aspect ratio
        /// </summary>
        internal static System.Drawing.Image CreateThumbnail(Image image, SizeF thumbnailSize)
        {
            // Both ratios are image size over thumbnail size, and dividing by the larger one makes
            // the image fit inside the box. Example: 800x600 into 200x200 gives ratios 4 and 3, so
            // the thumbnail is 200x150. Math.Max keeps each side at least 1.
            var scaleX = image.Width / thumbnailSize.Width;
            var scaleY = image.Height / thumbnailSize.Height;
            var max = Math.Max(scaleX, scaleY);
            var width = Math.Max(1, image.Width / max);
            var height = Math.Max(1, image.Height / max);
            using (var resizedImage = new Image())
            {
                SELRIREN.ResizeImage(image, (int) width, (int) height, ResizeMethod.Linear, resizedImage);
                // The bitmap is created before the resized BravaRex image is disposed, and only
                // the bitmap is returned.
                return resizedImage.CreateBitmap();
            }
        }

        /// <summary>
        /// Loads a mask image and thresholds it into a Region, passing 1 where the heatmap code
        /// passes its minimum threshold. The caller owns the returned Region.
        /// </summary>
        public static Region ImportMaskFromFile(string maskPath)
        {
            var result = new Region();
            using (var img = new Image())
            {
                SELRIREN.LoadImage(maskPath, false, img);
                SELRIREN.ThresholdToRegion(img, null, 1, null, 0, result);
            }
            return result;
        }

        public static void SaveMask(string fileName, Region region)
        {
            using (var image = new Image())
            {
                SELRIREN.RegionToImage(region, image);
                SELRIREN.SaveImage(image, fileName);
            }
        }

        /// <summary>
        /// True when either dimension differs from the target.
        /// </summary>
        public static bool ImageNeedsResize(Image image, int targetWidth, int targetHeight)
        {
            return image.Width != targetWidth || image.Height != targetHeight;
        }

        /// <summary>
        /// Extension form of a resize: nothing happens when the size already matches, otherwise the
        /// image is replaced in place with the resized copy using the given method, Linear by
        /// default.
        /// </summary>
        public static void ResizeImageIfNeeded(this Image image, int targetWidth, int targetHeight, ResizeMethod mode = ResizeMethod.Linear)
        {
            if (!ImageNeedsResize(image, targetWidth, targetHeight))
            {
                return;
            }

            using (var resized = new Image())
            {
                SELRIREN.ResizeImage(image, targetWidth, targetHeight, mode, resized);
                image.Reset(resized);
            }
        }

        /// <summary>
        /// Models below version 2.7 get INTER_LINEAR and all later ones INTER_AREA. The ROI and
        /// script are passed straight to DL_PreprocessImage_Internal, and the caller owns the
        /// returned image.
        /// </summary>
        public static Image PreprocessImage(Image image, NullableRef<Region> roi, string script, ModelVersion modelVersion)  
        {
            var output = new Image();
            Interpolation interpolation;
            if (modelVersion < new ModelVersion(2, 7))
            {
                interpolation = Interpolation.INTER_LINEAR;
            }
            else
            {
                interpolation = Interpolation.INTER_AREA;
            }
            SELRIREN.DL_PreprocessImage_Internal(image, roi, script, output, (int)interpolation);
            return output;
        }

        /// <summary>
        /// A null or empty parameter string leaves img untouched; otherwise img is replaced by the
        /// result of running the parameters through DL_Preprocess_Internal.
        /// </summary>
        public static void CustomParameters_Preprocess(Image img, string parameters)
        {
            if (string.IsNullOrEmpty(parameters))
            {
                return;
            }
            using (var output = new Image())
            {
                SELRIREN.DL_Preprocess_Internal(img, parameters, output);
                img.Reset(output);
            }
        }

        /// <summary>
        /// Four-channel images are copied byte by byte into a new 32-bit Bitmap; every other depth
        /// goes through CreateBitmap.
        /// </summary>
        public static System.Drawing.Bitmap ConvertBravarexImageToBitmap(Image image) 
        {
            System.Drawing.Bitmap output;
            if (image.Depth == 4)
            {
                //note!!! skopiowany fragment code'u z Image.CreateBitmap()
                //mozliwe, ze skopiowany niepelnie, nie testowany na pustym obrazie (w tym na np. image.Width==0)
                //alternatywa: skopiowac caly image -> bitmapa za pomoca SplitChannels, MergeChannels (ale to bardzo kosztowne obliczeniowo)
                output = new System.Drawing.Bitmap(image.Width, image.Height);
                var bmpdata = output.LockBits(new Rectangle(0, 0, output.Width, output.Height), ImageLockMode.WriteOnly, output.PixelFormat);
                var data = image.Data;
                unsafe
                {
                    for (var y = 0; y < image.Height; y++)
                    {
                        // Each row starts from its own Stride and Pitch offset, since the bitmap's
                        // and the image's row lengths can differ from Width * 4.
                        var ptrDest = (byte*)(bmpdata.Scan0 + y * bmpdata.Stride);
                        var ptrSource = (byte*)(data + y * image.Pitch);

                        for (var x = 0; x < image.Width; x++)
                        {
                            // The first and third bytes are swapped while the second and alpha
                            // bytes stay in place, because a 32bpp ARGB Bitmap keeps its bytes in
                            // memory in blue, green, red, alpha order.
                            ptrDest[0] = ptrSource[2];
                            ptrDest[1] = ptrSource[1];
                            ptrDest[2] = ptrSource[0];
                            ptrDest[3] = ptrSource[3];
                            ptrDest += 4;
                            ptrSource += 4;
                        }
                    }
                }
                output.UnlockBits(bmpdata);
            }
            else
            {
                output = image.CreateBitmap();//bo inaczej brak kanału alfa
            }

            return output;
        }

        /// <summary>
        /// Converts the heatmap with ConvertBravarexImageToBitmap so a four-channel heatmap keeps
        /// its alpha, then draws it over the source bitmap and saves a PNG. The source rectangle
        /// uses the source's size, so the heatmap should be the same size as the source.
        /// </summary>
        public static void RenderHeatmapToFile(string path, Image source, Image heatmap)
        {
            using (var opacityImage = ConvertBravarexImageToBitmap(heatmap))
            using(var image = source.CreateBitmap())
            {
                using (var graphics = System.Drawing.Graphics.FromImage(image))
                {
                    graphics.DrawImage(opacityImage, new Rectangle(0, 0, image.Width, image.Height),
                        0, 0, image.Width, image.Height,  
                        GraphicsUnit.Pixel);
                }

                image.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            }
        }


        public static void RenderHeatmapToFile_Simple(string path, Image source, Image heatmap, List<SafeList<Path>> contours)
        {
            // Matrix33 scales each pixel's alpha, so the heatmap is drawn at 60% opacity.
            var colorMatrixElements = new ColorMatrix {Matrix33 = 0.6f};
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(colorMatrixElements, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                using (var opacityImage = heatmap.CreateBitmap())
                using (var image = source.CreateBitmap())
                {
                    // Black pixels of the heatmap become fully transparent, so only its coloured
                    // areas cover the source.
                    opacityImage.MakeTransparent(Color.Black);
                    using (var graphics = System.Drawing.Graphics.FromImage(image))
                    {
                        graphics.DrawImage(opacityImage,
                                           new Rectangle(0, 0, image.Width, image.Height),
                                           0, 0, image.Width, image.Height,
                                           GraphicsUnit.Pixel, attributes);
                        // Contours are optional; with null only the blended heatmap is saved, as
                        // JPEG.
                        if (contours != null)
                        {
                            foreach (var contour in contours)
                            {
                                foreach (var contourPath in contour)
                                {
                                    DrawPath(graphics, contourPath);
                                }
                            }
                        }
                    }
                    image.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
        }

        /// <summary>
        /// Paths that are empty or have a single point are skipped. The transform is reset so the
        /// points are used in the bitmap's pixel coordinates, and restored at the end. Each path is
        /// drawn as a 2-pixel grey line with a 1-pixel white line over it. Closed paths become
        /// polygons, open ones line strips.
        /// </summary>
        public static void DrawPath(System.Drawing.Graphics g, Path path)
        {
            if (path.Empty || path.Size == 1)
            {
                return;
            }
            g.CompositingMode = CompositingMode.SourceOver;

            var transform = g.Transform;
            g.ResetTransform();

            var points = new PointF[path.Size];
            for (var index = 0; index < path.Size; index++)
            {
                var point2D = (path)[index];
                points[index] = point2D.ToPointF();
            }
            using (var topPen = new Pen(System.Drawing.Color.Gray, 2))
            {
                if (path.Closed)
                {
                    g.DrawPolygon(topPen, points);
                }
                else
                {
                    g.DrawLines(topPen, points);
                }
            }

            using (var topPen = new Pen(System.Drawing.Color.White, 1))
            {
                if (path.Closed)
                {
                    g.DrawPolygon(topPen, points);
                }
                else
                {
                    g.DrawLines(topPen, points);
                }
            }

            g.Transform = transform;
        }

        /// <summary>
        /// Returns the ImageFormat struct that LoadImageFormat fills through its ref argument for
        /// the named file.
        /// </summary>
        internal static ImageFormat LoadImageSize(string fileName)
        {
            ImageFormat imageFormat = default;
            SELRIREN.LoadImageFormat(fileName, false, ref imageFormat);
            return imageFormat;
        }

        /// <summary>
        /// The byte array is pinned by fixed, so the pointer stays valid for the whole
        /// DL_ParseImageFromNumpy_Internal call. The caller owns the returned image.
        /// </summary>
        public static unsafe Image FromNumpyData(byte[] data, int width, int height)
        {
            var output = new Image();
            fixed (byte* dataImage = data)
            {
                SELRIREN.DL_ParseImageFromNumpy_Internal((IntPtr)dataImage, width, height, output);
            }
            return output;
        }
    }
}
