using System;
using System.Linq;
using Amr;
using WelreVio.UndoEngine;

// The undo actions that the program model names for its simple changes. Each finds the changed
// element again through FindSibling on its own program (by names and places, not by object),
// so it still works after other undone changes made the element anew.
namespace WelreVio.Program
{
    /// <summary>
    /// A port shown or hidden: undoing and redoing toggle it again.
    /// </summary>
    internal class PortVisibilityChangeUndoAction : UndoAction
    {
        private readonly Port port;

        public PortVisibilityChangeUndoAction(IHideablePort port) { this.port = (Port)port; }

        public override string Name => "Change Port Visibility";

        private object Toggle()
        {
            var current = (IHideablePort)port.FindSibling(port.ParentProgram);
            current.IsHidden = !current.IsHidden;
            return current;
        }

        public override object Undo() => Toggle();

        public override object Redo() => Toggle();
    }

    /// <summary>
    /// A data source label changed (recorded after the change, with the label before it).
    /// </summary>
    internal class PortLabelChangeUndoAction : UndoAction
    {
        private readonly Func<string> get;
        private readonly Action<string> set;
        private string other;

        public PortLabelChangeUndoAction(Port port, string previousLabel)
            : this(() => ((ILabelablePort)port.FindSibling(port.ParentProgram)).DataSourceLabel,
                   value => ((ILabelablePort)port.FindSibling(port.ParentProgram)).DataSourceLabel = value, previousLabel) { }

        protected PortLabelChangeUndoAction(Func<string> get, Action<string> set, string previousLabel)
        {
            this.get = get;
            this.set = set;
            other = previousLabel;
        }

        public override string Name => "Change Label";

        private object Swap()
        {
            var current = get();
            set(other);
            other = current;
            return null;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    internal class RegisterLabelChangeUndoAction : PortLabelChangeUndoAction
    {
        public RegisterLabelChangeUndoAction(MacrofilterRegister register, string previousLabel)
            : base(() => register.FindSibling(register.ParentProgram).StartPort.DataSourceLabel,
                   value => register.FindSibling(register.ParentProgram).StartPort.DataSourceLabel = value, previousLabel) { }
    }

    internal class MacrofilterInputLabelChangeUndoAction : PortLabelChangeUndoAction
    {
        public MacrofilterInputLabelChangeUndoAction(MacrofilterInput input, string previousLabel)
            : base(() => ((MacrofilterInput)input.FindSibling(input.ParentProgram)).DataSourceLabel,
                   value => input.FindSibling(input.ParentProgram).DataSourceLabel = value, previousLabel) { }
    }

    internal class MacrofilterStartPortPropertLabelChangeUndoAction : PortLabelChangeUndoAction
    {
        public MacrofilterStartPortPropertLabelChangeUndoAction(MacrofilterStartPortProperty property, string previousLabel)
            : base(() => property.FindSibling(property.ParentProgram).DataSourceLabel,
                   value => property.FindSibling(property.ParentProgram).DataSourceLabel = value, previousLabel) { }
    }

    /// <summary>
    /// A connection made: undo removes it, redo makes it again.
    /// </summary>
    internal class ConnectionAddedUndoAction : UndoAction
    {
        protected readonly OutputPort source;
        protected readonly InputPort destination;
        protected readonly ProgramModel program;

        public ConnectionAddedUndoAction(Connection connection)
        {
            source = connection.SourcePort;
            destination = connection.DestinationPort;
            program = connection.ParentProgram;
        }

        public override string Name => "Connect";

        protected object Disconnect()
        {
            var input = (InputPort)destination.FindSibling(program);
            input.Disconnect();
            return input;
        }

        protected object Connect()
        {
            var input = (InputPort)destination.FindSibling(program);
            Connection.MakeConnection((OutputPort)source.FindSibling(program), input, program);
            return input;
        }

        public override object Undo() => Disconnect();

        public override object Redo() => Connect();
    }

    /// <summary>
    /// A connection removed (recorded before): undo makes it again, redo removes it.
    /// </summary>
    internal class ConnectionRemovedUndoAction : ConnectionAddedUndoAction
    {
        public ConnectionRemovedUndoAction(Connection connection) : base(connection) { }

        public override string Name => "Disconnect";

        public override object Undo() => Connect();

        public override object Redo() => Disconnect();
    }

    /// <summary>
    /// A new value of an input (recorded before the change).
    /// </summary>
    internal class InputConstValueChangedUndoAction : UndoAction
    {
        private readonly AmrTypedInput input;
        private Data other;

        public InputConstValueChangedUndoAction(AmrTypedInput input)
        {
            this.input = input;
            other = input.DefaultData;
        }

        public override string Name => "Change Value";

