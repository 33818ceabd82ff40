using System;
using System.Collections.Generic;
using System.Linq;

using WelreVio.Program;
using Amr;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// The queue ports processors encapsulates the logic of ports processing for 
    /// the queue-related filters. The queue access, queue visualization, (de)serialization and monitoring 
    /// need special ports processing. The queue port creation logic eliminates retrieving port by name, 
    /// validating its purpose (raising error if there is a collision), assigning the local source variable 
    /// for the input port and verifying it with the requirements.
    /// </summary>
    sealed class QueuePortsProcessor
    {
        /// <summary>
        /// These are copies of the instance's port lists; pulling a port removes it, so whatever is
        /// left at the final check was never handled.
        /// </summary>
        List<FilterInstanceInput> inputs;
        List<FilterInstanceOutput> outputs;
        ConnectionsState connectionsState;
        InstancePropertyOutputCreator propertyCreator;
        CodeNode parentScope;

        public QueuePortsProcessor(FilterInstance instance, ConnectionsState connectionsState, CodeNode parent)
        {
            this.inputs = new List<FilterInstanceInput>(instance.Inputs);
            this.outputs = new List<FilterInstanceOutput>(instance.Outputs);
            this.connectionsState = connectionsState;
            this.propertyCreator = InstancePropertyOutputCreator.TryCreate(instance);
            this.parentScope = parent;
        }

        public ConnectionsState ConnectionState { get { return connectionsState; } }

        /// <summary>
        /// Verifies if there is no more ports unhandled.
        /// </summary>
        public void DoFinalVerify()
        {
            // Virtual outputs may remain because they are property outputs handled by the property
            // creator.
            if (inputs.Count > 0 || outputs.Any(delegate(FilterInstanceOutput o) { return !o.IsVirtual; }))
                throw new CodeGenException("Filter instance contains ports with unknown purpose.");
        }

        /// <summary>
        /// Assigns the given expression in the local scope (CodeNode) as the value represented by
        /// the filter instance output port.
        /// </summary>
        public void SetOutputDataSource(FilterInstanceOutput output, Expression variable)
        {
            foreach (Connection connection in output.Connections)
                connectionsState.AddConnection(connection, variable);
            if (propertyCreator != null)
                propertyCreator.SetDataSource(output, variable);
        }

        /// <summary>
        /// Tries to find the output port by its name and returns it,
        /// raising the CodeGenException in case where the port can not be found.
        /// </summary>
        public FilterInstanceOutput PullOutput(string name)
        {
            // Only real outputs are matched; virtual property outputs with the same name are
            // ignored.
            FilterInstanceOutput output = outputs.Find(delegate(FilterInstanceOutput o) { return !o.IsVirtual && o.OutputType.Name == name; });
            if (output == null)
                throw new CodeGenException(string.Format("Output \"{0}\" not present in the queue access filter.", name));
            outputs.Remove(output);
            return output;
        }

        /// <summary>
        /// Tries to find the input port by its name and returns it,
        /// raising the CodeGenException in case where the port can not be found.
        /// </summary>
        public FilterInstanceInput PullInput(string name)
        {
            // Removing the port means pulling the same name twice throws the second time.
            FilterInstanceInput input = inputs.Find(delegate(FilterInstanceInput i) { return i.InputType.Name == name; });
            if (input == null)
                throw new CodeGenException(string.Format("Input \"{0}\" not present in the queue access filter.", name));
            inputs.Remove(input);
            return input;
        }

        /// <summary>
        /// Pulls the output port from the port processor, assigns the local variable or constant
        /// to it and returns this local variable id. In case where the output is not connected, the 
        /// check is performed on whether the type of variable or constant is the same as required
        /// parameter type, it is created anyway and returned.
        /// </summary>
        public Expression PullSimpleOutputVariable(FilterInstanceOutput output, PinDataType requiredType)
        {
            // A target the connection state already assigned is reused; otherwise a helper
            // variable of the port's declared type is created.
            Expression result = connectionsState.TryGetOutputAssignment(output);
            if (result == null)
                result = connectionsState.CreateHelperVariable(output.OutputType.Type, parentScope);
            // This is a typedef-level identity check, not an assignability check, because the
            // queue call writes straight into this variable.
            if (!TypesConversion.AreTypesSameTypedefs(result.Type, requiredType))
                throw new CodeGenException(string.Format("Queue access filter output \"{0}\" types mismatch. Resulting type is \"{1}\" but \"{2}\" expected.", output.Name, result.Type, requiredType));

            SetOutputDataSource(output, result);
            return result;
        }

        public Expression PullSimpleOutputVariable(string name, PinDataType requiredType)
        {
            return PullSimpleOutputVariable(PullOutput(name), requiredType);
        }

        public bool IsOutputUsed(FilterInstanceOutput output)
        {
            // An output counts as used when it is connected or when a property output still
            // present is based on it.
            return output.IsConnected || outputs.Any(delegate(FilterInstanceOutput o) { return o.IsVirtual && o.PropertyBaseName == output.Name; });
        }

        /// <summary>
        /// Pulls the output port from the port processor and assigns the local variable to it,
        /// but only if the output is connected. Otherwise, nothing is done.
        /// </summary>
        public Expression PullConnectedOutputVariable(string name, PinDataType requiredType)
        {
            FilterInstanceOutput output = PullOutput(name);
            // The output is removed even when unused, so the final check does not complain about
            // it.
            if (!IsOutputUsed(output))
                return null;
            return PullSimpleOutputVariable(output, requiredType);
        }

        /// <summary>
        /// Pulls the input port from the port processor and verifies that it gets the local expression
        /// with the type compatible with type required for this port. If the input is connected, 
        /// the local value is created based on the connection otherwise the external type value is used.
        /// </summary>
        /// <param name="input">Processed input value.</param>
        /// <param name="requiredType">Required type for the input.</param>
        /// <returns>Expression representing the input port source value.</returns>
        public Expression PullSimpleInputSource(FilterInstanceInput input, PinDataType requiredType)
        {
            Expression result;
            if (input.IsConnected)
                result = TypesConversion.ConvertVariableToType(connectionsState.FinishConnection(input.Connection), input.InputType.Type);
            else
                result = connectionsState.CreateConst(input.DefaultData, input.ExternalValue);
            // Assignability is enough here because the value is only passed as an argument.
            if (!TypesConversion.VerifyTypeAssignment(requiredType, result.Type))
                throw new CodeGenException(string.Format("Queue access filter input \"{0}\" types mismatch. Source type is \"{1}\" but \"{2}\" expected.", input.Name, result.Type, requiredType));
            return result;
        }

        /// <summary>
        /// Pulls the input port from the port processor and verifies that it gets the local expression
        /// with the type compatible with type required for this port. The input port value source is 
        /// determined in the same manner as for the <see cref="PullSimpleInputSource(FilterInstanceInput,PinDataType)"/>.
        /// </summary>
        public Expression PullSimpleInputSource(string name, PinDataType requiredType)
        {
            return PullSimpleInputSource(PullInput(name), requiredType);
        }

        /// <summary>
        /// Generates the code for the instance properties (the global queue access filter 
        /// does have some properties).
        /// </summary>
        /// <returns>CodeNode subtree or null if this queue access filter has no properties.</returns>
        public CodeNode GeneratePropertyReads()
        {
            if (propertyCreator == null)
                return null;
            // The property reads are placed in the parent node's scope.
            return propertyCreator.GeneratePropertyReads(connectionsState, parentScope);
        }
    }
}
