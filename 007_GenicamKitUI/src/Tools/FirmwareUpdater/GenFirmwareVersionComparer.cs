using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace GenicamKit.UI.Tools.FirmwareUpdater {
  /// <summary>
  /// Version comparisons return a negative value, zero or a positive value, like IComparer.
  /// </summary>
  static class GenFirmwareVersionComparer
  {
    static bool TryParseNumeric(string text, out decimal value)
    {
      return decimal.TryParse(text,
          NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingWhite,
          CultureInfo.InvariantCulture,
          out value);
    }

    /// <summary>
    /// Example: "1.10" vs "1.9" compares 10 with 9 numerically and is newer; "1.2" vs "1.2.0" is
    /// older because it has fewer fragments.
    /// </summary>
    public static int CompareDotSeparated(string a, string b)
    {
      // Handle simple cases (empty versions)
      if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b)) return 0;
      // Only the case where both are empty is equal; one empty side throws.
      if (string.IsNullOrEmpty(a)) throw new ArgumentNullException(nameof(a), "Empty version string");
      if (string.IsNullOrEmpty(b)) throw new ArgumentNullException(nameof(b), "Empty version string");
      // Split versions to fragments separated by dot
      var aFragments = a.Split('.');
      var bFragments = b.Split('.');
      // Compare fragments
      for (int i = 0; i < Math.Min(aFragments.Length, bFragments.Length); i++)
      {
        var fragA = aFragments[i];
        var fragB = bFragments[i];
        int diff;
        // Compare numerically if possible
        if (TryParseNumeric(fragA, out decimal numA) &&
            TryParseNumeric(fragB, out decimal numB))
        {
          diff = decimal.Compare(numA, numB);
        }
        else
        {
          // Otherwise analyse fragments as simple strings
          // NOTE: String comparison is based on ordinal string comparison
          diff = string.Compare(fragA, fragB, StringComparison.Ordinal);
        }
        if (diff != 0) return diff;
      }
      // Shared fragments are equal. Longer version is considered newer.
      return aFragments.Length.CompareTo(bFragments.Length);
    }

    class SemanticVersion
    {
      public string Core;
      public string PreRelease;
      public string Build;
    }

    /// <summary>
    /// Accepts only MAJOR.MINOR.PATCH with an optional -prerelease and +build; returns null
    /// otherwise.
    /// </summary>
    static SemanticVersion ParseSemanticVersion(string text)
    {
      // Reject empty or null strings
      if (string.IsNullOrWhiteSpace(text))
        return null;
      var match = Regex.Match(text, @"\A([0-9]+\.[0-9]+\.[0-9]+)(?:\-([_\.a-zA-Z0-9]+))?(?:\+([_\.a-zA-Z0-9]+))?\Z",
          RegexOptions.CultureInvariant | RegexOptions.Singleline
          );
      // Reject invalid versions
      if (match == null || !match.Success)
        return null;
      var version = new SemanticVersion();
      version.Core = match.Groups[1].Value;
      if (match.Groups[2].Success)
        version.PreRelease = match.Groups[2].Value;
      if (match.Groups[3].Success)
        version.Build = match.Groups[3].Value;
      return version;
    }

    /// <summary>
    /// Build metadata is ignored. A pre-release sorts before its release: "1.0.0-rc" &lt; "1.0.0".
    /// </summary>
    public static int CompareSemVer(string a, string b)
    {
      var aParsed = ParseSemanticVersion(a);
      var bParsed = ParseSemanticVersion(b);
      // If parsing of any version fails, fall back to standard comparison
      if (aParsed == null || bParsed == null)
        return CompareDotSeparated(a, b);
      // Compare core part of the version
      var diffCore = CompareDotSeparated(aParsed.Core, bParsed.Core);
      if (diffCore != 0)
        return diffCore;
      // Handle versions with pre-release identifiers
      if (aParsed.PreRelease != null && bParsed.PreRelease != null)
        return CompareDotSeparated(aParsed.PreRelease, bParsed.PreRelease);
      if (aParsed.PreRelease != null)
        return -1;
      if (bParsed.PreRelease != null)
        return 1;
      return 0;
    }

    public static int Compare(string a, string b, GenUpdate.GenVersionStyle style)
    {
      switch (style)
      {
        case GenUpdate.GenVersionStyle.SemVer: return CompareSemVer(a, b);
        default: return CompareDotSeparated(a, b);
      }
    }
  }
}