        private object Swap()
        {
            var current = (AmrTypedInput)input.FindSibling(input.ParentProgram);
            var value = current.DefaultData;
            current.InternalSetDefaultData(other);
            current.OnDefaultDataChanged();
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A limit of an output's values (or of its array elements) changed (recorded before the change).
    /// </summary>
    internal class LimitChangedUndoAction : UndoAction
    {
        private readonly FilterInstanceOutput output;
        private readonly bool elementLimit;
        private string other;

        public LimitChangedUndoAction(FilterInstanceOutput output, bool elementLimit)
        {
            this.output = output;
            this.elementLimit = elementLimit;
            other = elementLimit ? output.ElementLimit : output.Limit;
        }

        public override string Name => "Change Limit";

        private object Swap()
        {
            var current = (FilterInstanceOutput)output.FindSibling(output.ParentProgram);
            var value = elementLimit ? current.ElementLimit : current.Limit;
            if (elementLimit) current.ElementLimit = other; else current.Limit = other;
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// An instance disabled or enabled, marked diagnostic or not, or commented (recorded before the change).
    /// </summary>
    internal class FilterInstancePropertiesChangeUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private bool disabled, diagnostic;
        private string comment;

        public FilterInstancePropertiesChangeUndoAction(FilterInstance instance)
        {
            this.instance = instance;
            disabled = instance.IsManuallyDisabled;
            diagnostic = instance.IsMarkedAsDiagnostic;
            comment = instance.Comment;
        }

        public override string Name => "Change Filter Properties";

        private object Swap()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            bool d = current.IsManuallyDisabled, g = current.IsMarkedAsDiagnostic;
            string c = current.Comment;
            current.IsManuallyDisabled = disabled;
            current.IsMarkedAsDiagnostic = diagnostic;
            current.Comment = comment;
            disabled = d; diagnostic = g; comment = c;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A macrofilter's use type changed (recorded before the change).
    /// </summary>
    internal class MacrofilterUseTypeChangeUndoAction : UndoAction
    {
        private readonly UndoMacroLocator macro;
        private MacroUseType other;

        public MacrofilterUseTypeChangeUndoAction(Macrofilter macro)
        {
            this.macro = new UndoMacroLocator(macro);
            other = macro.UseType;
        }

        public override string Name => "Change Macrofilter Use Type";

        private object Swap()
        {
            var current = macro.GetMacro();
            var value = current.UseType;
            current.SetUseType(other);
            other = value;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A variant's label changed (recorded before the change).
    /// </summary>
    internal class MacrofilterVariantLabelChangeUndoAction : UndoAction
    {
        private readonly UndoMacroLocator macro;
        private VariantLabel current, other;

        public MacrofilterVariantLabelChangeUndoAction(MacrofilterVariant variant, VariantLabel newLabel)
        {
            macro = new UndoMacroLocator(variant.ParentMacro);
            other = variant.Label;
            current = newLabel;
        }

        public override string Name => "Change Variant Label";

        private object Swap()
        {
            var variant = macro.GetMacro().FindVariant(current);
            variant.InternalSetLabel(other);
            var value = current;
            current = other;
            other = value;
            return variant;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A global parameter added (recorded after): undo takes it out, redo puts the same parameter back.
    /// </summary>
    internal class GlobalParameterCreateUndoAction : UndoAction
    {
        protected readonly GlobalParameterPort parameter;

        public GlobalParameterCreateUndoAction(GlobalParameterPort parameter) { this.parameter = parameter; }

        public override string Name => "Create Global Parameter";

        protected object Remove()
        {
            parameter.ParentProgram.RemoveExternal(parameter);
            return parameter.ParentModule;
        }

        protected object Add()
        {
            parameter.ParentProgram.AddExternal(parameter);
            return parameter;
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    internal class GlobalParameterRemoveUndoAction : GlobalParameterCreateUndoAction
    {
        public GlobalParameterRemoveUndoAction(GlobalParameterPort parameter) : base(parameter) { }

        public override string Name => "Remove Global Parameter";

        public override object Undo() => Add();

        public override object Redo() => Remove();
    }

    /// <summary>
    /// A macrofilter added (recorded after): undo takes it out of its module, redo puts the same macrofilter back.
    /// </summary>
    internal class MacrofilterCreateUndoAction : UndoAction
    {
        protected readonly Macrofilter macro;

        public MacrofilterCreateUndoAction(Macrofilter macro) { this.macro = macro; }

        public override string Name => "Create Macrofilter";

        protected object Remove()
        {
            macro.ParentProgram.RemoveMacrofilter(macro);
            return macro.ParentModule;
        }

        protected object Add()
        {
            macro.ParentProgram.AddMacrofilter(macro);
            return macro;
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    internal class MacrofilterRemoveUndoAction : MacrofilterCreateUndoAction
    {
        public MacrofilterRemoveUndoAction(Macrofilter macro) : base(macro) { }

        public override string Name => "Remove Macrofilter";

        public override object Undo() => Add();

        public override object Redo() => Remove();
    }
}
