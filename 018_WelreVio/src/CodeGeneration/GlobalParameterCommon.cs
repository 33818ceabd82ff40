using System;

namespace WelreVio.CodeGeneration
{
    // Unified description of a parameter. Instances of this class are created when the code
    // generation starts and they are stored in Module instances.
    internal class GlobalParameter
    {
        public readonly string Name;
        public readonly Program.GlobalParameterBase BaseParameter;
        public readonly GlobalVariableBase Variable;

        // This is the expression to access the value. Both for reads and writes.
        // This can be null if the parameter is generated as complex register.
        public readonly Expression AccessExpression;

        public GlobalParameter(string name, Program.GlobalParameterBase source, ModuleNode parent)
        {
            bool pub = source.Access == Program.GlobalParameterAccess.Public;
            // Public parameters are linked at the parent of the module so other modules can reach
            // them; private ones stay in the module itself.
            StructureNode linkTargetNode = pub ? parent.Parent : parent;
            Name = name;
            BaseParameter = source;
            if (source is Program.LinkParameterPort externFile)
            {
                Variable = parent.ConstsContainer.CreateExternalFileConst(
                    externFile.Path, externFile.DataType, name, linkTargetNode, GlobalVariableKind.GlobalParameter, pub
                    );
                AccessExpression = Variable;
                return;
            }

            // Constant or register data:
            var data = source.DefaultData;

            // A nillable parameter with no default value gets an explicit nil initial value.
            if (data == null || data.TypeKind == Amr.TypeKind.Undefined)
            {
                if (source.DataType.IsNillable)
                {
                    data = source.DataType.ToAmrType().NewData();
                    data.AssignFrom(new Amr.Null());
                }
            }

            if (source is Program.GlobalParameterPort glo)
            {
                // A parameter that is never written is emitted as a constant, with no
                // synchronization.
                if (!glo.HasWrites)
                {
                    Variable = parent.ConstsContainer.CreateVariableConst(
                        data, name, source.ExternalValue, linkTargetNode, GlobalVariableKind.GlobalParameter, pub
                        );
                    AccessExpression = Variable;
                    return;
                }

                // Written parameters of lightweight POD types become atomics, read through load().
                // Any other written type becomes a complex register that must be locked before
                // access.
                if (IsSimpleType(source.DataType))
                {
                    Variable = parent.ConstsContainer.CreateVariableConst(
                        data, name, source.ExternalValue, linkTargetNode, GlobalVariableKind.SimpleRegister, pub
                        );
                    AccessExpression = new AtomicLoadExpression(Variable);
                    parent.AddIncludeHeder("<atomic>", pub);
                }
                else
                {
                    Variable = parent.ConstsContainer.CreateVariableConst(
                        data, name, source.ExternalValue, linkTargetNode, GlobalVariableKind.ComplexRegister, pub
                        );
                    // Null here forces readers to use a GlobalParameterRefLockNode together with
                    // GlobalParameterDerefExpression.
                    AccessExpression = null; // Lock object first.
                    parent.AddIncludeHeder("\"System/GlobalParameterContainer.h\"", pub);
                }
                return;
            }

            // Constant global parameter.
            Variable = parent.ConstsContainer.CreateVariableConst(
                data, name, source.ExternalValue, linkTargetNode, GlobalVariableKind.GlobalParameter, pub
                );
            AccessExpression = Variable;
        }

        private static bool IsSimpleType(PinDataType type)
        {
            if (!type.IsValid || type.IsGeneric)
            {
                throw new CodeGenException(
                    $"Invalid data type for global parameter: \"{type}\".");
            }
            return TypesTranslator.IsLightweightPODType(type);
        }

        public static bool NeedsReadBlock(Program.Connection con)
        {
            if (con == null)
            {
                throw new ArgumentNullException("con");
            }
            if (!con.IsValid)
            {
                throw new ArgumentException("Invalid connection state: " + con.FullLocationDescription);
            }
            // All simple type register reads can be done directly (through AtomicLoadExpression above).
            if (!(con.SourcePort is Program.GlobalParameterPort glob))
            {
                return false;
            }

            if (!glob.HasWrites)
            {
                return false;
            }

            if (!IsSimpleType(glob.DataType))
            {
                return true;
            }

            // Check if the target port operation mode uses locking or copying (container mode).
            // In such case we can safely access value through locker - also optimize-out
            // the 'reg_xxx' container all together using scoped reads from global container.

            if (con.Mode.IsAnyArray || con.Mode.IsConditionalOrOptional) // Simple mechanisms to be implemented for these (by copying the parameter beforehand).
            {
                return true;
            }

            // Resolve additional locks imposed by module instance input mode.
            var fic = con.DestinationPort as Program.FilterInstanceInput;
            var parent = fic?.ParentFilter;
            // A filter instance running in array mode needs a read block even for simple types,
            // because AtomicLoadExpression forbids use under array processing.
            return parent?.InstanceMode.IsAnyArray ?? false;
        }

        public bool IsPublic => BaseParameter.Access == Program.GlobalParameterAccess.Public;
        public GlobalVariableKind Kind => Variable.Kind;

