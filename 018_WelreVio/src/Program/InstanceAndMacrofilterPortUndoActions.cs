using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.UndoEngine;

// Undo actions of created, removed and moved elements. Undo and redo call the model's own
// methods; while they run the undo engine records nothing (it is replaying).
namespace WelreVio.Program
{
    /// <summary>
    /// A filter instance added (recorded after): undo removes it, redo puts the same instance back with its connections.
    /// </summary>
    internal class InstanceAddedUndoAction : UndoAction
    {
        protected readonly FilterInstance instance;
        private readonly MacrofilterVariantSection section;
        private int index;
        private List<Tuple<OutputPort, InputPort>> connections = new List<Tuple<OutputPort, InputPort>>();

        public InstanceAddedUndoAction(FilterInstance instance)
        {
            this.instance = instance;
            section = instance.ParentSection;
            index = instance.FindSectionScopeIndex();
        }

        public override string Name => "Add Filter";

        protected object Remove()
        {
            var current = section.FindSibling(section.ParentProgram);
            index = current.FindInstanceIndex(instance);
            connections = instance.Inputs.Where(i => i.IsConnected).Select(i => Tuple.Create(i.Connection.SourcePort, (InputPort)i))
                .Concat(instance.Outputs.SelectMany(o => o.Connections).Select(c => Tuple.Create(c.SourcePort, c.DestinationPort))).ToList();
            current.RemoveInstance(instance);
            return current;
        }

        protected object Add()
        {
            var current = section.FindSibling(section.ParentProgram);
            current.InternalAddInstance(instance, index, null);
            foreach (var connection in connections)
                Connection.MakeConnection(connection.Item1, connection.Item2, section.ParentProgram);
            return instance;
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    /// <summary>
    /// A filter instance removed (recorded before): undo puts it back, redo removes it again.
    /// </summary>
    internal class InstanceRemovedUndoAction : InstanceAddedUndoAction
    {
        public InstanceRemovedUndoAction(FilterInstance instance) : base(instance) { }

        public override string Name => "Remove Filter";

        public override object Undo() => Add();

        public override object Redo() => Remove();
    }

    /// <summary>
    /// A structure input split into its fields (recorded after): undo joins it, redo splits it again.
    /// </summary>
    internal class InstancePortExpandUndoAction : UndoAction
    {
        private readonly FilterInstanceInput input;

        public InstancePortExpandUndoAction(FilterInstanceInput input) { this.input = input; }

        public override string Name => "Expand Port";

        protected FilterInstanceInput Current => (FilterInstanceInput)input.FindSibling(input.ParentProgram);

        public override object Undo()
        {
            var current = Current;
            current.ParentFilter.Collapse(current);
            return current;
        }

        public override object Redo()
        {
            var current = Current;
            current.ParentFilter.Expand(current);
            return current;
        }
    }

    /// <summary>
    /// A split input joined (recorded before): undo splits it, redo joins it.
    /// </summary>
    internal class InstancePortCollapseUndoAction : InstancePortExpandUndoAction
    {
        public InstancePortCollapseUndoAction(FilterInstanceInput input) : base(input) { }

        public override string Name => "Collapse Port";

        public override object Undo() => base.Redo();

        public override object Redo() => base.Undo();
    }

    /// <summary>
    /// An output of a property (e.g. "outPoint.X") added (recorded after): undo removes it, redo adds it again.
    /// </summary>
    internal class InstancePropertyCreateUndoAction : UndoAction
    {
        private readonly FilterInstanceOutput baseOutput;
        private readonly PortPropertyName property;

        public InstancePropertyCreateUndoAction(FilterInstanceOutput baseOutput, PortPropertyName property)
        {
            this.baseOutput = baseOutput;
            this.property = property;
        }

        public override string Name => "Add Property Output";

        private FilterInstanceOutput Base => (FilterInstanceOutput)baseOutput.FindSibling(baseOutput.ParentProgram);

