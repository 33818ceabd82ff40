/*
 * Stores a filter instance output as its owning instance plus the output's name, so an undo step
 * can find the current output object later. GetInstanceOutput resolves the instance through the
 * base locator and then looks the output up by name, throwing InvalidOperationException when no
 * output has that name. Equality and hash code extend the base locator's with the port name.
 */
using System;

namespace WelreVio.Program
{
    internal class UndoInstanceOutputLocator : UndoInstanceLocator, IUndoPortLocator
    {
        public UndoInstanceOutputLocator(FilterInstanceOutput output)
                : base(output.ParentFilter)
        {
            // Only the name is kept; GetInstanceOutput looks the output object up again each time
            // it is called.
            portName = output.Name;
        }

        public UndoInstanceOutputLocator(FilterInstance instance, string outputName)
            : base(instance)
        {
            portName = outputName;
        }

        public FilterInstanceOutput GetInstanceOutput()
        {
            FilterInstance instance = GetInstance();
            FilterInstanceOutput output = instance.FindOutput(portName);
            if (output == null)
                throw new InvalidOperationException(
                    string.Format("Unable to locate output \"{0}\" of filter instance \"{1}\".",
                                  portName, instance.FullLocationDescription));
            return output;
        }

        public Port GetPort()
        {
            return GetInstanceOutput();
        }

        protected bool Equals(UndoInstanceOutputLocator other)
        {
            return base.Equals(other) && string.Equals(portName, other.portName);
        }

        public override int GetHashCode()
        {
            // XOR-combines the base hash with the port name's hash, matching Equals, which also
            // requires both parts to be equal.
            return base.GetHashCode() ^ portName.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as UndoInstanceOutputLocator);
        }

        string portName;
    }
}
