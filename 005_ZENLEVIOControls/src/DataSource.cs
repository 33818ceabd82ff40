/*
 * Describes one source a value can come from: its kind, port name, display text, location and
 * connection flags. Sources can form a tree through Parent and the Properties list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

namespace ZENLEVIO.Controls
{

    /// <summary>
    /// The debugger shows each instance as its source kind, display text and port name.
    /// </summary>
    [DebuggerDisplay("{SourceType} {DisplayText} {PortName}")]
    public class DataSource
    {

        public enum Type
        {
            InstanceOutput,
            FormulaOutput,
            MacrofilterInput,
            GlobalParameter,
            HMI,
            External,
            Label,
            Other
        }

        public string LocationDescription { get; }
        public Type SourceType { get; set; }
        public string PortName { get; }
        public string DisplayText { get; set; }
        public bool Enabled { get; set; }
        public bool ConnectingDisabled { get; set; }
        public Color Color { get; set; }
        public bool IsConnected { get; set; }
        public DataSource Parent { get; set; }
        /// <summary>
        /// Properties starts as an empty list and cannot be replaced, so children are added to it
        /// directly; adding a child here does not set its Parent.
        /// </summary>
        public List<DataSource> Properties { get; } = new List<DataSource>();
        public object Tag { get; set; }

        public DataSource(Type type, string portName, string displayText, string locationDescription, bool connected)
        {
            LocationDescription = locationDescription;
            SourceType = type;
            PortName = portName;
            DisplayText = displayText;
            // New sources start enabled and with Aqua as their color.
            Enabled = true;
            IsConnected = connected;
            Color = Color.Aqua;
        }
    }
}
