using System;

// Delegates of the events of ProgramChangeService and ProgramModel; each carries the event data class of Program/ProgramEvenntArgs.cs.
namespace WelreVio.Program
{
    public delegate void ProgramChangeEventHandler(object sender, ProgramChangeEventArgs e);
    public delegate void ProgramEventHandler(object sender, ProgramModelEventArgs e);
    public delegate void FilterInstanceEventHandler(object sender, FilterInstanceEventArgs e);
    public delegate void MacrofilterInstanceEventHandler(object sender, MacrofilterInstance instance);
    public delegate void HideablePortEventHandler(object sender, HideablePortEventArgs e);
    public delegate void PortEventHandler(object sender, PortEventArgs e);
    public delegate void PortOutputPropertyEventHandler(object sender, InstanceOutputEventArgs e);
    public delegate void VariantEndPortDefaultDataChangedEventHandler(object sender, VariantEndPortEventArgs e);
    public delegate void InstanceInputEventHandler(object sender, InstanceInputEventArgs e);
    public delegate void ConnectionEventHandler(object sender, ConnectionEventArgs e);
    public delegate void GlobalParameterEventHandler(object sender, GlobalParameterEventArgs e);
    public delegate void QueueEventHandler(object sender, QueueEventArgs e);
    public delegate void ModuleUserTypeEventHandler(object sender, ModuleUserTypeEventArgs e);
    public delegate void AttachmentEventHandler(object sender, AttachmentEventArgs e);
    public delegate void MacrofilterEventHandler(object sender, MacrofilterEventArgs e);
    public delegate void MacrofilterVariantEventHandler(object sender, MacrofilterVariantEventArgs e);
    public delegate void ProgramModuleEventHandler(object sender, ProgramModuleEventArgs e);
    public delegate void StartingMacrofilterEventHandler(object sender, StartingMacrofilterEventArgs e);
}
