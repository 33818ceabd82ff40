/*
 * A dotted path of name segments used as a value: it is parsed from and formatted to "a.b.c" text,
 * compared segment by segment, sliced from either end, and concatenated. The default value has
 * null segments and serves as Empty; members treat null segments as zero segments. The public
 * constructors reject empty or dotted segments, so Parse splits text on dots and drops empty
 * pieces before constructing. Equality and ordering work on segment sequences, while the hash uses
 * only the first segment, which equal names always share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WelreVio.Program
{    
    public struct PortPropertyName : IEquatable<PortPropertyName>, IEquatable<string>, IEnumerable<string>, IComparable<PortPropertyName>
    {
        /// <summary>
        /// This is null for the default value and for Empty. Otherwise it holds a copy of the
        /// constructor input that no member modifies.
        /// </summary>
        private readonly List<string> segments;

        public bool IsEmpty
        {
            get
            {
                return segments == null || !segments.Any();
            }
        }

        public static PortPropertyName Empty
        {
            get;
        } = new PortPropertyName();

        public int Size
        {
            get
            {
                return segments?.Count ?? 0;
            }
        }

        public PortPropertyName(IEnumerable<string> segments)
        {
            // The input is enumerated several times, so a one-shot sequence can be validated and
            // copied inconsistently. A dotted segment such as "a.b" throws, and callers must split
            // it first.
            if (segments.Any(string.IsNullOrEmpty) || segments.Any(s => s.Contains('.')))
            {
                throw new ArgumentException("Invalid name segments containing either an empty string or complex segment with access qualifiers ('.').", nameof(segments));
            }

            this.segments = new List<string>(segments);
        }

        public PortPropertyName(params string[] segments)
            : this((IEnumerable<string>)segments)
        {
        }

        /// <summary>
        /// This skips validation; Parse calls it only after ruling out dots and empty text.
        /// </summary>
        private PortPropertyName(string text)
        {
            segments = new List<string>() { text };
        }

        public static PortPropertyName Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return Empty;
            }

            // "a..b." splits into a, "", b, "" and keeps [a, b]. "..." keeps nothing and yields a
            // name with an empty list, which IsEmpty still reports as empty.
            if (text.Contains('.'))
            {
                return new PortPropertyName(text.Split('.').Where(segment => !string.IsNullOrEmpty(segment)));
            }

            return new PortPropertyName(text);
        }

        public override bool Equals(object obj)
        {
            if (obj is PortPropertyName)
            {
                var cmp = (PortPropertyName)obj;
                return Equals(cmp);
            }
            return false;
        }

        public bool Equals(string text)
        {
            // This compares the formatted text, so [a, b] equals "a.b", and Empty equals "" but
            // not null.
            return string.Equals(ToString(), text);
        }

        public bool Equals(PortPropertyName other)
        {
            // Two names are equal when both are null-backed, or when both have lists with the same
            // segments in the same order.
            return segments == null && other.segments == null ||
                segments != null && other.segments != null && segments.SequenceEqual(other.segments);
        }

        public static bool operator ==(PortPropertyName n1, PortPropertyName n2)
        {
            return n1.Equals(n2);
        }

        public static bool operator !=(PortPropertyName n1, PortPropertyName n2)
        {
            return !n1.Equals(n2);
        }

        public override int GetHashCode()
        {
            // Names that share a first segment collide in the hash but stay consistent with
            // Equals.
            return segments?.FirstOrDefault()?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// Segments are compared pairwise with culture-sensitive string comparison until one
        /// differs; a name that is a strict prefix of another sorts first. Example: "a.b" against
        /// "a.b.c" compares a/a and b/b equal, then 2 &lt; 3 gives -1.
        /// </summary>
        public int CompareTo(PortPropertyName other)
        {
            int result = 0;

            for (int i = 0; i < Size && i < other.Size && result == 0; i++)
            {
                result = segments[i].CompareTo(other.segments[i]);
            }

            if (result != 0)
            {
                return result;
            }

            if (Size < other.Size)
            {
                return -1;
            }

            if (Size == other.Size)
            {
                return 0;
            }

            return 1;
        }

        public override string ToString()
        {
            if (IsEmpty)
            {
                return string.Empty;
            }

            switch(segments.Count)
            {
                case 0: return string.Empty;
                case 1: return segments.First();
                case 2: return $"{segments.First()}.{segments.Last()}";
                default:
                    // Three or more segments are joined with '.' between each pair.
                    var sb = new StringBuilder(segments.First());
                    foreach (var segment in segments.Skip(1))
                    {
                        sb.Append(".");
                        sb.Append(segment);
                    }
                    return sb.ToString();
            }
        }

        /// <summary>
        /// This drops the last segment: "a.b.c" gives "a.b", and a single segment gives Empty.
        /// </summary>
        public PortPropertyName GetAncestorName()
        {
            switch (Size)
            {
                case 0:
                case 1:
                    return Empty;
                case 2:
                    return new PortPropertyName(segments.First());
                case 3:
                    return new PortPropertyName(new[] { segments.First(), segments[1] });
                default:
                    return new PortPropertyName(segments.Take(segments.Count - 1));
            }
        }

        /// <summary>
        /// "a.b.c".TrimStart(1) gives "b.c"; a count of Size or more gives Empty.
        /// </summary>
        public PortPropertyName TrimStart(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("Cannot trim the name by the negative segment count.");
            }

            if (count == 0)
            {
                return this;
            }

            if (count >= Size)
            {
                return Empty;
            }

            return new PortPropertyName(segments.Skip(count));
        }

        public PortPropertyName TrimEnd(int count)
        {
            if (count < 0)
            {
                throw new ArgumentOutOfRangeException("Cannot trim the name by the negative segment count.");
            }

            if (count == 0)
            {
                return this;
            }

            if (count >= Size)
            {
                return Empty;
            }

            return new PortPropertyName(segments.Take(Size - count));
        }

        /// <summary>
        /// The prefix is removed only when it matches whole segments; otherwise the name comes back
        /// unchanged.
        /// </summary>
        public PortPropertyName TrimStart(PortPropertyName name)
        {
            if (StartsWith(name))
            {
                return TrimStart(name.Size);
            }

            return this;
        }

        public PortPropertyName TrimEnd(PortPropertyName name)
        {
            if (EndsWith(name))
            {
                return TrimEnd(name.Size);
            }

            return this;
        }

        public static PortPropertyName operator +(PortPropertyName n1, PortPropertyName n2)
        {
            return new PortPropertyName(n1.Concat(n2));
        }

        /// <summary>
        /// The string is parsed first, so "a" + "b.c" yields three segments [a, b, c].
        /// </summary>
        public static PortPropertyName operator +(PortPropertyName n1, string n2)
        {
            if (!string.IsNullOrEmpty(n2))
            {
                return new PortPropertyName(n1.Concat(Parse(n2)));
            }
            return n1;
        }

        public static PortPropertyName operator +(string n1, PortPropertyName n2)
        {
            if (!string.IsNullOrEmpty(n1))
            {
                return new PortPropertyName(Parse(n1).Concat(n2));
            }
            return n2;
        }

        /// <summary>
        /// Raw segments pass through constructor validation, so a dotted or empty segment throws
        /// ArgumentException.
        /// </summary>
        public static PortPropertyName operator +(PortPropertyName n1, IEnumerable<string> segments)
        {
            return new PortPropertyName(n1.Concat(segments));
        }

        internal string NameAt(int index)
        {
            if (index < 0 || index >= Size)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return segments[index];
        }

        /// <summary>
        /// This returns null when the index is out of range or the name is null-backed.
        /// </summary>
        internal string NameAtOrDefault(int index)
        {
            return segments?.ElementAtOrDefault(index);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return (segments ?? new List<string>()).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static explicit operator string(PortPropertyName name)
        {
            return name.ToString();
        }

        /// <summary>
        /// Implicit conversion goes through Parse, so a null or empty string becomes Empty.
        /// </summary>
        public static implicit operator PortPropertyName(string name)
        {
            return Parse(name);
        }

        /// <summary>
        /// Null or empty text counts as a suffix of every name, Empty included. Undotted text is
        /// compared only with the last segment.
        /// </summary>
        public bool EndsWith(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return true;
            }

            if (IsEmpty)
            {
                return false;
            }

            if (propertyName.Contains('.'))
            {
                return EndsWith(Parse(propertyName));
            }

            return string.Equals(this.Last(), propertyName);
        }

        public bool EndsWith(PortPropertyName name)
        {
            if (name.IsEmpty)
            {
                return true;
            }

            if (Size < name.Size)
            {
                return false;
            }

            // "a.b.c" ends with "b.c": Size minus name.Size is 1, so skipping one segment leaves
            // [b, c], which matches.
            return segments.Skip(Size - name.Size).SequenceEqual(name);
        }

        public bool StartsWith(PortPropertyName name)
        {
            if (name.IsEmpty)
            {
                return true;
            }

            if (Size < name.Size)
            {
                return false;
            }

            return segments.Take(name.Size).SequenceEqual(name);
        }
    }
}
