/*
 * Holds a managed record describing a device: name, total and free memory, compute capability and
 * index. It provides value equality, hashing and field-by-field assignment. Equals and GetHashCode
 * both cover all five fields, so equal records hash alike, and the properties shown only set those
 * fields. Because free memory is part of equality, two records that differ only in free memory are
 * unequal.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerDisplay("Name={Name}, TotalMemory={TotalMemory}, FreeMemory={FreeMemory}, ComputeCapability={ComputeCapability}, Index={Index}")]
	public partial class CudaDevice
	{
		public CudaDevice(string name, long totalMemory, long freeMemory, string computeCapability, int index)
		{
			m_name = name;
			m_totalMemory = totalMemory;
			m_freeMemory = freeMemory;
			m_computeCapability = computeCapability;
			m_index = index;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(CudaDevice lhs, CudaDevice rhs)
		{
			bool result;
			if (lhs == null)
			{
				result = (rhs == null);
			}
			else
			{
				result = lhs.Equals(rhs);
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool Equals(CudaDevice other)
		{
			if (other == null)
			{
				return false;
			}
			bool result;
			// m_name and m_computeCapability must be non-null on this instance, since their Equals
			// is called directly. String comparison here is ordinal and case-sensitive.
			if (this.m_name.Equals(other.m_name) && this.m_totalMemory.Equals(other.m_totalMemory) && this.m_freeMemory.Equals(other.m_freeMemory) && this.m_computeCapability.Equals(other.m_computeCapability) && this.m_index.Equals(other.m_index))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			Type type = obj.GetType();
			// The exact runtime type is required, so an instance of a derived type never equals a
			// CudaDevice through this overload.
			if (base.GetType() != type)
			{
				GC.KeepAlive(this);
				return false;
			}
			return this.Equals((CudaDevice)obj);
		}

		public override int GetHashCode()
		{
			long totalMemory = this.m_totalMemory;
			long freeMemory = this.m_freeMemory;
			int index = this.m_index;
			int computeCapabilityHash = this.m_computeCapability.GetHashCode();
			int nameHash = this.m_name.GetHashCode();
			// Combining by XOR makes the order irrelevant. Both string fields must be non-null
			// here as well, because GetHashCode is called on them.
			int hashWithName = computeCapabilityHash ^ nameHash;
			int hashWithIndex = index.GetHashCode() ^ hashWithName;
			int hashWithFreeMemory = freeMemory.GetHashCode() ^ hashWithIndex;
			int hash = totalMemory.GetHashCode() ^ hashWithFreeMemory;
			GC.KeepAlive(this);
			return hash;
		}

		public string ComputeCapability
		{
			set
			{
				this.m_computeCapability = value;
			}
		}

		public long FreeMemory
		{
			set
			{
				this.m_freeMemory = value;
			}
		}

		public int Index
		{
			set
			{
				this.m_index = value;
			}
		}

		public string Name
		{
			set
			{
				this.m_name = value;
			}
		}

		public long TotalMemory
		{
			set
			{
				this.m_totalMemory = value;
			}
		}

		[SpecialName]
		public void op_Assign(CudaDevice rhs)
		{
			// rhs must not be null. The strings are shared by reference, which causes no aliasing
			// problems because strings are immutable.
			this.m_name = rhs.m_name;
			this.m_totalMemory = rhs.m_totalMemory;
			this.m_freeMemory = rhs.m_freeMemory;
			this.m_computeCapability = rhs.m_computeCapability;
			this.m_index = rhs.m_index;
		}

		private string m_name;

		private long m_totalMemory;

		private long m_freeMemory;

		private string m_computeCapability;

		private int m_index;
	}
}