        // Find correct global variable instance inside a given module (or it's parent).
        // This variable binding and export rule validations for user parameters are done in the Validate phase.
        public static GlobalParameter GetParameter(ModuleNode requesterModule, Program.GlobalParameterPort basePort)
        {
            // Requested parameter is in another module.
            if (basePort.ParentModule != requesterModule.Module)
            {
                // Local parameter is not accessible.
                var parentModule = requesterModule.Parent.FindModule(basePort.ParentModule);
                if (parentModule == null)
                {
                    throw new CodeGenException($"Module \"{requesterModule.Module.Name}\" is unable to access global parameter \"{basePort.FullLocationDescription}\". Destination module \"{basePort.ParentModule.Name}\" does not participate in code generation.");
                }
                if (basePort.Access != Program.GlobalParameterAccess.Public)
                {
                    throw new CodeGenException($"Module \"{requesterModule.Module.Name}\" is unable to access global parameter \"{basePort.FullLocationDescription}\". Destination private parameter is not accessible.");
                }
                return parentModule.GetGlobalParameter(basePort);
            }

            return requesterModule.GetGlobalParameter(basePort);
        }
    }

    // Atomic (whole) read of primitive type from register.
    internal class AtomicLoadExpression : Expression
    {
        private GlobalVariableBase variable;

        public AtomicLoadExpression(GlobalVariableBase variable)
        : base(variable.Type, variable.ParentScope) // Atomic access scope is the same as parent scope of the variable.
        {
            this.variable = variable;
        }

        public override void AddConsumer(StructureNode node)
        {
            // Locked parameter reads cannot be performed within Array Processing block (or its subtrees!).
            // User can assign parameter value to simple variable and perform operations on the variable.
            for (var curr = node; curr != null; curr = curr.Parent)
            {
                if (curr is ArrayBlockNode || curr is ArrayProcessingNode)
                {
                    throw new CodeGenException($"Invalid global parameter \"{variable.Name}\" use. Atomic access cannot be used with array processing block.");
                }
            }
            variable.AddConsumer(node);
        }

        public override bool IsAssignable => false;

        public override string EmitExpression()
        {
            return $"{variable.Name}.load()";
        }
    }

    internal class GlobalParameterAssignmentNode : CodeNode
    {
        private Expression source;
        private GlobalParameter destination;

        public GlobalParameterAssignmentNode(Expression source, GlobalParameter destination, CodeNode parent) : base(parent)
        {
            if (source == null || destination == null)
            {
                throw new ArgumentNullException();
            }

            this.source = source;
            this.destination = destination;

            if (!TypesConversion.VerifyTypeAssignment(destination.Variable.Type, source.Type))
            {
                throw new CodeGenException(
                    $"Type error. Unable to assign type \"{destination.Variable.Type.GetTypeName()}\" from \"{source.Type.GetTypeName()}\"."
                    );
            }

            source.AddConsumer(this);
            destination.Variable.AddConsumer(this);
        }

        public override void Emit(CodeBuilder code)
        {
            // Only register kinds are writable: atomics use store(), and complex registers use
            // SetValue(), which is assumed to synchronize internally.
            switch (destination.Kind)
            {
                case GlobalVariableKind.SimpleRegister:
                    code.AppendCodeLine(CodeClass.Normal, "{0}.store({1});", destination.Variable.Name, source.EmitExpression());
                    return;
                case GlobalVariableKind.ComplexRegister:
                    code.AppendCodeLine(CodeClass.Normal, "{0}.SetValue({1});", destination.Variable.Name, source.EmitExpression());
                    return;
                default:
                    throw new CodeGenException(
                        $"Unable to generate global parameter assignment for parameter \"{destination.BaseParameter.FullLocationDescription}\" of kind [{destination.Kind}]."
                        );
            }
        }
    }

    // Lock register access and create a reference.
    internal class GlobalParameterRefLockNode : CodeNode
    {
        private GlobalParameter parameter;
        private string refVariableName;

        public GlobalParameterRefLockNode(GlobalParameter parameter, CodeNode parent) : base(parent)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            this.parameter = parameter;
            parameter.Variable.AddConsumer(this);
        }

        public string RefVariableName
        {
            get
            {
                if (string.IsNullOrEmpty(refVariableName))
                {
                    throw new CodeGenException("Variable name for global parameter lock is not generated.");
                }
                return refVariableName;
            }
        }

        public PinDataType ParameterType => parameter.Variable.Type;

        public override void ProcessNames(NameScope scope)
        {
            // The name is reserved so that other parameters locked in the same scope get distinct
            // reference names.
            refVariableName = scope.GenerateUniqueName(parameter.Variable.Name + "Ref", true);
            scope.ReserveName(refVariableName);
        }

        public override void Emit(CodeBuilder code)
        {
            // The GlobalParameterRef object holds the lock for the lifetime of the C++ block that
            // contains it.
            code.AppendCodeLine(CodeClass.Normal,
                "avs::GlobalParameterRef<{0}> {1}({2});", TypesTranslator.GetCppTypeName(parameter.Variable.Type),
                RefVariableName, parameter.Variable.Name);
        }
    }

    internal class GlobalParameterDerefExpression : Expression
    {
        private GlobalParameterRefLockNode refLock;

        public GlobalParameterDerefExpression(GlobalParameterRefLockNode refLock) : base(refLock.ParameterType, refLock.Parent)
        {
            this.refLock = refLock;
        }

        public override void AddConsumer(StructureNode node)
        {
            // Ref act as read lock. Don't going to support moving the expression across the scope.
            if (!ParentScope.GetBlockScope().IsParentOf(node))
            {
                throw new CodeGenException("Unable to access locked global parameter reference outside of the parent scope.");
            }
        }

        public override bool IsAssignable => false;

        public override string EmitExpression()
        {
            return $"{refLock.RefVariableName}.Get()";
        }
    }
}
