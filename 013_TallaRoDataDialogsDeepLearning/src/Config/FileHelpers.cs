using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace TallaRo.Data.Dialogs.DeepLearning.Config
{
    /// <summary>
    /// Content hashes of image files, used to find an image that is already in a model.
    /// </summary>
    internal static class FileHelpers
    {
        public static byte[] ComputeFileHash(string path)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path))
            {
                return sha.ComputeHash(stream);
            }
        }

        public static bool CompareHashes(byte[] first, byte[] second)
        {
            return first != null && second != null && first.SequenceEqual(second);
        }

        public static bool CompareFilesUsingHash(string firstPath, string secondPath)
        {
            return CompareHashes(ComputeFileHash(firstPath), ComputeFileHash(secondPath));
        }
    }
}
