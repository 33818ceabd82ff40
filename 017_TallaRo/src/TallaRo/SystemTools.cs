using System;
using System.IO;

namespace TallaRo
{
    /// <summary>File system helpers of the library generator.</summary>
    internal static class SystemTools
    {
        /// <summary>
        /// The path of <paramref name="toPath"/> relative to the folder <paramref name="fromDirectory"/> (which ends
        /// with a separator), with the platform's separators; the full path where the two share no root.
        /// </summary>
        public static string GetRelativePath(string fromDirectory, string toPath)
        {
            var from = new Uri(Path.GetFullPath(fromDirectory));
            var to = new Uri(Path.GetFullPath(toPath));
            if (from.Scheme != to.Scheme)
                return toPath;
            var relative = Uri.UnescapeDataString(from.MakeRelativeUri(to).ToString());
            return relative.Replace('/', Path.DirectorySeparatorChar);
        }
    }
}
