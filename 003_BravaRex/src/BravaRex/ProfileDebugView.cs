/*
 * Serves as the debugger proxy named by Profile's DebuggerTypeProxy attribute, so a debugger shows
 * these properties instead of Profile's own members. Each property reads the matching value from
 * the wrapped Profile at the moment the debugger asks. MaxSize reads the static Profile.MaxSize
 * instead. Items turns the Profile's contents into a plain object array so each element can be
 * expanded on its own.
 */
namespace BravaRex
{
    using System;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

#pragma warning disable 1591

    internal class ProfileDebugView
    {
        private Profile m_viewable;
        public ProfileDebugView(Profile viewable)
        {
            m_viewable = viewable;
        }
        public int Capacity
        {
            get { var ret = m_viewable.Capacity; GC.KeepAlive(this); return ret; }
        }
        public IntPtr Data
        {
            get { var ret = m_viewable.Data; GC.KeepAlive(this); return ret; }
        }
        public bool Empty
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { var ret = m_viewable.Empty; GC.KeepAlive(this); return ret; }
        }
        public object[] Items
        {
            get 
            {
                // ToArray gives a snapshot, and the loop copies it into object[] in the same
                // order; a Profile with 3 elements shows Items[0] to Items[2].
                var arr = m_viewable.ToArray();
                object[] ret;
                {
                    var dest = new object[arr.Length];
                    for (int i = 0;i < arr.Length;i++) {
                        dest[i] = arr[i];
                    }
                    ret = dest;
                }
                GC.KeepAlive(this);
                return ret;
            }
        }
        public int MaxSize
        {
            get { var ret = Profile.MaxSize; GC.KeepAlive(this); return ret; }
        }
        public int Size
        {
            get { var ret = m_viewable.Size; GC.KeepAlive(this); return ret; }
        }
        public float XOffset
        {
            // XOffset on Profile calls AssertDisposed, so viewing a disposed Profile makes this
            // property throw ObjectDisposedException.
            get { var ret = m_viewable.XOffset; GC.KeepAlive(this); return ret; }
        }
        public float XScale
        {
            get { var ret = m_viewable.XScale; GC.KeepAlive(this); return ret; }
        }
    }
}
