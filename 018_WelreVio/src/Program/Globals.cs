using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Repository;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    /// <summary>
    /// A global parameter: a named value of a module that filters read and write through access blocks.
    /// </summary>
    public class GlobalParameterPort : GlobalParameterBase
    {
        private PinDataType dataType;
        private Data defaultData;
        private GlobalParameterAccess access;

        public GlobalParameterPort(ProgramModule parentModule, string identifier, PinDataType dataType, Data defaultData, GlobalParameterAccess access = GlobalParameterAccess.Public)
            : base(parentModule, identifier)
        {
            this.dataType = dataType;
            this.defaultData = defaultData ?? (dataType.IsValid && !dataType.IsGeneric ? dataType.ToAmrType().NewData() : new Amr.Null());
            this.access = access;
        }

        protected GlobalParameterPort(GlobalParameterPort stencil, ProgramModule parentModule) : base(stencil, parentModule)
        {
            dataType = stencil.dataType;
            defaultData = stencil.defaultData.CloneDepth();
            access = stencil.access;
            HasWrites = stencil.HasWrites;
        }

        public override string Name => identifier;

        public override PinDataType DataType => dataType;

        public override Data DefaultData => defaultData.Clone();

        public override GlobalParameterAccess Access => access;

        public override string TooltipTitle => Name;

        public override string ItemType => "Global parameter";

        public override string FullLocationDescription => ParentModule.IsMain ? Name : ParentModule.Name + "." + Name;

        /// <summary>
        /// Whether some filter writes the parameter; one that is never written is a constant.
        /// </summary>
        public bool HasWrites { get; internal set; }

        public void SetDefaultData(Data data)
        {
            ChangeService.OnBeforeGlobalParameterDataChanged(this);
            defaultData = data?.CloneDepth() ?? dataType.ToAmrType().NewData();
            ChangeService.OnGlobalParameterDataChanged(this);
        }

        public override GlobalParameterBase CloneDeep(ProgramModule clonedParentModule) => new GlobalParameterPort(this, clonedParentModule);

        internal static GlobalParameterPort FromAmr(Struct data, ProgramModule module)
        {
            var port = data["Port"].asStruct();
            var type = new PinDataType(port["Type"].asString().Value);
            System.Enum.TryParse(data["Access"].asString().Value, true, out GlobalParameterAccess access);
            return new GlobalParameterPort(module, port["Name"].asString().Value, type, type.IsValid ? Amr.Type.CreateDataFromRValue(type.ToAmrType(), port["Default"].asStruct()) : null, access);
        }

        /// <summary>
        /// Adds a pasted parameter to <paramref name="module"/>, under a new name where the name is taken.
        /// </summary>
        public static GlobalParameterPort DeserializeFromClipboard(Struct data, ProgramModule module)
        {
            var pasted = FromAmr(data, module);
            if (module.ParentProgram.FindExternal(pasted.Name) != null)
                pasted.identifier = DataHelper.MakeUniqueIdentifier(pasted.Name, name => module.ParentProgram.FindExternal(name) != null);
            module.ParentProgram.AddExternal(pasted);
            return pasted;
        }
    }

    /// <summary>
    /// A global parameter that an instance still names but the program no longer holds; it keeps the connection until it is resolved.
    /// </summary>
    public class ZombieGlobalParameterPort : GlobalParameterPort
    {
        public ZombieGlobalParameterPort(ProgramModule parentModule, string identifier, PinDataType dataType)
            : base(parentModule, identifier, dataType, null, GlobalParameterAccess.Private) { }

        public override bool IsValid => false;
    }

    /// <summary>
    /// A queue of a module: filters push values into it and pop them from it, up to MaxQueueSize.
    /// </summary>
    public class QueuePort : GlobalParameterBase
    {
        private string name;
        private PinDataType dataType;
        private Data defaultData;
        private GlobalParameterAccess access;

        public QueuePort(ProgramModule parentModule, string name, PinDataType dataType, Data defaultData, int maxQueueSize, GlobalParameterAccess access = GlobalParameterAccess.Public)
            : base(parentModule, name)
        {
            this.name = name;
            this.dataType = dataType;
            this.defaultData = defaultData ?? new Amr.List(dataType.MakeArrayType().ToAmrType());
            MaxQueueSize = maxQueueSize;
            this.access = access;
        }

        private QueuePort(QueuePort stencil, ProgramModule parentModule) : base(stencil, parentModule)
        {
            name = stencil.name;
            dataType = stencil.dataType;
            defaultData = stencil.defaultData.CloneDepth();
            MaxQueueSize = stencil.MaxQueueSize;
            access = stencil.access;
        }

        public override string Name => name;

        public override string Identifier => name;

        public override PinDataType DataType => dataType;

        /// <summary>
        /// The values the queue holds when the program starts.
        /// </summary>
        public override Data DefaultData => defaultData;

        public override GlobalParameterAccess Access => access;

        public override string TooltipTitle => Name;

        public override string ItemType => "Queue";

        public override string FullLocationDescription => ParentModule.IsMain ? Name : ParentModule.Name + "." + Name;

        public int MaxQueueSize { get; private set; }

        public bool IsSimpleType => dataType.IsPlaneCoreType && !dataType.IsRanged;

        public void SetProperties(string newName, ProgramModule module, GlobalParameterAccess newAccess, PinDataType newType, Data newDefaultData, int newMaxQueueSize)
        {
            if (ChangeService.IsUndoEngineActive)
                ChangeService.UndoEngine.AddUndoAction(new QueueChangeUndoAction(this, newName));
            name = newName;
            identifier = newName;
            parentModule = module;
            access = newAccess;
            dataType = newType;
            defaultData = newDefaultData;
            MaxQueueSize = newMaxQueueSize;
            ChangeService.OnQueueChanged(this);
        }

        internal void InternalSetModule(ProgramModule module) => parentModule = module;

        public override GlobalParameterBase CloneDeep(ProgramModule clonedParentModule) => new QueuePort(this, clonedParentModule);

        internal override Struct ToAmr()
        {
            var result = base.ToAmr();
            if (result.HasField("MaxQueueSize"))
                result["MaxQueueSize"].asInt().Value = MaxQueueSize;
            return result;
        }

        internal static QueuePort FromAmr(ProgramModule module, Data description)
        {
            var data = description.asStruct();
            var port = data["Port"].asStruct();
            var type = new PinDataType(port["Type"].asString().Value);
            System.Enum.TryParse(data["Access"].asString().Value, true, out GlobalParameterAccess access);
            var size = data.HasField("MaxQueueSize") ? data["MaxQueueSize"].asInt().Value : 0;
            return new QueuePort(module, port["Name"].asString().Value, type, type.IsValid ? Amr.Type.CreateDataFromRValue(type.MakeArrayType().ToAmrType(), port["Default"].asStruct()) : null, size, access);
        }

        public static QueuePort DeserializeFromClipboard(Struct data, ProgramModule module)
        {
            var pasted = FromAmr(module, data);
            if (module.ParentProgram.FindExternal(pasted.Name) != null)
            {
                pasted.name = DataHelper.MakeUniqueIdentifier(pasted.Name, n => module.ParentProgram.FindExternal(n) != null);
                pasted.identifier = pasted.name;
            }
            module.ParentProgram.AddExternal(pasted);
            return pasted;
        }
    }

    public enum GlobalParameterAccessBlockKind { Read, Write }

    /// <summary>
    /// A block that reads (outputs) or writes (inputs) global parameters, one port per parameter.
    /// </summary>
    public class GlobalParameterAccessRepoItem : CustomFilterType
    {
        internal const string AmrTypeName = "GlobalParameterAccess";

        private readonly List<GlobalParameterReadOutput> outputs = new List<GlobalParameterReadOutput>();
        private readonly List<GlobalParameterWriteInput> inputs = new List<GlobalParameterWriteInput>();

        public GlobalParameterAccessRepoItem(GlobalParameterAccessBlockKind kind) { Kind = kind; }

        public GlobalParameterAccessBlockKind Kind { get; }

        public bool IsWrite => Kind == GlobalParameterAccessBlockKind.Write;

        public IEnumerable<GlobalParameterPort> Parameters => outputs.Select(o => o.Parameter).Concat(inputs.Select(i => i.Parameter));

        public override string Name => IsWrite ? "WriteParameter" : "ReadParameter";

        public override FilterKind FilterKind => FilterKind.ParameterAccessBlock;

        public override FilterType FilterType => IsWrite ? FilterType.IOFunction : FilterType.PureFunction;

        protected override IList<IRepoInput> InternalGetInputs() => inputs.Cast<IRepoInput>().ToList();

        protected override IList<IRepoOutput> InternalGetOutputs() => outputs.Cast<IRepoOutput>().ToList();

        public void AddOutput(GlobalParameterPort parameter)
        {
            outputs.Add(new GlobalParameterReadOutput(this, parameter));
            OnInputsChanged();
        }

        public void AddInput(GlobalParameterPort parameter)
        {
            inputs.Add(new GlobalParameterWriteInput(this, parameter));
            OnInputsChanged();
        }

        internal void RemovePort(IRepoPort port)
        {
            outputs.Remove(port as GlobalParameterReadOutput);
            inputs.Remove(port as GlobalParameterWriteInput);
            ResyncInstance();
        }

        /// <summary>
        /// Private parameters of other modules that the block would lose sight of in <paramref name="newModule"/>.
        /// </summary>
        public IEnumerable<GlobalParameterPort> FindMissingParametersOnModuleChange(ProgramModule newModule) =>
            Parameters.Where(p => p.Access == GlobalParameterAccess.Private && p.ParentModule != newModule).ToList();

        protected internal override void ChangeUserType(PinDataType oldType, PinDataType newType) => ResyncInstance();

        public override CustomFilterType Clone(FilterInstance newInstance)
        {
            var clone = new GlobalParameterAccessRepoItem(Kind);
            foreach (var output in outputs)
                clone.outputs.Add(new GlobalParameterReadOutput(clone, (newInstance?.ParentProgram?.FindExternal(output.Parameter.Identifier) as GlobalParameterPort) ?? output.Parameter));
            foreach (var input in inputs)
                clone.inputs.Add(new GlobalParameterWriteInput(clone, (newInstance?.ParentProgram?.FindExternal(input.Parameter.Identifier) as GlobalParameterPort) ?? input.Parameter));
            clone.SetParentInstance(newInstance, true);
            return clone;
        }

        public override Struct ToAmr()
        {
            var result = Amr.Type.Env.NewData(AmrTypeName).asStruct();
            result["Kind"].asString().Value = Kind.ToString();
            var names = result["Parameters"].asList();
            foreach (var parameter in Parameters)
                names.Add(new Amr.String(parameter.Identifier));
            return result;
        }

        public static GlobalParameterAccessRepoItem FromAmr(ProgramModule module, Struct description)
        {
            System.Enum.TryParse(description["Kind"].asString().Value, out GlobalParameterAccessBlockKind kind);
            var result = new GlobalParameterAccessRepoItem(kind);
            foreach (var name in description["Parameters"].asList())
                if (module.ParentProgram.FindExternal(name.ToString()) is GlobalParameterPort parameter)
                {
                    if (kind == GlobalParameterAccessBlockKind.Write)
                        result.inputs.Add(new GlobalParameterWriteInput(result, parameter));
                    else
                        result.outputs.Add(new GlobalParameterReadOutput(result, parameter));
                }
            return result;
        }
    }

    /// <summary>
    /// The output of a read block that gives one parameter's value.
    /// </summary>
    public class GlobalParameterReadOutput : IRepoOutput
    {
        private readonly GlobalParameterAccessRepoItem owner;

        public GlobalParameterReadOutput(GlobalParameterAccessRepoItem owner, GlobalParameterPort parameter)
        {
            this.owner = owner;
            Parameter = parameter;
        }

        public GlobalParameterPort Parameter { get; }

        public string Name => "out" + Parameter.Name;
        public string Tip => Parameter.TooltipTitle;
        public PinDataType Type => Parameter.DataType;
        public PortPropertyName Property => PortPropertyName.Empty;
        public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.None;
        public bool IsValid => Parameter.IsValid;
        public bool IsDiagnostic => false;
        public string[] PortsExpandedByDefault => new string[0];
        public string[] PersistentProperties => new string[0];
        public bool CanHideInResults => true;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Outputs.FirstOrDefault(o => o.Name == Name);

        /// <summary>
        /// Takes the output out of its block.
        /// </summary>
        public void Remove() => owner.RemovePort(this);
    }

    /// <summary>
    /// The input of a write block that sets one parameter.
    /// </summary>
    public class GlobalParameterWriteInput : IRepoInput
    {
        private readonly GlobalParameterAccessRepoItem owner;

        public GlobalParameterWriteInput(GlobalParameterAccessRepoItem owner, GlobalParameterPort parameter)
        {
            this.owner = owner;
            Parameter = parameter;
        }

        public GlobalParameterPort Parameter { get; }

        public string Name => "in" + Parameter.Name;
        public string Tip => Parameter.TooltipTitle;
        public PinDataType Type => Parameter.DataType;
        public PortPropertyName Property => PortPropertyName.Empty;
        public PortDefaultHiddenState DefaultHiddenState => PortDefaultHiddenState.None;
        public bool IsValid => Parameter.IsValid;
        public Data DefaultData => Parameter.DefaultData;
        public bool IsMandatory => false;
        public bool IsExpandedByDefault => false;
        public bool AllowedSingleton { get; set; }
        public bool RequiresConditionalData => false;
        public AutoconnectHint AutoconnectHint => AutoconnectHint.None;

        public IRepoPort GetCounterpartInOtherRepoItem(IRepoItem repoItem) => repoItem.Inputs.FirstOrDefault(i => i.Name == Name);
    }

    /// <summary>
    /// The value input of a push block: the queue's item type.
    /// </summary>
    class QueueAccessInput : QueueRepoInput
    {
        public QueueAccessInput(QueueAccessRepoItem item)
            : base("inValue", "Value to push", item.Queue.DataType, item.Queue.DataType.IsValid ? item.Queue.DataType.ToAmrType().NewData() : new Amr.Null()) { }
    }

    /// <summary>
    /// The value output of a read block: the queue's item type.
    /// </summary>
    class QueueAccessOutput : QueueRepoOutput
    {
        public QueueAccessOutput(QueueAccessRepoItem item) : base("outValue", "Value read from the queue", item.Queue.DataType) { }
    }

    /// <summary>
    /// The value output of a read block that waits: Nil when nothing came in time.
    /// </summary>
    class QueueAccessOutput_Timeout : QueueAccessOutput
    {
        public QueueAccessOutput_Timeout(QueueAccessRepoItem item) : base(item) { Type = item.Queue.DataType.MakeConditionalType(); }
    }
}

