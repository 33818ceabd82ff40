/*
 * Provides the wire framing used with the server over a blocking socket. An int is 4 raw bytes in
 * machine byte order. Text is UTF-8 ended by a separator. An image is PNG bytes preceded by their
 * int length. ReadString only peeks ahead and consumes exactly through the separator, so any
 * binary chunk that follows the text stays on the socket for ReceiveChunk or ReadInt.
 */
using BravaRex;
using BravaRexKit;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    public static class SocketHelpers
    {
        /// <summary>
        /// Reads 'int' from given socket. Warning: Socket cannot be nonblocking.
        /// </summary>
        public static int ReadInt(Socket socket)
        {
            byte[] buffer = new byte[sizeof(int)];

            for (int received = 0; received < buffer.Length; )
            {
                // Receive may return fewer bytes than asked, so the loop keeps filling the rest of
                // the 4-byte buffer. A return of 0 means the peer closed the connection.
                int count = socket.Receive(buffer, received, buffer.Length - received, SocketFlags.None);
                if (count == 0)
                {
                    throw new EndOfStreamException("Connection closed before int was received.");
                }
                received += count;
            }
            // Uses the machine's byte order, so both ends must agree on it. SendImage writes its
            // length the same way.
            return BitConverter.ToInt32(buffer, 0);
        }

        public static string ReadString(Socket socket, int timeLimitSeconds, string separator = "\r\n\r\n")
        {
            byte[] separatorAsBytes = Encoding.UTF8.GetBytes(separator);

            byte[] answer = new byte[65536];
            int received = 0;
            bool foundTerminator = false;

            var watch = new Stopwatch();
            watch.Start();

            while (!foundTerminator)
            {
                if (socket.Available > 0)
                {
                    // Keeps at least 64 KiB free, so the peek below always fits. Starting at 65536
                    // with 0 received, nothing grows. After 100 bytes only 65436 are free, so the
                    // buffer doubles to 131072.
                    if (answer.Length - received < 65536)
                    {
                        Array.Resize(ref answer, answer.Length * 2);
                    }

                    // Peeks without consuming, so bytes after the separator stay queued on the
                    // socket.
                    int peekedCount = socket.Receive(answer, received, 65536, SocketFlags.Peek);
                    // Searches the whole buffer from its start, not just the new bytes, so a
                    // separator split across two reads is still found.
                    int index = FindBytesInBytes(answer, received + peekedCount, separatorAsBytes);
                    int howMuchToRead = peekedCount;
                    if (index != -1)
                    {
                        // index is an absolute position. With 10 bytes received, the separator at
                        // 12 and a separator length of 4, this reads 6 bytes, which covers
                        // positions 10 to 15 and ends exactly after the separator.
                        howMuchToRead = index - received + separatorAsBytes.Length;
                        foundTerminator = true;
                    }

                    peekedCount = socket.Receive(answer, received, howMuchToRead, SocketFlags.None);
                    received += peekedCount;
                }
                else if (socket.Poll(1000000, SelectMode.SelectRead) && socket.Available == 0)
                {
                    throw new TimeoutException("Timeout. Socket waits too long.");
                }

                // The limit is checked only once per pass, so the real wait can run up to about a
                // second past it.
                if (watch.Elapsed.TotalSeconds > timeLimitSeconds)
                {
                    throw new TimeoutException("Timeout. Exceeded time of waiting for text.");
                }
            }

            // The returned text still ends with the separator.
            return Encoding.UTF8.GetString(answer, 0, received);
        }

        /// <summary>
        /// Adds the same separator that ReadString on the other side waits for.
        /// </summary>
        public static void SendText(Socket client, string cmd, string separator = "\r\n\r\n")
        {
            byte[] receivedData = Encoding.UTF8.GetBytes(cmd + separator);
            client.Send(receivedData);
        }

        /// <summary>
        /// https://stackoverflow.com/questions/283456/byte-array-pattern-search
        /// </summary>
        private static int FindBytesInBytes(byte[] haystack, int count, byte[] needle)
        {
            for (int i = 0; i <= count - needle.Length; ++i)
            {
                int j = 0;
                for (; j < needle.Length; ++j)
                {
                    if (haystack[i + j] != needle[j])
                    {
                        break;
                    }
                }

                if (j == needle.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        public static Image ReceiveChunk(Socket socket)
        {
            // The 4-byte length prefix written by SendImage on the sending side.
            int length = ReadInt(socket);
            if (length < 0)
            {
                throw new InvalidDataException("Invalid chunk length received.");
            }

            byte[] buffer;
            // Reads in pieces of at most 64 KiB. With a length of 0 the loop never runs and an
            // empty buffer goes to the loader.
            byte[] part = new byte[Math.Min(length, 65536)];
            Stopwatch watch = Stopwatch.StartNew();
            using (var stream = new MemoryStream())
            {
                while (stream.Length < length)
                {
                    int toRead = (int)Math.Min(part.Length, length - stream.Length);
                    int count = socket.Receive(part, 0, toRead, SocketFlags.None);
                    if (count == 0)
                    {
                        throw new EndOfStreamException("Connection closed before chunk was received.");
                    }
                    stream.Write(part, 0, count);
                    // The one-minute limit is checked only after a Receive returns, so a Receive
                    // that blocks is not cut short by it.
                    if (watch.Elapsed.TotalMinutes > 1)
                    {
                        throw new TimeoutException("Timeout. To long waiting for chunk.");
                    }
                }
                buffer = stream.ToArray();
            }

            Image result = new Image();
            unsafe
            {
                // Pins the array so its address stays fixed during the native call. For an empty
                // array the language gives a null pointer.
                fixed (byte* pImg = buffer)
                {
                    SELRIREN.LoadImageFromArray((IntPtr)pImg, buffer.Length, false, result);
                }
            }

            return result;
        }

        internal static void SendImage(Socket socket, Image preprocessedImage)
        {
            var buffer = new List<byte>();
            // Encodes as PNG and then sends the byte count ahead of the bytes, which is the
            // framing ReceiveChunk expects.
            SELRIREN.SaveImageToArray(preprocessedImage, ImageFileFormat.PNG, buffer);

            var bytes = BitConverter.GetBytes(buffer.Count);
            socket.Send(bytes);
            socket.Send(buffer.ToArray());
        }
    }
}
