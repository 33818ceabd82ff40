using TallaRo.Data.Dialogs.DeepLearning.Config;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TallaRo.Data.Dialogs.DeepLearning
{
/// <summary>
/// Provides information about version change between model versions.
/// </summary>
public class DeserializationResults
{
    /// <summary>
    /// Gets or sets the original model version (the one that was uploaded).
    /// </summary>
    /// <value>
    /// The original version.
    /// </value>
    public int OriginalVersion
    {
        // The version the model had before any upgrade; compare it with the current version to
        // tell whether an upgrade ran.
        get; set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the server should create a new model version after starting.
    /// </summary>
    /// <value>
    ///   <c>true</c> if to create a new model version; otherwise, <c>false</c>.
    /// </value>
    public bool CreateFirstModelVersion
    {
        get; set;
    }

    /// <summary>
    /// Gets a value indicating whether the configuration has been changed due to performed upgrade.
    /// </summary>
    /// <value>
    ///   <c>true</c> if configuration was changed; otherwise, <c>false</c>.
    /// </value>
    public bool WasConfigurationChanged
    {
        // Only code in this assembly sets this, so callers can read whether an upgrade rewrote the
        // configuration but cannot change it.
        get; internal set;
    }

    /// <summary>
    /// Gets or sets the post upgrade notifications.
    /// <para>Optional: Can be null if there are no notifications</para>
    /// </summary>
    /// <value>
    /// The post upgrade notifications.
    /// </value>
    [XmlIgnore]
    public List<string> PostUpgradeNotifications { get; set; } = new List<string>();
}
}
