using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZENLEVIO.Common.Source
{
    public static class RemoteControlConsts
    {
        /// <summary>
        /// Starts every discovery datagram, so that others on the port are not taken for requests.
        /// </summary>
        public const int BroadcastMagicNumber = 0x52454D43;
    }

    /// <summary>
    /// A file as the remote control lists and uploads it.
    /// </summary>
    public class MyFileInfo
    {
        public string Name { get; }
        public long Size { get; }
        public DateTime LastWriteTime { get; }

        public MyFileInfo(string name, long size, DateTime lastWriteTime)
        {
            Name = name;
            Size = size;
            LastWriteTime = lastWriteTime;
        }
    }

    /// <summary>
    /// The folders and files of one directory.
    /// </summary>
    public class DirectoryFileList
    {
        public List<string> Directories { get; } = new List<string>();
        public List<MyFileInfo> Files { get; } = new List<MyFileInfo>();
    }

    /// <summary>
    /// The file operations the remote control performs on this computer. Errors are returned as
    /// text, empty when there is none.
    /// </summary>
    public static class LocalComputerDataProvider
    {
        /// <summary>
        /// An empty name means the working directory; a relative one is taken from there.
        /// </summary>
        public static string DirNameToValidPath(string path, string workingDirectory)
        {
            return Path.GetFullPath(string.IsNullOrEmpty(path) ? workingDirectory : Path.Combine(workingDirectory, path));
        }

        /// <summary>
        /// The subfolders and the files with one of the extensions (".avproj", "avproj" or
        /// "*.avproj"; all files when none is given); nothing when the directory does not exist.
        /// </summary>
        public static DirectoryFileList ListItems(string path, string[] extensions)
        {
            var list = new DirectoryFileList();
            var dir = new DirectoryInfo(path);
            if (!dir.Exists)
                return list;
            list.Directories.AddRange(dir.GetDirectories().Select(d => d.Name).OrderBy(n => n));
            list.Files.AddRange(dir.GetFiles()
                .Where(f => extensions.Length == 0 || extensions.Any(e => string.Equals(f.Extension, "." + e.TrimStart('*', '.'), StringComparison.OrdinalIgnoreCase)))
                .OrderBy(f => f.Name)
                .Select(f => new MyFileInfo(f.Name, f.Length, f.LastWriteTimeUtc)));
            return list;
        }

        public static string RemoveFiles(string path, List<string> files)
        {
            try
            {
                foreach (string file in files)
                    File.Delete(Path.Combine(path, file));
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static string UploadSingleFile(string directory, MyFileInfo info, ArraySegment<byte> data)
        {
            try
            {
                string file = Path.Combine(directory, Path.GetFileName(info.Name));
                using (var stream = new FileStream(file, FileMode.Create))
                    stream.Write(data.Array, data.Offset, data.Count);
                File.SetLastWriteTimeUtc(file, info.LastWriteTime);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
