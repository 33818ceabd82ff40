/*
 * Presents a native optional slot as an INullable of Region. The first 8 bytes at optional hold a
 * region reference, with zero meaning empty, and obj keeps the managed Region that matches that
 * reference.
 */
#pragma warning disable
using System;
using System.Resources;
using System.Runtime.InteropServices;

namespace BravaRex
{
    internal class NullableRegion : INullable<Region>
    {
        public virtual unsafe bool HasValue
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Any non-zero stored value counts as present.
                int ret = ((*(long*)optional != 0L) ? 1 : 0);
                GC.KeepAlive(this);
                return ret != 0;
            }
        }

        public virtual Region Value
        {
            get
            {
                // Value checks the native slot, not obj, so after Reset() it throws even though
                // obj still refers to the last region.
                if (!HasValue)
                    throw new InvalidOperationException("Cannot get a value from an empty NullableRef");
                return obj;
            }
        }

        public virtual unsafe void Reset(Region newValue)
        {
            if (newValue == null)
            {
                throw new ArgumentNullException("value");
            }
            // Stores the native region reference itself in the slot and keeps the managed obj field
            // in step with it.
            var regionRef = ((NativeRegionHandle)newValue).GetNativeRef();
            *(long*)(optional) = (long)regionRef;
            obj = newValue;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Empties the slot by writing zero; obj is left as it was.
        /// </summary>
        public virtual unsafe void Reset()
        {
            *(long*)(optional) = 0L;
            GC.KeepAlive(this);
        }

        public unsafe NativeInterop.NativeRecord8A* NativeNullable
        {
            get { return optional; }
        }

        private unsafe NativeInterop.NativeRecord8A* optional;
        private Region obj;
    }
}
