using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreVio.Program.Problems;
using WelreVio.Repository;

namespace WelreVio.Program
{
    /// <summary>
    /// The whole program: its modules (the main module first) with their macrofilters, global
    /// parameters and queues, the start macrofilter, the filter repository it is built from and the
    /// change service that reports and records its edits.
    /// </summary>
    public class ProgramModel : IDescribedItem
    {
        public const string MainMacrofilterName = "Main";

        private readonly List<ProgramModule> modules = new List<ProgramModule>();
        private readonly List<GlobalParameterBase> externals = new List<GlobalParameterBase>();
        private Macrofilter startMacrofilter;

        /// <summary>
        /// A program with a main module holding the macrofilter "Main", which is also the start macrofilter.
        /// </summary>
        public ProgramModel(IRepository repository)
            : this(repository, false)
        {
            MainModule = new ProgramModule(this, null, null);
            modules.Add(MainModule);
            var main = new Macrofilter(MainMacrofilterName, MainModule);
            AddMacrofilter(main);
            startMacrofilter = main;
        }

        private ProgramModel(IRepository repository, bool isClone)
        {
            Repository = repository;
            IsClonedModel = isClone;
            ChangeService = new ProgramChangeService(this);
            ConversionsProvider = new DataTypeConversionsProvider();
            ConnectionAnalyser = new ConnectionAnalayser(ConversionsProvider);
            if (repository != null)
                ConversionsProvider.ReloadConversions(repository);
        }

        public IRepository Repository { get; }

        public string Name => "Program";

        public string ItemType => "Program";

        public string ShortLocationDescription => Name;

        public string FullLocationDescription => Name;

        ProgramModel IDescribedItem.ParentProgram => this;

        public ProgramChangeService ChangeService { get; }

        public ConnectionAnalayser ConnectionAnalyser { get; }

        public DataTypeConversionsProvider ConversionsProvider { get; }

        /// <summary>
        /// A deep copy made for code generation or analysis; it keeps no undo history.
        /// </summary>
        public bool IsClonedModel { get; }

        public ProgramModule MainModule { get; private set; }

        public IEnumerable<ProgramModule> Modules => modules.Where(m => m != MainModule);

        public IEnumerable<ProgramModule> ModulesWithMain => modules;

        public Macrofilter Main => MainModule?.Macrofilters.FirstOrDefault(m => m.Name == MainMacrofilterName);

        public Macrofilter StartMacrofilter => startMacrofilter ?? Main;

        public IEnumerable<Macrofilter> Macrofilters => MainModule?.Macrofilters ?? Enumerable.Empty<Macrofilter>();

        public IEnumerable<Macrofilter> AllMacrofilters => modules.SelectMany(m => m.Macrofilters);

        /// <summary>
        /// Global parameters and queues of all modules.
        /// </summary>
        public IEnumerable<GlobalParameterBase> Externals => externals;

        public IEnumerable<GlobalParameterPort> AllGlobalParameters => externals.OfType<GlobalParameterPort>();

        public IEnumerable<QueuePort> AllQueues => externals.OfType<QueuePort>();

        public ProgramModule FindModuleByPath(string path) => modules.FirstOrDefault(m => string.Equals(m.Path, path, StringComparison.OrdinalIgnoreCase));

        public ProgramModule FindModule(string name) => modules.FirstOrDefault(m => m.Name == name);

        public Macrofilter FindMacrofilter(string name) => AllMacrofilters.FirstOrDefault(m => m.Name == name);

        public MacrofilterVariant FindMacrofilterVariant(string macrofilterName, string variantName) =>
            FindMacrofilter(macrofilterName)?.Variants.FirstOrDefault(v => v.Name == variantName);

        public GlobalParameterBase FindExternal(string identifier) => externals.FirstOrDefault(e => e.Identifier == identifier);

        public QueuePort FindQueue(string name) => AllQueues.FirstOrDefault(q => q.Name == name);

        public GlobalParameterPort FindGlobalParameter(string name) => AllGlobalParameters.FirstOrDefault(p => p.Name == name);

        public bool IsMacroNameUnique(string name) => FindMacrofilter(name) == null;

        /// <summary>
        /// <paramref name="name"/> with the first number from 2 on that makes it unique ("Name2", "Name3", ...).
        /// </summary>
        public string GetNewUniqueMacroName(string name)
        {
            if (IsMacroNameUnique(name)) return name;
            int counter = 2;
            while (!IsMacroNameUnique(name + counter)) counter++;
            return name + counter;
        }

        public void AddModule(ProgramModule module)
        {
            if (modules.Contains(module)) return;
            modules.Add(module);
            ChangeService.OnProgramModuleAdded(module);
        }

        internal void RemoveModule(ProgramModule module)
        {
            if (module.IsMain || !modules.Contains(module)) return;
            ChangeService.OnBeforeProgramModuleRemoved(module);
            foreach (var macro in module.Macrofilters.ToList())
                RemoveMacrofilter(macro);
            foreach (var external in externals.Where(e => e.ParentModule == module).ToList())
                RemoveExternal(external);
            modules.Remove(module);
            ChangeService.OnProgramModuleRemoved(module);
        }

