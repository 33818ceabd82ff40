/*
 * Manages state variables for a generated macro function in one of three storages. Scope-internal
 * and function-internal states declare each variable in a code block as it is added and access it
 * by plain name. The external struct state keeps variables as members of a generated struct,
 * accessed as "stateVar.member", with an optional constructor for constant defaults. Variables
 * come as opaque native types, program-typed variables with an optional constant or source
 * default, or hybrid variables. First-use initialization turns the defaults into assignment nodes.
 * For the struct, the name passes must run before any name is read, or CodeGenException is thrown.
 */
using System;
using System.Collections.Generic;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// State variables management.
    /// Responsible for generating variable types
    /// </summary>
    internal abstract class MacroState
    {
        /// <summary>
        /// Block the variables belong to; StateVariableBase reads it once, at construction, as the
        /// variable's scope.
        /// </summary>
        public abstract BlockNode ParentScope { get; }
        /// <summary>
        /// True when variables live outside the function's own blocks; callers use it to flag
        /// headers.
        /// </summary>
        public abstract bool IsExternal { get; }
        /// <summary>
        /// Kept in insertion order, which fixes the declaration, constructor and initialization
        /// order.
        /// </summary>
        protected readonly List<StateVariableBase> variables = new List<StateVariableBase>();

        public bool IsEmpty
        {
            get { return variables.Count == 0; }
        }

        /// <summary>
        /// Each Add method appends the variable and then calls OnVariableAdded, letting the
        /// subclass declare it where needed.
        /// </summary>
        public NativeStateVariable AddNativeVariable(string typeName, string baseName)
        {
            NativeStateVariable var = new NativeStateVariable(typeName, baseName, this);
            variables.Add(var);
            OnVariableAdded(var);
            return var;
        }

        public ProgramStateVariable AddProgramVariable(PinDataType type, string baseName)
        {
            ProgramStateVariable var = new ProgramStateVariable(type, baseName, this);
            variables.Add(var);
            OnVariableAdded(var);
            return var;
        }

        /// <summary>
        /// Types without a default constructor get an initial value: a constant of freshly created
        /// data from the module's constant container.
        /// </summary>
        public HybridStateVariable AddHybridStateVariable(PinDataType type)
        {
            Expression initExpression;
            if (ConstGenerator.HasDefaultConstructor(type.ToAmrType()))
                initExpression = null;
            else
                initExpression = ParentScope.GetModuleScope().ConstsContainer.CreateConst(type.ToAmrType().NewData(), null);
            HybridStateVariable var = new HybridStateVariable(type, initExpression, this);
            variables.Add(var);
            OnVariableAdded(var);
            return var;
        }

        protected abstract void OnVariableAdded(StateVariableBase variable);
        public abstract string EmitElementAccessExpression(VariableBase element);

        /// <summary>
        /// A source default takes precedence over a constant one. With a property name, the
        /// source's nested property is read; with neither default, the result is null. Errors are
        /// rethrown with the enclosing macro name.
        /// </summary>
        protected static CodeNode GenerateVariableFirstUseInitialization(StateVariableBase variable, CodeNode parent)
        {
            try
            {
                if (variable.DefaultValueSource != null)
                {
                    if (!String.IsNullOrEmpty(variable.DefaultValueSourceProperty))
                        return OutputPropertyCommon.CreatePropertyReadAssignment(variable, variable.DefaultValueSource, variable.DefaultValueSourceProperty, parent);
                    return new VariableAssignmentNode(variable.DefaultValueSource, variable, parent);
                }
                else if (variable.DefaultValueConstData != null)
                {
                    return new VariableAssignmentNode(variable.DefaultValueConstData, variable, parent);
                }

                return null;
            }
            catch (CodeGenException ex)
            {
                throw new CodeGenException(String.Format(@"Unable to generate state variable first use initialization for macrofilter ""{0}"". {1}",
                   parent.GetFunctionScope().Macro.Name, ex.Message), ex);
            }
        }
    }

    /// <summary>
    /// State variables management.
    /// Responsible for generating variable types
    /// </summary>
    internal abstract class InternalMacroState : MacroState
    {
        public override bool IsExternal
        {
            get { return false; }
        }

        /// <summary>
        /// Declares the variable in the parent block immediately, so it exists for every later use.
        /// </summary>
        protected override void OnVariableAdded(StateVariableBase variable)
        {
            ParentScope.AddDeclaration(variable);
        }

        public override string EmitElementAccessExpression(VariableBase element)
        {
            return element.Name;
        }

        /// <summary>
        /// Both constant and source defaults count here, since internal storage has no constructor
        /// to hold constants.
        /// </summary>
        public bool IsRequiringFirstUseInitialization()
        {
            foreach (StateVariableBase var in variables)
            {
                if (var.DefaultValueSource != null || var.DefaultValueConstData != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Null nodes are skipped, so the result may be an empty collection.
        /// </summary>
        public CodeNode GenerateFirstUseInitialization(StructureNode parent)
        {
            NodesCollection collection = new NodesCollection(parent);
            foreach (StateVariableBase var in variables)
            {
                CodeNode node = GenerateVariableFirstUseInitialization(var, collection);
                if(node != null)
                    collection.AppendNode(node);
            }

            return collection;
        }
    }

    internal class ScopeInternalState : InternalMacroState
    {
        private BlockNode parentScope;

        /// <summary>
        /// A null scope is rejected here, because every declaration goes into it.
        /// </summary>
        public ScopeInternalState(BlockNode parentScope)
        {
            if (parentScope == null)
                throw new ArgumentNullException("parentScope");
            this.parentScope = parentScope;

        }

        public override BlockNode ParentScope { get { return parentScope; } }

    }

    /// <summary>
    /// Reads the function body on each access rather than storing it.
    /// </summary>
    internal class FunctionInternalState : InternalMacroState
    {
        private FunctionNode parentFunction;

        public FunctionInternalState(FunctionNode parentFunction)
        {
            this.parentFunction = parentFunction;
        }

        public override BlockNode ParentScope { get { return parentFunction.Body; } }

    }

    /// <summary>
    /// External state: variables become members of a generated struct that lives outside the
    /// function, so nothing is declared when a variable is added.
    /// </summary>
    internal class MacroStateStruct : MacroState
    {
        private FunctionNode parentFunction;
        private string typeName;
        private string variableName;

        public MacroStateStruct(FunctionNode parentFunction)
        {
            this.parentFunction = parentFunction;
        }

        /// <summary>
        /// Valid only after ProcessTypeName.
        /// </summary>
        public string TypeName
        {
            get
            {
                if (String.IsNullOrEmpty(typeName))
                    throw new CodeGenException("State structure type name is not generated.");
                return typeName;
            }
        }

        /// <summary>
        /// Valid only after ProcessNames.
        /// </summary>
        public string VariableName
        {
            get
            {
                if (String.IsNullOrEmpty(variableName))
                    throw new CodeGenException("State variable name is not generated.");
                return variableName;
            }
        }

        public override BlockNode ParentScope { get { return parentFunction.Body; } }
        public override bool IsExternal { get { return true; } }

        protected override void OnVariableAdded(StateVariableBase variable)
        {
            //do nothing
        }

        /// <summary>
        /// Inserted at index 0, so the flag is the first struct member and the first assignment in
        /// the constructor, where it is set to true. The flag bypasses OnVariableAdded, which does
        /// nothing here anyway.
        /// </summary>
        public ProgramStateVariable CreateFirstUseVariable()
        {
            ProgramStateVariable result = new ProgramStateVariable(PinDataType.BoolType, "isFirstUse", this);
            result.SetDefaultConst(LiteralConstData.True);
            variables.Insert(0, result);
            return result;
        }

        /// <summary>
        /// A constructor is needed only when some member has a constant default.
        /// </summary>
        public bool IsRequiringConstructor()
        {
            return variables.Exists(item => item.DefaultValueConstData != null);
        }

        /// <summary>
        /// The type name is built from the macro name plus the suffix. It is reserved in the
        /// top-level scope for public functions, otherwise in the module scope.
        /// </summary>
        public void ProcessTypeName(NameScope moduleScope, string baseNameSuffix)
        {
            typeName = moduleScope.GenerateUniqueName(parentFunction.Macro.Name + baseNameSuffix, false);
            (parentFunction.IsPublic ? moduleScope.GetTopLevelScope() : moduleScope).ReserveName(typeName);
        }

        /// <summary>
        /// Members are named in a fresh NameScope, because struct members cannot clash with names
        /// outside the struct.
        /// </summary>
        public void ProcessNames(NameScope scope, string stateVariableBaseName)
        {
            variableName = scope.GenerateUniqueName(stateVariableBaseName, false);
            scope.ReserveName(variableName);

            NameScope structScope = new NameScope();
            foreach (StateVariableBase variable in variables)
                variable.ProcessName(structScope);
        }

        /// <summary>
        /// Gives expressions such as "state.member" for any variable of this struct.
        /// </summary>
        public override string EmitElementAccessExpression(VariableBase element)
        {
            return string.Format("{0}.{1}", VariableName, element.Name);
        }

        /// <summary>
        /// Writes the struct with one declaration per member and, if needed, a constructor
        /// declaration. An empty state writes nothing.
        /// </summary>
        public void EmitDefinition(CodeBuilder code)
        {
            if (IsEmpty)
                return;

            code.AppendStructuringPause();
            if (parentFunction.Settings.EmitDebugComments)
                code.AppendCommentLines("External state holder structure for macro " + parentFunction.Macro.Name);
            code.AppendCodeLine(CodeClass.Structuring, "struct {0}", TypeName);
            code.AppendCodeLine(CodeClass.Structuring, "{");
            code.AddIndent();
            foreach (StateVariableBase variable in variables)
                variable.EmitDeclaration(code);

            if (IsRequiringConstructor())
            {
                code.AppendEmptyLine();
                code.AppendCodeLine(CodeClass.Normal, "{0}();", TypeName);
            }

            code.RemoveIndent();
            code.AppendCodeLine(CodeClass.Structuring, "};");
            code.AppendEmptyLine();
        }

        /// <summary>
        /// Out-of-line constructor definition that assigns every constant default. A type T with a
        /// first-use flag yields "T::T()" whose body sets that flag to true.
        /// </summary>
        public void EmitConstructor(CodeBuilder code)
        {
            if (IsEmpty || !IsRequiringConstructor())
                return;

            code.AppendStructuringPause();
            if (parentFunction.Settings.EmitDebugComments)
                code.AppendCommentLines("External state holder initialization for macro " + parentFunction.Macro.Name);
            code.AppendCodeLine(CodeClass.Structuring, "{0}::{0}()", TypeName);
            code.AppendCodeLine(CodeClass.Structuring, "{");
            code.AddIndent();
            foreach (StateVariableBase variable in variables)
            {
                if (variable.DefaultValueConstData != null)
                    code.AppendCodeLine(CodeClass.Normal, "{0} = {1};", variable.Name, variable.DefaultValueConstData.EmitExpression());
            }
            code.RemoveIndent();
            code.AppendCodeLine(CodeClass.Structuring, "}");
        }


        /// <summary>
        /// Only source defaults count, because constant defaults are already set by the
        /// constructor.
        /// </summary>
        public bool IsRequiringFirstUseInitialization()
        {
            foreach (StateVariableBase var in variables)
            {
                if (var.DefaultValueSource != null)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Collects initializers for source-defaulted members only; the shared helper returns a
        /// node for each of these.
        /// </summary>
        public CodeNode GenerateFirstUseInitialization(StructureNode parent)
        {
            NodesCollection collection = new NodesCollection(parent);
            foreach (StateVariableBase var in variables)
            {
                if (var.DefaultValueSource != null)
                    collection.AppendNode(GenerateVariableFirstUseInitialization(var, collection));
            }

            return collection;
        }
    }

    /// <summary>
    /// Common base for state variables: always assignable, and emitted through the owning state so
    /// storage decides the access form.
    /// </summary>
    internal abstract class StateVariableBase : VariableBase
    {
        protected MacroState parentState;

        protected StateVariableBase(PinDataType type, MacroState parentState)
            : base(type, parentState.ParentScope)
        {
            this.parentState = parentState;
        }

        public override bool IsAssignable
        {
            get
            {
                return true;
            }
        }

        public abstract Expression DefaultValueConstData { get; }
        public abstract Expression DefaultValueSource { get; }
        public abstract string DefaultValueSourceProperty { get; }

        public override string EmitExpression()
        {
            return parentState.EmitElementAccessExpression(this);
        }
    }

    /// <summary>
    /// Holds an opaque native type name instead of a pin data type; it never has defaults.
    /// </summary>
    internal class NativeStateVariable : StateVariableBase
    {
        string typeName;
        string baseName;
        string name;

        public NativeStateVariable(string typeName, string baseName, MacroState parentState)
            : base(NativeTypeDummy, parentState)
        {
            if (String.IsNullOrEmpty(typeName) || String.IsNullOrEmpty(baseName))
                throw new ArgumentException();
            this.typeName = typeName;
            // The base name is converted before naming, while the type name is written verbatim in
            // the declaration.
            this.baseName = TypeNameToVariableName(baseName);
        }

        public override Expression DefaultValueConstData
        {
            get { return null; }
        }

        public override Expression DefaultValueSource
        {
            get { return null; }
        }

        public override string DefaultValueSourceProperty
        {
            get { return null; }
        }

        public override string Name
        {
            get
            {
                if (String.IsNullOrEmpty(name))
                    throw new CodeGenException("Unable to access state variable. Variable name is not generated.");
                return name;
            }
        }

        public override void ProcessName(NameScope scope)
        {
            name = scope.GenerateUniqueName(baseName, true);
            scope.ReserveName(name);
        }

        public override void EmitDeclaration(CodeBuilder code)
        {
            code.AppendCodeLine(CodeClass.Normal, "{0} {1};", typeName, Name);
        }

        // dummy type used in "delayed initialization mode"
        private static readonly PinDataType NativeTypeDummy = new PinDataType("__NATIVE_TYPE__");
    }

    /// <summary>
    /// Typed state variable with at most one default: setting a constant clears the source, and
    /// setting a source clears the constant.
    /// </summary>
    internal class ProgramStateVariable : StateVariableBase
    {
        string baseName;
        string name;
        Expression defaultConst;
        Expression defaultSource;
        string defaultSourceProperty;

        public ProgramStateVariable(PinDataType type, string baseName, MacroState parentState)
            : base(type, parentState)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            this.baseName = baseName;
        }

        public override Expression DefaultValueConstData { get { return defaultConst; } }
        public override Expression DefaultValueSource { get { return defaultSource; } }
        public override string DefaultValueSourceProperty { get { return defaultSourceProperty; } }

        /// <summary>
        /// The constant must be assignable to the variable's type; the parent scope is registered
        /// as its consumer.
        /// </summary>
        public void SetDefaultConst(Expression value)
        {
            if (value == null)
                throw new ArgumentException();
            if (!TypesConversion.VerifyTypeAssignment(Type, value.Type))
                throw new CodeGenException("State variable const data initialization type error.");
            defaultSource = null;
            defaultSourceProperty = null;
            defaultConst = value;
            value.AddConsumer(ParentScope);
        }

        /// <summary>
        /// With a property name, the type checked is the nested property type rather than the
        /// source type.
        /// </summary>
        public void SetDefaultSource(Expression source, string propertyName)
        {
            if (source == null)
                throw new ArgumentException();
            PinDataType propertyDataType;
            if (String.IsNullOrEmpty(propertyName))
                propertyDataType = source.Type;
            else
                propertyDataType = OutputPropertyCommon.FindNestedPropertyType(source.Type, propertyName);

            if (!TypesConversion.VerifyTypeAssignment(Type, propertyDataType))
                throw new CodeGenException("State variable source initialization type error.");
            defaultConst = null;
            defaultSource = source;
            defaultSourceProperty = propertyName;
            source.AddConsumer(ParentScope);
        }

        public override string Name
        {
            get
            {
                if (String.IsNullOrEmpty(name))
                    throw new CodeGenException("Unable to access state variable. Variable name is not generated.");
                return name;
            }
        }

        /// <summary>
        /// Without a base name, the name is derived from the variable's type.
        /// </summary>
        public override void ProcessName(NameScope scope)
        {
            if (String.IsNullOrEmpty(baseName))
                name = scope.GenerateUniqueName(TypeNameToVariableName(Type), true);
            else name = scope.GenerateUniqueName(baseName, false);
            scope.ReserveName(name);
        }

        /// <summary>
        /// Declared with the target C++ type name of the pin type.
        /// </summary>
        public override void EmitDeclaration(CodeBuilder code)
        {
            code.AppendCodeLine(CodeClass.Normal, "{0} {1};", TypesTranslator.GetCppTypeName(Type), Name);
        }
    }
}
