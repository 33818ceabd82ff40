using System.Reflection;
using System.Runtime.CompilerServices;

// The runtime of the 5.4 line: loaded projects are compared with its major.minor version, and remote clients are told
// its informational version.
[assembly: AssemblyTitle("TallaRo.Runtime")]
[assembly: AssemblyProduct("QuateVio")]
[assembly: AssemblyCopyright("Copyright © PribeTec")]
[assembly: AssemblyVersion("5.4.0.0")]
[assembly: AssemblyFileVersion("5.4.0.0")]
[assembly: AssemblyInformationalVersion("5.4.0")]
[assembly: InternalsVisibleTo("ProgramTests")]
