using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Visual Studio 2017+ installations, as listed by the installer's vswhere.exe in its XML format; none where it is absent.
    /// </summary>
    public static class VSWhere
    {
        [XmlRoot("instances")]
        public class InstanceList
        {
            [XmlElement("instance")]
            public List<VSInstance> Instances { get; set; } = new List<VSInstance>();
        }

        public static string ExecutablePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Microsoft Visual Studio", "Installer", "vswhere.exe");

        static List<VSInstance> installations;

        public static IEnumerable<VSInstance> Installations => installations ?? (installations = Read());

        static List<VSInstance> Read()
        {
            if (string.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)) || !File.Exists(ExecutablePath))
                return new List<VSInstance>();
            var start = new ProcessStartInfo(ExecutablePath, "-all -prerelease -products * -format xml") { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true };
            using (var process = Process.Start(start))
            {
                var list = (InstanceList)new XmlSerializer(typeof(InstanceList)).Deserialize(process.StandardOutput);
                process.WaitForExit();
                return list.Instances;
            }
        }
    }
}
