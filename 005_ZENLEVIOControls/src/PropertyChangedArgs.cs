/*
 * Event data around a property change. BeforePropertyChangedArgs lets a handler cancel a proposed
 * new value, while PropertyChangedArgs reports the value, its reason and the affected port.
 */
using Amr;

namespace ZENLEVIO.Controls
{
    public class BeforePropertyChangedArgs
    {
        public string PortName { get; set; }
        public BaseProperty PropertySender { get; set; }
        public Struct NewValue { get; set; }
        public bool Cancel { get; set; }
    }

    public class PropertyChangedArgs
    {
        public string PortName;
        public Struct Value;
        public bool IsHidden;
        public BaseProperty PropertySender;
        public ChangeReason Reason;
        public string AffectedPortName;
    }
}
