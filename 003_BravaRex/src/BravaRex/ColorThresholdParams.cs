/*
 * Holds a colour-threshold setting as plain managed values: an RGB Pixel plus three floats for
 * chroma amount, maximum difference and hysteresis. Equality and hashing both use all four fields,
 * so two instances built with the same arguments compare equal and hash alike. op_Assign copies
 * all four fields from another instance, and the properties shown only set those same fields.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravaRex
{
	[DebuggerDisplay("ChromaAmount={ChromaAmount}, MaxDifference={MaxDifference}, Hysteresis={Hysteresis}")]
	public partial class ColorThresholdParams
	{
		public ColorThresholdParams(Pixel rgbColor, float chromaAmount, float maxDifference, float hysteresis)
		{
			m_rgbColor = rgbColor;
			m_chromaAmount = chromaAmount;
			m_maxDifference = maxDifference;
			m_hysteresis = hysteresis;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool Equals(ColorThresholdParams lhs, ColorThresholdParams rhs)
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
		public bool Equals(ColorThresholdParams other)
		{
			if (other == null)
			{
				return false;
			}
			bool result;
			// The floats compare with float.Equals, so two NaN values count as equal here, unlike
			// with the == operator.
			if (this.m_rgbColor.Equals(other.m_rgbColor) && this.m_chromaAmount.Equals(other.m_chromaAmount) && this.m_maxDifference.Equals(other.m_maxDifference) && this.m_hysteresis.Equals(other.m_hysteresis))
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
			// Requires the exact runtime type, so an instance of a derived type never equals a
			// ColorThresholdParams through this overload.
			if (base.GetType() != type)
			{
				return false;
			}
			return this.Equals((ColorThresholdParams)obj);
		}

		public override int GetHashCode()
		{
			float chromaAmount = this.m_chromaAmount;
			float maxDifference = this.m_maxDifference;
			float hysteresis = this.m_hysteresis;
			int rgbColorHash = this.m_rgbColor.GetHashCode();
			// XOR makes the order of combination irrelevant and lets equal values cancel. If
			// hysteresis and chroma amount hold the same value, their hashes cancel, and the
			// result is just the RGB hash XOR the max-difference hash.
			int hashWithHysteresis = hysteresis.GetHashCode() ^ rgbColorHash;
			int hashWithMaxDifference = maxDifference.GetHashCode() ^ hashWithHysteresis;
			int hash = chromaAmount.GetHashCode() ^ hashWithMaxDifference;
			GC.KeepAlive(this);
			return hash;
		}

		public float ChromaAmount
		{
			set
			{
				this.m_chromaAmount = value;
			}
		}

		public float Hysteresis
		{
			set
			{
				this.m_hysteresis = value;
			}
		}

		public float MaxDifference
		{
			set
			{
				this.m_maxDifference = value;
			}
		}

		public Pixel RgbColor
		{
			set
			{
				this.m_rgbColor = value;
			}
		}

		[SpecialName]
		public void op_Assign(ColorThresholdParams rhs)
		{
			// rhs must not be null, because its fields are read directly.
			this.m_rgbColor = rhs.m_rgbColor;
			this.m_chromaAmount = rhs.m_chromaAmount;
			this.m_maxDifference = rhs.m_maxDifference;
			this.m_hysteresis = rhs.m_hysteresis;
		}

		private Pixel m_rgbColor;

		private float m_chromaAmount;

		private float m_maxDifference;

		private float m_hysteresis;
	}
}
