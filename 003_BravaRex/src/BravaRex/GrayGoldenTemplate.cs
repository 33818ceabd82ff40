/*
 * Adds typed equality, assignment and disposal to the golden-template wrapper. Equality goes
 * through the native comparison. Assignment copies or shares native data depending on the source's
 * ownership. Disposal releases the native template before the image and region fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	public partial class GrayGoldenTemplate : GoldenTemplateBase
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(GrayGoldenTemplate lhs, GrayGoldenTemplate rhs)
		{
			bool result;
			// Two null references are equal; a null left side with a non-null right side is not.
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
		public unsafe bool Equals(GrayGoldenTemplate other)
		{
			this.AssertDisposed();
			bool result;
			if (other == null)
			{
				result = false;
			}
			else
			{
				selriren.GrayGoldenTemplate* nativeRef = base.GetNativeRef();
				selriren.GrayGoldenTemplate* otherNativeRef = other.GetNativeRef();
				bool equal = Module1.TestGrayGoldenTemplateEqual(nativeRef, otherNativeRef);
				GC.KeepAlive(this);
				GC.KeepAlive(other);
				GC.KeepAlive(this);
				result = equal;
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object obj)
		{
			this.AssertDisposed();
			bool result;
			if (obj == null)
			{
				result = false;
			}
			else
			{
				Type type = obj.GetType();
				// Only the exact same runtime type qualifies, so an instance of a derived type
				// never equals one of this type here.
				if (base.GetType() != type)
				{
					GC.KeepAlive(this);
					result = false;
				}
				else
				{
					result = this.Equals((GrayGoldenTemplate)obj);
				}
			}
			return result;
		}

		[SpecialName]
		public unsafe void op_Assign(GrayGoldenTemplate rhs)
		{
			this.AssertDisposed();
			// An owning source has its native contents copied into this object's template. A
			// non-owning source has its pointer shared without ownership, and SetPtr first frees
			// this object's old template if it owned one.
			if (rhs.IsDataOwner)
			{
				selriren.GrayGoldenTemplate* nativeRef = rhs.GetNativeRef();
				Module1.CopyGrayGoldenTemplate(base.GetNativeRef(), nativeRef);
			}
			else
			{
				base.SetPtr(rhs.GetNativePtr(), false);
			}
			GC.KeepAlive(this);
		}

		public void NoOperation()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// The nested finally blocks run each later release even if an earlier one throws,
				// in this order: native template, edge region, mask, image.
				try
				{
					base.Dispose(true);
				}
				finally
				{
					try
					{
						this.m_goldenImageEdgeRegion?.Dispose();
					}
					finally
					{
						try
						{
							this.m_goldenImageMask?.Dispose();
						}
						finally
						{
							this.m_goldenImage?.Dispose();
						}
					}
				}
				return;
			}
			base.Dispose(false);
		}

		private readonly Image m_goldenImage;

		private readonly Region m_goldenImageMask;

		private readonly Region m_goldenImageEdgeRegion;
	}
}
