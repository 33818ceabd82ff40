using System;
using System.Collections.Generic;
using WelreVio;

namespace WelreVio.Program
{
    /// <summary>
    /// Represents a program change event.
    /// </summary>
    public class ProgramChangeEventArgs : ProgramModelEventArgs
    {
        /// <summary>
        /// Makrofilters that are affected by the current change.
        /// If null, all the chosen macrofilters of the program 
        /// are affected.
        /// </summary>
        public Macrofilter[] AffectedMacrofilters { get; internal set;}
    }
    
    /// <summary>
    /// Stores macrofilter that is the relevant of the event.
    /// </summary>
    public class MacrofilterEventArgs : EventArgs
    {
        public Macrofilter Macrofilter { get; }
        public MacrofilterEventArgs(Macrofilter macro)
        {
            Macrofilter = macro;
        }
    }

    public class StartingMacrofilterEventArgs : MacrofilterEventArgs
    {
        /// <summary>
        /// This is settable, so handlers can change the value after the event is raised.
        /// </summary>
        public bool IsTemporary { get; set; }

        public StartingMacrofilterEventArgs(Macrofilter macro, bool isTemporary)
            : base(macro)
        {
            IsTemporary = isTemporary;
        }
    }

    /// <summary>
    /// Stores variant that is the relevant of the event.
    /// </summary>
    public class MacrofilterVariantEventArgs : EventArgs
    {
        public MacrofilterVariant Variant{ get; internal set;}
    }

    /// <summary>
    /// Contains module that is the relevant of the event.
    /// </summary>
    public class ProgramModuleEventArgs : EventArgs
    {
        public ProgramModule ProgramModule { get; internal set;}
    }

    /// <summary>
    /// Contains instance that is the relevant of the event.
    /// </summary>
    public class FilterInstanceEventArgs : EventArgs
    {
        public FilterInstance Instance { get; internal set;}
    }

    /// <summary>
    /// Stores end port should one be the rrelevant of the event.
    /// </summary>
    public class VariantEndPortEventArgs : EventArgs
    {
        public VariantEndPort VariantEndPort{ get; internal set; }
    }

    /// <summary>
    /// Represents event args for port events
    /// </summary>
    public class PortEventArgs : EventArgs
    {
        /// <summary>
        /// Port instance that is the subject of the event.
        /// </summary>
        public Port Port { get; internal set;}
    }

    /// <summary>
    /// Represents event args for hideable ports.
    /// </summary>
    public class HideablePortEventArgs : EventArgs
    {
        /// <summary>
        /// Hideable port instance that is the subject of the event.
        /// </summary>
        public IHideablePort Port { get; internal set;}
    }

    /// <summary>
    /// Represents a program model event.
    /// </summary>
    public class ProgramModelEventArgs : EventArgs
    {
        /// <summary>
        /// This is virtual so that subclasses can work out the program from their own subject
        /// instead of storing it.
        /// </summary>
        public virtual ProgramModel ProgramModel { get; internal set; }
    }

    /// <summary>
    /// Represents an event related to an attribute.
    /// <seealso cref="AttributeType"/>.
    /// </summary>
    public class AttributeEventArgs : EventArgs
    {
        /// <summary>
        /// Type of the attribute associated with the event.
        /// </summary>
        public AttributeType AttributeType { get; internal set;}

        /// <summary>
        /// The port whose attribute is the subject of this event.
        /// </summary>
        public IFilterInstancePort Port { get; internal set;}
    }

    /// <summary>
    /// Represents an event related to a instance input.
    /// </summary>
    public class InstanceInputEventArgs : EventArgs
    {
        /// <summary>
        /// An instance input involved in the performed operation;
        /// </summary>
        public FilterInstanceInput InputPort { get; internal set;}

        /// <summary>
        /// This is worked out from the input on each read and throws if InputPort has not been set.
        /// </summary>
        public ProgramModel ProgramModel { get { return InputPort.ParentProgram; } }
    }

    /// <summary>
    /// Represents an event related to a instance output.
    /// </summary>
    public class InstanceOutputEventArgs : EventArgs
    {
        /// <summary>
        /// Output port involved in the operation.
        /// </summary>
        public FilterInstanceOutput OutputPort { get; }

        /// <summary>
        /// Only this assembly raises this event, so the constructor is internal.
        /// </summary>
        internal InstanceOutputEventArgs(FilterInstanceOutput output)
        {
            OutputPort = output;
        }
    }

