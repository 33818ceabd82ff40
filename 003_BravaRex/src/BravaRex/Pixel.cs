/*
 * Represents a four-component float value, X, Y, Z and W, built from an array, a
 * System.Drawing.Color or four floats, and offers named colour constants. Equality compares the
 * four floats exactly with ==, and GetHashCode XORs their hashes so equal pixels hash alike. The
 * named colours put red, green and blue in X, Y and Z on a 0 to 255 scale with W at 255, the same
 * layout the Color constructor produces.
 */
using System;

using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security;

namespace BravaRex
{
/// <summary>
/// Selriren.NET.Pixel
/// </summary>
[System.Diagnostics.DebuggerDisplay("X={X}, Y={Y}, Z={Z}, W={W}")]
public struct Pixel
{

	
	/// <summary>
    /// Selriren.NET.Pixel
    /// </summary>
	public Pixel(float[] elements) : this()
	{
		if (elements == null)
		{
			throw new ArgumentNullException("elements");
		}
		int count = elements.Length;
		// Accepts 1 to 4 elements, and an empty array or one with 5 or more falls through to the
		// ArgumentException. Chaining to this() has already zeroed every component, so {10, 20}
		// gives X=10, Y=20, Z=0, W=0.
		if (count != 0 && count <= 4)
		{
			this.x = elements[0];
			if (count > 1)
			{
				this.y = elements[1];
			}
			if (count > 2)
			{
				this.z = elements[2];
			}
			if (count == 4)
			{
				this.w = elements[3];
			}
			return;
		}
		throw new ArgumentException("Invalid elements array length. Expected size is between 1 and 4.");
	}

	public Pixel(Color color)
	{
		// Colour channels are bytes, so each component lands in 0 to 255 and W carries alpha;
		// Color.Red becomes (255, 0, 0, 255).
		this.x = color.R;
		this.y = color.G;
		this.z = color.B;
		this.w = color.A;
	}

	public Pixel(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public float X
	{
		get
		{
			return this.x;
		}
		set
		{
			this.x = value;
		}
	}

	public float Y
	{
		get
		{
			return this.y;
		}
		set
		{
			this.y = value;
		}
	}

	public float Z
	{
		get
		{
			return this.z;
		}
		set
		{
			this.z = value;
		}
	}

	public float W
	{
		get
		{
			return this.w;
		}
		set
		{
			this.w = value;
		}
	}

	public static bool operator ==(Pixel lhs, Pixel rhs)
	{
		// Floats are compared exactly, so a NaN component makes a pixel unequal to itself, while 0
		// and -0 count as equal.
		return lhs.x == rhs.x && lhs.y == rhs.y && lhs.z == rhs.z && lhs.w == rhs.w;
	}

	public static bool operator !=(Pixel lhs, Pixel rhs)
	{
		return !(lhs == rhs);
	}

	public override bool Equals(object other)
	{
		if (other != null)
		{
			Type type = other.GetType();
			if (base.GetType() == type)
			{
				// Defers to ==, so it follows the same exact-comparison rules.
				return this == (Pixel)other;
			}
		}
		return false;
	}

	public override int GetHashCode()
	{
		float x = this.x;
		float y = this.y;
		float z = this.z;
		float w = this.w;
		int wHash = w.GetHashCode();
		int zHash = z.GetHashCode();
		// XOR ignores order, so Pixel(1, 2, 0, 0) and Pixel(2, 1, 0, 0) get the same hash yet
		// compare unequal.
		int hashWithZ = wHash ^ zHash;
		int yHash = y.GetHashCode();
		int hashWithY = yHash ^ hashWithZ;
		int xHash = x.GetHashCode();
		return xHash ^ hashWithY;
	}

	public override string ToString()
	{
		// Uses each float's default ToString, so the number format follows the current culture,
		// for example Pixel(X=255, Y=0, Z=0, W=255).
		return string.Concat(new string[]
		{
			"Pixel(X=",
			this.x.ToString(),
			", Y=",
			this.y.ToString(),
			", Z=",
			this.z.ToString(),
			", W=",
			this.w.ToString(),
			")"
		});
	}

	public static Pixel Black
	{
		get
		{
			// Each named colour builds a new value on every call, so changing a returned pixel
			// never affects the constant, and every field is assigned before return as a struct
			// local requires.
			Pixel result;
			result.x = 0f;
			result.y = 0f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Silver
	{
		get
		{
			Pixel result;
			result.x = 192f;
			result.y = 192f;
			result.z = 192f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Gray
	{
		get
		{
			Pixel result;
			result.x = 128f;
			result.y = 128f;
			result.z = 128f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel White
	{
		get
		{
			Pixel result;
			result.x = 255f;
			result.y = 255f;
			result.z = 255f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Maroon
	{
		get
		{
			Pixel result;
			result.x = 128f;
			result.y = 0f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Red
	{
		get
		{
			Pixel result;
			result.x = 255f;
			result.y = 0f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Purple
	{
		get
		{
			Pixel result;
			result.x = 128f;
			result.y = 0f;
			result.z = 128f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Fuchsia
	{
		get
		{
			Pixel result;
			result.x = 255f;
			result.y = 0f;
			result.z = 255f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel DarkGreen
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 128f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Green
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 255f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Olive
	{
		get
		{
			Pixel result;
			result.x = 128f;
			result.y = 128f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Yellow
	{
		get
		{
			Pixel result;
			result.x = 255f;
			result.y = 255f;
			result.z = 0f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Navy
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 0f;
			result.z = 128f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Blue
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 0f;
			result.z = 255f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Teal
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 128f;
			result.z = 128f;
			result.w = 255f;
			return result;
		}
	}

	public static Pixel Aqua
	{
		get
		{
			Pixel result;
			result.x = 0f;
			result.y = 255f;
			result.z = 255f;
			result.w = 255f;
			return result;
		}
	}

	private float x;

	private float y;

	private float z;

	private float w;
}
}
