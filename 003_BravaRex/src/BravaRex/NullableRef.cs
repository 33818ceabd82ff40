using System;
using System.Runtime.InteropServices;

namespace BravaRex
{
	/// <summary>
	/// An optional reference: a value or none.
	/// </summary>
	public class NullableRef<T> : INullable<T> where T : class
	{
		private T m_value;
		private bool m_hasValue;

		public NullableRef()
		{
		}

		public NullableRef(T value)
		{
			Reset(value);
		}

		public static implicit operator NullableRef<T>(T value)
		{
			return value == null ? new NullableRef<T>() : new NullableRef<T>(value);
		}

		public bool HasValue { [return: MarshalAs(UnmanagedType.U1)] get { return m_hasValue; } }

		public T Value
		{
			get
			{
				if (!m_hasValue)
					throw new InvalidOperationException("Cannot get a value from an empty NullableRef");
				return m_value;
			}
		}

		public virtual void Reset()
		{
			m_value = null;
			m_hasValue = false;
		}

		public virtual void Reset(T newValue)
		{
			m_value = newValue;
			m_hasValue = true;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void op_Assign(NullableRef<T> other)
		{
			if (other != null && other.HasValue)
				Reset(other.Value);
			else
				Reset();
		}

		public override string ToString()
		{
			return m_hasValue ? Convert.ToString(m_value) : "";
		}
	}

	/// <summary>
	/// An optional reference that owns its value: resetting or disposing it disposes the value.
	/// </summary>
	public class SafeNullableRef<T> : NullableRef<T>, IDisposable where T : class, IDisposable
	{
		public SafeNullableRef()
		{
		}

		public SafeNullableRef(T value) : base(value)
		{
		}

		public override void Reset()
		{
			if (HasValue && Value != null)
				Value.Dispose();
			base.Reset();
		}

		public override void Reset(T newValue)
		{
			if (HasValue && Value != null && !ReferenceEquals(Value, newValue))
				Value.Dispose();
			base.Reset(newValue);
		}

		public void Dispose()
		{
			Reset();
		}
	}
}