        public void AddMacrofilter(Macrofilter macro)
        {
            if (macro.ParentModule.InternalMacrofilters.Contains(macro)) return;
            macro.ParentModule.InternalMacrofilters.Add(macro);
            ChangeService.OnMacrofilterAdded(macro);
        }

        public bool RemoveMacrofilter(Macrofilter macro)
        {
            if (macro == Main || !macro.ParentModule.InternalMacrofilters.Contains(macro))
                return false;
            ChangeService.OnBeforeMacrofilterRemoved(macro);
            macro.ParentModule.InternalMacrofilters.Remove(macro);
            if (startMacrofilter == macro)
                startMacrofilter = Main;
            ChangeService.OnMacrofilterRemoved(macro);
            return true;
        }

        public void SetStartMacrofilter(Macrofilter macro)
        {
            if (macro == startMacrofilter) return;
            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new StartMacrofilterChangeUndoAction(StartMacrofilter, macro));
            startMacrofilter = macro;
            ChangeService.OnStartMacrofilterChanged(macro);
        }

        public void AddExternal(GlobalParameterBase external)
        {
            if (externals.Contains(external)) return;
            externals.Add(external);
            if (external is QueuePort queue)
                ChangeService.OnQueueAdded(queue);
            else if (external is GlobalParameterPort parameter)
                ChangeService.OnGlobalParameterAdded(parameter);
        }

        public void RemoveExternal(GlobalParameterBase external) => RemoveExternal(external, true);

        /// <summary>
        /// Takes a global parameter or queue out of the program; <paramref name="disconnect"/> removes its connections first.
        /// </summary>
        public void RemoveExternal(GlobalParameterBase external, bool disconnect)
        {
            if (!externals.Contains(external)) return;
            if (external is QueuePort queue)
                ChangeService.OnBeforeQueueRemoved(queue);
            else if (external is GlobalParameterPort parameter)
                ChangeService.OnBeforeGlobalParameterRemoved(parameter);
            if (disconnect)
                foreach (var connection in external.Connections.ToList())
                    connection.Remove();
            externals.Remove(external);
        }

        public void MoveModuleUserType(ModuleUserType type, ProgramModule module)
        {
            type.ModuleName = module.Name;
            ChangeService.OnModuleUserTypeAdded(type);
        }

        /// <summary>
        /// Connects an output to an input; null where they cannot be connected.
        /// </summary>
        public Connection ConnectPorts(OutputPort output, InputPort input)
        {
            if (!CanConnectPorts(output, input))
                return null;
            return Connection.MakeConnection(output, input, this);
        }

        public bool CanConnectPorts(Port output, InputPort input) =>
            output is OutputPort && input != null && output.ParentProgram == this && input.ParentProgram == this && output.CanConnectWith(input, out _);

        /// <summary>
        /// Refreshes the instances of <paramref name="macro"/> in every macrofilter after its interface changed.
        /// </summary>
        internal void SyncToMacroModification(Macrofilter macro)
        {
            foreach (var other in AllMacrofilters.ToList())
                if (other.SyncToMacroModification(macro))
                    ChangeService.AddAffectedMacro(other);
        }

        internal void NotifyChangeOfMacroInstances(Macrofilter macro) => ChangeService.AddAffectedMacro(macro);

        /// <summary>
        /// Marks each global parameter as written where some instance writes it.
        /// </summary>
        public void UpdateAllGlobalParametersWriteState()
        {
            var writers = AllMacrofilters.SelectMany(m => m.EnumerateInstances(false)).Select(i => i.FilterType).OfType<GlobalParameterAccessRepoItem>().Where(a => a.IsWrite).SelectMany(a => a.Parameters).ToList();
            foreach (var parameter in AllGlobalParameters)
                parameter.HasWrites = writers.Contains(parameter);
        }

        public void UpdateMacrofilterInstancesId()
        {
            foreach (var macro in AllMacrofilters)
                macro.ResetInstancesId();
            foreach (var macro in AllMacrofilters)
                foreach (var instance in macro.Instances)
                    instance.CalculateInstanceId();
        }

        public void CheckAllMacrofilterInstancesConsistency()
        {
            foreach (var macro in AllMacrofilters)
                macro.CheckMacrofilterInstancesConsistency();
        }

