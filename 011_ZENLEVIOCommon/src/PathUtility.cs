using System;
using System.IO;

namespace ZENLEVIO.Common
{
    /// <summary>
    /// Turns paths into paths relative to a folder and back.
    /// </summary>
    public static class PathUtility
    {
        /// <summary>
        /// The path as seen from the root folder, with ".." where it lies outside; a path on
        /// another drive stays absolute.
        /// </summary>
        public static string ToRelative(string path, string root)
        {
            string folder = Path.GetFullPath(root);
            if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                folder += Path.DirectorySeparatorChar;
            Uri relative = new Uri(folder).MakeRelativeUri(new Uri(Path.GetFullPath(path)));
            if (relative.IsAbsoluteUri)
                return path;
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// A relative path taken from the root folder; an absolute one stays as it is.
        /// </summary>
        public static string ToAbsolute(string path, string root)
        {
            return Path.GetFullPath(Path.Combine(root, path));
        }
    }
}
