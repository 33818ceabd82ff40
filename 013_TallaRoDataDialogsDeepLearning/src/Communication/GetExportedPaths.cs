/*
 * Delegate returning two FileInfo values through out parameters, which every implementation must
 * assign.
 */
using System.IO;

namespace TallaRo.Data.Dialogs.DeepLearning.Communication
{
    internal delegate void GetExportedPaths(out FileInfo weaverFile, out FileInfo trainingStateFile);
}