        protected object Remove()
        {
            var current = Base;
            var output = current.ParentFilter.FindPropertyOutput(current, property.ToString());
            if (output != null)
                current.ParentFilter.RemoveOutput(output);
            return current;
        }

        protected object Add()
        {
            var current = Base;
            return current.ParentFilter.AddVirtualOutput(current, property);
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    /// <summary>
    /// An output of a property removed (recorded before): undo adds it, redo removes it.
    /// </summary>
    internal class InstancePropertyRemoveUndoAction : InstancePropertyCreateUndoAction
    {
        public InstancePropertyRemoveUndoAction(FilterInstanceOutput output)
            : base(output.ParentFilter.FindOutput(output.PropertyBaseName), output.Property) { }

        public override string Name => "Remove Property Output";

        public override object Undo() => Add();

        public override object Redo() => Remove();
    }

    /// <summary>
    /// A port of a macrofilter (input, output, register, start port property) added (recorded after): undo takes it out, redo puts the same port back at its place.
    /// </summary>
    internal abstract class MacrofilterPortCreateRemoveUndoAction<T> : UndoAction where T : class
    {
        private readonly UndoMacroLocator macro;
        protected readonly T port;
        private int index;

        protected MacrofilterPortCreateRemoveUndoAction(Macrofilter macro, T port, int index)
        {
            this.macro = new UndoMacroLocator(macro);
            this.port = port;
            this.index = index;
        }

        protected abstract IList<T> List(Macrofilter macro);

        protected abstract void Insert(Macrofilter macro, T port, int index);

        protected abstract void Delete(Macrofilter macro, T port);

        protected object Remove()
        {
            var current = macro.GetMacro();
            index = List(current).IndexOf(port);
            Delete(current, port);
            return current;
        }

        protected object Add()
        {
            var current = macro.GetMacro();
            Insert(current, port, index);
            return port;
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    internal class MacrofilterInputCreateUndoAction : MacrofilterPortCreateRemoveUndoAction<MacrofilterInput>
    {
        public MacrofilterInputCreateUndoAction(MacrofilterInput input) : this(input, input.ParentMacro.Inputs.IndexOf(input)) { }
        protected MacrofilterInputCreateUndoAction(MacrofilterInput input, int index) : base(input.ParentMacro, input, index) { }
        public override string Name => "Add Macrofilter Input";
        protected override IList<MacrofilterInput> List(Macrofilter macro) => macro.Inputs;
        protected override void Insert(Macrofilter macro, MacrofilterInput port, int index) => macro.InsertInput(port, index);
        protected override void Delete(Macrofilter macro, MacrofilterInput port) => macro.RemoveInput(port);
    }

    internal class MacrofilterInputRemoveUndoAction : MacrofilterInputCreateUndoAction
    {
        public MacrofilterInputRemoveUndoAction(MacrofilterInput input, int index) : base(input, index) { }
        public override string Name => "Remove Macrofilter Input";
        public override object Undo() => Add();
        public override object Redo() => Remove();
    }

    internal class MacrofilterOutputCreateUndoAction : MacrofilterPortCreateRemoveUndoAction<MacrofilterOutput>
    {
        public MacrofilterOutputCreateUndoAction(MacrofilterOutput output) : this(output, output.ParentMacro.Outputs.IndexOf(output)) { }
        protected MacrofilterOutputCreateUndoAction(MacrofilterOutput output, int index) : base(output.ParentMacro, output, index) { }
        public override string Name => "Add Macrofilter Output";
        protected override IList<MacrofilterOutput> List(Macrofilter macro) => macro.Outputs;
        protected override void Insert(Macrofilter macro, MacrofilterOutput port, int index) => macro.InsertOutput(port, index);
        protected override void Delete(Macrofilter macro, MacrofilterOutput port) => macro.RemoveOutput(port);
    }

    internal class MacrofilterOutputRemoveUndoAction : MacrofilterOutputCreateUndoAction
    {
        public MacrofilterOutputRemoveUndoAction(MacrofilterOutput output, int index) : base(output, index) { }
        public override string Name => "Remove Macrofilter Output";
        public override object Undo() => Add();
        public override object Redo() => Remove();
    }

