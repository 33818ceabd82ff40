using System.IO;
using Microsoft.Win32;

namespace TallaRo
{
    /// <summary>
    /// Finds the deep-learning install folder (the editor, Service/service.exe, Filters/) through
    /// the path the installer leaves in the registry, per user or for the machine. Mono keeps the
    /// registry in files (~/.mono/registry, /etc/mono/registry).
    /// </summary>
    public static class DeepLearningLocator
    {
        public const string RegistryKey = @"Software\TallaRo\DeepLearning";
        public const string RegistryValue = "InstallPath";

        /// <summary>
        /// The install folder, or an empty string when none is registered.
        /// </summary>
        public static string GetPathFromRegistry()
        {
            var path = Registry.GetValue(@"HKEY_CURRENT_USER\" + RegistryKey, RegistryValue, null) as string
                ?? Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + RegistryKey, RegistryValue, null) as string;
            return path ?? string.Empty;
        }

        public static string GetDeepLearningEditorPath()
        {
            return Path.Combine(GetPathFromRegistry(), "DeepLearningEditor.exe");
        }
    }
}
