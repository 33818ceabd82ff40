/*
 * Models one input port of a filter instance inside a program model and keeps it consistent with
 * the repository input it was created from, its owning instance and its connection. ResyncPinType
 * adopts a changed repository input or type parameter. Connection events drive RefreshInputMode,
 * which computes the connection mode or marks the connection broken, while CheckAlignedInputsData
 * flags dependent inputs as outdated when an alignment base port changes. ToAmr and the attribute
 * methods persist the port, and LockDataStream supplies its value during execution. Edits go
 * through the shared ChangeService and its undo engine, and executor lookups only start after
 * PrepareForExecution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Expressions;
using WelreVio.ProgramAnalysis;
using WelreVio.Program.Problems;
using WelreVio.Repository;
using Amr;
using String = System.String;
using ZENLEVIO.Common;
using Type = Amr.Type;
using static ZENLEVIO.Common.Translator;


namespace WelreVio.Program
{
    /// <summary>
    /// An input port bound to its owning FilterInstance and to a repository input (pinType), which
    /// supplies the name, property, tip, default data and default hidden state. The port can also
    /// act as an attribute container and as an alignment base port for other inputs of the same
    /// native filter.
    /// </summary>
    public class FilterInstanceInput : AmrTypedInput, IFilterInstancePort, IPortAttributesContainer
    {
        /// <summary>
        /// Owning instance; every Parent* property, the location descriptions and the executor
        /// pointer are reached through it.
        /// </summary>
        private FilterInstance parent;
        /// <summary>
        /// Cached copy of the repository input's name. ResyncPinType compares it with the new name
        /// to detect a rename and overwrites it only at the end.
        /// </summary>
        private string name;
        /// <summary>
        /// Changed through the transactional IsHidden setter, by attribute parsing and by
        /// PerformAutomaticHide; ResyncPinType clears it when an expansion has to be undone.
        /// </summary>
        private bool isHidden;
        private bool isExpanded;
        /// <summary>
        /// Manual mark persisted as the ArraysConsistent attribute; it changes only through
        /// ArraysSynchronizedMarkedManually or when attributes are parsed.
        /// </summary>
        private bool isArraysSynchronizedMarkedManually;
        /// <summary>
        /// When set, removing the last connection asks the parent to remove this input, and
        /// CheckConnectionWith refuses to reconnect it while it is invalid. ResyncPinType clears it
        /// once the repository input is valid again.
        /// </summary>
        private bool dropWhenDisconnected;
        /// <summary>
        /// Non-null while this aligned input holds data that was set against an alignment value
        /// which has since changed. It drives the Warning problem and the InputOutdated attribute;
        /// its EditorAlignment is null when it was restored from that attribute.
        /// </summary>
        private OutdatedInputDataDetails outdatedInputDataDetails;

        /// <summary>
        /// Name of the Amr struct type that ToAmr looks up to build the serialized form of this
        /// input.
        /// </summary>
        public const string AmrTypeName = "InputArg";
        
        #region constructor

        /// <summary>
        /// The base class receives the parent's type parameter together with the repository input,
        /// so generic ports resolve their data type against the instance; attribute defaults are
        /// initialised last.
        /// </summary>
        public FilterInstanceInput(FilterInstance parent, IRepoInput pinType) : base(pinType, parent.TypeParam)
        {
            this.parent = parent;
            name = pinType.Name;
            InitAttributes();
        }

        /// <summary>
        /// Copy constructor used only by CloneDeep. It copies the per-port state, rebinds the
        /// repository input to the clone's filter type, resets the attributes to defaults and then
        /// copies the stencil's attribute values over them.
        /// </summary>
        private FilterInstanceInput(FilterInstanceInput stencil, FilterInstance parentFilterInstance)
            : base(stencil)
        {
            parent = parentFilterInstance;
            name = stencil.name;
            isHidden = stencil.isHidden;
            IsInternal = stencil.IsInternal;
            isArraysSynchronizedMarkedManually = stencil.isArraysSynchronizedMarkedManually;
            outdatedInputDataDetails = stencil.outdatedInputDataDetails;
            dropWhenDisconnected = stencil.dropWhenDisconnected;
            IsExpanded = stencil.IsExpanded;
            // The stencil's pinType belongs to the stencil's filter type, so the clone looks up
            // the matching input in its own parent's FilterType to keep IsDefinedInRepoItem and
            // Property answering for the new owner.
            pinType = (IRepoInput)stencil.pinType.GetCounterpartInOtherRepoItem(parentFilterInstance.FilterType);
            InitAttributes();
            // InitAttributes runs first so attributes the stencil lacks still get defaults before
            // the copy overwrites the rest.
            CopyAttributesFrom(stencil);
        }

        #endregion

        #region matching and synchronization

        /// <summary>
        /// Returns false and changes nothing only when the repository input, resolved data type and
        /// name all match and the port is visible. A hidden port always takes the update path and
        /// returns true, as does a rename with an unchanged type.
        /// </summary>
        internal bool ResyncPinType(IRepoInput newPinType, PinDataType newTypeParam)
        {
            // The data type is resolved from the new repository input and type parameter before
            // any field changes, so the comparison below sees the old state.
            PinDataType newDataType = FindPinDataType(newPinType, newTypeParam);
            if (newPinType == pinType && newDataType == dataType && newPinType.Name == name && !isHidden)
            {
                return false;
            }
            // Recorded before dataType is overwritten; all type-dependent work below runs only
            // when the resolved type really differs.
            bool isTypeChanged = dataType != newDataType;
            pinType = newPinType;
            dataType = newDataType;

            if (isTypeChanged)
            {
                PortAttributesContainer.AttributeTypeChanged(this);
                if (ChangeService != null && ChangeService.IsUndoEngineActive)
                {
                    // The undo action is created before the default data is replaced, so undo can
                    // restore the constant the type change is about to discard.
                    ChangeService.UndoEngine.AddUndoAction(new InputConstValueLostUndoAction(this));
                }
                // A concrete type gets a fresh default of that type as the fallback non-nil value;
                // a generic or invalid type falls back to the repository input's default.
                if (dataType.IsValid && !dataType.IsGeneric)
                {
                    lastNonNilDefaultData = dataType.ToAmrType().NewData();
                }
                else
                {
                    lastNonNilDefaultData = pinType.DefaultData;
                }

                // First tries to keep the current constant under the new type; if conversion
                // throws, any exception falls back to the repository default, so a type change
                // never leaves the port without default data.
                try
                {
                    InternalSetDefaultData(defaultData);
                }
                catch
                {
                    InternalSetDefaultData(newPinType.DefaultData);
                }

                if (ChangeService != null)
                {
                    ChangeService.OnPortTypeChanged(this);
                }
                // Connected ports must also revalidate their connection against the new type.
                if (IsConnected)
                {
                    // this must be called *before* resyncing connection because datatype might change even if it is valid
                    if (Connection.SourcePort is GlobalParameterBase gp)
                    {
                        // A global parameter source is told about the new input type before the
                        // connection resync, as the inline note requires.
                        gp.OnConnectedInputPortDataTypeChanged(this);
                    }

                    Connection.Resync();
                }
            }
            // An expanded struct port whose type no longer allows port creation is collapsed and
            // made visible so it does not stay hidden with no expanded ports.
            if (IsExpanded && !StructInputAnalyzer.IsPortCreatable(this))
            {
                isExpanded = false;
                isHidden = false;
            }
            // A valid repository input means this port is no longer a leftover scheduled for
            // removal on disconnect.
            if (newPinType.IsValid && DropWhenDisconnected)
            {
                DropWhenDisconnected = false;
            }

            // The name is updated last because the early-return check above compares against the
            // old name.
            name = newPinType.Name;
            return true;
        }

        #endregion
         
        #region AMR

        /// <summary>
        /// Serializes the input as an InputArg struct with its property base name and property
        /// text. The RValue comes from the connected source when the connection is accepted by
        /// connectionMatch (null accepts any), otherwise from the default data of a valid port; an
        /// invalid port whose connection is rejected or missing gets no RValue.
        /// </summary>
        internal Amr.Struct ToAmr(Predicate<Connection> connectionMatch)
        {
            Amr.Struct result = new Amr.Struct(Amr.Type.Env.GetType(AmrTypeName));
            result["Name"].asString().Value = PropertyBaseName;
            result["Property"].asString().Value = Property.ToString();
            if (IsConnected && (connectionMatch == null || connectionMatch(Connection)))
            {
                string source = Connection.SourcePort.Identifier;
                // Only a concrete type can be checked for enumeration identifiers; generic and
                // invalid types write the source identifier as is.
                if (dataType.IsValid && !dataType.IsGeneric)
                {
                    Amr.Type type = dataType.ToAmrType().GetRootType();
                    // If the source identifier equals an enumeration identifier of the input's
                    // root type, or of the item type of a conditional or optional root type, it is
                    // written with an "@" prefix. Example: an enum type containing the identifier
                    // X and a source port whose identifier is X produce "@X".
                    if (type.Kind == TypeKind.EnumType && type.asEnumType().HasIdent(source))
                    {
                        source = "@" + source;
                    }
                    else if (type.Kind == TypeKind.ConditionalType &&
                        type.asConditionalType().ItemType.GetRootType().Kind == TypeKind.EnumType &&
                        type.asConditionalType().ItemType.GetRootType().asEnumType().HasIdent(source))
                    {
                        source = "@" + source;
                    }
                    else if (type.Kind == TypeKind.OptionalType &&
                        type.asOptionalType().ItemType.GetRootType().Kind == TypeKind.EnumType &&
                        type.asOptionalType().ItemType.GetRootType().asEnumType().HasIdent(source))
                    {
                        source = "@" + source;
                    }
                }
                result["RValue"] = DataHelper.WriteIdentifierToRValue(source);
            }
            else if (IsValid)
            {
                // The external value is written along with the default data, so both reach the
                // serialized RValue.
                result["RValue"] = Amr.Type.WriteDataToRValue(DefaultData, ExternalValue);
            }
            return result;
        }

        #endregion

        #region operations

        /// <summary>
        /// Runs only inside an active, unsuspended transaction. For an alignment base port it
        /// passes the old and new values so each dependent aligned input can record the alignment
        /// it was set against.
        /// </summary>
        protected override void OnBeforeDefaultDataChanged(Data newData)
        {
            if (ChangeService.IsSuspended || !ChangeService.IsInTransaction)
            {
                return;
            }
            if (IsAlignmentProvider)
            {
                CheckAlignedInputsData(DefaultData, newData);
            }
        }

        /// <summary>
        /// Notifies the change service for this port and, for a valid virtual port, also for the
        /// root input named by the property base name, since a property edit changes that input's
        /// effective value.
        /// </summary>
        public override void OnDefaultDataChanged()
        {
            ChangeService.OnInputDefaultDataChanged(this);
            if (IsVirtual && IsValid)
            {
                ChangeService.OnInputDefaultDataChanged(ParentFilter.FindInput(PropertyBaseName));
            }
            // Editing a dependent input resolves its outdated warning; a base port keeps its own
            // marker because CheckAlignedInputsData manages the markers of its dependents.
            if (!IsAlignmentProvider)
            {
                outdatedInputDataDetails = null;
            }
            // A mandatory unconnected input recomputes its mode so the Unready flag follows
            // whether a value is now set.
            if (InputType.IsMandatory && !IsConnected)
            {
                RefreshInputMode();
            }
        }
        #endregion

        #region properties

        public override string Name
        {
            get { return name; }
        }

        public override PortPropertyName Property
        {
            get { return pinType.Property; }
        }

        /// <summary>
        /// Name of the input this port is a property of; ToAmr writes it as the Name field and
        /// virtual ports use it to find their root input.
        /// </summary>
        public string PropertyBaseName
        {
            get { return pinType.GetPropertyBasePortName(); }
        }

        public override string ShortLocationDescription
        {
            // Joins the parent's description and the port name with a dot; a parent described as
            // F1 and a port inA give "F1.inA".
            get { return string.Format("{0}.{1}", ParentDescription.ShortLocationDescription, Name); }
        }

        public override string FullLocationDescription
        {
            get { return string.Format("{0}.{1}", ParentDescription.FullLocationDescription, Name); }
        }

        public override IDescribedItem ParentDescription
        {
            get { return parent; }
        }

        public override string ItemType
        {
            get { return Tr("Filter instance input"); }
        }

        /// <summary>
        /// Virtual ports of struct types that allow expanded ports are shown as "in." plus the
        /// property name, for example "in.Width". The plain Name is kept when another input is
        /// named "in" plus the property, has the same property, or is a collapsed creatable struct
        /// input whose port properties include it.
        /// </summary>
        public override string GetDisplayableName()
        {
            if (!IsValid || !IsVirtual || DataType.IsGeneric) return Name;
            // The root input is looked up by property base name; without it or its data type the
            // plain name is used.
            FilterInstanceInput rootPort = ParentFilter.FindInput(PropertyBaseName);
            if (DataType == null || rootPort == null || rootPort.DataType == null) return Name;
            if (!rootPort.DataType.ToAmrType().GetSetting(Amr.TypeSettings.AllowExpandedPorts)) return Name;
            foreach (FilterInstanceInput input in ParentFilter.Inputs)
            {
                string inName = "in" + (string)Property;
                if (input != this)
                {
                    if (input.Name == inName || input.Property == Property)
                    {
                        return Name;
                    }
                    if (!input.IsExpanded && StructInputAnalyzer.IsPortCreatable(input) &&
                        StructInputAnalyzer.GetPortProperties(input.DataType).Contains((string)Property))
                    {
                        return Name;
                    }
                }
            }
            return "in." + Property.ToString();
        }

        /// <summary>
        /// The alignment value this input was set against: null when the input is not aligned or
        /// has no base input, the stored value once outdated, Null when the base input is connected
        /// or expanded, and otherwise the base input's current default data.
        /// </summary>
        internal Amr.Data Alignment
        {
            get
            {
                if (!IsAligned)
                    return null;

                if (outdatedInputDataDetails != null)
                    return outdatedInputDataDetails.EditorAlignment;

                FilterInstanceInput alignmentInput = DefaultAlignmentInput;
                if (alignmentInput == null)
                    return null;

                if (alignmentInput.IsConnected || alignmentInput.IsExpanded)
                    return new Null();

                return alignmentInput.DefaultData;
            }
        }

        /// <summary>
        /// An input counts as aligned only when it has a static value (neither connected nor
        /// expanded), a coordinate system, a base input present on the filter, and default data
        /// that differs from a fresh default of its own type.
        /// </summary>
        internal bool IsAligned
        {
            get
            {
                if (IsConnected || IsExpanded || String.IsNullOrEmpty(CoordinateSystem))
                    return false;

                string alignmentPort = DefaultAlignmentPortName;
                // Comparing with NewData of the same type means an input still holding its type's
                // default is treated as not aligned.
                return ParentFilter.Inputs.Any(input => input.Name == alignmentPort) &&
                    defaultData != null && !defaultData.Equals(defaultData.Type.NewData());
            }
        }

        public override IAmrInputsContainer ParentContainer
        {
            get { return ParentFilter; }
        }

        public FilterInstance ParentFilter
        {
            get { return parent; }
        }

        public override Macrofilter ParentMacro
        {
            get { return parent.ParentMacro; }
        }

        public override ProgramModule ParentModule
        {
            get { return parent.ParentModule; }
        }

        public override MacrofilterVariant ParentMacroVariant
        {
            get { return parent.ParentVariant; }
        }

        public override MacrofilterVariantSection ParentMacroSection
        {
            get { return parent.ParentSection; }
        }

        public override ProgramModel ParentProgram
        {
            get { return parent.ParentProgram; }
        }

        public MacrofilterVariantSection ParentSection
        {
            get { return parent.ParentSection; }
        }

        public bool IsDefinedInRepoItem
        {
            get { return parent.FilterType.Inputs.Contains(pinType); }
        }

        /// <summary>
        /// Native filters only: returns the base port of the first alignment group that lists this
        /// port by name, or the empty string when no group does or the group has no base port.
        /// </summary>
        public string DefaultAlignmentPortName
        {
            get
            {
                if (ParentFilter.FilterType is NativeFilterRepoItem nativeFilter)
                {
                    var alignments = nativeFilter.Alignments.FirstOrDefault(a => a.Ports.Any(p => p.Name == Name));
                    if (alignments?.BasePort != null)
                    {
                        return alignments.BasePort.Name;
                    }
                }
                return string.Empty;
            }
        }

        internal FilterInstanceInput DefaultAlignmentInput
        {
            get { return ParentFilter.FindInput(DefaultAlignmentPortName); }
        }

        /// <summary>
        /// True when the owning native filter declares this input as the base port of any alignment
        /// group, making its value the alignment of other inputs.
        /// </summary>
        public bool IsAlignmentProvider
        {
            get
            {
                return ParentFilter.FilterType is NativeFilterRepoItem nativeFilter && 
                    nativeFilter.Alignments.Any(i => i.BasePort.Name == name);
            }
        }

        public override string Tip
        {
            get { return pinType.Tip; }
        }

        public override bool IsHiddable
        {
            get
            {
                // Ports of parameter access blocks can never be hidden; every other filter kind
                // allows it.
                return !(parent.FilterType.FilterKind == FilterKind.ParameterAccessBlock);
            }
        }

        public override bool IsHidden
        {
            get { return isHidden; }
            set
            {
                // Setting the current value is a no-op and opens no transaction.
                if (value == isHidden)
                {
                    return;
                }

                // All steps share one transaction; the finally block ends it even if a
                // notification throws, so the change service is never left mid-transaction.
                ChangeService.BeginTransaction();
                try
                {
                    if (value)
                    {
                        // Hiding disconnects first, so a hidden port carries no connection.
                        Disconnect();
                    }
                    // Listeners are notified before and after the flag flips, so they can read
                    // both the old and the new visibility.
                    ChangeService.OnBeforePortVisibilityChanged(this);
                    isHidden = value;
                    ChangeService.OnPortVisibilityChanged(this);
                    ChangeService.OnInstanceChanged(ParentFilter);
                    if (isHidden && IsConnected && Connection.IsUsingLabel)
                    {
                        Connection.RemoveLabel();
                    }
                }
                finally
                {
                    ChangeService.EndTransaction();
                }
            }
        }
        
        public override bool IsInternal { get; set; }
        /// <summary>
        /// Plain flag with no notification or undo; see the field for its effect.
        /// </summary>
        internal bool DropWhenDisconnected
        {
            get { return dropWhenDisconnected; }
            set { dropWhenDisconnected = value; }
        }
        /// <summary>
        /// The setter is internal so only code in this assembly can expand or collapse the port.
        /// </summary>
        public override bool IsExpanded
        {
            get { return isExpanded; }
            internal set { isExpanded = value; }
        }
        
        /// <summary>
        /// A repository input with a non-empty property describes a property of another input
        /// rather than a standalone input.
        /// </summary>
        public bool IsVirtual
        {
            get { return !pinType.Property.IsEmpty; }
        }

        #endregion

        public override IUndoPortLocator CreatePortLocator()
        {
            return new UndoInstanceInputLocator(this);
        }

        #region Markings

        public bool ArraysSynchronizedMarkedManually
        {
            get { return isArraysSynchronizedMarkedManually; }
            // Unchanged values return at once. Otherwise the undo action is created before the
            // field changes so it captures the old mark, then the instance is reported as changed.
            set
            {
                if (value == isArraysSynchronizedMarkedManually)
                {
                    return;
                }
                if (ChangeService.IsUndoEngineActive)
                {
                    ChangeService.UndoEngine.AddUndoAction(new InstanceInputArrayMarkChangeUndoAction(this));
                }
                isArraysSynchronizedMarkedManually = value;
                ChangeService.OnInstanceChanged(ParentFilter);
            }
        }

        #endregion

        #region filter instance queries

        public bool IsUninstantiated
        {
            // A generic data type means the type parameter has not yet made the input concrete.
            get { return dataType.IsGeneric; }
        }

        public override bool HasStaticValue
        {
            // Only a port that is neither connected nor expanded has a value of its own.
            get { return !IsConnected && !IsExpanded; }
        }
        
        #endregion

        #region execution

        /// <summary>
        /// Executor lookup state: -2 means lookups are disabled (before PrepareForExecution or
        /// after a failed lookup), -1 means a lookup may be tried, and zero or more is the cached
        /// input index in the executor instance.
        /// </summary>
        private int executorPortIndex = -2;
        private Type executorPortType;

        /// <summary>
        /// Allows one index lookup on the next stream lock and drops any cached type.
        /// </summary>
        public void PrepareForExecution()
        {
            executorPortIndex = -1;
            executorPortType = null;
        }

        /// <summary>
        /// Returns to the disabled state, so no executor lookups occur until PrepareForExecution
        /// runs again.
        /// </summary>
        public void ResetExecutionState()
        {
            executorPortIndex = -2;
            executorPortType = null;
        }
        
        /// <summary>
        /// Reads this input's value from the running executor instance and caches the index and
        /// resulting type between calls. Returns Empty when the parent has no executor instance,
        /// when lookups are disabled, or when the index or type cannot be resolved.
        /// </summary>
        private PortStreamRef LockExecutorStreamData(int instanceId, int timeout)
        {
            IntPtr executorInstancePtr = parent.ExecutorInstancePtr;
            if (executorInstancePtr == IntPtr.Zero)
            {
                return PortStreamRef.Empty;
            }

            if (executorPortIndex < 0)
            {
                // The index is looked up by repository input name only while in the -1 state. A
                // failed lookup resets to -2, so a missing input is not searched for again on
                // every call; example: -1 goes to a lookup, which returns -1, so the state becomes
                // -2 and Empty is returned.
                if (executorPortIndex == -1)
                {
                    executorPortIndex = Executor.GetInstanceInputIndex(executorInstancePtr, pinType.Name);
                    if (executorPortIndex < 0)
                    {
                        ResetExecutionState();
                    }
                }
                if (executorPortIndex < 0)
                {
                    return PortStreamRef.Empty;
                }
            }

            if (executorPortType == null)
            {
                // The resulting type is resolved once by name and cached; an empty name disables
                // lookups and clears the cache through ResetExecutionState.
                string portResultingTypeName = Executor.GetInputResultingType(executorInstancePtr, executorPortIndex);
                if (string.IsNullOrEmpty(portResultingTypeName))
                {
                    ResetExecutionState();
                    return PortStreamRef.Empty;
                }
                var portResultingAmrType = new PinDataType(portResultingTypeName);
                executorPortType = portResultingAmrType.ToAmrType();
            }

            return Executor.LockInputStream(executorInstancePtr, executorPortIndex, instanceId, executorPortType, timeout);
        }

        /// <summary>
        /// Chooses where the current value comes from, in order: Empty for an invalid port or a
        /// broken connection, the expanded ports, the default data of an unconnected port, the
        /// executor for converted or global parameter connections, and otherwise the source port's
        /// own stream.
        /// </summary>
        public override PortStreamRef LockDataStream(int instanceId, int timeout)
        {
            if (!IsValid || (IsConnected && Connection.IsBroken))
            {
                return PortStreamRef.Empty;
            }

            if (IsExpanded)
            {
                // When no expanded sub-port is connected, the value is assembled from the
                // sub-ports' defaults without the executor; if assembly throws, any exception
                // yields Empty.
                bool shouldUseBasePort = ParentFilter.ExpandedPorts(this).All(p => !p.IsConnected);
                if (shouldUseBasePort)
                {
                    try
                    {
                        var basePortData = StructInputAnalyzer.GenerateBasePortDefaultData(this);
                        return PortStreamRef.FromAmrData(basePortData);
                    }
                    catch
                    {
                        return PortStreamRef.Empty;
                    }
                }

                return LockExecutorStreamData(instanceId, timeout);
            }

            if (!IsConnected)
            {
                return PortStreamRef.FromAmrData(DefaultData);
            }

            // Under a conversion or with a global parameter source, the source port's stream is
            // not read directly; the value is read from the executor's view of this input instead.
            if (ConnectionMode.IsConversion || Connection.SourcePort is GlobalParameterPort)
            {
                return LockExecutorStreamData(instanceId, timeout);
            }

            return Connection.SourcePort.LockDataStream(instanceId, timeout);
        }
        #endregion

        #region connection

        /// <summary>
        /// Assigns the mode and, only when it actually changed and the parent macrofilter's mode
        /// automation is not suspended, makes the parent instance recompute its own mode.
        /// </summary>
        void SetConnectionMode(ConnectionMode newMode)
        {
            if (connectionMode != newMode)
            {
                connectionMode = newMode;
                if (!parent.ParentMacro.IsModeAutomationSuspended)
                {
                    parent.RefreshInstanceMode();
                }
            }
        }

        /// <summary>
        /// Checks, in order, whether a connection from output would be valid, and returns false
        /// with the first failing message or true with an empty message. It only evaluates and
        /// changes no state.
        /// </summary>
        protected override bool CheckConnectionWith(OutputPort output, PinDataType outputDataType, PinDataType inputDataType, out string errorMessage)
        {
            if (!IsValid && DropWhenDisconnected)
            {
                errorMessage = Tr("Cannot reconnect undefined filter instance input.");
                return false;
            }
            if (!output.IsValid)
            {
                errorMessage = Tr("Cannot connect invalid output.");
                return false;
            }

            var instanceOutput = output as FilterInstanceOutput;
            if (instanceOutput != null)
            {
                // Outside an Initialize section, a source output must belong to this port's
                // macrofilter variant when it has a variant at all.
                if (!instanceOutput.ParentMacroSection.IsInitialize && instanceOutput.ParentMacroVariant != null &&
                    instanceOutput.ParentMacroVariant != ParentMacroVariant)
                {
                    errorMessage = Tr("Invalid cross macro connection.");
                    return false;
                }
                else if (instanceOutput.ParentFilter == ParentFilter)
                {
                    errorMessage = Tr("Cannot connect ports of the same filter.");
                    return false;
                }
            }

            // The connection mode follows from the two data types through the program's connection
            // analyser; an invalid mode reuses the analyser's error text.
            var newConnectionMode = parent.ParentProgram.ConnectionAnalyser.GetConnectionMode(outputDataType, inputDataType);
            if (!newConnectionMode.IsValid)
            {
                errorMessage = parent.ParentProgram.ConnectionAnalyser.GetConnectionErrorMessage(outputDataType, inputDataType);
                return false;
            }

            // Starts from Normal and folds in the modes of the other connected inputs, skipping
            // combinations that would be invalid, to estimate the instance's current mode without
            // this input.
            ConnectionMode parentMode = ConnectionMode.Normal;
            foreach (FilterInstanceInput input in parent.Inputs)
            {
                if (input != this && input.IsConnected)
                {
                    var candidateMode = parentMode.CombineInputToInstanceMode(input.ConnectionMode);
                    if (candidateMode.IsValid)
                    {
                        parentMode = candidateMode;
                    }
                }
            }

            // The new connection is rejected if it cannot be combined with that estimate; for
            // example, a mode that turns the instance into an array mode is checked against the
            // array rules below.
            var possibleParentMode = parentMode.CombineInputToInstanceMode(newConnectionMode);
            if (!possibleParentMode.IsValid)
            {
                errorMessage = Tr("Connection would generate an invalid execution mode of destination block.");
                return false;
            }
            if (!output.DataType.ContainsConditionalData && InputType.RequiresConditionalData)
            {
                errorMessage = Tr("This port requires conditional data.");
                return false;
            }

            // Array execution is refused with a kind-specific message for parameter access blocks,
            // loop generators, loop accumulators and I/O functions when the filter type disallows
            // it.
            if (possibleParentMode.IsAnyArray && !parent.FilterType.IsArrayExecutionAllowed)
            {
                if (parent.FilterType.FilterKind == FilterKind.ParameterAccessBlock)
                {
                    errorMessage = Tr("Register write block can't be executed in array mode.");
                    return false;
                }
                if (parent.IsLoopGenerator)
                {
                    errorMessage = Tr("Loop generator can't be executed in array mode.");
                    return false;
                }
                if (parent.IsLoopAccumulator)
                {
                    errorMessage = Tr("Loop accumulator can't be executed in array mode.");
                    return false;
                }
                if (parent.IsIOFunction)
                {
                    errorMessage = Tr("I/O function can't be executed in array mode.");
                    return false;
                }
            }

            // For array modes the per-item mode is checked, since the item mode decides whether
            // outputs become conditional or optional.
            ConnectionMode modeToCheck = newConnectionMode.IsAnyArray ?
                newConnectionMode.GetArrayItemMode() : newConnectionMode;
            foreach (FilterInstanceOutput filterOutput in parent.Outputs)
            {
                PinDataType resultingType = filterOutput.FindOutputDataType(ConnectionMode.Normal);
                // An output that is already optional cannot also become conditional, nor a
                // conditional output optional.
                if (modeToCheck.IsConditional && resultingType.IsOptional ||
                    modeToCheck.IsOptional && resultingType.IsConditional)
                {
                    errorMessage = Tr("Invalid filter output mode.");
                    return false;
                }
            }

            errorMessage = string.Empty;
            return true;
        }

        /// <summary>
        /// Recomputes this input's connection mode from its source and flags, or from its mandatory
        /// state when unconnected. On any failure it sets Normal, marks the connection broken with
        /// a message and returns early; on success it stores the mode and clears a previous broken
        /// state.
        /// </summary>
        internal void RefreshInputMode()
        {
            ConnectionMode newConnectionMode;
            if (IsConnected)
            {
                string errorMessage;
                // The source's own connection check runs first; its error message is stored on the
                // broken connection.
                if (!Connection.SourcePort.CanConnectWith(this, out errorMessage))
                {
                    SetConnectionMode(ConnectionMode.Normal);
                    Connection.SetBroken(true, errorMessage);
                    return;
                }
                else if (!Connection.SourcePort.DataType.ContainsConditionalData && InputType.RequiresConditionalData)
                {
                    SetConnectionMode(ConnectionMode.Normal);
                    Connection.SetBroken(true, Tr("This port requires conditional data."));
                    return;
                }

                newConnectionMode = parent.ParentProgram.ConnectionAnalyser.GetConnectionMode(Connection.SourcePort.DataType, dataType);
                MacrofilterVariantSection sourceSection = Connection.SourcePort.ParentMacroSection;
                // A source in a regular section feeding an instance in a Finalize section may not
                // have produced a value, so its type is treated as conditional and
                // ConditionalBySectionModifier is added to the mode. An already optional mode
                // would then need to be both, which is reported as broken.
                if (sourceSection != null && parent.ParentSection.IsFinalize && !sourceSection.IsFinalize &&
                    !sourceSection.IsInitialize && newConnectionMode.IsValid)
                {
                    if (newConnectionMode.IsOptional)
                    {
                        SetConnectionMode(ConnectionMode.Normal);
                        Connection.SetBroken(true, Tr("Connection forces filter input to be both optional and conditional."));
                        return;
                    }

                    PinDataType newSourceType = Connection.SourcePort.DataType.MakeConditionalType();
                    newConnectionMode = parent.ParentProgram.ConnectionAnalyser.GetConnectionMode(newSourceType, dataType);
                    newConnectionMode = ConnectionMode.Combine(newConnectionMode, ConnectionMode.ConditionalBySectionModifier);
                }

                if (!newConnectionMode.IsValid)
                {
                    SetConnectionMode(ConnectionMode.Normal);
                    Connection.SetBroken(true, 
                        ParentProgram.ConnectionAnalyser.GetConnectionErrorMessage(Connection.SourcePort.DataType, dataType));
                    return;
                }
                else
                {
                    // State of the source port or its parent is copied into the mode as flags:
                    // diagnostic, disabled, online-only, offline-only and unready.
                    if (Connection.SourcePort.IsDiagnostic || Connection.SourcePort.IsParentInDiagnosticMode)
                    {
                        newConnectionMode.SetFlags(ConnectionMode.ModeFlags.Diagnostic);
                    }
                    if (Connection.SourcePort.IsParentDisabled)
                    {
                        newConnectionMode.SetFlags(ConnectionMode.ModeFlags.Disabled);
                    }
                    if (Connection.SourcePort.IsOnlineOnly || Connection.SourcePort.IsParentOnlineOnly)
                    {
                        newConnectionMode.SetFlags(ConnectionMode.ModeFlags.OnlineOnly);
                    }
                    if (Connection.SourcePort.IsOfflineOnly || Connection.SourcePort.IsParentOfflineOnly)
                    {
                        newConnectionMode.SetFlags(ConnectionMode.ModeFlags.OfflineOnly);
                    }
                    if (Connection.SourcePort.IsParentUnready)
                    {
                        newConnectionMode.SetFlags(ConnectionMode.ModeFlags.Unready);
                    }
                }
            }
            else
            {
                // An unconnected input is Normal, plus Unready when it is mandatory and has no
                // value set.
                newConnectionMode = ConnectionMode.Normal;
                if (HasMandatoryInputNotSet())
                    newConnectionMode.SetFlags(ConnectionMode.ModeFlags.Unready);
            }

            // Unlike CheckConnectionWith, this picks the message from the filter type via a
            // switch, with a generic message for any other filter type.
            if (newConnectionMode.IsAnyArray && !parent.IsArrayExecutionAllowed)
            {
                SetConnectionMode(ConnectionMode.Normal);
                string errorMessage;
                if (parent.FilterType.FilterKind == FilterKind.ParameterAccessBlock)
                {
                    errorMessage = Tr("Register write block can't be executed in array mode.");
                }
                else
                {
                    switch (parent.FilterType.FilterType)
                    {
                        case FilterType.LoopAccumulator:
                            errorMessage = Tr("Loop accumulator can't be executed in array mode.");
                            break;
                        case FilterType.LoopGenerator:
                        case FilterType.IOLoopGenerator:
                            errorMessage = Tr("Loop generator can't be executed in array mode.");
                            break;
                        case FilterType.IOFunction:
                            errorMessage = Tr("I/O function can't be executed in array mode.");
                            break;
                        default:
                            errorMessage = Tr("This function can't be executed in array mode.");
                            break;
                    }
                }
                Connection.SetBroken(true, errorMessage);
                return;
            }

            ConnectionMode modeToCheck = newConnectionMode.IsAnyArray ?
                newConnectionMode.GetArrayItemMode() : newConnectionMode;
            // For array modes only the item mode is checked, and only conditional or optional item
            // modes can conflict with the outputs' resulting types.
            if (modeToCheck.IsConditionalOrOptional)
            {
                foreach (FilterInstanceOutput filterOutput in parent.Outputs)
                {
                    PinDataType resultingType = filterOutput.FindOutputDataType(ConnectionMode.Normal);
                    if (modeToCheck.IsConditional && resultingType.IsOptional ||
                        modeToCheck.IsOptional && resultingType.IsConditional)
                    {
                        SetConnectionMode(ConnectionMode.Normal);
                        Connection.SetBroken(true, Tr("Connection forces filter output to be both optional and conditional."));
                        return;
                    }
                }
            }

            SetConnectionMode(newConnectionMode);
            // A valid mode heals a connection that an earlier refresh had marked broken.
            if (IsConnected && Connection.IsBroken)
            {
                Connection.SetBroken(false, "");
            }
        }

        /// <summary>
        /// Reacts to a new connection: validates its origin, unhides the port, recomputes the mode
        /// and attribute types, notifies about the changed effective value and updates alignment
        /// markers.
        /// </summary>
        protected override void OnConnectionAdded(Connection con)
        {
            // Sources from another macrofilter variant are rejected, except variant start ports
            // and when either side has no variant.
            if (!(con.SourcePort is VariantStartPort) && con.SourcePort.ParentMacroVariant != null &&
                con.SourcePort.ParentMacroVariant != ParentMacroVariant && ParentMacroVariant != null)
            {
                throw new InvalidOperationException("Invalid connection of filter instance with output from different macrofilter.");
            }
            base.OnConnectionAdded(con);
            
            // Goes through the IsHidden setter so visibility listeners are notified inside a
            // transaction.
            if (IsHidden)
            {
                IsHidden = false;
            }

            var instanceOutput = con.SourcePort as FilterInstanceOutput;
            if (instanceOutput != null)
            {
                if (instanceOutput.ParentFilter == parent)
                {
                    throw new InvalidOperationException("Invalid connection between ports of same filter instance.");
                }
                else if (instanceOutput.ParentFilter.FindInstanceIndex() > parent.FindInstanceIndex())
                {
                    throw new InvalidOperationException("Invalid upward connection.");
                }
            }
            RefreshInputMode();
            PortAttributesContainer.AttributeTypeChanged(this);
            OnDefaultDataChanged();
            if (IsAlignmentProvider)
            {
                // Once connected, a base port no longer has a static alignment, so dependents are
                // compared against Null as the new value and keep the old default as their
                // recorded alignment.
                CheckAlignedInputsData(DefaultData, new Amr.Null());
            }
            else
            {
                outdatedInputDataDetails = null;
            }
        }
        /// <summary>
        /// Mirrors OnConnectionAdded: recomputes the mode, notifies about the value returning to
        /// the default data, lets a custom filter type resync its removed inputs and removes this
        /// input when it is marked to drop.
        /// </summary>
        protected override void OnConnectionRemoved(Connection con)
        {
            RefreshInputMode();
            OnDefaultDataChanged();
            var customFilterType = parent.FilterType as CustomFilterType;
            if (customFilterType != null)
            {
                customFilterType.ResyncInterface(InterfaceChanges.RemoveInputs);
            }
            if (!IsConnected && DropWhenDisconnected)
            {
                parent.RemoveInvalidInput(this);
            }
            if (IsAlignmentProvider)
            {
                // For a base port the old alignment was Null while connected and the default data
                // becomes the new alignment.
                CheckAlignedInputsData(new Amr.Null(), DefaultData);
            }
            else
            {
                outdatedInputDataDetails = null;
            }
        }

        /// <summary>
        /// A custom filter type rebuilds its interface when a connected source's label changes,
        /// because its inputs are modified.
        /// </summary>
        protected override void OnConnectedSourceLabelChanged()
        {
            var customFilterType = parent.FilterType as CustomFilterType;
            if (customFilterType != null)
            {
                customFilterType.ResyncInterface(InterfaceChanges.ModifyInputs);
            }
        }

        /// <summary>
        /// Mode refresh is skipped while the macrofilter suspends mode automation; a custom filter
        /// type still resyncs its modified inputs.
        /// </summary>
        protected override void OnConnectedSourceChanged()
        {
            if (!parent.ParentMacro.IsModeAutomationSuspended)
            {
                RefreshInputMode();
            }

            var customFilterType = parent.FilterType as CustomFilterType;
            if (customFilterType != null)
            {
                customFilterType.ResyncInterface(InterfaceChanges.ModifyInputs);
            }
        }

        protected override void OnConnectedSourceDiagnosticModeChanged()
        {
            if (!parent.ParentMacro.IsModeAutomationSuspended)
            {
                RefreshInputMode();
            }
        }

        protected override void OnConnectedSourceConnectionModeChanged()
        {
            if (!parent.ParentMacro.IsModeAutomationSuspended)
            {
                RefreshInputMode();
            }
        }

        #endregion

        #region alignment management

        /// <summary>
        /// Runs on a base port and updates the outdated markers of every aligned input in the same
        /// filter whose base port is this one. It does nothing outside an active, unsuspended
        /// transaction, while mode automation is suspended, or when the parent is missing or
        /// effectively disabled.
        /// </summary>
        internal void CheckAlignedInputsData(Data previousAlignment, Data newAlignment, Dictionary<string, Data> explicitInputEditorAlignments = null)
        {
            if (ChangeService.IsSuspended || !ChangeService.IsInTransaction || ParentMacro.IsModeAutomationSuspended)
            {
                return;
            }
            if (ParentFilter == null || ParentFilter.IsEffectivelyDisabled)
            {
                return;
            }

            foreach (FilterInstanceInput input in ParentFilter.Inputs.Where(input => input.IsAligned && input.DefaultAlignmentPortName == name))
            {
                var basePortOutdatedData = input.outdatedInputDataDetails;
                // When the caller supplies an explicit alignment for an input, the marker is
                // cleared only if the new value equals that alignment (two nulls also match);
                // otherwise the marker is left as it is.
                if (explicitInputEditorAlignments != null && explicitInputEditorAlignments.ContainsKey(input.name))
                {
                    if ((newAlignment == null && explicitInputEditorAlignments[input.name] == null) ||
                        (newAlignment != null && newAlignment.Equals(explicitInputEditorAlignments[input.name])))
                    {
                        // alignment provider changed its value back to already outdated alignment value
                        input.outdatedInputDataDetails = null;
                    }
                }
                else if (input.outdatedInputDataDetails == null)
                {
                    input.outdatedInputDataDetails = new OutdatedInputDataDetails(previousAlignment);
                }
                else if (newAlignment != null && newAlignment.Equals(input.outdatedInputDataDetails.EditorAlignment))
                {
                    // alignment provider changed its value back to already outdated alignment value
                    input.outdatedInputDataDetails = null;
                }

                // Only inputs whose marker reference actually changed are reported to the change
                // service as affected.
                if (input.outdatedInputDataDetails != basePortOutdatedData)
                {
                    ChangeService.AddAffectedPort(input);
                }
            }
        }

        /// <summary>
        /// Immutable holder for the alignment value an input was set against before the base port
        /// changed; the value may be null.
        /// </summary>
        private class OutdatedInputDataDetails
        {
            public Amr.Data EditorAlignment { get; private set; }

            public OutdatedInputDataDetails(Amr.Data editorAlignment)
            {
                EditorAlignment = editorAlignment;
            }
        }

        #endregion

        #region clone/cut/paste

        /// <summary>
        /// Creates a copy bound to clonedFilterInstance through the copy constructor; a null
        /// instance throws NullReferenceException before anything is copied.
        /// </summary>
        public FilterInstanceInput CloneDeep(FilterInstance clonedFilterInstance)
        {
            if (clonedFilterInstance == null) throw new NullReferenceException("Parent filter instance can't be null");
            return new FilterInstanceInput(this, clonedFilterInstance);
        }

        /// <summary>
        /// Finds the corresponding input in another model by locating the parent's sibling instance
        /// and looking up this port's name there.
        /// </summary>
        public override Port FindSibling(ProgramModel clonedModel)
        {
            return parent.FindSibling(clonedModel).FindInput(Name);
        }
        #endregion

        #region attribute support
        public string BackgroundImage { get; set; }
        public string CoordinateSystem { get; set; }
        public Attribute PluginConfig { get; set; }
        public List<PortChildrenData> ChildrenAttributes { get; set; }
        public void ReadAttributes(Amr.List attributes)
        {
            PortAttributesContainer.ReadAttributes(this, Name, attributes);
        }

        /// <summary>
        /// Pasted attributes go through ParseAttributeAfterPaste, so UseLabel and Hidden entries
        /// skip the label handling in ParseAttribute and reach the shared parser instead.
        /// </summary>
        public void ReadAttributesAfterPaste(Amr.List attributes)
        {
            PortAttributesContainer.ReadAttributes(
                this, Name, attributes, ParseAttributeAfterPaste, null);
        }

        /// <summary>
        /// Flag attributes are true only for a case-insensitive "TRUE"; any other value gives
        /// false. Hidden and internal flags are always false for an invalid port.
        /// </summary>
        void InternalParseAttribute(Attribute attribute)
        {
            switch (attribute.Type)
            {
                case AttributeType.ArraysConsistent:
                    isArraysSynchronizedMarkedManually = String.Equals(attribute.Value, "TRUE", StringComparison.InvariantCultureIgnoreCase);
                    break;
                case AttributeType.HiddenPort:
                    if (IsValid)
                    {
                        isHidden = String.Equals(attribute.Value, "TRUE", StringComparison.InvariantCultureIgnoreCase);
                    }
                    else
                    {
                        isHidden = false;
                    }
                    break;
                case AttributeType.InternalPort:
                    if (IsValid)
                    {
                        IsInternal = String.Equals(attribute.Value, "TRUE", StringComparison.InvariantCultureIgnoreCase);
                    }
                    else
                    {
                        IsInternal = false;
                    }
                    break;
                // An InputOutdated value of "TRUE" restores the marker without its original
                // alignment; any other value leaves the current marker unchanged.
                case AttributeType.InputOutdated:
                    if (String.Equals(attribute.Value, "TRUE", StringComparison.InvariantCultureIgnoreCase))
                    {
                        outdatedInputDataDetails = new OutdatedInputDataDetails(null);
                    }
                    break;
                default:
                    PortAttributesContainer.ParseAttribute(this, attribute);
                    break;
            }
        }
        
        /// <summary>
        /// UseLabel and Hidden attributes only act on a connected port whose source provides a
        /// label source; all other attribute types go to InternalParseAttribute.
        /// </summary>
        public void ParseAttribute(Attribute attribute)
        {
            if (attribute.Type == AttributeType.UseLabel || attribute.Type == AttributeType.Hidden)
            {
                if (Connection == null)
                {
                    return;
                }
                var labelSource = Connection.SourcePort.GetLabelSource();
                if (!IsConnected || labelSource == null)
                {
                    return;
                }
                // A Hidden attribute carries a label name; it is given to the source only when the
                // source has no label yet, the name is non-empty and it is unique in the variant
                // for that source's name.
                if (attribute.Type == AttributeType.Hidden)
                {
                    if (!labelSource.HasLabel && !string.IsNullOrEmpty(attribute.Value) &&
                        ParentMacroVariant.IsLabelUnique(attribute.Value, Connection.SourcePort.Name))
                    {
                        labelSource.DataSourceLabel = attribute.Value;
                    }
                }
                // Whenever the source ends up labelled, the connection switches to using the
                // label.
                if (labelSource.HasLabel)
                {
                    Connection.UseLabel();
                }
            }
            else
            {
                InternalParseAttribute(attribute);
            }
        }

        public void ParseAttributeAfterPaste(Attribute attribute)
        {
            InternalParseAttribute(attribute);
        }

        /// <summary>
        /// Writes the shared attributes, then one "TRUE" entry for each flag that is set, which
        /// matches the values InternalParseAttribute accepts; flags that are clear write nothing.
        /// </summary>
        public void WriteAttributes(Amr.List attributes)
        {
            PortAttributesContainer.WriteAttributes(this, Name, attributes);

            if (IsConnected)
            {
                var source = Connection.SourcePort.GetLabelSource();
                // UseLabel is written with an empty value and only when the connection actually
                // uses an existing label of its source.
                if (source != null && source.HasLabel && Connection.IsUsingLabel)
                {
                    attributes.Add(Attribute.MakeStruct(AttributeType.UseLabel, name, "", null));
                }
            }

            if (isArraysSynchronizedMarkedManually)
            {
                attributes.Add(Attribute.MakeStruct(AttributeType.ArraysConsistent, name, "TRUE", null));
            }
            if (isHidden)
            {
                attributes.Add(Attribute.MakeStruct(AttributeType.HiddenPort, name, "TRUE", null));
            }
            if (IsInternal)
            {
                attributes.Add(Attribute.MakeStruct(AttributeType.InternalPort, name, "TRUE", null));
            }
            if (outdatedInputDataDetails != null)
            {
                attributes.Add(Attribute.MakeStruct(AttributeType.InputOutdated, name, "TRUE", null));
            }
        }
        
        public void CopyAttributesFrom(IPortAttributesContainer container)
        {
            PortAttributesContainer.CopyAttributesFrom(this, container);
        }
        
        public bool ContainsIdentifier(string identifier)
        {
            return PortAttributesContainer.ContainsIdentifier(this, identifier);
        }

        public void InitAttributes()
        {
            PortAttributesContainer.InitAttributes(this);
        }
        #endregion

        #region problems
        /// <summary>
        /// Must agree with GetIssues. An invalid port is an Error even when the parent is disabled,
        /// while the other levels are reported only for an enabled parent; this method stops at the
        /// first match.
        /// </summary>
        public override bool HasIssues(ProgramProblemLevelCollection levels)
        {
            if (levels.Contains(ProgramProblemLevel.Error) && !IsValid)
            {
                return true;
            }

            if (parent != null && !parent.IsEffectivelyDisabled)
            {
                if (levels.Contains(ProgramProblemLevel.Warning) && outdatedInputDataDetails != null)
                {
                    return true;
                }
                if (levels.Contains(ProgramProblemLevel.Question) && HasMandatoryInputNotSet())
                {
                    return true;
                }
                if (levels.Contains(ProgramProblemLevel.Info) && IsInputUnused())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yields every matching problem in order of level, so one port can report several issues,
        /// for example an outdated alignment warning together with a mandatory-input question.
        /// </summary>
        public override IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
        {
            if (levels.Contains(ProgramProblemLevel.Error) && !IsValid)
            {
                yield return GetProblemDescription();
            }
            
            if (parent != null && !parent.IsEffectivelyDisabled)
            {
                if (levels.Contains(ProgramProblemLevel.Warning) && outdatedInputDataDetails != null)
                {
                    yield return new AlignedInputDataOutdated(this);
                }
                if (levels.Contains(ProgramProblemLevel.Question) && HasMandatoryInputNotSet())
                {
                    yield return new MandatoryInputNotSet(this);
                }
                if (levels.Contains(ProgramProblemLevel.Info) && IsInputUnused())
                {
                    yield return new ExpressionInputNotUsed(this);
                }
            }
        }

        /// <summary>
        /// Only expression inputs can be unused: the input counts as used when any output of the
        /// expression references its alias or name, or when it is connected with a valid
        /// conditional, optional or array mode.
        /// </summary>
        private bool IsInputUnused()
        {
            if (InputType is ExpressionInput input)
            {
                foreach (var output in input.Parent.Outputs)
                {
                    if (output.IsUsingVariable(input.AliasOrName))
                    {
                        return false;
                    }
                }

                if (IsConnected && ConnectionMode.IsValid &&
                    (ConnectionMode.IsConditionalOrOptional || ConnectionMode.IsAnyArray))
                {
                    return false;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// True for a mandatory input with no connection, a concrete type, no expansion and a value
        /// that ContainsDefaultValue reports as still the default; it drives both the Question
        /// problem and the Unready flag.
        /// </summary>
        public bool HasMandatoryInputNotSet()
        {
            return InputType.IsMandatory && !IsConnected && !IsUninstantiated && !IsExpanded && ContainsDefaultValue;
        }
        
        #endregion

        /// <summary>
        /// Hides the port when the repository input's default hidden state includes the given
        /// level; Full changes nothing. The flag is set directly, with no disconnect, transaction
        /// or notification, and the port is never unhidden here.
        /// </summary>
        internal void PerformAutomaticHide(PortVisibilityLevel level)
        {
            if (level == PortVisibilityLevel.Full)
                return;
            if (level == PortVisibilityLevel.Compact &&
                (pinType.DefaultHiddenState & PortDefaultHiddenState.HiddenInCompact) != 0)
                isHidden = true;
            if (level == PortVisibilityLevel.Minimal &&
                (pinType.DefaultHiddenState & PortDefaultHiddenState.HiddenInMinimal) != 0)
                isHidden = true;
        }
    }
}
