using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Picks the file that stands for a missing or moved image.
    /// </summary>
    public interface IImagePathSelector : IDisposable
    {
        /// <summary>
        /// The folder the chosen path is made relative to.
        /// </summary>
        string WorkingDirectory { get; set; }

        /// <summary>
        /// The size and depth the chosen image must have.
        /// </summary>
        BravaRex.ImageFormat AcceptedFormat { get; set; }

        string Path { get; }

        DialogResult ShowDialog(IWin32Window owner);
    }

    /// <summary>
    /// Asks for an image file until one of the accepted size and depth is chosen or the user
    /// cancels; the path is given relative to the working folder where it lies inside it.
    /// </summary>
    internal class ImagePathSelector : IImagePathSelector
    {
        private readonly OpenFileDialog dialog = new OpenFileDialog();

        public ImagePathSelector(string path)
        {
            dialog.Filter = Translator.Tr("Images") + "|*.bmp;*.png;*.jpg;*.jpeg;*.tif;*.tiff|" + Translator.Tr("All files") + "|*.*";
            if (!string.IsNullOrEmpty(path))
                dialog.FileName = System.IO.Path.GetFileName(path);
        }

        public string WorkingDirectory { get; set; }

        public BravaRex.ImageFormat AcceptedFormat { get; set; }

        public string Path { get; private set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            while (dialog.ShowDialog(owner) == DialogResult.OK)
            {
                string error = Check(dialog.FileName);
                if (error == null)
                {
                    Path = string.IsNullOrEmpty(WorkingDirectory) ? dialog.FileName : PathUtility.ToRelative(dialog.FileName, WorkingDirectory);
                    return DialogResult.OK;
                }

                ZENLEVIO.Forms.MessageBox.Show(owner, Translator.Tr("Deep Learning Editor"), Translator.Tr("The image cannot be used"), error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return DialogResult.Cancel;
        }

        private string Check(string file)
        {
            try
            {
                using (var stream = new MemoryStream(File.ReadAllBytes(file)))
                using (var image = Image.FromStream(stream))
                {
                    int depth = image.PixelFormat == PixelFormat.Format8bppIndexed ? 1 : Image.GetPixelFormatSize(image.PixelFormat) / 8 >= 3 ? 3 : 1;
                    if (image.Width != AcceptedFormat.Width || image.Height != AcceptedFormat.Height || depth != AcceptedFormat.Depth)
                        return Translator.Tr("The image must be {0}x{1} with {2} channel(s).", AcceptedFormat.Width, AcceptedFormat.Height, AcceptedFormat.Depth);
                    return null;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Dispose() => dialog.Dispose();
    }
}
