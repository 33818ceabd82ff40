using System;

// Enumerations of the program model, named by their users across 018.
namespace WelreVio.Repository
{
    public enum FilterType { Undefined, PureFunction, CoreFilter, IOFunction, LoopGenerator, IOLoopGenerator, LoopAccumulator, Other }

    public enum FilterKind { UnknownFilter, NativeFilter, MacroFilter, ExpressionsFilter, CommentBlock, QueueAccessBlock, ParameterAccessBlock, ChannelAccessBlock, Native = NativeFilter }

    public enum MacroAccess { Public, Private }

    public enum PortDefaultHiddenState { None, Visible, HiddenInMinimal, HiddenInCompact, Hidden }

    public enum PortVisibilityLevel { Any, Minimal, Compact, Full }

    [Flags]
    public enum AutoconnectHint { None = 0, Default = 1, RequireArray = 2, DisallowArray = 4, RequireOptional = 8, RequireConditional = 16, DisallowNil = 32 }

}

namespace WelreVio.Program
{
    public enum MacrofilterVariantSectionType { Initialize, Acquire, Process, Finalize }

    public enum ProgramProblemLevel { Info, Question, Warning, Error }

    public enum MacroUseType { Normal, WorkerTask, EventHandler }

    public enum MacroStructure { Simple, Step, VariantStep, Task }

    public enum GlobalParameterAccess { Normal, Public, Private }

    public enum SectionsVisibility { Autodetect, Visible, Disabled }

    public enum Nillability { None, Optional, Conditional }

    public enum PortKind { FilterInstanceInput, FilterInstanceOutput, FilterOutput, FormulaOutput, GlobalParameter, HMIOutput, Link, VariantStartPort, VariantEndPort }

    public enum PortConnectorType { Primary, Secondary }

    public enum QueueAccessKind { Push, Pop, Pop_Timeout, Peek, Peek_Timeout, Size, Flush }

    public enum AttachmentType { File, Link }

    [Flags]
    public enum ExecutionBreakPointLocation { None = 0, VariantFinalizeSection = 1 }

    [Flags]
    public enum PropertyFlags { None = 0, Persistent = 1, Hidden = 2, Immutable = 4, Final = 8 }

    [Flags]
    public enum OutputPropertyFamily { TypeFields = 1, Status = 2, Statistics = 4, Extension = 8, ArrayExtensions = 16, NilExtensions = 32, All = 63 }

    [Flags]
    public enum ConnectionFilterOptions { Highscored = 1, Diverse = 2, All = 3 }

    [Flags]
    public enum ProblemFiltrationOptions { None = 0, SkipIgnored = 1 }

    public enum AttributeType { ExplicitType, Hidden, HiddenPort, InternalPort, LimitedPort, LimitedPortArrayElement, Icon, InputHelp, OutputHelp, MacroHelp, RegisterHelp, InputOutdated, LabelDataSource, UseLabel, Channel, DataSet, SectionsVisible, MacroUseType, ReleaseMemory, ArraysConsistent }

    public enum ProgramElementType
    {
        None, Macrofilter, MacrofilterVariant, MacrofilterVariantSection, MacrofilterInput, MacrofilterInputs, MacrofilterOutput, MacrofilterOutputs,
        MacrofilterVariantInput, MacrofilterVariantOutput, MacrofilterRegister, AcquisitionRegister, ProcessingRegister, RegisterVariantStartPort, RegisterVariantEndPort,
        MacrofilterVariantStartPortProperty, MacrofilterVariantEndPortProperty, FilterInstance, FilterInstanceInput, FilterInstanceOutput, ExpressionRepoItem,
        ExpressionInstanceInput, ExpressionInstanceOutput, CommentBlock, GlobalParameter, LinkParameterPort, ParameterPortal, Queue, UserType, Port, ExternalInputs,
        DataConnectionSource, ConnectionsRoot, ConnectionLine, ConnectionArrow, ConnectionLabel, HmiInput, HmiOutput, HMIDesigner, WebHmiDesigner
    }
}

namespace WelreVio.Program.Autoconnect
{
    /// <summary>
    /// Reasons that make a connection candidate better; the first value is None (FactorExtensions skips it).
    /// </summary>
    [Flags]
    public enum AutoconnectionFactor
    {
        None = 0, SameType = 1, NoConversion = 2, BestTypeMatch = 4, SameSection = 8, AcquireSectionOutput = 16, NearestNeighbour = 32,
        PrimaryDirection = 64, SimilarName = 128, Unique = 256, YetUnused = 512, NoSingleton = 1024, UnhiddenProperty = 2048
    }
}

namespace WelreVio.CodeGeneration
{
    public enum GlobalVariableKind { GlobalConst, ConstData, GlobalParameter, SimpleRegister, ComplexRegister }

    public enum StatusProperyType { OwnStatus, PortStatus, OutputStatus, ElementStatus, ArrayElementStatus, ResolvedArrayElementStatus }

    public enum FunctionType { Undetermined, Normal, Function, StrictPureFuction, GeneralPureFunction, StatefoulFilter, IOFunction, LoopGenerator, LoopController, LoopBlock, OtherFunction }

    public enum ErrorHandlerType { AnyError, RuntimeError, DomainError, IOError, SystemError, LicenseError, AssertionError, CancellationError }
}

namespace WelreVio.Expressions
{
    /// <summary>
    /// Which changes of a block's ports a resynchronization may make.
    /// </summary>
    [Flags]
    public enum InterfaceChanges { AddInputs = 1, RemoveInputs = 2, ModifyInputs = 4, ModifyOutputs = 8, All = 15 }
}
