/*
 * Builds one firmware update procedure from an XML element and tests whether it applies to a
 * device. The constructor requires a ProcedureId attribute, reads optional Info entries through
 * InfoBlock, and compiles every Condition element into a regex tied to a feature name.
 * CheckConditions looks up each condition's feature in a device node set and succeeds only if
 * every pattern matches. ExtractVersion applies the configured pattern to a device version string
 * and returns its first capture group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace GenicamKit.UI.Tools.FirmwareUpdater
{
  class GenUpdate
  {
    /// <summary>
    /// Unknown results from a missing or unrecognized VersionStyle value, and the comparer treats
    /// every style other than SemVer as dotted.
    /// </summary>
    public enum GenVersionStyle
    {
      Unknown,
      Dotted,
      SemVer
    }

    /// <summary>
    /// Parsed from the lowercase text "none" or "full"; any other value, including an absent one,
    /// gives Unknown.
    /// </summary>
    public enum GenPersistance
    {
      Unknown,
      None,
      Full
    }

    public readonly string ProcedureId;
    public readonly string Desciption;
    public readonly string Version;
    public readonly GenVersionStyle VersionStyle;
    public readonly string VersionExtractionPattern;
    public readonly string ReleaseNotes;
    public readonly string ReleaseNotesURL;
    public readonly GenPersistance UserSetPersistance;
    public readonly GenPersistance SequencerSetPersistance;
    public struct Condition
    {
      public string Feature;
      public Regex Pattern;
    }

    /// <summary>
    /// Read-only after construction and empty when there are no Condition elements, in which case
    /// CheckConditions returns true.
    /// </summary>
    public IList<Condition> Conditions;

    class InfoEntry
    {
      public readonly string Key;
      public readonly string Lang;
      public readonly string Value;

      private InfoEntry(string key, string lang, string value)
      {
        Key = key;
        Lang = lang;
        Value = value;
      }

      /// <summary>
      /// Loads information from single entry element.
      /// </summary>
      /// <param name="node">XML entry element.</param>
      /// <returns>Valid info entry object or null if unusable entry element is passed.</returns>
      public static InfoEntry Load(XmlElement node)
      {
        if (node == null || string.IsNullOrWhiteSpace(node.InnerText))
          return null;
        var keyAttribute = node.Attributes["Key"];
        if (keyAttribute == null || string.IsNullOrWhiteSpace(keyAttribute.Value))
          return null;
        // Lang stays null when the attribute is missing or blank, and FindInfo treats such entries
        // as language-neutral.
        string langValue = null;
        var langAttribute = node.Attributes["Lang"];
        if (langAttribute != null && !string.IsNullOrWhiteSpace(langAttribute.Value))
          langValue = langAttribute.Value;
        return new InfoEntry(keyAttribute.Value, langValue, node.InnerText);
      }
    }

    class InfoBlock
    {
      List<InfoEntry> entries;

      public InfoBlock(XmlElement info)
      {
        entries = new List<InfoEntry>();
        // GetElementsByTagName searches all descendants, not just direct children, and unusable
        // entries are dropped without error.
        foreach (var entry in info.GetElementsByTagName("Entry").OfType<XmlElement>())
        {
          var entryInfo = InfoEntry.Load(entry);
          if (entryInfo != null)
            entries.Add(entryInfo);
        }
      }

      /// <summary>
      /// Tries an exact key and language match first, then the key with no language, then the key
      /// with "en", then the first entry with the key in any language. For example, with
      /// Description/de and Description/en and lang "fr", the "en" entry wins. Returns null when
      /// the key is absent.
      /// </summary>
      public string FindInfo(string key, string lang)
      {
        InfoEntry info = null;
        if (!string.IsNullOrEmpty(lang))
          info = entries.Find(e => e.Key == key && e.Lang == lang);
        if (info == null)
        {
          info = entries.Find(e => e.Key == key && e.Lang == null);
          if (info == null)
          {
            info = entries.Find(e => e.Key == key && e.Lang == "en");
            if (info == null)
              info = entries.Find(e => e.Key == key);
          }
        }
        if (info == null)
          return null;
        return info.Value;
      }

      /// <summary>
      /// Ignores language and returns the first entry with the key, or null when there is none.
      /// </summary>
      public string FindInfo(string key)
      {
        return entries.Find(e => e.Key == key)?.Value;
      }
    }

    /// <summary>
    /// Throws GenFirmwareException when the procedure ID or a condition's feature or pattern is
    /// missing, or when a pattern does not compile.
    /// </summary>
    internal GenUpdate(XmlElement node, string lang)
    {
      // Read ID attribute of the upgrade procedure
      var idAttribute = node.Attributes["ProcedureId"];
      if (idAttribute == null || string.IsNullOrWhiteSpace(idAttribute.Value))
        throw new GenFirmwareException("Procedure ID for update not defined.");
      ProcedureId = idAttribute.Value;

      // Read info from info block
      var infoElement = node["Info"];
      // Without an Info element, every text field stays null and both enums stay at their first
      // member, Unknown.
      if (infoElement != null)
      {
        var infoBlock = new InfoBlock(infoElement);
        Desciption = infoBlock.FindInfo("Description", lang);
        Version = infoBlock.FindInfo("Version");
        VersionStyle = ParseVersionStyle(infoBlock.FindInfo("VersionStyle"));
        VersionExtractionPattern = infoBlock.FindInfo("VersionExtractionPattern");
        ReleaseNotes = infoBlock.FindInfo("ReleaseNotes", lang);
        ReleaseNotesURL = infoBlock.FindInfo("ReleaseNotesURL", lang);
        UserSetPersistance = ParsePersistance(infoBlock.FindInfo("UserSetPersistence"));
        SequencerSetPersistance = ParsePersistance(infoBlock.FindInfo("SequencerSetPersistence"));
      }
      // After this step, Description and Version are never null.
      if (string.IsNullOrWhiteSpace(Desciption))
        Desciption = "Unknown";
      if (Version == null)
        Version = string.Empty;

      // Read condition elements.
      var conditionTemp = new List<Condition>();
      // This is a descendant search, so Condition elements nested at any depth are included.
      foreach (var condition in node.GetElementsByTagName("Condition").OfType<XmlElement>())
      {
        // Read name of feature for condition
        var featureAttribute = condition.Attributes["Feature"];
        if (featureAttribute == null || string.IsNullOrWhiteSpace(featureAttribute.Value))
          throw new GenFirmwareException("Update condition feature name is not defined.");
        string feature = featureAttribute.Value;
        // Read condition pattern
        string pattern = condition.InnerText;
        if (string.IsNullOrWhiteSpace(pattern))
          throw new GenFirmwareException($"Update condition for feature \"{feature}\" is empty.");
        // Create condition from the loaded data
        Condition newCondition;
        newCondition.Feature = feature;
        // Regex construction errors are wrapped so that callers see one exception type for bad
        // definitions.
        try
        {
          newCondition.Pattern = new Regex(pattern,
              RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }
        catch (Exception e)
        {
          throw new GenFirmwareException(
              $"Condition pattern for feature \"{feature}\" is invalid. {e.Message}", e);
        }
        conditionTemp.Add(newCondition);
      }
      Conditions = conditionTemp.AsReadOnly();
    }

    static GenVersionStyle ParseVersionStyle(string value)
    {
      switch (value)
      {
        case "dotted": return GenVersionStyle.Dotted;
        case "semver": return GenVersionStyle.SemVer;
        default: return GenVersionStyle.Unknown;
      }
    }

    static GenPersistance ParsePersistance(string value)
    {
      switch (value)
      {
        case "none": return GenPersistance.None;
        case "full": return GenPersistance.Full;
        default: return GenPersistance.Unknown;
      }
    }

    /// <summary>
    /// Check a single update condition.
    /// </summary>
    /// <param name="condition">Condition object to be checked.</param>
    /// <param name="nodeSet">Node set of a device.</param>
    /// <returns>false when condition is not met</returns>
    bool CheckCondition(Condition condition, GenNodeSet nodeSet)
    {
      // Find feature node
      var node = nodeSet.PeekNode(condition.Feature);
      // A missing or unreadable feature makes the condition fail instead of throwing.
      if (node == null) return false;
      // Check if node is readable
      if (!node.IsReadable()) return false;
      // Check the node value
      {
        var enumerationNode = node as EnumerationNode;
        // For enumerations, the pattern is tested against the name of each implemented entry, so
        // the condition holds if any entry matches, not just the current value.
        if (enumerationNode != null)
        {
          // Enumeration nodes are checked as all entries separately
          foreach (var entry in enumerationNode.GetImplementedEntries())
            if (condition.Pattern.IsMatch(entry.Name))
              return true;
          return false;
        }
      }
      // All other node types are converted to string
      // NOTE: This conversion should be fine for nodes other than IntConverter and FloatConverter
      return condition.Pattern.IsMatch(node.GetString());
    }

    /// <summary>
    /// Check all update conditions.
    /// </summary>
    /// <param name="nodeSet">Node set of a device.</param>
    /// <returns>false when any condition is not met</returns>
    public bool CheckConditions(GenNodeSet nodeSet)
    {
      // A GenException thrown during node access counts as a failed check, and the first failing
      // condition ends the loop.
      try
      {
        foreach (var condition in Conditions)
          if (!CheckCondition(condition, nodeSet))
            return false;
        return true;
      }
      catch (GenException)
      {
        return false;
      }
    }

    public string ExtractVersion(string versionString)
    {
      // Returns null when either input is empty, the pattern is invalid, it does not match, or it
      // has no capture group. For example, the pattern "v(\d+\.\d+)" on "FW v1.2 build" gives
      // "1.2".
      if (string.IsNullOrEmpty(versionString) || string.IsNullOrEmpty(VersionExtractionPattern))
        return null;
      try
      {
        // The regex is rebuilt on each call, and an ArgumentException from a malformed pattern
        // falls through to null.
        var regex = new Regex(VersionExtractionPattern, RegexOptions.Singleline | RegexOptions.CultureInvariant);
        var match = regex.Match(versionString);
        if (match != null && match.Success && match.Groups.Count >= 2)
          return match.Groups[1].Value;
      }
      catch (ArgumentException)
      {
        // Handling of this exception is not necessary
      }
      return null;
    }
  }
}
