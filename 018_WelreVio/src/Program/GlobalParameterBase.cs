using ZENLEVIO.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Expressions;
using WelreVio.Repository;
namespace WelreVio.Program
{
    /// <summary>
    /// Global parameter port is output port of procedure - and therefore can be connected with any filter input in task program module.
    /// It is not owned by any macrofilter but by the global module.
    /// </summary>
    public abstract class GlobalParameterBase : OutputPort
    {
        protected ProgramModule parentModule;
        protected string identifier;

        /// <summary>
        /// Get default AmrData of global parameter.
        /// </summary>
        public abstract Data DefaultData { get; }
        /// <summary>
        /// Title displayed over filter instance tips
        /// </summary>
        public abstract string TooltipTitle { get; }
        public override PortPropertyName Property
        {
            get { return PortPropertyName.Empty; }
        }
        public virtual PinDataType OriginalDataType
        {
            get { return DataType; }
        }
        /// <summary>
        /// Gets current global parameter's access type.
        /// </summary>
        public abstract GlobalParameterAccess Access { get; }
        /// <summary>
        /// Gets or sets external value.
        /// </summary>
        public string ExternalValue { get; set; }
        /// <summary>
        /// The clone is bound to the given module, which is meant for copying a parameter into a
        /// cloned program.
        /// </summary>
        public abstract GlobalParameterBase CloneDeep(ProgramModule clonedParentModule);
        /// <summary>
        /// Constructs a new global parameter port.
        /// </summary>
        /// <param name="parentModule">Parent module. Cannot be null.</param>
        /// <param name="identifier">Identifier of the global parameter port. Cannot be null.</param>
        protected GlobalParameterBase(ProgramModule parentModule, string identifier)
        {
            string message;
            if (!DataHelper.IsValidIdentifier(identifier, out message))
                throw new ArgumentException(Translator.Tr("'{0}' is not a valid identifier for a global parameter.", identifier) + "\n" + message);
            // The identifier is validated before the null check on parentModule, so an invalid
            // identifier is reported first.
            this.parentModule = parentModule ?? throw new ArgumentNullException("parentModule");
            this.identifier = identifier;
            ExternalValue = null;
        }
        /// <summary>
        /// Constructs a new global parameter port with randomly generated identifier.
        /// </summary>
        /// <param name="parentModule">Parent module. Cannot be null.</param>
        protected GlobalParameterBase(ProgramModule parentModule)
            : this(parentModule, GenerateIdentifier(parentModule.ParentProgram))
        {
        }
        /// <summary>
        /// Copies identifier and external binding from stencil.
        /// </summary>
        /// <param name="stencil">Template object.</param>
        protected GlobalParameterBase(GlobalParameterBase stencil, ProgramModule parentModule)
        {
            if (parentModule == null)
                throw new ArgumentNullException("parentModule");
            if (parentModule.ParentProgram == null)
                throw new ArgumentException();
            this.parentModule = parentModule;
            // The identifier is copied as-is and is not checked for uniqueness, so FindSibling can
            // find the matching port in a cloned program.
            identifier = stencil.identifier;
            ExternalValue = stencil.ExternalValue;
        }
        internal virtual Struct ToAmr()
        {
            var res = new Struct(Amr.Type.Env.GetType("GlobalParameter"));
            var portData = res["Port"].asStruct();
            portData["Name"].asString().Value = Identifier;
            portData["Type"].asString().Value = DataType.GetFullTypeExpression();
            // The external value is passed along so the stored default can carry the external
            // binding.
            portData["Default"] = Amr.Type.WriteDataToRValue(DefaultData, ExternalValue);
            res["Access"].asString().Value = Access.ToString().ToLower();
            return res;
        }
        public override string Identifier
        {
            get { return identifier; }
        }
        public override ProgramModel ParentProgram
        {
            get { return parentModule.ParentProgram; }
        }
        protected override ProgramChangeService ChangeService
        {
            get { return parentModule.ParentProgram.ChangeService; }
        }
        public override ProgramModule ParentModule
        {
            get { return parentModule; }
        }
        public override Macrofilter ParentMacro
        {
            get { return null; }
        }
        public override MacrofilterVariant ParentMacroVariant
        {
            get { return null; }
        }
        public override MacrofilterVariantSection ParentMacroSection
        {
            get { return null; }
        }
        /// <summary>
        /// Removes this global parameter from its parent module.
        /// Disconnects any associated connections.
        /// </summary>
        public void Remove()
        {
            ChangeService.BeginTransaction();
            try
            {
                ParentProgram.RemoveExternal(this, true);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }
        /// <summary>
        /// Removes this global parameter from its parent module, then replaces it
        /// in all places of use with another global parameter.
        /// </summary>
        /// <param name="port">New global port.</param>
        public virtual void ReplaceWith(GlobalParameterBase port)
        {
            if (port == null)
                throw new ArgumentNullException("port");
            if (port.ParentProgram != ParentProgram)
                throw new ArgumentException("Unable to replace global port with port from different model.");
            // Create a set of input ports 
            var groupedConnectedInputs = new Dictionary<Macrofilter, List<InputPort>>();
            foreach (var connection in this.Connections)
            {
                var destinationInput = connection.DestinationPort;
                // Inputs that have no parent macro lose their connection and are not reconnected
                // to the new port.
                if (destinationInput.ParentMacro == null)
                    continue;
                if (!groupedConnectedInputs.ContainsKey(destinationInput.ParentMacro))
                    groupedConnectedInputs.Add(destinationInput.ParentMacro, new List<InputPort>());
                groupedConnectedInputs[destinationInput.ParentMacro].Add(destinationInput);
            }

            ChangeService.BeginTransaction();
            try
            {
                // Mode automation is suspended for each affected macro while connections change.
                // Instance modes are refreshed only if no other suspension is still active.
                foreach (var parentMacro in groupedConnectedInputs.Keys)
                    parentMacro.SuspendModeAutomation();

                this.DisconnectAll();
                ParentProgram.RemoveExternal(this, false);
                ParentProgram.AddExternal(port);
                foreach (var parentMacroEntry in groupedConnectedInputs)
                {
                    foreach (var destinationInput in parentMacroEntry.Value)
                        Connection.MakeConnection(port, destinationInput, ParentProgram);
                    parentMacroEntry.Key.ResumeModeAutomation();
                    if (!parentMacroEntry.Key.IsModeAutomationSuspended)
                        parentMacroEntry.Key.RefreshInstanceModes();
                }
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }
        /// <summary>
        /// For input ports connected to this global parameter changes the source of connection to a new global parameter.
        /// </summary>
        /// <param name="input">Input port for which source of connection will be changed.</param>
        /// <param name="newSource">New source of connection.</param>
        protected void SwitchConnectionToNewSource(InputPort input, GlobalParameterBase newSource)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            if (newSource == null)
                throw new ArgumentNullException("newSource");
            if (!input.IsConnected || input.Connection.SourcePort != this || newSource.ParentProgram != this.ParentProgram)
                throw new ArgumentException();
            if (newSource == this)
                return;
            input.Connection.InternalRemove();
            Connection.MakeConnection(newSource, input, ParentProgram);
        }
        /// <summary>
        /// Generates a random identifier for the port.
        /// </summary>
        /// <param name="program">Business model in which the identifier is valid.</param>
        /// <returns>Generated identifier.</returns>
        protected static string GenerateIdentifier(ProgramModel program)
        {
            string generated;
            do
            {
                // Guid hyphens are replaced with underscores to form a valid identifier. The loop
                // repeats on the unlikely chance of a collision with an existing name.
                generated = "ext_con_" + Guid.NewGuid().ToString().Replace('-', '_');
            }
            while (program.FindExternal(generated) != null);
            return generated;
        }
        protected internal virtual void OnConnectedInputPortDataTypeChanged(InputPort input)
        {
        }
        /// <summary>
        /// The sibling is matched by identifier in the cloned model. Null is returned if no port
        /// there has that identifier.
        /// </summary>
        public override Port FindSibling(ProgramModel clonedModel)
        {
            return clonedModel.FindExternal(Identifier);
        }
    }
}
