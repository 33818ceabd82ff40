using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program.Problems;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    /// <summary>
    /// A port of the program model: where data leaves (OutputPort) or enters (InputPort) a block; connections join them.
    /// </summary>
    public abstract class Port
    {
        protected readonly List<Connection> connections = new List<Connection>();

        protected Port() { }

        protected Port(Port stencil) { }

        public abstract string Name { get; }

        public virtual PortPropertyName Property => new PortPropertyName(Name);

        public virtual string Identifier { get; set; }

        public abstract PinDataType DataType { get; }

        public virtual string Tip => string.Empty;

        public virtual string ItemType => "Port";

        public virtual string ShortLocationDescription => Name;

        public virtual string FullLocationDescription => ParentMacro != null ? ParentMacro.Name + "." + Name : Name;

        public virtual IDescribedItem ParentDescription => null;

        public abstract Macrofilter ParentMacro { get; }

        public abstract ProgramModule ParentModule { get; }

        public abstract MacrofilterVariant ParentMacroVariant { get; }

        public abstract MacrofilterVariantSection ParentMacroSection { get; }

        public abstract ProgramModel ParentProgram { get; }

        protected virtual ProgramChangeService ChangeService => ParentMacro?.ChangeService;

        public virtual bool IsValid => true;

        public virtual bool IsDiagnostic => false;

        public virtual bool HasStaticValue => false;

        public IList<Connection> Connections => connections.AsReadOnly();

        public bool IsConnected => connections.Count > 0;

        /// <summary>
        /// The kind of section the port's block stands in; null for ports outside sections (global parameters, macrofilter ports).
        /// </summary>
        public MacrofilterVariantSectionType? ParentSectionType => ParentMacroSection?.SectionType;

        public virtual string GetDisplayableName() => Name;

        /// <summary>
        /// Removes all connections of the port.
        /// </summary>
        public void DisconnectAll()
        {
            foreach (var connection in connections.ToList())
                connection.Remove();
        }

        public virtual IProgramProblem GetProblemDescription() => new InvalidPortDescription(this);

        public virtual bool HasIssues(ProgramProblemLevelCollection levels) => GetIssues(levels).Any();

        public virtual IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
        {
            if (levels.Contains(ProgramProblemLevel.Error) && !IsValid)
                yield return GetProblemDescription();
        }

        public virtual IUndoPortLocator CreatePortLocator() => null;

        public virtual PortStreamRef LockDataStream(int instanceId, int timeout) => null;

        public abstract Port FindSibling(ProgramModel clonedModel);

        /// <summary>
        /// Whether a connection between this port and <paramref name="other"/> (on the other side) is allowed.
        /// </summary>
        public bool CanConnectWith(Port other, out string errorMessage)
        {
            var output = this as OutputPort ?? other as OutputPort;
            var input = this as InputPort ?? other as InputPort;
            if (output == null || input == null || (Port)output == input)
            {
                errorMessage = "An output can be connected only to an input.";
                return false;
            }
            return output.CheckConnection(input, out errorMessage) && input.CheckConnection(output, out errorMessage);
        }

        internal void AttachConnection(Connection connection)
        {
            connections.Add(connection);
            OnConnectionAdded(connection);
        }

        internal void DetachConnection(Connection connection)
        {
            if (connections.Remove(connection))
                OnConnectionRemoved(connection);
        }

        protected virtual void OnConnectionAdded(Connection con) { }

        protected virtual void OnConnectionRemoved(Connection con) { }

        protected virtual void OnBeforePortRemoved() { }

        public void BeforePortRemoved()
        {
            ChangeService?.OnBeforePortRemoved(this);
            OnBeforePortRemoved();
            foreach (var con in connections.ToList())
                con.Remove();
        }

        public override string ToString() => FullLocationDescription;
    }

    /// <summary>
    /// A port that takes data; at most one connection ends in it.
    /// </summary>
    public abstract class InputPort : Port
    {
        protected InputPort() { }

        protected InputPort(InputPort stencil) : base(stencil) { }

        public Connection Connection => connections.FirstOrDefault();

        public OutputPort Source => Connection?.SourcePort;

        protected internal virtual ConnectionMode ConnectionMode => ConnectionMode.Normal;

        internal bool CheckConnection(OutputPort output, out string errorMessage) => CheckConnectionWith(output, output.DataType, DataType, out errorMessage);

        protected virtual bool CheckConnectionWith(OutputPort output, PinDataType outputDataType, PinDataType inputDataType, out string errorMessage)
        {
            var analyser = ParentProgram?.ConnectionAnalyser;
            if (analyser != null && !analyser.GetConnectionMode(outputDataType, inputDataType).IsValid)
            {
                errorMessage = analyser.GetConnectionErrorMessage(outputDataType, inputDataType);
                return false;
            }
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Removes the connection that ends here, if any.
        /// </summary>
        public void Disconnect() => Connection?.Remove();

        internal void NotifySourceChanged() => OnConnectedSourceChanged();

        internal void NotifySourceDiagnosticModeChanged() => OnConnectedSourceDiagnosticModeChanged();

        internal void NotifySourceConnectionModeChanged() => OnConnectedSourceConnectionModeChanged();

        internal void NotifySourceLabelChanged() => OnConnectedSourceLabelChanged();

        protected virtual void OnConnectedSourceLabelChanged() { }

        protected virtual void OnConnectedSourceChanged() { }

        protected virtual void OnConnectedSourceDiagnosticModeChanged() { }

        protected virtual void OnConnectedSourceConnectionModeChanged() { }
    }

    /// <summary>
    /// A port that gives data to any number of connections.
    /// </summary>
    public abstract class OutputPort : Port
    {
        protected OutputPort() { }

        protected OutputPort(OutputPort stencil) : base(stencil) { }

        public IEnumerable<InputPort> Destinations => connections.Select(c => c.DestinationPort);

        protected internal virtual ConnectionMode ImposedConnectionMode => ConnectionMode.Normal;

        public virtual bool IsParentInDiagnosticMode => false;

        public virtual bool IsParentDisabled => false;

        public virtual bool IsParentOnlineOnly => false;

        public virtual bool IsParentOfflineOnly => false;

        public virtual bool IsParentUnready => false;

        public virtual bool IsOnlineOnly => false;

        public virtual bool IsOfflineOnly => false;

        internal bool CheckConnection(InputPort input, out string errorMessage) => CheckConnectionWith(input, out errorMessage);

        protected virtual bool CheckConnectionWith(InputPort input, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public void DisconnectConnections(IEnumerable<Connection> toRemove)
        {
            foreach (var connection in toRemove.ToList())
                connection.Remove();
        }

        /// <summary>
        /// Tells the connected inputs that this output's data source label changed.
        /// </summary>
        protected void NotifyLabelChanged()
        {
            foreach (var input in Destinations.ToList())
                input.NotifySourceLabelChanged();
        }

        /// <summary>
        /// Reports a change of this output's type and checks its connections again.
        /// </summary>
        protected void NotifyTypeChange()
        {
            ChangeService?.OnPortTypeChanged(this);
            foreach (var connection in connections.ToList())
                connection.Resync();
        }

        /// <summary>
        /// Tells the connected inputs that this output's diagnostic mode changed.
        /// </summary>
        public void NotifyDiagnosticModeChange()
        {
            foreach (var input in Destinations.ToList())
                input.NotifySourceDiagnosticModeChanged();
        }

        /// <summary>
        /// Tells the connected inputs that this output's connection mode changed.
        /// </summary>
        public void NotifyConnectionModeChanged()
        {
            foreach (var input in Destinations.ToList())
                input.NotifySourceConnectionModeChanged();
        }
    }

    /// <summary>
    /// A connection from an output to an input; broken when the types or modes no longer fit.
    /// </summary>
    public class Connection
    {
        private Connection(OutputPort source, InputPort destination, ProgramModel program, bool isInternal)
        {
            SourcePort = source;
            DestinationPort = destination;
            ParentProgram = program;
            IsInternal = isInternal;
        }

        public OutputPort SourcePort { get; }

        public InputPort DestinationPort { get; }

        public ProgramModel ParentProgram { get; }

        /// <summary>
        /// An internal connection is made by the program itself (e.g. inside a converted macrofilter) and gets no undo action.
        /// </summary>
        public bool IsInternal { get; }

        public bool IsPartOfProgram { get; private set; }

        public bool IsBroken { get; private set; }

        public string BrokenReason { get; private set; } = string.Empty;

        public bool IsUsingLabel { get; private set; }

        public bool IsValid => !IsBroken && SourcePort.IsValid && DestinationPort.IsValid;

        public string Name => SourcePort.Name + " -> " + DestinationPort.Name;

        public ConnectionMode Mode => DestinationPort.ConnectionMode;

        public string FullLocationDescription => SourcePort.FullLocationDescription + " -> " + DestinationPort.FullLocationDescription;

        public string ShortLocationDescription => SourcePort.ShortLocationDescription + " -> " + DestinationPort.ShortLocationDescription;

        /// <summary>
        /// The same connection in a deep copy of the program.
        /// </summary>
        public Connection FindSibling(ProgramModel clonedModel) =>
            (DestinationPort.FindSibling(clonedModel) as InputPort)?.Connection;

        /// <summary>
        /// The start port that <paramref name="input"/> takes the value of <paramref name="variant"/> from: the fork without its
        /// nillability in the variants that drop it.
        /// </summary>
        public static VariantStartPort FindOutputVariant(VariantStartPort variant, InputPort input) =>
            variant.Parent.IsFork && input.ParentMacroVariant != null && input.ParentMacroVariant.CanDropForkNillability ? variant.Parent.PortWithDroppedNullability : variant;

        /// <summary>
        /// Removes the connection without recording it for undo (the caller records the whole change).
        /// </summary>
        public void InternalRemove()
        {
            if (!IsPartOfProgram) return;
            IsPartOfProgram = false;
            SourcePort.DetachConnection(this);
            DestinationPort.DetachConnection(this);
        }

        /// <summary>
        /// Connects the ports, replacing the input's former connection; records the change for undo.
        /// </summary>
        public static Connection MakeConnection(OutputPort source, InputPort destination, ProgramModel program) => Connect(source, destination, program, false);

        /// <summary>
        /// Connects the ports as the program's own connection, with no undo action.
        /// </summary>
        public static Connection InternalConnectPorts(OutputPort source, InputPort destination, ProgramModel program) => Connect(source, destination, program, true);

        /// <summary>
        /// Repeats <paramref name="stencil"/> between the given ports of a cloned model.
        /// </summary>
        public static Connection CloneConnection(Connection stencil, OutputPort source, InputPort destination, ProgramModel program)
        {
            var connection = Connect(source, destination, program, stencil.IsInternal);
            connection.IsUsingLabel = stencil.IsUsingLabel;
            return connection;
        }

        private static Connection Connect(OutputPort source, InputPort destination, ProgramModel program, bool isInternal)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (destination == null) throw new ArgumentNullException(nameof(destination));
            destination.Connection?.Remove();
            var connection = new Connection(source, destination, program, isInternal);
            source.AttachConnection(connection);
            destination.AttachConnection(connection);
            connection.IsPartOfProgram = true;
            program?.ChangeService?.OnConnectionAdded(connection);
            connection.Resync();
            return connection;
        }

        /// <summary>
        /// Removes the connection from both ports.
        /// </summary>
        public void Remove()
        {
            if (!IsPartOfProgram) return;
            ParentProgram?.ChangeService?.OnBeforeConnectionRemoved(this);
            IsPartOfProgram = false;
            SourcePort.DetachConnection(this);
            DestinationPort.DetachConnection(this);
            ParentProgram?.ChangeService?.OnConnectionRemoved(SourcePort, DestinationPort);
        }

        /// <summary>
        /// Checks the connection again after a port changed.
        /// </summary>
        public void Resync()
        {
            string message;
            SetBroken(!SourcePort.CanConnectWith(DestinationPort, out message), message);
            DestinationPort.NotifySourceChanged();
        }

        public void SetBroken(bool broken, string reason)
        {
            IsBroken = broken;
            BrokenReason = broken ? reason ?? string.Empty : string.Empty;
        }

        public void UseLabel() => IsUsingLabel = true;

        public void RemoveLabel() => IsUsingLabel = false;

        public IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
        {
            if (levels.Contains(ProgramProblemLevel.Error) && IsBroken)
                yield return new InvalidConnectionDescription(this);
        }

        public override string ToString() => FullLocationDescription;
    }
}
