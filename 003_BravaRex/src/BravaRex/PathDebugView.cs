using System;
namespace BravaRex
{
    /// <summary>
    /// Debugger proxy that reads each value through the viewed path.
    /// </summary>
    class PathDebugView
    {
        public PathDebugView(Path viewable)
        {
            m_viewable = viewable;
        }
        public int Capacity
        {
            get
            {
                var v = m_viewable.Capacity;
                GC.KeepAlive(this);
                return v;
            }
        }
        public bool Closed
        {
            get
            {
                var v = m_viewable.Closed;
                GC.KeepAlive(this);
                return v;
            }
        }
        public IntPtr Data
        {
            get
            {
                var v = m_viewable.Data;
                GC.KeepAlive(this);
                return v;
            }
        }
        public bool Empty
        {
            get
            {
                var v = m_viewable.Empty;
                GC.KeepAlive(this);
                return v;
            }
        }
        /// <summary>
        /// Copies the points into an object array so the debugger lists each element.
        /// </summary>
        public object[] Items
        {
            get
            {
                // ToArray reads the whole native array, so this costs one copy per expansion in
                // the debugger.
                Point2D[] items = m_viewable.ToArray();
                object[] array = new object[items.Length];
                for (int i = 0; i < items.Length; i++)
                {
                    array[i] = items[i];
                }
                GC.KeepAlive(this);
                return array;
            }
        }
        public int MaxSize
        {
            get
            {
                // MaxSize is static, so it does not depend on the viewed instance.
                var v = BravaRex.Path.MaxSize;
                GC.KeepAlive(this);
                return v;
            }
        }
        public int Size
        {
            get
            {
                var v = m_viewable.Size;
                GC.KeepAlive(this);
                return v;
            }
        }
        private Path m_viewable;
    }
}
