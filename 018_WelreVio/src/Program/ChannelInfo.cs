/*
 * Immutable value pairing a channel name with a type name, where two channels are equal only when
 * both strings match. Instances are built from two strings, from a PinDataType's type name, or by
 * copying with one field replaced through WithName or WithType.
 */
namespace WelreVio.Program
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public readonly struct ChannelInfo : IEquatable<ChannelInfo>
    {
        private readonly string name;
        private readonly string type;

        /// <summary>
        /// Default struct value with both fields null, so IsEmpty is true for it.
        /// </summary>
        public static ChannelInfo Empty { get; } = new ChannelInfo();

        /// <summary>
        /// True when either field is null or empty, so a named channel with no type still counts as
        /// empty.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(this.name) || string.IsNullOrEmpty(this.type);

        private string DebuggerDisplay
        {
            get
            {
                // Only the name is checked here; a channel with a name but a null type displays as
                // ": name".
                if (string.IsNullOrEmpty(this.name))
                {
                    return "Empty channel";
                }

                return this.type + ": " + this.name;
            }
        }

        public string Name => this.name;

        public string Type => this.type;

        public ChannelInfo(string name, string type)
        {
            this.name = name;
            this.type = type;
        }

        public ChannelInfo(string name, PinDataType type)
        {
            this.name = name;
            // Stores the type's name text, not the PinDataType itself; a null type throws before
            // any field is set.
            this.type = type?.GetTypeName() ?? throw new ArgumentNullException(nameof(type));
        }

        public ChannelInfo(string name)
            : this(name, PinDataType.UnknownType)
        {
        }

        public override string ToString()
        {
            return nameof(ChannelInfo);
        }

        public override int GetHashCode()
        {
            // XOR of both string hashes with null counting as 0, built from the same two fields
            // that Equals compares.
            return (this.name?.GetHashCode() ?? 0) ^ (this.type?.GetHashCode() ?? 0);
        }

        public bool Equals(ChannelInfo other)
        {
            // Ordinal comparison of both fields; two nulls compare equal, so Empty equals any
            // default-constructed instance.
            return string.Equals(this.name, other.name) &&
                   string.Equals(this.type, other.type);
        }

        public override bool Equals(object obj)
        {
            return obj is ChannelInfo other && this.Equals(other);
        }

        public ChannelInfo WithType(string newType)
        {
            return new ChannelInfo(this.name, newType);
        }

        public ChannelInfo WithName(string newName)
        {
            return new ChannelInfo(newName, this.type);
        }

        public static bool operator ==(ChannelInfo left, ChannelInfo right) => left.Equals(right);

        public static bool operator !=(ChannelInfo left, ChannelInfo right) => !(left == right);
    }
}
