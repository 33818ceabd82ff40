using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NativeInterop
{

    /// <summary>
    /// Opaque native storage of an optional string value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct NativeBuffer
    {
        /// <summary>
        /// Only the first eight bytes are declared; the explicit size reserves the whole native
        /// layout as opaque space.
        /// </summary>
        private long storage;

        [SpecialName]
        public static unsafe void DestroyNative(NativeBuffer* buffer)
        {
            // Runs the native string destructor in place on the buffer; the buffer memory itself
            // is not freed here.
            NativeModule.DestructString((String*)buffer);
        }
    }
}