    /// <summary>
    /// Connection event arguments.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Connection instance that is the subject of the event.
        /// </summary>
        public Connection Connection { get; }
        public ConnectionEventArgs(Connection con)
        {
            Connection = con;
        }
    }
    
    /// <summary>
    /// Removed connection event arguments.
    /// Contains definitons of source and destination ports.    
    /// </summary>
    public class RemovedConnectionEventArgs : EventArgs
    {
    	/// <summary>
    	/// Source port of removed connection.
    	/// </summary>
        public Port SourcePort { get; private set; }
		
		/// <summary>
        /// Destination port of removed connection.
        /// </summary>
        public Port DestinationPort { get; private set; }
        /// <summary>
        /// Only the two endpoints are stored. The removed connection is not kept, so handlers can
        /// identify it only by its ports.
        /// </summary>
        public RemovedConnectionEventArgs(Port sourcePort, Port destinationPort)
        {
            SourcePort = sourcePort;
            DestinationPort = destinationPort;
        }
    }

    /// <summary>
    /// Represents an event related to a program's global parameter
    /// </summary>
    public class GlobalParameterEventArgs : ProgramModelEventArgs
    {
        /// <summary>
        /// Global parameter involved in the operation.
        /// </summary>
        public GlobalParameterPort GlobalParameter { get; internal set;}

        /// <summary>
        /// The program is always taken from the global parameter, so the inherited setter is
        /// blocked. GlobalParameter must be set before this is read, or it throws.
        /// </summary>
        public override ProgramModel ProgramModel { get { return GlobalParameter.ParentProgram; } internal set { throw new NotSupportedException();} }
    }

    /// <summary>
    /// Queue params.
    /// </summary>
    public class QueueEventArgs : ProgramModelEventArgs
    {
        /// <summary>
        /// Queue port related to the event.
        /// </summary>
        public QueuePort QueuePort { get; internal set; }

        /// <summary>
        /// The program is taken from the queue port, so assigning it throws. QueuePort must be set
        /// before this is read.
        /// </summary>
        public override ProgramModel ProgramModel { get { return QueuePort.ParentProgram; } internal set { throw new NotSupportedException(); } }
    }

    /// <summary>
    /// Param of the event associated with module user type.
    /// </summary>
    public class ModuleUserTypeEventArgs : ProgramModelEventArgs
    {
        /// <summary>
        /// User type.
        /// </summary>
        public ModuleUserType UserType { get; internal set;}
    }

    /// <summary>
    /// Contains attachment associated with the event.
    /// </summary>
    public class AttachmentEventArgs : EventArgs
    {
        /// <summary>
        /// Attachment associated with the event.
        /// </summary>
        public Attachment Attachment { get; internal set;}
    }

    /// <summary>
    /// Event args of macrofilter renamed event.
    /// </summary>
    public class MacrofilterRenamedEventArgs : EventArgs
    {
        /// <summary>
        /// The old name is kept because lookups by name may still use it when the event is raised.
        /// </summary>
        public string PreviousName { get; }
        public string NewName { get; }

        internal MacrofilterRenamedEventArgs(string prevName, string newName)
        {
            PreviousName = prevName;
            NewName = newName;
        }
    }

    /// <summary>
    /// Event args of break point event.
    /// </summary>
    public class BreakPointEventArgs : EventArgs
    {
        public ModelElementHost Element { get; }
        /// <summary>
        /// The previous and new locations are passed together, so handlers can tell what changed
        /// without querying the element.
        /// </summary>
        public ExecutionBreakPointLocation PrevValue { get; }
        public ExecutionBreakPointLocation NewValue { get; }

        internal BreakPointEventArgs(ModelElementHost element, ExecutionBreakPointLocation prevValue, ExecutionBreakPointLocation newValue)
        {
            Element = element;
            PrevValue = prevValue;
            NewValue = newValue;
        }
    }

    /// <summary>
    /// Event args of data source label changed event.
    /// </summary>
    public class DataSourceLabelChangedEventArgs : EventArgs
    {
        public ILabelablePort Port { get; }
        /// <summary>
        /// Both labels are carried, so listeners can update entries that are keyed by the old
        /// label.
        /// </summary>
        public string PreviousLabel { get; }
        public string NewLabel { get; }

        internal DataSourceLabelChangedEventArgs(ILabelablePort port, string previousLabel, string newLabel)
        {
            Port = port;
            PreviousLabel = previousLabel;
            NewLabel = newLabel;
        }
    }
}