        /// <summary>
        /// Problems of the whole program at the given levels: of each macrofilter, its ports, variants, instances and connections, and of the user types.
        /// </summary>
        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels) =>
            AllMacrofilters.SelectMany(m => m.GetIssues(levels)).Concat(UserTypeRepository.GetUserTypeIssues(ProblemFiltrationOptions.None)).ToList();

        /// <summary>
        /// Gives a hash name to each input value that holds blob data, to be written to a file of its own.
        /// </summary>
        public void GenerateHashes(string filename)
        {
            var hashes = new List<string>();
            foreach (var macro in AllMacrofilters)
                macro.GenerateHashes(hashes, filename);
        }

        /// <summary>
        /// A copy of the program with its own modules, macrofilters, externals and connections.
        /// </summary>
        public ProgramModel CreateModelDeepCopy()
        {
            var copy = new ProgramModel(Repository, true);
            var moduleMap = new Dictionary<ProgramModule, ProgramModule>();
            foreach (var module in modules)
            {
                var clonedModule = module.CloneEmpty(copy);
                moduleMap[module] = clonedModule;
                copy.modules.Add(clonedModule);
                if (module == MainModule)
                    copy.MainModule = clonedModule;
            }
            foreach (var external in externals)
                copy.externals.Add(external.CloneDeep(moduleMap[external.ParentModule]));
            var clones = new List<Macrofilter>();
            foreach (var macro in AllMacrofilters)
            {
                var clone = macro.CloneDeep(moduleMap[macro.ParentModule]);
                moduleMap[macro.ParentModule].InternalMacrofilters.Add(clone);
            }
            copy.startMacrofilter = startMacrofilter == null ? null : copy.FindMacrofilter(startMacrofilter.Name);
            return copy;
        }

        /// <summary>
        /// A port name made from a label or another port's name: without an "in"/"out"/"reg" prefix
        /// where <paramref name="stripPrefix"/> is set, letters and digits only, capitalized, with
        /// "Array" after it for an array.
        /// </summary>
        public static string CreatePortName(string rawName, bool isArray, bool stripPrefix)
        {
            var name = rawName ?? string.Empty;
            if (stripPrefix)
                foreach (var prefix in new[] { "out", "in", "reg", "diag" })
                    if (name.Length > prefix.Length && name.StartsWith(prefix) && char.IsUpper(name[prefix.Length]))
                    {
                        name = name.Substring(prefix.Length);
                        break;
                    }
            var builder = new StringBuilder();
            foreach (var c in name)
                if (char.IsLetterOrDigit(c) || c == '_')
                    builder.Append(builder.Length == 0 ? char.ToUpperInvariant(c) : c);
            if (builder.Length == 0)
                builder.Append("Value");
            if (isArray && !builder.ToString().EndsWith("Array"))
                builder.Append("Array");
            return builder.ToString();
        }
    }

    /// <summary>
    /// A module of the program: the main program file or a module file (".avlib") with its macrofilters.
    /// </summary>
    public class ProgramModule
    {
        internal readonly List<Macrofilter> InternalMacrofilters = new List<Macrofilter>();
        private string path;

        public ProgramModule(ProgramModel program, string path, string lastFullPath)
        {
            ParentProgram = program;
            this.path = path;
            LastFullPath = lastFullPath;
        }

        public ProgramModule(ProgramModel program, string path, string lastFullPath, bool excludeFromExecutable, bool excludeFromGeneratedCode, string passwordHash)
            : this(program, path, lastFullPath)
        {
            ExcludeFromExecutable = excludeFromExecutable;
            ExcludeFromGeneratedCode = excludeFromGeneratedCode;
            PasswordHash = passwordHash;
        }

        public ProgramModel ParentProgram { get; }

        public ProgramChangeService ChangeService => ParentProgram?.ChangeService;

        /// <summary>
        /// The module's file path relative to the program; empty for the main module.
        /// </summary>
        public string Path => path;

        public string LastFullPath { get; set; }

        public string Name => string.IsNullOrEmpty(path) ? string.Empty : System.IO.Path.GetFileNameWithoutExtension(path);

        public bool IsMain => ParentProgram?.MainModule == this;

        public IEnumerable<Macrofilter> Macrofilters => InternalMacrofilters;

        public IEnumerable<GlobalParameterBase> Externals => ParentProgram?.Externals.Where(e => e.ParentModule == this) ?? Enumerable.Empty<GlobalParameterBase>();

        public bool ExcludeFromExecutable { get; set; }

        public bool ExcludeFromGeneratedCode { get; set; }

        /// <summary>
        /// Hash of the password that protects the module; a protected module is encrypted in its file.
        /// </summary>
        public string PasswordHash { get; set; }

        public bool IsEncrypted => !string.IsNullOrEmpty(PasswordHash);

        /// <summary>
        /// A protected module whose password has not been given: its private contents cannot be seen or edited.
        /// </summary>
        public bool IsLocked { get; set; }

        public void SetPath(string newPath)
        {
            path = newPath;
            ChangeService?.OnProgramModuleChanged(this);
        }

        public void Remove() => ParentProgram?.RemoveModule(this);

        internal ProgramModule CloneEmpty(ProgramModel program) =>
            new ProgramModule(program, path, LastFullPath, ExcludeFromExecutable, ExcludeFromGeneratedCode, PasswordHash) { IsLocked = IsLocked };

        public override string ToString() => IsMain ? "(main)" : Name;
    }
}
