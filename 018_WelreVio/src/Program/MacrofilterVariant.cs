/*
 * Models one variant of a macrofilter. The variant keeps no input or start-port objects of its
 * own: it reads the parent macro's inputs, registers and start properties on every access, and
 * swaps the fork for its nillability-dropped twin when the label calls for it. It owns three
 * instance sections (acquire, process, finalize) and shares the parent's initialization section.
 * Loading is two-step: CreateEmptyVariantFromAmr builds the shell, then LoadInstancesFromAmr fills
 * instances, end-port mappings, expanded properties and attributes. Edits run inside
 * change-service transactions with undo actions, and execution pointers are set by
 * PrepareForExecution and cleared by ResetExecutionState.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreVio.Program;
using WelreVio.Program.Problems;
using TallaRo;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;
using ZENLEVIO.Common;
using LogLevel = TallaRo.LogLevel;

namespace WelreVio.Program
{
    /// <summary>
    /// Per-variant end ports are fetched from the parent's port objects with GetVariantPort(this),
    /// so every collection below reflects the macro's current state rather than a cached copy.
    /// </summary>
    [DebuggerDisplay("{FullLocationDescription} ({GetType().Name, nq})")]
    public class MacrofilterVariant : IDescribedItem, IAmrInputsContainer, ISiblingFinder<MacrofilterVariant>
    {
        /// <summary>
        /// Yields one port per parent input, in parent order. When CanDropForkNillability holds,
        /// the fork input is replaced by its nillability-dropped port, so a labeled variant sees a
        /// non-nil fork value while the other inputs yield their shared Port.
        /// </summary>
        public IEnumerable<VariantStartPort> Inputs
        {
            get
            {
                foreach (var item in parentMacro.Inputs)
                {
                    if (item.IsFork && CanDropForkNillability)
                        yield return item.PortWithDroppedNullability;
                    else
                        yield return item.Port;
                }
            }
        }

        /// <summary>
        /// Skips the parent's Fork by reference comparison and casts every other input's Port.
        /// Unlike Inputs, it never returns a nillability-dropped port, because the fork is the only
        /// input that has one here.
        /// </summary>
        public IEnumerable<MacrofilterVariantInput> InputsWithoutFork
        {
            get
            {
                foreach (var item in parentMacro.Inputs)
                {
                    if (item != ParentMacro.Fork)
                    {
                        yield return (MacrofilterVariantInput)item.Port;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the macro is not a variant step, when the fork type is basic, or for
        /// the Nil variant. Otherwise it returns the plain fork port, even when
        /// CanDropForkNillability would make Inputs yield the dropped-nullability twin.
        /// </summary>
        public VariantStartPort ForkPort
        {
            get
            {
                if (ParentMacro.Structure != MacroStructure.VariantStep)
                    return null;
                if (ParentMacro.ForkDataType.IsBasicType)
                    return null;
                if (Label == VariantLabel.Nil)
                    return null;
                else
                    return ParentMacro.ForkVariantableStartPort.Port;
            }
        }

        /// <summary>
        /// Empty for a rethrowing error handler, because InternalSetLabel removes that variant's
        /// output ports. Otherwise each parent output contributes the port object it keeps for this
        /// variant, cast to the variant-output type.
        /// </summary>
        public IEnumerable<MacrofilterVariantOutput> Outputs
        {
            get
            {
                if (!CanAssignOutputs)
                    yield break;
                foreach (var item in parentMacro.Outputs)
                {
                    yield return (MacrofilterVariantOutput)item.GetVariantPort(this);
                }
            }
        }

        /// <summary>
        /// Applies the same fork rule as Inputs to register start ports: a register that is the
        /// fork yields its dropped-nullability port when CanDropForkNillability holds.
        /// </summary>
        public IEnumerable<VariantStartPort> RegisterStartPorts
        {
            get
            {
                foreach (var item in parentMacro.Registers)
                {
                    if (item.IsFork && CanDropForkNillability)
                        yield return item.StartPort.PortWithDroppedNullability;
                    else
                        yield return item.StartPort.Port;
                }
            }
        }

        /// <summary>
        /// Gated by CanAssignOutputs like Outputs, because rethrowing error handlers also lose
        /// their register end ports in InternalSetLabel.
        /// </summary>
        public IEnumerable<RegisterVariantEndPort> RegisterEndPorts
        {
            get
            {
                if (!CanAssignOutputs)
                    yield break;
                foreach (var item in parentMacro.Registers)
                {
                    yield return item.EndPort.GetVariantPort(this);
                }
            }
        }

        /// <summary>
        /// Only properties accepted by HasPort are listed, which means properties of this macro
        /// whose base port is not the fork, or whose property exists on the fork's current data
        /// type. Fork-based properties then follow the same dropped-nullability rule as Inputs.
        /// </summary>
        public IEnumerable<VariantStartPort> VariantStartProperties
        {
            get
            {
                foreach (var item in parentMacro.StartPortProperties.Where(HasPort))
                {
                    if (item.BasePort.IsFork && CanDropForkNillability)
                        yield return item.PortWithDroppedNullability;
                    else
                        yield return item.Port;
                }
            }
        }

        public IEnumerable<MacrofilterStartPortProperty> MacroStartProperties
        {
            // Maps the variant start ports back to their parent definitions and drops any parent
            // that is not a macrofilter start-port property.
            get { return VariantStartProperties.Select(p => p.Parent).OfType<MacrofilterStartPortProperty>(); }
        }

        /// <summary>
        /// Register properties come before output properties. Both sources are already empty for a
        /// rethrowing handler, so the early exit only saves the enumeration.
        /// </summary>
        public IEnumerable<MacrofilterVariantEndPortProperty> EndPortProperties
        {
            get
            {
                if (!CanAssignOutputs)
                    yield break;
                //macro register properties
                foreach (var register in RegisterEndPorts)
                {
                    foreach (var property in register.VariantProperties)
                    {
                        yield return property;
                    }
                }

                //macro output properties
                foreach (var output in Outputs)
                {
                    foreach (var property in output.VariantProperties)
                    {
                        yield return property;
                    }
                }
            }

        }

        /// <summary>
        /// Rebuilds the register list from the variant start ports, so it follows the same parent
        /// order as RegisterStartPorts.
        /// </summary>
        public IEnumerable<MacrofilterRegister> Registers { get { return RegisterStartPorts.Select(p => p.Parent).OfType<RegisterVariantableStartPort>().Select(sp => sp.Parent); } }

        /// <summary>
        /// Collects the start-side ports that can carry a data source label: inputs, then
        /// registers, then start properties. LoadInstancesFromAmr uses this list to check that
        /// labels are unique. Inputs are converted with 'as', so an input whose parent is not a
        /// MacrofilterInput appears as null.
        /// </summary>
        public IEnumerable<ILabelablePort> LabelableStartPorts
        {
            get
            {
                foreach (var output in Inputs)
                    yield return output.Parent as MacrofilterInput;
                foreach (var prevPort in Registers)
                    yield return prevPort;
                foreach (var prop in MacroStartProperties)
                    yield return prop;
            }
        }

        #region Connections

        /// <summary>
        /// Lists the start side in a fixed order: inputs, then register start ports, then start
        /// properties.
        /// </summary>
        public IEnumerable<VariantStartPort> VariantStartPorts
        {
            get
            {
                foreach (var input in Inputs)
                    yield return input;
                foreach (var port in RegisterStartPorts)
                    yield return port;
                foreach (var connector in VariantStartProperties)
                    yield return connector;
            }
        }

        /// <summary>
        /// Lists the end side in a fixed order: register end ports, then outputs, then all
        /// properties. ToAmr attributes, execution preparation and mode refresh all walk ports in
        /// this order.
        /// </summary>
        public IEnumerable<VariantEndPort> VariantEndPorts
        {
            get
            {
                foreach (var port in RegisterEndPorts)
                    yield return port;
                foreach (var port in Outputs)
                    yield return port;
                foreach (var property in EndPortProperties)
                    yield return property;
            }
        }
        /// <summary>
        /// Interleaves the start and end groups. DeserializeAttributes filters this sequence for
        /// InputPort to find connected end ports by name.
        /// </summary>
        public IEnumerable<Port> Ports
        {
            get
            {
                foreach (var input in Inputs)
                    yield return input;
                foreach (var output in Outputs)
                    yield return output;
                foreach (var port in RegisterStartPorts)
                    yield return port;
                foreach (var port in RegisterEndPorts)
                    yield return port;
                foreach (var connector in VariantStartProperties)
                    yield return connector;
                foreach (var property in EndPortProperties)
                    yield return property;
            }
        }

        #endregion
        #region Instances

        /// <summary>
        /// Walks the private sections list in acquire, process, finalize order and leaves out the
        /// macro-wide initialization section. GetInstance and FindInstanceIndex use this same flat
        /// order.
        /// </summary>
        public IEnumerable<FilterInstance> Instances
        {
            get
            {
                foreach (var section in this.sections)
                {
                    foreach (var instance in section.Instances)
                    {
                        yield return instance;
                    }

                }
            }
        }

        /// <summary>
        /// Initialization instances come first, then this variant's sections. This flat order is
        /// the one ChangeSectionLayout checks the new layout against and indexes into.
        /// </summary>
        public IEnumerable<FilterInstance> InstancesWithInitialization
        {
            get
            {
                foreach (var instance in ParentMacro.SectionInitialization.Instances)
                {
                    yield return instance;
                }

                foreach (var section in this.Sections)
                {
                    foreach (var instance in section.Instances)
                    {
                        yield return instance;
                    }

                }
            }
        }

        /// <summary>
        /// Sums counts directly instead of enumerating, and gives the same number as
        /// InstancesWithInitialization.Count().
        /// </summary>
        public int InstancesWithInitializationCount
        {
            get
            {
                var count = ParentMacro.SectionInitialization.Instances.Count;
                foreach (var section in Sections)
                {
                    count += section.Instances.Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Every instance first, then the variant itself, whose end ports act as inputs through the
        /// explicit IAmrInputsContainer.Inputs.
        /// </summary>
        public IEnumerable<IAmrInputsContainer> InputsContainers
        {
            get
            {
                foreach (var instance in Instances)
                {
                    yield return instance;
                }

                yield return this;
            }
        }

        #endregion

        #region Structure

        /// <summary>
        /// Set once in a constructor; almost every property on this class delegates to it.
        /// </summary>
        private readonly Macrofilter parentMacro;
        public VariantStructure Structure { get { return structure; } }
        /// <summary>
        /// Either Basic or ErrorHandler; ToAmr and CreateEmptyVariantFromAmr only map these two
        /// values.
        /// </summary>
        private readonly VariantStructure structure;

        #endregion

        public int InstancesCount
        {
            // Leaves out the initialization section, so the count shown by ToString covers only
            // this variant's own instances.
            get { return Sections.Sum(s => s.Instances.Count); }
        }

        public Macrofilter ParentMacro { get { return parentMacro; } }
        public ProgramModel ParentProgram { get { return parentMacro.ParentProgram; } }
        public ProgramModule ParentModule { get { return parentMacro.ParentModule; } }

        public VariantLabel Label { get { return label; } }
        /// <summary>
        /// Both constructors overwrite this default. Afterwards it changes only through
        /// InternalSetLabel and SyncToForkTypeChange.
        /// </summary>
        private VariantLabel label = VariantLabel.Default;

        /// <summary>
        /// Applies only to a variant step whose fork type is nillable. A labeled variant such as
        /// "A" drops nillability, and the Nil variant keeps it. The Default variant drops it only
        /// when a Nil variant exists to take the nil case, because otherwise nil values would reach
        /// the Default variant.
        /// </summary>
        public bool CanDropForkNillability
        {
            get
            {
                if (ParentMacro.Structure != MacroStructure.VariantStep)
                    return false;

                if (!parentMacro.ForkDataType.IsNillable)
                    return false;
              
                  // Default variant should consider that Nil variant exist
                  if (Label.IsDefault)
                  {
                      return ParentMacro.HasVariant(VariantLabel.Nil);
                  }
                  else
                  {
                      return !Label.IsNil;
                  }
            }
        }

        /// <summary>
        /// For variant macros variant is valid if its label is valid for connected data source
        /// </summary>
        public bool HasValidLabel
        {
            get
            {
                // Error-handler variants always count as valid here. A basic variant checks its
                // label against the data type of parentMacro.Fork.
                if (Structure != VariantStructure.Basic) return true;
                return Label.IsValidForType(GetForkableInput().DataType);
            }
        }

        public ProgramChangeService ChangeService { get { return parentMacro.ChangeService; } }

        /// <summary>
        /// Example: macro "M" with label A gives "M(A)" in a variant step. An error handler labeled
        /// E gives "E handler (M)". Any other variant is shown as plain "M".
        /// </summary>
        public string Name
        {
            get
            {
                if (parentMacro.Structure == MacroStructure.VariantStep)
                    return string.Format("{0}({1})", parentMacro.Name, label);
                else
                    return Structure == VariantStructure.ErrorHandler ? string.Format("{0} handler ({1})", label, ParentMacro.Name) : parentMacro.Name;
            }
        }

        /// <summary>
        /// AllConnections adds an end port's connection only when this returns true. It returns
        /// true for global parameter sources and for sources in a different variant or in no
        /// variant. It returns false for macro start ports, for initialization-section outputs, and
        /// for sources whose ParentMacroVariant is this variant.
        /// </summary>
        internal static bool IsSourceOutsideVariant(MacrofilterVariant variant, Connection connection)
        {
            if (connection.SourcePort is GlobalParameterBase) return true;
            if (connection.SourcePort is VariantStartPort) return false;
            var instanceOutput = connection.SourcePort as FilterInstanceOutput;
            if (instanceOutput != null && instanceOutput.ParentMacroSection.IsInitialize) return false;
            return connection.SourcePort.ParentMacroVariant != variant;
        }

        /// <summary>
        /// Macro inputs are shared by all variants, so their connection lists include connections
        /// into sibling variants. This keeps connections that land in this variant or in no variant
        /// at all.
        /// </summary>
        private bool IsConnectionToOtherVariant(Connection c)
        {
            return c.DestinationPort.ParentMacroVariant != null && c.DestinationPort.ParentMacroVariant != this;
        }

        /// <summary>
        /// Connections of all ports in variant
        /// </summary>
        public IEnumerable<Connection> AllConnections
        {
            get
            {
                // Only input connections are filtered by destination. Connections from register
                // start ports and start properties are yielded as they are.
                foreach (var input in Inputs)
                {
                    foreach (var connection in input.Connections)
                    {
                        if (IsConnectionToOtherVariant(connection))
                            continue;

                        yield return connection;
                    }

                }
                foreach (var port in RegisterStartPorts)
                {
                    foreach (var connection in port.Connections)
                    {

                        yield return connection;
                    }
                }

                foreach (var connector in VariantStartProperties)
                {
                    foreach (var connection in connector.Connections)
                    {
                        yield return connection;
                    }
                }

                // Section connections cover the links between instances that each section reports
                // for itself.
                foreach (var section in Sections)
                {
                    foreach (var connection in section.Connections)
                    {
                        yield return connection;
                    }
                }

                // An end port has at most one incoming Connection. It is added here only when
                // IsSourceOutsideVariant says it was not reached by the loops above.
                foreach (var port in Outputs)
                {
                    if (port.IsConnected)
                    {
                        if (IsSourceOutsideVariant(this, port.Connection))
                        {
                            yield return port.Connection;
                        }
                    }
                }

                foreach (var port in RegisterEndPorts)
                {
                    if (port.IsConnected)
                    {
                        if (IsSourceOutsideVariant(this, port.Connection))
                        {
                            yield return port.Connection;
                        }
                    }
                }

                foreach (var property in EndPortProperties)
                {
                    if (property.IsConnected)
                    {
                        if (IsSourceOutsideVariant(this, property.Connection))
                        {
                            yield return property.Connection;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Keeps connections that cross the variant boundary. Connections sourced from this macro's
        /// own variant start ports are always skipped. Any other connection is kept when its source
        /// or its destination lies outside this variant. RemoveForeignConnections deletes exactly
        /// this set before the variant is removed.
        /// </summary>
        public IEnumerable<Connection> ForeignConnections
        {
            get
            {
                foreach (var connection in AllConnections)
                {
                    var fork = connection.SourcePort as VariantStartPort;
                    if (fork == null || fork.ParentMacro != ParentMacro)
                    {
                        // check if both connection ends are inside variant
                        if (connection.SourcePort.ParentMacroVariant != this || connection.DestinationPort.ParentMacroVariant != this)
                        {
                            yield return connection;
                        }
                    }
                }
            }

        }

        public bool IsValid
        {
            // Asks only for error-level problems; Any stops at the first issue found, so the full
            // list is never built.
            get { return !GetIssues(ProgramProblemLevelCollection.AtLeast(ProgramProblemLevel.Error)).Any(); }
        }

        /// <summary>
        /// Issues are produced lazily: section issues first, then connection issues, then label and
        /// fork checks that apply only to variant steps.
        /// </summary>
        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
        {
            foreach (var section in Sections)
            {
                foreach (var issue in section.GetIssues(levels))
                {
                    yield return issue;
                }
            }

            foreach (var connection in AllConnections)
            {
                foreach (var issue in connection.GetIssues(levels))
                {
                    yield return issue;
                }
            }

            // The Default label is exempt, because HasValidLabel is only meaningful for labels
            // that name a fork value.
            if (levels.Contains(ProgramProblemLevel.Error) && parentMacro.Structure == MacroStructure.VariantStep)
            {
                if (!Label.IsDefault && !HasValidLabel)
                {
                    yield return new InvalidVariantLabelProblem(this);
                }
            }

            // The checks below concern the fork of a variant step, so other macro structures stop
            // here.
            if (ParentMacro.Structure != MacroStructure.VariantStep)
                yield break;

            if (levels.Contains(ProgramProblemLevel.Warning))
            {
                // Flags every connection from the fork's plain port into any Nil-labeled variant,
                // whichever variant this call runs on.
                if (GetForkableInput() is VariantableStartPort port)
                {
                    if (port.Port.IsConnected)
                    {
                        foreach (var con in port.Port.Connections)
                        {
                            if (con.DestinationPort.ParentMacroVariant != null)
                            {
                                if (con.DestinationPort.ParentMacroVariant.Label.IsNil)
                                {
                                    yield return
                                        new ConstantConnectionDescription(con);
                                }
                            }
                        }
                    }
                }
            }
        }

        public string ShortLocationDescription
        {
            // Example: a variant labeled A of macro "M" gives "M[A]". The suffix is added only for
            // variant steps and error handlers.
            get { return parentMacro.Structure == MacroStructure.VariantStep || Structure == VariantStructure.ErrorHandler ? string.Format("{0}[{1}]",ParentMacro.ShortLocationDescription, Label) : ParentMacro.ShortLocationDescription; }
        }

        public string FullLocationDescription
        {
            get { return parentMacro.Structure == MacroStructure.VariantStep || Structure == VariantStructure.ErrorHandler ? string.Format("{0}[{1}]", ParentMacro.FullLocationDescription, Label) : ParentMacro.FullLocationDescription; }
        }

        public IDescribedItem ParentDescription
        {
            get { return parentMacro; }
        }

        public string ItemType
        {
            get { return Translator.Tr("Macrofilter variant"); }
        }

        #region Structure
        AmrTypedInput IAmrInputsContainer.FindInput(IRepoInput repoType)
        {
            // Searches the explicit interface Inputs, which means end ports and expanded
            // properties, and returns the first port whose repository type matches.
            return ((IAmrInputsContainer)this).Inputs.FirstOrDefault(input => input.InputType == repoType);
        }

        AmrTypedInput IAmrInputsContainer.FindInput(string name)
        {
            return ((IAmrInputsContainer)this).Inputs.FirstOrDefault(input => input.Name == name);
        }

        /// <summary>
        /// A read-only wrapper over the live list. InitSections fixes its order, and the three
        /// section accessors depend on that order.
        /// </summary>
        public IList<MacrofilterVariantSection> Sections { get { return sections.AsReadOnly(); } }
        /// <summary>
        /// Example: an error handler exposes only processing, and so does an event handler. A task
        /// exposes initialization, acquisition, processing and finalization. Any other macro
        /// exposes initialization and processing.
        /// </summary>
        public IEnumerable<MacrofilterVariantSection> AvailableSections
        {
            get
            {
                if (this.Structure == VariantStructure.ErrorHandler)
                {
                    yield return SectionProcessing;
                }
                else
                {
                    if (!ParentMacro.IsEventHandler)
                    {
                        yield return ParentMacro.SectionInitialization;
                    }
                    if (!ParentMacro.IsEventHandler && ParentMacro.Structure == MacroStructure.Task)
                    {
                        yield return SectionAcquisition;
                    }
                    yield return SectionProcessing;
                    if (!ParentMacro.IsEventHandler && ParentMacro.Structure == MacroStructure.Task)
                    {
                        yield return SectionFinalization;
                    }
                }
            }
        }
        /// <summary>
        /// These fixed indexes rely on the Acquire, Process, Finalize order created by InitSections
        /// and preserved by the cloning constructor.
        /// </summary>
        public MacrofilterVariantSection SectionAcquisition { get { return sections[0]; } }
        public MacrofilterVariantSection SectionProcessing { get { return sections[1]; } }
        public MacrofilterVariantSection SectionFinalization { get { return sections[2]; } }
        public MacrofilterVariantSection GetSectionOrDefault(MacrofilterVariantSectionType type)
        {
            // When no section has the requested type, the processing section is returned instead
            // of null.
            return sections.FirstOrDefault(s => s.SectionType == type) ?? DefaultSection;
        }
        private readonly List<MacrofilterVariantSection> sections = new List<MacrofilterVariantSection>();

        #endregion

        #region Ctor & Initialization
        /// <summary>
        /// Only structure, label and fresh empty sections are set up; ports come from the parent
        /// macro on demand.
        /// </summary>
        internal MacrofilterVariant(Macrofilter parentMacro, VariantLabel label, VariantStructure structure)
        {
            this.parentMacro = parentMacro;
            this.label = label;
            this.structure = structure;
            this.AcquireRegisterBlockPtr = IntPtr.Zero;
            InitSections();
        }

        /// <summary>
        /// Creates a clone of sections in stencil
        /// </summary>
        /// <param name="stencil">MacrofilterVariant to clone</param>
        /// <param name="parentMacrofilter">reference to new parent Macrofilter</param>
        private MacrofilterVariant(MacrofilterVariant stencil, Macrofilter parentMacrofilter)
        {
            parentMacro = parentMacrofilter;
            label = stencil.label;
            structure = stencil.Structure;
            executorOutputsBlockPtr = IntPtr.Zero; //Clear potential remains from last exectution
            AcquireRegisterBlockPtr = IntPtr.Zero;

            // Sections are cloned in stencil order so the index-based section accessors stay
            // correct. Connections are not copied here; CloneConnections wires them later.
            foreach (var section in stencil.Sections)
            {
                sections.Add(new MacrofilterVariantSection(section, this, ParentMacro));
            }
        }

        /// <summary>
        /// The Add order defines indexes 0, 1 and 2 used by SectionAcquisition, SectionProcessing
        /// and SectionFinalization.
        /// </summary>
        private void InitSections()
        {
            sections.Clear();
            sections.Add(new MacrofilterVariantSection(this, parentMacro, MacrofilterVariantSectionType.Acquire));
            sections.Add(new MacrofilterVariantSection(this, parentMacro, MacrofilterVariantSectionType.Process));
            sections.Add(new MacrofilterVariantSection(this, parentMacro, MacrofilterVariantSectionType.Finalize));
        }

        #endregion

        #region Amr

        /// <summary>
        /// Serializes the variant into an AMR struct. When connectionMatch is given, a connection
        /// it rejects is written as if the port were unconnected, so the port's default data is
        /// stored if it has any. storeAtributes controls attribute output both here and in each
        /// section.
        /// </summary>
        internal Amr.Struct ToAmr(Predicate<Connection> connectionMatch = null, bool storeAtributes = true)
        {
            Amr.Struct result = Amr.Type.Env.NewData(AmrTypeName).asStruct();

            switch (Structure)
            {
                case VariantStructure.Basic: result["Structure"].asUnion().Set("VariantBasicStructure", new Amr.Null()); break;
                case VariantStructure.ErrorHandler: result["Structure"].asUnion().Set("VariantErrorHandlerStructure", new Amr.Null()); break;
            }

            // The label is first encoded against the fork's data type. If that throws for any
            // reason, the raw label text is stored as a string value instead.
            if (parentMacro.Structure == MacroStructure.VariantStep)
            {
                try
                {
                    result["Label"] = Label.ToAmr(parentMacro.Fork.DataType);
                }
                catch
                {
                    result["Label"] = Amr.Type.WriteDataToRValue(new Amr.String(label.Value));
                }
            }
            else if (Structure == VariantStructure.ErrorHandler)
            {
                // Error-handler labels are always encoded against the fixed "ErrorType" pin type.
                result["Label"] = Label.ToAmr(new PinDataType("ErrorType"));
            }

            Amr.List mappingsList = result["Mapping"].asList();
            foreach (var endPort in Outputs)
            {
                // Expanded ports are skipped here because their values are written per property in
                // the OutputProperties list below.
                if (!endPort.IsExpanded)
                {
                    if (endPort.IsConnected && (connectionMatch == null || connectionMatch(endPort.Connection)))
                    {
                        Amr.Struct assignment = new Amr.Struct(Amr.Type.Env.GetType("Assignment"));
                        assignment["LValue"].asString().Value = endPort.Name;
                        assignment["RValue"] = DataHelper.WriteIdentifierToRValue(endPort.Connection.SourcePort.Identifier);
                        mappingsList.Add(assignment);
                    }
                    else if (endPort.DefaultData != null && endPort.DefaultData.TypeKind != Amr.TypeKind.Undefined)
                    {
                        Amr.Data defaultData = endPort.DefaultData;

                        Amr.Struct assignment = new Amr.Struct(Amr.Type.Env.GetType("Assignment"));
                        assignment["LValue"].asString().Value = endPort.Name;
                        assignment["RValue"] = Amr.Type.WriteDataToRValue(defaultData, endPort.ExternalValue);
                        mappingsList.Add(assignment);
                    }
                }
            }

            foreach (var endPort in RegisterEndPorts)
            {
                if (!endPort.IsExpanded)
                {
                    if (endPort.IsHidden)
                    {
                        // A hidden register end port must stay unconnected. If it is hidden and
                        // connected, serialization stops with an exception instead of writing an
                        // inconsistent mapping.
                        if (endPort.IsConnected)
                            throw new Exception("Connected register end ports can't be hidden");
                    }
                    else
                    {
                        if (endPort.IsConnected  && (connectionMatch == null || connectionMatch(endPort.Connection)))
                        {
                            Amr.Struct assignment = new Amr.Struct(Amr.Type.Env.GetType("Assignment"));
                            assignment["LValue"].asString().Value = endPort.Name;
                            assignment["RValue"] = DataHelper.WriteIdentifierToRValue(endPort.Connection.SourcePort.Identifier);
                            mappingsList.Add(assignment);
                        }
                        else if (endPort.DefaultData != null && endPort.DefaultData.TypeKind != Amr.TypeKind.Undefined)
                        {
                            Amr.Struct assignment = new Amr.Struct(Amr.Type.Env.GetType("Assignment"));
                            assignment["LValue"].asString().Value = endPort.Name;
                            assignment["RValue"] = Amr.Type.WriteDataToRValue(endPort.DefaultData, endPort.ExternalValue);
                            mappingsList.Add(assignment);
                        }
                    }
                }
            }

            // Each end-port property becomes an InputArg holding the parent port name, the
            // property name, and either a connection identifier or its default value. When neither
            // applies, nothing is written.
            Amr.List outputPropertiesList = result["OutputProperties"].asList();
            foreach (var endPort in EndPortProperties)
            {
                Amr.Struct inputArg = new Amr.Struct(Amr.Type.Env.GetType("InputArg"));
                inputArg["Name"].asString().Value = endPort.ParentName;
                inputArg["Property"].asString().Value = endPort.Property.ToString();
                if (endPort.IsConnected && (connectionMatch == null || connectionMatch(endPort.Connection)))
                {
                    inputArg["RValue"] = DataHelper.WriteIdentifierToRValue(endPort.Connection.SourcePort.Identifier);
                    outputPropertiesList.Add(inputArg);
                }
                else if (endPort.DefaultData != null && endPort.DefaultData.TypeKind != Amr.TypeKind.Undefined)
                {
                    Amr.Data defaultData = endPort.DefaultData;
                    inputArg["RValue"] = Amr.Type.WriteDataToRValue(defaultData, endPort.ExternalValue);
                    outputPropertiesList.Add(inputArg);
                }
            }

            if (storeAtributes)
            {
                Amr.List attributesList = result["Attributes"].asList();
                // A UseLabel attribute is written when the connection's label source has a label
                // and the connection uses it. Each end port then adds its own attributes.
                foreach (var port in VariantEndPorts)
                {
                    if (port.IsConnected)
                    {
                        var labelReferenceSource = DataSourceHelper.GetLabelSource(port.Connection.SourcePort);
                        if (labelReferenceSource != null && labelReferenceSource.HasLabel && port.Connection.IsUsingLabel)
                        {
                            attributesList.Add(Attribute.MakeStruct(AttributeType.UseLabel, port.Name, ""));
                        }
                    }
                    port.WriteAttributes(attributesList);
                }
                // For each connected input, only the first connection that uses a label and has a
                // non-empty name is recorded as a LabelDataSource attribute.
                foreach (var port in Inputs.Where(i => i.IsConnected))
                {
                    var con = port.Connections.FirstOrDefault(c => c.IsUsingLabel);
                    if (con != null && !string.IsNullOrEmpty(con.Name))
                    {
                        attributesList.Add(Attribute.MakeStruct(AttributeType.LabelDataSource, port.Name, con.Name));
                    }
                }
            }

            // Each section serializes itself with the same connection filter and attribute flag.
            if (SectionAcquisition != null)
                result["AcquireSection"] = SectionAcquisition.ToAmr(connectionMatch, storeAtributes);
            if (SectionProcessing != null)
                result["ProcessSection"] = SectionProcessing.ToAmr(connectionMatch, storeAtributes);
            if (SectionFinalization != null)
                result["FinalizeSection"] = SectionFinalization.ToAmr(connectionMatch, storeAtributes);

            return result;
        }

        /// <summary>
        /// Builds only an empty shell from the structure union and label. LoadInstancesFromAmr must
        /// run afterwards to fill in instances and connections. An unknown structure name throws an
        /// ApplicationException.
        /// </summary>
        internal static MacrofilterVariant CreateEmptyVariantFromAmr(Amr.Struct variant, Macrofilter parentMacro)
        {
            VariantStructure structure;
            VariantLabel label;
            switch (variant["Structure"].asUnion().TypeName)
            {
                case "VariantBasicStructure":
                    structure = VariantStructure.Basic;
                    label = VariantLabel.FromAmr(variant["Label"].asStruct(), parentMacro.ForkDataType);
                    break;
                case "VariantErrorHandlerStructure":
                    structure = VariantStructure.ErrorHandler;
                    label = VariantLabel.FromAmr(variant["Label"].asStruct(), Macrofilter.ErrorHandlerDataType);
                    break;
                default:
                    throw new ApplicationException("Unknown variant structure.");
            }

            return new MacrofilterVariant(parentMacro, label, structure);
        }

        /// <summary>
        /// Rebuilds the variant from AMR in this order: clear instances, load the three sections,
        /// connect end ports from the Mapping list, expand ports and connect their properties,
        /// apply attributes, and finally report duplicate data source labels.
        /// </summary>
        internal void LoadInstancesFromAmr(Amr.Struct variant, Dictionary<string, OutputPort> identifiers)
        {
            RemoveAllInstances();
            if (identifiers == null)
            {
                // Without a supplied map, the parent macro builds the identifier-to-output-port
                // dictionary that resolves connection sources.
                identifiers = ParentMacro.PrepareConnectionIdentifiersDictionary();
            }

            SectionAcquisition.LoadSectionInstances(variant["AcquireSection"].asStruct(), identifiers);
            SectionProcessing.LoadSectionInstances(variant["ProcessSection"].asStruct(), identifiers);
            SectionFinalization.LoadSectionInstances(variant["FinalizeSection"].asStruct(), identifiers);

            if (CanAssignOutputs)
            {
                // The mapping list is cloned because CreateMacroEndPortConnection removes each
                // matched entry. Whatever remains afterwards names ports that exist in the file
                // but not on this variant.
                var endPorts = variant["Mapping"].Clone().asList();
                foreach (var endPort in Outputs)
                {
                    CreateMacroEndPortConnection(endPorts, identifiers, endPort);
                }

                // Registers are walked through the parent rather than RegisterEndPorts, and their
                // variant end ports are fetched directly, so every register is processed.
                foreach (var register in parentMacro.Registers)
                {
                    CreateMacroEndPortConnection(endPorts, identifiers, register.EndPort.GetVariantPort(this));
                }

                for (int portIndex = 0; portIndex < endPorts.Count; portIndex++)
                {
                    var portName = endPorts[portIndex].asStruct()["LValue"].asString().Value;

                    // Each leftover mapping entry is only logged. The port it named keeps its
                    // default value.
                    Log.Instance.WriteMessage(LogLevel.Error, string.Format(Translator.Tr("Value of port '{0}' of macrofilter '{1}' couldn't be resolved. Default value assigned."),
                    portName,
                    parentMacro.Name));
                }
                var endPortsProperties = variant["OutputProperties"].asList();
                // A parent port is expanded once, on its first property entry. Example: entries
                // "outBox.Width" and "outBox.Height" expand outBox once and then connect both
                // "outBox.Width" and "outBox.Height".
                var portsAlreadyExpanded = new HashSet<string>();
                for (int p = 0; p < endPortsProperties.Count; p++)
                {
                    var property = endPortsProperties[p].asStruct();
                    var parentName = property["Name"].asString().Value;
                    var propName = property["Property"].asString().Value;
                    var portName = parentName + "." + propName;

                    if (!portsAlreadyExpanded.Contains(parentName))
                    {
                        portsAlreadyExpanded.Add(parentName);

                        // The parent-name prefix chooses the lookup: names starting with "out" or
                        // "diag" are searched among outputs, and any other name among register end
                        // ports.
                        if (parentName.StartsWith("out") || parentName.StartsWith("diag"))
                        {
                            var output = FindOutput(parentName);
                            if (output != null)
                            {
                                InternalExpandPort(output);
                            }
                        }
                        else
                        {
                            var registerEndPort = FindRegisterEndPort(parentName);
                            if (registerEndPort != null)
                            {
                                InternalExpandPort(registerEndPort);
                            }
                        }
                    }

                    // Properties are found by their full "parent.property" name after the
                    // expansion above has created them. A miss is logged and the entry is skipped.
                    var port = EndPortProperties.FirstOrDefault(v => v.Name == portName);
                    if (port != null)
                    {
                        CreatePropertyPortConnection(property["RValue"].asStruct(), identifiers, port);
                    }
                    else
                    {
                        var message = Translator.Tr("Failed to load port property \"{0}\" of macrofilter \"{1}\". Property not loaded.", portName, FullLocationDescription);
                        Log.Instance.WriteMessage(LogLevel.Error, message);
                    }
                }
            }

            var attributes = variant["Attributes"].asList();
            foreach (var msgProperty in EndPortProperties.Where(i => i != null))
            {
                // The attribute list is walked backwards so that Remove(inputIndex) never shifts
                // entries still to be read. Consumed attributes are removed so the remaining ones
                // go to the end ports' ReadAttributes.
                for (int inputIndex = attributes.Count - 1; inputIndex >= 0; inputIndex--)
                {
                    Attribute at = Attribute.FromStruct(attributes[inputIndex].asStruct());
                    if (msgProperty.Name == at.Parameter)
                    {
                        msgProperty.ParseAttribute(at);
                        attributes.Remove(inputIndex);
                    }
                }
            }
            foreach (var port in VariantEndPorts)
                port.ReadAttributes(attributes);

            // Gathers labels from labelable start ports and from labeled instance outputs across
            // this variant's sections.
            var labels = LabelableStartPorts
                .Where(port => port.HasLabel)
                .Concat(Instances.SelectMany(instance => instance.Outputs.Where(output => output.HasLabel)))
                .Select(port => port.DataSourceLabel)
                .ToList();
            // The nested scan runs only when Distinct finds exact duplicates, and inside it the
            // comparison ignores case. The break makes each position report at most once. Example:
            // labels a, b, a, a log at i=0 and at i=2.
            if (labels.Count != labels.Distinct().Count())
            {
                for (int i = 0; i < labels.Count; ++i)
                {
                    for (int j = i + 1; j < labels.Count; ++j)
                    {
                        if (string.Equals(labels[i], labels[j], StringComparison.OrdinalIgnoreCase))
                        {
                            // A basic task variant is reported as the macrofilter itself; any
                            // other variant is reported as a variant.
                            if (this.IsTaskVariant && this.Structure == VariantStructure.Basic)
                            {
                                Log.Error(Translator.Tr("Data source label '{0}' is not unique within the {1} macrofilter.", labels[i], FullLocationDescription));
                            }
                            else
                                Log.Error(Translator.Tr("Data source label '{0}' is not unique within the {1} variant.", labels[i], FullLocationDescription));
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries the RValue as a connection first: an Identifier literal found in identifiers is
        /// connected, and the method returns. Otherwise the RValue becomes the port's constant
        /// default, with any external-data hash or list hash stored first.
        /// </summary>
        private void CreatePropertyPortConnection(Amr.Struct rValue, Dictionary<string, OutputPort> identifiers, MacrofilterVariantEndPortProperty endPort)
        {
            OutputPort port = null;

            var literal = rValue["Literal"].asUnion();
            if (literal.TypeName == "Identifier" && identifiers.TryGetValue(literal.Value.asString().Value, out port))
            {
                Connection.MakeConnection(port, endPort, parentMacro.ParentProgram);
                return;
            }




            try
            {

                if ((literal.TypeName == "ExternalData"))
                {
                    endPort.ExternalValue = literal.Value.asStruct()["Hash"].asString().ToString();
                }
                else if (literal.Value.TypeKind == Amr.TypeKind.List)
                {
                    endPort.ExternalValue = DataHelper.GetHashFromFirstElement(literal.Value.asList(), 0);
                }

                Amr.Data value = Amr.Type.CreateDataFromRValue(endPort.DataType.ToAmrType(), rValue);
                endPort.DefaultData = value;
            }
            catch (Exception ex)
            {
                // A value that cannot be converted is logged and the method continues, so the port
                // keeps its previous default.
                var message = Translator.Tr("Unable to initialize value of macrofilter variant output port property \"{0}.{1}\" of macrofilter \"{2}\". {3}", endPort.Name, endPort.Property, endPort.ParentMacroVariant.FullLocationDescription, ex.Message);
                Log.Instance.WriteMessage(LogLevel.Error, message);
            }


            // Marked as constant-mapped even when conversion failed, which stops the
            // register-hiding rule in CreateMacroEndPortConnection from treating the port as
            // empty.
            endPort.HasConstValueMapped = true;

        }

        /// <summary>
        /// Resolves one end port's source from the mapping list. A matching assignment is removed
        /// from the list, so leftovers mark unresolved ports. A literal that is not a known
        /// identifier becomes a constant. With no assignment, an output with the end port's own
        /// name is looked up. Fork sources are then redirected, and the port is connected if a
        /// source was found.
        /// </summary>
        private void CreateMacroEndPortConnection(Amr.List mappingsPickOutList, Dictionary<string, OutputPort> identifiers, VariantEndPort endPort)
        {
            OutputPort port = null;

            Amr.Struct assignment = null;
            for (int i = 0; i < mappingsPickOutList.Count; i++)
            {
                if (mappingsPickOutList[i].asStruct()["LValue"].asString().Value == endPort.Name)
                {
                    assignment = mappingsPickOutList[i].asStruct();
                    mappingsPickOutList.Remove(i);
                    break;
                }
            }

            if (assignment != null) //Try to use literal assignment
            {
                Amr.Struct rValue = assignment["RValue"].asStruct();

                var literal = rValue["Literal"].asUnion();
                // Anything other than an identifier that resolves through the dictionary,
                // including an Identifier naming an unknown port, goes down the constant path.
                if (literal.TypeName != "Identifier" || !identifiers.TryGetValue(literal.Value.asString().Value, out port))
                {
                    try
                    {
                        if (literal.TypeName == "ExternalData")
                        {
                            endPort.ExternalValue = literal.Value.asStruct()["Hash"].asString().ToString();
                        }
                        else if (literal.Value.TypeKind == Amr.TypeKind.List)
                        {
                            endPort.ExternalValue = DataHelper.GetHashFromFirstElement(literal.Value.asList(), 0);
                        }

                        Amr.Data value = Amr.Type.CreateDataFromRValue(endPort.DataType.ToAmrType(), rValue);
                        endPort.DefaultData = value;
                    }
                    catch (Exception ex)
                    {
                        var message = Translator.Tr("Unable to initialize value of macrofilter variant output port \"{0}\" of macrofilter \"{1}\". {2}", endPort.Name, endPort.ParentMacroVariant.FullLocationDescription, ex.Message);
                        Log.Instance.WriteMessage(LogLevel.Error, message);
                    }
                    endPort.HasConstValueMapped = true;
                }
            }
            else //Try to use port registry since default
            {
                // Ports without an explicit mapping are connected to a same-named output from the
                // identifier map, if one exists.
                identifiers.TryGetValue(endPort.Name, out port);
            }
            // Keeps loaded connections consistent with Inputs and VariantStartProperties. When
            // this variant drops nillability, a source that is the fork, or a property of the
            // fork, is replaced by its dropped-nullability port.
            if (CanDropForkNillability && !Label.IsNil
                && port is VariantStartPort variantPort)
            {
                if (variantPort.Parent == ParentMacro.ForkVariantableStartPort)
                {
                    port = ParentMacro.ForkWithDroppedNullability;
                }
                else if (variantPort.Parent is MacrofilterStartPortProperty property &&
                    property.BasePort == ParentMacro.ForkVariantableStartPort)
                {
                    port = variantPort.Parent.PortWithDroppedNullability;
                }
            }

            if (port != null)
            {
                Connection.MakeConnection(port, endPort, parentMacro.ParentProgram);
            }

            // A register end port left with neither a connection nor a constant is hidden, and
            // ToAmr then skips it.
            if (!endPort.IsConnected && !endPort.HasConstValueMapped && endPort is RegisterVariantEndPort)
                endPort.IsHidden = true;
        }

        #endregion

        public FilterInstance GetInstance(int index)
        {
            // The index counts across acquire, process and finalize only; ElementAt throws for an
            // index outside that range.
            return Instances.ElementAt(index);
        }

        public void SetLabel(VariantLabel newLabel)
        {
            var oldLabel = this.label;
            // The same label returns before the duplicate check; otherwise the variant would find
            // itself and throw.
            if (newLabel == label)
                return;
            if (parentMacro.HasVariant(newLabel))
                throw new ArgumentException(string.Format(Translator.Tr("Macrofilter {0} already contains variant \"{1}\"."), parentMacro.Name, newLabel));

            ChangeService.BeginTransaction();
            try
            {
                //prepare undo
                MacrofilterVariantLabelChangeUndoAction undoAction = null;
                if (ChangeService.IsUndoEngineActive)
                {
                    // The undo action is built while the old label is still set, so it can capture
                    // the state to restore.
                    undoAction = new MacrofilterVariantLabelChangeUndoAction(this, newLabel);
                }

                InternalSetLabel(newLabel);

                //invoke event
                ChangeService.OnMacrofilterChanged(parentMacro);

                //add undo action
                if (undoAction != null && ChangeService.IsUndoEngineActive)
                {
                    ChangeService.UndoEngine.AddUndoAction(undoAction);
                }
                // Fork connections are rewired after the label and undo action are in place,
                // inside the same transaction.
                UpdateForkInputAfterLabelChanged(newLabel, oldLabel);

            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        /// <summary>
        /// Applies a label without a transaction or undo. Rethrowing error handlers lose their
        /// output and register end ports. Every instance in the macro is told about the change
        /// while the field still holds the old label, and the field is assigned afterwards.
        /// Non-rethrowing handlers get missing ports back, and the parent then re-sorts its
        /// variants and revalidates fork types.
        /// </summary>
        internal void InternalSetLabel(VariantLabel newLabel)
        {
            if (this.Structure == VariantStructure.ErrorHandler
                && IsErrorHandlerRethrowing(newLabel))
            {
                //error rethrow handler has no ports
                foreach (MacrofilterOutput output in parentMacro.Outputs)
                {
                    // BeforePortRemoved runs before RemoveVariant so the port can release its
                    // connections while it is still attached.
                    VariantEndPort portOfMine = output.Variants.FirstOrDefault(o => o.ParentMacroVariant == this);
                    if (portOfMine != null)
                    {
                        portOfMine.BeforePortRemoved();
                        output.RemoveVariant(this);
                    }
                }
                foreach (MacrofilterRegister register in parentMacro.Registers)
                {
                    VariantEndPort portOfMine = register.EndPort.Variants.FirstOrDefault(r => r.ParentMacroVariant == this);
                    if (portOfMine != null)
                    {
                        portOfMine.BeforePortRemoved();
                        register.EndPort.RemoveVariant(this);
                    }
                }
            }


            // This must run before the assignment below, because it passes the old label taken
            // from the field.
            foreach (var instance in parentMacro.Instances)
                instance.ChangeVariantLabel(label, newLabel);
            label = newLabel;

            if (this.Structure == VariantStructure.ErrorHandler
                && !IsErrorHandlerRethrowing(newLabel))
            {
                //error rethrow handler has no ports - add them back
                foreach (MacrofilterOutput output in parentMacro.Outputs)
                {
                    // Ports are added only where absent, so a change between two non-rethrowing
                    // handler labels leaves existing ports alone.
                    if (!output.Variants.Any(o => o.ParentMacroVariant == this))
                        output.AddVariant(this);
                }
                foreach (MacrofilterRegister register in parentMacro.Registers)
                {
                    if (!register.EndPort.Variants.Any(r => r.ParentMacroVariant == this))
                        register.EndPort.AddVariant(this);
                }
            }

            parentMacro.SortVariants();
            parentMacro.RevalidateForkTypes();
        }

        /// <summary>
        /// Moves this variant's fork connections between the plain and dropped-nullability fork
        /// ports. The branches are tested in order and the first match wins.
        /// </summary>
        private void UpdateForkInputAfterLabelChanged(VariantLabel newLabel, VariantLabel oldLabel)
        {
            // Example: Default to A. The variant no longer handles nil, so its fork consumers move
            // to the dropped-nullability port.
            if (oldLabel.IsDefault && !newLabel.IsDefault && !newLabel.IsNil)
            {
                ReconnectForkConnectionsToPortWithDroppedNullability(this);
                return;
            }
            else if (!oldLabel.IsDefault && !oldLabel.IsNil && newLabel.IsDefault)
            {
                // Example: A to Default. The Default variant drops nillability only while a Nil
                // variant exists, so the target port depends on HasNilVariant.
                if (parentMacro.HasNilVariant)
                {
                    ReconnectForkConnectionsToPortWithDroppedNullability(this);
                    return;
                }
                else
                {
                    ReconnectForkConnectionToNullablePort(this);
                    return;
                }
            }
            else if (oldLabel.IsNil && !newLabel.IsNil)
            {
                // Example: Nil to A moves to the dropped port, while Nil to Default leaves this
                // variant alone. In both cases the Default variant is refreshed back to the
                // nullable port, because no Nil variant remains.
                if (!newLabel.IsDefault)
                {
                    ReconnectForkConnectionsToPortWithDroppedNullability(this);
                }
                RefreshDefaultVariantAfterNilLabelRemoved();
                return;
            }
            else if (!oldLabel.IsNil && newLabel.IsNil)
            {
                // Example: A to Nil moves this variant to the nullable port, and the Default
                // variant is moved to the dropped port because nil now has a handler of its own.
                if (!newLabel.IsDefault)
                {
                    ReconnectForkConnectionToNullablePort(this);
                }
                RefreshDefaultVariantAfterNillLabelAdded();
                return;
            }

        }

        public void SetDefault()
        {
            // Returns early if this is already the Default variant, and throws if another variant
            // already holds the Default label.
            if (label.IsDefault)
                return;

            if (parentMacro.HasDefaultVariant)
                throw new ArgumentException(string.Format(Translator.Tr("Macrofilter {0} already contains default variant."), parentMacro.Name));

            SetLabel(VariantLabel.Default);
        }

        internal void SyncToForkTypeChange(PinDataType dataType)
        {
            // Re-creates the label for the new fork type without undo, notifications or fork
            // rewiring.
            this.label = new VariantLabel(ref label, dataType);
        }

        internal void RemoveConnectionsToVariant(OutputPort p)
        {
            // Only connections into this variant are removed; the shared start port keeps
            // connections into other variants. The list is copied before disconnecting.
            var connectionsToVariant = p.Connections.Where(c => c.DestinationPort.ParentMacroVariant == this).ToList();
            p.DisconnectConnections(connectionsToVariant);
        }

        /// <summary>
        /// Tears the variant down before the parent drops it. Foreign connections are removed
        /// first, while they can still be recorded, and a single removal undo action is added. The
        /// undo engine is then suspended so the per-port cleanup is not recorded again. Removing
        /// the Nil variant also moves the Default variant back to the nullable fork port.
        /// </summary>
        internal void BeforeRemoved()
        {
            RemoveForeignConnections();

            ChangeService.OnBeforeMacrofilterVariantRemoved(this);
            if (ChangeService.UndoEngine != null)
            {
                if (!ChangeService.UndoEngine.IsSuspended)
                {
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterVariantRemoveUndoAction(this));
                }
                ChangeService.UndoEngine.Suspend();
            }

            try
            {
                RemoveAllInstances();

                foreach (var connector in VariantStartProperties)
                {
                    RemoveConnectionsToVariant(connector);
                }
                foreach (var property in EndPortProperties)
                {
                    property.BeforePortRemoved();
                }

                foreach (var port in RegisterStartPorts)
                {
                    RemoveConnectionsToVariant(port);
                }

                foreach (var port in RegisterEndPorts)
                {
                    port.BeforePortRemoved();
                }

                foreach (var input in Inputs)
                {
                    RemoveConnectionsToVariant(input);
                }

                foreach (var port in Outputs)
                {
                    port.BeforePortRemoved();
                }
                if (label.IsNil)
                {
                    RefreshDefaultVariantAfterNilLabelRemoved();
                }
            }
            finally
            {
                if (ChangeService.UndoEngine != null)
                {
                    ChangeService.UndoEngine.Resume();
                }
            }
        }

        /// <summary>
        /// True only for a variant-step macro whose fork type is nillable and whose fork start port
        /// exists. Both reconnect helpers return immediately otherwise.
        /// </summary>
        private static bool HasNillableFork(MacrofilterVariant variant)
        {
            if (variant.ParentMacro.Structure != MacroStructure.VariantStep || !variant.ParentMacro.ForkDataType.IsNillable)
            {
                return false;
            }

            if (variant.ParentMacro.ForkVariantableStartPort == null)
            {
                return false;
            }

            return true;
        }

        private void RefreshDefaultVariantAfterNilLabelRemoved()
        {
            // A missing Default variant or a non-nillable fork leaves nothing to refresh.
            var defaultVariant = parentMacro.DefaultVariant;
            if (defaultVariant == null) return;
            if (!HasNillableFork(defaultVariant))
                return;
            ReconnectForkConnectionToNullablePort(defaultVariant);
        }
        private void RefreshDefaultVariantAfterNillLabelAdded()
        {
            var defaultVariant = parentMacro.DefaultVariant;
            if (defaultVariant == null) return;
            if (!HasNillableFork(defaultVariant))
                return;
            ReconnectForkConnectionsToPortWithDroppedNullability(defaultVariant);
        }

        /// <summary>
        /// Re-points each connection from the plain fork port whose destination is in the given
        /// variant to the dropped-nullability port. The list is copied because ConnectPorts changes
        /// the collection being read.
        /// </summary>
        private static void ReconnectForkConnectionsToPortWithDroppedNullability(MacrofilterVariant variant)
        {
            var forkableInput = variant.ParentMacro.ForkVariantableStartPort;
            if (!HasNillableFork(variant))
                return;
            var forkBasePort = forkableInput.Port;
            if (forkBasePort != null && forkBasePort.IsConnected)
            {
                foreach (var con in forkBasePort.Connections.ToList())
                {
                    var destinationPort = con.DestinationPort;
                    if (destinationPort.ParentMacroVariant == variant)
                    {
                        variant.ParentProgram.ConnectPorts(forkableInput.PortWithDroppedNullability, destinationPort);
                    }
                }
            }
        }
        /// <summary>
        /// The reverse of the helper above: connections from the dropped-nullability port into the
        /// given variant go back to the plain fork port.
        /// </summary>
        private static void ReconnectForkConnectionToNullablePort(MacrofilterVariant variant)
        {
            var forkableInput = variant.ParentMacro.ForkVariantableStartPort;
            if (!HasNillableFork(variant))
                return;
            var forkPortWithDroppedNullability = forkableInput.PortWithDroppedNullability;
            if (forkPortWithDroppedNullability!=null && forkPortWithDroppedNullability.IsConnected)
            {
                foreach (var con in forkPortWithDroppedNullability.Connections.ToList())
                {
                    var destinationPort = con.DestinationPort;
                    if (destinationPort.ParentMacroVariant == variant)
                    {
                        variant.ParentProgram.ConnectPorts(forkableInput.Port, destinationPort);
                    }
                }
            }

        }



        /// <summary>
        /// Removes variant from macrofilter. Removes all instances and connections. Invokes all events for connection changes.
        /// </summary>
        /// <returns>True, if item was removed correctly.</returns>
        public bool Remove()
        {
            if (parentMacro == null)
                return false;
            ChangeService.BeginTransaction();

            try
            {
                // A refusal by the parent returns false. Global parameter write state is refreshed
                // only after a successful removal, still inside the transaction.
                if (!parentMacro.RemoveVariant(this)) return false;
                ParentProgram.UpdateAllGlobalParametersWriteState();
            }
            finally
            {
                ChangeService.EndTransaction();
            }
            return true;

        }

        #region Execution
        public IntPtr ExecutorInstancePtr
        {
            get { return executorOutputsBlockPtr; }
        }

        /// <summary>
        /// Set by PrepareForExecution and reset to zero by ResetExecutionState and by the cloning
        /// constructor; InitializedInExecutor is true only while it is non-zero.
        /// </summary>
        public IntPtr ExecutorOutputsBlockPtr
        {
            get { return executorOutputsBlockPtr; }
            internal set { executorOutputsBlockPtr = value; }
        }

        private IntPtr executorOutputsBlockPtr;
        public bool InitializedInExecutor
        {
            get { return executorOutputsBlockPtr != IntPtr.Zero; }
        }

        public ExecutionBreakPointLocation OutputsExecutionBreakpointLocation
        {
            get { return outputsExecutionBreakpointLocation; }
            // An event is raised only on an actual change, with a host for this variant's outputs
            // and both the old and new locations.
            set
            {
                if (outputsExecutionBreakpointLocation != value)
                {
                    var oldLocation = outputsExecutionBreakpointLocation;
                    outputsExecutionBreakpointLocation = value;
                    var host = ModelElementHost.CreateMacrofilterOutputs(this, null);
                    ChangeService.OnExecutionBreakPointChanged(host, oldLocation, value);
                }
            }
        }

        private ExecutionBreakPointLocation outputsExecutionBreakpointLocation;

        /// <summary>
        /// Looks up the outputs block pointer through the executor mapping index for this variant.
        /// Tasks other than error handlers also get an acquire-register pointer. The execution
        /// result keyed by this label is cleared on every instance of the macro, across all
        /// variants. Then the variant's own instances and end ports prepare themselves.
        /// </summary>
        internal void PrepareForExecution(int variantIndex)
        {
            var outputsIndex = ExecutorMapping.GetMacrofilterOutputsIndex(this);
            ExecutorOutputsBlockPtr = ZENLEVIO.Common.Executor.GetItemPointer(parentMacro.Name, variantIndex, outputsIndex);
            if (parentMacro.Structure == MacroStructure.Task)
            {
                var acquireRegisterIndex = ExecutorMapping.GetAcquireRegisterIndex(this);
                if (Structure != VariantStructure.ErrorHandler)
                {
                    AcquireRegisterBlockPtr = ZENLEVIO.Common.Executor.GetItemPointer(parentMacro.Name, variantIndex, acquireRegisterIndex);
                }
            }
            foreach (var instance in ParentMacro.Instances)
            {
                instance.OutputsBlockExecutionResults[Label] = InstanceExecutionResult.Empty;
            }

            foreach (FilterInstance instance in Instances)
            {
                instance.PrepareForExecution(variantIndex);
            }

            foreach (VariantEndPort port in VariantEndPorts)
            {
                port.PrepareForExecution();
            }
        }

        internal void ResetExecutionState()
        {
            // Zeroing the outputs pointer makes InitializedInExecutor false; instances and end
            // ports then reset their own state.
            ExecutorOutputsBlockPtr = IntPtr.Zero;
            foreach (FilterInstance instance in Instances)
            {
                instance.ResetExecutionState();
            }

            foreach (VariantEndPort port in VariantEndPorts)
            {
                port.ResetExecutionState();
            }
        }

        /// <summary>
        /// Zero from construction until PrepareForExecution runs for a task variant that is not an
        /// error handler.
        /// </summary>
        public IntPtr AcquireRegisterBlockPtr { get; private set; }

        #endregion

        #region IEndPortPropertyExpander Members

        /// <summary>
        /// Expands without a transaction or undo, for use during load and inside ExpandEndPort. The
        /// port is unhidden and flagged, each property definition is added to this variant, and
        /// each new property's default is taken from the matching field of the parent port's
        /// default data. Change notifications are suspended while those defaults are assigned.
        /// </summary>
        private void InternalExpandPort(VariantEndPort port)
        {
            if (port.IsExpanded || !port.Parent.IsExpandable) return;

            port.IsHidden = false;
            port.IsExpanded = true;

            foreach (var property in port.Parent.PortProperties)
            {
                property.AddToVariant(this);
            }

            ChangeService.Suspend();
            try
            {
                var parentDefaultData = port.DefaultData;
                foreach (var propertyPort in port.VariantProperties)
                {
                    var value = StructInputAnalyzer.GetDataProperty(parentDefaultData, propertyPort.Property.ToString(),
                        propertyPort.DataType.ToAmrType());
                    propertyPort.DefaultData = value;
                }
            }
            finally
            {
                ChangeService.Resume();
            }
        }

        public void ExpandEndPort(VariantEndPort port)
        {
            // Same guard as the internal method, repeated so a no-op request opens no transaction
            // and records no undo.
            if (port.IsExpanded || !port.Parent.IsExpandable)
                return;

            ChangeService.BeginTransaction();

            try
            {
                InternalExpandPort(port);

                if (ChangeService.IsUndoEngineActive)
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterEndPortPropertyExpandUndoAction(port));

                ChangeService.OnMacrofilterChanged(ParentMacro);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        internal void InternalUnExpandEndPort(VariantEndPort port)
        {
            // Copied first, because RemoveVariant shrinks VariantProperties. Every property is
            // detached before any is removed.
            var properties = port.VariantProperties.ToList();
            foreach (var p in properties)
            {
                p.BeforePortRemoved();
            }
            foreach (var p in properties)
            {
                p.Parent.RemoveVariant(this);
            }

            port.IsExpanded = false;
            port.IsHidden = false;
        }

        public void UnExpandEndPort(VariantEndPort port)
        {
            if (!port.IsExpanded)
                return;
            ChangeService.BeginTransaction();
            try
            {
                // The combined default is built from the property values before they are removed.
                // If building it fails, the port keeps whatever default it already had.
                Amr.Data data; //read data before any change of port
                try
                {
                    data = StructInputAnalyzer.GenerateBasePortDefaultData(port);
                }
                catch
                {
                    data = null;
                }

                InternalUnExpandEndPort(port);

                if (ChangeService.IsUndoEngineActive)
                {
                    ChangeService.UndoEngine.AddUndoAction(new MacrofilterEndPortPropertyUnExpandUndoAction(port));
                }

                if (data != null)
                    port.InternalSetDefaultData(data);

                ChangeService.OnMacrofilterChanged(ParentMacro);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        #endregion

        internal void RefreshInstanceModes()
        {
            // Mode automation is suspended so section and end-port modes are refreshed in one
            // pass, and it is resumed even if a refresh throws.
            parentMacro.SuspendModeAutomation();
            try
            {
                foreach (var section in Sections)
                {
                    section.RefreshInstanceModes();
                }
                foreach (var port in VariantEndPorts)
                {
                    port.RefreshConnectionMode();
                }
            }
            finally
            {
                parentMacro.ResumeModeAutomation();
            }
        }

        internal int FindInstanceIndex(FilterInstance instanceToFind)
        {
            // Positions follow the Instances order, counted across sections. Returns -1 when the
            // instance is not in this variant.
            var index = 0;
            foreach (var section in sections)
            {
                foreach (var instance in section.Instances)
                {
                    if (instance == instanceToFind)
                        return index;
                    index++;
                }
            }
            return -1;
        }

        #region IMacrofilterVariantContainer Members

        public void RemoveAllInstances()
        {
            parentMacro.SuspendModeAutomation();
            ChangeService.BeginTransaction();
            try
            {
                // Every instance is told it is being removed before any section is cleared. The
                // copy keeps the enumeration stable, and the initialization section is not
                // touched.
                var instances = Instances.ToList();
                for (int i = 0; i < instances.Count; i++)
                {
                    instances[i].BeforeInstanceRemove();
                }

                RemoveInstancesFromSections();
            }
            finally
            {
                ChangeService.EndTransaction();
                parentMacro.ResumeModeAutomation();
            }
        }

        #endregion


        #region Exclude & Extract variant instances

        /// <summary>
        /// Check if current variant can be converted to another macro
        /// </summary>
        /// <param name="macroStructure">Target macro structure to check</param>
        /// <param name="throwExceptions">throws exception with detail reason instead of returning false</param>
        /// <returns>True if conversion could be performed</returns>
        public bool CanBeConvertedToVariantStep(MacroStructure macroStructure, bool throwExceptions = false)
        {
            // Error handlers are exchangeable among themselves, and no others.
            if (parentMacro.Structure != MacroStructure.VariantStep && this.Structure != VariantStructure.ErrorHandler)
            {
                if (throwExceptions)
                    throw new MacroConversionException("Cannot exclude variant from non-variant macrofilter.");
                return false;
            }

            // Only a variant-step target needs a fork, so the fork checks below run only for that
            // target.
            if (macroStructure == MacroStructure.VariantStep)
            {
                if (ParentMacro.Structure != MacroStructure.VariantStep || ParentMacro.Fork == null)
                {
                    if (throwExceptions)
                        throw new MacroConversionException("Cannot exclude variant step macrofilter from non-variant step macrofilter.");
                    return false;
                }
            }
            if (macroStructure == MacroStructure.VariantStep && ParentMacro.Structure == MacroStructure.VariantStep)
            {
                // The fork is looked up among this variant's start ports, so a fork port hidden by
                // HasPort filtering counts as missing.
                var fork = VariantStartPorts.FirstOrDefault(p => p.Parent.IsFork);
                if (fork == null)
                {
                    if (throwExceptions)
                    {
                        throw new MacroConversionException("Cannot exclude variant due to lack of valid fork available.");
                    }

                    return false;
                }
                if (!DataHelper.IsForkDataTypeValid(fork.DataType))
                {
                    if (throwExceptions)
                        throw new MacroConversionException("Cannot exclude variant with unsupported fork port data type.");
                    return false;
                }
            }
            // Validity is checked last because it enumerates every section and connection issue.
            if (!IsValid)
            {
                if (throwExceptions)
                    throw new MacroConversionException("Cannot exclude variant containing invalid items.");
                return false;
            }

            return true;
        }

        public Macrofilter Exclude(string newMacroName, MacroStructure structure)
        {
            // Called with throwExceptions set, so an unconvertible variant throws a
            // MacroConversionException with its reason instead of returning false.
            CanBeConvertedToVariantStep(structure, true);

            ChangeService.BeginTransaction("Exclude Macrofilter Variant");
            try
            {
                return MacroConverter.ExcludeVariant(this, structure, newMacroName);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        /// <summary>
        /// Every selected instance must be non-null, lie in this variant's sections, and be valid.
        /// Each connected input must have a valid connection, a valid source port and a valid
        /// source data type. The first failure throws an ArgumentException.
        /// </summary>
        private void ValidateMacroExtractRange(IList<FilterInstance> selectedInstances)
        {
            if (selectedInstances == null || selectedInstances.Count == 0)
            {
                throw new ArgumentException("Empty selection block of instances to convert.");
            }

            foreach (var instance in selectedInstances)
            {
                if (instance == null || !instance.ParentSection.ContainedByVariant(this))
                {
                    throw new ArgumentException("Invalid selection block of instances to convert.");
                }

                if (!instance.IsValid)
                {
                    throw new ArgumentException("Unable to extract macrofilter with invalid instance.");
                }

                foreach (var input in instance.Inputs)
                {
                    if (input.IsConnected)
                    {
                        if (!input.Connection.IsValid)
                        {
                            throw new ArgumentException("Unable to extract macrofilter with invalid connections.");
                        }

                        if (!input.Connection.SourcePort.IsValid || !input.Connection.SourcePort.DataType.IsValid)
                        {
                            throw new ArgumentException("Unable to extract macrofilter with connections from invalid ports.");
                        }
                    }
                }
            }
        }

        public MacroExtractDescriptor AnalyzeMacroExtraction(IList<FilterInstance> selectedInstances)
        {
            ValidateMacroExtractRange(selectedInstances);

            // Validation happens before analysis, so an invalid selection never reaches the
            // converter.
            return MacroConverter.ExtractMacro_Analyze(this, selectedInstances);
        }

        public Macrofilter ExtractStraightMacro(string newMacroName, IList<FilterInstance> selectedInstances, IDictionary<OutputPort, PinDataType> typesMap,
            MacroStructure structure, VariantMacroExtractDescriptor variantDesc, bool explicitlyRemovePorts)
        {
            ValidateMacroExtractRange(selectedInstances);

            //Check macro name
            string status;
            // The name is checked before automation is suspended or a transaction opened, so a bad
            // name leaves no state to restore.
            if (!MacrofilterHelper.IsMacrofilterNameValid(ParentProgram, newMacroName, out status))
            {
                throw new ArgumentException(status);
            }

            parentMacro.SuspendModeAutomation();
            ChangeService.BeginTransaction("Extract Macrofilter");


            Macrofilter result;
            try
            {

                // Alignment undo actions are recorded before the conversion changes the instances
                // that provide alignment.
                foreach (var instance in selectedInstances.Where(instance => instance.Inputs.Any(input => input.IsAlignmentProvider)))
                {
                    ChangeService.UndoEngine.AddUndoAction(new InstanceAlignmentChangedUndoAction(instance));
                }

                result = MacroConverter.ExtractStraightMacro(this, newMacroName, selectedInstances, typesMap, structure, variantDesc, explicitlyRemovePorts);

                // Modes are refreshed while automation is still suspended, and automation resumes
                // before the transaction ends.
                parentMacro.RefreshInstanceModes();
            }
            finally
            {
                parentMacro.ResumeModeAutomation();
                ChangeService.EndTransaction();
            }
            return result;
        }

        #endregion


        /// <summary>
        /// Rearranges instances across the initialization section and this variant's sections. The
        /// total number of mapped instances must equal InstancesWithInitialization. An unchanged
        /// layout returns without a transaction. Otherwise it builds a position map, checks
        /// connection directions, reorders the parent's instances, refills the sections and records
        /// undo.
        /// </summary>
        internal void ChangeSectionLayout(SectionsMapping sections)
        {
            if (sections == null)
            {
                throw new ArgumentException("Invalid instances layout operation request.");
            }

            if (sections.Select(o => o.Value).SelectMany(o => o).ToArray().Length != InstancesWithInitialization.Count())
                throw new ArgumentException("Invalid instances layout operation request.");

            bool hasLayoutChanged = false;
            var allSections = new List<MacrofilterVariantSection>() { ParentMacro.SectionInitialization };
            allSections.AddRange(this.Sections);
            foreach (var currentSection in allSections)
            {
                var existingSectionLength = currentSection.Instances.Count;
                List<FilterInstance> newSectionInstances;
                // A section absent from the mapping always marks the layout changed: with
                // instances it trips this test, and when empty its null count compares unequal to
                // zero below.
                if (!sections.TryGetValue(currentSection, out newSectionInstances) && existingSectionLength != 0)
                {
                    hasLayoutChanged = true;
                    break;
                }
                if (existingSectionLength != newSectionInstances?.Count)
                {
                    hasLayoutChanged = true;
                    break;
                }
                if (!newSectionInstances.Any())
                    continue;
                if (!newSectionInstances.SequenceEqual(currentSection.Instances))
                {
                    hasLayoutChanged = true;
                    break;
                }
            }

            if (!hasLayoutChanged)
                return;

            // instanceIndexMap[i] is the old flat index of the instance at new flat position i.
            // Example: old order X, A, B and new order X, B, A give the map 0, 2, 1.
            var instanceIndexMap = new int[sections.Select(o => o.Value).SelectMany(o => o).ToArray().Length];
            var instances = this.InstancesWithInitialization.ToList();
            for (int i = 0; i < instanceIndexMap.Length; i++)
            {
                instanceIndexMap[i] = instances.IndexOf(sections.Select(o => o.Value).SelectMany(o => o).ToArray()[i]);
                if (instanceIndexMap[i] < 0)
                {
                    throw new InvalidOperationException("Invalid instances layout operation request.");
                }
                // Each instance checks that its connections keep their direction when positions
                // are looked up in the new flat order; otherwise the move is refused before
                // anything changes.
                if (sections.Select(o => o.Value).SelectMany(o => o).ToArray()[i].ValidateConnectionDirections(i, instance => Array.IndexOf(sections.Select(o => o.Value).SelectMany(o => o).ToArray(), instance)) == false)
                {
                    throw new InvalidOperationException(
                        $"Unable to move filter instance {sections.Select(o => o.Value).SelectMany(o => o).ToArray()[i].FullLocationDescription} to new index {i} as it would change direction of its connections.");
                }
            }
            ChangeService.BeginTransaction();
            try
            {
                // The undo transform is computed from the map before any instance moves.
                var undoTransformUpdate = VariantLayoutUndoAction.SectionOrderToTransformMatrix(this, instanceIndexMap);
                //update instances order
                var initSectionInstancesCount = 0;
                // The parent needs the number of initialization instances to place them ahead of
                // the variant's instances in its order.
                if(sections.Any(k => k.Key.IsInitialize))
                {
                    var initSectionInstances = sections.FirstOrDefault(k => k.Key.IsInitialize);
                    initSectionInstancesCount = initSectionInstances.Value.Count();
                }
                ParentMacro.UpdateInstancesOrder(this.Label,instanceIndexMap, initSectionInstancesCount);

                //remove instances in wrong section;
                var affectedInstances = new List<FilterInstance>();
                // An instance counts as affected when its position has a different instance in the
                // new layout or lies beyond the section's new length.
                foreach (var kvp in sections)
                {
                    for (int i = 0; i < kvp.Key.Instances.Count; i++)
                    {
                        var filterInstance = kvp.Key.Instances[i];
                        if (i >= kvp.Value.Count)
                        {
                            affectedInstances.Add(filterInstance);
                            continue;
                        }
                        var state = kvp.Value[i];
                        if (!ReferenceEquals(filterInstance, state))
                        {
                            affectedInstances.Add(filterInstance);
                        }
                    }
                }

                RemoveInstancesFromSections();


                //add instance to corect section;
                foreach (var kvp in sections)
                {
                    // Each mapped section is cleared again and refilled. Every instance placed is
                    // added to the affected list, so its input modes are refreshed.
                    kvp.Key.Clear();
                    kvp.Key.AddRangeFilters(kvp.Value);
                    affectedInstances.AddRange(kvp.Value);
                }

                UpdateInputsInstanceMode(affectedInstances);

                ChangeService.AddAffectedMacro(parentMacro);
                ParentProgram.UpdateMacrofilterInstancesId();
                ParentMacro.CheckMacrofilterInstancesConsistency();
                InvalidateBreakpoints();

                if (ChangeService.IsUndoEngineActive)
                {
                    ChangeService.UndoEngine.AddUndoAction(new VariantLayoutUndoAction(this, undoTransformUpdate));
                }
                ChangeService.OnMacrofilterVariantLayoutChanged(this);
            }
            finally
            {
                ChangeService.EndTransaction();
            }
        }

        /// <summary>
        /// Each available section invalidates its breakpoints. For macros that are not worker tasks
        /// and have registers, the finalize-section flag is cleared from the outputs breakpoint
        /// when finalization is unavailable, hidden or empty.
        /// </summary>
        internal void InvalidateBreakpoints()
        {
            foreach (var section in this.AvailableSections)
            {
                section.InvalidateBreakpoints();
            }
            if (this.ParentMacro.UseType != MacroUseType.WorkerTask && parentMacro.Registers.Count > 0)
            {
                if (!this.AvailableSections.Contains(this.SectionFinalization) || !this.SectionFinalization.Visible || !this.SectionFinalization.Instances.Any())
                {
                    this.OutputsExecutionBreakpointLocation &= ~ExecutionBreakPointLocation.VariantFinalizeSection;
                }
            }
        }
        #region Instance grouping changes handling

        /// <summary>
        /// Refreshes input modes only for connections whose source lies in a section.
        /// </summary>
        private void UpdateInputsInstanceMode(List<FilterInstance> affectedInstances)
        {
            foreach (FilterInstance instance in affectedInstances)
            {
                foreach (var input in instance.Inputs.Where(i => i.IsConnected))
                {
                    if (input.Connection.SourcePort.ParentMacroSection != null)
                    {
                        input.RefreshInputMode();
                    }
                }
            }

            // When finalization has instances, finalize-section instances downstream of the moved
            // ones are refreshed too, even though they did not move.
            if (SectionFinalization.Instances.Any())
            {
                foreach (var instance in FindConnectedFilters(affectedInstances).Where(i => i.ParentSection.IsFinalize).Except(affectedInstances))
                {
                    foreach (var input in instance.Inputs.Where(i => i.IsConnected))
                    {
                        if (input.Connection.SourcePort.ParentMacroSection != null)
                        {
                            input.RefreshInputMode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A worklist walk over outgoing connections into instance inputs. The result includes the
        /// starting instances. The found set stops revisits, so cycles end.
        /// </summary>
        private static HashSet<FilterInstance> FindConnectedFilters(List<FilterInstance> affectedInstances)
        {
            HashSet<FilterInstance> found = new HashSet<FilterInstance>();
            List<FilterInstance> toCheck = affectedInstances.ToList();
            while (toCheck.Any())
            {
                FilterInstance instance = toCheck.First();
                toCheck.RemoveAt(0);
                if (found.Contains(instance))
                {
                    continue;
                }

                foreach (var output in instance.Outputs.Where(o => o.IsConnected))
                {
                    foreach (var conn in output.Connections)
                    {
                        var i = conn.DestinationPort as FilterInstanceInput;
                        if (i != null)
                        {
                            toCheck.Add(i.ParentFilter);
                        }
                    }
                }
                found.Add(instance);
            }
            return found;
        }

        public void MoveInstancesBlock(IEnumerable<FilterInstance> blocks, MacrofilterVariant activeVariant, MacrofilterVariantSection targetSection, int sectionIndex)
        {
            List<MacrofilterVariantSection> sectionOrder = new List<MacrofilterVariantSection>();
            sectionOrder.Add(this.ParentMacro.SectionInitialization);
            foreach (var s in activeVariant.Sections)
            {
                sectionOrder.Add(s);
            }

            // The section list is the initialization section followed by activeVariant's sections.
            // A null mapping from the converter means the move is not possible.
            var mapping = MacroConverter.MoveMacroInstancesInSections(sectionOrder, blocks, sectionIndex, targetSection);
            if (mapping == null)
            {
                throw new InvalidOperationException("Invalid move operation request.");
            }
            this.ChangeSectionLayout(mapping);
        }

        #endregion

        internal void RemoveForeignConnections()
        {
            // do a copy of list so that removing connections won't change enumerated collection
            var connectionsOutside = ForeignConnections.ToList();
            // Removes the copied connections one by one.
            foreach (var connection in connectionsOutside)
            {
                connection.Remove();
            }
        }

        public int FindVariantIndex()
        {
            // The position in the parent's variant list, or -1 if this variant is not in it.
            return ParentMacro.Variants.IndexOf(this);
        }

        public MacrofilterVariantOutput FindOutput(string name)
        {
            // These lookups return the first port with an exact name match, or null.
            return Outputs.FirstOrDefault(o => o.Name == name);
        }


        public RegisterVariantEndPort FindRegisterEndPort(string name)
        {
            return RegisterEndPorts.FirstOrDefault(r => r.Name == name);
        }

        public VariantStartPort FindStartPortProperty(string name)
        {
            return VariantStartProperties.FirstOrDefault(i => i.Name == name);
        }

        public MacrofilterVariantEndPortProperty FindEndPortProperty(string name)
        {
            return EndPortProperties.FirstOrDefault(i => i.Name == name);
        }

        internal MacrofilterVariantSection FindSection(MacrofilterVariantSectionType sectionType)
        {
            // Unlike GetSectionOrDefault, this returns null when no section has the type.
            return sections.FirstOrDefault(s => s.SectionType == sectionType);
        }

        /// <summary>
        /// Throws on null. Properties of another macro are rejected. A property of a non-fork port
        /// is always present. A fork property is present only while the fork's current data type
        /// has that property, so such ports come and go as the fork type changes.
        /// </summary>
        internal bool HasPort(MacrofilterStartPortProperty propertyPort)
        {
            if (propertyPort == null)
            {
                throw new ArgumentNullException("propertyPort");
            }

            if (propertyPort.ParentMacro != this.ParentMacro)
            {
                return false;
            }

            if (!propertyPort.BasePort.IsFork)
            {
                return true;
            }

            DataTypeProperty dummy;
            return propertyPort.BasePort.Port.DataType.HasProperty(propertyPort.Property, out dummy);
        }

        public bool HasFilterInstance(Func<FilterInstance, bool> predicate)
        {
            return Instances.Any(predicate);
        }

        #region ToString

        public override string ToString()
        {
            return string.Format("{0}, Instance Count: {1}", Name, InstancesCount);
        }

        #endregion



        public bool IsTaskVariant
        {
            get
            {
                // True only for a basic variant of a task macro; error handlers of a task do not
                // count.
                return this.Structure == VariantStructure.Basic && ParentMacro.Structure == MacroStructure.Task;
            }
        }

        public bool IsErrorHandler
        {
            get
            {
                return Structure == VariantStructure.ErrorHandler;
            }
        }

        /// <summary>
        /// Variant can write do outputs only if it isn't error retrhorwing variant
        /// </summary>
        public bool CanAssignOutputs
        {
            get
            {
                // Only error handlers whose label rethrows lose outputs; every other variant can
                // assign them.
                return (Structure != VariantStructure.ErrorHandler || !IsErrorHandlerRethrowing(Label));
            }
        }

        public static bool IsErrorHandlerRethrowing(VariantLabel handlerLabel)
        {
            // Compares the label's text exactly against "ANY_ERROR" and "LICENSE_ERROR".
            var name = handlerLabel.ToString();
            return (name == "ANY_ERROR" || name == "LICENSE_ERROR");
        }

        public IForkablePort GetForkableInput()
        {
            // Returns the parent's Fork directly, which HasValidLabel and GetIssues both rely on.
            return parentMacro.Fork;
        }

        public IEnumerable<AmrTypedInput> ExpandedPorts(AmrTypedInput basePort)
        {
            // Register end ports are searched before outputs. When neither matches, an empty array
            // is returned instead of null.
            VariantEndPort port = (VariantEndPort)FindRegisterEndPort(basePort.Name) ?? FindOutput(basePort.Name);
            return (IEnumerable<AmrTypedInput>)port?.VariantProperties ?? new AmrTypedInput[0];
        }

        /// <summary>
        /// Each end port is followed directly by its properties when expanded, with registers
        /// before outputs. This differs from VariantEndPorts, which lists every property after all
        /// ports.
        /// </summary>
        IEnumerable<AmrTypedInput> IAmrInputsContainer.Inputs
        {
            get
            {
                foreach (var registerEndPort in RegisterEndPorts)
                {
                    yield return registerEndPort;
                    if (registerEndPort.IsExpanded)
                    {
                        foreach (var property in registerEndPort.VariantProperties)
                        {
                            yield return property;
                        }
                    }
                }

                foreach (var output in Outputs)
                {
                    yield return output;
                    if (output.IsExpanded)
                    {
                        foreach (var property in output.VariantProperties)
                        {
                            yield return property;
                        }
                    }
                }
            }
        }

        public MacrofilterVariant ContainingVariant
        {
            get { return this; }
        }

        /// <summary>
        /// The parent macro serves as the repository item for this container.
        /// </summary>
        public IRepoItem FilterType
        {
            get { return parentMacro; }
        }


        /// <summary>
        /// Creates deep clone of variant without connections
        /// </summary>
        /// <param name="clonedParentMacrofilter">Already cloned macrofilter to which this variant will be added to (which should contain already cloned instances). Could not be empty</param>
        /// <returns>Returns deep cloned MacrofilterVariant instance without connections</returns>
        /// <exception cref="NullReferenceException">Thrown when cloning operation was pointless</exception>
        internal MacrofilterVariant CloneDeepWithoutConnections(Macrofilter clonedParentMacrofilter)
        {

            if (clonedParentMacrofilter == null)
            {
                throw new NullReferenceException("Parent macrofilter can't be null");
            }
            // Copies label, structure and sections but no connections. CloneConnections must run
            // afterwards, against this stencil, to rewire them.
            var clone = new MacrofilterVariant(this, clonedParentMacrofilter);

            return clone;
        }
        
/// <summary>
/// Labels are compared instead of references because the connection belongs to the stencil model.
/// Destinations in an initialization section are never treated as belonging to another variant.
/// </summary>
internal bool IsConnectionInOtherVariant(Connection con)
        {
            if (con.DestinationPort.ParentMacroSection?.IsInitialize != true &&
                con.DestinationPort.ParentMacroVariant.Label != this.Label)
                return true;
            return false;
        }

        /// <summary>
        /// Recreates the stencil's connections in this cloned model. Each end is mapped to this
        /// model's equivalent by name or by section position, and a missing equivalent throws. The
        /// groups are start-port connections, instance connections, and end-port connections whose
        /// source is a start port or lies in another variant.
        /// </summary>
        internal void CloneConnections(MacrofilterVariant stencil)
        {
            foreach (var input in stencil.Inputs)
            {
                foreach (var con in input.Connections)
                {
                    // The source lookup happens before the skip check. Only connections that are
                    // not skipped go on to check for a missing source.
                    var sourcePair = Inputs.FirstOrDefault(inp => inp.Name == con.SourcePort.Name);

                    if (IsConnectionInOtherVariant(con))
                        continue;
                    var destinationPair = this.FindSiblingInput(con.DestinationPort);
                    if (sourcePair == null)
                        throw new Exception("Port '" + con.SourcePort.FullLocationDescription +
                                            "' not found in the cloned model");
                    if (destinationPair == null)
                        throw new Exception("Port '" + con.DestinationPort.FullLocationDescription +
                                            "' not found in the cloned model");
                    Connection.CloneConnection(con, sourcePair, destinationPair, this.ParentProgram);
                }
            }
            foreach (var input in stencil.RegisterStartPorts)
            {
                foreach (var con in input.Connections)
                {
                    var sourcePair = RegisterStartPorts.FirstOrDefault(regStartPort => regStartPort.Name == con.SourcePort.Name);

                    if (IsConnectionInOtherVariant(con))
                        continue;
                    var destinationPair = this.FindSiblingInput(con.DestinationPort);
                    if (sourcePair == null)
                        throw new Exception("Port '" + con.SourcePort.FullLocationDescription +
                                            "' not found in the cloned model");
                    if (destinationPair == null)
                        throw new Exception("Port '" + con.DestinationPort.FullLocationDescription +
                                            "' not found in the cloned model");
                    Connection.CloneConnection(con, sourcePair, destinationPair, this.ParentProgram);
                }
            }
            foreach (var input in stencil.VariantStartProperties)
            {
                foreach (var con in input.Connections)
                {
                    var sourcePair = this.FindStartPortProperty(con.SourcePort.Name);
                    if (IsConnectionInOtherVariant(con))
                        continue;
                    var destinationPair = this.FindSiblingInput(con.DestinationPort);
                    if (sourcePair == null)
                        throw new Exception("Port '" + con.SourcePort.FullLocationDescription +
                                            "' not found in the cloned model");
                    if (destinationPair == null)
                        throw new Exception("Port '" + con.DestinationPort.FullLocationDescription +
                                            "' not found in the cloned model");
                    Connection.CloneConnection(con, sourcePair, destinationPair, this.ParentProgram);

                }
            }

            foreach (var instance in stencil.Instances)
            {
                foreach (var input in instance.Inputs.Where(i => i.IsConnected))
                {
                    // Inside a variant, instance-to-instance connections are cloned from the
                    // output side below. Input-side cloning handles only sources that are start
                    // ports or lie in another variant, so no connection is cloned twice.
                    if (input.Connection.SourcePort is VariantStartPort || input.Connection.SourcePort.ParentMacroVariant != input.ParentMacroVariant)
                    {
                        var sourcePair = this.FindSiblingOutput(input.Connection.SourcePort);

                        var destinationPair = this.FindSiblingInput(input);
                        if (sourcePair == null)
                            throw new Exception("Port '" + input.Connection.FullLocationDescription +
                                                "' not found in the cloned model");
                        if (destinationPair == null)
                            throw new Exception("Port '" + input.FullLocationDescription +
                                                "' not found in the cloned model");
                        Connection.CloneConnection(input.Connection, sourcePair, destinationPair, this.ParentProgram);
                    }
                }
                foreach (var output in instance.Outputs)
                {
                    foreach (var con in output.Connections)
                    {
                        var sourcePair = this.FindSiblingOutput(con.SourcePort);

                        var destinationPair = this.FindSiblingInput(con.DestinationPort);
                        if (sourcePair == null)
                            throw new Exception("Port '" + con.SourcePort.FullLocationDescription +
                                                "' not found in the cloned model");
                        if (destinationPair == null)
                            throw new Exception("Port '" + con.DestinationPort.FullLocationDescription +
                                                "' not found in the cloned model");
                        Connection.CloneConnection(con, sourcePair, destinationPair, this.ParentProgram);
                    }

                }
            }

            foreach (var endPort in stencil.VariantEndPorts)
            {
                if (endPort.IsConnected)
                {
                    // Same split as for instance inputs: end ports fed from inside the variant
                    // were already cloned through instance outputs.
                    if (endPort.Connection.SourcePort is VariantStartPort || endPort.Connection.SourcePort.ParentMacroVariant != endPort.ParentMacroVariant)
                    {
                        var sourcePair = this.FindSiblingOutput(endPort.Connection.SourcePort);

                        var destinationPair = this.VariantEndPorts.FirstOrDefault(port => port.Name == endPort.Connection.DestinationPort.Name);
                        if (sourcePair == null)
                            throw new Exception("Port '" + endPort.Connection.SourcePort.FullLocationDescription +
                                                "' not found in the cloned model");
                        if (destinationPair == null)
                            throw new Exception("Port '" + endPort.Connection.DestinationPort.FullLocationDescription +
                                                "' not found in the cloned model");
                        Connection.CloneConnection(endPort.Connection, sourcePair, destinationPair, this.ParentProgram);

                    }
                }
            }
        }



        /// <summary>
        /// Maps an input port from another model to its counterpart here. Instance inputs use the
        /// sibling section, the instance's index within it and the input name. Variant end ports
        /// and properties match by name, and external input ports are cloned deeply. Null means no
        /// mapping.
        /// </summary>
        private InputPort FindSiblingInput(InputPort portInAnotherModel)
        {
            var anotherModelInstanceInput = portInAnotherModel as FilterInstanceInput;
            if (anotherModelInstanceInput != null)
            {
                var equivalent_section = anotherModelInstanceInput.ParentSection
                    .FindSibling(this, anotherModelInstanceInput.ParentSection);
                int sectionChildIndex = anotherModelInstanceInput.ParentFilter.FindSectionScopeIndex();
                return equivalent_section.Instances[sectionChildIndex].Inputs
                    .First(inp => inp.Name == anotherModelInstanceInput.Name);
            }

            if(portInAnotherModel is MacrofilterVariantOutput)
                return Outputs.First(outp => outp.Name == portInAnotherModel.Name);
            if (portInAnotherModel is RegisterVariantEndPort)
                return RegisterEndPorts.First(regEndPort => regEndPort.Name == portInAnotherModel.Name);
            if (portInAnotherModel is MacrofilterVariantEndPortProperty)
                return EndPortProperties.First(port => port.Name == portInAnotherModel.Name);
            if (portInAnotherModel is ExternalInputPort)
                return (portInAnotherModel as ExternalInputPort).CloneDeep(ParentProgram);

            return null;
        }

        /// <summary>
        /// Same idea for outputs: instance outputs map by section and position, and start ports are
        /// found through the parent macro by name. Dropped-nullability ports resolve through their
        /// start port. Globals match an external of this program by identifier.
        /// </summary>
        private OutputPort FindSiblingOutput(OutputPort portInAnotherModel)
        {
            var anotherModelInstanceOutput = portInAnotherModel as FilterInstanceOutput;
            if (anotherModelInstanceOutput != null)
            {
                var equivalent_section = anotherModelInstanceOutput.ParentMacroSection.FindSibling(this,
                    anotherModelInstanceOutput.ParentMacroSection);
                int sectionChildIndex = anotherModelInstanceOutput.ParentFilter.FindSectionScopeIndex();
                return equivalent_section.Instances[sectionChildIndex].Outputs
                    .First(outp => outp.Name == anotherModelInstanceOutput.Name);
            }
            var macrofilterVariantInput = portInAnotherModel as MacrofilterVariantInput;
            if (macrofilterVariantInput != null)
                return ParentMacro.FindInput(macrofilterVariantInput.Name).Port;
            var registerVariantStartPort = portInAnotherModel as RegisterVariantStartPort;
            if (registerVariantStartPort != null)
                return ParentMacro.FindRegisterByPrevPort(registerVariantStartPort.Name).StartPort.Port;
            var macrofilterVariantStartPortProperty = portInAnotherModel as MacrofilterVariantStartPortProperty;
            if (macrofilterVariantStartPortProperty!=null)
                return ParentMacro.FindStartPortProperty(macrofilterVariantStartPortProperty.Name).Port;
            var droppedNullabilityInputPort = portInAnotherModel as DroppedNullabilityInputPort;
            if (droppedNullabilityInputPort != null)
            {
                var variantStartPort = ParentMacro.FindStartPort(droppedNullabilityInputPort.Name)?.Parent;
                if(variantStartPort!=null)
                    return variantStartPort.PortWithDroppedNullability;
            }
            else if (portInAnotherModel is GlobalParameterBase global)
            {
                foreach (var external in this.ParentProgram.Externals)
                {
                    if (external.Identifier == global.Identifier)
                        return external;
                }
            }
            return null;
        }

        public MacrofilterVariant FindSibling(ProgramModel clonedModel)
        {
            var sibling_macrofilter = ParentMacro.FindSibling(clonedModel);
            // The sibling is found by label first, then by position for variants whose label does
            // not match in the clone.
            var siblingVariant = sibling_macrofilter.FindVariant(this.Label);
            if (siblingVariant == null)
                siblingVariant = sibling_macrofilter.FindVariant(this.FindVariantIndex());
            return siblingVariant;
        }

        /// <summary>
        /// False when any connected end port's label source already carries this label and that
        /// source is not the named port, meaning the label would collide.
        /// </summary>
        public bool IsLabelUnique(string name, string portName)
        {
            foreach (var output in Outputs.Where(o => o.IsConnected))
            {
                if (DataSourceHelper.GetLabelSource(output.Connection.SourcePort)?.DataSourceLabel == name && output.Connection.SourcePort.Name != portName)
                    return false;
            }
            foreach (var output in RegisterEndPorts.Where(o => o.IsConnected))
            {
                if (DataSourceHelper.GetLabelSource(output.Connection.SourcePort)?.DataSourceLabel == name && output.Connection.SourcePort.Name != portName)
                    return false;
            }
            foreach (var output in EndPortProperties.Where(o => o.IsConnected))
            {
                if (DataSourceHelper.GetLabelSource(output.Connection.SourcePort)?.DataSourceLabel == name && output.Connection.SourcePort.Name != portName)
                    return false;
            }
           return true;
        }

        /// <summary>
        /// Reads UseLabel and Hidden attributes. A Hidden label that collides in any variant is
        /// renamed with a numeric suffix until unique. Example: "img" becomes "img_1", or "img_2"
        /// if that is also taken. For each matching connected end port, an unlabeled source
        /// receives the Hidden value, and the connection is switched to using labels.
        /// </summary>
        internal void DeserializeAttributes(Amr.Struct desc)
        {
            Amr.List attributes = desc["Attributes"].asList();
            List<string> labels = new List<string>();
            bool isAnyRenamed = false;
            for (int i = 0; i < attributes.Count; i++)
            {
                Attribute a = Attribute.FromStruct(attributes[i].asStruct());
                if (a.Type == AttributeType.UseLabel || a.Type == AttributeType.Hidden)
                {
                    var source = Ports.OfType<InputPort>().FirstOrDefault(p => p.Name == a.Parameter && p.IsConnected);
                    if (a.Type == AttributeType.Hidden && source != null)
                    {
                        if (parentMacro.Variants.Any(v => !v.IsLabelUnique(a.Value, source.Connection.SourcePort.Name)))
                        {
                            isAnyRenamed = true;
                            string newName = a.Value;
                            int index = 0;

                            while (this.parentMacro.Variants.Any(v => !v.IsLabelUnique(newName, source.Connection.SourcePort.Name)))
                            {
                                index++;
                                newName = $"{a.Value}_{index}";
                            }
                            a.Value = newName;
                        }
                        else
                        {
                            labels.Add(a.Value);
                        }
                    }

                    var portOutput = Outputs.FirstOrDefault(o => o.Name == a.Parameter && o.IsConnected);
                    if (portOutput != null)
                    {
                        ILabelablePort sourceOutput = DataSourceHelper.GetLabelSource(portOutput.Connection.SourcePort);
                        if (a.Type == AttributeType.Hidden && portOutput.IsConnected && sourceOutput != null && !sourceOutput.HasLabel && !string.IsNullOrEmpty(a.Value))
                        {
                            sourceOutput.DataSourceLabel = a.Value;
                        }

                        if (sourceOutput != null)
                        {
                            portOutput.Connection.UseLabel();
                        }

                    }

					var portRegisterEndPort = RegisterEndPorts.FirstOrDefault(r => r.Name == a.Parameter && r.IsConnected);
                    if (portRegisterEndPort != null)
                    {
                        ILabelablePort sourceRegister = DataSourceHelper.GetLabelSource(portRegisterEndPort.Connection.SourcePort);
                        if (a.Type == AttributeType.Hidden && portRegisterEndPort.IsConnected && sourceRegister != null && !sourceRegister.HasLabel && !string.IsNullOrEmpty(a.Value))
                        {
                            sourceRegister.DataSourceLabel = a.Value;
                        }

                        if (sourceRegister != null)
                        {
                            portRegisterEndPort.Connection.UseLabel();
                        }
                    }

                    var portEndPortProperty = EndPortProperties.FirstOrDefault(p => p.Name == a.Parameter && p.IsConnected);
                    if (portEndPortProperty != null)
                    {
                        ILabelablePort sourceProperty = DataSourceHelper.GetLabelSource(portEndPortProperty.Connection.SourcePort);
                        if (a.Type == AttributeType.Hidden && portEndPortProperty.IsConnected && sourceProperty != null && !sourceProperty.HasLabel && !string.IsNullOrEmpty(a.Value))
                        {
                            sourceProperty.DataSourceLabel = a.Value;
                        }

                        if (sourceProperty != null)
                        {
                            portEndPortProperty.Connection.UseLabel();
                        }
                    }
                }
            }
            if(isAnyRenamed)
                Log.Warning(Translator.Tr("Some fiche names was changed due to legacy compatibility."));
        }

        /// <summary>
        /// Processing is the fallback section for GetSectionOrDefault.
        /// </summary>
        public MacrofilterVariantSection DefaultSection { get { return SectionProcessing; } }

        #region Private methods

        // Method removes instances from sections. Instances will not be disposed (IMacroPortOwner.Dispose())
        private void RemoveInstancesFromSections()
        {
            // Clears only this variant's three sections; ChangeSectionLayout clears the
            // initialization section separately.
            foreach (var section in sections)
            {
                section.Clear();
            }
        }

        #endregion


        /// <summary>
        /// ToAmr creates the result struct from this type name.
        /// </summary>
        public const string AmrTypeName = "MacrofilterVariant";
    }
}
