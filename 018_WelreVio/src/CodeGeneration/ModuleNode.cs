using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using WelreVio.Program;
using WelreVio.Repository;


namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// The code generation node that represents a module.
    /// </summary>
    internal class ModuleNode : StructureNode
    {
        /// <summary>
        /// One module this module depends on, with all flags requested for it combined.
        /// </summary>
        private struct ModuleDependency
        {
            public ModuleNode Module;
            public ModuleDependencyFlags Flags;
        }

        /// <summary>
        /// Module dependency flags.
        /// </summary>
        [Flags]
        public enum ModuleDependencyFlags
        {
            /// <summary>
            /// Only private types used.
            /// </summary>
            Private = 1,

            /// <summary>
            /// Public types from dependant module used.
            /// </summary>
            Public = 2,
        }

        private readonly ProgramModule module;
        private readonly RootNode parentRoot;
        private readonly NameScope nameScope;
        private readonly ConstsContainer consts;
        private readonly List<GlobalParameter> globalParameters = new List<GlobalParameter>();
        private readonly List<GlobalQueue> globalQueues = new List<GlobalQueue>();
        private ConnectionsState moduleConnections;
        private readonly List<FunctionNode> functions = new List<FunctionNode>();
        private readonly List<ModuleDependency> dependantModules = new List<ModuleDependency>();
        /// <summary>
        /// A macro is added here before its FunctionNode is constructed and listed. A repeated
        /// request that arrives while the node is being constructed therefore means a dependency
        /// cycle.
        /// </summary>
        private readonly List<Macrofilter> processedMacros = new List<Macrofilter>();          // list used for detecting macrofilter dependency cycles 
        private readonly List<IncludeHeader> includes = new List<IncludeHeader>();
        private UserTypes userTypes;
        
        private string codeFileName;
        private string headerLockName;
        private string initFunctionName;

        public ModuleNode(ProgramModule module, RootNode parent, NameScope globalNamesScope)
            : base(parent)
        {
            if (module == null || parent == null || globalNamesScope == null) throw new ArgumentException();

            this.module = module;
            this.parentRoot = parent;
            this.consts = new ConstsContainer(this);

            nameScope = new NameScope(globalNamesScope);
            
            // first add all public macrofilters' names into globalSymbols
            foreach (Macrofilter m in module.ParentProgram.AllMacrofilters)
            {
                if (m.ParentModule == module)
                {
                    if (m.Access == MacroAccess.Public)
                        globalNamesScope.ReserveName(m.Name);
                    else
                        nameScope.ReserveName(m.Name);
                }
            }

            // Both base headers are public, so they appear in the module header and are seen by
            // every includer.
            AddIncludeHeder(@"""SELRIREN.h""", true);

            AddIncludeHeder(@"""STD.h""", true);

            // set file name for module
            if (module.IsMain)
                codeFileName = parent.Settings.ProgramName;
            else
                codeFileName = String.Format("{0}.{1}", parent.Settings.ProgramName, module.Name);

            // The file name is also reserved as an identifier so no generated symbol collides with
            // it.
            globalNamesScope.ReserveName(codeFileName);

            // prepare lock names
            headerLockName = String.Format("AVPROGRAM_{0}_H", NameProcessor.EscapeIdentifier(codeFileName).ToUpperInvariant());
            // The guard name must be unique across all modules; otherwise one header would hide
            // another.
            headerLockName = globalNamesScope.GenerateUniqueName(headerLockName, false);
            globalNamesScope.ReserveName(headerLockName);

            string baseInitFuncName;
            if (module.IsMain || string.IsNullOrEmpty(module.Name))
                baseInitFuncName = "InitMainConsts";
            else
                baseInitFuncName = "InitConsts_" + NameProcessor.EscapeIdentifier(module.Name);

            // Made unique locally, then reserved globally, because the main module's Init calls it
            // by name.
            initFunctionName = nameScope.GenerateUniqueName(baseInitFuncName, false);
            globalNamesScope.ReserveName(initFunctionName);
        }

        /// <summary>
        /// Generates a list of global parameters for this module. Occurs before module connections states
        /// are generated for modules.
        /// </summary>
        public void GenerateGlobalParameters()
        {
            // Must run before GenerateModuleConnectionsState, which reads PublicGlobalParameters
            // of every module.
            foreach (GlobalParameterBase param in module.ParentProgram.Externals)
            {
                if (param.ParentModule != module) continue;

                string paramName = NameProcessor.EscapeIdentifier(param.Identifier);
                
                // Normal-access parameters are reserved at top level because they are visible
                // outside the module.
                if (param.Access == GlobalParameterAccess.Normal)
                    nameScope.GetTopLevelScope().ReserveName(paramName);
                else
                    nameScope.ReserveName(paramName);

                // Queues are kept apart from parameters. Any queue makes RequiresLocalInitFunction
                // true.
                QueuePort queue = param as QueuePort;
                if (queue != null)
                    globalQueues.Add(new GlobalQueue(paramName, queue, this));
                else
                    globalParameters.Add(new GlobalParameter(paramName, param, this));
            }
        }

        /// <summary>
        /// Generates the module connections state for this module.
        /// </summary>
        public void GenerateModuleConnectionsState()
        {
            ConnectionsState cs = new ConnectionsState(this);
            
            // for all other modules check for connections
            foreach (ModuleNode m in Parent.Modules)
            {
                if (m == this) continue;
                
                bool addtodep = false;
                
                // Only public parameters of other modules are considered. A connection into this
                // module makes that module a private dependency.
                foreach (GlobalParameter p in m.PublicGlobalParameters)
                {
                    foreach (Connection con in p.BaseParameter.Connections)
                    {
                        if (con.DestinationPort.ParentMacro?.ParentModule == module)
                        {
                            if (p.AccessExpression == null)
                                throw new CodeGenException("Unable to generate direct connection of global parameter: " + con.FullLocationDescription);
                            addtodep = true;
                            cs.AddConnection(con, p.AccessExpression);
                        }
                    }
                }
                
                if (addtodep) AddDependantModule(m, ModuleDependencyFlags.Private);
            }

            // do the same for globals, they are on the same level
            foreach (GlobalParameter p in globalParameters)
            {
                foreach (Connection con in p.BaseParameter.Connections)
                {
                    if (con.DestinationPort.ParentMacro?.ParentModule == module)
                    {
                        if (p.AccessExpression == null)
                            throw new CodeGenException("Unable to generate direct connection of global parameter: " + con.FullLocationDescription);
                        cs.AddConnection(con, p.AccessExpression);
                    }
                }
            }

            moduleConnections = cs;
        }

        /// <summary>
        /// Adds user types to this module.
        /// </summary>
        public void AddAndProcessUserTypes(UserTypes userTypes)
        {
            if (userTypes == null) throw new ArgumentNullException(nameof(userTypes));
            // User types can be attached only once per module.
            if (this.userTypes != null) throw new CodeGenException(String.Format("Adding user types to module \"{0}\" but user types are already processed in this module.", module.Name));

            this.userTypes = userTypes;

            userTypes.ProcessTypes(nameScope, consts);

            // These headers are added only when there are user types. AtlIo is public because the
            // type definitions go into the header.
            if (!userTypes.IsEmpty)
            {
                AddIncludeHeder(@"""ATL/AtlIo.h""", true);
                AddIncludeHeder(@"""Serialization/Serialization.h""", false);
            }
        }

        /// <summary>
        /// Gets the parent root node.
        /// </summary>
        public RootNode Parent
        {
            get { return parentRoot; }
        }

        /// <summary>
        /// Gets the code generation settings.
        /// </summary>
        public CodeGenSettings Settings
        {
            get { return parentRoot.Settings; }
        }

        /// <summary>
        /// Gets the program module object associated with this module.
        /// </summary>
        public ProgramModule Module
        {
            get { return module; }
        }

        /// <summary>
        /// Gets the local name scope.
        /// </summary>
        public NameScope NameScope
        {
            get { return nameScope; }
        }

        /// <summary>
        /// Gets the underlying code file name.
        /// </summary>
        public string FileName
        {
            get { return codeFileName; }
        }

        /// <summary>
        /// Checks if the module requires a local initialization function.
        /// </summary>
        public bool RequiresLocalInitFunction
        {
            // An init function is needed when there are consts that require initialisation or any
            // global queues.
            get { return consts.RequiresInitFunction || globalQueues.Count > 0; }
        }

        /// <summary>
        /// Gets the name of the local initialization function.
        /// </summary>
        public string LocalInitFunctionName
        {
            get { return initFunctionName; }
        }

        /// <summary>
        /// Gets the consts container object.
        /// </summary>
        public ConstsContainer ConstsContainer
        {
            get { return consts; }
        }

        /// <summary>
        /// Gets the saved user types object.
        /// </summary>
        public UserTypes UserTypes
        {
            get { return userTypes; }
        }

        /// <summary>
        /// Gets the connections state, committing all global variables and handling their state at runtime.
        /// </summary>
        public ConnectionsState ModuleConnections
        {
            get
            {
                // GenerateModuleConnectionsState must have run before any macro function is
                // generated.
                if (moduleConnections == null)
                    throw new CodeGenException("Generating macro function without preparing module connections state.");
                else
                    return moduleConnections;
            }
        }

        /// <summary>
        /// Gets the collection of global public parameters in this module.
        /// </summary>
        public IEnumerable<GlobalParameter> PublicGlobalParameters
        {
            get { return globalParameters.Where(p => p.IsPublic); }
        }

        /// <summary>
        /// Gets a value indicates whether this module is a main module.
        /// </summary>
        public bool IsMainModule
        {
            get { return parentRoot.MainModule == this; }
        }

        /// <summary>
        /// Gets the nearest parent module.
        /// </summary>
        public override ModuleNode GetModuleScope()
        {
            return this;
        }
        
        /// <summary>
        /// Depth-first search that follows only dependencies carrying a flag in type. On true, the
        /// stack keeps the path, ending with the target. On false, it is left as it was.
        /// </summary>
        private bool IsDependantOn(ModuleNode module, ModuleDependencyFlags type, Stack<ModuleNode> stack = null)
        {
            if (stack == null) stack = new Stack<ModuleNode>();
            // A module already on the path is not revisited, which stops the search from looping
            // through existing cycles.
            if (stack.Contains(this)) return false;
            stack.Push(this);
            foreach (ModuleDependency m in dependantModules)
            {
                if ((m.Flags & type) != 0)
                {
                    if (m.Module == module)
                    {
                        stack.Push(module);
                        return true;
                    }
                    else
                    {
                        if (m.Module.IsDependantOn(module, type, stack))
                            return true;
                    }
                }
            }
            stack.Pop();
            return false;
        }

        /// <summary>
        /// Adds a dependant module.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="flags"></param>
        public void AddDependantModule(ModuleNode module, ModuleDependencyFlags flags)
        {
            if (module == null) throw new ArgumentNullException("module");
            if (module == this) throw new CodeGenException("Invalid module dependency. Module marked as dependent on itself.");

            int index = dependantModules.FindIndex(dep => dep.Module == module);
            if (index >= 0)
            {
                // Returns early when every requested flag is already recorded.
                if ((flags & dependantModules[index].Flags) == flags) return;
            }

            // test if there is no public cycle
            Stack<ModuleNode> trace = new Stack<ModuleNode>();
            // Rejects any dependency for which the target already reaches this module through
            // public dependencies. For example, the path is built as "A -> B -> C -> A".
            if (module.IsDependantOn(this, ModuleDependencyFlags.Public, trace))
            {
                StringBuilder path = new StringBuilder();
                foreach (ModuleNode m in trace)
                {
                    // The stack enumerates from the top, so each name is inserted at the front to
                    // print the path in dependency order.
                    path.Insert(0, m.Module.Name);
                    path.Insert(0, " -> ");
                }
                path.Insert(0, this.module.Name);

                throw new CodeGenException(String.Format("Invalid module public types dependency cycle detected: {0}.", path));
            }

            if (index < 0)
                dependantModules.Add(new ModuleDependency() { Module = module, Flags = flags });
            else
                dependantModules[index] = new ModuleDependency() { Module = module, Flags = dependantModules[index].Flags | flags };
        }

        private bool IsValidHeaderName(string name)
        {
            // At least a delimiter pair plus one character is required, e.g. "<a>".
            if (string.IsNullOrEmpty(name) || name.Length < 3) return false;
            char first = name[0];
            char last = name[name.Length - 1];
            return (first == '<' && last == '>') || (first == '\"' && last == '\"');
        }

        /// <summary>
        /// Adds a header to the header definition list used for this module.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="isPublic"></param>
        public void AddIncludeHeder(string name, bool isPublic)
        {
            if (!IsValidHeaderName(name))
                throw new ArgumentException(string.Format("Invalid header name for include directive: ({0})", name));

            // Duplicates are matched case-insensitively. A header that becomes public stays public
            // and is never downgraded.
            IncludeHeader prev = includes.Find(item => string.Equals(item.FileName, name, StringComparison.InvariantCultureIgnoreCase));
            if (prev != null)
            {
                if (isPublic && !prev.IsPublic)
                {
                    // set flag
                    prev.IsPublic = true;
                }
            }
            else
            {
                includes.Add(new IncludeHeader() { FileName = name, IsPublic = isPublic });
            }
        }

        /// <summary>
        /// Makes a function for each public macrofilter. 
        /// </summary>
        public void GeneratePublicFunctions()
        {
            foreach (Macrofilter m in module.ParentProgram.AllMacrofilters)
            {
                // Event-handler macros are not generated here.
                if (m.Access == MacroAccess.Public && m.ParentModule == module && m.UseType != MacroUseType.EventHandler)
                    GetMacroFunction(m);
            }
        }
        
        /// <summary>
        /// Processes the symbols in the module content.
        /// </summary>
        public void ProcessNames()
        {
            consts.ProcessNames(nameScope);
                
            foreach (FunctionNode f  in functions)
                f.ProcessNames(nameScope);
        }

        /// <summary>
        /// Gets a code node representing macrofilter access function.
        /// If the macrofilter is still not generated, it is made. If it is belongs to
        /// another module, it will register the module as a dependant and return its function node.
        /// </summary>
        /// <param name="macro"></param>
        /// <returns></returns>
        public FunctionNode GetMacroFunction(Macrofilter macro)
        {
            // see if the function was already generated
            foreach (FunctionNode f in functions)
            {
                if (f.Macro == macro) return f;
            }

            if (macro.ParentModule != module)
            {
                ModuleNode destModule = Parent.FindModule(macro.ParentModule);
                if (destModule == null)
                    throw new CodeGenException(string.Format("Module \"{0}\" is unable to access macrofilter \"{1}\". Destination module \"{2}\" does not participate in code generation.",
                        module.Name, macro.FullLocationDescription, macro.ParentModule.Name));

                if (macro.Access != MacroAccess.Public)
                    throw new CodeGenException(string.Format("Module \"{0}\" is unable to access macrofilter \"{1}\". Destination private macrofilter is not accessible.",
                        module.Name, macro.FullLocationDescription));

                FunctionNode nfn = destModule.GetMacroFunction(macro);

                // add a dependancy
                ModuleDependencyFlags flags = ModuleDependencyFlags.Private;
                // State arguments expose the other module's state types in declarations, so its
                // header must be included publicly.
                if (nfn.HasStateArguments) flags |= ModuleDependencyFlags.Public;

                try
                {
                    AddDependantModule(destModule, flags);
                }
                catch (CodeGenException cgce)
                {
                    // Cycle errors are wrapped with the macro and module names so the message
                    // shows which access caused them.
                    throw new CodeGenException(string.Format("Unable to access macrofilter \"{0}\" from module \"{1}\".\r\n\r\n{2}\r\n\r\nMacrofilters distribution across modules must be corrected in order to generate program code.",
                        macro.FullLocationDescription, module.Name, cgce.Message), cgce);
                }


                return nfn;
            }

            // Only valid macros are generated. This check comes after the cross-module branch,
            // which leaves validation to the owning module.
            if (!macro.IsValid) throw new CodeGenException(String.Format("Macro \"{0}\" is in invalid state.", macro.Name));

            if (processedMacros.Contains(macro))
                throw new CodeGenException(String.Format("Invalid macrofilters dependency cycle detected on macro \"{0}\".", macro.FullLocationDescription));
            processedMacros.Add(macro);

            // if not generated, make a function
            FunctionNode newFn = new FunctionNode(macro, this);
            functions.Add(newFn);
            return newFn;
        }

        /// <summary>
        /// Gets a code node representing global parameter access object.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public GlobalParameter GetGlobalParameter(GlobalParameterBase param)
        {
            if (param == null) throw new ArgumentNullException(nameof(param));
            foreach (GlobalParameter p in globalParameters)
            {
                if (p.BaseParameter == param) return p;
            }
            throw new CodeGenException(String.Format("Unable to access global parameter \"{0}\" in module \"{1}\". Global parameter was not properly generated.", param.Name, module.Name));
        }

        /// <summary>
        /// Gets a code node representing global queue access object.
        /// </summary>
        /// <param name="queue"></param>
        /// <returns></returns>
        public GlobalQueue GetGlobalQueue(QueuePort queue)
        {
            if (queue == null) throw new ArgumentNullException(nameof(queue));
            foreach (GlobalQueue q in globalQueues)
            {
                if (q.BaseQueue == queue) return q;
            }
            throw new CodeGenException(String.Format("Unable to access global queue \"{0}\" in module \"{1}\". Global queue was not properly generated.", queue.Name, module.Name));
        }

        /// <summary>
        /// Emit main init definition.
        /// </summary>
        /// <param name="code"></param>
        private void EmitMainInitDefinition(CodeBuilder code)
        {
            code.AppendEmptyLine();

            // emit module-level init function declarations
            foreach (ModuleNode m in parentRoot.Modules)
            {
                if (m == this || !m.RequiresLocalInitFunction) continue;
                // Other modules' init functions are declared here because their headers do not
                // declare them.
                code.AppendCodeLine(CodeClass.Normal, "void {0}( void );", m.LocalInitFunctionName);
            }
            
            code.AppendStructuringPause();
            code.AppendCodeLine(CodeClass.Structuring, "void {0}( void )", "Init");
            code.AppendCodeLine(CodeClass.Structuring, "{");
            code.AddIndent();

            code.AppendCodeLine(CodeClass.Normal, "selriren::InitLibrary();");

            code.AppendStructuringPause();

            // This call list includes this module's own init function, which is defined earlier in
            // the same file.
            foreach (ModuleNode m in parentRoot.Modules)
            {
                if (m.RequiresLocalInitFunction)
                    code.AppendCodeLine(CodeClass.Normal, "{0}();", m.LocalInitFunctionName);
            }

            code.RemoveIndent();
            code.AppendCodeLine(CodeClass.Structuring, "}");

        }

        private void EmitDependantModuleInclude(ModuleDependency dep, CodeBuilder code)
        {
            code.AppendCodeLine(CodeClass.Normal, "#include \"{0}.h\"", dep.Module.FileName);
        }

        /// <summary>
        /// Emits a module header file as FileItem object.
        /// </summary>
        /// <returns></returns>
        public FileItem EmitModuleHeader()
        {
            CodeBuilder src = new CodeBuilder();
            src.AppendEmptyLine();

            // head
            src.AppendCodeLine(CodeClass.Normal, "#ifndef {0}", headerLockName);
            src.AppendCodeLine(CodeClass.Normal, "#define {0}", headerLockName);

            src.AppendEmptyLine();

            // include regular headers
            foreach (IncludeHeader h in this.includes)
            {
                // Public headers go into the header file and private ones into the cpp file, so
                // each header appears in exactly one of them.
                if (h.IsPublic) src.AppendCodeLine(CodeClass.Normal, "#include {0}", h.FileName);
            }

            // include dependant modules
            foreach (ModuleDependency md in dependantModules)
            {
                if ((md.Flags & ModuleDependencyFlags.Public) != 0)
                    EmitDependantModuleInclude(md, src);
            }

            src.AppendEmptyLine();

            src.AppendNamespaceStart(Parent.CodeNamespace);

            // emmit module level user types
            if (userTypes?.IsEmpty == false)
            {
                userTypes.EmitUserTypeDefinitions(src);
            }

            // emit state definitions for module macros
            foreach (FunctionNode fn in functions)
            {
                fn.EmitStateDefinition(src);
            }

            src.AppendStructuringPause();

            // emit module-level consts
            consts.EmitPublicDeclarations(src);

            // emit module-level queues
            foreach (GlobalQueue q in globalQueues)
                q.EmitDeclaration(src);

            // any consts or state definitions present, so the line must dividate them
            src.AppendStructuringPause();

            // emit module-level functions (public only)
            foreach (FunctionNode fn in functions)
            {
                if (fn.IsPublic)
                    fn.EmitDeclaration(src);
            }

            // emit init function, if module is main
            if (IsMainModule)
                src.AppendCodeLine(CodeClass.Normal, "void {0}( void );", "Init");

            src.AppendNamespaceEnd(Parent.CodeNamespace);

            src.AppendEmptyLine();

            src.AppendCodeLine(CodeClass.Normal, "#endif // {0}", headerLockName);

            return new FileItem(codeFileName + ".h", src.GetSource());
        }

        /// <summary>
        /// Emits a module cpp file as FileItem object.
        /// </summary>
        /// <returns></returns>
        public FileItem EmitModuleBody()
        {
            CodeBuilder src = new CodeBuilder();
            
            src.AppendCodeLine(CodeClass.Normal, "#include \"ATL/Error.h\"");
            src.AppendCodeLine(CodeClass.Normal, "#include \"ATL/Dummy.h\"");
            src.AppendCodeLine(CodeClass.Normal, "#include \"ATL/Optional.h\"");

            // include regular headers
            foreach (IncludeHeader h in this.includes)
            {
                if (!h.IsPublic)
                    src.AppendCodeLine(CodeClass.Normal, "#include {0}", h.FileName);
            }

            src.AppendEmptyLine();

            // The module's own header supplies the public includes, the public dependencies and
            // the declarations.
            src.AppendCodeLine(CodeClass.Normal, "#include \"{0}.h\"", codeFileName);

            if (Settings.EmitDebugComments)
            {
                foreach (ModuleDependency md in dependantModules)
                    src.AppendCommentLines(string.Format("Depends on \"{0}\" [{1}]", md.Module.Module.Name, md.Flags));
            }

            // include private dependant modules
            foreach (ModuleDependency md in dependantModules)
            {
                // Only private-only dependencies are included here. Dependencies with the public
                // flag are already included by the header.
                if ((md.Flags & (ModuleDependencyFlags.Public | ModuleDependencyFlags.Private)) == ModuleDependencyFlags.Private)
                    EmitDependantModuleInclude(md, src);
            }

            src.AppendEmptyLine();

            src.AppendNamespaceStart(Parent.CodeNamespace);

            // emit module-level const definitions
            consts.EmitDefinition(src);

            // emit queue definitions
            foreach (GlobalQueue q in globalQueues)
                q.EmitDefinition(src);

            if (userTypes?.IsEmpty == false) userTypes.EmitUserTypeFunctionDefinitions(src);

            // if required, emit module-level init function
            if (RequiresLocalInitFunction)
            {
                src.AppendEmptyLine();
                src.AppendEmptyLine();
                src.AppendCodeLine(CodeClass.Structuring, "void {0}( void )", initFunctionName);
                src.AppendCodeLine(CodeClass.Structuring, "{");
                src.AddIndent();

                // emit contents and initialization of globals
                NameScope localScope = new NameScope(nameScope);
                // A child scope keeps temporary names local to the init function.
                consts.EmitInitialization(localScope, src);

                // emit queue init
                foreach (GlobalQueue q in globalQueues)
                    q.EmitInitialization(localScope, src);

                src.RemoveIndent();
                src.AppendCodeLine(CodeClass.Structuring, "}");
            }

            // emit all the macrofilter functions' state function definitions
            foreach (FunctionNode fn in functions)
                fn.EmitStateFunctionDefinitions(src);

            // emit all the macrofilter functions
            foreach (FunctionNode fn in functions)
                fn.EmitDefinition(src);

            // if main module, emit main init definition
            if (IsMainModule)
                EmitMainInitDefinition(src);

            src.AppendNamespaceEnd(Parent.CodeNamespace);

            return new FileItem(codeFileName + ".cpp", src.GetSource());
        }
    }

    /// <summary>
    /// Object representing header include directive combined with flags.
    /// </summary>
    internal sealed class IncludeHeader
    {
        public string FileName;
        public bool IsPublic;
    }
}
