using System.Linq;
using System.Windows.Forms;
using WelreVio.Program;
using TallaRo.Data;

namespace WelreVio.Data
{
    /// <summary>
    /// New members should be appended at the end, so the numeric values of the existing members do
    /// not shift.
    /// </summary>
    public enum DataResourceSourceType
    {
        Unknown,
        GlobalParameter,
        Input,
        Output,
        MacrofilterInput,
        File,
        MacrofilterRegister,
        StoredData,
        Filmstrip,
        EmptyResource
    }

    /// <summary>
    /// Common parts of data sets for project resource manager.
    /// </summary>
    public interface IDataResource
    {
        /// <summary>
        /// Denotes whether the particular resource instance is to be used
        /// as the default one for its type.
        /// Read-only - set by the data resource provider.
        /// </summary>
        bool IsDefault { get; set; }

        /// <summary>
        /// Resource internal name. Used to link with the actual resource source.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Error (warning) message explaining why is the resource not valid.
        /// </summary>
        string MissingReason { get; set; }

        /// <summary>
        /// Optional additional info string, used e.g. in files resources describing to which extension is this resource assigned.
        /// </summary>
        string AdditionalInfo { get; set; }

        /// <summary>
        /// Resource identifier based. Used primarily for port resources and points to the Program.Port name.
        /// </summary>
        string Identifier { get; set; }

        /// <summary>
        /// Resource source. Describes where the resource descritpion comes from - if it's user input, a global input port,
        /// a filter output or something else.
        /// </summary>
        DataResourceSourceType Source { get; set; }

        /// <summary>
        /// Denotes whether the resource source data is calculated and thus cannot be edited (eg. result to be displayed
        /// in the ResultView).
        /// Should be read-only by default, unless specific resource type says otherwise.
        /// </summary>
        bool Calculated { get; }


        /// <summary>
        /// Determines whether the resource is ready and enabled and can be shown in the UI as an option
        /// to use in the current context.
        /// If a resource is disabled but Caption is non-empty, the caption may still be displayed with
        /// <code>!EnabledResource</code> tooltip suffix. If caption is empty, it cannot be selected at all.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Only set for resources that come from a port; Identifier then holds that port's name.
        /// </summary>
        Program.Port Port { get; set; }
    }
}
