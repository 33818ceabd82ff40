/*
 * Small cache of images loaded from disk, keyed by full path and checked against the file's last
 * write time. LoadImage returns a new Image built from the cached one, so callers own what they
 * receive and the cache keeps its own objects. A lock on the list serialises loads, eviction and
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravaRex;
using BravaRexKit;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class ImagesManager : IDisposable
    {
        private class CachedImage
        {
            public string Path { get; }
            public Image Image { get; }
            public DateTime ModificationDate { get; }

            public CachedImage(string path, Image image, DateTime modificationDate)
            {
                Path = path;
                Image = image;
                ModificationDate = modificationDate;
            }
        }

        private readonly List<CachedImage> imagesBuffer = new List<CachedImage>();

        /// <summary>
        /// Returns null when the file does not exist or loading throws. A cached image is reused
        /// only if it is not disposed and the file's LastWriteTime still matches the stored date. A
        /// disposed entry is removed and the file is reloaded.
        /// </summary>
        public Image LoadImage(string rawPath)
        {
            var path = System.IO.Path.GetFullPath(rawPath);
            var fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                return null;
            }
            lock (imagesBuffer)
            {
                var imageInBuffer = imagesBuffer.FirstOrDefault(i => i.Path.Equals(path));
                if (imageInBuffer != null)
                {
                    if (imageInBuffer.Image.IsDisposed)
                    {
                        imagesBuffer.Remove(imageInBuffer);
                    }
                    else if (fileInfo.LastWriteTime == imageInBuffer.ModificationDate)
                    {
                        return new Image(imageInBuffer.Image);
                    }
                }

                try
                {
                    var image = new Image();
                    SELRIREN.LoadImage(path, false, image);
                    // Once more than three entries exist, the oldest entry's image is disposed and
                    // the entry is removed from the list.
                    if (imagesBuffer.Count > 3)
                    {
                        imagesBuffer[0]?.Image.Dispose();
                        imagesBuffer.RemoveAt(0);
                    }
                    imagesBuffer.Add(new CachedImage(path, image, fileInfo.LastWriteTime));
                    return new Image(image);
                }
                catch(Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Disposes every cached image and empties the list. Images already handed out by LoadImage
        /// are separate objects and are not touched.
        /// </summary>
        public void Dispose()
        {
            lock (imagesBuffer)
            {
                foreach (var cachedImage in imagesBuffer)
                {
                    cachedImage?.Image.Dispose();
                }

                imagesBuffer.Clear();
            }
        }
    }
}
