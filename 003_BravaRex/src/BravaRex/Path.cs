using System;
using System.Drawing;
using System.Diagnostics;
namespace BravaRex
{
    [DebuggerTypeProxy(typeof(PathDebugView))]
    [DebuggerDisplay("Closed={Closed}, Size={Size}, Capacity={Capacity}, Empty={Empty}, MaxSize={MaxSize}")]
    public partial class Path : PathHandleBase
    {
        /// <summary>
        /// Two nulls compare equal; a null left side with a non-null right side is unequal.
        /// </summary>
        public static bool Equals(Path lhs, Path rhs)
        {
            return (lhs == null) ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Throws ObjectDisposedException when this path is disposed, even when obj is null.
        /// </summary>
        public override bool Equals(Object obj)
        {
            this.AssertDisposed();
            if (obj == null)
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                GC.KeepAlive(this);
                return false;
            }
            Path x = (Path) (obj);
            return this.Equals(x);
        }
        /// <summary>
        /// An owning source has its contents copied natively into this path; a borrowing source is
        /// aliased instead, and this path then stops owning its pointer.
        /// </summary>
        public unsafe void op_Assign(Path rhs)
        {
            this.AssertDisposed();
            if (rhs.IsDataOwner)
            {
                selriren.Path * rhs_ptr = rhs.GetNativeRef();
                PathApi.selriren_Path_op_Assign(this.GetNativeRef(), rhs_ptr);
            }
            else
            {
                // SetPtr frees this path's previous native data first when it owned it.
                this.SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }
}
