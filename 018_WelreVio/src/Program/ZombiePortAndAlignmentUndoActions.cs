using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Repository;
using WelreVio.UndoEngine;

// Undo actions of zombie ports: ports that a saved instance has but its filter type lacks.
namespace WelreVio.Program
{
    /// <summary>
    /// A zombie input removed (recorded before): undo adds it back with its value and connection, redo removes it.
    /// </summary>
    internal class InstanceZombieInputRemovedUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private readonly FilterRepoZombieInput type;
        private readonly bool dropWhenDisconnected;
        private readonly Data value;
        private readonly OutputPort source;

        public InstanceZombieInputRemovedUndoAction(FilterInstanceInput input, bool dropWhenDisconnected)
        {
            instance = input.ParentFilter;
            type = (FilterRepoZombieInput)input.InputType;
            this.dropWhenDisconnected = dropWhenDisconnected;
            value = input.DefaultData;
            source = input.Connection?.SourcePort;
        }

        public override string Name => "Remove Invalid Input";

        public override object Undo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var input = current.AddInvalidInput(type);
            input.DropWhenDisconnected = dropWhenDisconnected;
            if (value != null) input.InternalSetDefaultData(value);
            if (source != null)
                Connection.MakeConnection((OutputPort)source.FindSibling(current.ParentProgram), input, current.ParentProgram);
            return input;
        }

        public override object Redo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            current.RemoveInvalidInput(current.FindInput(type.Name));
            return current;
        }
    }

    /// <summary>
    /// A zombie output removed (recorded before): undo adds it back with its connections, redo removes it.
    /// </summary>
    internal class InstanceZombieOutputRemovedUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private readonly FilterRepoZombieOutput type;
        private readonly bool dropWhenDisconnected;
        private readonly List<InputPort> destinations;

        public InstanceZombieOutputRemovedUndoAction(FilterInstanceOutput output, bool dropWhenDisconnected)
        {
            instance = output.ParentFilter;
            type = (FilterRepoZombieOutput)output.OutputType;
            this.dropWhenDisconnected = dropWhenDisconnected;
            destinations = output.Connections.Select(c => c.DestinationPort).ToList();
        }

        public override string Name => "Remove Invalid Output";

        public override object Undo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var output = current.AddInvalidOutput(type);
            output.DropWhenDisconnected = dropWhenDisconnected;
            foreach (var destination in destinations)
                Connection.MakeConnection(output, (InputPort)destination.FindSibling(current.ParentProgram), current.ParentProgram);
            return output;
        }

        public override object Redo()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            current.RemoveOutput(current.FindOutput(type.Name));
            return current;
        }
    }

    /// <summary>
    /// A zombie port renamed to a free name (recorded before): undo and redo swap its names.
    /// </summary>
    internal class InstanceZombieInputRenamedUndoAction : UndoAction
    {
        private readonly FilterRepoZombieInput input;
        private string other;

        public InstanceZombieInputRenamedUndoAction(FilterInstance instance, FilterRepoZombieInput input, string newName)
        {
            this.input = input;
            other = input.Name == newName ? null : input.Name;
        }

        public override string Name => "Rename Invalid Input";

        private object Swap()
        {
            var name = input.Name;
            if (other != null) input.SetName(other);
            other = name;
            return input;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    internal class InstanceZombieOutputRenamedUndoAction : UndoAction
    {
        private readonly FilterRepoZombieOutput output;
        private string other;

        public InstanceZombieOutputRenamedUndoAction(FilterInstance instance, FilterRepoZombieOutput output, string newName)
        {
            this.output = output;
            other = output.Name == newName ? null : output.Name;
        }

        public override string Name => "Rename Invalid Output";

        private object Swap()
        {
            var name = output.Name;
            if (other != null) output.SetName(other);
            other = name;
            return output;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// A zombie input that got a valid type again (recorded after): undo makes it a zombie again, redo gives the valid type back.
    /// </summary>
    internal class InstanceInputDezombiedUndoAction : UndoAction
    {
        private readonly FilterInstanceInput input;
        private readonly IRepoInput validType;
        private readonly string zombieName;

        public InstanceInputDezombiedUndoAction(FilterInstanceInput input) : this(input, input.Name) { }

        public InstanceInputDezombiedUndoAction(FilterInstanceInput input, string zombieName)
        {
            this.input = input;
            validType = input.InputType;
            this.zombieName = zombieName;
        }

        public override string Name => "Restore Input";

        public override object Undo()
        {
            input.ResyncPinType(FilterRepoZombieInput.FromInput(validType, zombieName), input.ParentFilter.TypeParam);
            return input;
        }

        public override object Redo()
        {
            input.ResyncPinType(validType, input.ParentFilter.TypeParam);
            return input;
        }
    }

    /// <summary>
    /// A zombie output that got a valid type again (recorded after): undo makes it a zombie again, redo gives the valid type back.
    /// </summary>
    internal class InstanceOutputDezombiedUndoAction : UndoAction
    {
        private readonly FilterInstanceOutput output;
        private readonly IRepoOutput validType;
        private readonly string zombieName;

        public InstanceOutputDezombiedUndoAction(FilterInstanceOutput output, string zombieName, bool revertVirtual)
        {
            this.output = output;
            validType = output.OutputType;
            this.zombieName = zombieName;
        }

        public override string Name => "Restore Output";

        public override object Undo()
        {
            output.ResyncPinType(FilterRepoZombieOutput.FromOutput(validType, zombieName));
            output.RefreshPortType(instanceModeChange: false);
            return output;
        }

        public override object Redo()
        {
            output.ResyncPinType(validType);
            output.RefreshPortType(instanceModeChange: false);
            return output;
        }
    }

    /// <summary>
    /// A property output made a zombie by hand (recorded before): undo gives its property type back, redo makes it a zombie again.
    /// </summary>
    internal class InstanceVirtualOutputManuallyZombifiedUndoAction : UndoAction
    {
        private readonly FilterInstanceOutput output;
        private IRepoOutput other;

        public InstanceVirtualOutputManuallyZombifiedUndoAction(FilterInstanceOutput output)
        {
            this.output = output;
            other = output.OutputType;
        }

        public override string Name => "Make Output Invalid";

        private object Swap()
        {
            var type = output.OutputType;
            output.ResyncPinType(other);
            output.RefreshPortType(instanceModeChange: false);
            other = type;
            return output;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }

    /// <summary>
    /// The values of an instance's alignment inputs before a change (e.g. extracting a macrofilter): undo and redo swap them.
    /// </summary>
    internal class InstanceAlignmentChangedUndoAction : UndoAction
    {
        private readonly FilterInstance instance;
        private Dictionary<string, Data> other;

        public InstanceAlignmentChangedUndoAction(FilterInstance instance)
        {
            this.instance = instance;
            other = Values(instance);
        }

        private static Dictionary<string, Data> Values(FilterInstance instance) =>
            instance.Inputs.Where(i => i.IsAlignmentProvider && i.DefaultData != null).ToDictionary(i => i.Name, i => i.DefaultData);

        public override string Name => "Change Alignment";

        private object Swap()
        {
            var current = instance.FindSibling(instance.ParentProgram);
            var values = Values(current);
            foreach (var pair in other)
                current.FindInput(pair.Key)?.InternalSetDefaultData(pair.Value);
            other = values;
            return current;
        }

        public override object Undo() => Swap();

        public override object Redo() => Swap();
    }
}