namespace WelreVio.Program
{
    /// <summary>
    /// A value linked from a data file (.avdata): a global parameter whose value is the file's content.
    /// </summary>
    public class LinkParameterPort : GlobalParameterBase
    {
        private readonly PinDataType dataType;

        public LinkParameterPort(ProgramModule parentModule, string path, PinDataType dataType) : base(parentModule)
        {
            Path = path;
            this.dataType = dataType;
        }

        private LinkParameterPort(LinkParameterPort stencil, ProgramModule parentModule) : base(stencil, parentModule)
        {
            Path = stencil.Path;
            dataType = stencil.dataType;
        }

        /// <summary>
        /// The data file, as the program names it.
        /// </summary>
        public string Path { get; }

        public override string Name => System.IO.Path.GetFileName(Path);

        public override PinDataType DataType => dataType;

        /// <summary>
        /// The file's value; Nil where it cannot be read here.
        /// </summary>
        public override Data DefaultData
        {
            get
            {
                try
                {
                    return DataHelper.LoadFromFile(Path, dataType.ToAmrType());
                }
                catch (Exception)
                {
                    return new Amr.Null();
                }
            }
        }

        public override GlobalParameterAccess Access => GlobalParameterAccess.Public;

        public override string TooltipTitle => Path;

        public override string ItemType => "Data file";

        public override string FullLocationDescription => Path;

        internal void SetModule(ProgramModule module) => parentModule = module;

        public override GlobalParameterBase CloneDeep(ProgramModule clonedParentModule) => new LinkParameterPort(this, clonedParentModule);
    }
}
