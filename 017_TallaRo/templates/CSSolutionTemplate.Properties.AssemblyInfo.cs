using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("{macronet_application}")]
[assembly: AssemblyProduct("{macronet_application}")]
[assembly: ComVisible(false)]
[assembly: Guid("{macronet_assemblyguid}")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
