using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace TallaRo.IO
{
  public struct SystemPath: IComparable<SystemPath>, IComparable, IEquatable<SystemPath>
  {
    #region Nested type SegmentComparer
    private class SegmentComparer: IEqualityComparer<string>
    {
      public StringComparison Comparison
      {
        get;
      }

      public SegmentComparer(StringComparison comparison)
      {
        Comparison = comparison;
      }

      bool IEqualityComparer<string>.Equals(string x, string y)
      {
        return string.Equals(x, y, Comparison);
      }

      int IEqualityComparer<string>.GetHashCode(string obj)
      {
        return obj.GetHashCode();
      }
    }
    #endregion

    private readonly string[] segments;
    private static readonly Regex systemPathRegex =
        new Regex(@"
                    (
                        (?<root>\w):
                        (\\|/)?
                        |
                        (?<root>\\\\)
                        |
                        (?<root>/|\\)
                    )?
                    (
                      (/|\\)*          (?<segment>        [^/\\&:\""|<>]+         )
                    )*",
          RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

    private static readonly SystemPath empty = new SystemPath();

    public static SystemPath Empty => empty;

    public IEnumerable<string> Segments
    {
      get
      {
        if (segments == null)
          yield break;

        foreach (var segment in segments)
          yield return segment;
      }
    }

    public string Root { get; }

    public bool IsEmpty => Root == null && (segments == null || !segments.Any());

    public bool IsRooted => !string.IsNullOrEmpty(Root);

    public bool IsWildcarded => Segments.Where(s => s.Contains('?') || s.Contains('*')).Any();

    public string Name => Segments.LastOrDefault();
   
    public static bool TryParse(string fullPath, out SystemPath path)
    {
      path = Empty;

      if (string.IsNullOrEmpty(fullPath))
      {
        return true;
      }

      var matchResult = systemPathRegex.Match(fullPath);
      if (matchResult.Success)
      {
        var captureRoot = matchResult.Groups["root"];
        path = new SystemPath(captureRoot.Success ? captureRoot.Value : null, matchResult.Groups["segment"].Captures.Cast<Capture>().Select(c => c.Value).ToArray());
        return true;
      }

      return false;
    }

    public static SystemPath Parse(string fullPath)
    {
      SystemPath result;
      if (!TryParse(fullPath, out result))
      {
        throw new FormatException($"Couldn't parse the path '{fullPath}'");
      }
      return result;
    }

    public SystemPath(string root, IEnumerable<string> segments)
    {
      Root = root;

      if (null != segments && segments.Any(segment => null == segment))
        throw new ArgumentNullException(nameof(segments) + "[" + (segments as IList<string> ?? segments.ToList()).IndexOf(null) + "]");

      this.segments = segments == null ? null : segments.ToArray();
    }

    public static SystemPath operator /(SystemPath root, SystemPath branch)
    {
      if (branch.IsRooted)
        throw new ArgumentException($"Cannot append a rooted path '{branch}'.", nameof(branch));

      if (root.IsEmpty)
        return branch;

      if (branch.IsEmpty)
        return root;

      return new SystemPath(root.Root, root.Segments.Concat(branch.Segments));
    }

    public static SystemPath operator /(SystemPath root, string branch)
    {
      if (string.IsNullOrEmpty(branch))
        return root;

      return root / Parse(branch);
    }

    public static SystemPath operator /(string root, SystemPath branch)
    {
      var rootPath = Parse(root);

      if (branch.IsEmpty)
        return rootPath;

      return rootPath / branch;
    }

    public static SystemPath operator /(SystemPath root, object branch)
    {
      if (branch == null)
        return root;

      return root / branch.ToString();
    }

    public static SystemPath operator +(SystemPath root, string text)
    {
      if (string.IsNullOrEmpty(text))
        return root;

      var segs = root.Segments.Take(root.segments.Length - 1).ToList();
      segs.Add(root.segments.Last() + text);
      return new SystemPath(root.Root, segs);
    }

    public override string ToString()
    {
      return ToString('\\');
    }

    public string ToString(char separator)
    {
      var sb = new StringBuilder();

      if (!string.IsNullOrEmpty(Root))
      {
        if (Root.Equals(@"\\"))
        {
          sb.Append(Root);
        }
        else if (Root.Equals("/") || Root.Equals(@"\"))
        {
          sb.Append(separator);
        }
        else
        {
          sb.Append($"{Root.ToLower()}:{separator}");
        }
      }
      else if (IsRooted)
      {
        sb.Append(separator);
      }

      if (segments != null && segments.Any())
      {
        sb.Append(segments.First());

        foreach (var segment in segments.Skip(1))
        {
          sb.Append($"{separator}{segment}");
        }
      }

      return sb.ToString();
    }

    public bool Equals(SystemPath other, StringComparison comparison)
    {
      if (!string.Equals(Root, other.Root, StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }

      if ((segments == null) && (other.segments != null))
      {
        return !other.segments.Any();
      }

      if ((segments != null) && (other.segments == null))
      {
        return !segments.Any();
      }

      if ((segments == null) && (other.segments == null))
      {
        return true;
      }

      return segments.SequenceEqual(other.segments, new SegmentComparer(comparison));
    }

    public bool Equals(SystemPath other)
    {
      return Equals(other, StringComparison.OrdinalIgnoreCase);
    }

    public override bool Equals(object obj)
    {
      SystemPath other;
      if (obj is SystemPath)
      {
        other = (SystemPath)obj;
      }
      else
      {
        return false;
      }

      return this.Equals(other);
    }

    public static bool Equals(SystemPath path1, SystemPath path2, StringComparison comparison)
    {
      return path1.Equals(path2, comparison);
    }

    public static bool Equals(SystemPath path1, SystemPath path2)
    {
      return path1.Equals(path2);
    }

    public static bool operator ==(SystemPath path1, SystemPath path2)
    {
      return Equals(path1, path2);
    }

    public static bool operator !=(SystemPath path1, SystemPath path2)
    {
      return !Equals(path1, path2);
    }

    public override int GetHashCode()
    {
      int hash = 891683;

      if (IsRooted)
      {
        hash ^= Root.ToLower().GetHashCode();
      }

      foreach (var s in Segments)
      {
        hash ^= s?.ToLower().GetHashCode() ?? 0;
      }

      return hash;
    }

    public static implicit operator string(SystemPath path)
    {
      return path.ToString();
    }

    public static explicit operator SystemPath(string fullPath)
    {
      return Parse(fullPath);
    }
    public SystemPath Compact()
    {
      if (!Segments.Any(s => string.Equals(s, "..")))
      {
        return this;
      }

      var segmentList = Segments.ToList();
      int idx;
      while (segmentList.Count > 1 && (idx = segmentList.IndexOf("..", 1)) > 0)
      {
        segmentList.RemoveAt(idx);
        if (segmentList[idx - 1] == "..")
        {
          throw new FormatException("Invalid path");
        }
        segmentList.RemoveAt(idx - 1);
      }

      if (IsRooted && string.Equals("..", segmentList.FirstOrDefault()))
      {
        throw new FormatException("Invalid path");
      }

      return new SystemPath(Root, segmentList);
    }

    public SystemPath MakeRelativeTo(SystemPath basePath)
    {
      basePath = basePath.Compact();
      var compacted = Compact();

      // no differences at all
      if (Equals(compacted, basePath))
      {
        return Empty;
      }

      // argument checking
      if (!compacted.IsRooted || !basePath.IsRooted)
      {
        throw new InvalidOperationException("Cannot get relative path for paths that ain't rooted.");
      }

      if (!string.Equals(compacted.Root, basePath.Root, StringComparison.OrdinalIgnoreCase))
      {
        throw new InvalidOperationException("Cannot get relative path for paths from different roots.");
      }

      if (compacted.IsSubPathOf(basePath))
      {
        return new SystemPath(null, compacted.Segments.Skip(basePath.Segments.Count()));
      }

      if (basePath.IsSubPathOf(compacted))
      {
        return new SystemPath(null, basePath.Segments.Skip(compacted.Segments.Count()).Select(s => ".."));
      }

      return new SystemPath(null, basePath.Segments.Select(s => "..").Concat(compacted.Segments));
    }

    public SystemPath GetParentPath()
    {
      if (Segments.Any())
      {
        return new SystemPath(Root, Segments.Take(Segments.Count() - 1));
      }

      return Empty;
    }

    public SystemPath ChangeExtension(string newExtension)
    {
      if (!Segments.Any())
      {
        throw new InvalidOperationException("Cannot apply extension change to the path that does not contain any segments.");
      }

      var modified = Path.ChangeExtension(Segments.Last(), newExtension);
      return new SystemPath(Root, Segments.Take(Segments.Count() - 1).Concat(new string[] { modified }));
    }

    public bool IsSubPathOf(SystemPath other)
    {
      if (IsEmpty)
      {
        return false;
      }

      if (this.Equals(other))
      {
        return false;
      }

      if (!IsRooted)
      {
        int level = 0;
        foreach (var segment in segments)
        {
          if (segment == @"..")
          {
            --level;
          }
          else
          {
            ++level;
          }
        }

        return level >= 0;
      }

      if (!string.Equals(other.Root, Root, StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }

      if (!other.Segments.Any())
      {
        return other.IsRooted && IsRooted;
      }

      if (!Segments.Any() || Segments.Count() <= other.Segments.Count())
      {
        return false;
      }

      return other.Equals(new SystemPath(Root, Segments.Take(other.Segments.Count())));
    }

    #region IComparable<SystemPath> Members

    int IComparable<SystemPath>.CompareTo(SystemPath other)
    {
      return ToString().CompareTo(other.ToString());
    }

    #endregion

    #region IComparable Members

    int IComparable.CompareTo(object obj)
    {
      if (obj is SystemPath)
      {
        return ToString().CompareTo(obj.ToString());
      }
      return ToString().CompareTo(obj);
    }

    #endregion

  }
}
