/*
 * Describes a named dataset as an immutable value holding a set of channels. The two-argument
 * constructor is the one place the set is built. Every "With", "Add" and "Remove" method returns a
 * new instance through that constructor and leaves the original unchanged. A default instance has
 * null fields, so members guard against a null set. Equality compares the name and then the
 * channel sets, ignoring order.
 */
namespace WelreVio.Program
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public struct DataSetInfo : IEquatable<DataSetInfo>
    {
        /// <summary>
        /// Never assigned, so it holds the default struct with a null name and a null set, which
        /// IsEmpty reports as empty.
        /// </summary>
        public static DataSetInfo Empty { get; }
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(this.name) || this.channels == null; }
        }

        /// <summary>
        /// Shown by the debugger attribute above, for example "Pressure[3]" for a dataset named
        /// Pressure with three channels.
        /// </summary>
        private string DebuggerDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(this.name))
                {
                    return "Empty dataset";
                }
                return $"{name}[{this.channels?.Count ?? 0}]";
            }
        }

        readonly string name;
        public string Name { get { return this.name; } }

        readonly HashSet<ChannelInfo> channels;
        /// <summary>
        /// Builds a new array on each call, so callers can't change the set. The order follows the
        /// HashSet's enumeration order, and the result is null for a default instance.
        /// </summary>
        public IReadOnlyList<ChannelInfo> Channels { get { return this.channels?.ToArray(); } }

        public bool HasAnyChannel()
        {
            return (this.channels != null) && this.channels.Any();
        }

        public bool HasChannel(ChannelInfo channel)
        {
            return (this.channels != null) && this.channels.Contains(channel);
        }

        public bool HasChannel(string channelName)
        {
            ChannelInfo ch;
            return (this.channels != null) && this.HasChannel(channelName, out ch);
        }

        /// <summary>
        /// Returns the first channel whose name matches by ordinal comparison. The result is true
        /// only when that channel is not an empty one.
        /// </summary>
        public bool HasChannel(string channelName, out ChannelInfo channel)
        {
            if (this.IsEmpty)
            {
                channel = ChannelInfo.Empty;
            }
            else
            {
                channel = this.channels.Where(ch => ch.Name == channelName).FirstOrDefault();
            }
            return channel.IsEmpty == false;
        }
        
        public DataSetInfo(string name) : this(name, new ChannelInfo[0])
        {
        }

        public DataSetInfo(string name, IEnumerable<ChannelInfo> channels)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }
            if (channels == null)
            {
                throw new ArgumentNullException(nameof(channels));
            }

            this.name = name;
            // Copying into a HashSet drops duplicates. For example, passing channels a, a, b
            // stores two channels.
            this.channels = new HashSet<ChannelInfo>(channels);
        }

        public override string ToString()
        {
            return $"DataSetInfo";
        }

        public override int GetHashCode()
        {
            // Hashes only the name, which stays consistent with Equals because equal instances
            // always share a name.
            return this.name?.GetHashCode() ?? 0;
        }

        public bool Equals(DataSetInfo other)
        {
            if (!string.Equals(this.Name, other.Name))
            {
                return false;
            }

            if ((this.channels != null) && (other.channels != null))
            {
                return this.channels.SetEquals(other.channels);
            }

            // Reached when either set is null; a null set counts as zero channels.
            return (this.channels?.Count ?? 0) == (other.channels?.Count ?? 0);
        }

        public override bool Equals(Object obj)
        {
            return (obj is DataSetInfo) ? this.Equals((DataSetInfo)obj) : false;
        }

        public DataSetInfo WithChannels(IEnumerable<ChannelInfo> channels)
        {
            return new DataSetInfo(this.Name, channels);
        }

        public DataSetInfo WithName(string newName)
        {
            // A null newName makes the constructor throw ArgumentNullException.
            return new DataSetInfo(newName, this.Channels);
        }

        public DataSetInfo AddChannel(ChannelInfo newChannel)
        {
            // Adding a channel already present leaves the count unchanged, because the
            // constructor's set removes the duplicate.
            return new DataSetInfo(this.Name, this.Channels.Concat(new[] { newChannel }));
        }

        public DataSetInfo RemoveChannel(ChannelInfo channel)
        {
            return new DataSetInfo(this.Name, this.Channels.Where(ch => ch.Equals(channel) == false));
        }
    }
}
