using ZENLEVIO.Controls.PropertyType;
using System;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// Event data for an action on a row's port. It carries the row, uses its name as the port
    /// name, and has a Handled flag for handlers.
    /// </summary>
    public class PortActionArgs : EventArgs
    {
        public BaseProperty Property { get; }
        public string PortName { get; }
        public bool Handled { get; set; }

        public PortActionArgs(RowPresenter property)
        {
            Property = property;
            PortName = property.Name;
        }
    }
}