    internal class MacrofilterRegisterCreateUndoAction : MacrofilterPortCreateRemoveUndoAction<MacrofilterRegister>
    {
        public MacrofilterRegisterCreateUndoAction(MacrofilterRegister register) : this(register, register.ParentMacro.Registers.IndexOf(register)) { }
        protected MacrofilterRegisterCreateUndoAction(MacrofilterRegister register, int index) : base(register.ParentMacro, register, index) { }
        public override string Name => "Add Register";
        protected override IList<MacrofilterRegister> List(Macrofilter macro) => macro.Registers;
        protected override void Insert(Macrofilter macro, MacrofilterRegister port, int index) => macro.InsertRegister(port, index);
        protected override void Delete(Macrofilter macro, MacrofilterRegister port) => macro.RemoveRegister(port);
    }

    internal class MacrofilterRegisterRemoveUndoAction : MacrofilterRegisterCreateUndoAction
    {
        public MacrofilterRegisterRemoveUndoAction(MacrofilterRegister register, int index) : base(register, index) { }
        public override string Name => "Remove Register";
        public override object Undo() => Add();
        public override object Redo() => Remove();
    }

    internal class MacrofilterStartPortPropertyCreateUndoAction : MacrofilterPortCreateRemoveUndoAction<MacrofilterStartPortProperty>
    {
        public MacrofilterStartPortPropertyCreateUndoAction(MacrofilterStartPortProperty property) : this(property, property.ParentMacro.StartPortProperties.IndexOf(property)) { }
        protected MacrofilterStartPortPropertyCreateUndoAction(MacrofilterStartPortProperty property, int index) : base(property.ParentMacro, property, index) { }
        public override string Name => "Add Input Property";
        protected override IList<MacrofilterStartPortProperty> List(Macrofilter macro) => macro.StartPortProperties;
        protected override void Insert(Macrofilter macro, MacrofilterStartPortProperty port, int index) => macro.InsertStartPortProperty(port, index);
        protected override void Delete(Macrofilter macro, MacrofilterStartPortProperty port) => macro.RemoveStartPortProperty(port);
    }

    internal class MacrofilterStartPortPropertyRemoveUndoAction : MacrofilterStartPortPropertyCreateUndoAction
    {
        public MacrofilterStartPortPropertyRemoveUndoAction(MacrofilterStartPortProperty property, int index) : base(property, index) { }
        public override string Name => "Remove Input Property";
        public override object Undo() => Add();
        public override object Redo() => Remove();
    }

    /// <summary>
    /// A port of a macrofilter moved (recorded before the move): undo and redo move it back and forth between the two places.
    /// </summary>
    internal abstract class MacrofilterPortMoveUndoAction<T> : UndoAction where T : class
    {
        private readonly UndoMacroLocator macro;
        private readonly T port;
        private int other;

        protected MacrofilterPortMoveUndoAction(Macrofilter macro, T port)
        {
            this.macro = new UndoMacroLocator(macro);
            this.port = port;
            other = List(macro).IndexOf(port);
        }

        protected abstract IList<T> List(Macrofilter macro);

        protected abstract void Move(Macrofilter macro, T port, int delta);

        private object Swap()
        {
            var current = macro.GetMacro();
            var index = List(current).IndexOf(port);
            Move(current, port, other - index);
            other = index;
            return port;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    internal class MacrofilterInputMoveUndoAction : MacrofilterPortMoveUndoAction<MacrofilterInput>
    {
        public MacrofilterInputMoveUndoAction(MacrofilterInput input) : base(input.ParentMacro, input) { }
        public override string Name => "Move Macrofilter Input";
        protected override IList<MacrofilterInput> List(Macrofilter macro) => macro.Inputs;
        protected override void Move(Macrofilter macro, MacrofilterInput port, int delta) => macro.MoveInput(port, delta);
    }

