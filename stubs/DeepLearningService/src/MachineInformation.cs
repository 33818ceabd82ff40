// Stand-in for the training service (see Program.cs): what it tells about itself and this machine.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Locomotive.CommunicationProtocol;

namespace DeepLearningService
{
    internal static class MachineInformation
    {
        public static Information Describe()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            var cpu = new CpuInformation { Name = Read("/proc/cpuinfo", "model name") ?? Environment.ProcessorCount + " processors", Platform = Environment.Is64BitOperatingSystem ? "x86_64" : "x86" };
            var information = new Information
            {
                LocomotiveVersion = new LocomotiveVersion
                {
                    BranchVersion = new Locomotive.CommunicationProtocol.Version { Major = (uint)version.Major, Minor = (uint)version.Minor },
                    BranchType = BranchType.Release, RevisionType = RevisionType.Stable, PlatformType = PlatformType.Cpu,
                },
                SystemInformation = new SystemInformation
                {
                    Platform = Environment.OSVersion.Platform.ToString(), System = Environment.OSVersion.VersionString,
                    Bits = Environment.Is64BitProcess ? "64bit" : "32bit", Linkage = "managed",
                    RootDir = AppDomain.CurrentDomain.BaseDirectory, Pid = (uint)Process.GetCurrentProcess().Id,
                    CpuInformation = cpu, MemoryInformation = Memory(),
                },
                DevicesInformation = new DevicesInformation(),
            };
            information.DevicesInformation.AvailableDevices.Add(new DeviceInformation { CpuInformation = cpu });
            return information;
        }

        /// <summary>Memory in megabytes, from /proc/meminfo where there is one.</summary>
        private static MemoryInformation Memory()
        {
            uint Mb(string key) => uint.TryParse(Read("/proc/meminfo", key)?.Split(' ')[0], out var kb) ? kb / 1024 : 0;
            uint total = Mb("MemTotal"), available = Mb("MemAvailable"), free = Mb("MemFree");
            return new MemoryInformation { Total = total, Available = available, Free = free, Used = total - available, UsedPercent = total > 0 ? 100.0 * (total - available) / total : 0 };
        }

        private static string Read(string file, string key)
        {
            if (!File.Exists(file))
                return null;
            return File.ReadLines(file).Where(l => l.StartsWith(key)).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault();
        }
    }
}
