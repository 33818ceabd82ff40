/*
 * Represents one output port of a filter instance in the program model. It wraps a repository
 * output definition, from which it resolves a concrete data type using the parent's type parameter
 * and instance mode. User-editable state (hidden flag, data source label, bound channel, limits,
 * identifier) is kept in fields and mirrored into an attribute collection; that collection is the
 * persisted form, and OnAttributesChanged copies it back into the fields. HasIssues and GetIssues
 * run validation at error, warning and info levels. For execution, PrepareForExecution must
 * resolve the executor port index before LockDataStream can return anything but an empty stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.ProgramAnalysis;
using WelreVio.Repository;
using WelreVio.Expressions;
using ZENLEVIO.Common;
using WelreVio.Program.Problems;
using Amr;

namespace WelreVio.Program
{
	/// <summary>
	/// An output is virtual when its repository output carries a non-empty Property. It then
	/// exposes one property of a base output, found through PropertyBaseName, and it cannot take a
	/// channel binding.
	/// </summary>
	public class FilterInstanceOutput : OutputPort, IHideablePort, IFilterInstancePort, IPortAttributesContainer, ILabelablePort
	{
		public const string AmrTypeName = "OutputArg";

		/// <summary>
		/// A value of -1 means the port is not bound to an executor output. PrepareForExecution
		/// sets it, ResetExecutionState clears it, and LockDataStream returns an empty stream while
		/// it is negative.
		/// </summary>
		private int executorPortIndex = -1;
		/// <summary>
		/// Filled lazily by LockDataStream from the type name the executor reports. It is cleared
		/// whenever the index is resolved again, so a type cached for an earlier run is never
		/// reused.
		/// </summary>
		private Amr.Type executorPortType;

		WelreVio.Repository.IRepoOutput pinType;
		FilterInstance parent;
		string name; //this is the base port name as showed to the user (can differ from repoOutput) e.g for out.Width the name is Width
		/// <summary>
		/// Null means the type is not resolved yet. DataType then reports PinDataType.UnknownType
		/// and IsValid treats the port as valid; ResyncPinType sets it to null and RefreshPortType
		/// computes it again.
		/// </summary>
		PinDataType currentDataType;
        bool isHidden;
        bool dropWhenDisconnected;

        string dataSourceLabel;
       

        /// <summary>
        /// Null arguments throw ArgumentException. The data type comes from the parent's current
        /// instance mode, and InitAttributes runs last so the new collection sees the final name
        /// and state.
        /// </summary>
        internal FilterInstanceOutput(FilterInstance parent, WelreVio.Repository.IRepoOutput type)
		{
			if (parent == null || type == null)
				throw new ArgumentException();
			this.parent = parent;
			this.pinType = type;
			this.name = type.Name;
			this.currentDataType = FindOutputDataType(parent.InstanceMode);
			this.identifier = string.Empty;
			InitAttributes();
		}

		/// <summary>
		/// Used by CloneDeep. It maps the repository output to its counterpart in the new parent's
		/// filter type and copies user state, but resets execution state, so the clone needs its
		/// own PrepareForExecution. CloneDeep then replaces the attributes built here with a clone
		/// of the source's attributes.
		/// </summary>
		FilterInstanceOutput( FilterInstanceOutput stencil, FilterInstance parentFilterInstance )
			: base( stencil )
		{
			pinType = (WelreVio.Repository.IRepoOutput)stencil.pinType.GetCounterpartInOtherRepoItem( parentFilterInstance.FilterType );
			parent = parentFilterInstance;
			name = stencil.name;
			currentDataType = stencil.currentDataType;
			isHidden = stencil.isHidden;
			dropWhenDisconnected = stencil.dropWhenDisconnected;
			identifier = stencil.identifier;
			executorPortIndex = -1;
			executorPortType = null;
			dataSourceLabel = stencil.dataSourceLabel;
			channel = stencil.channel;
			InitAttributes();
		}

		/// <summary>
		/// Returns false and changes nothing when the repository output, the computed type and the
		/// name are all unchanged. Otherwise limits are dropped if the cached type differs from the
		/// new declared type, the cached type becomes unknown until RefreshPortType runs, and name
		/// and attribute owner follow the new definition.
		/// </summary>
		internal bool ResyncPinType(WelreVio.Repository.IRepoOutput newPinType)
		{
			// This is computed from the current pinType, not newPinType, so it detects a cached
			// type that has gone stale, not a change in the new definition.
			PinDataType currentType = FindOutputDataType(parent.InstanceMode);

			if (newPinType == pinType && currentDataType == currentType && name == newPinType.Name)
				return false;

			if (currentDataType != newPinType.Type)
			{
				Limit = null;
				ElementLimit = null;
			}

			pinType = newPinType;
			currentDataType = null;

			// Once the new definition is valid, the port is no longer removed automatically when
			// its last connection goes (see OnConnectionRemoved).
			if (newPinType.IsValid)
				DropWhenDisconnected = false;

			name = newPinType.Name;
			attributes.OwnerName = name;
			return true;
		}

		/// <summary>
		/// An empty identifier is written as "Nil". SetIdentifier turns "Nil" back into an empty
		/// string, so an empty identifier survives a round trip.
		/// </summary>
		internal Amr.Struct ToAmr()
		{
			Amr.Struct amr = new Amr.Struct(Amr.Type.Env.GetType(AmrTypeName));
			amr["Name"].asString().Value = PropertyBaseName;
			amr["LValue"].asString().Value = string.IsNullOrEmpty(identifier) ? "Nil" : identifier;
			amr["Property"].asString().Value = Property.ToString();
			return amr;
		}

		public override string Name
		{
			get { return name; }
		}

		public override PortPropertyName Property
		{
			get { return pinType.Property; }
		}

		public string PropertyBaseName
		{
			get { return pinType.GetPropertyBasePortName(); }
		}

		public override string ShortLocationDescription
		{
			get
			{
				// For a parent whose short description is "Filter1" and a port named Width, this
				// gives "Filter1.Width".
				return string.Format("{0}.{1}", ParentDescription.ShortLocationDescription, Name);
			}
		}

		public override string FullLocationDescription
		{
			get
			{
				return string.Format("{0}.{1}", ParentDescription.FullLocationDescription, Name);
			}
		}

		public override IDescribedItem ParentDescription
		{
			get { return parent; }
		}

		public override string ItemType
		{
			get { return ZENLEVIO.Common.Translator.Tr("Filter instance output"); }
		}

		public override bool IsValid
		{
			// The port is invalid when the repository output is invalid or the resolved type is
			// invalid; an unresolved (null) type does not make it invalid by itself.
			get { return (currentDataType?.IsValid ?? true) && pinType.IsValid; }
		}

		public override IProgramProblem GetProblemDescription()
		{
			// Callers must first check IsValid; calling this on a valid port throws.
			if (IsValid)
				throw new System.ApplicationException("Valid object can't return the problem description.");
			return new InvalidPortDescription(this);
		}

		/// <summary>
		/// Decides whether an info-level unused-output problem applies. A non-virtual output that
		/// is neither an expression output nor virtual never counts as unused, because only the
		/// expression and virtual branches below can return true.
		/// </summary>
		bool IsOutputUnused()
		{
            // Having a status or statistics companion output, or any connection, is enough to
            // count as used.
            if (IsChecked || IsMonitored || IsConnected)
            {
                return false;
            }
            // For a base output, each virtual sibling expanded from it is examined. These calls
            // cannot recurse further, because the siblings are virtual and skip this loop.
            if (!IsVirtual)
            {
                foreach (var virtualOutput in parent.Outputs.Where(p => p.IsVirtual && p.PropertyBaseName == Name))
                {
                    if (!virtualOutput.IsOutputUnused())
                    {
                        return false;
                    }
                    //Filters with dynamic outputs (default outputs) are always valid regardless of what output type is instantiated.
                    //Thus we will have valid virtual outputs for all possible properties. We want to inform user that unneeded
                    //properties are unused, but we don't want to spam the user with messages about all properties unused.
                    //Filter behavior is pretty simple then: for every 'meaningful' this (non-virtual) output we generate an info 
                    //about an unused output. To determine if output is 'meaningful' we check if the port property would generate
                    //any issues if filter instance would be instantiated with the type of this (non-virtual) output. If there
                    //are no issues the output is not used and we should inform user about it.
                    else
                    {
                        var issues = virtualOutput.GetIssues(ProgramProblemLevel.Info.Single())
                            .Where(i => i.IsIgnorableUnusedPortProblem()).ToList();
                        // An unused-port problem that the user has marked as ignored on a sibling
                        // makes the base output count as used, so it is not reported again here.
                        if (issues.Any())
                        {
                            if (issues.Where(i => i.IsIgnored).Any())
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            var expressionOutput = OutputType as ExpressionOutput;
            if (expressionOutput != null)
            {
                // An expression output is used if any of its virtual siblings is connected,
                // checked, monitored or otherwise used.
                if (parent.Outputs.Where(p => p.IsVirtual && p.PropertyBaseName == Name && (p.IsConnected || p.IsChecked || p.IsMonitored || !p.IsOutputUnused())).Any())
                {
                    return false;
                }
                // Only expression outputs after this one in the expression's output order are
                // searched for a reference to its alias or name. With outputs A, B, C and this
                // being B, only C is checked. If this output is not in the list, nothing is
                // searched.
                foreach (var output in expressionOutput.Parent.Outputs.SkipWhile(o => o != expressionOutput).Skip(1))
                {
                    if (output.IsUsingVariable(expressionOutput.AliasOrName))
                        return false;
                }
                return true;
            }

            // A virtual output that is not a statistics or status port is unused unless its base
            // output is missing or shows this property by default.
            if (IsVirtual && !IsStatisticsPort && !IsStatusPort)
            {
                var composite = ParentFilter.FindOutput(PropertyBaseName);
                if (composite == null || !composite.OutputType.HasPropertyExpandedByDefault(Property))
                    return true;
            }
			return false;
		}

		/// <summary>
		/// Boolean counterpart of GetIssues. It returns at the first failing check without building
		/// problem objects.
		/// </summary>
		public override bool HasIssues(ProgramProblemLevelCollection levels)
		{
			if (levels.Contains(ProgramProblemLevel.Error))
			{
                if (!IsValid)
				{
					return true;
				}

				string own;
				// The out parameter is needed only for the problem text in GetIssues; here just
				// the result matters.
				if (this.HasLabel && !DataSourceHelper.CanLabelPort(this, DataSourceLabel, out own))
				{
					return true;
                }

                var expressionOutput = OutputType as ExpressionOutput;
                if (expressionOutput != null && expressionOutput.VerificationResults != null)
				{
                    if (!expressionOutput.IsFormulaValid)
					{
						return true;
					}
				}

				// Channel-access filters are exempt, because their channel comes from the
				// repository item (see Channel) rather than from a binding on this port.
				if (HasChannel && parent.FilterType.FilterKind != WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					if (!CanBindOfflineChannels || IsChannelBoundInNonAcquireSection || IsChannelReused)
					{
						return true;
					}
					ChannelInfo channelInfo;
					if (ParentMacro.DataSet.HasChannel(this.Channel, out channelInfo))
					{
						// A known channel matches when its type equals either the port's full type
						// name or its basic type name.
						if (channelInfo.Type != DataType.GetTypeName() && channelInfo.Type != DataType.GetBasicTypeName())
					{
							return true;
						}
					}
					else
					{
						if (!ParentMacro.DataSet.HasChannel(this.Channel))
						{
							return true;
						}
						else
						{
							if (!CanBindOfflineChannels || IsChannelBoundInNonAcquireSection || IsChannelReused)
							{
								return true;
							}
						}
					}
				}
			}

			// Warning when a channel is bound but the macro's data set does not contain it.
			if (levels.Contains(ProgramProblemLevel.Warning))
			{
				if (parent.FilterType.FilterKind != WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					if (HasChannel)
					{
						if (!ParentMacro.DataSet.HasChannel(this.Channel))
						{
							return true;
						}
					}
				}
			}

			if (levels.Contains(ProgramProblemLevel.Warning))
			{
				if (parent.FilterType.FilterKind != WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					if (this.IsConnected)
					{
						if (ParentFilter.IsIOFunction || ParentFilter.IsIOLoopGenerator)
						{
							// For a virtual output the channel check applies to its base output.
							// If the base output cannot be found, no warning is raised.
							var ownerOutput = this.IsVirtual ? ParentFilter.FindOutput(PropertyBaseName) : this;
							if (ownerOutput != null && ownerOutput.HasChannel == false)
							{
								return true;
							}
						}
					}
				}
            }

            if (levels.Contains(ProgramProblemLevel.Info))
            {
                if (this.IsOutputUnused())
                {
                    return true;
                }
			}
			return false;
		}

		/// <summary>
		/// This is an iterator, so nothing is evaluated until it is enumerated, and port state is
		/// read at that moment. Problems come in level order: errors, then warnings, then infos.
		/// </summary>
		public override IEnumerable<IProgramProblem> GetIssues(ProgramProblemLevelCollection levels)
		{
			if (levels.Contains(ProgramProblemLevel.Error))
			{
				string own;

                var expressionOutput = OutputType as WelreVio.Expressions.ExpressionOutput;
				if (expressionOutput != null)
				{

					// When an expression output has no verification results, all formula checks
					// are skipped, including the general validity check.
					if (expressionOutput.VerificationResults != null)
					{
						// Each verification error becomes its own problem. The generic
						// invalid-port and invalid-formula problems are reported only when there
						// are no such errors.
						if (expressionOutput.VerificationResults.Errors.Count > 0)
						{
							foreach (var error in expressionOutput.VerificationResults.Errors)
							{
								yield return new InvalidFormulaProblem(this, error.Message);
							}
						}
						else
						{
							if (!this.IsValid)
							{
								yield return this.GetProblemDescription();
							}
							if (!expressionOutput.IsFormulaValid)
							{
								yield return new InvalidFormulaProblem(this, ZENLEVIO.Common.Translator.Tr("Invalid formula description."));
							}
						}
					}

					// Duplicate output names on the same filter are reported only for expression
					// outputs.
					if (ParentFilter.Outputs.Where(o => o != this && o.Name == Name).Any())
					{
						yield return new ReusedOutputNameProblem(this);
					}
				}
				else
				{
					if (!this.IsValid)
					{
						yield return this.GetProblemDescription();
					}
				}

				if (this.HasLabel && !DataSourceHelper.CanLabelPort(this, DataSourceLabel, out own))
				{
					yield return new InvalidDataSourceLabelNameProblem(this, own);
				}

				// These channel checks stop at the first failure, so only one problem is reported.
				// For example, a virtual output with a channel gets only the unboundable problem,
				// even if the channel is also reused.
				if (HasChannel && parent.FilterType.FilterKind != WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					if (!CanBindOfflineChannels)
					{
						yield return new ChannelBoundToUnboundableOutputProblem(this);
					}
					else if (IsChannelBoundInNonAcquireSection)
					{
						yield return new ChannelBoundInNonAcquireSectionProblem(this);
					}
					else if (IsChannelReused)
					{
						yield return new OutputChannelReusedProblem(this);
					}
					else
					{
						ChannelInfo channelInfo;
						if (ParentMacro.DataSet.HasChannel(this.Channel, out channelInfo))
						{
							if (channelInfo.Type != DataType.GetTypeName() && channelInfo.Type != DataType.GetBasicTypeName())
							{
								yield return new MismatchedChannelType(this, channelInfo);
							}
						}
						else
						{
							if (!ParentMacro.DataSet.HasChannel(this.Channel))
							{
								yield return new PortChannelNotFound(this);
							}
						}
					}
				}
			}

			if (levels.Contains(ProgramProblemLevel.Warning))
			{
				if (parent.FilterType.FilterKind != WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					if (this.IsConnected)
					{
						if (ParentFilter.IsIOFunction || ParentFilter.IsIOLoopGenerator)
						{
							var ownerOutput = this.IsVirtual ? ParentFilter.FindOutput(PropertyBaseName) : this;
							if (ownerOutput != null && ownerOutput.HasChannel == false)
							{
								yield return new OutputChannelNotSet(this);
							}
						}
					}
				}
			}

			// An unused output can produce up to three info problems, one for each kind that
			// applies: expression, virtual and labelled.
			if (levels.Contains(ProgramProblemLevel.Info))
            {
                if (IsOutputUnused())
                {
                    if (OutputType is WelreVio.Expressions.ExpressionOutput)
                    {
                        yield return new ExpressionOutputNotUsed(this);
                    }

                    if (IsVirtual)
                    {
                        yield return new PropertyOutputNotUsed(this);
                    }

                    if (HasLabel)
                    {
                        yield return new DataSourceLabelNotUsed(this);
                    }
                }
			}
		}

		public bool IsDefinedInRepoItem
		{
			// False for any output whose repository output is not among the outputs declared by
			// the parent's filter type.
			get { return parent.FilterType.Outputs.Contains(pinType); }
		}

		public FilterInstance ParentFilter
		{
			get { return parent; }
		}

		public override Macrofilter ParentMacro
		{
			get { return ParentMacroSection.ParentMacro; }
		}

		public override ProgramModule ParentModule
		{
			get { return ParentMacro.ParentModule; }
		}

		public override MacrofilterVariant ParentMacroVariant
		{
			get { return ParentMacroSection.ParentVariant; }
		}

		public override MacrofilterVariantSection ParentMacroSection
		{
			get { return parent.ParentSection; }
		}

		public override ProgramModel ParentProgram
		{
			get { return parent.ParentProgram; }
		}

		public WelreVio.Repository.IRepoOutput OutputType
		{
			get { return pinType; }
		}

		public override string Identifier
		{
			get { return identifier; }
		}

		public override PinDataType DataType
		{
			get
			{
				return currentDataType ?? PinDataType.UnknownType;
			}
		}

		/// <summary>
		/// Resolves the declared type against the parent's type parameter when that parameter is
		/// concrete. It then trims the declared core modifier pattern from the start of the actual
		/// one, returning only the modifiers the resolved type adds.
		/// </summary>
		public DataTypePattern GetEffectiveTypeModifier()
		{
			var portType = OutputType.Type;
			if (portType.IsGeneric && !ParentFilter.TypeParam.IsGeneric)
			{
				portType = portType.Concretize(ParentFilter.TypeParam);
			}
			return DataType.CoreModifierPattern.TrimStart(portType.CoreModifierPattern);
		}

		public override string Tip
		{
			get { return pinType.Tip; }
		}

		public bool IsHidden
		{
			get { return isHidden; }
			set
			{
				// Setting the same value does nothing, so no transaction or notification fires.
				if (isHidden == value)
					return;
				OnIsHiddenChanged(value);
			}
		}

		/// <summary>
		/// Outputs of this class are never internal, and assignments are ignored.
		/// </summary>
		bool IHideablePort.IsInternal
		{
			get { return false; }
			set { }
		}

		public string DataSourceLabel
		{
			get { return dataSourceLabel; }
			set
			{
				if (value != dataSourceLabel)
				{
					InternalSetLabel(value);
				}
			}
		}

		/// <summary>
		/// Runs as one change transaction. Hiding disconnects the port first, so a hidden port
		/// never keeps connections. The field changes between the before and after visibility
		/// notifications.
		/// </summary>
		void OnIsHiddenChanged(bool newValue)
		{
			ChangeService.BeginTransaction();
			try
			{
				if (newValue)
					DisconnectAll();

				ChangeService.OnBeforePortVisibilityChanged(this);
				this.isHidden = newValue;
				ChangeService.OnPortVisibilityChanged(this);
				ChangeService.OnInstanceChanged(ParentFilter);

				// If the repository defines a default hidden state, the choice is stored as an
				// explicit override of that default; otherwise it is stored as the plain hidden
				// flag.
				if (this.OutputType.DefaultHiddenState != PortDefaultHiddenState.None)
				{
					this.Attributes.SetExplicitHidden(newValue);
				}
				else
				{
					this.Attributes.IsHidden = newValue;
				}
				ChangeService.OnFilterInstancePortAttributeChanged(this, AttributeType.HiddenPort);
			}
			finally
			{
				ChangeService.EndTransaction();
			}
		}

		/// <summary>
		/// The field and the attribute are updated together inside one transaction. Expression
		/// repository items rebuild their labels, and the old value is passed to
		/// OnPortLabelChanged.
		/// </summary>
		void InternalSetLabel(string value)
		{
			ParentProgram.ChangeService.BeginTransaction();
			try
			{
				var oldValue = this.dataSourceLabel;

				this.dataSourceLabel = value;
				this.Attributes.LabelDataSource = value;

				var expressionFilter = ParentFilter.FilterType as ExpressionRepoItem;
				if (expressionFilter != null)
				{
					expressionFilter.PerformLabelsUpdate();
				}

				ParentProgram.ChangeService.OnPortLabelChanged(this, oldValue);
				NotifyLabelChanged();
			}
			finally
			{
				ParentProgram.ChangeService.EndTransaction();
			}
		}

		public bool HasLabel
		{
			get { return !string.IsNullOrEmpty(this.DataSourceLabel); }
		}

		/// <summary>
		/// Returns an empty stream when there is no executor instance, when the port has not been
		/// prepared (negative index), or when the instance id is negative.
		/// </summary>
		public override ZENLEVIO.Common.PortStreamRef LockDataStream(int instanceId, int timeout)
		{
			var executorInstancePtr = parent.ExecutorInstancePtr;
			if (executorInstancePtr == System.IntPtr.Zero || executorPortIndex < 0 || instanceId < 0)
				return PortStreamRef.Empty;

			// The executor's type name is converted to an Amr type once and cached. An empty name
			// returns an empty stream and leaves the cache empty, so the next call tries again.
			if (executorPortType == null)
			{
				var amrTypeName = ZENLEVIO.Common.Executor.GetOutputType(parent.ExecutorInstancePtr, executorPortIndex);
				if (string.IsNullOrEmpty(amrTypeName))
					return PortStreamRef.Empty;

				PinDataType typeInfo = new PinDataType(amrTypeName);
				executorPortType = typeInfo.ToAmrType();
			}

			return ZENLEVIO.Common.Executor.LockOutputStream(executorInstancePtr, executorPortIndex, instanceId, executorPortType, timeout);
		}

		public bool IsVirtual
		{
			get { return pinType.Property.IsEmpty == false; }
		}

		/// <summary>
		/// Every output is persistent except a virtual one whose repository output is a
		/// FilterInstanceVirtualRepoOutput reporting otherwise.
		/// </summary>
		public bool IsPersistent
		{
			get
			{
				if (IsVirtual)
				{
					var virtualRepoOutput = OutputType as FilterInstanceVirtualRepoOutput;
					if (virtualRepoOutput != null)
						return virtualRepoOutput.IsPersistent;
				}
				return true;
			}
		}

		public override bool IsDiagnostic
		{
			get { return pinType.IsDiagnostic; }
		}

		public override bool IsParentInDiagnosticMode
		{
			get
			{
				// The parent's mode flags are consulted only while that mode is valid; an invalid
				// mode reads as not diagnostic.
				if (parent.InstanceMode.IsValid)
					return parent.InstanceMode.IsDiagnostic;
				return false;
			}
		}

		public override bool IsParentDisabled
		{
			get
			{
				if (this.parent.InstanceMode.IsValid)
					return this.parent.InstanceMode.IsDisabled;
				return false;
			}
		}

		public override bool IsParentOnlineOnly
		{
			get
			{
				// True if either the parent itself or its valid instance mode is online-only.
				return this.parent.IsOnlineOnly || (this.parent.InstanceMode.IsValid ? this.parent.InstanceMode.IsOnlineOnly : false);
			}
		}

		public override bool IsParentOfflineOnly
		{
			get
			{
				return this.parent.IsOfflineOnly || (this.parent.InstanceMode.IsValid ? this.parent.InstanceMode.IsOfflineOnly : false);
			}
		}

		public override bool IsParentUnready
		{
			get
			{
				if (this.parent.InstanceMode.IsValid)
					return this.parent.InstanceMode.IsUnready;
				return false;
			}
		}

		public bool CanBindOfflineChannels
		{
			get
			{
				// Both conditions must hold: the parent must allow offline channel binding, and
				// the port must not be virtual.
				if (!parent.CanBindOfflineChannels)
					return false;

				//we do not allow to channel bind virtual ports, as we don't know their data type
				if (IsVirtual)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Checks run in order, and the first one that applies decides. An invalid port, a
		/// channel-access filter, a non-IO filter, a queue-access filter, or a filter with offline
		/// execution enabled is never online-only. Outside the acquire section the port is
		/// online-only. Inside it, the port is online-only only when its master output lacks a
		/// channel. Example: an IO filter output in acquire with a bound channel returns false.
		/// </summary>
		public override bool IsOnlineOnly
		{
			get
			{
				if (!this.IsValid)
					return false;
				if (parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
					return false;

				if (!parent.IsIOFunction && !parent.IsIOLoopGenerator || parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.QueueAccessBlock)
				{
					return false;
				}

				var native = parent.FilterType as NativeFilterRepoItem;
				if (native != null)
				{
					if (native.IsOfflineExecutionEnabled)
						return false;
				}
				else
				{
					var macroFilter = parent.FilterType as Macrofilter;
					if (macroFilter != null && macroFilter.IsOfflineExecutionEnabled)
						return false;
				}

				if (!parent.ParentSection.IsAcquire)
					return true;

				FilterInstanceOutput masterOutput;
				if (this.IsVirtual)
				{
					// !!! If output is virtual, we use master channel bind check.
					masterOutput = parent.FindOutput(PropertyBaseName);
				}
				else
				{
					masterOutput = this;
				}


				if (masterOutput == null || masterOutput.HasChannel == false)
					return true;

				return false;

			}
		}

		public override bool IsOfflineOnly
		{
			get
			{
				if (!this.IsValid)
					return false;
				if (parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Starts from Normal and adds one flag for each parent or port condition that holds.
		/// ConnectionMode.Invalid is returned only when the combined flags equal the enum's default
		/// value.
		/// </summary>
		protected internal override ConnectionMode ImposedConnectionMode
		{
			get
			{
				var flags = ConnectionMode.ModeFlags.Normal;
				if (IsDiagnostic || IsParentInDiagnosticMode)
					flags |= ConnectionMode.ModeFlags.Diagnostic;
				if (IsParentDisabled)
					flags |= ConnectionMode.ModeFlags.Disabled;
				if (IsParentOnlineOnly)
					flags |= ConnectionMode.ModeFlags.OnlineOnly;
				if (IsParentOfflineOnly)
					flags |= ConnectionMode.ModeFlags.OfflineOnly;
				if (IsParentUnready)
					flags |= ConnectionMode.ModeFlags.Unready;
				if (flags == default(ConnectionMode.ModeFlags))
					return ConnectionMode.Invalid;
				return new ConnectionMode(flags);
			}
		}

		internal bool DropWhenDisconnected
		{
			get { return dropWhenDisconnected; }
			set { dropWhenDisconnected = value; }
		}

		/// <summary>
		/// Returns Name except for a valid, non-generic virtual output whose base output has a
		/// structured core type and whose property no other output already exposes. In that case it
		/// returns a prefix plus the property, for example "out.Width" when no other output shows
		/// Width.
		/// </summary>
		public override string GetDisplayableName()
		{
			if (this.IsValid == false)
				return Name;

			if (!IsVirtual || DataType.IsGeneric)
				return Name;

			var basePort = ParentFilter.FindOutput(PropertyBaseName);
			if (DataType == null || basePort == null || basePort.DataType == null)
				return Name;
			if (!basePort.DataType.IsValid)
				return Name;

			var basePortCoreType = basePort.DataType.GetCoreType();
			var basePortCoreTypeAmr = basePortCoreType.ToAmrType();
			if (!basePortCoreTypeAmr.GetSetting(TypeSettings.Structured))
				return Name;

            string missingOutputPropertyPrefix = "out";
			// Other outputs are compared by their name after the prefix is removed and by their
			// Property. Non-virtual ones are also checked for a visible property with the same
			// name. The prefix used comes from whichever output was examined last.
			foreach (var other in ParentFilter.Outputs)
			{
				if (other == this || other == basePort)
					continue;

				string otherName = other.Name;
				if (other.IsDiagnostic)
				{
					otherName = otherName.Substring("diag".Length);
					missingOutputPropertyPrefix = "diag";
				}
				else
				{
					otherName = otherName.Substring("out".Length);
					missingOutputPropertyPrefix = "out";
				}

				if (otherName == Property.ToString() || other.Property == Property)
					return Name;

				if (other.IsVirtual)
					continue;

				IEnumerable<DataTypeProperty> propertyCandidates = other
					.GetAllProperties(OutputPropertyFamily.All)
					.Where(p => p.IsHidden == false);
				if (propertyCandidates.Where(p => Property.Equals(p.Name)).Any())
					return Name;
			}

			return missingOutputPropertyPrefix + "." + Property.ToString();
		}

		public override IUndoPortLocator CreatePortLocator()
		{
			return new UndoInstanceOutputLocator(this);
		}

		public bool IsUninstantiated
		{
			// True while the declared type is generic and the parent's type parameter is still
			// generic, so no concrete type can be resolved yet.
			get { return this.OutputType.Type.IsGeneric && ParentFilter.TypeParam.IsGeneric; }
		}

		string channel;

		public string Channel
		{
			get
			{
				// For a non-virtual output of a channel-access filter, the channel comes from the
				// repository item and the stored field is ignored.
				if (IsVirtual == false && parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					var channelAccess = parent.FilterType as ChannelAccessRepoItem;
					if (channelAccess != null)
					{
						return channelAccess.Channel.Name;
					}
				}
				return channel;
			}
			internal set
			{
                if (!string.Equals(channel, value))
                {
                    // A non-empty channel is rejected on non-IO filters and on virtual outputs.
                    // The rejection is skipped while an undo is being replayed.
                    if (!string.IsNullOrEmpty(value) && ChangeService.UndoEngine?.UndoInProgress != true)
                    {
                        if (!ParentFilter.IsIOFunction && !ParentFilter.IsIOLoopGenerator)
                        {
                            throw new System.InvalidOperationException(
                                "Channels can only be bound to the IO filter outputs.");
                        }

                        if (IsVirtual)
                        {
                            throw new System.InvalidOperationException(
                                "Channels cannot be bound to the property outputs.");
                        }
                    }

                    // The undo action records the old and new channel before the change is
                    // applied.
                    if (ChangeService.IsUndoEngineActive)
                    {
                        ChangeService.UndoEngine.AddUndoAction(new BindedChannelChangeUndoAction(this, channel, value));
                    }

                    SetChannelInternal(value);

                    ChangeService.OnFilterInstanceOutputChannelChanged(this);
                }
			}
		}



		public void RemoveChannel()
		{
			this.SetChannel(ChannelInfo.Empty, DataSetInfo.Empty);
		}

		/// <summary>
		/// OutputInstance allows to bind channel including all datasets size, which will be transferred to 
		/// the macrofilter
		/// </summary>
		public void SetChannel(ChannelInfo channel, DataSetInfo dataset)
		{
			try
			{
				ChangeService.BeginTransaction();

				if (IsVirtual == false && parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					var channelAccess = parent.FilterType as ChannelAccessRepoItem;
					if (channelAccess != null)
					{
						channelAccess.SetChannel(channel, dataset);
						return;
					}
				}

				// Clearing the channel also drops the parent macro's data set if it is no longer
				// needed. Binding a channel installs the given data set on the macro.
				if (channel.IsEmpty)
				{
					this.Channel = null;
					ParentMacro.RemoveRedundantDataSet();
				}
				else
				{
					this.Channel = channel.Name;
					ParentMacro.DataSet = dataset;
				}
			}
			finally
			{
				ChangeService.EndTransaction();
			}
		}

		public bool HasChannel
		{
			get
			{
				return !string.IsNullOrEmpty(this.Channel);
			}
		}

		/// <summary>
		/// Sets the channel without validation or undo, and keeps the Channel attribute in step
		/// with it (removed when the channel is empty).
		/// </summary>
		internal void SetChannelInternal(string value)
		{
			channel = value;
			if (HasChannel)
			{
				attributes[AttributeType.Channel] = new Attribute(AttributeType.Channel, Name, channel);
			}
			else
			{
				attributes[AttributeType.Channel] = null;
			}

			// Collects, without duplicates, every filter instance fed by this output or by any
			// output sharing its PropertyBaseName, such as the base output and its virtual
			// siblings. The list is built before any refresh runs.
			var filters = parent.Outputs.Where(o => o.PropertyBaseName == PropertyBaseName)
										.Where(o => o.IsConnected)
										.SelectMany(o => o.Connections)
										.Select(c => c.DestinationPort)
										.OfType<FilterInstanceInput>()
										.Select(input => input.ParentFilter)
										.Distinct()
										.ToList();

			// recursive refreshing is necessary when bindind channel
			parent.RefreshInstanceMode();
			// The parent is refreshed first, then each downstream filter's input modes and
			// instance mode.
			foreach (var f in filters)
			{
				f.RefreshInputModes();
				f.RefreshInstanceMode();
			}
		}

		string identifier;
		/// <summary>
		/// Null becomes empty, the value is trimmed, and "Nil" also becomes empty, matching ToAmr.
		/// An unchanged value skips the in-use check, so the port's own identifier is never
		/// rejected as a duplicate. A non-empty identifier already in use throws.
		/// </summary>
		internal void SetIdentifier(string value)
		{
			if (value == null)
				value = string.Empty;

			value = value.Trim();

			if (value == "Nil")
				value = string.Empty;

			if (identifier != value)
			{
				if (value != string.Empty && parent.ParentMacro.IsIdentifierInUse(value))
					throw new InvalidOperationException(string.Format("Identifier \"{0}\" set for port \"{1}\" is already in use.", value, this.FullLocationDescription));
				identifier = value;
			}
		}

		public void EnsureHasIdentifier()
		{
			if (!string.IsNullOrEmpty(identifier))
				return;
			AssignNewUniqueIdentifier();
		}

		/// <summary>
		/// Generates "con_" followed by a GUID with dashes replaced by underscores, and repeats
		/// until the parent macro reports the identifier unused.
		/// </summary>
		public void AssignNewUniqueIdentifier()
		{
			string newIdentifier;
			do
			{
				newIdentifier = "con_" + Guid.NewGuid().ToString().Replace('-', '_');
			}
			while (parent.ParentMacro.IsIdentifierInUse(newIdentifier));
			identifier = newIdentifier;
		}

		internal void ClearIdentifier()
		{
			identifier = string.Empty;
		}

		/// <summary>
		/// Looks up the executor output index by the repository output's name. A missing executor
		/// instance or an unknown name resets execution state. On success the cached type is
		/// cleared, so LockDataStream asks the executor for it again.
		/// </summary>
		internal void PrepareForExecution()
		{
			var executorInstancePtr = parent.ExecutorInstancePtr;
			if (executorInstancePtr == System.IntPtr.Zero)
			{
				ResetExecutionState();
				return;
			}

			executorPortIndex = ZENLEVIO.Common.Executor.GetInstanceOutputIndex(parent.ExecutorInstancePtr, pinType.Name);
			if (executorPortIndex < 0)
			{
				ResetExecutionState();
				return;
			}

			executorPortType = null;
		}

		public int ExecutorPortIndex
		{
			get { return executorPortIndex; }
		}

		internal void ResetExecutionState()
		{
			executorPortIndex = -1;
			executorPortType = null;
		}

		protected override void OnBeforePortRemoved()
		{
			base.OnBeforePortRemoved();
			// The label is cleared through the property, so the label transaction and
			// notifications run.
			this.DataSourceLabel = null;
			// Limits are kept when the whole filter is being removed, and dropped only when this
			// port alone goes.
			if (!ParentFilter.IsBeingRemoved)
			{
				this.Limit = null;
				this.ElementLimit = null;
			}
			// Ports with a repository default hidden state are hidden through IsHidden, which also
			// disconnects them and updates the attributes.
			if (!IsHidden && OutputType.DefaultHiddenState != PortDefaultHiddenState.None)
			{
				IsHidden = true;
			}
		}

		/// <summary>
		/// A generic declared type is resolved with the type parameter only when that parameter is
		/// concrete. The result is then expanded by the connection mode.
		/// </summary>
		internal static PinDataType FindOutputDataType(WelreVio.Repository.IRepoOutput outputType, PinDataType typeParam, ConnectionMode connectionMode)
		{
			var effectiveType = outputType.Type;
			if (effectiveType.IsGeneric && !typeParam.IsGeneric)
			{
				effectiveType = effectiveType.Concretize(typeParam);
			}
			return ConnectionMode.ExpandDataType(effectiveType, connectionMode);
		}

		internal PinDataType FindOutputDataType(ConnectionMode parentMode)
		{
			return FindOutputDataType(pinType, parent.TypeParam, parentMode);
		}

		/// <summary>
		/// Places no extra restriction on connections; the check always succeeds.
		/// </summary>
		protected override bool CheckConnectionWith(InputPort input, out string errorMessage)
		{
			errorMessage = string.Empty;
			return true;
		}

		protected override void OnConnectionAdded(Connection con)
		{
			base.OnConnectionAdded(con);
			// A new connection unhides the port through the field directly, without hidden-state
			// notifications or an attribute update. It also makes sure the port has an identifier.
			if (IsHidden)
				isHidden = false;
			this.EnsureHasIdentifier();
		}

		protected override void OnConnectionRemoved(Connection con)
		{
			base.OnConnectionRemoved(con);
			// When the last connection is removed and DropWhenDisconnected is set, the port
			// removes itself from its parent. This happens if the undo engine is active, or if an
			// undo engine exists and is not replaying an undo.
			if (!IsConnected && DropWhenDisconnected)
				if (ChangeService.IsUndoEngineActive || (ChangeService.UndoEngine != null && !ChangeService.UndoEngine.UndoInProgress))
					this.parent.RemoveOutput(this);
			}

		/// <summary>
		/// Acts only when the recomputed type differs from the cached one. When the change comes
		/// from an instance-mode change, limits are dropped in a transaction unless the port is
		/// checked; type-change notifications follow in either case.
		/// </summary>
		internal void RefreshPortType(bool instanceModeChange)
		{
			var newType = FindOutputDataType(parent.InstanceMode);
			if (newType != currentDataType)
			{
				currentDataType = newType;

                if (instanceModeChange)
                {
                    ChangeService.BeginTransaction();
                    try
                    {
                        if (!this.IsChecked)
                        {
                            Limit = null;
                            ElementLimit = null;
                        }
                    }
                    finally
                    {
                        ChangeService.EndTransaction();
                    }
                }
                
				NotifyTypeChange();
				ChangeService.OnPortTypeChanged(this);
			}
		}

		#region Attributes

		public AttributeCollection Attributes
		{
			get { return attributes; }
			// Assigning a different collection re-syncs the fields from it; assigning the same
			// reference does nothing.
			set
			{
				if (attributes != value)
				{
					attributes = value;
					OnAttributesChanged();
				}
			}
		}

		public string BackgroundImage
		{
			get { return attributes.BackgroundImage; }
			set { attributes.BackgroundImage = value; }
		}

		public string CoordinateSystem
		{
			get { return attributes.CoordinateSystem; }
			set { attributes.CoordinateSystem = value; }
		}

		public Attribute PluginConfig { get; set; }

		public List<PortChildrenData> ChildrenAttributes { get; set; }

		AttributeCollection attributes;

		/// <summary>
		/// Copies persisted values back into the fields directly, bypassing the setters, so no undo
		/// action or notification is produced. The hidden flag is only ever set to true here, and
		/// only while the port is valid.
		/// </summary>
		void OnAttributesChanged()
		{
			if (this.IsValid && this.Attributes.HasValue(AttributeType.HiddenPort))
			{
				if (this.Attributes.IsHidden)
				{
					this.isHidden = true;
				}
			}
			// Any value missing from the collection resets its field to null, including label,
			// limits and channel.
			dataSourceLabel = attributes[AttributeType.LabelDataSource]?.Value;
			limit = attributes.Limit?.Value;
			elementLimit = attributes.ElementLimit?.Value;
			channel = attributes[AttributeType.Channel]?.Value;

			var expressionOutput = this.OutputType as WelreVio.Expressions.ExpressionOutput;
			if (expressionOutput != null)
			{
				expressionOutput.SyncPersistentInfo(Attributes);
			}
		}

		public void ReadAttributes(Amr.List attributes)
		{
			this.Attributes = AttributeCollection.FromAmr(attributes, this.Name);
		}

		/// <summary>
		/// Refills the existing collection in place instead of replacing it, so the setter does not
		/// run and the sync is triggered by hand.
		/// </summary>
		public void ReadAttributesAfterPaste(Amr.List attributes)
		{
			this.Attributes.Clear();
			foreach (var newAttribute in AttributeCollection.FromAmr(attributes, this.Name))
			{
				this.Attributes.Add(newAttribute);
			}
			OnAttributesChanged();
		}

		public void ParseAttribute(Attribute attribute)
		{
		}

		public void ParseAttributeAfterPaste(Attribute attribute)
		{
		}

		public void WriteAttributes(Amr.List attributes)
		{
			this.Attributes.ToAmr(attributes);
		}

		public void CopyAttributesFrom(IPortAttributesContainer container)
		{
			if (container is FilterInstanceOutput)
			{
				this.Attributes = (container as FilterInstanceOutput).Attributes.Clone();
			}
		}

		/// <summary>
		/// Matches against every attribute value, ignoring case under the invariant culture.
		/// </summary>
		public bool ContainsIdentifier(string identifier)
		{
			return Attributes.Any(a => string.Equals(a.Value, identifier, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Builds a fresh collection from the current hidden, label and channel state; expression
		/// outputs add their own entries. The assignment then runs OnAttributesChanged, which
		/// resets the limit fields to null because the new collection has no limits.
		/// </summary>
		public void InitAttributes()
		{
			this.ChildrenAttributes = new List<PortChildrenData>();
			var newCollection = new AttributeCollection(Name);
			newCollection.IsHidden = isHidden;
			newCollection.LabelDataSource = this.DataSourceLabel;

			var expressionOutput = this.OutputType as ExpressionOutput;
			if (expressionOutput != null)
			{
				expressionOutput.UpdateAttributes(newCollection);
			}

			if (HasChannel)
			{
				newCollection[AttributeType.Channel] = new Attribute(AttributeType.Channel, Name, Channel);
			}

			this.Attributes = newCollection;
		}

		/// <summary>
		/// Creates IndependentCopy of this output. Keep in mind that this funtion does not sets 
		/// the referencies correctly, when you're copying whole diagram - use CloneDeep function 
		/// of the ProgramModel to make sure everything will be configured correctly!!
		/// </summary>
		public FilterInstanceOutput CloneDeep(FilterInstance clonedFilterInstance)
		{
			// A null parent throws NullReferenceException rather than ArgumentNullException.
			if (clonedFilterInstance == null)
				throw new NullReferenceException("Parent filter instance can't be null");

			FilterInstanceOutput result = new FilterInstanceOutput(this, clonedFilterInstance);
			// Replacing the collection with a clone brings the limits back, because
			// OnAttributesChanged reads them from the cloned attributes.
			result.Attributes = this.Attributes.Clone();

			return result;
		}

		public override Port FindSibling(ProgramModel clonedModel)
		{
			// Finds the counterpart port by name on the parent's sibling in the cloned model.
			return this.parent.FindSibling(clonedModel).FindOutput(Name);
		}

		#endregion

		#region Limits
		public bool HasLimit
		{
			get { return !string.IsNullOrEmpty(limit); }
		}

		public bool HasElementLimit
		{
			get { return !string.IsNullOrEmpty(elementLimit); }
		}

		string limit;

		/// <summary>
		/// On change, an undo action is recorded first (false here, true for ElementLimit). A null
		/// or empty value removes the attribute; otherwise the existing attribute is updated or a
		/// new one is created.
		/// </summary>
		public string Limit
		{
			get { return limit; }
			set
			{
				if (limit != value)
				{
					if (ChangeService.IsUndoEngineActive)
					{
						ChangeService.UndoEngine.AddUndoAction(new LimitChangedUndoAction(this, false));
					}

					limit = value;
					if (string.IsNullOrEmpty(value))
					{
						Attributes.Limit = null;
					}
					else
					{
						if (Attributes.Limit != null)
						{
							Attributes.Limit.Value = value;
						}
						else
						{
							Attributes.Limit = new Attribute(AttributeType.LimitedPort, Name, value);
						}
					}

					ChangeService.OnFilterInstancePortAttributeChanged(this, AttributeType.LimitedPort);
				}
			}
		}

		string elementLimit;

		/// <summary>
		/// Mirrors Limit, but for the per-element limit attribute.
		/// </summary>
		public string ElementLimit
		{
			get { return elementLimit; }
			set
			{
				if (elementLimit != value)
				{
					if (ChangeService.IsUndoEngineActive)
					{
						ChangeService.UndoEngine.AddUndoAction(new LimitChangedUndoAction(this, true));
					}

					elementLimit = value;
					if (string.IsNullOrEmpty(value))
					{
						Attributes.ElementLimit = null;
					}
					else
					{
						if (Attributes.ElementLimit != null)
						{
							Attributes.ElementLimit.Value = value;
						}
						else
						{
							Attributes.ElementLimit = new Attribute(AttributeType.LimitedPortArrayElement, Name, value);
						}
					}

					ChangeService.OnFilterInstancePortAttributeChanged(this, AttributeType.LimitedPortArrayElement);
				}
			}
		}
		#endregion

		public bool IsMonitored
		{
			get
			{
				PortPropertyName propertyName;
				// Monitored means exactly one valid sibling output exists with the statistics
				// property name; the setter hands the change to the parent filter.
				return FindSingleOutput(OutputProperty.Statistics, out propertyName) != null;
			}
			set
			{
				if (IsMonitored != value)
				{
					ParentFilter.ModifyOutputMonitored(this, value);
				}
			}
		}

		public bool IsChecked
		{
			get
			{
				PortPropertyName propertyName;
				// Checked means exactly one valid sibling output exists with the status property
				// name; the setter hands the change to the parent filter.
				return FindSingleOutput(OutputProperty.Status, out propertyName) != null;
			}
			set
			{
				if (IsChecked != value)
				{
					ParentFilter.ModifyOutputChecked(this, value);
				}

			}
		}

		public bool IsMonitorable
		{
			get
			{
				DataTypeProperty statsProp;
				return this.HasProperty(OutputProperty.Statistics.Name, out statsProp);
			}
		}

		public bool IsCheckable
		{
			get
			{
				DataTypeProperty statusProp;
				return this.HasProperty(OutputProperty.Status.Name, out statusProp);
			}
		}

		public bool IsStatisticsPort
		{
			get { return StructOutputAnalyzer.IsStatisticsPort(this); }
		}

		public bool IsStatusPort
		{
			get { return StructOutputAnalyzer.IsStatusPort(this); }
		}

		/// <summary>
		/// Applies only to channels bound in an acquire section of a filter that is not a
		/// channel-access filter. The channel counts as reused if a channel-access instance in the
		/// same section targets the same channel name, or if any other output in the section,
		/// including this filter's other outputs, is bound to it.
		/// </summary>
		bool IsChannelReused
		{
			get
			{
				if (HasChannel == false)
					return false;

				if (parent.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
				{
					// This is OK since we are bounding offline channels in acquire.
					return false;
				}

				if (ParentSectionType != MacrofilterVariantSectionType.Acquire)
				{
					// This is OK since acquire can be broken.
					return false;
				}

				foreach (var otherInstance in ParentMacroSection.Instances)
				{
					if (otherInstance.FilterType.FilterKind == WelreVio.Repository.FilterKind.ChannelAccessBlock)
					{
						var access = otherInstance.FilterType as ChannelAccessRepoItem;
						if (access.ChannelName == Channel)
						{
							return true;
						}
						continue;
					}
					if (otherInstance.Outputs.Where(output => output != this && output.Channel == Channel).Any())
						return true;
				}

				return false;
			}
		}

		bool IsChannelBoundInNonAcquireSection
		{
			get
			{
				return (this.HasChannel && (this.ParentSectionType != MacrofilterVariantSectionType.Acquire));
			}
		}

		/// <summary>
		/// Appends the property's name to this output's Property and prefixes PropertyBaseName plus
		/// a dot. For base B, Property P and status name S this looks for "B.PS"; a non-virtual
		/// output with an empty P looks for "B.S". No match, several matches or an invalid match
		/// all return null.
		/// </summary>
		FilterInstanceOutput FindSingleOutput(OutputProperty property, out PortPropertyName fullPropertyName)
		{
			fullPropertyName = Property + property.Name;
			string fullPortName = string.Format("{0}.{1}", PropertyBaseName, fullPropertyName);
			var formerStatusOutput = ParentFilter.Outputs.Where(o => o.Name == fullPortName).ToList();
			if (formerStatusOutput.Count == 1 && formerStatusOutput.First().IsValid)
			{
				return formerStatusOutput.Single();
			}
			return null;
		}

		/// <summary>
		/// These lookups build the name from Name rather than PropertyBaseName, giving the form
		/// "Name.Property".
		/// </summary>
		public FilterInstanceOutput FindStatusStatsOutput()
		{
			return ParentFilter.FindOutput(Name + "." + OutputProperty.StatusStats.Name);
		}

		public FilterInstanceOutput FindStatusOutput()
		{
			return ParentFilter.FindOutput(Name + "." + OutputProperty.Status.Name);
		}

		public FilterInstanceOutput FindElementStatusesOutput()
		{
			return ParentFilter.FindOutput(Name + "." + OutputProperty.ElementStatus.Name);
		}

		public FilterInstanceOutput FindStatisticsOutput()
		{
			return ParentFilter.FindOutput(Name + "." + OutputProperty.StatisticsPropertyName);
		}

		/// <summary>
		/// Full visibility never hides; each other level tests its own bit of the repository's
		/// default hidden state. The method only ever hides, and it writes the field and attribute
		/// directly, so it neither disconnects nor notifies.
		/// </summary>
		internal void PerformAutomaticHide(PortVisibilityLevel level)
		{
			bool autoHide = false;
			switch (level)
			{
				case PortVisibilityLevel.Full:
					break;
				case PortVisibilityLevel.Any:
					autoHide = (pinType.DefaultHiddenState & PortDefaultHiddenState.Hidden) != PortDefaultHiddenState.None;
					break;
				case PortVisibilityLevel.Compact:
					autoHide = (pinType.DefaultHiddenState & PortDefaultHiddenState.HiddenInCompact) != PortDefaultHiddenState.None;
					break;
				case PortVisibilityLevel.Minimal:
					autoHide = (pinType.DefaultHiddenState & PortDefaultHiddenState.HiddenInMinimal) != PortDefaultHiddenState.None;
					break;
			}

			if (autoHide)
			{
				isHidden = true;
				this.Attributes.IsHidden = true;
			}
		}
	}
}
