namespace WelreVio.Program
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Amr.Lexemes;

    /// <summary>
    /// Attributes associated with a port data that is child of another port.
    /// E.g. element of an array, or a pixel of an image
    /// </summary>
    public class PortChildrenData : IPortAttributesContainer
    {
        /// <summary>
        /// Built once on first parse and shared by every instance; the build is not guarded, so two
        /// threads parsing at once may each build it.
        /// </summary>
        private static Regex namePattern;

        private readonly IPortAttributesContainer parent;
        private readonly List<int> indices = new List<int>();
        /// <summary>
        /// Starts empty so Name never returns null, although the constructor overwrites it straight
        /// away.
        /// </summary>
        private string cachedName = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="PortChildrenData"/> class.
        /// </summary>
        /// <param name="name">Initial name.</param>
        /// <param name="parent">Container that contains this attributes.</param>
        public PortChildrenData(string name, IPortAttributesContainer parent = null)
        {
            // A null or empty name is rejected here, so every instance has a non-empty Name from
            // the start.
            if (string.IsNullOrEmpty(name))
            {
                throw new Exception("Invalid attribute port name.");
            }

            Name = name;
            this.parent = parent;
        }

        /// <summary>
        /// Gets or sets the name of the attribute port.
        /// Name indicates position of the list in the parent structure, e.g. "[0][1]", ".x[1][2]"
        /// </summary>
        public string Name
        {
            get
            {
                return cachedName;
            }

            set
            {
                ParseName(value);
            }
        }

        /// <summary>
        /// Gets or sets the background image.
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system.
        /// </summary>
        public string CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the plugin configuration.
        /// </summary>
        public Attribute PluginConfig { get; set; }

        /// <summary>
        /// Gets or sets the children attributes.
        /// </summary>
        public List<PortChildrenData> ChildrenAttributes
        {
            // Children of a port never nest further: each read returns a new empty list and any
            // assigned value is dropped.
            get
            {
                return new List<PortChildrenData>();
            }

            set
            {
            }
        }

        /// <inheritdoc />
        public void ReadAttributes(Amr.List attributes)
        {
            // Children does not have own attributes
            // Implementing this for class conformity only
        }

        /// <summary>
        /// Copies the data attributes to <see href="Amr.List">attributes</see> instance.
        /// Appends attribute designator with its name.
        /// </summary>
        /// <param name="attributes"><see cref="Amr.List" /> instance to copy the attributes to.</param>
        public void WriteAttributes(Amr.List attributes)
        {
            // The designator written out is the parent's name followed by this name, so a parent
            // must always be supplied before writing.
            PortAttributesContainer.WriteAttributes(this, parent.Name + Name, attributes);
        }

        /// <inheritdoc />
        public bool ContainsIdentifier(string identifier)
        {
            return PortAttributesContainer.ContainsIdentifier(this, identifier);
        }

        /// <inheritdoc />
        public void CopyAttributesFrom(IPortAttributesContainer source)
        {
            PortAttributesContainer.CopyAttributesFrom(this, source);
        }

        /// <inheritdoc />
        public void InitAttributes()
        {
            // Children does not have own attributes
            // Implementing this for class conformity only
        }

        /// <inheritdoc />
        public void ParseAttribute(Attribute attribute)
        {
            PortAttributesContainer.ParseAttribute(this, attribute);
        }

        /// <summary>
        /// Parses the name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <exception cref="System.ArgumentNullException">name</exception>
        public void ParseName(string name)
        {
            // Indices are cleared first so a name that does not match leaves this instance with no
            // indices instead of stale ones.
            indices.Clear();

            if (namePattern == null)
            {
                namePattern = new Regex(@"\A([_A-Za-z0-9]*)(\[(\d+)\])*(\.[_A-Za-z0-9]+)*\Z", RegexOptions.Compiled | RegexOptions.Singleline);
            }

            var match = namePattern.Match(name);
            // A name that does not match keeps no indices but is still stored as the name below.
            if (match.Success && match.Captures.Count > 0)
            {
                try
                {
                    // Group 3 holds one capture per "[n]" in order, so "[0][12]" gives indices 0
                    // and 12.
                    for (var i = 0; i < match.Groups[3].Captures.Count; ++i)
                    {
                        // An index above 2147483647 does not fit Int32 and throws, which clears all
                        // indices and logs a warning instead.
                        indices.Add(Convert.ToInt32(match.Groups[3].Captures[i].Value));
                    }
                }
                catch
                {
                    indices.Clear();
                    ZENLEVIO.Common.Log.Instance.WriteMessage(TallaRo.LogLevel.Warning, "Invalid data indices. Check avcode for errors.");
                }
            }

            // The name is stored as given, even when the pattern did not match or the indices were
            // rejected.
            cachedName = name;
        }

        /// <summary>
        /// Determines whether this data is after the other one
        /// </summary>
        /// <param name="other">Other data.</param>
        /// <param name="acceptEqual">Whether equal indices should return true.</param>
        /// <returns>
        /// <c>true</c> if this is after the other one, otherwise <c>false</c>.
        /// </returns>
        public bool IsAfter(PortChildrenData other, bool acceptEqual = false)
        {
            // A null other, or one without indices, is never treated as coming before this one.
            if (other == null || other.indices.Count == 0)
            {
                return false;
            }

            // Example: this [1][3] and other [1][2] share the prefix [1], and 3 > 2, so this is
            // after the other.
            int lastIndex = other.indices.Count - 1;
            int lastValue = other.indices.Last();

            // This container has smaller amount of indices than the other.
            // It also means that it can't be after the other.
            if (other.indices.Count > indices.Count)
            {
                return false;
            }

            // Checks if this has the same indices as the other for the last one.
            // Note that the last index in removed, because it is handled explicitly.
            for (int i = 0; i < other.indices.Count - 1; ++i)
            {
                if (other.indices[i] != indices[i])
                {
                    return false;
                }
            }

            // With an equal last index, a deeper path counts as after, so [1][2][0] is after
            // [1][2]; exactly equal paths count only when acceptEqual is set.
            return (indices[lastIndex] > lastValue) ||
                   ((indices[lastIndex] == lastValue) && ((indices.Count > other.indices.Count) || acceptEqual));
        }

        /// <summary>
        /// Determines whether this data lies in the same branch as the other one.
        /// </summary>
        /// <param name="other">Other data.</param>
        /// <returns>
        /// <c>true</c> if this is in the same branch as the other one, otherwise <c>false</c>.
        /// </returns>
        public bool IsSameBranch(PortChildrenData other)
        {
            // Same prefix checks as IsAfter, but only an exact match of the other's last index
            // counts, so [1][2][5] is in the branch of [1][2].
            if (other == null || other.indices.Count == 0)
            {
                return false;
            }

            int lastIndex = other.indices.Count - 1;
            int lastValue = other.indices.Last();

            // This container has smaller amount of indices than the other.
            // It also means that it can't be in the same branch.
            if (other.indices.Count > indices.Count)
            {
                return false;
            }

            // Checks if this has the same indices as the other for the last one.
            // Note that the last index in removed, because it is handled explicitly.
            for (int i = 0; i < other.indices.Count - 1; ++i)
            {
                if (other.indices[i] != indices[i])
                {
                    return false;
                }
            }

            return indices[lastIndex] == lastValue;
        }

        /// <summary>
        /// Notify the attributes container that its sibling has been removed so that it update the name.
        /// </summary>
        /// <param name="sibling">Removed sibling.</param>
        public void SiblingRemoved(PortChildrenData sibling)
        {
            // The sibling's depth picks the level to shift; this instance must have at least that
            // many indices or the access throws.
            int actionIndex = sibling.indices.Count - 1;
            // Removing a sibling moves this one a place back, so [3] turns into [2].
            indices[actionIndex] -= 1;

            RebuildName();
        }

        /// <summary>
        /// Notify the attributes container that its sibling has been added so that it update the name.
        /// </summary>
        /// <param name="sibling">Added sibling.</param>
        public void SiblingAdded(PortChildrenData sibling)
        {
            int actionIndex = sibling.indices.Count - 1;
            indices[actionIndex] += 1;

            RebuildName();
        }

        /// <summary>
        /// Sets the cachedName to values on the indices
        /// </summary>
        private void RebuildName()
        {
            // The rebuilt name holds only bracketed indices, so a leading identifier or ".member"
            // part of the parsed name is lost.
            cachedName = "";
            foreach (var i in indices)
            {
                cachedName += "[" + i.ToString() + "]";
            }
        }

        /// <summary>
        /// Splits at the first '[': "x[1][2]" gives ("x", "[1][2]"), and a name without brackets
        /// gives (name, "").
        /// </summary>
        public static Tuple<string, string> SplitName(string name)
        {
            var index = name.IndexOf('[');
            if (index == -1)
            {
                return new Tuple<string, string>(name, "");
            }

            return new Tuple<string, string>(name.Substring(0, index), name.Substring(index));
        }
    }
}
