/*
 * Holds one image as a native GDI device-independent bitmap, made of a BITMAPINFO header and a
 * pixel buffer, and paints it onto a caller's device context. The fields describe the current
 * image. Each Draw overload reads them and returns quietly when the image or the target area is
 * empty. Otherwise it uses an unscaled SetDIBitsToDevice copy or a scaled StretchDIBits call.
 * Cleanup and CleanupBuffer free the native memory, and the static constructor runs
 * NativeModule.Initialize before any instance is created.
 */
using System;
using System.Runtime.InteropServices;

namespace VideoBoxBase
{
    public sealed partial class GDIImage : IDisposable
    {
        /// <summary>
        /// GDI stretch mode that drops removed pixel rows and columns instead of blending them; it
        /// is set on the DC before every scaled draw.
        /// </summary>
        private const int ColorOnColor = 3;
        private const uint DibRgbColors = 0u;
        private const uint SrcCopy = 0x00CC0020u;

        // Fields
        private int m_Width;
        private int m_Height;
        private int m_Pitch;
        private unsafe tagBITMAPINFO* m_BmpInfo;
        private unsafe sbyte* m_Buffer;
        /// <summary>
        /// Reset to zero whenever m_Buffer is freed, so it never describes a released buffer.
        /// </summary>
        private ulong m_BufferCapacity;

        static GDIImage()
        {
            NativeModule.Initialize();
        }

        public unsafe GDIImage()
        {
            m_Width = 0;
            m_Height = 0;
            m_Pitch = 0;
            m_BmpInfo = null;
            m_Buffer = null;
            m_BufferCapacity = 0ul;
        }

        /// <summary>
        /// Full reset used by Dispose(true). Zeroing width and height makes IsEmpty true and makes
        /// every Draw overload return early; the native memory is then freed.
        /// </summary>
        private void Cleanup()
        {
            m_Width = 0;
            m_Height = 0;
            CleanupBuffer();
        }

        /// <summary>
        /// Frees the header and the pixel buffer independently, so an image with only one of them
        /// allocated is still released. Both pointers are nulled, so a second call does nothing.
        /// </summary>
        private unsafe void CleanupBuffer()
        {
            tagBITMAPINFO* bmpInfo = m_BmpInfo;
            if (bmpInfo != null)
            {
                NativeModule.Delete(bmpInfo, 44ul);
                m_BmpInfo = null;
            }

            sbyte* buffer = m_Buffer;
            if (buffer != null)
            {
                NativeModule.Delete(buffer, 1ul);
                m_Buffer = null;
                m_BufferCapacity = 0ul;
            }
        }

        public unsafe void SetImageData(int width, int height, int channels, int type, int pitch, IntPtr data)
        {
            SetImageData(width, height, channels, type, pitch, data.ToPointer());
        }

        public unsafe void Draw(IntPtr hdc, int x, int y, int width, int height, int srcX, int srcY, int srcWidth, int srcHeight)
        {
            int imageWidth = m_Width;
            int imageHeight = m_Height;
            sbyte* buffer = m_Buffer;
            tagBITMAPINFO* bmpInfo = m_BmpInfo;
            // No image, a zero or negative target size, or a zero source size means there is
            // nothing to draw, so the call is skipped silently. Negative source sizes fall through
            // to the check below and throw.
            if (imageWidth <= 0 || imageHeight <= 0 || buffer == null || bmpInfo == null ||
                width <= 0 || height <= 0 || srcWidth == 0 || srcHeight == 0)
                return;

            // The source rectangle must lie fully inside the image. Example: for a 100x80 image,
            // srcX 60 with srcWidth 50 reaches 110 and throws.
            if (srcX < 0 || srcY < 0 || srcWidth < 0 || srcHeight < 0 ||
                srcX + srcWidth > imageWidth || srcY + srcHeight > imageHeight)
                throw new ArgumentException("Invalid image source rectangle specified.");

            HDC__* dc = (HDC__*)hdc.ToPointer();
            // When target and source sizes are equal no scaling is needed, so the direct copy is
            // used.
            if (width == srcWidth && height == srcHeight)
            {
                // GDI counts the source row from the bitmap's bottom edge, so the top-based srcY
                // is flipped. With imageHeight 80, srcY 10 and height 30, the source y is 80 - 30
                // - 10 = 40.
                NativeModule.SetDIBitsToDevice(dc, x, y, (uint)width, (uint)height, srcX, imageHeight - height - srcY, 0u, (uint)imageHeight, buffer, bmpInfo, DibRgbColors);
            }
            else
            {
                // The stretch mode is set on the caller's DC before each scaled draw, because the
                // DC's current mode is not known here.
                NativeModule.SetStretchBltMode(dc, ColorOnColor);
                NativeModule.StretchDIBits(dc, x, y, width, height, srcX, m_Height - srcY - srcHeight, srcWidth, srcHeight, m_Buffer, m_BmpInfo, DibRgbColors, SrcCopy);
            }
        }

        public unsafe void Draw(IntPtr hdc, int x, int y, int width, int height)
        {
            int imageWidth = m_Width;
            int imageHeight = m_Height;
            sbyte* buffer = m_Buffer;
            tagBITMAPINFO* bmpInfo = m_BmpInfo;
            if (imageWidth <= 0 || imageHeight <= 0 || buffer == null || bmpInfo == null || width <= 0 || height <= 0)
                return;

            HDC__* dc = (HDC__*)hdc.ToPointer();
            // Whole-image variant: it copies unscaled when the target matches the image size and
            // otherwise stretches the full image into the target rectangle.
            if (width == imageWidth && height == imageHeight)
            {
                NativeModule.SetDIBitsToDevice(dc, x, y, (uint)width, (uint)height, 0, 0, 0u, (uint)imageHeight, buffer, bmpInfo, DibRgbColors);
            }
            else
            {
                NativeModule.SetStretchBltMode(dc, ColorOnColor);
                NativeModule.StretchDIBits(dc, x, y, width, height, 0, 0, m_Width, m_Height, m_Buffer, m_BmpInfo, DibRgbColors, SrcCopy);
            }
        }

        public void Draw(IntPtr hdc, int x, int y)
        {
            // Draws at natural size. With no image, width and height are zero and the call returns
            // without drawing.
            Draw(hdc, x, y, m_Width, m_Height);
        }

        public bool IsEmpty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return !(m_Width > 0 && m_Height > 0); }
        }

        public int Width
        {
            get { return m_Width; }
        }

        public int Height
        {
            get { return m_Height; }
        }

        /// <summary>
        /// With disposing false only the native memory is freed, and width and height keep their
        /// values.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                Cleanup();
            else
                CleanupBuffer();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
