using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// The model's thumbnails: made from the images on demand, kept in memory and written to the
    /// model's "thumbs.data" file (the image path and PNG bytes of each), from where a later
    /// session reads them back.
    /// </summary>
    public class ThumbsManager : IDisposable
    {
        private readonly string file;
        private readonly Dictionary<string, Bitmap> thumbnails = new Dictionary<string, Bitmap>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> unsaved = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, byte[]> stored;

        public ThumbsManager(string modelDirectory)
        {
            file = Path.Combine(modelDirectory, "thumbs.data");
        }

        private Dictionary<string, byte[]> Stored
        {
            get
            {
                if (stored != null)
                    return stored;
                stored = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
                if (File.Exists(file))
                {
                    try
                    {
                        using (var reader = new BinaryReader(File.OpenRead(file), Encoding.UTF8))
                            for (int count = reader.ReadInt32(); count > 0; count--)
                                stored[reader.ReadString()] = reader.ReadBytes(reader.ReadInt32());
                    }
                    catch (IOException)
                    {
                        // A damaged file only costs the thumbnails; they are made again.
                    }
                }
                return stored;
            }
        }

        public bool ThumbnailExists(string imagePath)
        {
            lock (thumbnails)
                return thumbnails.ContainsKey(imagePath) || Stored.ContainsKey(Path.GetFullPath(imagePath));
        }

        /// <summary>
        /// Makes the thumbnail of the image, at most width by height and keeping its proportions.
        /// </summary>
        public void AddThumbnail(string imagePath, int width, int height)
        {
            Bitmap thumbnail;
            using (var stream = new MemoryStream(File.ReadAllBytes(imagePath)))
            using (var image = Image.FromStream(stream))
            {
                float scale = Math.Min((float)width / image.Width, (float)height / image.Height);
                thumbnail = new Bitmap(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                using (var g = Graphics.FromImage(thumbnail))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                    g.DrawImage(image, 0, 0, thumbnail.Width, thumbnail.Height);
                }
            }

            lock (thumbnails)
            {
                if (thumbnails.TryGetValue(imagePath, out var old))
                    old.Dispose();
                thumbnails[imagePath] = thumbnail;
                unsaved.Add(imagePath);
            }
        }

        /// <summary>
        /// A copy of the image's thumbnail, or null when there is none.
        /// </summary>
        public Bitmap GetThumbnail(string imagePath)
        {
            lock (thumbnails)
            {
                if (thumbnails.TryGetValue(imagePath, out var thumbnail))
                    return new Bitmap(thumbnail);
                if (!Stored.TryGetValue(Path.GetFullPath(imagePath), out var bytes))
                    return null;
                using (var stream = new MemoryStream(bytes))
                using (var image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
        }

        public void SaveThumbnails()
        {
            lock (thumbnails)
            {
                if (unsaved.Count == 0)
                    return;
                foreach (var path in unsaved)
                {
                    if (thumbnails.TryGetValue(path, out var thumbnail))
                    {
                        using (var stream = new MemoryStream())
                        {
                            thumbnail.Save(stream, ImageFormat.Png);
                            Stored[Path.GetFullPath(path)] = stream.ToArray();
                        }
                    }
                }

                using (var writer = new BinaryWriter(File.Create(file), Encoding.UTF8))
                {
                    writer.Write(Stored.Count);
                    foreach (var entry in Stored)
                    {
                        writer.Write(entry.Key);
                        writer.Write(entry.Value.Length);
                        writer.Write(entry.Value);
                    }
                }

                unsaved.Clear();
            }
        }

        public void Dispose()
        {
            lock (thumbnails)
            {
                foreach (var thumbnail in thumbnails.Values)
                    thumbnail.Dispose();
                thumbnails.Clear();
            }
        }
    }
}

namespace ThumbnailManager
{
    /// <summary>
    /// Makes thumbnails on a background thread: queued paths are handed one by one to the
    /// LoadThumbnail handlers, the path of the first visible element before the others.
    /// </summary>
    public class BackgroundThumbnailLoader
    {
        private readonly LinkedList<string> queue = new LinkedList<string>();
        private readonly object sync = new object();
        private bool paused;
        private bool cancelled;

        public event Action<string> LoadThumbnail;

        public BackgroundThumbnailLoader()
        {
            new Thread(Run) { IsBackground = true, Name = "Thumbnails" }.Start();
        }

        public void LoadThumbnailAsync(string path)
        {
            lock (sync)
            {
                if (!queue.Contains(path))
                    queue.AddLast(path);
                Monitor.Pulse(sync);
            }
        }

        /// <summary>
        /// Stops handing out paths until Resume; the queue is emptied when asked.
        /// </summary>
        public void Pause(bool clearQueue)
        {
            lock (sync)
            {
                paused = true;
                if (clearQueue)
                    queue.Clear();
            }
        }

        public void Resume()
        {
            lock (sync)
            {
                paused = false;
                Monitor.Pulse(sync);
            }
        }

        public void Remove(string path)
        {
            lock (sync)
                queue.Remove(path);
        }

        public void UpdateFirstVisible(string path)
        {
            lock (sync)
            {
                if (queue.Remove(path))
                    queue.AddFirst(path);
            }
        }

        public void Cancel()
        {
            lock (sync)
            {
                cancelled = true;
                queue.Clear();
                Monitor.Pulse(sync);
            }
        }

        private void Run()
        {
            while (true)
            {
                string path;
                lock (sync)
                {
                    while (!cancelled && (paused || queue.Count == 0))
                        Monitor.Wait(sync);
                    if (cancelled)
                        return;
                    path = queue.First.Value;
                    queue.RemoveFirst();
                }

                try
                {
                    LoadThumbnail?.Invoke(path);
                }
                catch (Exception)
                {
                    // A file that cannot be read keeps no thumbnail; the others go on.
                }
            }
        }
    }
}
