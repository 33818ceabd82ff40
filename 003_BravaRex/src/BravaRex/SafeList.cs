using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerTypeProxy(typeof(SafeListDebugView))]
	[DebuggerDisplay("Count = {Count}")]
	public partial class SafeList<T> : IList<T>, IDisposable where T : class, IDisposable
	{
		private List<T> innerList;
		private bool disposed;

		public bool IsDisposed
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return disposed;
			}
		}

		public virtual T this[int index]
		{
			get
			{
				// KeepAlive holds this list reachable until the read ends, so finalization cannot
				// dispose items mid-call.
				T result = innerList[index];
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				// Storing the item already at this slot is a no-op; otherwise the old item is
				// disposed before it is overwritten.
				if (innerList.IndexOf(value, index, 1) != index)
				{
					OnBeforeRemove(index);
					innerList[index] = value;
					GC.KeepAlive(this);
				}
				else
				{
					GC.KeepAlive(this);
				}
			}
		}

		public virtual int Count
		{
			get
			{
				int result = innerList.Count;
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public SafeList()
		{
			innerList = new List<T>();
		}

		public SafeList(IEnumerable<T> collection)
		{
			innerList = new List<T>(collection);
		}

		private void DisposeManaged()
		{
			DisposeInnerResources();
		}

		public virtual void Add(T item)
		{
			innerList.Add(item);
			GC.KeepAlive(this);
		}

		public void AddRange(IEnumerable<T> items)
		{
			innerList.AddRange(items);
			GC.KeepAlive(this);
		}

		public virtual void Clear()
		{
			// Every item is disposed before the list is emptied, so Clear ends the life of all
			// items it held.
			int index = 0;
			if (0 < Count)
			{
				do
				{
					OnBeforeRemove(index);
					index++;
				}
				while (index < Count);
			}
			innerList.Clear();
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Contains(T item)
		{
			bool result = innerList.Contains(item);
			GC.KeepAlive(this);
			return result;
		}

		public virtual void CopyTo(T[] array, int arrayIndex)
		{
			innerList.CopyTo(array, arrayIndex);
			GC.KeepAlive(this);
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			IEnumerator<T> enumerator = innerList.GetEnumerator();
			GC.KeepAlive(this);
			return enumerator;
		}

		public virtual int IndexOf(T item)
		{
			int result = innerList.IndexOf(item);
			GC.KeepAlive(this);
			return result;
		}

		public virtual void Insert(int index, T item)
		{
			innerList.Insert(index, item);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Remove(T item)
		{
			// Uses reference or Equals lookup; only the first match is removed and disposed.
			int index = innerList.IndexOf(item);
			if (index >= 0 && index < Count)
			{
				RemoveAt(index);
				return true;
			}
			return false;
		}

		public virtual void RemoveAt(int index)
		{
			OnBeforeRemove(index);
			innerList.RemoveAt(index);
			GC.KeepAlive(this);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual IEnumerator GetNonGenericEnumerator()
		{
			IEnumerator result = innerList.GetEnumerator();
			GC.KeepAlive(this);
			return result;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetNonGenericEnumerator();
		}

		/// <summary>
		/// Hands items out without disposing them; ownership passes to the caller and the list ends
		/// empty.
		/// </summary>
		public IEnumerable<T> Release()
		{
			IEnumerable<T> result;
			try
			{
				result = new List<T>(innerList);
			}
			finally
			{
				// The list is emptied even if copying fails, so no item stays owned twice.
				innerList.Clear();
			}
			return result;
		}

		/// <summary>
		/// Removes one item without disposing it; the caller now owns it.
		/// </summary>
		public T Release(int index)
		{
			T result = this[index];
			innerList.RemoveAt(index);
			GC.KeepAlive(this);
			return result;
		}

		private void DisposeInnerResources()
		{
			// Disposes every item but leaves them in the list; IsDisposed turns true only after
			// all succeed.
			IEnumerator<T> enumerator = GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					T current = enumerator.Current;
					if (current is IDisposable)
					{
						IDisposable disposable = current;
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			disposed = true;
		}

		private void OnBeforeRemove(int index)
		{
			// A null slot is skipped, so null entries may be removed or cleared safely.
			IDisposable disposable = this[index];
			if (disposable != null)
			{
				disposable.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Both paths dispose the held items; disposing selects only the managed route.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
				return;
			}
			DisposeInnerResources();
		}

		public void Dispose()
		{
			Dispose(true);
			// Items are already disposed here, so finalization is suppressed to avoid a second
			// pass.
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