    internal class MacrofilterOutputMoveUndoAction : MacrofilterPortMoveUndoAction<MacrofilterOutput>
    {
        public MacrofilterOutputMoveUndoAction(MacrofilterOutput output) : base(output.ParentMacro, output) { }
        public override string Name => "Move Macrofilter Output";
        protected override IList<MacrofilterOutput> List(Macrofilter macro) => macro.Outputs;
        protected override void Move(Macrofilter macro, MacrofilterOutput port, int delta) => macro.MoveOutput(port, delta);
    }

    internal class MacrofilterRegisterMoveUndoAction : MacrofilterPortMoveUndoAction<MacrofilterRegister>
    {
        public MacrofilterRegisterMoveUndoAction(MacrofilterRegister register) : base(register.ParentMacro, register) { }
        public override string Name => "Move Register";
        protected override IList<MacrofilterRegister> List(Macrofilter macro) => macro.Registers;
        protected override void Move(Macrofilter macro, MacrofilterRegister port, int delta) => macro.MoveRegister(port, delta);
    }

    internal class MacrofilterStartPortPropertyMoveUndoAction : MacrofilterPortMoveUndoAction<MacrofilterStartPortProperty>
    {
        public MacrofilterStartPortPropertyMoveUndoAction(MacrofilterStartPortProperty property) : base(property.ParentMacro, property) { }
        public override string Name => "Move Input Property";
        protected override IList<MacrofilterStartPortProperty> List(Macrofilter macro) => macro.StartPortProperties;
        protected override void Move(Macrofilter macro, MacrofilterStartPortProperty port, int delta) => macro.MoveStartPortProperty(port, delta);
    }

    /// <summary>
    /// A variant added (recorded after): undo removes it, redo puts the same variant back.
    /// </summary>
    internal class MacrofilterVariantCreateUndoAction : UndoAction
    {
        protected readonly MacrofilterVariant variant;

        public MacrofilterVariantCreateUndoAction(MacrofilterVariant variant) { this.variant = variant; }

        public override string Name => "Add Variant";

        protected object Remove()
        {
            variant.ParentMacro.RemoveVariant(variant);
            return variant.ParentMacro;
        }

        protected object Add()
        {
            variant.ParentMacro.InternalAddVariant(variant);
            variant.ParentMacro.InitVariantMacroInstances(variant);
            return variant;
        }

        public override object Undo() => Remove();

        public override object Redo() => Add();
    }

    internal class MacrofilterVariantRemoveUndoAction : MacrofilterVariantCreateUndoAction
    {
        public MacrofilterVariantRemoveUndoAction(MacrofilterVariant variant) : base(variant) { }

        public override string Name => "Remove Variant";

        public override object Undo() => Add();

        public override object Redo() => Remove();
    }

    /// <summary>
    /// A variant's end port split into fields (recorded after): undo joins it, redo splits it again.
    /// </summary>
    internal class MacrofilterEndPortPropertyExpandUndoAction : UndoAction
    {
        private readonly VariantEndPort port;

        public MacrofilterEndPortPropertyExpandUndoAction(VariantEndPort port) { this.port = port; }

        public override string Name => "Expand Port";

        private VariantEndPort Current => (VariantEndPort)port.FindSibling(port.ParentProgram);

        protected object Join()
        {
            var current = Current;
            current.ParentMacroVariant.UnExpandEndPort(current);
            return current;
        }

        protected object Split()
        {
            var current = Current;
            current.ParentMacroVariant.ExpandEndPort(current);
            return current;
        }

        public override object Undo() => Join();

        public override object Redo() => Split();
    }

    internal class MacrofilterEndPortPropertyUnExpandUndoAction : MacrofilterEndPortPropertyExpandUndoAction
    {
        public MacrofilterEndPortPropertyUnExpandUndoAction(VariantEndPort port) : base(port) { }

        public override string Name => "Collapse Port";

        public override object Undo() => Split();

        public override object Redo() => Join();
    }
}
