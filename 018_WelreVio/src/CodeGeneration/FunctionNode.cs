/*
 * Turns one macrofilter definition into a generated C++-style function node. The constructor
 * validates and groups the macro's variants. It then builds the body as a tree of code nodes, in
 * either the task layout or the step layout, optionally prepends input range checks, and assembles
 * the call signature from the state and cache structs, the inputs and the outputs. Each body
 * generator ends by calling ProcessBodyConnections, which fills the inputs, outputs and registers
 * maps that range checks, naming and emission read afterwards. A single LoopRequirements object is
 * mutated during body generation and then read to pick the signature's return kind. The
 * macroFunctionType field is raised along the way as section builders report their
 * ResultFunctionType.
 */
using Amr;
using WelreVio.TopologicalSort;
using System;
using System.Collections.Generic;
using System.Linq;
using Amr.Generic;
using Amr.Expression;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Represents a macrofilter function definition.
    /// </summary>
    class FunctionNode : StructureNode
    {
        /// <summary>
        /// Source macro - a definition of the function.
        /// </summary>
        private readonly Program.Macrofilter macro;

        /// <summary>
        /// Parent module.
        /// </summary>
        private readonly ModuleNode parentModule;


        /// <summary>
        /// Body of the function.
        /// </summary>
        private BlockNode body;

        /// <summary>
        /// Function call signature
        /// </summary>
        private FunctionSignature functionSignature;

        /// <summary>
        /// Macrofilter external state struct.
        /// </summary>
        private MacroStateStruct externalState;

        /// <summary>
        /// Macrofilter external cache state struct.
        /// </summary>
        private MacroStateStruct cacheState;

        
        /// <summary>
        /// Subfunction kind exposed through MacroFunctionType. It starts as OtherFunction. Section
        /// builders only raise it through "&gt;" comparisons, except in the task path, which
        /// assigns the processing builder's result directly. For a task macro the constructor
        /// finally turns a LoopController value back into OtherFunction.
        /// </summary>
        private FunctionType macroFunctionType = FunctionType.OtherFunction;


        /// <summary>
        /// Macro inputs and static data map.
        /// </summary>
        private Dictionary<MacrofilterInput, FunctionArgument> inputs;

        /// <summary>
        /// Macro outputs map.
        /// </summary>
        private Dictionary<MacrofilterOutput, FunctionArgument> outputs;

        /// <summary>
        /// Macro registers state variables.
        /// </summary>
        private Dictionary<MacrofilterRegister, Expression> registers;

        /// <summary>
        /// In-place maping.
        /// </summary>
        private InplaceMap inplaceMap;
        
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="macro">Source macro - a definition of the function.</param>
        /// <param name="parent">Parent module.</param>
        public FunctionNode( Macrofilter macro, ModuleNode parent )
            : base( parent )
        {
            // The macro must belong to the same module that the parent node wraps; a null on
            // either side is rejected before any field is set.
            if ( macro == null || parent == null || parent.Module != macro.ParentModule )
            {
                throw new ArgumentException();
            }

            // HMI event-handler macros are refused outright, so none of the generation below ever
            // sees them.
            if ( macro.UseType ==  MacroUseType.EventHandler )
            {
                throw new CodeGenException( string.Format( "Unable to generate code form HMI event handling macrofilter \"{0}\".", macro.Name ) );
            }

            this.macro = macro;
            this.parentModule = parent;

            // Both the body and the in-place map must exist before the Generate methods run,
            // because those methods append into body and pass inplaceMap to every
            // InstancesBlockBuilder they create.
            body = new BlockNode( this );
            inplaceMap = new InplaceMap();

            // group and validate variant sections
            List<MacrofilterVariant> tasks = new List<MacrofilterVariant>();
            // Variants are split by structure. Task variants become function bodies; error-handler
            // variants can only become catch clauses in the task layout.
            List<MacrofilterVariant> errorHandlers = new List<MacrofilterVariant>();
            foreach ( MacrofilterVariant variant in macro.Variants )
            {
                switch ( variant.Structure )
                {
                case VariantStructure.Task:
                    tasks.Add( variant );
                    break;

                case VariantStructure.ErrorHandler:
                    errorHandlers.Add( variant );
                    break;

                // Any variant structure other than Task or ErrorHandler aborts generation for the
                // whole macro.
                default:
                    throw new CodeGenException( string.Format( "Unknown variant structure \"{0}\" in macrofilter {1}.", variant.Structure, macro.FullLocationDescription ) );
                }
            }

            // At least one task variant is required, because the task path reads tasks[0] and the
            // step path reads variants[0] without further checks.
            if ( tasks.Count < 1 )
            {
                throw new CodeGenException( string.Format( "Invalid macro structure state. Empty variants list in macro \"{0}\".", macro.FullLocationDescription ) );
            }

            // Only a VariantStep macro may carry several task variants or a fork port. For
            // example, a Step macro with two task variants throws here, and so does a Task macro
            // with a fork.
            if ( macro.Structure != MacroStructure.VariantStep )
            {
                if ( tasks.Count != 1 )
                {
                    throw new CodeGenException( string.Format( "Invalid macro structure state. Non-variant macro \"{0}\" have more than one variant body.", macro.FullLocationDescription ) );
                }

                if ( macro.Fork != null )
                {
                    throw new CodeGenException( string.Format( "Invalid macro structure state. Non-variant macro \"{0}\" contains fork port.", macro.FullLocationDescription ) );
                }
            }

            // Error handlers are checked only when some exist. If the settings turn error handler
            // generation off, they are dropped silently and no try/catch is built. Otherwise only
            // Task macros may have them, so a Step macro with handlers fails only when the setting
            // is on.
            if ( errorHandlers.Count > 0 )
            {
                if ( parent.Settings.GenerateErrorHandlers == false )
                {
                    errorHandlers.Clear();
                }
                else if ( macro.Structure != MacroStructure.Task )
                {
                    throw new CodeGenException( string.Format( "Invalid macro structure state. Non-task macro \"{0}\" have error handling variants.", macro.FullLocationDescription ) );
                }
            }

            // cache state struct
            if ( parent.Settings.UsePersistantDynamicObjects && parent.Settings.KeepDynamicObjectsOutsideTasks && macro.IsRoot == false )
            {
                if ( macro.Structure != MacroStructure.Task || macro.ReleaseMemory == false )
                {
                    cacheState = new MacroStateStruct( this );
                }
            }

            // This one instance is filled by PreprocessLoopControl and by the step variant
            // counters during body generation, and it is read further down to choose the
            // signature's function type.
            LoopRequirements loopRequirements = new LoopRequirements();

            if ( macro.Structure == MacroStructure.Task )
            {
                // Only the first task variant is used; the earlier checks guarantee that a Task
                // macro has exactly one.
                GenerateTaskFunctionBody( tasks[0], errorHandlers, loopRequirements );
            }
            else if ( macro.Structure == MacroStructure.Step || macro.Structure == MacroStructure.VariantStep )
            {
                GenerateStepFunctionBody( tasks, loopRequirements );
            }
            else
            {
                // Any other structure value aborts here, so the signature below is built only for
                // Task, Step and VariantStep macros.
                throw new NotSupportedException( string.Format( "Unsupported macro structure \"{0}\" of macro \"{1}\".", macro.Structure, macro.FullLocationDescription ) );
            }

            // Range checks must run after body generation, because the inputs map is only filled
            // by ProcessBodyConnections. Walking the inputs backwards while prepending keeps the
            // checks in input order: with ranged inputs A and B, B is prepended first, then A,
            // giving A, B. They also land ahead of any first-use initialization already prepended.
            if ( parent.Settings.GenerateFunctionInputRangeCheck )
            {
                for ( int i = macro.Inputs.Count - 1; i >= 0; i-- )
                {
                    PinDataType dataType = macro.Inputs[i].DataType;
                    if ( dataType.IsRanged && FunctionInputRangeCheck.CanDoRangeCheck( dataType ) )
                    {
                        body.PrependNode( new FunctionInputRangeCheck( dataType, inputs[macro.Inputs[i]], body ) );
                    }
                }
            }

            // function signature
            List<FunctionSignature.Argument> arguments = new List<FunctionSignature.Argument>();
            // Signature arguments are collected in a fixed order: state, cache, inputs, then
            // outputs. EmitSignature walks this list as is. Empty or absent state structs
            // contribute no argument; a non-empty one first gets a type name in the module scope
            // from the base "State".
            if ( externalState != null && externalState.IsEmpty == false )
            {
                externalState.ProcessTypeName( parent.NameScope, "State" );
                arguments.Add( new FunctionSignature.Argument( FunctionSignature.ArgumentType.State, externalState.TypeName, null ) );
            }
            if ( cacheState != null && cacheState.IsEmpty == false )
            {
                cacheState.ProcessTypeName( parent.NameScope, "Cache" );
                arguments.Add( new FunctionSignature.Argument( FunctionSignature.ArgumentType.Cache, cacheState.TypeName, null ) );
            }
            foreach ( MacrofilterInput input in macro.Inputs )
            {
                arguments.Add( new FunctionSignature.Argument( FunctionSignature.ArgumentType.Input, input.Name, null ) );
            }
            foreach ( MacrofilterOutput output in macro.Outputs )
            {
                arguments.Add( new FunctionSignature.Argument( FunctionSignature.ArgumentType.Output, output.Name, null ) );
            }
            // A Task macro always gets a Normal signature, since its loop lives inside its own
            // body as a FunctionLoopNode. For the same reason a LoopController kind reported by
            // its builders is reset to OtherFunction.
            FunctionSignature.FunctionType functionType;
            if ( macro.Structure == MacroStructure.Task )
            {
                functionType = FunctionSignature.FunctionType.Normal;
                if ( this.macroFunctionType == FunctionType.LoopController )
                {
                    this.macroFunctionType = FunctionType.OtherFunction;
                }
            }
            else
            {
                // For step macros a loop controller takes precedence over a loop generator. If
                // both are required, the function is typed as LoopController, and EmitSignature
                // gives it the LoopControlFlag return type instead of bool.
                if ( loopRequirements.RequiresLoopController )
                {
                    functionType = FunctionSignature.FunctionType.LoopController;
                }
                else if ( loopRequirements.RequiresLoopGenerator )
                {
                    functionType = FunctionSignature.FunctionType.LoopGenerator;
                }
                else
                {
                    functionType = FunctionSignature.FunctionType.Normal;
                }

                // A step macro that needs any kind of loop is reported to callers as a
                // LoopController subfunction, whatever its builders reported before.
                if ( loopRequirements.RequiresLoop )
                {
                    this.macroFunctionType = FunctionType.LoopController;
                }
            }

            // The signature is built last, after all argument names and state type names are
            // known. EmitSignature throws if it is still missing.
            functionSignature = new FunctionSignature( macro.Name, arguments.ToArray(), functionType );
        }


        /// <summary>
        /// Collects and process functional instances connections of the macro function.
        /// </summary>
        /// <param name="state">Current state of the macro function.</param>
        /// <param name="useOutputVariablesAssignment">Specifies whether session connection outputs should be mapped to the macro outputs</param>
        private void ProcessBodyConnections( MacroState state, bool useOutputVariablesAssignment )
        {
            // The three maps are recreated on each call. Both body generators call this only after
            // all body nodes exist, so body.ProcessConnections can walk the complete tree.
            inputs = new Dictionary<MacrofilterInput, FunctionArgument>();
            outputs = new Dictionary<MacrofilterOutput, FunctionArgument>();
            registers = new Dictionary<MacrofilterRegister, Expression>();

            // When no cache struct exists, the main state takes its place, so data meant for a
            // cache still has a home.
            ConnectionsState connectionsState = new ConnectionsState( this.GetModuleScope().ModuleConnections, state, cacheState ?? state, inplaceMap );

            foreach ( MacrofilterInput inputPort in macro.Inputs )
            {
                // Inputs are created with the flag true and outputs with false. Every connection
                // leaving an input port is registered with that argument as its source.
                FunctionArgument argument = new FunctionArgument( inputPort.Name, inputPort.DataType, true, this );
                inputs.Add( inputPort, argument );
                
                foreach ( Connection connection in inputPort.Port.Connections )
                {
                    connectionsState.AddConnection( connection, argument );   
                }
            }

            foreach ( MacrofilterOutput outputPort in macro.Outputs )
            {
                outputs.Add( outputPort, new FunctionArgument( outputPort.Name, outputPort.DataType, false, this ) );
            }

            foreach ( MacrofilterRegister regPort in macro.Registers )
            {
                // Each register becomes a program variable in the given state object. Its default
                // value is chosen in this order: the source input port, then a property of an
                // input port, then non-nil default data, and finally a freshly created value when
                // the type lacks a default constructor.
                ProgramStateVariable regVariable = state.AddProgramVariable( regPort.DataType, regPort.Name );
                registers.Add( regPort, regVariable );
                
                // set up input value
                if ( regPort.DefaultSourceInput != null )
                {
                    if ( regPort.DefaultSourceInput is MacrofilterInput )
                    {
                        // The source input is looked up in the inputs map built just above, so
                        // registers must be processed after all inputs.
                        FunctionArgument inputVariable = inputs[(MacrofilterInput)regPort.DefaultSourceInput];
                        regVariable.SetDefaultSource( inputVariable, null );
                    }
                    else if ( regPort.DefaultSourceInput is MacrofilterStartPortProperty )
                    {
                        MacrofilterStartPortProperty inputProperty = (MacrofilterStartPortProperty)regPort.DefaultSourceInput;
                        // A property default is supported only when the property belongs to a
                        // macro input. The property is passed on by its string form alongside the
                        // input argument.
                        MacrofilterInput inputPort = inputProperty.BasePort as MacrofilterInput;
                        if ( inputPort == null )
                        {
                            throw new CodeGenException( string.Format( "Unable to generate default initialization of macrofilter register \"{0}::{1}\". Unsupported base port of property.", regPort.ParentMacro.Name, regPort.Name ) );
                        }

                        regVariable.SetDefaultSource( inputs[inputPort], inputProperty.Property.ToString() );
                    }
                    else
                    {
                        // Any other kind of default source input fails generation with the
                        // register's macro and name in the message.
                        throw new CodeGenException( string.Format( "Unable to generate default initialization of macrofilter register \"{0}::{1}\".", regPort.ParentMacro.Name, regPort.Name ) );
                    }
                }
                else if ( regPort.DefaultData != null && regPort.DefaultData.IsNil == false )
                {
                    // Explicit default data wins only when it is present and not nil; it is turned
                    // into a constant through the connections state, together with its external
                    // value.
                    regVariable.SetDefaultConst( connectionsState.CreateConst( regPort.DefaultData, regPort.ExternalValue ) );
                }
                else
                {
                    // default value is not set - look for the default constructor
                    if ( !ConstGenerator.HasDefaultConstructor( regPort.DataType.ToAmrType() ) )
                    {
                        Data data = regPort.DataType.ToAmrType().NewData();
                        regVariable.SetDefaultConst( connectionsState.CreateConst( data, null ) );
                    }
                }

                // Connections from the register's start port read from the register variable, just
                // as input connections read from their argument.
                foreach ( Connection con in regPort.StartPort.Port.Connections )
                {
                    connectionsState.AddConnection( con, regVariable );
                }
            }

            // Output merging runs only when the setting is on and the caller allows it. The task
            // path allows it only without a loop; the step path always allows it. Both flags are
            // evaluated either way.
            if ( Settings.EnableFunctionOutputVariablesUse & useOutputVariablesAssignment )
            {
                // merge session output variables with the macro outputs when possible
                foreach ( MacrofilterVariant variant in macro.Variants )
                {
                    foreach ( MacrofilterVariantOutput varClientPort in variant.Outputs )
                    {
                        if ( varClientPort.IsConnected )
                        {
                            // A processing-section filter output is written straight into the
                            // macro output variable only when several conditions hold. It must
                            // feed this variant output, its type must match the variant output's
                            // type as the same typedef, and it must not have an output assignment
                            // yet. The last condition keeps the first variant to claim it.
                            FilterInstanceOutput varHostPort = varClientPort.Connection.SourcePort as FilterInstanceOutput;
                            if ( varHostPort != null
                                && ( varHostPort.ParentSectionType == MacrofilterVariantSectionType.Process )
                                && ( TypesConversion.AreTypesSameTypedefs( varHostPort.DataType, varClientPort.DataType ) )
                                && ( connectionsState.TryGetOutputAssignment( varHostPort ) == null ) )
                            {
                                // The variant output's Parent picks the macro output argument, and
                                // that argument's own type must also match before it replaces the
                                // session variable.
                                Expression macrOutputVariable = outputs[varClientPort.Parent];
                                if ( TypesConversion.AreTypesSameTypedefs( varHostPort.DataType, macrOutputVariable.Type ) )
                                {
                                    connectionsState.SetOutputAssignment( varHostPort, macrOutputVariable );   
                                }
                            }
                        }
                    }
                }
            }

            // write connections
            body.ProcessConnections( connectionsState );
        }


        /// <summary>
        /// Initializes the body of the macrofilter function.
        /// </summary>
        /// <param name="variant">Macrofilter body source variant.</param>
        /// <param name="errorHandlers">Built error handling variants.</param>
        /// <param name="loopRequirements">Structured body loop requirements calculated</param>
        private void GenerateTaskFunctionBody( MacrofilterVariant variant, IList<MacrofilterVariant> errorHandlers, LoopRequirements loopRequirements )
        {
            // A task macro may keep instances only in its Process and Finalize sections; other
            // sections are allowed only if they are empty.
            if ( variant.Sections.Any( s => s.SectionType != MacrofilterVariantSectionType.Process && s.SectionType != MacrofilterVariantSectionType.Finalize && s.Instances.Count > 0 ) )
            {
                throw new CodeGenException( string.Format( "Unable to generate code for macrofilter \"{0}\". Task macrofilter contains an unsupported section.", macro.FullLocationDescription ) );
            }

            // A separate finalize block is built only when the finalize section actually contains
            // instances.
            bool makeSeparatedFinalizeSection = variant.SectionFinalization.Instances.Count > 0; 


            // parentNode moves inward as wrappers are added: from the body, to the try body, to
            // the exception-translation body. Everything appended afterwards lands in the
            // innermost one.
            BlockNode parentNode = body;

            // The processing builder runs PreprocessLoopControl before any nodes are created. That
            // way the catch generation, the default output assignments and the loop node below all
            // see the final loop requirements.
            InstancesBlockBuilder processBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
            processBlockBuilder.ProcessSection( variant.SectionProcessing );
            processBlockBuilder.PreprocessLoopControl( loopRequirements );
            this.macroFunctionType = processBlockBuilder.ResultFunctionType;

            if ( errorHandlers != null && errorHandlers.Count > 0 )
            {
                TryNode tryNode = new TryNode( parentNode );
                parentNode.AppendNode( tryNode );

                // The catch clauses are told whether a loop exists. Loop breakers are forbidden
                // only when the body loops and also has a separate finalize block. For example,
                // with a loop plus finalize instances, a non-rethrowing handler containing loop
                // filters throws in GenerateCatchVariants.
                List<CatchNode> catchNodes = GenerateCatchVariants( errorHandlers, loopRequirements.RequiresLoop, ( loopRequirements.RequiresLoop == false || makeSeparatedFinalizeSection == false ), parentNode );
                foreach ( CatchNode catchClause in catchNodes )
                {
                    // Catch nodes are appended to the outer node as siblings that follow the try
                    // node, not inside the try body.
                    parentNode.AppendNode( catchClause );
                }

                parentNode = tryNode.Body;

                // Exception translation wraps the rest of the try body only when some handler
                // catches SystemError or AnyError. Handlers for other types leave the body
                // unwrapped.
                if ( catchNodes.Any( item => item.ErrorType == ErrorHandlerType.SystemError || item.ErrorType == ErrorHandlerType.AnyError ) )
                {
                    StdExceptionTranslateNode exceptionTranslate = new StdExceptionTranslateNode( parentNode );
                    parentNode.AppendNode( exceptionTranslate );
                    parentNode = exceptionTranslate.Body;
                }
            }


            // With a loop, every variant output first gets a default assignment before the loop
            // starts, so it holds a value even if the loop ends before any assignment inside it.
            if ( loopRequirements.RequiresLoop )
            {
                foreach ( MacrofilterVariantOutput processingOutput in variant.Outputs )
                {
                    parentNode.AppendNode( MacroOutputAssignment.CreateDefaultAssignment( processingOutput, parentNode ) );
                }
            }

            
            // generate initialization
            if ( macro.SectionInitialization.Instances.Count > 0 )
            {
                InstancesBlockBuilder initBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
                initBlockBuilder.ProcessSection( macro.SectionInitialization );
                if ( initBlockBuilder.ResultFunctionType > this.macroFunctionType )
                {
                    this.macroFunctionType = initBlockBuilder.ResultFunctionType;
                }

                NodesCollection initContainer = new NodesCollection( parentNode );
                parentNode.AppendNode( initContainer );
                initBlockBuilder.GenerateSectiontBody( inplaceMap, initContainer );

                LoopControlProvider loopControlProvInit = LoopControlProvider.CreateForTaskInit( variant, loopRequirements );
                initContainer.ProcessLoopControl( loopControlProvInit );
            }


            // determine loop controller
            InitializedLocalVariable loopControlVariable = null;
            NodesCollection loopBlockNodes = null;
            List<FinalizeConnectionsGroup> finalizeConnectionGroups = null;
            // When a controller is needed, loopState starts as DoLoop and each iteration first
            // resets it to EndLoop. A generator or processing filter then has to set it back to
            // keep looping. Without a loop, a plain collection stands in, so later steps can
            // append to loopBlockNodes either way.
            if ( loopRequirements.RequiresLoop )
            {
                if ( loopRequirements.RequiresLoopController )
                {
                    loopControlVariable = new InitializedLocalVariable( LoopControlFlag.Type, "loopState", LoopControlFlag.DoLoop, parentNode );
                }

                FunctionLoopNode loopNode = new FunctionLoopNode( loopControlVariable, parentNode );
                parentNode.AppendNode( loopNode );

                if ( loopControlVariable != null )
                {
                    loopNode.Body.AppendNode( new VariableAssignmentNode( LoopControlFlag.EndLoop, loopControlVariable, loopNode.Body ) );
                }

                loopBlockNodes = loopNode.Body;
            }
            else
            {
                loopBlockNodes = new NodesCollection( parentNode );
                parentNode.AppendNode( loopBlockNodes );
            }


            // generate variables used for conditionally connected outputs (if any)
            if ( makeSeparatedFinalizeSection )
            {
                foreach ( FilterInstance instance in variant.SectionProcessing.Instances )
                {
                    foreach ( FilterInstanceOutput instanceOutput in instance.Outputs )
                    {
                        if ( instanceOutput.IsConnected )
                        {
                            IEnumerable<Connection> finalizeConnections = instanceOutput.Connections.Where( con => con.DestinationPort.ParentSectionType == MacrofilterVariantSectionType.Finalize );
                            if ( finalizeConnections.Any() )
                            {
                                if ( instanceOutput.DataType.IsOptional )
                                {
                                    throw new CodeGenException( string.Format( "Unable to generate finalize section connection from port \"{0}\". Conditional and optional types collision.", instanceOutput.FullLocationDescription ) );
                                }

                                // The variable is declared on parentNode, outside the loop, so it
                                // is still in scope when the finalize block after the loop reads
                                // it.
                                FinalizeConnectionsGroup connectionsGroup = new FinalizeConnectionsGroup( new LocalVariable( instanceOutput.DataType.MakeConditionalType(), null, parentNode ), finalizeConnections );

                                if ( finalizeConnectionGroups == null ) finalizeConnectionGroups = new List<FinalizeConnectionsGroup>();
                                finalizeConnectionGroups.Add( connectionsGroup );
                            }
                        }
                    }
                }
            }


            // generate custom code of processing instances
            processBlockBuilder.GenerateSectiontBody( inplaceMap, loopBlockNodes );
            // After the processing code, each finalize-bound output is stored into its conditional
            // variable at the end of the iteration.
            if ( finalizeConnectionGroups != null )
            {
                loopBlockNodes.AppendNode( new StructuringWhitespaceNode( loopBlockNodes ) );
                foreach ( FinalizeConnectionsGroup connectionGroup in finalizeConnectionGroups )
                {
                    loopBlockNodes.AppendNode( new FinalizeConnectionAssignment( connectionGroup, loopBlockNodes ) );
                }
            }


            // outputs and final register assignment
            GenerateFinalOutputsAndRegistersAssignment( variant, loopRequirements.RequiresLoop, loopBlockNodes );


            // loop controller provider
            LoopControlProvider loopControlProv = LoopControlProvider.CreateForTask( variant, loopControlVariable, loopRequirements, finalizeConnectionGroups );
            // Loop control is resolved only after every node of the loop body exists, including
            // the output and register assignments above. The finalize connection groups are handed
            // to the provider.
            loopBlockNodes.ProcessLoopControl( loopControlProv );


            // generate custom code of finalization instances
            if ( makeSeparatedFinalizeSection )
            {
                InstancesBlockBuilder finBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
                finBlockBuilder.ProcessSection( variant.SectionFinalization );
                if ( finBlockBuilder.ResultFunctionType > this.macroFunctionType )
                {
                    this.macroFunctionType = finBlockBuilder.ResultFunctionType;
                }

                parentNode.AppendNode( new StructuringWhitespaceNode( parentNode ) );

                FinalizeSectionNode finalizeNode = new FinalizeSectionNode( parentNode, finalizeConnectionGroups );
                parentNode.AppendNode( finalizeNode );
                finBlockBuilder.GenerateSectiontBody( inplaceMap, finalizeNode );

                // Only outputs whose connection comes from the finalize section are assigned here,
                // which complements the filter in GenerateFinalOutputsAndRegistersAssignment.
                IEnumerable<MacrofilterVariantOutput> finalizeOutputsToAssign = variant.Outputs.Where( o => o.IsConnected && o.Connection.SourcePort.ParentSectionType == MacrofilterVariantSectionType.Finalize );
                if ( finalizeOutputsToAssign.Any() )
                {
                    finalizeNode.AppendNode( new StructuringWhitespaceNode( finalizeNode ) );
                    foreach ( MacrofilterVariantOutput output in finalizeOutputsToAssign )
                    {
                        finalizeNode.AppendNode( MacroOutputAssignment.CreateOutputAssignment( output, loopRequirements.RequiresLoop, finalizeNode ) );
                    }
                }

                LoopControlProvider loopControlProvFin = LoopControlProvider.CreateForTaskFinalize( variant, loopRequirements );
                finalizeNode.ProcessLoopControl( loopControlProvFin );
            }

            // stateful function data
            FunctionInternalState internalState = new FunctionInternalState( this );
            ProcessBodyConnections( internalState, loopRequirements.RequiresLoop == false );
            // First-use initialization is prepended to the function body itself, so it runs ahead
            // of the try block and the initialization section.
            if ( internalState.IsRequiringFirstUseInitialization() )
            {
                body.PrependNode( new StructuringWhitespaceNode( body ) );
                body.PrependNode( internalState.GenerateFirstUseInitialization( body ) );
            }
        }


        /// <summary>
        /// Initializes the body of the macrofilter function,
        /// with function body definition of the step macrofilter structure.
        /// </summary>
        /// <param name="variants">Macrofilter body source variants.</param>
        /// <param name="loopRequirements">Structured body loop requirements calculated</param>
        private void GenerateStepFunctionBody( List<MacrofilterVariant> variants, LoopRequirements loopRequirements )
        {
            // prepare macro subfunction type
            this.macroFunctionType = ( macro.Registers.Count > 0 ) ? FunctionType.LoopController : FunctionType.OtherFunction;

            // prepare state for initialization instances data feedback
            externalState = new MacroStateStruct( this );

            // generate step macrofilter processing code
            CodeNode lastSectionParentNode;
            // With variants, a selector node holds one block per variant, and each variant is
            // checked and generated independently.
            if ( macro.Structure == MacroStructure.VariantStep )
            {
                // generate variant selector
                VariantSelectorNode variantSelector = new VariantSelectorNode( body );
                body.AppendNode( variantSelector );

                int loopGeneratorsCounter = 0;
                int loopControllersCounter = 0;
                int variantsCounter = 0;
                for ( int i = 0; i < variants.Count; i++ )
                {
                    variantsCounter++;
                    MacrofilterVariant variant = variants[i];

                    // Step variants may keep instances only in their Process section; the label is
                    // included to say which variant failed.
                    if ( variant.Sections.Any( s => s.SectionType != MacrofilterVariantSectionType.Process && s.Instances.Count > 0 ) )
                    {
                        throw new CodeGenException( string.Format( "Unable to generate code for the macrofilter \"{0}\". Step macrofilter contains an unsupported section in variant \"{1}\".", macro.FullLocationDescription, variant.Label ) );
                    }

                    InstancesBlockBuilder processBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
                    processBlockBuilder.ProcessSection( variant.SectionProcessing );
                    if ( processBlockBuilder.ResultFunctionType > this.macroFunctionType )
                    {
                        this.macroFunctionType = processBlockBuilder.ResultFunctionType;
                    }

                    // Each variant preprocesses loop control on a clone, so one variant's needs
                    // don't leak into another. Only the counters below combine them.
                    LoopRequirements variantLoopRequirements = loopRequirements.Clone();
                    processBlockBuilder.PreprocessLoopControl( variantLoopRequirements );

                    if ( variantLoopRequirements.RequiresLoopGenerator )
                    {
                        loopGeneratorsCounter++;
                    }

                    if ( variantLoopRequirements.RequiresLoopController )
                    {
                        loopControllersCounter++;
                    }

                    BlockNode variantContainer = new BlockNode( variantSelector );
                    processBlockBuilder.GenerateSectiontBody( inplaceMap, variantContainer );
                    // Step code runs outside any task loop, so outputs and registers are assigned
                    // with inTaskLoop false.
                    GenerateFinalOutputsAndRegistersAssignment( variant, false, variantContainer );

                    variantSelector.AddVariant( variant, variantContainer );
                }

                // set up the loop requirements basing on the variants configuration
                if ( loopGeneratorsCounter > 0 )
                {
                    loopRequirements.RequiresLoopGenerator = true;
                }
                if ( loopControllersCounter > 0 )
                {
                    loopRequirements.RequiresLoopController = true;
                }
                // For example, three variants with one loop generator give a counter of 1 out of
                // 3, so a controller is forced. With all three generating, no controller is added
                // here.
                if ( loopGeneratorsCounter > 0 && loopGeneratorsCounter < variantsCounter )
                {
                    // the variant-selector code could return false, having disabled all the loop-generators,
                    // so we should add some stop condition to avoid infinite execution of the step function loop
                    loopRequirements.RequiresLoopController = true;
                }

                // Loop control is later resolved on the selector, which covers every variant block
                // at once.
                lastSectionParentNode = variantSelector;
            }
            else
            {
                // generatre only one body
                MacrofilterVariant stepBodyVariant = variants[0];

                // Without variants, only the first task variant is generated; the constructor has
                // already ensured it is the only one.
                if ( stepBodyVariant.Sections.Any( s => s.SectionType != MacrofilterVariantSectionType.Process && s.Instances.Count > 0 ) )
                {
                    throw new CodeGenException( string.Format( "Unable to generate code for the macrofilter \"{0}\". Step macrofilter contains an unsupported section.", macro.FullLocationDescription ) );
                }

                InstancesBlockBuilder processBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
                processBlockBuilder.ProcessSection( stepBodyVariant.SectionProcessing );
                // Here the shared requirements are updated directly, because there is only one
                // body to consider.
                processBlockBuilder.PreprocessLoopControl( loopRequirements );
                if ( processBlockBuilder.ResultFunctionType > this.macroFunctionType )
                {
                    this.macroFunctionType = processBlockBuilder.ResultFunctionType;
                }

                NodesCollection processNodes = new NodesCollection( body );
                body.AppendNode( processNodes );
                processBlockBuilder.GenerateSectiontBody( inplaceMap, processNodes );
                GenerateFinalOutputsAndRegistersAssignment( stepBodyVariant, false, processNodes );

                lastSectionParentNode = processNodes;
            }


            // generate initialization
            FirstUseCondition firstUseCondition = null;
            // The init section gets its own requirements. If it needs a loop while the body does
            // not, a controller is forced so that the init's loop statements have something to
            // report to.
            if ( macro.SectionInitialization.Instances.Count > 0 )
            {
                InstancesBlockBuilder initBlockBuilder = new InstancesBlockBuilder( this.GetModuleScope() );
                initBlockBuilder.ProcessSection( macro.SectionInitialization );
                if ( initBlockBuilder.ResultFunctionType > this.macroFunctionType )
                {
                    this.macroFunctionType = initBlockBuilder.ResultFunctionType;
                }

                LoopRequirements initLR = new LoopRequirements();
                initBlockBuilder.PreprocessLoopControl( initLR );
                if ( initLR.RequiresLoop && loopRequirements.RequiresLoop == false )
                {
                    loopRequirements.RequiresLoopController = true;
                }

                // The first-use condition is prepended to the body. Init code appended to it runs
                // after its flag-clearing assignment.
                firstUseCondition = CreateFirstUseCondition( externalState );

                initBlockBuilder.GenerateSectiontBody( inplaceMap, firstUseCondition.Body );
                firstUseCondition.Body.AppendNode( new StructuringWhitespaceNode( firstUseCondition.Body ) );

                // For each init output, the first connection leading out of the Initialize section
                // gets one state variable and an assignment into it. The break prevents duplicates
                // for outputs with several such connections. The mapping lets later connections
                // read the stored value on subsequent calls.
                foreach ( FilterInstance instance in macro.SectionInitialization.Instances )
                {
                    foreach ( FilterInstanceOutput instanceOutputPort in instance.Outputs )
                    {
                        foreach ( Connection connection in instanceOutputPort.Connections )
                        {
                            if ( connection.DestinationPort.ParentSectionType != MacrofilterVariantSectionType.Initialize )
                            {
                                ProgramStateVariable stateVariable = externalState.AddProgramVariable( instanceOutputPort.DataType, null );
                                InitOutputAssignment outputAssignment = new InitOutputAssignment( connection, stateVariable, firstUseCondition.Body );
                                firstUseCondition.Body.AppendNode( outputAssignment );

                                firstUseCondition.AddOutputMapping( instanceOutputPort, stateVariable );

                                break;
                            }
                        }
                    }
                }

                // Loop statements inside the init block are resolved against the step's final loop
                // requirements.
                LoopControlProvider loopControlProvInit = LoopControlProvider.CreateForStepInit( loopRequirements );
                firstUseCondition.Body.ProcessLoopControl( loopControlProvInit );
            }


            // determine loop controller
            LocalVariable finalLoopFlagVariable = null;
            // The return value reports the loop state. With a controller, loopState is initialized
            // to EndLoop and returned. Otherwise the function returns true, matching the bool
            // return type of a LoopGenerator signature.
            if ( loopRequirements.RequiresLoop )
            {
                body.AppendNode( new StructuringWhitespaceNode( body ) );

                if ( loopRequirements.RequiresLoopController )
                {
                    finalLoopFlagVariable = new InitializedLocalVariable( LoopControlFlag.Type, "loopState", LoopControlFlag.EndLoop, body );
                    body.AppendNode( new FunctionReturnStatement( finalLoopFlagVariable, body ) );
                }
                else
                {
                    body.AppendNode( new FunctionReturnStatement( LiteralConstData.True, body ) );
                }
            }


            // generate loop controller connection provider
            LoopControlProvider loopControlProv = LoopControlProvider.CreateForStep( finalLoopFlagVariable, loopRequirements );
            // Loop control is resolved on the selector or the single process block. Init code was
            // already handled by its own provider.
            lastSectionParentNode.ProcessLoopControl( loopControlProv );


            // Connections are processed after all nodes exist; step functions always allow output
            // variables to be merged.
            ProcessBodyConnections( externalState, true );

            // If the state needs first-use initialization but there was no init section, a
            // condition is created now. The state initialization is prepended so it runs before
            // the flag is cleared and before any init code.
            if ( externalState.IsRequiringFirstUseInitialization() )
            {
                if ( firstUseCondition == null )
                {
                    firstUseCondition = CreateFirstUseCondition( externalState );
                }
                firstUseCondition.Body.PrependNode( externalState.GenerateFirstUseInitialization( firstUseCondition.Body ) );
            }
        }


        /// <summary>
        /// create first use initialization condition
        /// </summary>
        /// <param name="state">generated state form with first use condition variable</param>
        /// <returns>generated first use condition node</returns>
        private FirstUseCondition CreateFirstUseCondition( MacroStateStruct state )
        {
            // The flag lives in the given state struct, so it persists between calls. The
            // condition goes at the very front of the body, followed by a blank separator.
            ProgramStateVariable firstUseVar = state.CreateFirstUseVariable();
            FirstUseCondition firstUseCond = new FirstUseCondition( firstUseVar, body );
            body.PrependNode( new StructuringWhitespaceNode( body ) );
            body.PrependNode( firstUseCond );

            // The flag is cleared first inside the block. Code appended later by the callers, such
            // as init instances and output stores, follows this assignment, so the block runs only
            // on the first call.
            firstUseCond.Body.AppendNode( new VariableAssignmentNode( LiteralConstData.False, firstUseVar, firstUseCond.Body ) );

            return firstUseCond;
        }


        /// <summary>
        /// generates catch clauses for defined error handler overrides
        /// </summary>
        /// <param name="variants">error handler overrides</param>
        /// <param name="afterLoop">if false whole macro have no loop. Can be true even if body internally generates statemnets outside generated main loop.</param>
        /// <param name="allowLoopBreakers">if false variant cannot contain any loop nested terminators (like continue or break).</param>
        /// <param name="parent">parent code node</param>
        /// <returns>collection of parent catch clauses</returns>
        private List<CatchNode> GenerateCatchVariants( IEnumerable<MacrofilterVariant> variants, bool afterLoop, bool allowLoopBreakers, CodeNode parent )
        {
            // pre-process and sort variants
            List<KeyValuePair<ErrorHandlerType, MacrofilterVariant>> handlerList = new List<KeyValuePair<ErrorHandlerType, MacrofilterVariant>>();
            // Every entry must be an error-handler variant with a real label. The label text is
            // mapped to an ErrorHandlerType that both orders and identifies the catch clause.
            foreach ( MacrofilterVariant variant in variants )
            {
                if ( variant.Structure != VariantStructure.ErrorHandler )
                {
                    throw new CodeGenException( string.Format( "Internal error. Non error handling variant \"{0}\" in error handlers list.", variant.FullLocationDescription ) );
                }
                if ( variant.Label.IsNil || variant.Label.IsDefault )
                {
                    throw new CodeGenException( string.Format( "Invalid label of error handling variant \"{0}\".", variant.FullLocationDescription ) );
                }
                ErrorHandlerType handlerType = ErrorHandlerHelper.HandlerNameToId( variant.Label.Value );
                handlerList.Add( new KeyValuePair<ErrorHandlerType, MacrofilterVariant>( handlerType, variant ) );
            }
            // Catch clauses follow the numeric order of ErrorHandlerType, not definition order.
            // Sorting also puts duplicates next to each other, so one pass finds them. For
            // example, labels A, B, A sort to A, A, B and fail at the second A.
            handlerList.Sort( ( v1, v2 ) => ( ( int )v1.Key ).CompareTo( ( int )v2.Key ) );
            for ( int i = 1; i < handlerList.Count; i++ )
            {
                if ( handlerList[i - 1].Key == handlerList[i].Key )
                {
                    throw new CodeGenException( string.Format( "Invalid error handling variant in macrofilter \"{0}\". Handler for error type \"{1}\" defined more than once.", macro.FullLocationDescription, handlerList[i].Key ) );
                }
            }

            List<CatchNode> resultCatchStatements = new List<CatchNode>();
            foreach ( KeyValuePair<ErrorHandlerType, MacrofilterVariant> handlerEntry in handlerList )
            {
                ErrorHandlerType errorHandlerType = handlerEntry.Key;
                MacrofilterVariant variant = handlerEntry.Value;

                // Rethrowing handler types run their code and rethrow instead of assigning
                // outputs, so they skip the loop-breaker check and the output checks.
                bool isRethrowing = ErrorHandlerHelper.IsRethrowing( errorHandlerType );

                if ( variant.Sections.Any( s => s.SectionType != MacrofilterVariantSectionType.Process && s.Instances.Count > 0 ) )
                {
                    throw new CodeGenException( string.Format( "Invalid error handling variant in macrofilter \"{0}\". Handler for error type \"{1}\" is using unsupported section types.", macro.FullLocationDescription, errorHandlerType ) );
                }

                InstancesBlockBuilder processBlockBuilder = new InstancesBlockBuilder( parent.GetModuleScope() );
                processBlockBuilder.ProcessSection( variant.SectionProcessing );
                if ( processBlockBuilder.ResultFunctionType > this.macroFunctionType )
                {
                    this.macroFunctionType = processBlockBuilder.ResultFunctionType;
                }

                // Loop-generating filters are rejected in non-rethrowing handlers only when the
                // caller forbids loop breakers, i.e. a looping body with a separate finalize
                // block.
                if ( allowLoopBreakers == false && isRethrowing == false )
                {
                    LoopRequirements loopRequirements = new LoopRequirements();
                    processBlockBuilder.PreprocessLoopControl( loopRequirements );
                    if ( loopRequirements.RequiresLoop )
                    {
                        throw new CodeGenException( string.Format( "Unable to generate code of error handling variant \"{0}\" of macrofilter \"{1}\". Unable to generate error handling variant containing loop generating filters.", variant.Label.ToString(), macro.Name ) );
                    }
                }

                // The cancellation catch is added immediately before AnyError, so with sorted
                // handlers, cancellation is rethrown instead of being handled as any error.
                if ( errorHandlerType == ErrorHandlerType.AnyError )
                {
                    // this is the AnyError variant - insert catch-CancellationError here
                    CatchNode cancellationCatchNode = new CatchNode( ErrorHandlerType.CancellationError, parent );
                    cancellationCatchNode.Body.AppendNode( new RethrowNode( cancellationCatchNode.Body ) );
                    resultCatchStatements.Add( cancellationCatchNode );
                }
                
                CatchNode catchNode = new CatchNode( errorHandlerType, parent );
                processBlockBuilder.GenerateSectiontBody( inplaceMap, catchNode.Body );
                
                // A rethrowing handler ends with a rethrow after its code. Other handlers assign
                // every variant output, and each connected output must come from the Process or
                // Initialize section.
                if ( isRethrowing )
                {
                    catchNode.Body.AppendNode( new StructuringWhitespaceNode( catchNode.Body ) );
                    catchNode.Body.AppendNode( new RethrowNode( catchNode.Body ) );
                }
                else
                {
                    catchNode.Body.AppendNode( new StructuringWhitespaceNode( catchNode.Body ) );
                    foreach ( MacrofilterVariantOutput output in variant.Outputs )
                    {
                        if ( output.IsConnected && output.Connection.SourcePort.ParentSectionType != MacrofilterVariantSectionType.Process && output.Connection.SourcePort.ParentSectionType != MacrofilterVariantSectionType.Initialize )
                        {
                            throw new CodeGenException( string.Format( "Invalid error handler output connection in macrofilter error handler \"{0}\". Output is connected to invalid macro section.", variant.FullLocationDescription ) );
                        }

                        // afterLoop tells each assignment whether the function has a loop. This is
                        // the same flag the task path passes to the finalize output assignments.
                        catchNode.Body.AppendNode( MacroOutputAssignment.CreateOutputAssignment( output, afterLoop, catchNode.Body ) );
                    }
                }

                // Loop statements in a catch body are resolved with knowledge of rethrowing and of
                // the loop, and only after all outputs are appended.
                LoopControlProvider loopControlProv = LoopControlProvider.CreateForCatchVariant( variant, isRethrowing, afterLoop );
                catchNode.ProcessLoopControl( loopControlProv );

                resultCatchStatements.Add( catchNode );
            }

            return resultCatchStatements;
        }


        /// <summary>
        /// generate macro outputs and register assignment <br />
        /// processes register dependencies or
        /// produces compilable code even when register variables are used before value assignment (after loops)
        /// </summary>
        /// <param name="variant">source variant</param>
        /// <param name="inTaskLoop">determines whether code will be generated inside a task subfunction main loop (true) or outside (false)</param>
        /// <param name="parent">parent code node</param>
        private void GenerateFinalOutputsAndRegistersAssignment( MacrofilterVariant variant, bool inTaskLoop, NodesCollection parent )
        {
            List<MacrofilterVariantOutput> outputs = variant.Outputs.ToList();
            List<RegisterVariantEndPort> registers = variant.RegisterEndPorts.ToList();
            // With no outputs and no register end ports, nothing is appended, not even the
            // separator.
            if ( outputs.Count == 0 && registers.Count == 0 ) return;

            parent.AppendNode( new StructuringWhitespaceNode( parent ) );

            foreach ( MacrofilterVariantOutput output in outputs )
            {
                // Unconnected outputs are still assigned here. Only outputs fed from the finalize
                // section are left to the finalize block.
                if ( output.IsConnected == false || output.Connection.SourcePort.ParentSectionType != MacrofilterVariantSectionType.Finalize )
                {
                    parent.AppendNode( MacroOutputAssignment.CreateOutputAssignment( output, inTaskLoop, parent ) );
                }
            }

            // Register end ports are ordered by TopologicalSort. Each end port's dependency list
            // is the set of end ports fed by its own register's start port.
            List<RegisterVariantEndPort> sortedRegs
                = TopologicalSorting.TopologicalSort( registers,
                    reg =>
                    {
                        RegisterVariantStartPort regStart = ( RegisterVariantStartPort )reg.Register.StartPort.Port;
                        List<RegisterVariantEndPort> result = new List<RegisterVariantEndPort>();
                        foreach ( Connection con in regStart.Connections )
                        {
                            RegisterVariantEndPort dest = ( con.DestinationPort as RegisterVariantEndPort );
                            if ( dest != null )
                            {
                                result.Add( dest );
                            }
                        }
                        return result;
                    } );
            // remove loopback single-port connections
            sortedRegs.RemoveAll(
                reg =>
                {
                    if ( reg.IsConnected )
                    {
                        RegisterVariantStartPort regStart = ( RegisterVariantStartPort )reg.Register.StartPort.Port;
                        if ( reg.Connection.SourcePort == regStart )
                            return true;
                    }
                    return false;
                } );

            // When a register placed earlier is read by an end port placed later, its current
            // value would be overwritten first. A RegisterPrevVariableAssignmentNode saves the old
            // value, at most once per register thanks to the break. For example, if R1's start
            // port feeds R2's end port and R1 sorts first, R1 gets one save node.
            for ( int i = 0; i < sortedRegs.Count - 1; i++ )
            {
                RegisterVariantStartPort regStart = ( RegisterVariantStartPort )sortedRegs[i].Register.StartPort.Port;
                for ( int j = i + 1; j < sortedRegs.Count; j++ )
                {
                    if ( sortedRegs[j].IsConnected && sortedRegs[j].Connection.SourcePort == regStart )
                    {
                        parent.AppendNode( new RegisterPrevVariableAssignmentNode( regStart.Register, parent ) );
                        break;
                    }
                }
            }

            foreach ( RegisterVariantEndPort regEndPort in sortedRegs )
            {
                // Conditional or optional connections wrap the register assignment in a
                // conditional node, so the register keeps its value when no data arrives.
                if ( regEndPort.IsConnected && regEndPort.ConnectionMode.IsConditionalOrOptional )
                {
                    ConditionalMacroOutputAssignment condRegAssignment = new ConditionalMacroOutputAssignment( regEndPort.Connection, parent );
                    condRegAssignment.Assignment = new RegisterOutputAssignment( regEndPort, condRegAssignment );
                    parent.AppendNode( condRegAssignment );
                }
                else
                {
                    parent.AppendNode( new RegisterOutputAssignment( regEndPort, parent ) );
                }
            }
        }


        /// <summary>
        /// Gets the source macrofilter.
        /// </summary>
        public Macrofilter Macro
        {
            // The macrofilter passed to the constructor; it never changes.
            get { return this.macro; }
        }

        /// <summary>
        /// Gets the function call signature.
        /// </summary>
        public FunctionSignature Signature
        {
            // Set at the end of the constructor, so it is available once construction succeeds.
            get { return functionSignature; }
        }


        /// <summary>
        /// special subfunction type determined by the macro processing features
        /// </summary>
        public FunctionType MacroFunctionType
        {
            // The final kind after the constructor has run, including the task reset and the step
            // loop override.
            get { return macroFunctionType; }
        }

        /// <summary>
        /// Gets the parent module.
        /// </summary>
        public ModuleNode Parent
        {
            // Same object passed as parent to the base constructor.
            get { return parentModule; }
        }


        /// <summary>
        /// Gets the body of the function.
        /// </summary>
        public BlockNode Body
        {
            // Root block of the generated tree. Range checks and first-use code are prepended to
            // it, and the body sections are appended.
            get { return body; }
        }

        /// <summary>
        /// Returns true if the macrofilter is public otherwise false.
        /// </summary>
        public bool IsPublic
        {
            // Public access of the macro decides this; no other member of the class reads it.
            get { return macro.Access == Repository.MacroAccess.Public; }
        }

        /// <summary>
        /// Returns true if the macrofilter defines any local state variables otherwise false.
        /// </summary>
        public bool HasStateArguments
        {
            // Uses the same non-null and non-empty tests as the constructor's State and Cache
            // arguments, so it is true exactly when the signature has at least one of them.
            get { return (externalState != null && externalState.IsEmpty == false) || (cacheState != null && cacheState.IsEmpty == false); }
        }

        /// <summary>
        /// Gets a map of macro inputs. It maps macrofilter definition input to generated code input variable.
        /// </summary>
        public IDictionary<MacrofilterInput, FunctionArgument> Inputs
        {
            // Filled by ProcessBodyConnections during construction; keys are the macro's input
            // definitions.
            get { return inputs; }
        }

        /// <summary>
        /// Gets a map of macro outputs. It maps macrofilter definition output to generated code output variable.
        /// </summary>
        public IDictionary<MacrofilterOutput, FunctionArgument> Outputs
        {
            // Filled by ProcessBodyConnections during construction, including outputs that no
            // connection uses.
            get { return outputs; }
        }

        /// <summary>
        /// Gets a map of macro registers. It maps macrofilter definition registers to generated code register variables.
        /// </summary>
        public IDictionary<MacrofilterRegister, Expression> Registers
        {
            // Values are program state variables created in the state object passed to
            // ProcessBodyConnections.
            get { return registers; }
        }


        /// <summary>
        /// Gets a function or module-function scope 
        /// of the node by traversing parent nodes up to 
        /// the parent FunctionNode or ModuleNode node 
        /// of the graph.
        /// </summary>
        /// <returns>
        /// Returns function or module-function scope. 
        /// </returns>
        public override FunctionNode GetFunctionScope()
        {
            // A function node is its own function scope, which ends the upward search for any node
            // inside its body.
            return this;
        }


        /// <summary>
        /// Processes identifier name assignments.
        /// </summary>
        /// <param name="scope">Parent name scope.</param>
        public void ProcessNames( NameScope scope )
        {
            // A child scope keeps the names chosen for this function's state, cache, arguments and
            // body distinct from each other, starting from the module's names.
            NameScope localScope = new NameScope( scope );

            // The state and cache structs are named from the bases "state" and "cache" before the
            // arguments and the body, so they are served first in the local scope.
            if ( externalState != null )
            {
                externalState.ProcessNames( localScope, "state" );
            }
            if ( cacheState != null )
            {
                cacheState.ProcessNames( localScope, "cache" );
            }

            // Only inputs and outputs are named here. Registers live in the state struct and are
            // not named directly by this method.
            foreach ( FunctionArgument arg in inputs.Values )
            {
                arg.ProcessName( localScope );
            }
            foreach ( FunctionArgument arg in outputs.Values )
            {
                arg.ProcessName( localScope );
            }

            // The body is named last, after all function-level identifiers are already taken in
            // the local scope.
            body.ProcessNames( localScope );
        }


        #region Code emission members

        /// <summary>
        /// Emits function header without parameters.
        /// </summary>
        /// <param name="code">Destination code builder.</param>
        /// <param name="hideUnreferencedArguments"> hide function arguments which has no references </param>
        private void EmitSignature( CodeBuilder code, bool hideUnreferencedArguments )
        {
            // Guards against emitting before the constructor has built the signature.
            if ( functionSignature == null )
            {
                throw new CodeGenException( "Unable to emit function code. Function call signature is not generated." );
            }

            string funtionReturnTypeName;
            // The return type follows the signature kind: LoopControlFlag's C++ type for
            // controllers, bool for generators, and void for Normal functions.
            switch ( functionSignature.Type )
            {
            case FunctionSignature.FunctionType.LoopController:
                funtionReturnTypeName = TypesTranslator.GetCppTypeName( LoopControlFlag.Type );
                break;

            case FunctionSignature.FunctionType.LoopGenerator:
                funtionReturnTypeName = "bool";
                break;

            default:
                funtionReturnTypeName = "void";
                break;
            }

            // The name is written straight from the macro name; the opening "( " pairs with the "
            // )" appended after the argument loop.
            code.Append( "{0} {1}( ", funtionReturnTypeName, macro.Name );
            for ( int i = 0; i < functionSignature.Arguments.Count; i++ )
            {
                if ( i > 0 )
                {
                    code.Append( ", " );
                }

                FunctionSignature.Argument arg = functionSignature.Arguments[i];
                switch ( arg.Type )
                {
                case FunctionSignature.ArgumentType.State:
                    // State and cache are passed by non-const reference, using the type name given
                    // in the signature and the variable name from the matching struct.
                    code.Append( "{0}& {1}", arg.GetStateTypeName(), externalState.VariableName );
                    break;

                case FunctionSignature.ArgumentType.Cache:
                    code.Append( "{0}& {1}", arg.GetStateTypeName(), cacheState.VariableName );
                    break;

                case FunctionSignature.ArgumentType.Input:
                    // Argument entries carry only names. The definition is found again through the
                    // macro and then through the inputs map, so every signature name must still
                    // resolve there.
                    FunctionArgument input = inputs[macro.FindInput( arg.InputName )];
                    // When hiding is on, an unreferenced input keeps its type but loses its name,
                    // which preserves the parameter list while leaving the argument unnamed.
                    if ( hideUnreferencedArguments && input.IsReferenced == false )
                    {
                        code.Append( TypesTranslator.GetCppConstRefTypeName( input.Type, false ) );
                    }
                    else
                    {
                        code.Append( "{0} {1}", TypesTranslator.GetCppConstRefTypeName( input.Type, false ), input.Name );
                    }
                    break;

                case FunctionSignature.ArgumentType.Output:
                    FunctionArgument output = outputs[macro.FindOutput( arg.OutputName )];
                    // Outputs are passed by non-const reference so the body can assign them;
                    // unreferenced ones lose only their name when hiding is on.
                    if ( hideUnreferencedArguments && output.IsReferenced == false )
                    {
                        code.Append( "{0}&", TypesTranslator.GetCppTypeName( output.Type ) );
                    }
                    else
                    {
                        code.Append( "{0}& {1}", TypesTranslator.GetCppTypeName( output.Type ), output.Name );
                    }
                    break;

                default:
                    throw new CodeGenException( "Bad argument type in generated macro function signature." );
                }
            }
            // An empty argument list is written explicitly as void, giving for example "void Name(
            // void )" for a Normal function without state or ports.
            if ( functionSignature.Arguments.Count == 0 )
            {
                code.Append( "void" );
            }
            code.Append( " )" );
        }


        /// <summary>
        /// Emits function definition declaration.
        /// </summary>
        /// <param name="code">Destination code builder.</param>
        public void EmitDeclaration( CodeBuilder code )
        {
            // Declarations never hide argument names, so the prototype always lists every
            // parameter name.
            code.AppendIndent( CodeClass.Normal );
            EmitSignature( code, false );
            code.AppendLine( ";" );
        }


        /// <summary>
        /// Emits function definition.
        /// </summary>
        /// <param name="code">Destination code builder.</param>
        public void EmitDefinition( CodeBuilder code )
        {
            code.AppendEmptyLine();

            // The debug comment reports both the signature kind and the subfunction kind, and
            // whether the state and cache structs are non-empty.
            if ( Settings.EmitDebugComments )
            {
                code.AppendEmptyLine();
                code.AppendCommentLines( string.Format( "Generated function from macrofilter \"{0}\" of kind \"{1}\" (function-loop-type: {2}, function-macro-type: {3}, external-state: {4}, external-cache: {5})", macro.Name, macro.Structure, this.Signature.Type, this.MacroFunctionType, externalState != null && !externalState.IsEmpty ? "yes" : "no", cacheState != null && !cacheState.IsEmpty ? "yes" : "no" ) );
            }
            code.AppendIndent( CodeClass.NoSpacing );
            // Only the definition honours the hide setting, so its parameter names can differ from
            // those in the declaration.
            EmitSignature( code, Settings.HideUnreferencedFunctionArguments );
            code.AppendLine();

            body.Emit( code );
        }

        /// <summary>
        /// Emits macro initialization code.
        /// </summary>
        /// <param name="code">Destination code builder.</param>
        public void EmitStateDefinition( CodeBuilder code )
        {
            // Emits each state struct's definition whenever the struct exists.
            if ( externalState != null )
            {
                externalState.EmitDefinition( code );
            }
            if ( cacheState != null )
            {
                cacheState.EmitDefinition( code );
            }
        }
        #endregion
        

        /// <summary>
        /// Generates state function defintions.
        /// </summary>
        /// <param name="code">Destination code builder.</param>
        public void EmitStateFunctionDefinitions( CodeBuilder code )
        {
            // Emits each existing struct's constructor, in the same order as the struct
            // definitions: state first, then cache.
            if ( externalState != null )
            {
                externalState.EmitConstructor( code );
            }
            if ( cacheState != null )
            {
                cacheState.EmitConstructor( code );
            }
        }
    }
}
