/*
 * Sparse image wrapper with cached row and pixel list fields. Its op_Assign mirrors ShapeRegion's:
 * a data-owning source is copied through CopyAssignSparseImage, while a non-owning source makes
 * this wrapper share its pointer without owning it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace BravaRex
{
    [DebuggerDisplay("RowCount={RowCount}, Size={Size}, FrameWidth={FrameWidth}, FrameHeight={FrameHeight}")]
    public partial class SparseImage : NativeImageBase
    {
        private IReadOnlyList<SparseRow> m_rows;
        private IReadOnlyList<SparsePixel> m_pixels;

        [SpecialName]
        public unsafe void op_Assign(SparseImage rhs)
        {
            AssertDisposed();
            if (rhs.IsDataOwner)
            {
                Module1.CopyAssignSparseImage(GetNativeRef(), rhs.GetNativeRef());
            }
            else
            {
                // The pointer is shared, and false is passed as the ownership flag.
                SetPtr(rhs.GetNativePtr(), false);
            }
            GC.KeepAlive(this);
        }
    }
}
