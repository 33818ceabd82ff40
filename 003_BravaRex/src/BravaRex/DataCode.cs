using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
namespace BravaRex
{
    [DebuggerDisplay("Text={Text}, RowCount={RowCount}, ColumnCount={ColumnCount}, MinModuleSize={MinModuleSize}, MaxModuleSize={MaxModuleSize}")]
    public partial class DataCode : CodeHandleBase
    {
        /// <summary>
        /// The outline path is disposed together with this code on explicit disposal.
        /// </summary>
        private readonly Path m_outline;
        private IReadOnlyList<Point2D> m_grid;
        private IReadOnlyList<Point2D> m_corners;

        public static bool Equals(DataCode lhs, DataCode rhs)
        {
            return (lhs == null) ? rhs == null : lhs.Equals(rhs);
        }
        /// <summary>
        /// Equality is decided natively; throws if either object is disposed, because both native
        /// references are read.
        /// </summary>
        public unsafe bool Equals(DataCode other)
        {
            this.AssertDisposed();
            if (other == null)
            {
                return false;
            }
            bool v = NativeDataCode.equals(this.GetNativeRef(), other.GetNativeRef());
            GC.KeepAlive(this);
            GC.KeepAlive(other);
            GC.KeepAlive(this);
            return v;
        }
        /// <summary>
        /// Different runtime types are unequal without a native call.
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
            DataCode x = (DataCode) (obj);
            return this.Equals(x);
        }
        /// <summary>
        /// An owning source is copied natively; a borrowing source makes this object alias it and
        /// give up ownership of its own pointer.
        /// </summary>
        public unsafe void op_Assign(DataCode rhs)
        {
            this.AssertDisposed();
            if (rhs.IsDataOwner)
            {
                selriren.DataCode * rhs_ptr = rhs.GetNativeRef();
                NativeDataCode.SelrirenDataCode_op_Assign(this.GetNativeRef(), rhs_ptr);
            }
            else
            {
                this.SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
        public void NoOperation()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The finally block disposes the outline even if the base disposal throws.
            if (disposing)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    m_outline?.Dispose();
                }
            }
            else
            {
                // The finalizer does not touch the outline, which may already be finalized.
                base.Dispose(false);
            }
        }
    }
}
