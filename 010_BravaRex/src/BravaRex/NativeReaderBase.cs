/*
 * Abstract base passing a native reader pointer to NativeReaderHandle's constructor.
 */
using atl;

namespace BravaRex;

public abstract class NativeReaderBase : NativeReaderHandle
{
	internal unsafe NativeReaderBase(BinaryReader* own)
		: base(own)
	{
	}
}
