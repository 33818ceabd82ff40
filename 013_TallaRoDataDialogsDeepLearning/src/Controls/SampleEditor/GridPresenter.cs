/*
 * Draws a dotted grid overlay across the whole canvas, with lines every Size image pixels at the
 * canvas's current zoom. The overlay is rendered into a canvas-sized bitmap that is cached between
 * paints. It is rebuilt only when the canvas size, its Scale or Size changes. Paint does nothing
 * while Visible is false; otherwise it calls Update and then draws the bitmap in screen
 * coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TallaRo.Controls;

namespace TallaRo.Data.Dialogs.DeepLearning.Controls.SampleEditor
{
    internal class GridPresenter
    {
        private readonly ViewPanel canvas;
        private Bitmap foreground;
        /// <summary>
        /// Values used for the last render; they are null until the first Update, which forces a
        /// full redraw.
        /// </summary>
        private int? cachedSize;
        private float? cachedScale;
        private Size? cachedPanelSize;

        public bool Visible { get; set; }
        public int Size { get; set; } = 1;
        public int Alpha { get; set; } = 250;

        private const int colorR = 0xfa;
        private const int colorG = 0xdc;
        private const int colorB = 0x14;
        public GridPresenter(ViewPanel canvas)
        {
            this.canvas = canvas;
        }

        public void Dispose()
        {
            foreground?.Dispose();
        }

        public unsafe void Update()
        {
            bool forceRedraw = false;
            if (cachedPanelSize == null || cachedPanelSize != canvas.Size)
            {
                foreground?.Dispose();
                // A bitmap created with only width and height uses 32-bit ARGB, which the byte
                // writes below rely on: four bytes per pixel in B, G, R, A order and rows with no
                // padding, so one pointer can walk the whole image.
                foreground = new Bitmap(canvas.Width, canvas.Height);

                cachedPanelSize = canvas.Size;
                forceRedraw = true;
            }

            if (!forceRedraw && cachedScale == canvas.Scale && cachedSize == Size)
                return;

            // Grid spacing in screen pixels: Size 1 at Scale 8 gives a line every 8 pixels, at x
            // or y equal to 0, 8, 16 and so on. Truncation turns any product below 1 into 0.
            int drawEvery = (int)(Size * canvas.Scale);

            BitmapData bmpData = foreground.LockBits(new Rectangle(0, 0, foreground.Width, foreground.Height), ImageLockMode.WriteOnly, foreground.PixelFormat);
            IntPtr ptr = bmpData.Scan0;
            if (drawEvery > 0)
            {
                for (int y = 0; y < bmpData.Height; y++)
                {
                    for (int x = 0; x < bmpData.Width; x++)
                    {
                        *(byte*)ptr = colorB;
                        *(byte*)(ptr + 1) = colorG;
                        *(byte*)(ptr + 2) = colorR;

                        int alpha = 0;
                        // Only pixels with an even x + y get alpha, so each grid line comes out as
                        // a dotted pattern of every other pixel.
                        if ((x + y) % 2 == 0)
                        {
                            if (x % drawEvery == 0 || y % drawEvery == 0)
                                alpha = Alpha;
                        }
                        *(byte*)(ptr + 3) = (byte)alpha;
                        ptr += 4;
                    }
                }
            }
            else
            {
                // When the spacing truncates to 0, the modulo above would divide by zero, so the
                // whole bitmap is filled with Alpha instead.
                for (int y = 0; y < bmpData.Height; y++)
                {
                    for (int x = 0; x < bmpData.Width; x++)
                    {
                        *(byte*)ptr = colorB;
                        *(byte*)(ptr + 1) = colorG;
                        *(byte*)(ptr + 2) = colorR;
                        *(byte*)(ptr + 3) = (byte)Alpha;
                        ptr += 4;
                    }
                }
            }

            foreground.UnlockBits(bmpData);
            cachedScale = canvas.Scale;
            cachedSize = Size;
        }

        public void Paint(PaintEventArgs args)
        {
            if (!Visible)
                return;

            Update();
            var oldMatrix = args.Graphics.Transform;
            // Resets the canvas transform so the bitmap, already sized and spaced in screen
            // pixels, is not zoomed or panned a second time; the previous matrix is put back
            // afterwards.
            args.Graphics.ResetTransform();

            args.Graphics.DrawImage(foreground, 0, 0);
            args.Graphics.Transform = oldMatrix;
        }
    }
}
