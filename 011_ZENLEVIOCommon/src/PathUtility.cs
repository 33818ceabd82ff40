using System;
using System.IO;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Paths relative to a root folder and back; a path on another drive or root stays absolute.
    /// </summary>
    public static class PathUtility
    {
        public static string ToRelative(string path, string root)
        {
            var full = Path.GetFullPath(path);
            var rootFull = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var rootUri = new Uri(rootFull);
            var pathUri = new Uri(full);
            if (rootUri.Scheme != pathUri.Scheme || !string.Equals(Path.GetPathRoot(full), Path.GetPathRoot(rootFull), StringComparison.OrdinalIgnoreCase))
                return full;
            return Uri.UnescapeDataString(rootUri.MakeRelativeUri(pathUri).ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        public static string ToAbsolute(string path, string root)
        {
            return Path.GetFullPath(Path.Combine(root ?? "", path));
        }
    }
}
