using System;
using System.Linq;

using WelreVio.Program;


namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Instance PortProperty generator class specific virtual ports implementation.
    /// </summary>
    internal sealed class InstancePropertyOutputCreator
    {
        /// <summary>
        /// One entry per connected virtual output, paired with the output on the same instance
        /// whose data it reads.
        /// </summary>
        private class PropertyItem
        {
            public FilterInstanceOutput VirtualOutput;              // base on the output part of the virtual port (of the instance)
            public FilterInstanceOutput BaseOutput;                 // base on the port which provides the data (the instance which provides for the instance in question)
            public Expression BaseSourceVariable;                   // to be set when preparing a statement
        }

        /// <summary>
        /// Filled once by the constructor. It can be empty when virtual outputs exist but none of
        /// them is connected.
        /// </summary>
        private readonly PropertyItem[] items;

        public InstancePropertyOutputCreator(FilterInstance instance)
        {
            if (instance == null) throw new ArgumentNullException("instance");

            // make a set of items in this virtual PortProperty representative
            items = instance.Outputs
                .Where(o => o.IsVirtual && 
                    o.IsConnected)              // if a port is not connected so do not bother
                .Select(o => new PropertyItem() { VirtualOutput = o })
                .ToArray();

            // find the actual base output for each item
            foreach (PropertyItem item in items)
            {
                // The base port is found by name on the same instance. A missing name stops
                // generation here, so a read without a data source is never produced.
                FilterInstanceOutput baseOutput = instance.FindOutput(item.VirtualOutput.PropertyBaseName);
                if (baseOutput == null)
                    throw new CodeGenException("Unable to find virtual property base port \"" + item.VirtualOutput.PropertyBaseName + "\" for property port \"" +
                        item.VirtualOutput.Name + "\" of filter " + instance.FullLocationDescription + ".");
                item.BaseOutput = baseOutput;
                // initialize base source variable to null
                item.BaseSourceVariable = null;
            }
        }

        /// <summary>
        /// Creates InstanceOutputPropertyCreator for the given instance or returns
        /// null if the instance has no virtual outputs.
        /// </summary>
        public static InstancePropertyOutputCreator TryCreate(FilterInstance instance)
        {
            if (instance == null) throw new ArgumentNullException("instance");

            // Returns null only when no output is virtual. The created object may still hold no
            // items if none of its virtual outputs is connected.
            if (instance.Outputs.Any(output => output.IsVirtual))
                return new InstancePropertyOutputCreator(instance);
            else
                return null;
        }

        /// <summary>
        /// Checks if the given select output contains generated code
        /// for using source variable. if false, then it is not necessary to generate
        /// a code which would set the corresponding source variable.
        /// </summary>
        public bool RequiresDataSource(FilterInstanceOutput output)
        {
            // True when at least one connected virtual output reads from this output. After
            // construction BaseOutput is never null, so a null argument matches nothing.
            return items.Any(i => i.BaseOutput == output);
        }

        /// <summary>
        /// Sets the source variable for the given output instance.
        /// </summary>
        /// <param name="output"></param>
        /// <param name="source"></param>
        public void SetDataSource(FilterInstanceOutput output, Expression source)
        {
            if (output == null) throw new ArgumentNullException("output");
            if (source == null) throw new ArgumentNullException("source");

            // Several virtual outputs may share one base output, and all of them receive the same
            // source.
            foreach (PropertyItem item in items)
            {
                if (item.BaseOutput == output)
                    item.BaseSourceVariable = source;
            }
        }

        /// <summary>
        /// The status constraint and access node are built from the property name after TrimEnd(1),
        /// not from the full virtual property name.
        /// </summary>
        private CodeNode CreateStatusPropertyRead(Expression source, Expression dest, StatusProperyType type, PropertyItem item, CodeNode parent)
        {
            PortPropertyName property = item.VirtualOutput.Property;
            property = property.TrimEnd(1);
            string propertyName = property.ToString();

            StatusConstraint constraint = StatusConstraint.Create(
                item.BaseOutput, propertyName, type == StatusProperyType.ArrayElementStatus);

            return StatusPropertyAccessNode.CreateAccessNode(source, dest, type, constraint, propertyName, parent);
        }

        /// <summary>
        /// Generates a property read statements for each virtual output port which is connected. 
        /// The source virtual port is found by iterating from the artificial output (which serves as 
        /// a virtual port) up to the expample. The connections of the original virtual port undergo
        /// a processing stage - they are being redirected to the newly generated property reading
        /// variables. In fact it is equivalent to replacing the virtual port employment by the output
        /// property port.
        /// </summary>
        /// <param name="state"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public CodeNode GeneratePropertyReads(ConnectionsState state, CodeNode parent)
        {
            // Returns null rather than an empty collection when there is nothing to read.
            if (items == null || items.Length == 0) return null;
            NodesCollection collection = new NodesCollection(parent);

            foreach (PropertyItem item in items)
            {
                FilterInstanceOutput virtualOutput = item.VirtualOutput;

                Expression baseSource = item.BaseSourceVariable;
                // Virtual outputs cannot take part in in-place processing, so an in-place sibling
                // aborts generation.
                if (state.InplaceMap.FindInplaceSibling(virtualOutput) != null)
                {
                    throw new InplaceProcessingException(virtualOutput);
                }

                // SetDataSource must have been called for this item's base output before this
                // method runs.
                if (baseSource == null)
                    throw new CodeGenException("Unable to generate code for virtual property output \"" + 
                        virtualOutput.FullLocationDescription + "\". Source variable for base port not set.");

                PinDataType baseTypeCheck = item.BaseOutput.FindOutputDataType(ConnectionMode.Normal);
                PinDataType virtualPortType = item.VirtualOutput.FindOutputDataType(ConnectionMode.Normal);
                // Full type equality is required: the source variable must have exactly the base
                // port's type.
                if (!baseSource.Type.Equals(baseTypeCheck, PinDataType.TypeEquality.FullTypeEquality))
                    throw new CodeGenException(String.Format("Output property access source variable type mismatch. Expected \"{0}\" but \"{1}\" encountered.",
                        baseTypeCheck, baseSource.Type));

                // An existing assignment for the virtual output is reused. Otherwise a helper
                // variable of the virtual port's type is created in the parent scope.
                Expression virtualPortExpr = state.TryGetOutputAssignment(virtualOutput);
                if (virtualPortExpr == null)
                    virtualPortExpr = state.CreateHelperVariable(virtualPortType, parent);

                // The collection is registered as a consumer before any read node is appended to
                // it.
                virtualPortExpr.AddConsumer(collection);

                if (virtualOutput.Property.EndsWith("Status"))
                {
                    collection.AppendNode(CreateStatusPropertyRead(baseSource, virtualPortExpr, 
                        StatusProperyType.PortStatus, item, collection));
                }
                else if (virtualOutput.Property.EndsWith("ElementStatus"))
                {
                    collection.AppendNode(CreateStatusPropertyRead(baseSource, virtualPortExpr,
                        StatusProperyType.ArrayElementStatus, item, collection));
                }
                else
                {
                    collection.AppendNode(OutputPropertyCommon.CreatePropertyReadAssignment(
                        virtualPortExpr, baseSource, virtualOutput.Property.ToString(), collection));
                }

                // The virtual port's connections are redirected to the variable that now holds the
                // read value, so consumers never refer to the virtual port itself.
                foreach (Connection con in virtualOutput.Connections)
                    state.AddConnection(con, virtualPortExpr);
            }

            return collection;
        }
    }
}
