/*
 * Turns parts of a program into separate macrofilters. ExcludeVariant copies one variant into a
 * new macrofilter, rewires every connection that crossed the variant's boundary onto the copy, and
 * removes the old variant. ExtractMacro_Analyze builds a throw-away Task macrofilter from a
 * selected block of instances, so the resulting interface and any conditional, optional or array
 * unwrapping can be worked out without touching the source. ExtractStraightMacro then moves the
 * block into a real macrofilter and puts one instance of it where the block was. Bulk edits run
 * while the change service is suspended, with Resume in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreVio.Expressions;
using System.Diagnostics;
using Amr;
using ZENLEVIO.Common;

namespace WelreVio.Program
{
    /// <summary>
    /// Has no fields. Every method takes all of its state as arguments, and the helpers below are
    /// shared by the variant and extraction paths.
    /// </summary>
    internal static class MacroConverter
    {
        /// <summary>
        /// Groups the connections that BreakConnection cut from a single source port. macroPort is
        /// filled in later with the port created on the new macrofilter for that source, and is
        /// used to reconnect the source through the new instance.
        /// </summary>
        private class ConnectionDesc
        {
            public OutputPort sourcePort;
            public WelreVio.Repository.IRepoPort macroPort;
            /// <summary>
            /// Receives one entry for each cut connection, in the order the connections were cut.
            /// BreakConnection adds a destination every time it creates or finds a descriptor, so
            /// destPorts[0] always exists, and the extraction code relies on it for a fallback type
            /// and a port name.
            /// </summary>
            public List<InputPort> destPorts = new List<InputPort>();
        }

        /// <summary>
        /// Holds a run of instances together with the ports they read. A port read through an
        /// array-mode connection goes to ArraySources, and a port read through a normal connection
        /// goes to NormalSources. ExtractMacro_UnwrapArrayInputs merges these groups to test
        /// whether all instances iterate over the same arrays.
        /// </summary>
        private class ArrayGroupDesc
        {
            public readonly List<OutputPort> ArraySources = new List<OutputPort>();
            public readonly List<OutputPort> NormalSources = new List<OutputPort>();
            public readonly List<FilterInstance> Instances = new List<FilterInstance>();

            /// <summary>
            /// b can join a only when at least one array source of b is already an array source of
            /// a, or is an output of an instance in a. Mixed use blocks the merge. Example: if a
            /// reads inArr in array mode and b also reads inArr in array mode, the groups merge; if
            /// b reads inArr in normal mode, they do not.
            /// </summary>
            public static bool CanMerge(ArrayGroupDesc a, ArrayGroupDesc b)
            {
                // With no such shared array source the groups are unrelated, so they stay apart
                // even when nothing conflicts.
                if (!b.ArraySources.Any(source => a.ArraySources.Contains(source) || 
                                                  (source as FilterInstanceOutput)?.ParentFilter is var s && s != null && a.Instances.Contains(s)))
                    return false;

                // A port read per item by one group and as a whole by the other cannot become a
                // single unwrapped input.
                if (b.NormalSources.Any(source => a.ArraySources.Contains(source)) ||
                    b.ArraySources.Any(source => a.NormalSources.Contains(source)))
                    return false;

                return true;
            }

            /// <summary>
            /// Adds b's sources and instances to this group. Duplicate sources are not added again.
            /// </summary>
            public void MergeWith(ArrayGroupDesc b)
            {
                foreach (var source in b.ArraySources)
                {
                    // An array source produced by an instance already in this group is now
                    // internal to the group, so it is not recorded as a source. Instances holds
                    // only this group's members at this point, because b's instances are appended
                    // at the end.
                    if (!(source is FilterInstanceOutput) || !Instances.Contains(((FilterInstanceOutput)source).ParentFilter))
                    {
                        if (!ArraySources.Contains(source))
                            ArraySources.Add(source);
                    }
                }
                foreach (var source in b.NormalSources)
                {
                    if (!NormalSources.Contains(source))
                        NormalSources.Add(source);
                }
                Instances.AddRange(b.Instances);
            }
        }

        /// <summary>
        /// Validates the request, then builds the new macrofilter while changes are suspended. It
        /// copies the interface (inputs, outputs, registers, fork, start-port properties) and the
        /// variant's internal instances through AMR. Next it adds the macrofilter to the program,
        /// moves boundary connections onto the copy, removes the variant and returns the new
        /// macrofilter.
        /// </summary>
        internal static Macrofilter ExcludeVariant(MacrofilterVariant variant, MacroStructure targetStructure, string newMacroName)
        {
            if (variant == null)
                throw new ArgumentNullException("variant");
            string infoMsg;
            if (!MacrofilterHelper.IsMacrofilterNameValid(variant.ParentProgram, newMacroName, out infoMsg))
                throw new ArgumentException(infoMsg);
            // Two cases are accepted: any variant of a VariantStep macrofilter, or an ErrorHandler
            // variant of any macrofilter.
            if (variant.ParentMacro.Structure != MacroStructure.VariantStep && variant.Structure != VariantStructure.ErrorHandler)
                throw new ArgumentException(Translator.Tr("Cannot exclude variant from non-variant macrofilter."));
            // A VariantStep result needs a fork to copy, so the source must itself be a
            // VariantStep macrofilter with a fork set.
            if (targetStructure == MacroStructure.VariantStep && (variant.ParentMacro.Structure != MacroStructure.VariantStep || variant.ParentMacro.Fork == null))
                throw new ArgumentException(Translator.Tr("Cannot exclude variant step macrofilter from non-variant step macrofilter."));

            ProgramModel program = variant.ParentProgram;
            Macrofilter newMacro = null;
            MacrofilterVariant newVariant;

            // For a result that is not a variant step, hidden register end ports of the variant
            // are made visible. This happens before the change service is suspended, so these
            // edits are recorded as usual.
            if (targetStructure != MacroStructure.VariantStep)
            {
                foreach (RegisterVariantEndPort regpo in variant.RegisterEndPorts)
                {
                    if (regpo.IsHidden)
                        regpo.IsHidden = false;
                }
            }

            // If anything below throws, the new macrofilter has not been added to the program yet,
            // and the finally block still resumes the change service.
            program.ChangeService.Suspend();
            try
            {
                newMacro = new Macrofilter(newMacroName, variant.ParentModule, targetStructure, WelreVio.Repository.MacroAccess.Public, MacroUseType.Normal, false, null);
                newMacro.SuspendModeAutomation();
                // For a VariantStep target, a basic variant with the old variant's label is added.
                // The copied instances are later loaded into Variants[0].
                if (targetStructure == MacroStructure.VariantStep)
                    newMacro.AddEmptyVariant(variant.Label, VariantStructure.Basic);
                // Only inputs that this variant actually exposes, and whose parent is a
                // MacrofilterInput, are recreated, with their name, type, tip and default data. If
                // such an input was the old fork, the new input becomes the fork. Its start-port
                // properties are copied as well.
                foreach (var macroInput in variant.Inputs.Select(i => i.Parent).OfType<MacrofilterInput>())
                {
                    var newMacroInput = newMacro.AddInput(macroInput.Name, macroInput.DataType, macroInput.Tip, macroInput.DefaultData);
                    if (targetStructure == MacroStructure.VariantStep && variant.ParentMacro.Fork == macroInput)
                        newMacro.SetFork(newMacroInput);
                    foreach (var pp in variant.ParentMacro.StartPortProperties.Where(pp => pp.BasePort == macroInput))
                        newMacroInput.ParentMacro.AddStartPortProperty(newMacroInput, pp.Property);
                }
                // Every output of the parent macrofilter is recreated, not only those used by the
                // variant. Default data is taken from this variant's port only when the variant
                // can assign outputs; otherwise the new port keeps the null passed here.
                foreach (MacrofilterOutput macroOutput in variant.ParentMacro.Outputs)
                {
                    var newMacroOutput = newMacro.AddOutput(macroOutput.Name, macroOutput.DataType, macroOutput.Tip, null, null);
                    if (variant.CanAssignOutputs)
                    {
                        var oldRepo = macroOutput.GetVariantPort(variant);
                        newMacroOutput.Variants[0].DefaultData = oldRepo.DefaultData;
                    }
                }
                // Registers are copied with the same name and type. The default data and the
                // default source input carry over only when the variant's register start port has
                // exactly the register's type; otherwise both are left null. The source input is
                // looked up by name, which works because all inputs were added in the loop above.
                foreach (var regInput in variant.RegisterStartPorts)
                {
                    MacrofilterInput sourceInput = null;
                    var macroRegister = (regInput.Parent as RegisterVariantableStartPort).Parent;
                    Amr.Data defaultData = null;
                    if (regInput.DataType.Equals(macroRegister.DataType))
                    {
                        if (macroRegister.DefaultSourceInput != null)
                            sourceInput = newMacro.FindInput(macroRegister.DefaultSourceInput.Name);
                        defaultData = macroRegister.DefaultData;
                    }
                    var newMacroRegister = newMacro.AddRegister(macroRegister.Name, macroRegister.DataType, macroRegister.Tip, defaultData, sourceInput);
                    if (variant.CanAssignOutputs)
                    {
                        var origRegEndPort = macroRegister.EndPort.GetVariantPort(variant);
                        newMacroRegister.EndPort.Variants[0].DefaultData = origRegEndPort.DefaultData;
                    }
                    if (targetStructure == MacroStructure.VariantStep && variant.ParentMacro.Fork == macroRegister)
                        newMacro.SetFork(newMacroRegister);

                    foreach (var pp in macroRegister.ParentMacro.StartPortProperties.Where(pp => pp.BasePort == macroRegister.StartPort))
                        newMacroRegister.ParentMacro.AddStartPortProperty(newMacroRegister.StartPort, pp.Property);
                }
                // The filter keeps only connections wholly inside the variant: the destination is
                // in the variant, and the source is either a start port of the same macrofilter or
                // a port in the variant. Connections that cross the boundary stay out of the AMR
                // and are re-created after the macrofilter is added.
                var sections = variant.ToAmr(con => con.DestinationPort.ParentMacroVariant == variant &&
                    (con.SourcePort is VariantStartPort ? (con.SourcePort.ParentMacro == variant.ParentMacro) : (con.SourcePort.ParentMacroVariant == variant)), true);
                // Every input, output and register has been created before this load, and the
                // identifier dictionary is prepared from the new macrofilter at this moment.
                newMacro.Variants[0].LoadInstancesFromAmr(sections, newMacro.PrepareConnectionIdentifiersDictionary());
                newMacro.ResumeModeAutomation();
                newMacro.RefreshInstanceModes();
                newMacro.RefreshFilterType();
                newMacro.CreateInstance(null, true, false);
            }
            finally { program.ChangeService.Resume(); }
            // Added only after Resume, so the addition goes through the normal change tracking.
            program.AddMacrofilter(newMacro);
            newVariant = newMacro.Variants[0];
            // The connections are copied with ToList because con.Remove changes AllConnections
            // while the loop runs. Connections from VariantStartPort are ignored. The other
            // connections fall into two cases: leaving the variant, or entering it from outside.
            foreach (var con in variant.AllConnections.ToList())
            {
                if (!(con.SourcePort is VariantStartPort))
                {
                    if (con.SourcePort.ParentMacroVariant == variant && con.DestinationPort.ParentMacroVariant != variant)
                    {
                        // Outgoing case. The replacement source is the output with the same name
                        // on the copied instance at the same index, so this relies on the AMR load
                        // keeping the instance order. Sources that are not instance outputs are
                        // matched by name to an input or a register start port of the new variant.
                        // The old connection is removed first. When no counterpart is found, the
                        // connection is simply dropped.
                        var parentInput = con.DestinationPort;
                        OutputPort parentOutput;
                        var fioSource = con.SourcePort as FilterInstanceOutput;
                        if (fioSource != null)
                        {
                            int fioSourceIndex = fioSource.ParentFilter.FindInstanceIndex();
                            parentOutput = newVariant.GetInstance(fioSourceIndex).FindOutput(fioSource.Name);
                        }
                        else
                        {
                            parentOutput = newVariant.Inputs.FirstOrDefault(i => i.Name == con.SourcePort.Name) ?? (OutputPort)
                                           newVariant.RegisterStartPorts.FirstOrDefault(r => r.Name == con.SourcePort.Name);
                        }
                        con.Remove();
                        if (parentOutput != null)
                            Connection.InternalConnectPorts(parentOutput, parentInput, program);
                    }
                    else if (con.SourcePort.ParentMacroVariant != variant && con.DestinationPort.ParentMacroVariant == variant)
                    {
                        var parentOutput = con.SourcePort;
                        InputPort parentInput;
                        var fioDest = con.DestinationPort as FilterInstanceInput;
                        if (fioDest != null)
                            parentInput = newVariant.GetInstance(fioDest.ParentFilter.FindInstanceIndex()).FindInput(fioDest.Name);
                        else
                            parentInput = newVariant.Outputs.FirstOrDefault(o => o.Name == con.DestinationPort.Name) ??
                                           (InputPort) newVariant.RegisterEndPorts.FirstOrDefault(r => r.Name == con.DestinationPort.Name);
                        if (parentInput != null)
                            Connection.InternalConnectPorts(parentOutput, parentInput, program);
                        con.Remove();
                    }
                }
            }
            // The variant is removed only after rewiring, because the loop above still reads its
            // ports and instance indexes.
            variant.Remove();
            program.UpdateAllGlobalParametersWriteState();
            return newMacro;
        }

        /// <summary>
        /// Keeps only letters, digits and underscores. For example, "Mode A-1" becomes "ModeA1". A
        /// label with none of these characters gives an empty string.
        /// </summary>
        private static string RemoveRestrictedCharacters(string label)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < label.Length; i++)
            {
                if (char.IsLetterOrDigit(label[i]) || label[i] == '_')
                    sb.Append(label[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds a TempMacrofilter with Task structure that holds copies of the selected
        /// instances. Their external inputs become macrofilter inputs, and their external outputs
        /// become macrofilter outputs or cloned external ports. The source variant is not modified.
        /// inputsMapping is filled with each external source port and the input created for it,
        /// which lets callers map back to the original wiring. An empty or null selection returns
        /// null.
        /// </summary>
        private static Macrofilter ExtractMacro_CreateTempMacro(MacrofilterVariant sourceMacroVariant, IList<FilterInstance> selectedInstances, 
                                                                Dictionary<OutputPort, MacrofilterInput> inputsMapping)
        {
            if (selectedInstances == null || selectedInstances.Count == 0)
                return null;
            // Snapshot of the variant's whole instance list, including initialization.
            // preprocessSelectionBlock sorts the selection against it and rejects gaps and foreign
            // instances.
            var instancesBeforeSelection = sourceMacroVariant.InstancesWithInitialization.ToList();
            List<FilterInstance> instances = preprocessSelectionBlock(selectedInstances, instancesBeforeSelection);

            instances[0].FindInstanceIndex();

            TempMacrofilter tempMacro = new TempMacrofilter("~TempMacrofilter`1", sourceMacroVariant.ParentModule, MacroStructure.Task, WelreVio.Repository.MacroAccess.Public);
            tempMacro.SuspendModeAutomation();
            var targetVariant = tempMacro.Variants[0];
            // Keeps only connections whose two ends are both selected instances. All other wiring
            // is rebuilt below through macrofilter ports.
            Predicate<Connection> filter = con =>
            {
                FilterInstanceOutput fioSrc = con.SourcePort as FilterInstanceOutput;
                FilterInstanceInput fioDest = con.DestinationPort as FilterInstanceInput;
                if (fioSrc == null || fioDest == null)
                    return false;
                return instances.Contains(fioSrc.ParentFilter) && instances.Contains(fioDest.ParentFilter);
            };
            // The instances are appended in sorted order, so instances[i] in the source
            // corresponds to GetInstance(i) in the target variant. The counterpart lookups for
            // inputs and outputs below depend on this.
            var targetAmrSection = Amr.Type.Env.NewData("MacrofilterVariant").asStruct();
            var targetAmrInstances = targetAmrSection["ProcessSection"].asStruct()["Body"].asList();
            foreach (var filterItem in instances)
                targetAmrInstances.Add(filterItem.ToAmr(filter, true));

            targetVariant.LoadInstancesFromAmr(targetAmrSection, targetVariant.ParentMacro.PrepareConnectionIdentifiersDictionary());

            // external connections
            Dictionary<OutputPort, OutputPort> globalParameters = null;
            // Incoming pass: each connected input of a selected instance is either internal, which
            // is skipped, or is redirected to a macrofilter input or a cloned global parameter.
            for (int i = 0; i < instances.Count; ++i)
            {
                foreach (var input in instances[i].Inputs)
                {
                    if (input.IsConnected)
                    {
                        OutputPort sourceOutput = input.Connection.SourcePort;

                        var fioSource = sourceOutput as FilterInstanceOutput;
                        if (fioSource != null)
                        {
                            var sourceFilter = fioSource.ParentFilter;
                            // The source filter must be in an initialize section or in this
                            // variant's instance list; any other source is treated as an invalid
                            // cross-variant connection.
                            if (!(sourceFilter.ParentSection.IsInitialize || instancesBeforeSelection.Contains(sourceFilter)))
                            {
                                System.Diagnostics.Debug.Fail("Unexpected connection found at selected items! one of the connected items is located after macrofilter variant.");
                                throw new InvalidOperationException(string.Format("Invalid cross-variant connection: {0}.",
                                    input.Connection.FullLocationDescription));
                            }

                            // Both ends are selected, so the AMR copy above already contains this
                            // connection.
                            if (instances.Contains(sourceFilter))
                                continue;

                        }
                        else  if (!(sourceOutput is VariantStartPort || (sourceOutput is GlobalParameterBase)))
                        {
                            System.Diagnostics.Debug.Fail("Unexpected connection kind found at selected items!");
                            throw new InvalidOperationException(string.Format("Unrecognized connection type: {0}.",
                                input.Connection.FullLocationDescription));
                        }

                        OutputPort parentOutput = null;
                        // Each distinct global parameter is deep-cloned into the temp
                        // macrofilter's module once. Later inputs that read the same parameter
                        // reuse that clone.
                        if (sourceOutput is GlobalParameterBase)
                        {
                            if (globalParameters == null)
                                globalParameters = new Dictionary<OutputPort, OutputPort>();

                            if (!globalParameters.TryGetValue(sourceOutput, out parentOutput))
                            {
                                parentOutput = ((GlobalParameterBase)sourceOutput).CloneDeep(tempMacro.ParentModule);
                                globalParameters.Add(sourceOutput, parentOutput);
                            }
                        }
                        else
                        {
                            var fioSourceOutput = sourceOutput as FilterInstanceOutput;
                            bool isSectionInitialize = fioSourceOutput != null && fioSourceOutput.ParentMacroSection.IsInitialize;
                            bool isVariantMacroOutput = sourceOutput is VariantStartPort;
                            // A source that is neither in an initialize section nor a variant
                            // start port must belong to the source variant itself.
                            if (!isSectionInitialize && !isVariantMacroOutput && sourceOutput.ParentMacroVariant != sourceMacroVariant)
                            {
                                System.Diagnostics.Debug.Fail("Unexpected cross-variant connection occurred!");
                                throw new InvalidOperationException(string.Format("Invalid cross-variant connection: {0}.",
                                    input.Connection.FullLocationDescription));
                            }
                            MacrofilterInput parentInput;

                            // One macrofilter input is created for each distinct source port, so
                            // two selected inputs that read the same port share it. For an
                            // initialize-section source, the name is "in" plus the source name
                            // without its first three characters; for example, "outImage" gives
                            // "inImage". Otherwise the consuming input's name is used. The type
                            // has its range removed, and invalid types abort the whole analysis.
                            if (!inputsMapping.TryGetValue(sourceOutput, out parentInput))
                            {
                                if (!sourceOutput.DataType.IsValid)
                                    throw new InvalidOperationException("Unable to exclude macrofilter with invalid ports.");
                                string newInputName;
                                if (isSectionInitialize)
                                    newInputName = CreateUniquePortName("in" + sourceOutput.Name.Substring(3), tempMacro, sourceOutput.DataType.IsArray);
                                else
                                    newInputName = CreateUniquePortName(input.Name, tempMacro, sourceOutput.DataType.IsArray);
                                var newInputType = sourceOutput.DataType.GetNonRangedType();
                                parentInput = tempMacro.AddInput(newInputName, newInputType, string.Empty, new Amr.Null());

                                inputsMapping.Add(sourceOutput, parentInput);
                            }
                            parentOutput = parentInput.Port;
                        }
                        // The counterpart is the input with the same name on the copied instance
                        // at index i.
                        var macroInput = targetVariant.GetInstance(i).FindInput(input.Name);

                        if (macroInput == null)
                            throw new InvalidOperationException(string.Format("Unable to find counterpart port of \"{0}\".", input.FullLocationDescription));
                        // Connects the chosen macrofilter input port or cloned global parameter to
                        // that counterpart input.
                        Connection.MakeConnection(parentOutput, macroInput, tempMacro.ParentProgram);
                    }
                }
            }

            tempMacro.RefreshInstanceModes();
            tempMacro.ResumeModeAutomation();

            // Outgoing pass: every connection from a selected instance to something outside the
            // selection becomes a macrofilter output, or a cloned external input.
            const string outConnectionFailedFormat = "Unable to extract items because there are one or more connections to " +
                "different macro variants items:\n\n{0}.\n\nTo perform this extraction please remove connections to other "+
                "macrofilter variants.";
            for (int i = 0; i < instances.Count; ++i)
            {
                foreach (var output in instances[i].Outputs)
                {
                    if (output.IsConnected)
                    {
                        foreach (var destPort in output.Connections)
                        {
                            var inputPort = destPort.DestinationPort;
                            if (inputPort is FilterInstanceInput)
                            {
                                var destinationFilter = ((FilterInstanceInput)inputPort).ParentFilter;

                                var destinationMacroVariant = inputPort.ParentMacroVariant;
                                // A destination instance in another variant, or one missing from
                                // this variant's instance list, makes extraction impossible, and
                                // the message lists the offending connection.
                                if ((destinationMacroVariant != null && destinationMacroVariant != sourceMacroVariant)
                                    || !instancesBeforeSelection.Contains(destinationFilter))
                                {
                                    throw new InvalidOperationException(string.Format(outConnectionFailedFormat, destPort.FullLocationDescription));
                                }

                                // The destination is selected too, so the internal copy already
                                // covers it.
                                if (instances.Contains(destinationFilter))
                                    continue;
                            }
                            else if (inputPort is VariantEndPort)
                            {
                                // End ports are allowed only when they belong to the variant being
                                // extracted from.
                                if (inputPort.ParentMacroVariant != sourceMacroVariant)
                                {
                                    throw new InvalidOperationException(string.Format(outConnectionFailedFormat, destPort.FullLocationDescription));
                                }
                            }
                            else if (!(inputPort is ExternalInputPort))
                            {
                                System.Diagnostics.Debug.Fail("Unexpected connection kind found at selected items!");
                                throw new InvalidOperationException(string.Format("Unrecognized connection type: {0}.",
                                    destPort.FullLocationDescription));
                            }

                            var macroOutput = targetVariant.GetInstance(i).FindOutput(output.Name);

                            if (macroOutput == null)
                                throw new InvalidOperationException(string.Format("Unable to find counterpart port of \"{0}\".", output.FullLocationDescription));
                            InputPort parentVariantInput;
                            // An external input port is cloned into the temp program instead of
                            // creating an output. Every other destination gets its own new output,
                            // so one source output feeding two destinations yields two outputs,
                            // for example outValue and outValue2.
                            if (inputPort is ExternalInputPort)
                            {
                                parentVariantInput = ((ExternalInputPort) inputPort).CloneDeep(tempMacro.ParentProgram);
                            }
                            else
                            {
                                var newOutputName = CreateUniquePortName(macroOutput.Name, tempMacro, macroOutput.DataType.IsArray);
                                var newOutputType = macroOutput.DataType.GetNonRangedType();
                                var parentOutput = tempMacro.AddOutput(newOutputName, newOutputType, string.Empty, new Amr.Null(), null);
                                parentVariantInput = parentOutput.Variants[0];
                            }
                            Connection.MakeConnection(macroOutput, parentVariantInput, tempMacro.ParentProgram);
                        }
                    }
                }
            }

            return tempMacro;
        }

        /// <summary>
        /// Tries to remove a conditional or optional wrapper from one input. The wrapper goes only
        /// when every instance runs in that same mode because of this input, either through a
        /// direct connection or through a chain of affected instances. On success the input gets
        /// its basic type and parentMode takes the mode, so the enclosing instance runs in it
        /// instead. Once parentMode holds one mode, inputs of the other mode are left unchanged.
        /// </summary>
        private static void ExtractMacro_UnwrapConditionalInput(Macrofilter macro,
            MacrofilterInput macroInput, ref ConnectionMode.ModeFlags parentMode)
        {
            var port = macroInput.Port;

            ConnectionMode.ModeFlags inputMode;
            if (port.DataType.IsConditional)
                inputMode = ConnectionMode.ModeFlags.Conditional;
            else if (port.DataType.IsOptional)
                inputMode = ConnectionMode.ModeFlags.Optional;
            else
                return;

            if (parentMode != ConnectionMode.ModeFlags.Normal && parentMode != inputMode)
                return;

            // affectedMap[i] records whether instance i runs in inputMode only because of this
            // input. Instances are in execution order, which makes a single forward pass enough.
            var instances = macro.Variants[0].Instances.ToList();
            var affectedMap = new bool[instances.Count];

            for (int index = 0; index < instances.Count; ++index)
            {
                affectedMap[index] = false;

                var filter = instances[index];

                // An instance whose own mode differs from inputMode can never be affected in the
                // forward pass.
                if (filter.InstanceMode.GetConditionalFlags() != inputMode)
                    continue;

                foreach (var inputPort in filter.Inputs)
                {
                    if (!inputPort.IsConnected)
                        continue;

                    if (inputPort.ConnectionMode.GetConditionalFlags() != inputMode)
                        continue;

                    // Fed directly by the macrofilter input through a same-mode connection.
                    if (inputPort.Connection.SourcePort == port)
                    {
                        affectedMap[index] = true;
                        break;
                    }

                    var instanceSource = inputPort.Connection.SourcePort as FilterInstanceOutput;
                    if (instanceSource != null)
                    {
                        // Fed by an earlier instance that is already affected. Only indexes below
                        // the current one count, because later entries are not computed yet.
                        var sourceIndex = instances.IndexOf(instanceSource.ParentFilter);
                        if (sourceIndex >= 0 && sourceIndex < index && affectedMap[sourceIndex])
                        {
                            affectedMap[index] = true;
                            break;
                        }
                    }
                }
            }

            // Every instance depends on the input, so the input can be unwrapped right away.
            if (affectedMap.All(b => b))
            {
                macroInput.SetProperties(macroInput.Name, macroInput.DataType.GetBasicType(), macroInput.Tip, null);
                parentMode = inputMode;
                return;
            }

            // Evaluates each instance if they use only affected outputs as source.
            // This condition applies especially for results of "Evaluate" filters.
            for (int index = instances.Count - 1; index >= 0; --index)
            {
                if (affectedMap[index])
                    continue;

                var filter = instances[index];

                // Any non-affected instance that is not a plain core filter or expressions filter
                // with outputs ends the attempt and leaves the input unchanged.
                if (filter.FilterType.FilterType != WelreVio.Repository.FilterType.CoreFilter)
                    return;
                if (filter.FilterType.FilterKind != default(WelreVio.Repository.FilterKind) &&
                    filter.FilterType.FilterKind != WelreVio.Repository.FilterKind.ExpressionsFilter)
                    return;
                if (filter.FilterType.Outputs.Count == 0)
                    return;

                // An instance with no outgoing connection at all is not marked, which also ends
                // the attempt.
                bool hasAnyConnection = false;        
                foreach (var output in filter.Outputs)
                {
                    foreach (var connection in output.Connections)
                    {
                        var fioDest = connection.DestinationPort as FilterInstanceInput;
                        if (fioDest == null)
                            return;
                        int destinationIndex = instances.IndexOf(fioDest.ParentFilter);
                        // Every connection must go to a later, already affected instance. The
                        // check destinationIndex <= index also rejects -1, meaning a destination
                        // outside this macrofilter.
                        if (destinationIndex <= index || destinationIndex >= instances.Count || !affectedMap[destinationIndex])
                            return;

                        hasAnyConnection = true;
                    }
                }

                if (!hasAnyConnection)
                    return;

                // The backward order lets a chain such as A → B → affected C mark B first and then
                // A.
                affectedMap[index] = true;
            }

            // Unwraps only if the backward pass managed to mark every instance. parentMode is
            // updated only together with the type change.
            if (affectedMap.All(b => b))
            {
                macroInput.SetProperties(macroInput.Name, macroInput.DataType.GetBasicType(), macroInput.Tip, null);
                parentMode = inputMode;
            }
        }

        /// <summary>
        /// Tries to turn array inputs into item inputs. This is possible when every instance runs
        /// in an array mode and none is conditional or optional, and when the instances form a
        /// single chain of groups that iterate over the same macrofilter inputs. Those inputs then
        /// get their array item type, and each one is passed to
        /// ExtractMacro_UnwrapConditionalInput, with parentItemMode shared across them.
        /// </summary>
        private static void ExtractMacro_UnwrapArrayInputs(Macrofilter macro, ref ConnectionMode.ModeFlags parentItemMode)
        {
            foreach (var filter in macro.Variants[0].Instances)
            {
                if (filter.InstanceMode.IsConditionalOrOptional || !filter.InstanceMode.IsAnyArray)
                    return;
            }

            var groupsList = new List<ArrayGroupDesc>();

            foreach (var filter in macro.Variants[0].Instances)
            {
                var group = new ArrayGroupDesc();
                groupsList.Add(group);
                group.Instances.Add(filter);

                foreach (var input in filter.Inputs)
                {
                    if (!input.IsConnected)
                        continue;

                    // A conditional or optional connection anywhere prevents array unwrapping.
                    if (input.ConnectionMode.IsConditionalOrOptional)
                        return;

                    var source = input.Connection.SourcePort;
                    if (input.ConnectionMode.IsAnyArray)
                    {
                        if (!group.ArraySources.Contains(source))
                            group.ArraySources.Add(source);
                    }
                    else
                    {
                        // A normal-mode input fed by another instance cannot stay per call once
                        // the array is unwrapped, so the attempt stops.
                        if (source is FilterInstanceOutput)
                            return;

                        if (!group.NormalSources.Contains(source))
                            group.NormalSources.Add(source);
                    }
                }

                // Every instance must read at least one array-mode source; otherwise it would not
                // iterate with the others.
                if (group.ArraySources.Count == 0)
                    return;
            }

            // Repeats passes until a pass merges nothing. Within a pass, a merged group is
            // compared again with its new neighbour. Example: with groups A, B, C where B joins A
            // and then C joins AB, one pass leaves a single group, and the next pass sees no
            // change and ends the loop. Only neighbouring groups are merged, so instance order is
            // preserved.
            int mergeCount = 0;
            while (mergeCount != groupsList.Count)
            {
                mergeCount = groupsList.Count;
                for (int i = 0; i < groupsList.Count - 1; )
                {
                    if (ArrayGroupDesc.CanMerge(groupsList[i], groupsList[i+1]))
                    {
                        groupsList[i].MergeWith(groupsList[i + 1]);
                        groupsList.RemoveAt(i+1);
                    }
                    else
                        ++i;
                }
            }

            if (groupsList.Count != 1)
                return;

            var finalGroup = groupsList[0];
            if (finalGroup.ArraySources.Count == 0)
                return;

            // A port read both per item and as a whole cannot be given a single item type.
            if (finalGroup.ArraySources.Any(source => finalGroup.NormalSources.Contains(source)))
                return;
            // Only macrofilter inputs can have their type changed here.
            if (!finalGroup.ArraySources.All(source => source is MacrofilterVariantInput))
                return;

            var macroInputs = new List<MacrofilterInput>();
            foreach (var source in finalGroup.ArraySources)
            {
                var sourceInput = ((MacrofilterVariantInput)source).Parent;
                sourceInput.SetProperties(sourceInput.Name, sourceInput.Type.GetArrayItemType(), sourceInput.Tip, null);
                macroInputs.Add(sourceInput);
            }
            // Instance modes are refreshed after the type changes because the conditional pass
            // reads InstanceMode and ConnectionMode.
            macro.RefreshInstanceModes();
            foreach (var macroInput in macroInputs)
            {
                ExtractMacro_UnwrapConditionalInput(macro, macroInput, ref parentItemMode);
            }
        }

        /// <summary>
        /// Returns true as soon as any output of a selected instance leads somewhere other than a
        /// filter instance input or a variant end port, such as an external input port. Unwrapping
        /// is attempted only when this is false.
        /// </summary>
        private static bool ExtractMacro_ContainsExternalConnections(IList<FilterInstance> selectedInstances)
        {
            foreach (var filter in selectedInstances)
            {
                foreach (var outPort in filter.Outputs)
                {
                    foreach (var connection in outPort.Connections)
                    {
                        var dest = connection.DestinationPort;
                        if (dest is FilterInstanceInput || dest is VariantEndPort)
                            continue;

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when the selection has no external inputs. This includes an empty
        /// selection, because inputMap then stays empty before the null temp macrofilter is used.
        /// Null is also returned when the resulting macrofilter is invalid. The source variant's
        /// change service stays suspended for the whole analysis.
        /// </summary>
        public static MacroExtractDescriptor ExtractMacro_Analyze(MacrofilterVariant sourceMacroVariant, IList<FilterInstance> selectedInstances)
        {
            sourceMacroVariant.ChangeService.Suspend();
            try
            {
                var inputMap = new Dictionary<OutputPort, MacrofilterInput>();
                Macrofilter tempMacro = MacroConverter.ExtractMacro_CreateTempMacro(sourceMacroVariant, selectedInstances, inputMap);
                if (inputMap.Count == 0)
                    return null;

                // The two unwrap results are tracked separately: one for the inputs' own
                // conditional or optional wrapper, one for the wrapper found after unwrapping
                // array items.
                var inputMode = ConnectionMode.ModeFlags.Normal;
                var arrayInputMode = ConnectionMode.ModeFlags.Normal;

                if (!ExtractMacro_ContainsExternalConnections(selectedInstances))
                {
                    tempMacro.SuspendModeAutomation();
                    foreach (var input in tempMacro.Inputs)
                        ExtractMacro_UnwrapConditionalInput(tempMacro, input, ref inputMode);
                    tempMacro.RefreshInstanceModes();

                    ExtractMacro_UnwrapArrayInputs(tempMacro, ref arrayInputMode);
                    tempMacro.RefreshInstanceModes();
                    tempMacro.ResumeModeAutomation();
                    // After unwrapping, each output is retyped to the type of the port connected
                    // to it. Each output got exactly one connection when it was created in
                    // ExtractMacro_CreateTempMacro.
                    foreach (var output in tempMacro.Outputs)
                    {
                        output.SetProperties(output.Name, output.Variants[0].Connection.SourcePort.DataType, output.Tip, null, null);
                    }
                }

                if (!tempMacro.IsValid)
                    return null;

                return new MacroExtractDescriptor(tempMacro, inputMap, inputMode, arrayInputMode);
            }
            finally { sourceMacroVariant.ChangeService.Resume(); }
        }

        /// <summary>
        /// Moves the selected block into a new macrofilter and replaces it with one instance of
        /// that macrofilter. It checks the arguments and any type map, copies the per-instance
        /// state of the source macrofilter's instances, and cuts the block's boundary connections
        /// while recording them. Then it inserts the instances into the new macrofilter and creates
        /// a port for each recorded source, adds the macrofilter, inserts the new instance at the
        /// block's old position, and reconnects through it.
        /// </summary>
        internal static Macrofilter ExtractStraightMacro(MacrofilterVariant sourceMacroVariant, string newMacroName,
            IList<FilterInstance> selectedInstances, IDictionary<OutputPort, PinDataType> typesMap, 
            MacroStructure structure, VariantMacroExtractDescriptor variantDesc, bool explicitlyRemovePorts)
        {
            if (structure != MacroStructure.Step &&
                structure != MacroStructure.Task && structure != MacroStructure.VariantStep)
                throw new ArgumentException("Unknown macrofilter structure type.");

            // variantDesc is required for VariantStep and ignored otherwise. The name check and
            // the fork checks below run only in the variant-step case.
            if (structure == MacroStructure.VariantStep)
            {
                if (variantDesc == null)
                    throw new ArgumentException("No variant step macrofilters details specified for macrofilter extraction.");
            }
            else
                variantDesc = null;

            if (variantDesc != null)
            {
                string infoMsg;
                if (!MacrofilterHelper.IsMacrofilterNameValid(sourceMacroVariant.ParentProgram, newMacroName, out infoMsg))
                    throw new ArgumentException(infoMsg);

                // The fork name decides the fork kind later: "in…" reuses or creates an input, and
                // "reg…" creates a register.
                if (!variantDesc.ForkName.StartsWith("in") && !variantDesc.ForkName.StartsWith("reg"))
                    throw new ArgumentException(Translator.Tr("Invalid fork port name format.\nFork name " +
                        "must either with 'in' prefix (for Macrofilter Input fork) or with 'reg' prefix " +
                        "(for Macrofilter Register fork)."));

                if (!DataHelper.IsForkDataTypeValid(variantDesc.ForkDataType))
                    throw new ArgumentException(Translator.Tr("'{0}' is not a valid data type for fork port.",
                                                    variantDesc.ForkDataType.GetTypeName()));
            }

            // This is a live enumeration of the variant's instances including initialization, not
            // a copy, so it reflects the removals made in the loop below.
            var instancesBeforeSelection = sourceMacroVariant.InstancesWithInitialization;

            // replace instance list with sorted version
            var processedInstances = preprocessSelectionBlock(selectedInstances, instancesBeforeSelection);

            // The block's first position in its section is where the new macrofilter instance is
            // inserted at the end.
            int startInstanceIndex = processedInstances[0].FindSectionScopeIndex();
            // all instances to move are in the same section.
            var instancesSection = processedInstances.First().ParentSection;

            // An empty type map is treated the same as no map.
            if (typesMap != null && typesMap.Count == 0)
                typesMap = null;

            // Each mapped type must be reachable from the source port's type without conversion or
            // singleton mode. From the mapped type, every selected consumer must connect with the
            // same singleton and conversion flags it has now. Array mode may appear on the parent
            // side or on the instance side, but not on both.
            if (typesMap != null)
            {
                bool hasInputsArray = false, hasParentArray = false;
                var conAnalyser = sourceMacroVariant.ParentProgram.ConnectionAnalyser;
                foreach (var portSourceType in typesMap)
                {
                    var parentConection = conAnalyser.GetConnectionMode(portSourceType.Key.DataType, portSourceType.Value);
                    if (!parentConection.IsValid || parentConection.IsConversion || parentConection.IsSingleton)
                        throw new ArgumentException("Invalid input types mapping.");

                    if (parentConection.IsAnyArray)
                        hasParentArray = true;

                    foreach (var sourceCons in portSourceType.Key.Connections)
                    {
                        var fio = sourceCons.DestinationPort as FilterInstanceInput;
                        if (fio == null || !processedInstances.Contains(fio.ParentFilter))
                            continue;

                        var instanceConnection = conAnalyser.GetConnectionMode(portSourceType.Value, fio.DataType);

                        if (!instanceConnection.IsValid || instanceConnection.IsSingleton != fio.ConnectionMode.IsSingleton ||
                            instanceConnection.IsConversion != fio.ConnectionMode.IsConversion)
                            throw new ArgumentException("Invalid input types mapping.");

                        if (instanceConnection.IsAnyArray)
                            hasInputsArray = true;
                    }

                }
                if (hasParentArray && hasInputsArray)
                    throw new ArgumentException("Invalid input types mapping.");
            }

            Macrofilter macroFilter = new Macrofilter(newMacroName, sourceMacroVariant.ParentModule, structure,
                                                       WelreVio.Repository.MacroAccess.Public);

            MacrofilterVariant stepMI = null;
            // A Bool fork gets two variants, true and false, and the extracted instances go into
            // the true one. Any other fork type gets a single default-labelled variant.
            if (structure == MacroStructure.VariantStep)
            {
                if (variantDesc.ForkDataType.GetTypeName() == "Bool")
                {
                    stepMI = new MacrofilterVariant(macroFilter, new VariantLabel(new Amr.Bool(true), variantDesc.ForkDataType), VariantStructure.Basic);
                    macroFilter.InternalAddVariant(stepMI);
                    macroFilter.InternalAddVariant(new MacrofilterVariant(macroFilter, new VariantLabel(new Amr.Bool(false), variantDesc.ForkDataType), VariantStructure.Basic));
                }
                else
                {
                    stepMI = new MacrofilterVariant(macroFilter, VariantLabel.Default, VariantStructure.Basic);
                    macroFilter.InternalAddVariant(stepMI);
                }
            }
            else
            {
                stepMI = macroFilter.Variants[0];
            }

            var inputConnections = new List<MacroConverter.ConnectionDesc>();
            var outputConnections = new List<MacroConverter.ConnectionDesc>();

            // copy instance Modes
            var instanceModesMap = new Dictionary<MacrofilterInstance, MacrofilterInstance>();
            foreach (var filter in sourceMacroVariant.ParentMacro.Instances)
            {
                var newModeInstance = new MacrofilterInstance(macroFilter, null, filter.IsGhostInstance, false);
                foreach (var variant in macroFilter.Variants)
                    newModeInstance.Variants.Add(variant.Label, new List<StaticRepoItem>());
                if (!filter.IsGhostInstance)
                {
                    newModeInstance.StartingMacrofilter = filter.StartingMacrofilter;
                    newModeInstance.ParentInstance = filter;
                }
                instanceModesMap.Add(filter, newModeInstance);
            }

            var changeService = sourceMacroVariant.ChangeService;

            // First phase: detach each selected instance from the source.
            foreach (var filter in processedInstances)
            {
                foreach (var input in filter.Inputs)
                {
                    if (input.IsConnected)
                    {
                        var conSource = input.Connection.SourcePort;

                        var conSourceInstance = conSource as FilterInstanceOutput;

                        // Connections from unselected instances in the variant or in an initialize
                        // section are cut and recorded so they can be re-created through a new
                        // macrofilter input.
                        if (conSourceInstance != null)
                        {
                            var macroSourceFilter = conSourceInstance.ParentFilter;
                            if (!processedInstances.Contains(macroSourceFilter) &&
                                (instancesBeforeSelection.Contains(macroSourceFilter)
                                || macroSourceFilter.ParentSection.IsInitialize))
                            {
                                BreakConnection(input.Connection, inputConnections);
                            }
                        }
                        else if (conSource is VariantStartPort)
                        {
                            BreakConnection(input.Connection, inputConnections);
                        }
                        else
                        {
                            // A global parameter connection is not cut. Only the change service is
                            // told, and the connection moves with the instance.
                            Debug.Assert(conSource is GlobalParameterBase);
                            changeService.OnBeforeConnectionRemoved(input.Connection);
                        }
                    }
                }
                foreach (var output in filter.Outputs)
                {
                    if (output.IsConnected)
                    {
                        // The connections are copied into an array because BreakConnection removes
                        // them from output.Connections during the loop.
                        var connections = new Connection[output.Connections.Count];
                        output.Connections.CopyTo(connections, 0);
                        foreach (var connection in connections)
                        {
                            var inputPort = connection.DestinationPort;
                            if (inputPort is FilterInstanceInput)
                            {
                                var destinationFilter = ((FilterInstanceInput)inputPort).ParentFilter;
                                // Outgoing connections to unselected instances in the variant, and
                                // to this variant's end ports, are cut and recorded for new
                                // outputs. Every other connection stays attached, and only its
                                // removal is reported.
                                if (!processedInstances.Contains(destinationFilter) && instancesBeforeSelection.Contains(destinationFilter))
                                {
                                    BreakConnection(connection, outputConnections);
                                    continue;
                                } // else keep the connection
                            }
                            else if (inputPort is VariantEndPort && inputPort.ParentMacroVariant == sourceMacroVariant)
                            {
                                BreakConnection(connection, outputConnections);
                                continue;
                            }
                            // fix. Remove connections explicitly because BreakConnection is not invoked.
                            changeService.OnBeforeConnectionRemoved(connection);
                        }
                    }
                }
                // When requested, every port of the instance is reported as removed before the
                // instance itself is.
                if (explicitlyRemovePorts)
                {
                    foreach (var input in filter.Inputs)
                        changeService.OnBeforePortRemoved(input);
                    foreach (var output in filter.Outputs)
                        changeService.OnBeforePortRemoved(output);
                }

                changeService.OnBeforeInstanceRemove(filter);
                
                int index = filter.FindInstanceIndex();

                filter.ResetExecutionState();

                // Per-instance items are moved from the source variant label to the new variant
                // label only when the instance still has a valid index.
                if (index >= 0)
                {
                    foreach (var macroInstance in instanceModesMap.Keys)
                        macroInstance.MoveInstanceItemTo(sourceMacroVariant.Label, filter, instanceModesMap[macroInstance], stepMI.Label);
                }
                filter.ParentSection.InternalRemoveInstance(filter);
            }
            // Second phase: build the new macrofilter while changes are suspended.
            changeService.Suspend();
            try
            {
                macroFilter.SuspendModeAutomation();
                MacrofilterVariantSection macroParentSection = stepMI.DefaultSection;
                foreach (FilterInstance filter in processedInstances)
                {
                    // Instances are appended in sorted order. Expression filters stop adjusting
                    // their interface until their inputs have been rewired below.
                    macroParentSection.InternalAddInstance(filter, macroParentSection.Instances.Count, null);

                    var expFilter = filter.FilterType as ExpressionRepoItem;
                    if (expFilter != null)
                        expFilter.SuspendInterfaceAutomation();
                }
                foreach (var newModeInstance in instanceModesMap.Values)
                    macroFilter.AddInstance(newModeInstance);
                // Creates one input for each recorded source. Its type comes from the type map,
                // else from the source port if that type is valid, else from the first
                // destination. A first destination that is an internal typed input gives an "in"
                // name built from the source's data-source label or its port name; otherwise the
                // destination's own name is used. All recorded destinations are then connected to
                // the new input.
                foreach (var conDesc in inputConnections)
                {
                    PinDataType newPortType;
                    if (typesMap == null || !typesMap.TryGetValue(conDesc.sourcePort, out newPortType))
                        newPortType = conDesc.sourcePort.DataType.IsValid ?
                            conDesc.sourcePort.DataType : conDesc.destPorts[0].DataType;

                    string name, dataSourceLabel;
                    var pVariantPort = conDesc.destPorts[0] as AmrTypedInput;
                    if (pVariantPort != null && pVariantPort.IsInternal)
                    {
                        var label = DataSourceHelper.GetLabelSource(conDesc.sourcePort);
                        if (label != null && label.HasLabel)
                        {
                            dataSourceLabel = label.DataSourceLabel;
                            name = CreateUniquePortName("in" + dataSourceLabel, macroFilter, newPortType.IsArray);
                        }
                        else
                        {
                            name = ProgramModel.CreatePortName(conDesc.sourcePort.Name, newPortType.IsArray, true);
                            name = CreateUniquePortName("in" + name, macroFilter, newPortType.IsArray);
                            dataSourceLabel = null;
                        }
                    }
                    else
                    {
                        name = CreateUniquePortName(conDesc.destPorts[0].Name, macroFilter, newPortType.IsArray);
                        dataSourceLabel = null;
                    }

                    var parentInput = macroFilter.AddInput(name, newPortType.GetNonRangedType(), string.Empty, new Amr.Null());
                    conDesc.macroPort = parentInput;
                    if (!string.IsNullOrEmpty(dataSourceLabel))
                        parentInput.DataSourceLabel = dataSourceLabel;
                    foreach (InputPort inPort in conDesc.destPorts)
                        Connection.MakeConnection(parentInput.Port, inPort, macroFilter.ParentProgram);
                }
                // Expression filters resume and resync their inputs only after all new inputs are
                // connected.
                foreach (ExpressionRepoItem macroFilterInstanceFilter in processedInstances.Select(i => i.FilterType).OfType<ExpressionRepoItem>())
                {
                    macroFilterInstanceFilter.ResumeInterfaceAutomation(false);
                    macroFilterInstanceFilter.ResyncInterface(InterfaceChanges.ModifyInputs);
                }
                macroFilter.RefreshInstanceModes();
                // One output for each recorded source, named after the source port and connected
                // inside from the source to stepMI's port of that output. Several outside
                // destinations of one source share this output.
                foreach (MacroConverter.ConnectionDesc conDesc in outputConnections)
                {
                    string name = CreateUniquePortName(conDesc.sourcePort.Name, macroFilter, conDesc.sourcePort.DataType.IsArray);
                    var unrangedOutType = conDesc.sourcePort.DataType.GetNonRangedType();
                    MacrofilterOutput parentOutput = macroFilter.AddOutput(name, unrangedOutType, string.Empty, new Amr.Null(), null);
                    conDesc.macroPort = parentOutput;

                    Connection.MakeConnection(conDesc.sourcePort, parentOutput.GetVariantPort(stepMI), macroFilter.ParentProgram);
                }

                if (structure == MacroStructure.VariantStep)
                {
                    // An existing input named like the fork is reused; otherwise a register or an
                    // input is created, depending on the prefix.
                    IForkablePort forkPort = null;
                    if (variantDesc.ForkName.StartsWith("in"))
                        forkPort = macroFilter.FindInput(variantDesc.ForkName);
                    if (forkPort == null)
                    {
                        if (variantDesc.ForkName.StartsWith("reg"))
                            forkPort = macroFilter.AddRegister(variantDesc.ForkName, variantDesc.ForkDataType, string.Empty, null, null);
                        else
                            forkPort = macroFilter.AddInput(variantDesc.ForkName, variantDesc.ForkDataType, string.Empty, null);
                    }
                    macroFilter.SetFork(forkPort);
                }

                macroFilter.ResumeModeAutomation();
                macroFilter.RefreshInstanceModes();
                macroFilter.RefreshFilterType();
                // An instance is created only if the macrofilter has no ghost instance yet.
                if (!macroFilter.HasGhostInstance)
                    macroFilter.CreateInstance(null, true, false);
            }
            finally { changeService.Resume(); }
            // Added after Resume. The change notifications for the moved instances and boundary
            // connections then follow.
            sourceMacroVariant.ParentProgram.AddMacrofilter(macroFilter);

            foreach (var instance in macroFilter.Variants[0].Instances)
                changeService.OnInstanceChanged(instance);
            foreach (var con in macroFilter.AllConnections)
            {
                // connections between extracted instances and inputs/outputs wont cause confict
                if (con.SourcePort.ParentMacro != macroFilter || con.DestinationPort.ParentMacro != macroFilter)
                    changeService.OnConnectionAdded(con);
            }

            // The new instance takes the block's old index in the same section, and the
            // counterparts made above are attached to it.
            FilterInstance macroFilterInstance = new FilterInstance(macroFilter, null, instancesSection);
            instancesSection.InternalAddInstance(macroFilterInstance, startInstanceIndex, instanceModesMap);

            // Each original outside source is connected to the new instance's input created for
            // it.
            foreach (var conDesc in inputConnections)
            {
                var macroFilterInstanceMacroInput = macroFilterInstance.FindInput((WelreVio.Repository.IRepoInput)conDesc.macroPort);
                Connection.InternalConnectPorts(conDesc.sourcePort, macroFilterInstanceMacroInput, sourceMacroVariant.ParentProgram);
            }
            // Each output of the new instance gets the source's data-source label, when it has
            // one, and is connected to every destination the source used to feed.
            foreach (var conDesc in outputConnections)
            {
                var macroFilterInstanceMacroOutput = macroFilterInstance.FindOutput((WelreVio.Repository.IRepoOutput)conDesc.macroPort);
                var labelable = conDesc.sourcePort as ILabelablePort;
                if (labelable != null && labelable.HasLabel)
                    macroFilterInstanceMacroOutput.DataSourceLabel = labelable.DataSourceLabel;

                foreach (InputPort inPort in conDesc.destPorts)
                {
                    var destInput = inPort as FilterInstanceInput;
                    // input port may not exist, may have been removed due to poor architecture
                    if (destInput == null || destInput.ParentFilter.Inputs.Contains(destInput))
                        Connection.InternalConnectPorts(macroFilterInstanceMacroOutput, inPort, sourceMacroVariant.ParentProgram);
                }
            }

            sourceMacroVariant.ParentMacro.CheckMacrofilterInstancesConsistency();

            sourceMacroVariant.ParentProgram.UpdateAllGlobalParametersWriteState();

            if (macroFilter != null)
            {
                changeService.OnMacrofilterExtracted(macroFilter);
            }

            return macroFilter;
        }

        /// <summary>
        /// Records a connection under its source port and then removes it. Example: outA→x, outA→y
        /// and outB→z give two descriptors, outA with {x, y} and outB with {z}.
        /// </summary>
        private static void BreakConnection(Connection con, List<MacroConverter.ConnectionDesc> descriptors)
        {
            var existingDesc = descriptors.Find(item => item.sourcePort == con.SourcePort);
            if (existingDesc == null)
            {
                existingDesc = new ConnectionDesc();
                existingDesc.sourcePort = con.SourcePort;
                descriptors.Add(existingDesc);
            }

            existingDesc.destPorts.Add(con.DestinationPort);
            con.Remove();
        }

        /// <summary>
        /// Pairs a selected instance with its index so the selection can be sorted by position.
        /// </summary>
        private struct InstanceEntry { public int index; public FilterInstance instance; }

        /// <summary>
        /// Normalises the name with CreatePortName, then appends 2, 3 and so on until no port of
        /// the macrofilter uses it. Example: if inValue is taken, inValue2 is tried next, then
        /// inValue3.
        /// </summary>
        private static string CreateUniquePortName(string name, Macrofilter parentMacro, bool isArrayType)
        {
            name = ProgramModel.CreatePortName(name, isArrayType, false);
            var testName = name;
            int counter = 2;
            while (parentMacro.IsMacroPortNameInUse(testName))
            {
                testName = name + counter.ToString();
                ++counter;
            }
            return testName;
        }

        /// <summary>
        /// A null item throws ArgumentException. The entries are sorted by ascending instance
        /// index.
        /// </summary>
        private static List<InstanceEntry> getSortedInstanceEntries(IEnumerable<FilterInstance> selectedInstances)
        {
            List<InstanceEntry> instances = new List<InstanceEntry>();

            foreach (var item in selectedInstances)
            {
                if (item == null)
                    throw new ArgumentException("Empty or invalid item in selected instances list.");

                instances.Add(new InstanceEntry() { instance = item, index = item.FindInstanceIndex() });
            }
            instances.Sort((a, b) => a.index.CompareTo(b.index));
            return instances;
        }

        /// <summary>
        /// Every selected instance must be in macroInstances, and the indexes must be consecutive.
        /// Example: 3, 4, 5 passes, while 3, 5 throws. The same instance selected twice gives 4, 4,
        /// which also fails the contiguity test.
        /// </summary>
        private static List<FilterInstance> preprocessSelectionBlock(IList<FilterInstance> selectedInstances, IEnumerable<FilterInstance> macroInstances)
        {
            var instances = getSortedInstanceEntries(selectedInstances);

            for (int i = 0; i < instances.Count; ++i)
            {
                if (!macroInstances.Contains(instances[i].instance))
                    throw new MacroConversionException("Selected instance is not a child of specified macrofilter.");

                // chech if any instance is skipped (discontinuous instances selection)
                if ((i > 0) && instances[i].index != (instances[i - 1].index + 1))
                    throw new MacroConversionException("Discontinuous block of instances selected for conversion.");
            }

            // return the modified list
            return instances.ConvertAll<FilterInstance>(entry => entry.instance);
        }

        // this is needed to maintain preprocessSelectionBlock and MacrofilterHelper.GetValidSelectionBlock independant
        internal static List<FilterInstance> SortInstancesList(IEnumerable<FilterInstance> selectedInstances)
        {
            // Uses the same sort as preprocessSelectionBlock, but without the membership or
            // contiguity checks.
            return getSortedInstanceEntries(selectedInstances).ConvertAll<FilterInstance>(entry => entry.instance);
        }

        /// <summary>
        /// Computes new per-section instance lists without changing the sections. Every section
        /// keeps its instances minus the moved ones, and the moved instances are inserted in index
        /// order at newIndex in the target section's list. newIndex must be below the total
        /// instance count of all sections. A null or unknown instance returns null. Example: S1 [a,
        /// b] and S2 [c, d], moving a to S2 at 1, gives S1 [b] and S2 [c, a, d].
        /// </summary>
        internal static SectionsMapping MoveMacroInstancesInSections(List<MacrofilterVariantSection> sections,
                                        IEnumerable<FilterInstance> moveInstances, int newIndex, 
                                        MacrofilterVariantSection targetSection)
        {
            if (sections == null || moveInstances == null || newIndex < 0)
                throw new ArgumentException();

            var instancesBeforeMove = sections.SelectMany(e => e.Instances).ToList();
            if (newIndex >= instancesBeforeMove.Count)
                throw new ArgumentException();

            foreach (FilterInstance instance in moveInstances)
            {
                if (instance == null || !instancesBeforeMove.Contains(instance))
                    return null;
            }

            var newInstancesMapping = new SectionsMapping();
            List<FilterInstance> targetList = null;
            foreach (var section in sections)
            {
                var newPartition = new List<FilterInstance>();
                newInstancesMapping[section] = newPartition;
                if (section == targetSection)
                    targetList = newPartition;

                foreach (var instance in section.Instances)
                {
                    if (!moveInstances.Contains(instance))
                        newPartition.Add(instance);
                }
            }

            var sortedInstances = getSortedInstanceEntries(moveInstances);
            // newIndex counts positions in the target list after the moved instances have been
            // taken out of it.
            targetList.InsertRange(newIndex, sortedInstances.Select(i => i.instance));

            return newInstancesMapping;
        }


    }
}
