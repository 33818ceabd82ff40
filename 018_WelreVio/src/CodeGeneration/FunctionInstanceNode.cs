/*
 * Turns one filter instance into a single call to the native function described by its signature,
 * including loop-control and state arguments. The constructor sizes one argument slot per
 * signature argument. ProcessLoopControl adds exit and sustain blocks to loop-controlling calls.
 * ProcessConnections fills each slot with an expression (a connection, a constant, a helper or
 * state variable, or a name string), registers the expressions that feed downstream connections,
 * and requests the header include. Emit checks the slots, then writes the preceding copies, the
 * call in one of three shapes, and any property reads. Emit requires loopExitCode for
 * loop-controlling signatures, so ProcessLoopControl must run before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;


namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Code node for one filter instance invoke; its four optional child blocks exist only once the
    /// processing passes have created them.
    /// </summary>
    internal class FunctionInstanceNode : CodeNode
    {
        private readonly FilterInstance instance;
        private readonly FunctionSignature functionSignature;
        /// <summary>
        /// Index-aligned with functionSignature.Arguments; every slot starts null, and
        /// ValidateArguments rejects any slot that is still null at emission.
        /// </summary>
        private readonly Expression[] functionArguments;
        
        /// <summary>
        /// Holds assignments that must run before the call, currently the input-to-variable copies
        /// for non-inplace IO arguments; created on demand through PrecedingCode.
        /// </summary>
        private NodesCollection precedingCode;
        /// <summary>
        /// Reads of property outputs, emitted after the call so they see the values the call wrote.
        /// </summary>
        private CodeNode propertiesRead;
        /// <summary>
        /// Emitted when the call signals that the loop must stop; set only for loop-controlling
        /// signatures.
        /// </summary>
        private BlockNode loopExitCode;
        /// <summary>
        /// Emitted on the branch that continues the loop; may stay null even when loopExitCode is
        /// set.
        /// </summary>
        private BlockNode loopSustainCode;
        /// <summary>
        /// Set only for LoopController functions; receives the call result, which Emit compares
        /// with LoopControlFlag values.
        /// </summary>
        private Expression functionResultVariable;
        
        public FunctionInstanceNode(FilterInstance instance, FunctionSignature signature, CodeNode parent)
            : base(parent)
        {
            // Both are required because every pass dereferences them; the argument count comes
            // from the signature.
            if (instance == null || signature == null)
                throw new ArgumentException();
            this.instance = instance;
            this.functionSignature = signature;
            this.functionArguments = new Expression[signature.Arguments.Count];
        }

        /// <summary>
        /// Turns a missing port into a CodeGenException that names the port, so callers never
        /// handle null.
        /// </summary>
        private FilterInstanceInput GetInstanceInput(string name)
        {
            FilterInstanceInput input = instance.FindInput(name);
            if (input == null)
                throw new CodeGenException($"Filter input \"{name}\" not found.");
            return input;
        }

        private FilterInstanceOutput GetInstanceOutput(string name)
        {
            FilterInstanceOutput output = instance.FindOutput(name);
            if (output == null)
                throw new CodeGenException($"Filter output \"{name}\" not found.");
            return output;
        }

        /// <summary>
        /// Lazy, so Children and Emit skip the block entirely when no argument needed a preceding
        /// copy.
        /// </summary>
        private NodesCollection PrecedingCode
        {
            get
            {
                if (precedingCode == null)
                    precedingCode = new NodesCollection(this);
                return precedingCode;
            }
        }

        #region Children
        /// <summary>
        /// The yield order here differs from emission order: Emit places the exit and sustain
        /// blocks inside the branches that follow the call.
        /// </summary>
        public override IEnumerable<CodeNode> Children
        {
            get
            {
                if (precedingCode != null)
                    yield return precedingCode;
                if (loopExitCode != null)
                    yield return loopExitCode;
                if (loopSustainCode != null)
                    yield return loopSustainCode;
                if (propertiesRead != null)
                    yield return propertiesRead;
            }
        }
        #endregion

        #region Loop control code
        /// <summary>
        /// The blocks are created before the base implementation runs, so they already exist at
        /// that point.
        /// </summary>
        public override void ProcessLoopControl(LoopControlProvider control)
        {
            if (functionSignature.IsControllingLoop)
            {
                loopExitCode = control.GenerateLoopExit(this);
                loopSustainCode = control.GenerateLoopSustain(this);

                // LoopGenerator calls are tested directly inside an if, so only LoopController
                // needs a variable to hold the result.
                if (functionSignature.Type == FunctionSignature.FunctionType.LoopController)
                    functionResultVariable = control.GetTempControlVariable(this);
            }
            //base
            base.ProcessLoopControl(control);
        }
        #endregion

        #region Connections handling
        /// <summary>
        /// Binds every signature argument to an expression in signature order, then checks that
        /// every port was consumed. Any exception is rethrown as a CodeGenException carrying the
        /// instance location.
        /// </summary>
        public override void ProcessConnections(ConnectionsState state)
        {
            try
            {
                //preceding code if any
                if (precedingCode != null)
                    precedingCode.ProcessConnections(state);

                // Exit code is processed before the arguments are bound, while sustain code is
                // processed only after all inputs are finished.
                if (loopExitCode != null)
                    loopExitCode.ProcessConnections(state);

                //processing function arguments
                bool isAnyUsingExternalMemoryStorage = false;
                // Ports get removed as arguments consume them; whatever remains afterwards means
                // the signature does not cover the instance. Virtual outputs are never expected to
                // map to an argument.
                List<FilterInstanceInput> unprocessedInstanceInputs = new List<FilterInstanceInput>(instance.Inputs);
                List<FilterInstanceOutput> unprocessedInstanceOutputs = new List<FilterInstanceOutput>(
                    instance.Outputs.Where(o => !o.IsVirtual) 
                );
                // May return null; every later use is guarded.
                InstancePropertyOutputCreator outputPropertiesCreator = InstancePropertyOutputCreator.TryCreate(instance);

                for (int i = 0; i < functionArguments.Length; i++)
                {
                    FunctionSignature.Argument argDesc = functionSignature.Arguments[i];
                    switch (argDesc.Type)
                    {
                        case FunctionSignature.ArgumentType.Input:
                        {
                            FilterInstanceInput input = GetInstanceInput(argDesc.InputName);
                            unprocessedInstanceInputs.Remove(input);
                            //checking inplace processing FunctionArgument
                            OutputPort inplaceSibling = state.InplaceMap.FindInplaceSibling(input);
                            // An inplace input must be mapped back to the same output, connected,
                            // and carried by an assignable expression of the same typedef. After
                            // these checks, processing continues through the normal
                            // connected-input path below.
                            if (inplaceSibling != null)
                            {
                                //special consideration for inplace processing
                                if (state.InplaceMap.FindInplaceSibling(inplaceSibling) != input || !input.IsConnected)
                                    throw new InplaceProcessingException(input);
                                Expression inplaceConnection = state.GetConnection(input.Connection);
                                if (!inplaceConnection.IsAssignable || !TypesConversion.AreTypesSameTypedefs(inplaceConnection.Type, input.DataType))
                                    throw new InplaceProcessingException(input);
                                //we can just copy via assignment
                            }

                            //typical input processing
                            if (input.IsConnected)
                            {
                                Expression connection = state.GetConnection(input.Connection);
                                // Registers this node as a user of the upstream expression.
                                connection.AddConsumer(this);
                                functionArguments[i] = TypesConversion.ConvertVariableForInput(connection, input);
                            }
                            else
                            {
                                // Unconnected inputs become a constant built from the pin default
                                // and its external value.
                                functionArguments[i] = state.CreateConst(input.DefaultData, input.ExternalValue);
                            }
                        }
                        break;

                        case FunctionSignature.ArgumentType.Output:
                        case FunctionSignature.ArgumentType.OptionalOutput:
                        {
                            FilterInstanceOutput output = GetInstanceOutput(argDesc.OutputName);
                            unprocessedInstanceOutputs.Remove(output);

                            PinDataType outputType = output.FindOutputDataType(ConnectionMode.Normal);
                            // A required output of a dynamic-memory type is kept in a real
                            // variable, even when nothing is connected, if persistent dynamic
                            // objects are enabled. Diagnostic outputs qualify only when diagnostic
                            // instances are generated.
                            bool convertableDynamicObjectGetsNoAssigment = argDesc.Type != FunctionSignature.ArgumentType.OptionalOutput
                                                                           && Settings.UsePersistantDynamicObjects
                                                                           && TypesConversion.IsTypeWithDynamicMemory(outputType)
                                                                           && (!output.IsDiagnostic || Settings.GenerateDiagnosticInstances); //in case of diagnostic output, verify its abstrant view flag
                            // Storage is needed when the output feeds a connection, must persist
                            // as described above, or is the source of a property read.
                            bool outputDataRequired = output.IsConnected || convertableDynamicObjectGetsNoAssigment || (outputPropertiesCreator != null && outputPropertiesCreator.RequiresDataSource(output));
                            if (outputDataRequired)
                            {
                                Expression dataSource = null;
                                //checking inplace processing FunctionArgument
                                InputPort inplaceInput = state.InplaceMap.FindInplaceSibling(output);
                                if (inplaceInput != null)
                                {
                                    //special consideration for inplace processing
                                    if (state.InplaceMap.FindInplaceSibling(inplaceInput) != output || !inplaceInput.IsConnected)
                                        throw new InplaceProcessingException(output);
                                    dataSource = state.GetConnection(inplaceInput.Connection);
                                    if (!dataSource.IsAssignable || !TypesConversion.AreTypesSameTypedefs(dataSource.Type, outputType))
                                        throw new InplaceProcessingException(output);
                                    Expression existingOuputAssignment = state.TryGetOutputAssignment(output);
                                    if (existingOuputAssignment != null && existingOuputAssignment != dataSource)
                                        throw new InplaceProcessingException(output);                                    
                                }

                                //typical output processing
                                if (dataSource == null)
                                    dataSource = state.TryGetOutputAssignment(output);
                                if (dataSource == null)
                                {
                                    dataSource = state.CreateHelperVariable(outputType, this);
                                }

                                dataSource.AddConsumer(this);
                                // Every downstream connection of this output reads from the same
                                // expression.
                                foreach (Connection connection in output.Connections)
                                    state.AddConnection(connection, dataSource);
                                functionArguments[i] = dataSource;

                                //if this is the parent instance of a property, use the expression as its source
                                outputPropertiesCreator?.SetDataSource(output, dataSource);
                            }
                            else
                            {
                                // Unneeded outputs: an optional output receives Nil; a required
                                // one receives a DummyVariabe, so the function still has somewhere
                                // to write.
                                if (argDesc.Type == FunctionSignature.ArgumentType.OptionalOutput)
                                    functionArguments[i] = LiteralConstData.Nil;
                                else
                                    functionArguments[i] = new DummyVariabe(outputType);
                            }
                        }
                        break;

                        // A single argument that the function both reads and modifies.
                        case FunctionSignature.ArgumentType.IO:
                        {
                            FilterInstanceInput input = GetInstanceInput(argDesc.InputName);
                            FilterInstanceOutput output = GetInstanceOutput(argDesc.OutputName);
                            unprocessedInstanceInputs.Remove(input);
                            unprocessedInstanceOutputs.Remove(output);
                            Expression dataSource = null;

                            // Inplace IO passes the input's own expression, so no copy is made.
                            // The expression must be connected, assignable, of the same typedef,
                            // and agree with any existing output assignment.
                            if (state.InplaceMap.FindInplaceSibling(input) == output)
                            {
                                //special consideration for inplace processing
                                if (!input.IsConnected)
                                    throw new InplaceProcessingException(input);
                                dataSource = state.GetConnection(input.Connection);
                                if (!TypesConversion.AreTypesSameTypedefs(input.DataType, dataSource.Type) || !dataSource.IsAssignable)
                                    throw new InplaceProcessingException(input);
                                if (output.IsConnected)
                                {
                                    Expression existingOuputAssignment = state.TryGetOutputAssignment(output);
                                    if (existingOuputAssignment != null && existingOuputAssignment != dataSource)
                                        throw new InplaceProcessingException(output);
                                }
                            }
                            else
                            {
                                //typical IO processing
                                if (output.IsConnected)
                                    dataSource = state.TryGetOutputAssignment(output);
                                else
                                    dataSource = null;
                                if (dataSource == null)
                                {
                                    dataSource = state.CreateHelperVariable(input.DataType, this);
                                }

                                // An unconnected input still supplies its default constant as the
                                // initial value to copy.
                                Expression inputVariable = input.IsConnected
                                    ? state.GetConnection(input.Connection)
                                    : state.CreateConst(input.DefaultData, input.ExternalValue);

                                inputVariable.AddConsumer(this);
                                PrecedingCode.AppendNode(new VariableAssignmentNode(
                                    TypesConversion.ConvertVariableToType(inputVariable, dataSource.Type),
                                    dataSource,
                                    PrecedingCode));
                            }

                            dataSource.AddConsumer(this);
                            functionArguments[i] = dataSource;
                            if (outputPropertiesCreator != null)
                                outputPropertiesCreator.SetDataSource(output, dataSource);
                            // Only a connected output registers the data source for downstream
                            // connections; the argument itself is always the data source.
                            if (output.IsConnected)
                                foreach (Connection connection in output.Connections)
                                    state.AddConnection(connection, dataSource);
                        }
                        break;

                        // The value persists in a hybrid state variable in FunctionState. Neither
                        // this output nor any destination port may be part of an inplace pair,
                        // since consumers must not write into the state.
                        case FunctionSignature.ArgumentType.StateOutput:
                        {
                            FilterInstanceOutput output = GetInstanceOutput(argDesc.OutputName);
                            PinDataType outputType = output.FindOutputDataType(ConnectionMode.Normal);
                            unprocessedInstanceOutputs.Remove(output);

                            if (state.InplaceMap.FindInplaceSibling(output) != null)
                                throw new InplaceProcessingException(output);

                            //create state variable
                            if (output.IsConnected)
                            {
                                foreach (Connection connection in output.Connections)
                                    if (state.InplaceMap.FindInplaceSibling(connection.DestinationPort) != null)
                                        throw new InplaceProcessingException(output);
                            }

                            HybridStateVariable stateVariable = state.FunctionState.AddHybridStateVariable(outputType);
                            stateVariable.AddConsumer(this);
                            // Downstream connections get a read-only wrapper, while the function
                            // itself receives the writable variable.
                            ReadOnlyExpression outputData = new ReadOnlyExpression(stateVariable);
                            foreach (Connection connection in output.Connections)
                                state.AddConnection(connection, outputData);
                            functionArguments[i] = stateVariable;

                            //if this is the parent instance of a property, use the expression as its source
                            outputPropertiesCreator?.SetDataSource(output, stateVariable);
                        }
                        break;

                        // The opaque native state or cache object's type name comes from the
                        // signature, using the generic form for template filters with the instance
                        // type parameter.
                        case FunctionSignature.ArgumentType.State:
                        case FunctionSignature.ArgumentType.Cache:
                        {
                            string arrrayTypeName;
                            if (instance.FilterType.IsTemplate)
                                arrrayTypeName = argDesc.GetGenericStateTypeName(functionSignature.GenericArgumentName, instance.TypeParam);
                            else
                                arrrayTypeName = argDesc.GetStateTypeName();

                            // Cache objects are stored in CachingState and state objects in
                            // FunctionState. When the chosen storage is external, the include is
                            // flagged as well.
                            if (argDesc.Type == FunctionSignature.ArgumentType.Cache)
                            {
                                //use cache
                                functionArguments[i] = state.CachingState.AddNativeVariable(arrrayTypeName, instance.FilterType.Name + "Cache");
                                if (state.CachingState.IsExternal)
                                    isAnyUsingExternalMemoryStorage = true;
                            }
                            else
                            {
                                //use state
                                functionArguments[i] = state.FunctionState.AddNativeVariable(arrrayTypeName, instance.FilterType.Name + "State");
                                if (state.FunctionState.IsExternal)
                                    isAnyUsingExternalMemoryStorage = true;
                            }
                        }
                        break;

                        // Produces a string constant naming an entity. A generic argument name on
                        // a template filter takes precedence over the fixed ids; an unknown id
                        // fails generation.
                        case FunctionSignature.ArgumentType.NameOf:
                        {
                            string argEntityId = argDesc.EntityName;
                            string argValue;
                            if (functionSignature.IsGeneric && argEntityId == functionSignature.GenericArgumentName && instance.FilterType.IsTemplate)
                                argValue = instance.TypeParam.GetTypeName();
                            else if (argEntityId == "Instance")
                                argValue = instance.FullLocationDescription;
                            else if (argEntityId == "FilterClass")
                                argValue = instance.FilterType.Name;
                            else if (argEntityId == "Macrofilter")
                                argValue = instance.ParentMacro.Name;
                            else if (argEntityId == "Module")
                                argValue = instance.ParentModule.Name;
                            else
                                throw new CodeGenException($"Invalid function signature. Unknown entity id \"{argEntityId}\" for name constant argument.");
                            functionArguments[i] = state.CreateConst(new Amr.String(argValue), null);
                        }
                        break;

                        default:
                            throw new CodeGenException($"Unknown type of filter instance function argument: {argDesc.Type}.");
                    }
                }

                // Every input and non-virtual output must have been consumed by some argument, so
                // a signature that omits a port cannot be emitted.
                if (unprocessedInstanceInputs.Count > 0 || unprocessedInstanceOutputs.Count > 0)
                    throw new CodeGenException("Unable to generate filter instance invoke. Not all instance ports have been recognized.");

                // Inputs are finished only after all arguments are bound, so inplace checks above
                // still see their connections.
                foreach (FilterInstanceInput input in instance.Inputs)
                {
                    if (input.IsConnected)
                        state.FinishConnection(input.Connection);
                }

                //include generation
                if(!String.IsNullOrEmpty(functionSignature.HeaderFileName))
                    GetModuleScope().AddIncludeHeder($"\"{functionSignature.HeaderFileName}\"", isAnyUsingExternalMemoryStorage);

                //sustain code generation
                if (loopSustainCode != null)
                    loopSustainCode.ProcessConnections(state);

                //property data read generation
                if(outputPropertiesCreator != null)
                    propertiesRead = outputPropertiesCreator.GeneratePropertyReads(state, this);
            }
            catch (Exception ex)
            {
                // The message gains the instance location, and the original exception is kept as
                // the inner exception.
                throw new CodeGenException($"{ex.Message} (In processing of instance \"{instance.FullLocationDescription}\")", ex);
            }
        }

        /// <summary>
        /// Checks that every slot was filled and that its type fits the argument kind. Inputs allow
        /// assignable conversions; outputs, IO and state outputs need the same typedef as the
        /// output's normal-mode type. Optional outputs also accept the "Null" type that Nil
        /// carries. State, cache and name arguments are not checked, and unknown kinds fail. The
        /// message numbers arguments from 1, so slot 0 is reported as #1.
        /// </summary>
        void ValidateArguments()
        {
            for (int i = 0; i < functionArguments.Length; i++)
            {
                if (functionArguments[i] == null)
                    throw new CodeGenException("Unable to emit instance invoke statement - not all arguments are generated.");

                bool typesOk;
                switch (functionSignature.Arguments[i].Type)
                {
                    case FunctionSignature.ArgumentType.Input:
                        typesOk = TypesConversion.VerifyTypeAssignment(
                            GetInstanceInput(functionSignature.Arguments[i].InputName).DataType,
                            functionArguments[i].Type);
                        break;

                    case FunctionSignature.ArgumentType.Output:
                    case FunctionSignature.ArgumentType.StateOutput:
                    case FunctionSignature.ArgumentType.IO:
                        typesOk = TypesConversion.AreTypesSameTypedefs(functionArguments[i].Type,
                            GetInstanceOutput(functionSignature.Arguments[i].OutputName).FindOutputDataType(ConnectionMode.Normal));
                        break;

                    case FunctionSignature.ArgumentType.OptionalOutput:
                        typesOk = functionArguments[i].Type.GetTypeName() == "Null" ||
                                  TypesConversion.AreTypesSameTypedefs(functionArguments[i].Type,
                                  GetInstanceOutput(functionSignature.Arguments[i].OutputName).FindOutputDataType(ConnectionMode.Normal));
                        break;
                        
                    case FunctionSignature.ArgumentType.State:
                    case FunctionSignature.ArgumentType.Cache:
                    case FunctionSignature.ArgumentType.NameOf:
                        typesOk = true;
                        break;

                    default:
                        typesOk = false;
                        break;
                }

                if(!typesOk)
                    throw new CodeGenException($"Type validation error. Unable to use type \"{functionArguments[i].Type.GetTypeName()}\" as argument #{i+1} of function {functionSignature.Name}.");
            }
        }

        /// <summary>
        /// Writes only the call expression, with no indent or terminator, so Emit can place it in a
        /// statement, an assignment or a condition. Two arguments x and y produce "Name( x, y )";
        /// no arguments produce "Name()".
        /// </summary>
        private void EmitFunctionCall(CodeBuilder code)
        {
            if (instance.FilterType.IsTemplate)
                code.Append(functionSignature.GetFunctionName(instance.TypeParam));
            else
                code.Append(functionSignature.GetFunctionName());

            if (functionArguments.Length == 0)
            {
                code.Append("()");
            }
            else
            {
                code.Append("( ");
                for (int i = 0; i < functionArguments.Length; i++)
                {
                    if(i > 0)
                        code.Append(", ");
                    code.Append(functionArguments[i].EmitExpression());
                }
                code.Append(" )");
            }
        }
        #endregion

        #region Code emission

        /// <summary>
        /// Validation runs first, so nothing is written for an invalid instance. Debug location,
        /// instance comment and signature comment follow, then preceding copies, the call and
        /// property reads.
        /// </summary>
        public override void Emit(CodeBuilder code)
        {
            //check things
            try
            {
                ValidateArguments();
                if(functionSignature.IsControllingLoop && loopExitCode == null)
                    throw new CodeGenException("Unable to emit loop controlling instance invoke statement. Loop control code not generated.");
            }
            catch (Exception ex)
            {
                throw new CodeGenException($"{ex.Message} (In processing of instance \"{instance.FullLocationDescription}\")", ex);
            }

            //optional debug call
            if (Settings.EmitDebugComments)
            {
                code.AppendStructuringPause();
                code.AppendCommentLines(instance.FullLocationDescription);
            }

            //generate comment
            if (!String.IsNullOrEmpty(instance.Comment))
            {
                code.AppendStructuringPause();
                code.AppendCommentLines(instance.Comment);
            }

            //generate comment
            if (!String.IsNullOrEmpty(functionSignature.Comment))
            {
                code.AppendStructuringPause();
                code.AppendCommentLines(functionSignature.Comment);
            }

            //preceding code
            if(precedingCode != null)
                precedingCode.Emit(code);

            //emit invoke
            switch (functionSignature.Type)
            {
                // The call result is stored and then compared: Break runs the exit block, and
                // DoLoop runs the sustain block when one exists. Any other value takes neither
                // branch.
                case FunctionSignature.FunctionType.LoopController:
                    code.AppendIndent(CodeClass.Normal);
                    code.Append("{0} = ", functionResultVariable.EmitExpression());
                    EmitFunctionCall(code);
                    code.AppendLine(";");
                    code.AppendCodeLine(CodeClass.Structuring, "if ({0} == {1})", functionResultVariable.EmitExpression(), LoopControlFlag.Break.EmitExpression());
                    loopExitCode.Emit(code);
                    if (loopSustainCode != null)
                    {
                        code.AppendCodeLine(CodeClass.Structuring, "else if ({0} == {1})", functionResultVariable.EmitExpression(), LoopControlFlag.DoLoop.EmitExpression());
                        loopSustainCode.Emit(code);
                    }
                    break;

                // A false return runs the exit block; with a sustain block, a true return runs it
                // in the else branch.
                case FunctionSignature.FunctionType.LoopGenerator:
                    code.AppendIndent(CodeClass.Structuring);
                    code.Append("if (!");
                    EmitFunctionCall(code);
                    code.AppendLine(")");
                    loopExitCode.Emit(code);
                    if (loopSustainCode != null)
                    {
                        code.AppendCodeLine(CodeClass.Structuring, "else");
                        loopSustainCode.Emit(code);
                    }
                    break;

                // Ordinary functions become a plain statement.
                default:
                    code.AppendIndent(CodeClass.Normal);
                    EmitFunctionCall(code);
                    code.AppendLine(";");
                    break;
            }

            //emit property access
            if(this.propertiesRead != null)
                this.propertiesRead.Emit(code);
        }
        #endregion
    }

    // =======================================================================
    // === Helper classes

    internal class DummyVariabe : Expression
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DummyVariabe(PinDataType type)
            : base(type, null)
        {
            //nothing to do
        }

        /// <summary>
        /// Produces a throwaway expression the called function can write into. Template names are
        /// padded, so "A&lt;B&gt;" gives "atl::Dummy&lt; A&lt;B&gt; &gt;().Get()", keeping closing
        /// angle brackets from forming a "&gt;&gt;" token.
        /// </summary>
        public override string EmitExpression()
        {
            string typeName = TypesTranslator.GetCppTypeName(Type);
            if (typeName.EndsWith(">"))
                typeName = string.Format(" {0} ", typeName);
            return String.Format("atl::Dummy<{0}>().Get()", typeName);
        }
    }
}
