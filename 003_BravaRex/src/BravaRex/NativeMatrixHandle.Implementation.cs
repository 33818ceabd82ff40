using System;
using System.ComponentModel;
namespace BravaRex
{
    /// <summary>
    /// Adds no behaviour; forwards each constructor form to NativeMatrixHandle.
    /// </summary>
    public abstract class NativeMatrixHandleBase : NativeMatrixHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeMatrixHandleBase(IntPtr ptr, bool ownData) : base(ptr, ownData)
        {
        }
        internal unsafe NativeMatrixHandleBase(selriren.DataMatrixCodeParams * own, bool isDataOwner) : base(own, isDataOwner)
        {
        }
        internal unsafe NativeMatrixHandleBase(selriren.DataMatrixCodeParams * own) : base(own)
        {
        }
    }
}
