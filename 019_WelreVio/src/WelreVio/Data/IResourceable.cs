using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace WelreVio.Data
{
    /// <summary>
    /// Items using resource manager must implement this interface.
    /// </summary>
    public interface IResourceable : IEquatable<IResourceable>
    {
        /// <summary>
        /// Name used in resource manager (e.g. Video Stream editor title).
        /// Should be unique in presented set.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Specifies currently used background image (if filter is using it).
        /// </summary>
        string BackgroundImage { get; set; }

        /// <summary>
        /// Specifies currently using coordinate system (if filter is using it).
        /// </summary>
        string CoordinateSystem { get; set; }
    }

    /// <summary>
    /// Values are powers of two, so one handler can be in use in several ways at once, e.g. Inline
    /// | View = 5.
    /// </summary>
    [Flags]
    public enum DataHandlerUsage
    {
        None = 0,   // data handler not in use
        Inline = 1, // data handler in use as inline editor
        Dialog = 2, // data handler in use as a dialog
        View = 4    // data handler in use as view content
    }

    /// <summary>
    /// Marks a result, which needs additional info to be displayed correctly.
    /// </summary>
    public interface IAttributeContainer
    {
        /// <summary>
        /// Each attribute has both a text value and a binary payload. GetAttribute returns just
        /// that pair, because the name is already known.
        /// </summary>
        void SetAttribute(string name, string value, byte[] data);
        Tuple<string, byte[]> GetAttribute(string name);
        IEnumerable<Tuple<string, string, byte[]>> Attributes();
    }
}
