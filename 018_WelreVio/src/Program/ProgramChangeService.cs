/*
 * Collects notifications about edits to a program model, re-raises them as typed events, records
 * matching undo actions and reports which macrofilters were touched. Many On methods follow one
 * path: return early while suspended, push an undo action when an undo engine is attached and not
 * suspended, raise their event with handler exceptions logged, then mark the owning macrofilter
 * affected. Affected macrofilters collect in a shared list while a nestable transaction is open
 * and are reported in one ProgramChanged when the outermost transaction ends; outside a
 * transaction each mark is reported at once. Undo replays are wrapped in such a transaction
 * through the undo engine's BeginUndo and EndUndo events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TallaRo;
using WelreVio;
using WelreVio.Expressions;
using WelreVio.Repository;
using WelreVio.UndoEngine;

namespace WelreVio.Program
{
    /// <summary>
    /// Change service informs about the program changes.
    /// </summary>
    public class ProgramChangeService
    {
        /// <summary>
        /// Macrofilters marked affected since the outermost transaction began, without duplicates.
        /// FinishTransaction hands out a copy and then clears it; the outermost BeginTransaction
        /// and CancelAllTransactions clear it as well.
        /// </summary>
        readonly List<Macrofilter> affectedMacrofilters = new List<Macrofilter>();

        /// <summary>
        /// Nesting depth of open change transactions; zero means none is open. Only the outermost
        /// BeginTransaction and the EndTransaction that brings the depth back to zero have visible
        /// effects beyond the undo engine.
        /// </summary>
        int changeTransactionCounter;

        /// <summary>
        /// Nesting depth of Suspend calls; any positive value silences the On methods and
        /// OnProgramChanged. Suspend and Resume both clamp it at zero, so an extra Resume cannot
        /// leave it negative.
        /// </summary>
        int suspendCounter;

        /// <summary>
        /// Optional undo engine. While it is null no undo actions are recorded and transaction and
        /// suspend calls are not forwarded. It is replaced through the UndoEngine property so that
        /// the BeginUndo and EndUndo handlers follow the current engine.
        /// </summary>
        WelreVio.UndoEngine.UndoEngine undoEngine;

        /// <summary>
        /// Program passed in every ProgramModelEventArgs and ProgramChangeEventArgs raised here; it
        /// is set once by the constructor.
        /// </summary>
        ProgramModel parentProgram;

        #region Public methods

        /// <summary>
        /// True while BeginTransaction calls outnumber EndTransaction calls. AddAffectedMacro and
        /// SetProgramAffected use it to decide whether to report now or leave the report to the end
        /// of the transaction.
        /// </summary>
        public bool IsInTransaction
        {
            get { return changeTransactionCounter > 0; }
        }

        /// <summary>
        /// Starts a commit transaction
        /// </summary>
        public void BeginTransaction(string transactionName)
        {
            // Only the outermost call starts a fresh batch: leftover marks in the affected list
            // are dropped and TransactionBegan is raised once. A counter at or below zero is
            // treated as no open transaction and set to one.
            if (changeTransactionCounter <= 0)
            {
                affectedMacrofilters.Clear();
                changeTransactionCounter = 1;
                TransactionBegan?.Invoke();
            }
            else
            {
                // Nested call: only the depth grows and no event is raised. For example Begin,
                // Begin, End, End raises TransactionBegan once and ProgramChanged once, at the
                // second End.
                changeTransactionCounter++;
            }

            // The undo engine receives a BeginTransaction for every nesting level, not only the
            // outermost, so it needs one EndTransaction per level; EndTransaction forwards one for
            // each call that decrements the counter.
            if (undoEngine != null)
            {
                undoEngine.BeginTransaction(transactionName);
            }
        }

        /// <summary>
        /// Starts a commit transaction.
        /// </summary>
        public void BeginTransaction()
        {
            BeginTransaction(null);
        }

        /// <summary>
        /// Ends a commit transaction.
        /// </summary>
        public void EndTransaction()
        {
            // A call that finds no open transaction does nothing at all and does not reach the
            // undo engine either, so an unmatched EndTransaction, for instance after
            // CancelAllTransactions, changes no state.
            if (changeTransactionCounter > 0)
            {
                changeTransactionCounter--;
                // Only the call that closes the outermost level reports: FinishTransaction raises
                // ProgramChanged with the collected macrofilters and then TransactionEnded.
                if (changeTransactionCounter <= 0)
                {
                    FinishTransaction();
                }

                // The undo engine is told after ProgramChanged and TransactionEnded have been
                // raised for this level, so those handlers run before the engine's transaction is
                // closed.
                if (undoEngine != null)
                {
                    undoEngine.EndTransaction();
                }
            }
        }

        /// <summary>
        /// Clears the changeTransactionCounter variable, cancelling all pending transactions
        /// and clears the collection of affected macrofilters.
        /// Used by Deserialization after the project is fully loaded. This prevents misbalanced
        /// change transactions (due to misbahaving old AVP projects) from preventing the ProgramChanged
        /// event from being raised.
        /// </summary>
        internal void CancelAllTransactions()
        {
            // Neither FinishTransaction nor the undo engine's EndTransaction is called, so no
            // ProgramChanged or TransactionEnded is raised for the dropped transactions and the
            // collected macrofilters are discarded without being reported.
            changeTransactionCounter = 0;
            affectedMacrofilters.Clear();
        }

        /// <summary>
        /// Reports a change that is not tied to one macrofilter. Outside a transaction it raises
        /// ProgramChanged at once with an empty affected array; inside one it does nothing, because
        /// the outermost EndTransaction raises ProgramChanged anyway with whatever was collected.
        /// </summary>
        internal void SetProgramAffected()
        {
            if (!IsInTransaction)
            {
                OnProgramChanged(new Macrofilter[] { });
            }
        }

        /// <summary>
        /// Central entry for affected marks. Duplicates are skipped with List.Contains, so marking
        /// macro A three times in one transaction reports A once. Outside a transaction the mark is
        /// reported immediately as a one-element ProgramChanged followed by TransactionEnded,
        /// without a TransactionBegan before it. There is no suspension check here; marks made
        /// inside a transaction while suspended are reported only if the service is no longer
        /// suspended when the transaction finishes.
        /// </summary>
        internal void AddAffectedMacro(Macrofilter macro)
        {
            if (!affectedMacrofilters.Contains(macro))
            {
                affectedMacrofilters.Add(macro);
            }

            if (!IsInTransaction)
            {
                FinishTransaction();
            }
        }

        /// <summary>
        /// A port whose ParentMacro is null is ignored rather than marked.
        /// </summary>
        internal void AddAffectedPort(Port port)
        {
            var macro = port.ParentMacro;
            if (macro != null)
            {
                AddAffectedMacro(macro);
            }
        }

        /// <summary>
        /// Marks the macrofilters of both ends inside its own transaction so they arrive in a
        /// single ProgramChanged. Outside a transaction, a source in macro A and a destination in
        /// macro B give one event with [A, B] instead of two events; with both ends in A the
        /// duplicate check leaves [A]. Inside an outer transaction this only nests one level
        /// deeper, and the undo engine gets a nested transaction too. The try/finally keeps the
        /// counter balanced if reading a port throws.
        /// </summary>
        internal void AddAffectedConnection(Connection con)
        {
            BeginTransaction();
            try
            {
                AddAffectedPort(con.SourcePort);
                AddAffectedPort(con.DestinationPort);
            }
            finally
            {
                EndTransaction();
            }
        }

        /// <summary>
        /// Gets value indicating whether the events are suspended.
        /// </summary>
        public bool IsSuspended
        {
            get { return suspendCounter > 0; }
        }

        /// <summary>
        /// Suspends the events. E.g. for serialization purposes.
        /// </summary>
        public void Suspend()
        {
            // A negative counter is reset before incrementing so that one Suspend always leaves
            // the service suspended. Every call is also forwarded to the undo engine, so Suspend
            // and Resume must be paired for the engine as well.
            if (suspendCounter < 0)
            {
                suspendCounter = 0;
            }

            suspendCounter++;

            if (undoEngine != null)
            {
                undoEngine.Suspend();
            }
        }

        /// <summary>
        /// Resumes the events that have been suspended.
        /// </summary>
        public void Resume()
        {
            // Decrements and clamps at zero, so a Resume without a matching Suspend leaves events
            // enabled. The undo engine's Resume is called on every call, including one that found
            // the counter already at zero.
            suspendCounter--;

            if (suspendCounter < 0)
            {
                suspendCounter = 0;
            }

            if (undoEngine != null)
            {
                undoEngine.Resume();
            }
        }

        /// <summary>
        /// Public way for outside code to mark a macrofilter affected; it follows
        /// AddAffectedMacro's rules and does not check suspension.
        /// </summary>
        public void MacrofilterAffected(Macrofilter macro)
        {
            AddAffectedMacro(macro);
        }

        #region OnX methods

        /// <summary>
        /// Instance added: the undo action is recorded before handlers run, the macrofilter is
        /// reached through the instance's parent section, an expression filter re-syncs its
        /// interface to add inputs, and if an output already carries a label the expression filters
        /// found by NotifyLabelChanged re-sync too.
        /// </summary>
        internal void OnInstanceAdded(FilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            // Recorded only when an engine is attached and not suspended; the same condition
            // guards every undo action in this class and equals IsUndoEngineActive.
            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new InstanceAddedUndoAction(instance));
            }

            if (InstanceAdded != null)
            {
                try
                {
                    InstanceAdded.Invoke(this, new FilterInstanceEventArgs { Instance = instance });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            // The mark comes after InstanceAdded handlers have run, so outside a transaction
            // ProgramChanged follows InstanceAdded.
            AddAffectedMacro(instance.ParentSection.ParentMacro);

            // The as cast yields null for any other filter type, so only an ExpressionRepoItem
            // re-syncs, with the AddInputs flag.
            var expression = instance.FilterType as ExpressionRepoItem;
            expression?.ResyncInterface(InterfaceChanges.AddInputs);

            // Only the first labelled output is passed on, so at most one NotifyLabelChanged call
            // is made per added instance.
            ILabelablePort labelledPort = instance.Outputs.Where(o => o.HasLabel).FirstOrDefault();
            if (labelledPort != null)
            {
                NotifyLabelChanged(labelledPort);
            }
        }

        /// <summary>
        /// Raises InstanceChanged and then marks the instance's macrofilter; no undo action is
        /// recorded here.
        /// </summary>
        internal void OnInstanceChanged(FilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (InstanceChanged != null)
            {
                try
                {
                    InstanceChanged.Invoke(this, new FilterInstanceEventArgs { Instance = instance });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(instance.ParentMacro);
        }

        /// <summary>
        /// Same as OnInstanceChanged plus a label step: when an output of the instance carries a
        /// label after the type change, NotifyLabelChanged re-syncs the expression filters in that
        /// output's scope.
        /// </summary>
        internal void OnFilterTypeChanged(FilterInstance filter)
        {
            if (IsSuspended)
            {
                return;
            }

            if (FilterTypeChanged != null)
            {
                try
                {
                    FilterTypeChanged.Invoke(this, new FilterInstanceEventArgs { Instance = filter });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(filter.ParentMacro);

            ILabelablePort labelledPort = filter.Outputs.Where(o => o.HasLabel).FirstOrDefault();
            if (labelledPort != null)
            {
                NotifyLabelChanged(labelledPort);
            }
        }

        internal void OnFilterInstanceIsManuallyDisabledChanged(FilterInstance filter)
        {
            if (IsSuspended)
            {
                return;
            }

            if (FilterInstanceIsManuallyDisabledChanged != null)
            {
                try
                {
                    FilterInstanceIsManuallyDisabledChanged.Invoke(this, new FilterInstanceEventArgs { Instance = filter });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(filter.ParentMacro);
        }

        /// <summary>
        /// Order differs from OnInstanceAdded: BeforeInstanceRemoved handlers run first and the
        /// undo action is recorded after them. The macrofilter is marked here, while the instance
        /// still reports its ParentMacro.
        /// </summary>
        internal void OnBeforeInstanceRemove(FilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeInstanceRemoved != null)
            {
                try
                {
                    BeforeInstanceRemoved.Invoke(this, new FilterInstanceEventArgs { Instance = instance });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new InstanceRemovedUndoAction(instance));
            }

            AddAffectedMacro(instance.ParentMacro);
        }

        /// <summary>
        /// No affected mark or undo action is made here; OnBeforeInstanceRemove makes both.
        /// </summary>
        internal void OnInstanceRemoved(FilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (InstanceRemoved != null)
            {
                try
                {
                    InstanceRemoved.Invoke(this, new FilterInstanceEventArgs { Instance = instance });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Handlers receive the MacrofilterInstance itself as their argument, not an EventArgs
        /// object. Neither this method nor the before-remove and removed variants below record undo
        /// actions or mark a macrofilter.
        /// </summary>
        internal void OnMacrofilterInstanceAdded(MacrofilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterInstanceAdded != null)
            {
                try
                {
                    MacrofilterInstanceAdded.Invoke(this, instance);
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        internal void OnBeforeMacrofilterInstanceRemove(MacrofilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeMacrofilterInstanceRemoved != null)
            {
                try
                {
                    BeforeMacrofilterInstanceRemoved.Invoke(this, instance);
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        internal void OnMacrofilterInstanceRemoved(MacrofilterInstance instance)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterInstanceRemoved != null)
            {
                try
                {
                    MacrofilterInstanceRemoved.Invoke(this, instance);
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Raises ProgramAffected directly instead of marking a macrofilter, so no ProgramChanged
        /// follows and an open transaction plays no part; VariantEndPortDefaultDataChanged is
        /// raised after it.
        /// </summary>
        internal void OnVariantEndPortDefaultDataChanged(VariantEndPort endPort)
        {
            if (IsSuspended)
            {
                return;
            }

            if (ProgramAffected != null)
            {
                ProgramAffected(this, new ProgramModelEventArgs { ProgramModel = parentProgram });
            }

            if (VariantEndPortDefaultDataChanged != null)
            {
                try
                {
                    VariantEndPortDefaultDataChanged.Invoke(this, new VariantEndPortEventArgs { VariantEndPort = endPort });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Same pattern as OnVariantEndPortDefaultDataChanged: ProgramAffected first, then
        /// InputDefaultDataChanged, with no affected mark and no undo action.
        /// </summary>
        internal void OnInputDefaultDataChanged(FilterInstanceInput port)
        {
            if (IsSuspended)
            {
                return;
            }

            if (ProgramAffected != null)
            {
                ProgramAffected(this, new ProgramModelEventArgs { ProgramModel = parentProgram });
            }

            if (InputDefaultDataChanged != null)
            {
                try
                {
                    InputDefaultDataChanged.Invoke(this, new InstanceInputEventArgs { InputPort = port });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Only records an undo action for the port; the visibility event itself is raised by
        /// OnPortVisibilityChanged.
        /// </summary>
        internal void OnBeforePortVisibilityChanged(IHideablePort port)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new PortVisibilityChangeUndoAction(port));
            }
        }

        /// <summary>
        /// Monitored and checked flags only notify: no undo action and no affected mark, so they
        /// never lead to ProgramChanged.
        /// </summary>
        internal void OnOutputMonitoredChanged(FilterInstanceOutput output)
        {
            if (IsSuspended)
            {
                return;
            }

            OutputMonitoredChanged?.Invoke(this, new InstanceOutputEventArgs(output));
        }

        internal void OnOutputCheckedChanged(FilterInstanceOutput output)
        {
            if (IsSuspended)
            {
                return;
            }

            OutputCheckedChanged?.Invoke(this, new InstanceOutputEventArgs(output));
        }

        /// <summary>
        /// Port attribute changes likewise only notify, passing the port and the changed
        /// AttributeType.
        /// </summary>
        internal void OnFilterInstancePortAttributeChanged(IFilterInstancePort port, AttributeType type)
        {
            if (IsSuspended)
            {
                return;
            }

            FilterInstancePortAttributeChanged?.Invoke(this, new AttributeEventArgs{ Port = port, AttributeType = type });
        }

        /// <summary>
        /// Raises PortVisibilityChanged without marking a macrofilter, so no ProgramChanged follows
        /// from it.
        /// </summary>
        internal void OnPortVisibilityChanged(IHideablePort port)
        {
            if (IsSuspended)
            {
                return;
            }

            if (PortVisibilityChanged != null)
            {
                try
                {
                    PortVisibilityChanged.Invoke(this, new HideablePortEventArgs { Port = port });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Port type and name changes mark the port's parent macrofilter after the event; a port
        /// without a parent macrofilter produces the event only.
        /// </summary>
        internal void OnPortTypeChanged(Port port)
        {
            if (IsSuspended)
            {
                return;
            }

            if (PortTypeChanged != null)
            {
                try
                {
                    PortTypeChanged.Invoke(this, new PortEventArgs { Port = port });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedPort(port);
        }

        internal void OnPortNameChanged(Port port)
        {
            if (IsSuspended)
            {
                return;
            }

            if (PortNameChanged != null)
            {
                try
                {
                    PortNameChanged.Invoke(this, new PortEventArgs { Port = port });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedPort(port);
        }

        /// <summary>
        /// Repository output notifications pass the output itself and mark no macrofilter, so they
        /// produce no ProgramChanged.
        /// </summary>
        internal void OnOutputCreated(IRepoOutput output)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                OutputCreated?.Invoke(output);
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        internal void OnOutputRemoved(IRepoOutput output)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                OutputRemoved?.Invoke(output);
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        /// <summary>
        /// Port label change. The undo action stores the previous label. The label source comes
        /// from DataSourceHelper.GetLabelSource; when it returns null, neither LabelChanged nor the
        /// expression re-sync happens, but the port's macrofilter is still marked.
        /// </summary>
        internal void OnPortLabelChanged(Port port, string previousLabel)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new PortLabelChangeUndoAction(port, previousLabel));
            }

            ILabelablePort labelSource = DataSourceHelper.GetLabelSource(port);
            if (labelSource != null)
            {
                // The event args are built lazily: RaiseEvent runs the factory only if a handler
                // is attached, and the factory reads the current DataSourceLabel as the new value
                // next to previousLabel.
                RaiseEvent(LabelChanged, () => new DataSourceLabelChangedEventArgs(labelSource, previousLabel, labelSource.DataSourceLabel));
            }
            AddAffectedPort(port);
            // The re-sync runs after the mark; inside a transaction it still runs before
            // ProgramChanged, which waits for the outermost EndTransaction.
            if (labelSource != null)
            {
                NotifyLabelChanged(labelSource);
            }
        }

        /// <summary>
        /// Register labels follow the same order as port labels, with the register itself as the
        /// label source: undo action, LabelChanged, mark of its macrofilter, then the expression
        /// re-sync.
        /// </summary>
        internal void OnRegisterLabelChanged(MacrofilterRegister register, string previousLabel)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new RegisterLabelChangeUndoAction(register, previousLabel));
            }

            RaiseEvent(LabelChanged, () => new DataSourceLabelChangedEventArgs(register, previousLabel, register.DataSourceLabel));
            AddAffectedMacro(register.ParentMacro);
            NotifyLabelChanged(register);
        }

        /// <summary>
        /// Same sequence for a macrofilter input, which is passed directly as the label source.
        /// </summary>
        internal void OnMacrofilterInputLabelChanged(MacrofilterInput input, string previousLabel)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new MacrofilterInputLabelChangeUndoAction(input, previousLabel));
            }

            RaiseEvent(LabelChanged, () => new DataSourceLabelChangedEventArgs(input, previousLabel, input.DataSourceLabel));
            AddAffectedMacro(input.ParentMacro);
            NotifyLabelChanged(input);
        }

        /// <summary>
        /// Same sequence for a start port property, again passed directly as the label source.
        /// </summary>
        internal void OnMacrofilterStartPortPropertLabelChanged(MacrofilterStartPortProperty property, string previousLabel)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new MacrofilterStartPortPropertLabelChangeUndoAction(property, previousLabel));
            }

            RaiseEvent(LabelChanged, () => new DataSourceLabelChangedEventArgs(property, previousLabel, property.DataSourceLabel));
            AddAffectedMacro(property.ParentMacro);
            NotifyLabelChanged(property);
        }

        /// <summary>
        /// Re-syncs with ModifyInputs the expression filters within the scope of a labelled port.
        /// It takes the first output DataSourceHelper returns for the port and gathers instances:
        /// those of the macrofilter's initialization section, followed by either that output's own
        /// variant or every variant. A null port is rejected with ArgumentNullException.
        /// </summary>
        void NotifyLabelChanged(ILabelablePort port)
        {
            if (port == null)
            {
                throw new ArgumentNullException(nameof(port));
            }

            // First() needs at least one output; an empty result throws InvalidOperationException.
            var output = DataSourceHelper.GetOutputs(port).First();
            // A macrofilter whose SectionInitialization is null contributes no initialization
            // instances instead of failing.
            var instances = output.ParentMacro.SectionInitialization?.Instances ?? Enumerable.Empty<FilterInstance>();
            // Scope choice: when PortHelpers reports that the output's variant applies, only that
            // variant's instances are added; otherwise the instances of all variants are.
            if (PortHelpers.IsParentVariantApplicable(output))
            {
                instances = instances.Concat(output.ParentMacroVariant.Instances);
                if (port is FilterInstanceOutput filterInstanceOutput)
                {
                    // SkipWhile runs over the combined sequence, so initialization instances are
                    // dropped too until the owning filter is reached. With initialization [I1] and
                    // variant [F1, F2, F3] where F2 owns the output, the result is F2, F3. If the
                    // owner is in neither list, nothing is left and no filter re-syncs.
                    instances = instances.SkipWhile(i => i != filterInstanceOutput.ParentFilter);
                }
            }
            else
            {
                instances = instances.Concat(output.ParentMacro.Variants.SelectMany(v => v.Instances));
            }

            // OfType keeps only expression filter types. No Distinct is applied, so a filter type
            // used by two instances in scope is asked to re-sync twice.
            foreach (var resizeableFilter in instances.Select(i => i.FilterType).OfType<ExpressionRepoItem>())
            {
                resizeableFilter.ResyncInterface(InterfaceChanges.ModifyInputs);
            }
        }

        /// <summary>
        /// Public entry for toggling the visibility of a macrofilter's initialization section: undo
        /// action, then affected mark, with no dedicated event.
        /// </summary>
        public void OnMacrofilterSectionInitializeVisibleChanged(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new MacrofilterSectionsVisibleChangeUndoAction(macro));
            }

            AddAffectedMacro(macro);
        }

        // This function is called when the filter returns multiple output values which should become output ports.
        internal void OnOutputPropertyAdded(FilterInstanceOutput newOutput)
        {
            // Raises OutputPropertyAdded and marks the new output's macrofilter; no undo action is
            // recorded.
            if (IsSuspended)
            {
                return;
            }

            if (OutputPropertyAdded != null)
            {
                try
                {
                    OutputPropertyAdded.Invoke(this, new InstanceOutputEventArgs(newOutput));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedPort(newOutput);
        }

        // This function is called before removing of the port.
        internal void OnBeforePortRemoved(Port port)
        {
            // Handlers see the port while it still has its parent, and the parent macrofilter is
            // marked after them.
            if (IsSuspended)
            {
                return;
            }

            if (BeforePortRemoved != null)
            {
                try
                {
                    BeforePortRemoved.Invoke(this, new PortEventArgs { Port = port });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedPort(port);
        }

        /// <summary>
        /// Connection added: undo action, event, then both endpoint macrofilters marked together
        /// through AddAffectedConnection.
        /// </summary>
        internal void OnConnectionAdded(Connection connection)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new ConnectionAddedUndoAction(connection));
            }

            if (ConnectionAdded != null)
            {
                try
                {
                    ConnectionAdded.Invoke(this, new ConnectionEventArgs(connection));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedConnection(connection);
        }

        /// <summary>
        /// Takes the two ports rather than the connection and only notifies; the marks and the undo
        /// action come from OnBeforeConnectionRemoved.
        /// </summary>
        internal void OnConnectionRemoved(Port sourcePort, Port destinationPort)
        {
            if (IsSuspended)
            {
                return;
            }

            if (ConnectionRemoved != null)
            {
                try
                {
                    this.ConnectionRemoved(this, new RemovedConnectionEventArgs(sourcePort, destinationPort));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        internal void OnBeforeConnectionRemoved(Connection connection)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeConnectionRemoved != null)
            {
                try
                {
                    BeforeConnectionRemoved.Invoke(this, new ConnectionEventArgs(connection));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            // A connection whose IsInternal is true gets no undo action, though it still raises
            // the event and marks both endpoints.
            if (undoEngine != null && !undoEngine.IsSuspended && !connection.IsInternal)
            {
                undoEngine.AddUndoAction(new ConnectionRemovedUndoAction(connection));
            }

            AddAffectedConnection(connection);
        }

        /// <summary>
        /// Public; marks both endpoint macrofilters without raising a connection event or recording
        /// undo.
        /// </summary>
        public void OnConnectionChanged(Connection connection)
        {
            if (IsSuspended)
            {
                return;
            }

            AddAffectedConnection(connection);
        }

        /// <summary>
        /// Attachments are not tied to a macrofilter, so SetProgramAffected reports a change with
        /// an empty affected list, or leaves it to the open transaction.
        /// </summary>
        internal void OnAttachmentRemoved(Attachment document)
        {
            if (IsSuspended)
            {
                return;
            }

            if (AttachmentRemoved != null)
            {
                try
                {
                    AttachmentRemoved.Invoke(this, new AttachmentEventArgs { Attachment = document });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        internal void OnAttachmentAdded(Attachment document)
        {
            if (IsSuspended)
            {
                return;
            }

            if (AttachmentFileAdded != null)
            {
                try
                {
                    AttachmentFileAdded.Invoke(this, new AttachmentEventArgs { Attachment = document });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        /// <summary>
        /// No suspension check here: GlobalParameterChanged is raised even while suspended, though
        /// the ProgramChanged from SetProgramAffected is still held back by OnProgramChanged then.
        /// </summary>
        internal void OnGlobalParameterChanged(GlobalParameterPort externalPort)
        {
            if (GlobalParameterChanged != null)
            {
                try
                {
                    GlobalParameterChanged.Invoke(this, new GlobalParameterEventArgs { GlobalParameter = externalPort });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        /// <summary>
        /// Records the undo action before raising GlobalParameterAdded, then reports a program-wide
        /// change.
        /// </summary>
        internal void OnGlobalParameterAdded(GlobalParameterPort globalParameter)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new GlobalParameterCreateUndoAction(globalParameter));
            }

            if (GlobalParameterAdded != null)
            {
                try
                {
                    GlobalParameterAdded.Invoke(this, new GlobalParameterEventArgs { GlobalParameter = globalParameter });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        /// <summary>
        /// Before-change notification only; no undo action and no affected mark.
        /// </summary>
        internal void OnBeforeGlobalParameterDataChanged(GlobalParameterPort globalParameter)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeGlobalParameterDefaultDataChanged != null)
            {
                try
                {
                    BeforeGlobalParameterDefaultDataChanged.Invoke(this, new GlobalParameterEventArgs { GlobalParameter = globalParameter });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }
        
        // This function is called when the global parameter's data model changes.
        internal void OnGlobalParameterDataChanged(GlobalParameterPort globalParameter)
        {
            // Raises ProgramAffected without ProgramChanged, as OnInputDefaultDataChanged does; no
            // undo action is recorded for the data change.
            if (IsSuspended)
            {
                return;
            }

            // we call ProgramAffected to invalidate ProgramExecutor when global parameter value changed
            ProgramAffected?.Invoke(this, new ProgramModelEventArgs { ProgramModel = parentProgram });

            if (GlobalParameterDefaultDataChanged != null)
            {
                try
                {
                    GlobalParameterDefaultDataChanged.Invoke(this, new GlobalParameterEventArgs { GlobalParameter = globalParameter });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Only records an undo action; no removal event is raised here.
        /// </summary>
        internal void OnBeforeGlobalParameterRemoved(GlobalParameterPort globalParameter)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new GlobalParameterRemoveUndoAction(globalParameter));
            }
        }

        /// <summary>
        /// Like OnGlobalParameterChanged, QueueChanged is raised without a suspension check,
        /// followed by a program-wide change.
        /// </summary>
        internal void OnQueueChanged(QueuePort externalPort)
        {
            if (QueueChanged != null)
            {
                try
                {
                    QueueChanged.Invoke(this, new QueueEventArgs { QueuePort = externalPort });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        /// <summary>
        /// Only records an undo action, matching OnBeforeGlobalParameterRemoved.
        /// </summary>
        internal void OnBeforeQueueRemoved(QueuePort queue)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new QueueRemoveUndoAction(queue));
            }
        }

        /// <summary>
        /// Undo action, then QueueAdded, then a program-wide change, in the same order as
        /// OnGlobalParameterAdded.
        /// </summary>
        internal void OnQueueAdded(QueuePort queuePort)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new QueueCreateUndoAction(queuePort));
            }

            if (QueueAdded != null)
            {
                try
                {
                    QueueAdded.Invoke(this, new QueueEventArgs { QueuePort = queuePort });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        /// <summary>
        /// User type notifications neither record undo nor report a program change.
        /// </summary>
        internal void OnBeforeModuleUserTypeRemoved(ModuleUserType userType)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                BeforeModuleUserTypeRemoved?.Invoke(this, new ModuleUserTypeEventArgs { UserType = userType });
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        internal void OnModuleUserTypeAdded(ModuleUserType userType)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                ModuleUserTypeAdded?.Invoke(this, new ModuleUserTypeEventArgs { UserType = userType });
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        internal void OnModuleUserTypeRemoved(ModuleUserType userType)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                ModuleUserTypeRemoved?.Invoke(this, new ModuleUserTypeEventArgs { UserType = userType });
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        /// <summary>
        /// Macrofilter added: undo action, MacrofilterAdded, then the new macrofilter itself is
        /// marked affected.
        /// </summary>
        internal void OnMacrofilterAdded(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (undoEngine != null && !undoEngine.IsSuspended)
            {
                undoEngine.AddUndoAction(new MacrofilterCreateUndoAction(macro));
            }

            if (MacrofilterAdded != null)
            {
                try
                {
                    MacrofilterAdded(this, new MacrofilterEventArgs(macro));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(macro);
        }

        /// <summary>
        /// Marks the macrofilter after MacrofilterChanged handlers run; no undo action is recorded.
        /// </summary>
        internal void OnMacrofilterChanged(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterChanged != null)
            {
                try
                {
                    MacrofilterChanged(this, new MacrofilterEventArgs(macro));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(macro);
        }

        /// <summary>
        /// Same shape as OnMacrofilterChanged for an extracted macrofilter.
        /// </summary>
        internal void OnMacrofilterExtracted(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterExtracted != null)
            {
                try
                {
                    MacrofilterExtracted(this, new MacrofilterEventArgs(macro));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(macro);
        }

        /// <summary>
        /// The macrofilter is marked here, before removal.
        /// </summary>
        internal void OnBeforeMacrofilterRemoved(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeMacrofilterRemoved != null)
            {
                try
                {
                    BeforeMacrofilterRemoved(this, new MacrofilterEventArgs(macro));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(macro);
        }

        /// <summary>
        /// After removal the macrofilter is not marked; SetProgramAffected reports a program-wide
        /// change instead. Inside a transaction this folds into the list already collected, which
        /// includes the mark from OnBeforeMacrofilterRemoved.
        /// </summary>
        internal void OnMacrofilterRemoved(Macrofilter macro)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterRemoved != null)
            {
                try
                {
                    MacrofilterRemoved(this, new MacrofilterEventArgs(macro));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        internal void OnMacrofilterRenamed(Macrofilter macro, string previousName)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                // Handlers get the previous name and macro.Name, which is read at this point as
                // the new name.
                MacrofilterRenamed?.Invoke(this, new MacrofilterRenamedEventArgs(previousName, macro.Name));
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }

            // Marked after the rename event, so ProgramChanged reports the macrofilter under its
            // new name.
            AddAffectedMacro(macro);
        }

        /// <summary>
        /// The suspension check happens inside TryRaiseEvent. Data set and channel changes mark
        /// nothing, so they never lead to ProgramChanged.
        /// </summary>
        internal void OnMacrofilterDataSetChanged(Macrofilter macrofilter)
        {
            TryRaiseEvent(DataSetChanged, () => new MacrofilterEventArgs(macrofilter));
        }

        internal void OnFilterInstanceOutputChannelChanged(FilterInstanceOutput filterInstanceOutput)
        {
            TryRaiseEvent(ChannelChanged, () => new InstanceOutputEventArgs(filterInstanceOutput));
        }

        /// <summary>
        /// Variant added: event first, then the variant's parent macrofilter is marked.
        /// </summary>
        internal void OnMacrofilterVariantAdded(MacrofilterVariant variant)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterVariantAdded != null)
            {
                try
                {
                    MacrofilterVariantAdded.Invoke(this, new MacrofilterVariantEventArgs { Variant = variant });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(variant.ParentMacro);
        }

        /// <summary>
        /// Carries no variant (EventArgs.Empty) and marks nothing; the parent macrofilter is marked
        /// by OnBeforeMacrofilterVariantRemoved.
        /// </summary>
        internal void OnMacrofilterVariantRemoved()
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterVariantRemoved != null)
            {
                try
                {
                    MacrofilterVariantRemoved.Invoke(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }
        }

        /// <summary>
        /// Variant changed: event, then the parent macrofilter is marked.
        /// </summary>
        internal void OnMacrofilterVariantChanged(MacrofilterVariant variant)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterVariantChanged != null)
            {
                try
                {
                    MacrofilterVariantChanged.Invoke(this, new MacrofilterVariantEventArgs { Variant = variant });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(variant.ParentMacro);
        }

        /// <summary>
        /// Layout change: event, mark of the parent macrofilter, then an interface re-sync of every
        /// expression filter in that macrofilter.
        /// </summary>
        internal void OnMacrofilterVariantLayoutChanged(MacrofilterVariant variant)
        {
            if (IsSuspended)
            {
                return;
            }

            if (MacrofilterVariantLayoutChanged != null)
            {
                try
                {
                    MacrofilterVariantLayoutChanged.Invoke(this, new MacrofilterVariantEventArgs { Variant = variant });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(variant.ParentMacro);
            // Gathers instances across every variant including initialization, lets Distinct
            // remove an instance that appears in more than one variant's list, and allows both
            // added and removed inputs. Two different instances of one filter type still re-sync
            // that type twice.
            foreach (var resizeableFilter in variant.ParentMacro.Variants.SelectMany(v => v.InstancesWithInitialization)
                .Distinct()
                .Select(i => i.FilterType)
                .OfType<ExpressionRepoItem>())
            {
                resizeableFilter.ResyncInterface(WelreVio.Expressions.InterfaceChanges.AddInputs | WelreVio.Expressions.InterfaceChanges.RemoveInputs);
            }
        }
      
        /// <summary>
        /// The parent macrofilter is marked while the variant still exists, since
        /// OnMacrofilterVariantRemoved marks nothing.
        /// </summary>
        internal void OnBeforeMacrofilterVariantRemoved(MacrofilterVariant variant)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeMacrofilterVariantRemoved != null)
            {
                try
                {
                    BeforeMacrofilterVariantRemoved.Invoke(this, new MacrofilterVariantEventArgs { Variant = variant });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(variant.ParentMacro);
        }

        /// <summary>
        /// Module added, changed and before-removed each raise their event and then report a
        /// program-wide change.
        /// </summary>
        internal void OnProgramModuleAdded(ProgramModule programModule)
        {
            if (IsSuspended)
            {
                return;
            }

            if (ProgramModuleAdded != null)
            {
                try
                {
                    ProgramModuleAdded.Invoke(this, new ProgramModuleEventArgs { ProgramModule = programModule });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        internal void OnProgramModuleChanged(ProgramModule programModule)
        {
            if (IsSuspended)
            {
                return;
            }

            if (ProgramModuleChanged != null)
            {
                try
                {
                    ProgramModuleChanged.Invoke(this, new ProgramModuleEventArgs { ProgramModule = programModule });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        internal void OnBeforeProgramModuleRemoved(ProgramModule programModule)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BeforeProgramModuleRemoved != null)
            {
                try
                {
                    BeforeProgramModuleRemoved.Invoke(this, new ProgramModuleEventArgs { ProgramModule = programModule });
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            SetProgramAffected();
        }

        internal void OnProgramModuleRemoved(ProgramModule programModule)
        {
            // There is no suspension check of its own: TryRaiseEvent skips the event while
            // suspended, but SetProgramAffected still runs, and its ProgramChanged is then held
            // back by OnProgramChanged.
            TryRaiseEvent(ProgramModuleRemoved, () => new ProgramModuleEventArgs { ProgramModule = programModule });

            SetProgramAffected();
        }

        /// <summary>
        /// Password change notifies and then reports a program-wide change.
        /// </summary>
        internal void OnProgramModulePasswordChanged(ProgramModule module)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                ProgramModulePasswordChanged?.Invoke(this, new ProgramModuleEventArgs { ProgramModule = module });
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }

            SetProgramAffected();
        }

        /// <summary>
        /// Locked state only notifies; no program change is reported.
        /// </summary>
        internal void OnProgramModuleLockedChanged(ProgramModule module)
        {
            if (IsSuspended)
            {
                return;
            }

            try
            {
                ProgramModuleLockedChanged?.Invoke(this, new ProgramModuleEventArgs { ProgramModule = module });
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        /// <summary>
        /// asTemporary is passed through in the event args, and the new starting macrofilter is
        /// marked affected.
        /// </summary>
        internal void OnStartMacrofilterChanged(Macrofilter macro, bool asTemporary = false)
        {
            if (IsSuspended)
            {
                return;
            }

            if (StartMacrofilterChanged != null)
            {
                try
                {
                    StartMacrofilterChanged.Invoke(this, new StartingMacrofilterEventArgs(macro, asTemporary));
                }
                catch (Exception ex)
                {
                    NotifyHandlerException(ex);
                }
            }

            AddAffectedMacro(macro);
        }

        /// <summary>
        /// Breakpoint changes pass the element with previous and new location and mark nothing, so
        /// no ProgramChanged follows.
        /// </summary>
        internal void OnExecutionBreakPointChanged(ModelElementHost element, ExecutionBreakPointLocation prevValue, ExecutionBreakPointLocation newValue)
        {
            if (IsSuspended)
            {
                return;
            }

            if (BreakpointChanged != null)
            {
                BreakpointChanged(this, new BreakPointEventArgs(element, prevValue, newValue));
            }
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Transaction began. Emitted only once, when the change transaction began.
        /// </summary>
        public event Action TransactionBegan;

        /// <summary>
        /// Transaction ended. Emitted only once, after the program has changed.
        /// </summary>
        public event Action TransactionEnded;

        /// <summary>
        /// Program has changed. Emitted once at the end of the change transaction, or whenever the Macrofilter change is processed, when no transaction happens.
        /// </summary>
        public event ProgramChangeEventHandler ProgramChanged;

        #region Filter Instances

        /// <summary>
        /// Instance has been added to the section.
        /// </summary>
        public event FilterInstanceEventHandler InstanceAdded;

        /// <summary>
        /// Raised by OnMacrofilterInstanceAdded with the MacrofilterInstance as argument.
        /// </summary>
        public event MacrofilterInstanceEventHandler MacrofilterInstanceAdded;

        /// <summary>
        /// Instance has been changed (e.g. position, size, etc)
        /// </summary>
        public event FilterInstanceEventHandler InstanceChanged;

        /// <summary>
        /// Instance's filter type has changed
        /// </summary>
        public event FilterInstanceEventHandler FilterTypeChanged;

        /// <summary>
        /// Instance's 'is disabled' flag has changed
        /// </summary>
        public event FilterInstanceEventHandler FilterInstanceIsManuallyDisabledChanged;

        /// <summary>
        /// Instance is about to be removed from the section.
        /// </summary>
        public event FilterInstanceEventHandler BeforeInstanceRemoved;

        /// <summary>
        /// Instance has been removed from the section.
        /// </summary>
        public event FilterInstanceEventHandler InstanceRemoved;

        public event MacrofilterInstanceEventHandler BeforeMacrofilterInstanceRemoved;

        public event MacrofilterInstanceEventHandler MacrofilterInstanceRemoved;

        #endregion

        /// <summary>
        /// Raised by OnFilterInstancePortAttributeChanged with the port and the changed
        /// AttributeType.
        /// </summary>
        public event EventHandler<AttributeEventArgs> FilterInstancePortAttributeChanged;

        /// <summary>
        /// Input/Output port visibility has changed (I.e. its visibility mode or order in its group).
        /// </summary>
        public event HideablePortEventHandler PortVisibilityChanged;

        /// <summary>
        /// Port type has changed.
        /// </summary>
        public event PortEventHandler PortTypeChanged;

        /// <summary>
        /// Port name has changed.
        /// </summary>
        public event PortEventHandler PortNameChanged;

        /// <summary>
        /// Port is about to be removed.
        /// </summary>
        public event PortEventHandler BeforePortRemoved;

        /// <summary>
        /// Raised by OnOutputMonitoredChanged; OutputCheckedChanged below is raised by
        /// OnOutputCheckedChanged. Neither is followed by ProgramChanged.
        /// </summary>
        public event EventHandler<InstanceOutputEventArgs> OutputMonitoredChanged;

        public event EventHandler<InstanceOutputEventArgs> OutputCheckedChanged;

        /// <summary>
        /// New property output has been created (the filter returned multiple values)
        /// </summary>
        public event PortOutputPropertyEventHandler OutputPropertyAdded;

        /// <summary>
        /// Variatn end port's default data changed
        /// </summary>
        public event VariantEndPortDefaultDataChangedEventHandler VariantEndPortDefaultDataChanged;

        /// <summary>
        /// Raised by OnInputDefaultDataChanged after ProgramAffected.
        /// </summary>
        public event InstanceInputEventHandler InputDefaultDataChanged;

        #region Connections

        /// <summary>
        /// Connection has been added.
        /// </summary>
        public event ConnectionEventHandler ConnectionAdded;

        /// <summary>
        /// Connection is about to be removed.
        /// </summary>
        public event ConnectionEventHandler BeforeConnectionRemoved;

        /// <summary>
        /// Connection has been removed.
        /// </summary>
        public event EventHandler<RemovedConnectionEventArgs> ConnectionRemoved;

        #endregion

        /// <summary>
        /// A TransactionEnded event or one of the Suspended sub-program events have been raised.
        /// </summary>
        public event ProgramEventHandler ProgramAffected;

        #region Global parameters

        /// <summary>
        /// New global parameter has been added
        /// </summary>
        public event GlobalParameterEventHandler GlobalParameterAdded;

        /// <summary>
        /// Global parameter's default data source is about to change
        /// </summary>
        public event GlobalParameterEventHandler BeforeGlobalParameterDefaultDataChanged;

        /// <summary>
        /// Global parameter's default data source changed
        /// </summary>
        public event GlobalParameterEventHandler GlobalParameterDefaultDataChanged;

        /// <summary>
        /// Raised by OnGlobalParameterChanged, also while the service is suspended.
        /// </summary>
        public event GlobalParameterEventHandler GlobalParameterChanged;

        #endregion

        #region Queues

        /// <summary>
        /// New Queue has been added
        /// </summary>
        public event QueueEventHandler QueueAdded;

        /// <summary>
        /// Queue's default data in previous source or length changed
        /// </summary>
        public event QueueEventHandler QueueChanged;

        #endregion

        /// <summary>
        /// User type events; none of them is followed by a program change report.
        /// </summary>
        public event ModuleUserTypeEventHandler ModuleUserTypeAdded;

        public event ModuleUserTypeEventHandler ModuleUserTypeRemoved;

        public event ModuleUserTypeEventHandler BeforeModuleUserTypeRemoved;

        /// <summary>
        /// Attachment events, each followed by SetProgramAffected.
        /// </summary>
        public event AttachmentEventHandler AttachmentRemoved;

        public event AttachmentEventHandler AttachmentFileAdded;

        #region Macrofilters

        public event MacrofilterEventHandler MacrofilterAdded;

        // This event is raised when instances or connections are added or removed from a macro,
        // or when port's name and type change, or when port's output attributes are changed.
        public event MacrofilterEventHandler MacrofilterChanged;

        public event MacrofilterEventHandler MacrofilterExtracted;

        public event MacrofilterEventHandler BeforeMacrofilterRemoved;

        public event MacrofilterEventHandler MacrofilterRemoved;

        public event EventHandler<MacrofilterRenamedEventArgs> MacrofilterRenamed;

        public event MacrofilterVariantEventHandler MacrofilterVariantAdded;

        public event MacrofilterVariantEventHandler MacrofilterVariantChanged;

        public event MacrofilterVariantEventHandler MacrofilterVariantLayoutChanged;

        public event MacrofilterVariantEventHandler BeforeMacrofilterVariantRemoved;

        /// <summary>
        /// Plain EventHandler raised with EventArgs.Empty, so handlers get no variant.
        /// </summary>
        public event EventHandler MacrofilterVariantRemoved;

        #endregion

        #region Program modules

        public event ProgramModuleEventHandler ProgramModuleAdded;

        public event ProgramModuleEventHandler ProgramModuleChanged;

        public event ProgramModuleEventHandler BeforeProgramModuleRemoved;

        /// <summary>
        /// Raised through TryRaiseEvent, followed by SetProgramAffected.
        /// </summary>
        public event EventHandler<ProgramModuleEventArgs> ProgramModuleRemoved;

        public event ProgramModuleEventHandler ProgramModulePasswordChanged;

        public event ProgramModuleEventHandler ProgramModuleLockedChanged;

        #endregion

        public event StartingMacrofilterEventHandler StartMacrofilterChanged;
        /// <summary>
        /// Output created and removed pass the repository output directly, without a sender.
        /// </summary>
        public event Action<IRepoOutput> OutputCreated;
        public event Action<IRepoOutput> OutputRemoved;
        /// <summary>
        /// Raised for port, register, macrofilter input and start port property label changes,
        /// carrying the label source with its previous and current label.
        /// </summary>
        public event EventHandler<DataSourceLabelChangedEventArgs> LabelChanged;

        /// <summary>
        /// Raised by OnExecutionBreakPointChanged with the element and its previous and new
        /// location.
        /// </summary>
        public event EventHandler<BreakPointEventArgs> BreakpointChanged;

        /// <summary>
        /// Raised through TryRaiseEvent; ChannelChanged below is raised the same way.
        /// </summary>
        public event EventHandler<MacrofilterEventArgs> DataSetChanged;

        public event EventHandler<InstanceOutputEventArgs> ChannelChanged;

        #endregion

        /// <summary>
        /// Stores the owning program without checking it; the undo engine is attached separately
        /// through the UndoEngine property.
        /// </summary>
        public ProgramChangeService(ProgramModel parentProgram)
        {
            this.parentProgram = parentProgram;
        }

        #region Change helper methods

        /// <summary>
        /// Order matters: report with a snapshot array, clear the list, then TransactionEnded. The
        /// array from ToArray is unaffected by the clear, so ProgramChanged handlers can keep it.
        /// TransactionEnded is raised even while suspended, when OnProgramChanged itself raises
        /// nothing.
        /// </summary>
        private void FinishTransaction()
        {
            OnProgramChanged(affectedMacrofilters.ToArray());
            affectedMacrofilters.Clear();

            TransactionEnded?.Invoke();
        }

        /// <summary>
        /// The parameter hides the field of the same name; the array passed in is what handlers
        /// see. ProgramAffected is raised before ProgramChanged.
        /// </summary>
        private void OnProgramChanged(Macrofilter[] affectedMacrofilters)
        {
            if (IsSuspended)
            {
                return;
            }

            // Both events share one try block, so an exception from a ProgramAffected handler is
            // logged and ProgramChanged is not raised for this report.
            try
            {
                if (ProgramAffected != null)
                {
                    ProgramAffected.Invoke(this, new ProgramModelEventArgs { ProgramModel = parentProgram });
                }
                if (ProgramChanged != null)
                {
                    ProgramChanged.Invoke(this, new ProgramChangeEventArgs { AffectedMacrofilters = affectedMacrofilters, ProgramModel = parentProgram });
                }
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        /// <summary>
        /// Handler exceptions are not rethrown: the message and stack trace are written as a
        /// warning to the shared log, and the On method that raised the event continues with its
        /// remaining steps.
        /// </summary>
        private void NotifyHandlerException(Exception ex)
        {
            string errorMsg = $"Program model change service event handler thrown an unhandled exception: {ex.Message}\r\n{ex.StackTrace}";
            ZENLEVIO.Common.Log.Instance.WriteMessage(LogLevel.Warning, errorMsg);
        }

        /// <summary>
        /// Suspension-aware wrapper around RaiseEvent, used by the On methods that have no
        /// suspension check of their own.
        /// </summary>
        private void TryRaiseEvent<TArgs>(EventHandler<TArgs> handler, Func<TArgs> createArgs) where TArgs : EventArgs
        {
            if (IsSuspended)
            {
                return;
            }

            RaiseEvent(handler, createArgs);
        }

        /// <summary>
        /// No suspension check here; callers decide. Because of ?., the createArgs factory is not
        /// run when no handler is attached, and exceptions from either the factory or a handler are
        /// logged.
        /// </summary>
        private void RaiseEvent<TArgs>(EventHandler<TArgs> handler, Func<TArgs> createArgs) where TArgs : EventArgs
        {
            try
            {
                handler?.Invoke(this, createArgs());
            }
            catch (Exception ex)
            {
                NotifyHandlerException(ex);
            }
        }

        #endregion

        #region Undo events

        /// <summary>
        /// Replacing the engine moves the BeginUndo and EndUndo subscriptions from the old engine
        /// to the new one; null detaches them.
        /// </summary>
        public WelreVio.UndoEngine.UndoEngine UndoEngine
        {
            get => undoEngine;
            set
            {
                // Assigning the same engine again returns early, so its handlers are not
                // subscribed twice.
                if (value == undoEngine)
                {
                    return;
                }

                if (undoEngine != null)
                {
                    undoEngine.BeginUndo -= undoEngine_BeginUndo;
                    undoEngine.EndUndo -= undoEngine_EndUndo;
                }

                undoEngine = value;

                if (undoEngine != null)
                {
                    undoEngine.BeginUndo += undoEngine_BeginUndo;
                    undoEngine.EndUndo += undoEngine_EndUndo;
                }
            }
        }

        /// <summary>
        /// Same condition every On method checks before recording an undo action.
        /// </summary>
        public bool IsUndoEngineActive
        {
            get { return undoEngine != null && !undoEngine.IsSuspended; }
        }

        /// <summary>
        /// Each undo replay runs as a change transaction, so edits replayed through the On methods
        /// are reported in one ProgramChanged when EndUndo arrives. BeginTransaction also forwards
        /// a BeginTransaction to the engine itself.
        /// </summary>
        private void undoEngine_BeginUndo(object sender, EventArgs e)
        {
            BeginTransaction();
        }

        /// <summary>
        /// Closes the transaction opened by BeginUndo; a missing BeginUndo leaves nothing open, and
        /// EndTransaction then does nothing.
        /// </summary>
        private void undoEngine_EndUndo(object sender, EventArgs e)
        {
            EndTransaction();
        }

        #endregion
    }
}
