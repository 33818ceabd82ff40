/*
 * Static entry points that convert an image buffer into a preview buffer of a chosen
 * PreviewPixelFormat through NativeModule, which the static constructor initialises first. Both
 * overloads only unwrap the IntPtr arguments, and the shorter one passes the input width and
 * height as the output size.
 */
using System;

namespace VideoBoxBase
{
    public static class VideoPreviewConversion
    {
        // Nested types
        public enum PreviewPixelFormat : int
        {
            X8R8G8B8 = 0,
            R8G8B8 = 1,
            L8 = 2,
        }

        static VideoPreviewConversion()
        {
            NativeModule.Initialize();
        }

        public unsafe static void ConvertImageToPreviewBuffer(int width, int height, int channels, int type, int pitch, IntPtr data, VideoPreviewConversion.PreviewPixelFormat outputFormat, int outputPitch, IntPtr outputBuffer)
        {
            NativeModule.ConvertImageToPreviewBuffer(width, height, channels, type, pitch, data.ToPointer(), width, height, outputFormat, outputPitch, outputBuffer.ToPointer());
        }

        /// <summary>
        /// The caller chooses the output width and height separately from the input size.
        /// </summary>
        public unsafe static void ConvertImageToPreviewBuffer(int width, int height, int channels, int type, int pitch, IntPtr data, int outputWidth, int outputHeight, VideoPreviewConversion.PreviewPixelFormat outputFormat, int outputPitch, IntPtr outputBuffer)
        {
            NativeModule.ConvertImageToPreviewBuffer(width, height, channels, type, pitch, data.ToPointer(), outputWidth, outputHeight, outputFormat, outputPitch, outputBuffer.ToPointer());
        }
    }
}
