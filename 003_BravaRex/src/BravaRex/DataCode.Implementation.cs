using System;
namespace BravaRex
{
    public abstract class CodeHandleBase : NativeCodeHandleBase
    {
        internal unsafe CodeHandleBase(selriren.DataCode * native) : base(native)
        {
        }
        /// <summary>
        /// Accepts any native code handle, not only the same type; two null pointers count as
        /// equal, and one null against a non-null is unequal.
        /// </summary>
        public override unsafe bool Equals(Object other)
        {
            this.AssertDisposed();
            if (other == null)
            {
                return false;
            }
            NativeCodeHandle otherHandle = other as NativeCodeHandle;
            if (otherHandle == null)
            {
                return false;
            }
            // Reads both pointers, so a disposed other handle throws here.
            selriren.DataCode * thisNative = this.GetNativePtr();
            selriren.DataCode * otherNative = otherHandle.GetNativePtr();
            if (thisNative == null && otherNative == null)
            {
                GC.KeepAlive(this);
                return true;
            }
            if (thisNative != null && otherNative != null)
            {
                selriren.DataCode * this_ref = this.GetNativeRef();
                selriren.DataCode * other_ref = otherHandle.GetNativeRef();
                bool t = NativeDataCode.equals(this_ref, other_ref);
                GC.KeepAlive(this);
                return t;
            }
            GC.KeepAlive(this);
            return false;
        }
        /// <summary>
        /// The hash uses only the runtime type, so equal values always hash alike, at the cost of
        /// many collisions.
        /// </summary>
        public override int GetHashCode()
        {
            this.AssertDisposed();
            int v = GetType().GetHashCode();
            GC.KeepAlive(this);
            return v;
        }
    }
}
