using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace selriren
{
    /// <summary>
    /// The 24-byte size must match the native object; the allocator frees with that same size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size=24)]
    [NativeCppClass]
    public struct Path
    {
        private long data;
        /// <summary>
        /// Releases only the point array inside the path, not the 24-byte block that holds it.
        /// </summary>
        public static unsafe void ReleaseNative(Path * path)
        {
            BravaRex.PathApi.DestroyPointArray((NativeInterop.NativeRecord16D *) path);
        }
    }
}
