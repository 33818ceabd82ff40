namespace BravaRex.Amr;

/// <summary>
/// Chosen from deepCopy: true gives External, false gives Internal.
/// </summary>
public enum BinaryMode
{
	Internal = 0,
	External = 1
}
