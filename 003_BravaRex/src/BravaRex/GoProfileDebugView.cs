/*
 * Exposes the state of a wrapped GoProfile as plain properties. Each getter forwards one read to
 * the profile and returns it unchanged; MaxSize instead reads the static GoProfile.MaxSize. Items
 * is the one getter that reshapes data: it turns the float array from ToArray into an array of
 * boxed objects. Every getter ends with GC.KeepAlive so that this view stays reachable until its
 * read has finished.
 */
using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
    internal class GoProfileDebugView
    {
        public GoProfileDebugView(GoProfile viewable)
        {
            // Only the reference is stored, so every later read reflects the profile's current
            // state rather than a snapshot.
            m_viewable = viewable;
        }

        public int Capacity
        {
			get
			{
				int result = this.m_viewable.Capacity;
				GC.KeepAlive(this);
				return result;
			}
        }

        public IntPtr Data
        {
			get
			{
				IntPtr result = this.m_viewable.Data;
				GC.KeepAlive(this);
				return result;
			}
        }

        public bool Empty
        {
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = this.m_viewable.Empty;
				GC.KeepAlive(this);
				return result;
			}
        }

        public object[] Items
        {
			get
			{
				float[] values = this.m_viewable.ToArray();
				// Holds one boxed element per float, in the same order; an empty profile yields an
				// empty array.
				object[] array = new object[values.Length];
				for (int i = 0; i < values.Length; i++)
				{
					array[i] = values[i];
				}
				GC.KeepAlive(this);
				return array;
			}
        }

        public int MaxSize
        {
			get
			{
				int result = GoProfile.MaxSize;
				GC.KeepAlive(this);
				return result;
			}
        }

        public int Size
        {
			get
			{
				int result = this.m_viewable.Size;
				GC.KeepAlive(this);
				return result;
			}
        }

        public float XOffset
        {
			get
			{
				float result = this.m_viewable.XOffset;
				GC.KeepAlive(this);
				return result;
			}
        }

        public float XScale
        {
			get
			{
				float result = this.m_viewable.XScale;
				GC.KeepAlive(this);
				return result;
			}
        }

        public float YOffset
        {
			get
			{
				float result = this.m_viewable.YOffset;
				GC.KeepAlive(this);
				return result;
			}
        }

        public float YScale
        {
			get
			{
				float result = this.m_viewable.YScale;
				GC.KeepAlive(this);
				return result;
			}
        }

        private GoProfile m_viewable;
    }
}
