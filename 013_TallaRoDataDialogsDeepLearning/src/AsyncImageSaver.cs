/*
 * Writes images to their paths on a background thread so callers need not wait for each write.
 * EnqueImage wraps an image and a path in a pair, queues it and signals the worker. DoWork drains
 * the queue, saving and then disposing each pair. Dispose waits until the queue is empty, cancels
 * the token and joins the worker. Every save holds the file lock from DirectoryBasedConfig, and an
 * exception that ends the worker is kept in ExceptionMessage.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRexKit;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class AsyncImageSaver : IDisposable
    {

        ConcurrentQueue<ImagePathPair> queue = new ConcurrentQueue<ImagePathPair>();
        /// <summary>
        /// Set on each enqueue to wake the worker; one wait consumes the signal, and the worker
        /// then drains everything queued so far.
        /// </summary>
        AutoResetEvent isEmpty = new AutoResetEvent(false);
        Thread worker;
        CancellationTokenSource cts;

        public bool IsDisposed
        {
            get; private set;
        }

        /// <summary>
        /// Message of the exception that ended the worker, or null if there was none; after such an
        /// exception the worker saves nothing more.
        /// </summary>
        public string ExceptionMessage { get; private set; }
        /// <summary>
        /// Owns its image: Dispose releases it after the save, so a caller must not use an image
        /// once it has been enqueued.
        /// </summary>
        private class ImagePathPair : IDisposable
        {
            public string Path { get; set; }

            public BravaRex.Image Image { get; set; }

            public ImagePathPair(BravaRex.Image image, string path)
            {
                Image = image;
                Path = path;
            }

            public void Dispose()
            {
                Image.Dispose();
            }

            public void Save()
            {
                lock (DirectoryBasedConfig.FileLocker)
                {
                    SELRIREN.SaveImage(Image, Path);
                }
            }
        }

        public AsyncImageSaver()
        {
            cts = new CancellationTokenSource();
            worker = new Thread(DoWork);
            worker.Start(cts.Token);
        }

        private void WaitForAllImagesToSave()
        {
            // The IsAlive check stops this wait from spinning forever when the worker has already
            // ended on an exception.
            while (!queue.IsEmpty && worker.IsAlive)
            {
                Thread.Sleep(20);
            }

            // Cancellation comes only after the queue is empty, so the item being saved still
            // finishes; the worker sees the token within about 50 ms, and Join waits for that.
            cts.Cancel();
            while (!worker.Join(50))
            {
                Thread.Sleep(20);
            }
        }

        public void EnqueImage(BravaRex.Image image, string path)
        {
            ImagePathPair p = new ImagePathPair(image, path);
            // When 11 or more pairs are pending, the caller saves and disposes this one itself,
            // which slows the producer instead of letting the queue grow.
            if (queue.Count > 10)
            {
                p.Save();
                p.Dispose();
            }
            else
            {
                queue.Enqueue(p);
                isEmpty.Set();
            }
        }

        private void DoWork(object o)
        {
            CancellationToken token = (CancellationToken)o;
            try
            {
                while (true)
                {
                    // The 50 ms timeout lets the loop notice cancellation even when nothing is
                    // ever enqueued.
                    if (isEmpty.WaitOne(50))
                    {
                        while (queue.TryDequeue(out var result))
                        {
                            if (token.IsCancellationRequested)
                            {
                                return;
                            }

                            result.Save();
                            result.Dispose();
                        }
                    }

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                ExceptionMessage = e.Message;
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            WaitForAllImagesToSave();
            IsDisposed = true;
        }
    }
}
