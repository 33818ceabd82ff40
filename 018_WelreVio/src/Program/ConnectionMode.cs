/*
 * Describes how data travels over one connection as a single ModeFlags bit set: array kind,
 * nillability, Conversion and state bits. The constructor rejects contradictory combinations
 * through checkFlagsValid, while the Invalid bit marks a mode that most accessors refuse through
 * ensureIsValid, so callers test IsValid first. Combine and CombineInputToInstanceMode merge
 * modes, resolving or rejecting conflicts. GetArrayItemMode, ToDataTypePattern and ExpandDataType
 * translate the flags into item modes or type shapes, and FormatFlagMode renders them as
 * translated text. Equality and hashing use the flag value alone.
 */
using System;
using System.Diagnostics;
using System.Linq;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
	[DebuggerDisplay("{modeFlags} ({GetType().Name, nq})")]
	public struct ConnectionMode
	{
		#region Public interface data

		/// <summary>
		/// Single-bit values meant to be combined. StateFlags is a mask, not a mode: 15232 is
		/// 128+256+512+2048+4096+8192, that is Diagnostic, Disabled, Invalid, OnlineOnly,
		/// OfflineOnly and Unready, without ConditionalBySection.
		/// </summary>
		[Flags]
		public enum ModeFlags
		{
			Normal = 0,
			ArrayPure = 1,
			Singleton = 2,
			Conditional = 4,
			Optional = 8,
			Conversion = 16,
			ArrayWithConditionals = 32,
			ArrayWithOptionals = 64,
			Diagnostic = 128,
			Disabled = 256,
			Invalid = 512,
			ConditionalBySection = 1024,
			OnlineOnly = 2048,
			OfflineOnly = 4096,
			Unready = 8192,
			StateFlags = 15232,
		}

		#endregion
		#region Internal (private) data

		/// <summary>
		/// The only state; default(ConnectionMode) holds 0 and therefore equals Normal.
		/// </summary>
		private ModeFlags modeFlags;

		#endregion
		#region Constructors

		public ConnectionMode(ModeFlags flags)
		{
			if(!checkFlagsValid(flags))
			{
				throw new ArgumentException("Connection mode flags are not valid");
			}
			modeFlags = flags;
		}

		#endregion
		#region Internal (private) methods

		/// <summary>
		/// At most one of ArrayPure, ArrayWithConditionals and ArrayWithOptionals may be set, none
		/// of them together with Singleton, and never Conditional with Optional. The Invalid bit
		/// and the state bits are not examined here.
		/// </summary>
		private static bool checkFlagsValid(ModeFlags flags)
		{
			// Array and singleton must not be marked together
			if( ((flags & ModeFlags.ArrayPure) != 0 ||
				 (flags & ModeFlags.ArrayWithConditionals) != 0 ||
				 (flags & ModeFlags.ArrayWithOptionals) != 0) &&
				 (flags & ModeFlags.Singleton) != 0)
			{
				return false;
			}

			// Pure arrays must not be marked as bring conditional
			if( (flags & ModeFlags.ArrayPure) != 0 &&
				(flags & ModeFlags.ArrayWithConditionals) != 0)
			{
				return false;
			}
			if( (flags & ModeFlags.ArrayPure) != 0 &&
				(flags & ModeFlags.ArrayWithOptionals) != 0)
			{
				return false;
			}

			// Conditional arrays and optional arrays are mutally exclusive
			if( (flags & ModeFlags.ArrayWithConditionals) != 0 &&
				(flags & ModeFlags.ArrayWithOptionals) != 0)
			{
				return false;
			}

			// Conditional and optional modifiers are mutually exclusive
			if( (flags & ModeFlags.Conditional) != 0 &&
				(flags & ModeFlags.Optional) != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Called by every property except IsValid and by most methods, so reading them on an
		/// Invalid mode throws InvalidOperationException.
		/// </summary>
		private void ensureIsValid()
		{
			if((modeFlags & ModeFlags.Invalid) != 0)
			{
				throw new InvalidOperationException("Mode description is invalid.");
			}
		}

		#endregion
		#region Public interface

		#region Properties

		public bool IsValid { get { return (modeFlags & ModeFlags.Invalid) == 0; } }

		/// <summary>
		/// Compares the whole value, so a Normal connection carrying any extra bit such as
		/// Diagnostic is not normal.
		/// </summary>
		public bool IsNormal { get { ensureIsValid(); return modeFlags == ModeFlags.Normal; } }

		public bool IsArrayPure { get { ensureIsValid(); return (modeFlags & ModeFlags.ArrayPure) != 0; } }

		public bool IsArrayWithConditionals { get { ensureIsValid(); return (modeFlags & ModeFlags.ArrayWithConditionals) != 0; } }

		public bool IsArrayWithOptionals { get { ensureIsValid(); return (modeFlags & ModeFlags.ArrayWithOptionals) != 0; } }

		/// <summary>
		/// True for any of the three array kinds; GetArrayItemMode relies on it to return non-array
		/// modes untouched.
		/// </summary>
		public bool IsAnyArray { get {
				ensureIsValid();
				return (modeFlags & ModeFlags.ArrayPure) != 0 ||
					   (modeFlags & ModeFlags.ArrayWithConditionals) != 0 ||
					   (modeFlags & ModeFlags.ArrayWithOptionals) != 0;
			} }

		public bool IsSingleton { get { ensureIsValid(); return (modeFlags & ModeFlags.Singleton) != 0; } }

		public bool IsConditionalOrOptional { get { ensureIsValid(); return (modeFlags & (ModeFlags.Conditional | ModeFlags.Optional)) != 0; } }

		public bool IsConditional { get { ensureIsValid(); return (modeFlags & ModeFlags.Conditional) != 0; } }

		public bool IsOptional { get { ensureIsValid(); return (modeFlags & ModeFlags.Optional) != 0; } }

		public bool IsConversion { get { ensureIsValid(); return (modeFlags & ModeFlags.Conversion) != 0; } }

		public bool IsDiagnostic { get { ensureIsValid(); return (modeFlags & ModeFlags.Diagnostic) != 0; } }

		public bool IsDisabled { get { ensureIsValid(); return (modeFlags & ModeFlags.Disabled) != 0; } }

		public bool IsConditionalBySection { get { ensureIsValid(); return (modeFlags & ModeFlags.ConditionalBySection) != 0; } }

		public bool IsOnlineOnly { get { ensureIsValid(); return (modeFlags & ModeFlags.OnlineOnly) != 0; } }

		public bool IsOfflineOnly { get { ensureIsValid(); return (modeFlags & ModeFlags.OfflineOnly) != 0; } }

		public bool IsUnready { get { ensureIsValid(); return (modeFlags & ModeFlags.Unready) != 0; } }

		#endregion

		#region Flag manipulation

		/// <summary>
		/// Adds bits without validation; since ConnectionMode is a struct, only this copy changes.
		/// </summary>
		public void SetFlags(ModeFlags flags)
		{
			ensureIsValid();
			modeFlags |= flags;
		}

		public void ResetFlags(ModeFlags flags)
		{
			ensureIsValid();
			modeFlags &= ~flags;
		}

		/// <summary>
		/// Needed after SetFlags or ResetFlags, which can reach combinations the constructor would
		/// reject.
		/// </summary>
		public bool ValidateFlagsState()
		{
			return checkFlagsValid(modeFlags);
		}

		#endregion

		#region Mode manipulation

		public ModeFlags GetFlags()
		{
			ensureIsValid();
			return modeFlags;
		}

		public ModeFlags GetConditionalFlags()
		{
			ensureIsValid();
			return modeFlags & (ModeFlags.Conditional | ModeFlags.Optional);
		}

		public ModeFlags GetArrayModeFlags()
		{
			ensureIsValid();
			return modeFlags & (ModeFlags.ArrayPure | ModeFlags.ArrayWithConditionals | ModeFlags.ArrayWithOptionals);
		}

		/// <summary>
		/// Returns the mode seen by one array item: array kind and outer nillability are removed
		/// and the item nillability becomes the outer one. Example:
		/// ArrayWithConditionals|Optional|Conversion gives Conversion|Conditional, with the outer
		/// Optional dropped.
		/// </summary>
		public ConnectionMode GetArrayItemMode()
		{
			ensureIsValid();
			if(!IsAnyArray)
			{
				return this;
			}

			// Reset array type and nillability flags
			var newFlags = modeFlags & ~(ModeFlags.ArrayPure | ModeFlags.Conditional | ModeFlags.Optional | ModeFlags.ArrayWithConditionals | ModeFlags.ArrayWithOptionals);

			// Set item nillability flag if the array is flagged with array item nillability
			if(IsArrayWithConditionals)
			{
				newFlags |= ModeFlags.Conditional;
			}
			else if(IsArrayWithOptionals)
			{
				newFlags |= ModeFlags.Optional;
			}

			// Return new mode object
			return new ConnectionMode(newFlags);
		}

		#endregion

		#region String representation

		public override string ToString()
		{
			if(!IsValid)
			{
				return ModeFlags.Invalid.ToString();
			}
			if(IsNormal)
			{
				return ModeFlags.Normal.ToString();
			}
			return FormatFlagMode(modeFlags);
		}

		/// <summary>
		/// Builds wrappers from the inside out, item nillability, then the array level, then outer
		/// nillability, the same order ExpandDataType uses. Throws on an Invalid mode through the
		/// property getters.
		/// </summary>
		public DataTypePattern ToDataTypePattern()
		{
			var pattern = new DataTypePattern();

			if(IsArrayWithConditionals)
			{
				pattern = pattern
					.Append(DataTypePatternSegment.Conditional)
					.Append(DataTypePatternSegment.Array);
			}
			else if(IsArrayWithOptionals)
			{
				pattern = pattern
					.Append(DataTypePatternSegment.Optional)
					.Append(DataTypePatternSegment.Array);
			}
			else if(IsArrayPure)
			{
				pattern = pattern
					.Append(DataTypePatternSegment.Array);
			}

			if(IsConditional)
			{
				pattern = pattern
					.Append(DataTypePatternSegment.Conditional);
			}
			else if(IsOptional)
			{
				pattern = pattern
					.Append(DataTypePatternSegment.Optional);
			}

			return pattern;
		}

		/// <summary>
		/// State bits are gathered into a translated, comma-separated suffix in parentheses; the
		/// remaining bits are matched against known shapes. Example:
		/// Singleton|Conditional|Diagnostic yields the Conditional Singleton text followed by the
		/// Diagnostic suffix. An unlisted shape, such as Optional|Conversion or anything with
		/// ConditionalBySection, falls back to the enum names and loses the suffix.
		/// </summary>
		public static string FormatFlagMode(ModeFlags baseFlags)
		{
			var flags = baseFlags;

			var result = "";
			var stateFlags = new ModeFlags[]{ModeFlags.Diagnostic, ModeFlags.Disabled, ModeFlags.OnlineOnly, ModeFlags.OfflineOnly, ModeFlags.Unready};
			foreach(var flag in stateFlags)
			{
				if((flags & flag) == 0)
				{
					continue;
				}
				if(result.Length > 0)
				{
					result += ", ";
				}
				switch(flag)
				{
					case ModeFlags.Diagnostic:
						result += Translator.TrContext("Diagnostic", "Diagnostic connection");
						break;
					case ModeFlags.Disabled:
						result += Translator.TrContext("Disabled", "Disabled connection");
						break;
					case ModeFlags.OnlineOnly:
						result += Translator.TrContext("Online only", "Connection");
						break;
					case ModeFlags.OfflineOnly:
						result += Translator.TrContext("Offline only", "Connection");
						break;
					case ModeFlags.Unready:
						result += Translator.TrContext("Unready", "Connection");
						break;
					default:
						result += flag.ToString();
						break;
				}
			}
			// State bits are cleared so the equality tests below see only shape bits.
			flags &= ~(ModeFlags.Diagnostic | ModeFlags.Disabled | ModeFlags.OnlineOnly | ModeFlags.OfflineOnly | ModeFlags.Unready);
			if(result.Length > 0)
			{
				result = " (" + result + ")";
			}

			// No shape bits left: the plain normal text, still followed by any state suffix.
			if(flags == 0)
			{
				return Translator.Tr("Normal Connection") + result;
			}
			if(flags == ModeFlags.Conversion)
			{
				return Translator.Tr("Connection with Conversion") + result;
			}
			if(flags == ModeFlags.ArrayPure)
			{
				return Translator.Tr("Array Connection") + result;
			}
			if(flags == (ModeFlags.ArrayPure | ModeFlags.Conversion))
			{
				return Translator.Tr("Array Connection with Conversion") + result;
			}
			if(flags == ModeFlags.Singleton)
			{
				return Translator.Tr("Singleton Connection") + result;
			}
			if(flags == (ModeFlags.Singleton | ModeFlags.Conversion))
			{
				return Translator.Tr("Singleton Connection with Conversion") + result;
			}
			if(flags == (ModeFlags.Singleton | ModeFlags.Conditional))
			{
				return Translator.Tr("Conditional Singleton Connection") + result;
			}
			if(flags == (ModeFlags.Singleton | ModeFlags.Conditional | ModeFlags.Conversion))
			{
				return Translator.Tr("Conditional Singleton Connection with Conversion") + result;
			}
			if(flags == (ModeFlags.Conditional | ModeFlags.Conversion))
			{
				return Translator.Tr("Conditional Connection with Conversion") + result;
			}
			if(flags == ModeFlags.Conditional)
			{
				return Translator.Tr("Conditional Connection") + result;
			}
			if(flags == ModeFlags.ArrayWithConditionals)
			{
				return Translator.Tr("Conditional Array Connection") + result;
			}
			if(flags == (ModeFlags.Conversion | ModeFlags.ArrayWithConditionals))
			{
				return Translator.Tr("Conditional Array Connection with Conversion") + result;
			}
			if(flags == ModeFlags.Optional)
			{
				return Translator.Tr("Optional Connection") + result;
			}
			if(flags == ModeFlags.ArrayWithOptionals)
			{
				return Translator.Tr("Optional Array Connection") + result;
			}
			if(flags == (ModeFlags.Conversion | ModeFlags.ArrayWithOptionals))
			{
				return Translator.Tr("Optional Array Connection with Conversion") + result;
			}
			return flags.ToString("f");
		}

		#endregion

		#region Comparison & equality

		/// <summary>
		/// Hash and equality use only the flag value, so modes with equal bits are interchangeable
		/// as dictionary keys.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)modeFlags;
		}

		public override bool Equals(object obj)
		{
			if(obj == null || !(obj is ConnectionMode))
			{
				return false;
			}
			return modeFlags == ((ConnectionMode)obj).modeFlags;
		}

		public static bool operator == (ConnectionMode a, ConnectionMode b)
		{
			return a.modeFlags == b.modeFlags;
		}

		public static bool operator != (ConnectionMode a, ConnectionMode b)
		{
			return a.modeFlags != b.modeFlags;
		}

		#endregion

		/// <summary>
		/// ORs both modes and repairs conflicts: ArrayPure with Singleton, or Singleton with an
		/// item-nillable array kind, cancel each other; an item-nillable kind replaces ArrayPure;
		/// Conditional wins over Optional. Example: ArrayPure from one side and Singleton from the
		/// other give a mode with neither bit. ArrayWithConditionals together with
		/// ArrayWithOptionals is not repaired, so the constructor throws ArgumentException.
		/// </summary>
		public static ConnectionMode Combine(ConnectionMode a, ConnectionMode b)
		{
			if(!a.IsValid || !b.IsValid)
			{
				return ConnectionMode.Invalid;
			}
			var flags = a.modeFlags | b.modeFlags;
			// Singleton and array binding flags must not be combined
			if ((flags & (ModeFlags.ArrayPure | ModeFlags.Singleton)) == (ModeFlags.ArrayPure | ModeFlags.Singleton))
			{
				flags &= ~(ModeFlags.ArrayPure | ModeFlags.Singleton);
			}
			if ((flags & (ModeFlags.Singleton | ModeFlags.ArrayWithConditionals)) == (ModeFlags.Singleton | ModeFlags.ArrayWithConditionals))
			{
				flags &= ~(ModeFlags.Singleton | ModeFlags.ArrayWithConditionals);
			}
			if ((flags & (ModeFlags.Singleton | ModeFlags.ArrayWithOptionals)) == (ModeFlags.Singleton | ModeFlags.ArrayWithOptionals))
			{
				flags &= ~(ModeFlags.Singleton | ModeFlags.ArrayWithOptionals);
			}
			// An item-nillable array kind replaces a pure array
			if ((flags & ModeFlags.ArrayPure) != 0 && (flags & (ModeFlags.ArrayWithConditionals | ModeFlags.ArrayWithOptionals)) != 0)
			{
				flags &= ~ModeFlags.ArrayPure;
			}
			// Conditional and optional flags must not be combined
			if ((flags & (ModeFlags.Conditional | ModeFlags.Optional)) == (ModeFlags.Conditional | ModeFlags.Optional))
			{
				flags &= ~ModeFlags.Optional;
			}
			return new ConnectionMode(flags);
		}

		/// <summary>
		/// Combines current instance mode with input mode. Used to include instance mode flags.
		/// </summary>
		internal ConnectionMode CombineInputToInstanceMode(ConnectionMode inputMode)
		{
			// Modifies this instance and returns it; a caller holding a copy keeps the old bits.
			// Unlike Combine, conflicts are not repaired: Invalid is returned when
			// ValidateFlagsState fails, though the instance keeps the merged bits.
			if(!IsValid || !inputMode.IsValid)
			{
				return Invalid;
			}
			// An input pure array adds ArrayPure only when this mode has no item-nillable kind,
			// and an input item-nillable kind replaces ArrayPure. Example: this Singleton with
			// input ArrayPure sets both bits, so the result is Invalid.
			if(inputMode.IsArrayPure && !IsArrayWithConditionals && !IsArrayWithOptionals)
			{
				SetFlags(ModeFlags.ArrayPure);
			}
			else if(inputMode.IsArrayWithConditionals)
			{
				ResetFlags(ModeFlags.ArrayPure);
				SetFlags(ModeFlags.ArrayWithConditionals);
			}
			else if(inputMode.IsArrayWithOptionals)
			{
				ResetFlags(ModeFlags.ArrayPure);
				SetFlags(ModeFlags.ArrayWithOptionals);
			}
			// Copies Conditional or Optional as is; if this mode already holds the other one, the
			// final check returns Invalid.
			if(inputMode.IsConditionalOrOptional)
			{
				SetFlags(inputMode.GetConditionalFlags());
			}
			if(inputMode.IsDiagnostic)
			{
				SetFlags(ModeFlags.Diagnostic);
			}
			if(inputMode.IsDisabled)
			{
				SetFlags(ModeFlags.Disabled);
			}
			if(inputMode.IsConditionalBySection)
			{
				SetFlags(ModeFlags.ConditionalBySection);
			}
			if(inputMode.IsOnlineOnly)
			{
				SetFlags(ModeFlags.OnlineOnly);
			}
			if(inputMode.IsOfflineOnly)
			{
				SetFlags(ModeFlags.OfflineOnly);
			}
			if(inputMode.IsUnready)
			{
				SetFlags(ModeFlags.Unready);
			}
			if(!ValidateFlagsState())
			{
				return Invalid;
			}
			return this;
		}

		/// <summary>
		/// Turns End PinDataType into expanded container with normal values in it, based on starting PinDataType and mode.
		/// </summary>
		public static PinDataType ExpandDataType(PinDataType baseType, ConnectionMode mode)
		{
			// Wraps the base type in the order ToDataTypePattern uses: item nillability, array,
			// then outer nillability. Example: Image with ArrayWithConditionals|Optional becomes
			// an optional array of conditional Image. An Invalid mode returns the base type
			// unchanged instead of throwing.
			var type = baseType;
			if(!mode.IsValid)
			{
				return type;
			}
			if(mode.IsArrayPure)
			{
				type = type.MakeArrayType();
			}
			else if(mode.IsArrayWithConditionals)
			{
				type = type.MakeConditionalType().MakeArrayType();
			}
			else if(mode.IsArrayWithOptionals)
			{
				type = type.MakeOptionalType().MakeArrayType();
			}
			if(mode.IsConditional)
			{
				type = type.MakeConditionalType();
			}
			else if(mode.IsOptional)
			{
				type = type.MakeOptionalType();
			}
			return type;
		}

		/// <summary>
		/// Normal equals default(ConnectionMode); Invalid passes the constructor because
		/// checkFlagsValid ignores that bit.
		/// </summary>
		public static readonly ConnectionMode Normal = new ConnectionMode(ModeFlags.Normal);
		public static readonly ConnectionMode Invalid = new ConnectionMode(ModeFlags.Invalid);
		public static readonly ConnectionMode ConditionalBySectionModifier = new ConnectionMode(ModeFlags.ConditionalBySection);

		#endregion
	}
}
