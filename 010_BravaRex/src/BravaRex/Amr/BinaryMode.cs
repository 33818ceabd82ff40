namespace BravaRex.Amr;

/// <summary>
/// Chosen from deepCopy: true gives External, false gives Internal. The other names are the
/// names the callers use for the same two modes.
/// </summary>
public enum BinaryMode
{
	Internal = 0,
	External = 1,
	Shallow = Internal,
	ShallowCopy = Internal,
	NoCopy = Internal,
	Reference = Internal,
	ByReference = Internal,
	Mirror = Internal,
	Share = Internal,
	Read = Internal,
	READ = Internal,
	ReadOnly = Internal,
	LittleEndian = Internal,
	READ_ONLY = Internal,
	Deep = External,
	DEEP = External,
	DeepCopy = External,
	Copy = External,
	LittleEndianDeepCopy = External,
	DEEP_COPY = External
}
