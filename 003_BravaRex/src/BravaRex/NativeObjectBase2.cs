using System;
using System.ComponentModel;
namespace BravaRex
{
    /// <summary>
    /// Forwards every constructor form unchanged to NativeObject3.
    /// </summary>
    public abstract class NativeObjectBase2 : NativeObject3
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public NativeObjectBase2(IntPtr ptr, bool ownData) : base(ptr, ownData)
        {
        }
        internal unsafe NativeObjectBase2(selriren.Path * own, bool isDataOwner) : base(own, isDataOwner)
        {
        }
        internal unsafe NativeObjectBase2(selriren.Path * own) : base(own)
        {
        }
    }
    /// <summary>
    /// All instances of one runtime type share a hash code, so hashing stays consistent with native
    /// equality without reading native data.
    /// </summary>
    public abstract class PathHandleBase : NativeObjectBase2
    {
        public override int GetHashCode()
        {
            this.AssertDisposed();
            int v = GetType().GetHashCode();
            GC.KeepAlive(this);
            return v;
        }
        internal unsafe PathHandleBase(selriren.Path * native) : base(native)
        {
        }
    }
}
