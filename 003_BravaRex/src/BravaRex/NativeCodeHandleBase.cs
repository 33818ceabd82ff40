using System;
using System.ComponentModel;
namespace BravaRex
{
    /// <summary>
    /// Adds no behaviour; forwards each constructor form to NativeCodeHandle.
    /// </summary>
    public abstract class NativeCodeHandleBase : NativeCodeHandle
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeCodeHandleBase(IntPtr ptr, bool ownData) : base(ptr, ownData)
        {
        }
        internal unsafe NativeCodeHandleBase(selriren.DataCode * own, bool isDataOwner) : base(own, isDataOwner)
        {
        }
        internal unsafe NativeCodeHandleBase(selriren.DataCode * own) : base(own)
        {
        }
    }
}
