/*
 * Holds six code-detection settings, including a contrast threshold and a minimum and maximum
 * module size, in a mutable class whose properties are write-only. The constructor and op_Assign
 * set all six fields, while Equals and GetHashCode read all six, so two instances with the same
 * settings compare equal and share a hash. An instance equals only another object of exactly the
 * same runtime type.
 */
using System;

namespace BravaRex
{
// Selriren.NET.CodeDetectionParameters
/// <summary>
/// This structure describes the parameters that control code detection.
/// </summary>
[System.Diagnostics.DebuggerDisplay("AllowRectangularCodes={AllowRectangularCodes}, ContrastThreshold={ContrastThreshold}, " + "MinModuleSize={MinModuleSize}, MaxModuleSize={MaxModuleSize}")]
public partial class CodeDetectionParameters
{

	
	/// <summary>
    /// This structure describes the parameters that control code detection.
    /// </summary>
	public CodeDetectionParameters(CodeDecodeStrategy decodeStrategy, CodeDetectionMethod detectionMethod, bool allowRectangularCodes, int contrastThreshold, float minModuleSize, float maxModuleSize)
	{
		// Nothing is validated, so a minimum module size larger than the maximum, or a negative
		// threshold, is stored as given.
		this.m_decodeStrategy = decodeStrategy;
		this.m_detectionMethod = detectionMethod;
		this.m_allowRectangularCodes = allowRectangularCodes;
		this.m_contrastThreshold = contrastThreshold;
		this.m_minModuleSize = minModuleSize;
		this.m_maxModuleSize = maxModuleSize;
	}

	public static bool Equals(CodeDetectionParameters lhs, CodeDetectionParameters rhs)
	{
		// Two nulls are equal, and a single null is not.
		return lhs == null ? rhs == null : lhs.Equals(rhs);
	}

	public bool Equals(CodeDetectionParameters other)
	{
		if (other == null)
		{
			return false;
		}
		bool result;
		// The module sizes are compared with float.Equals, so a NaN size equals another NaN size,
		// which == would not allow.
		if (this.m_decodeStrategy.Equals(other.m_decodeStrategy) && this.m_detectionMethod.Equals(other.m_detectionMethod) && this.m_allowRectangularCodes.Equals(other.m_allowRectangularCodes) && this.m_contrastThreshold.Equals(other.m_contrastThreshold) && this.m_minModuleSize.Equals(other.m_minModuleSize) && this.m_maxModuleSize.Equals(other.m_maxModuleSize))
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

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		Type type = obj.GetType();
		// A subclass instance is rejected here, which also means the cast below succeeds.
		if (base.GetType() != type)
		{
			return false;
		}
		return this.Equals((CodeDetectionParameters)obj);
	}

	public override int GetHashCode()
	{
		bool allowRectangularCodes = this.m_allowRectangularCodes;
		int contrastThreshold = this.m_contrastThreshold;
		float minModuleSize = this.m_minModuleSize;
		float maxModuleSize = this.m_maxModuleSize;
		int detectionMethodHash = this.m_detectionMethod.GetHashCode();
		int decodeStrategyHash = this.m_decodeStrategy.GetHashCode();
		// Every field feeds the hash, so settings that compare equal produce equal hashes, as
		// Equals requires.
		int hashWithMaxModuleSize = maxModuleSize.GetHashCode() ^ (detectionMethodHash ^ decodeStrategyHash);
		int hashWithMinModuleSize = minModuleSize.GetHashCode() ^ hashWithMaxModuleSize;
		int hashWithContrastThreshold = contrastThreshold.GetHashCode() ^ hashWithMinModuleSize;
		int hash = allowRectangularCodes.GetHashCode() ^ hashWithContrastThreshold;
		GC.KeepAlive(this);
		return hash;
	}

	public CodeDecodeStrategy DecodeStrategy
	{
		set
		{
			this.m_decodeStrategy = value;
		}
	}

	public CodeDetectionMethod DetectionMethod
	{
		set
		{
			this.m_detectionMethod = value;
		}
	}

	public bool AllowRectangularCodes
	{
		set
		{
			this.m_allowRectangularCodes = value;
		}
	}

	public int ContrastThreshold
	{
		set
		{
			this.m_contrastThreshold = value;
		}
	}

	public float MinModuleSize
	{
		set
		{
			this.m_minModuleSize = value;
		}
	}

	public float MaxModuleSize
	{
		set
		{
			this.m_maxModuleSize = value;
		}
	}

	/// <summary>
	/// Overwrites all six fields with rhs's values so that this instance then equals rhs; rhs must
	/// not be null.
	/// </summary>
	public void op_Assign(CodeDetectionParameters rhs)
	{
		this.m_decodeStrategy = rhs.m_decodeStrategy;
		this.m_detectionMethod = rhs.m_detectionMethod;
		this.m_allowRectangularCodes = rhs.m_allowRectangularCodes;
		this.m_contrastThreshold = rhs.m_contrastThreshold;
		this.m_minModuleSize = rhs.m_minModuleSize;
		this.m_maxModuleSize = rhs.m_maxModuleSize;
	}

	private CodeDecodeStrategy m_decodeStrategy;

	private CodeDetectionMethod m_detectionMethod;

	private bool m_allowRectangularCodes;

	private int m_contrastThreshold;

	private float m_minModuleSize;

	private float m_maxModuleSize;
}
}
