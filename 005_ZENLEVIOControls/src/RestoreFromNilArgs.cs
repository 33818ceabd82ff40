using ZENLEVIO.Controls.PropertyType;
using System;

namespace ZENLEVIO.Controls
{
    /// <summary>
    /// Event data for an RValue row that carries the row's name. Data starts as null and Handled as
    /// false, so a handler can supply data and mark the event handled.
    /// </summary>
    public class RestoreFromNilArgs : EventArgs
    {
        public BaseProperty Property { get; private set; }
        public string Name { get; private set; }

        public Amr.Data Data {get;set;}
        public bool Handled { get; set; }

        public RestoreFromNilArgs(RValue property)
        {
            Property = property;
            Name = property.Name;
            Data = null;
            Handled = false;
        }
    }
}
