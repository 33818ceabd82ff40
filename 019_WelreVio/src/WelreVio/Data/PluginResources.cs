/*
 * Defines configuration resources that pass plugin settings through the same IDataResource lists
 * as other resources. An abstract base holds the shared resource properties. Each subclass adds
 * one value set by its constructor: display data tied to a port, a complexity level, a project
 * path, a closed-path flag, a file filter, a snap-size flag or a named custom value. Outside the
 * IDataResource members, only AllowChangingLevel and ProjectLocationResource.Path can be changed
 * after construction.
 */
using System.Windows.Forms;
using TallaRo.Data.InlineEditors;
using TallaRo.Data;
using WelreVio.Program;
using TallaRo.Data.Dialogs;
using Rectangle = System.Drawing.Rectangle;

namespace WelreVio.Data
{
    public abstract class PluginConfigurationResource: IDataResource
    {
        /// <summary>
        /// Calculated has a private setter, so this constructor is the only place that sets it, and
        /// plugin configuration resources always report that they can be edited.
        /// </summary>
        protected PluginConfigurationResource()
        {
            Calculated = false;
        }

        #region IDataResource Members

        public bool IsDefault { get; set; }
        public string Caption { get; set; }
        public string MissingReason { get; set; }
        public string AdditionalInfo { get; set; }
        public string Identifier { get; set; }
        public DataResourceSourceType Source {get;set;}
        public bool Calculated { get; private set; }
        public bool Enabled { get; set; }
        public Port Port { get; set; }

        #endregion
    }

    /// <summary>
    /// Resource class containing <see cref="Amr.Data"/>, that is shown by plugin.
    /// </summary>
    public class DisplayDataResource : PluginConfigurationResource
    {
        /// <summary>
        /// The port is dereferenced right away to copy its name into Identifier, so a null port
        /// throws NullReferenceException instead of creating the resource.
        /// </summary>
        public DisplayDataResource(Port port, Amr.Data data)
        {
            Identifier = port.Name;
            Port = port;
            DisplayData = data;
        }

        public Amr.Data DisplayData { get; private set; }
    }


    public class ComplexityLevelResource : PluginConfigurationResource
    {
        public int Level { get; private set;  }
        public bool AllowChangingLevel { get; set; }

        /// <summary>
        /// Level is fixed after construction, but AllowChangingLevel stays settable, and it
        /// defaults to true when the caller passes only a level.
        /// </summary>
        public ComplexityLevelResource(int level, bool allowChangingLevel = true)
        {
            Level = level;
            AllowChangingLevel = allowChangingLevel;
        }
    }

    /// <summary>
    /// Resource class containing path to AVS project file.
    /// </summary>
    public class ProjectLocationResource : PluginConfigurationResource
    {
        public string Path { get; set; }

        public ProjectLocationResource(string path)
        {
            Path = path;
        }
    }

    /// <summary>
    /// RequireClosedPath is fixed by the constructor; the class has no other state beyond the base
    /// resource properties.
    /// </summary>
    public class ClosedPathResource : PluginConfigurationResource
    {
        public ClosedPathResource(bool requireClosedPath)
        {
            RequireClosedPath = requireClosedPath;
        }

        public bool RequireClosedPath { get; private set; }
    }

    public class FileFiltersResource : PluginConfigurationResource
    {
        public FileFiltersResource(string filter)
        {
            Filter = filter;
        }

        public string Filter { get; private set; }
    }

    public class LargerEditorPointSnapSizeResource : PluginConfigurationResource
    {
        public LargerEditorPointSnapSizeResource(bool val)
        {
            LargerEditorPointSnapSize = val;
        }

        public bool LargerEditorPointSnapSize { get; private set; }
    }

    /// <summary>
    /// Name and Value are get-only auto-properties, so a custom resource is an immutable name/value
    /// pair, and Value may hold any object, including null.
    /// </summary>
    public class CustomResource : PluginConfigurationResource
    {
        public string Name { get; }

        public object Value { get; }

        public CustomResource(string name, object value)
        {
            Name = name;
            Value = value;
        }
    }
}
