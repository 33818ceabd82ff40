using WelreVio.Program;
using System;
using System.Collections.Generic;
using System.Text;

namespace WelreVio.CodeGeneration
{
    /// <summary>
    /// Root node of generated code tree.
    /// </summary>
    internal class RootNode : StructureNode
    {
        private readonly List<ModuleNode> modules = new List<ModuleNode>();
        private readonly CodeGenSettings settings;
        private readonly NameScope namesScope;
        private ModuleNode mainModule;
        private string[] codeNamespace;
        private readonly List<FileItem> resourceFiles = new List<FileItem>();

        public const string MainInitFunctionName = "Init";


        public RootNode(CodeGenSettings settings) :
            base(null)
        {
            // A copy of the settings is stored, so later changes to the caller's object do not
            // reach this tree.
            this.settings = settings.Clone();
            namesScope = new NameScope();
            // Reserving "Init" up front keeps generated names from colliding with the main init
            // function.
            namesScope.ReserveName(MainInitFunctionName);
            codeNamespace = CreateNamespaceStructure(settings.CodeNamespace);
        }


        /// <summary>
        /// Access to code generation settings.
        /// </summary>
        public CodeGenSettings Settings
        {
            get
            {
                return settings;
            }
        }


        /// <summary>
        /// Namespace required in generated code.
        /// </summary>
        public string[] CodeNamespace
        {
            get
            {
                return codeNamespace;
            }
        }


        /// <summary>
        /// Full namespace prefix required in generated code.
        /// </summary>
        public string FullNamespacePrefix
        {
            get
            {
                return CreateFullNamespacePrefix(codeNamespace);
            }
        }


        /// <summary>
        /// List of modules generated in this tree.
        /// </summary>
        public IList<ModuleNode> Modules
        {
            get
            {
                return modules.AsReadOnly();
            }
        }


        /// <summary>
        /// Main module of the application.
        /// </summary>
        public ModuleNode MainModule
        {
            get
            {
                return mainModule;
            }
        }


        /// <summary>
        /// Files from the module folder to be also copied to the generated code folder.
        /// </summary>
        public List<FileItem> ResourceFiles
        {
            get
            {
                return resourceFiles;
            }
        }


        /// <summary>
        /// Adds module and subsequent macrofilters to the code gen tree.
        /// </summary>
        public ModuleNode AddModule(ProgramModule module, bool asMain = false)
        {
            if (module == null)
            {
                throw new ArgumentException();
            }

            // Each program module may be added only once; modules are compared by reference.
            if (modules.Exists(item => { return item.Module == module; }))
            {
                throw new ArgumentException("Specified module is already added to root node.");
            }

            ModuleNode moduleNode = new ModuleNode(module, this, namesScope);
            modules.Add(moduleNode);

            // The first module added becomes main by default; a later call with asMain replaces
            // it.
            if (mainModule == null || asMain)
            {
                mainModule = moduleNode;
            }

            return moduleNode;
        }


        /// <summary>
        /// Find subnode related to the specified program module.
        /// Will return null if no such module is added.
        /// </summary>
        public ModuleNode FindModule(ProgramModule module)
        {
            return modules.Find(
                delegate (ModuleNode node) { return node.Module == module; });
        }


        /// <summary>
        /// Converts information about global variables in all modules to <see cref="VariableDefinition"/> nodes.
        /// </summary>
        public void ProcessGlobalParameters()
        {
            // Global parameters of every module are generated before any module's connections
            // state, since a module's connections may refer to globals defined in another module.
            foreach (ModuleNode moduleNode in modules)
            {
                moduleNode.GenerateGlobalParameters();
            }

            foreach (ModuleNode moduleNode in modules)
            {
                moduleNode.GenerateModuleConnectionsState();
            }
        }


        public void GenerateAllPublicFunctions()
        {
            foreach (ModuleNode moduleNode in modules)
            {
                moduleNode.GeneratePublicFunctions();
            }
        }


        /// <summary>
        /// Generates actual names in resulting code for all nodes in in all modules.
        /// </summary>
        public void ProcessNames()
        {
            foreach (ModuleNode moduleNode in modules)
            {
                moduleNode.ProcessNames();
            }
        }


        /// <summary>
        /// Processes CodeNamespace string into array.
        /// </summary>
        private static string[] CreateNamespaceStructure(string fullName)
        {
            // An empty or whitespace namespace gives null, which FullNamespacePrefix turns into an
            // empty prefix.
            if (string.IsNullOrWhiteSpace(fullName))
            {
                return null;
            }

            // Splitting on single colons with empty entries dropped means "A::B" gives ["A","B"],
            // and so does "A:B".
            string[] names = fullName.Trim().Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0)
            {
                return null;
            }

            // Shorten; remove leading and tailing spaces:
            for (int i = 0; i < names.Length; i++)
            {
                string item = names[i].Trim();

                bool correctName = (item != string.Empty);
                for (int ch = 0; ch < item.Length; ch++)
                {
                    // Valid characters are letters, underscore and digits in the middle of the string.
                    if (!char.IsLetter(item, ch) && item[ch] != '_')
                    {
                        // A digit is allowed anywhere except in the first position, so "ns2" is
                        // accepted and "2ns" is rejected.
                        if (ch <= 0 || !char.IsDigit(item, ch))
                        {
                            correctName = false;
                            break;
                        }
                    }
                }

                if (!correctName)
                {
                    throw new CodeGenException("Requested namespace with invalid syntax.");
                }

                // Names found in NameScope.ReservedNamespaces are rejected outright.
                int index = Array.IndexOf(NameScope.ReservedNamespaces, item);
                if (index >= 0)
                {
                    throw new CodeGenException(string.Format("Use of namespace name \"{0}\" is reserved.", item));
                }

                names[i] = item;
            }

            return names;
        }


        /// <summary>
        /// Creates "Namespace1::Namespace2::" prefix string from names.
        /// </summary>
        private static string CreateFullNamespacePrefix(string[] codeNamespace)
        {
            if (codeNamespace == null || codeNamespace.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder prefix = new StringBuilder();
            for (int i = 0; i < codeNamespace.Length; i++)
            {
                prefix.Append(codeNamespace[i]);
                // Every name is followed by "::", so ["A","B"] gives "A::B::", ready to go in
                // front of an identifier.
                prefix.Append("::");
            }

            return prefix.ToString();
        }


        /// <summary>
        /// Emits step functions C++ code.
        /// </summary>
        public IList<FileItem> Emit()
        {
            List<FileItem> files = new List<FileItem>();

            // Each module contributes its header and then its body, in the order the modules were
            // added.
            foreach (ModuleNode moduleNode in modules)
            {
                files.Add(moduleNode.EmitModuleHeader());
                files.Add(moduleNode.EmitModuleBody());
            }

            // Resource files are added last, after all generated module files.
            files.AddRange(resourceFiles);

            return files;
        }
    }
}
