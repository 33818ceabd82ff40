/*
 * Rewrites a program model in place so that code generation sees only plain filter instances and
 * direct connections. Each macrofilter is checked, its automations are suspended, and every
 * variant and section is rewritten. Editor-level constructs become explicit instances: virtual
 * output properties become property access instances, expanded ports become structure construction
 * instances, type conversions become converter instances, global parameter reads become read
 * blocks, and formula-coded native filters become expressions. Helpers are placed with
 * FindHelperInstancePosition, and every new helper is wired by disconnecting the destination and
 * reconnecting it to the helper's output. Any state code generation cannot handle raises
 * CodeGenException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Amr;
using String = System.String;
using Amr.Sdk;
using WelreVio.Expressions;
using WelreVio.Program;
using WelreVio.Repository;
using WelreVio.ProgramAnalysis;


namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Holds no state besides the settings, so one instance can preprocess a whole program; every
	/// method mutates the model it is given.
	/// </summary>
	internal sealed class CodeGenPreprocessor
	{
		/// <summary>
		/// Read only when deciding whether diagnostic-mode instances survive preprocessing.
		/// </summary>
		private CodeGenSettings settings;


		public CodeGenPreprocessor(CodeGenSettings settings)
		{
			this.settings = settings;
		}

		/// <summary>
		/// Global parameter write state is recomputed only after every macro has been rewritten, so
		/// it reflects the instances inserted and removed by all of them.
		/// </summary>
		public void ProcessProgramModel(ProgramModel program)
		{
			foreach (Macrofilter macro in program.AllMacrofilters)
				ProcessMacro(macro);

			program.UpdateAllGlobalParametersWriteState();
		}

		/// <summary>
		/// Mode and formula interface automations are suspended while instances are inserted and
		/// removed, and resumed in reverse order. Instance modes are refreshed once, after mode
		/// automation is back on. The initialization section is processed after all variants, and
		/// only when it has instances.
		/// </summary>
		private void ProcessMacro(Macrofilter macro)
		{
			if (!macro.IsValid)
				throw new CodeGenException(String.Format("Macro \"{0}\" is in invalid state.", macro.Name));

			macro.SuspendFormulaInterfaceAutomations();
			macro.SuspendModeAutomation();
			foreach (MacrofilterVariant variant in macro.Variants)
				ProcessMacroVariant(variant);

			if (macro.SectionInitialization.Instances.Count > 0)
				ProcessSection(macro.SectionInitialization);

			macro.ResumeModeAutomation();
			macro.RefreshInstanceModes();
			macro.ResumeFormulaInterfaceAutomations();
			// A second validity check catches rewrites that left the macro inconsistent even
			// though each single step succeeded.
			if (!macro.IsValid)
				throw new CodeGenException(String.Format("Macro \"{0}\" become invalid after preprocessing.", macro.Name));

			// By now every consumer of a start port property should have been moved to a property
			// access instance, so a remaining connection is an error.
			foreach (MacrofilterStartPortProperty item in macro.StartPortProperties)
			{
				if (item.IsConnected)
					throw new CodeGenException(String.Format("Not all connections of virtual output port \"{0}\" has been resolved.", item.FullLocationDescription));
			}
		}

		/// <summary>
		/// Merges acquisition into processing, processes sections, materializes expanded end ports,
		/// inserts read blocks for end ports fed directly by global parameters, and reconnects
		/// hidden register end ports.
		/// </summary>
		private void ProcessMacroVariant(MacrofilterVariant variant)
		{
			// Acquisition instances go in front of the processing instances, keeping both orders.
			// For example, acquisition [A1, A2] and processing [P1] become processing [A1, A2, P1]
			// with an empty acquisition section. The consistency check then runs on the merged
			// layout.
			if (variant.SectionAcquisition.Instances.Count > 0)
			{
				List<FilterInstance> sectionInst = new List<FilterInstance>();
				sectionInst.AddRange(variant.SectionAcquisition.Instances);
				sectionInst.AddRange(variant.SectionProcessing.Instances);
				variant.SectionAcquisition.Clear();
				variant.SectionProcessing.Clear();
				variant.SectionProcessing.AddRangeFilters(sectionInst);
				variant.ParentMacro.CheckMacrofilterInstancesConsistency();
			}

			// Sections are visited from last to first; an empty section is skipped unless it is
			// the execute section.
			for (int p = variant.Sections.Count - 1; p >= 0; --p)
			{
				MacrofilterVariantSection section = variant.Sections[p];

				if (section.Instances.Count > 0 || section.IsExecute)
					ProcessSection(section);
			}


			#region Create virtual output structure constructions

			// Expanded end ports are gathered first and converted afterwards, outside the
			// enumeration of VariantEndPorts, because conversion un-expands the port.
			List<VariantEndPort> toExpand = null;
			foreach (VariantEndPort endPort in variant.VariantEndPorts)
			{
				if (endPort.IsExpanded)
				{
					if (toExpand == null)
						toExpand = new List<VariantEndPort>();
					toExpand.Add(endPort);
				}
			}

			if (toExpand != null)
			{
				foreach (VariantEndPort endPort in toExpand)
				{
					CreateInputStructureConstruction(endPort);
				}
			}

			#endregion

			#region Exclude global parameter read block instances

			// In Simple macros the read block goes at index 0 of finalization. Otherwise it goes
			// at index Count of processing, which appends it after every processing instance.
			foreach (VariantEndPort item in variant.VariantEndPorts)
			{
				if (item.IsConnected)
				{
					GlobalParameterPort gpSource = item.Connection.SourcePort as GlobalParameterPort;
					if (gpSource != null && GlobalParameter.NeedsReadBlock(item.Connection))
					{
						if (variant.ParentMacro.Structure == MacroStructure.Simple)
							ExcludeGlobalParameterRead(item.Connection, variant.SectionFinalization, 0);
						else
							ExcludeGlobalParameterRead(item.Connection, variant.SectionProcessing, variant.SectionProcessing.Instances.Count);
					}
				}
			}

			#endregion


			foreach (RegisterVariantEndPort registerEndPort in variant.RegisterEndPorts)
			{
				if (registerEndPort.IsHidden)
				{
					// the register is connected, but the port is hidden - we have to show it and connect it
					VariantStartPort sourcePort = registerEndPort.Register.StartPort.Port;
					// The port is made visible before connecting so the register value reaches the
					// end port explicitly in the generated code.
					registerEndPort.IsHidden = false;
					Connection.MakeConnection(sourcePort, registerEndPort, variant.ParentProgram);
				}
			}
		}

		/// <summary>
		/// Steps run in a fixed order. Non-generated instances are dropped first so no helper is
		/// created for them. Virtual outputs are resolved before conversions so converters see the
		/// property access outputs. Read blocks and substitutions come last. Each pass walks
		/// instances by decreasing index; helpers are inserted at or after the current instance's
		/// index, so a pass never revisits them.
		/// </summary>
		private void ProcessSection(MacrofilterVariantSection section)
		{
			// 1) exclude connections leading directly to macrofilter end ports (should not be present anyway as a result of the way how connections are made)

			#region step-1

			List<Connection> toDelete = null;
			// Connections are collected first and removed afterwards so the Connections
			// collections are not changed while being enumerated.
			foreach (FilterInstance instance in section.Instances)
			{
				foreach (FilterInstanceOutput output in instance.Outputs)
				{
					if (output.IsConnected)
					{
						foreach (Connection con in output.Connections)
						{
							if (con.DestinationPort is ExternalInputPort)
							{
								if (toDelete == null)
									toDelete = new List<Connection>();
								toDelete.Add(con);
							}
						}
					}
				}
			}

			if (toDelete != null)
			{
				foreach (Connection con in toDelete)
					con.Remove();
			}

			#endregion

			// 2) exclude filter instances that are not generated


			for (int i = section.Instances.Count - 1; i >= 0; i--)
			{
				// Reverse order keeps the remaining indices valid when instance.Remove() deletes
				// the current item.
				FilterInstance instance = section.Instances[i];

				if (!instance.IsValid)
					throw new CodeGenException(String.Format("Filter instance \"{0}\" is in invalid state.", instance.FullLocationDescription));

				// Disabled, offline-only, channel access and comment instances produce no code and
				// are removed unconditionally.
				if (instance.InstanceMode.IsDisabled || instance.InstanceMode.IsOfflineOnly || instance.FilterType.FilterKind == FilterKind.ChannelAccessBlock || instance.FilterType.FilterKind == FilterKind.CommentBlock)
				{
					instance.Remove();
					continue;
				}
				else if (instance.InstanceMode.IsDiagnostic)
				{
					// Diagnostic instances are kept only when the settings request them.
					if (!settings.GenerateDiagnosticInstances)
					{
						instance.Remove();
						continue;
					}
				}

				// global parameter access instances
				if (instance.FilterType.FilterKind == FilterKind.ParameterAccessBlock)
				{
					// An unconnected read output is dropped unless some virtual output of the same
					// instance is derived from it (its PropertyBaseName equals the output name). A
					// block left with no ports at all is removed.
					List<GlobalParameterReadOutput> notConnectedReads = null;
					foreach (FilterInstanceOutput output in instance.Outputs)
					{
						if (!output.IsConnected && !output.IsVirtual && !instance.Outputs.Any(o => o.IsVirtual && o.PropertyBaseName == output.Name))
						{
							if (notConnectedReads == null)
								notConnectedReads = new List<GlobalParameterReadOutput>();
							notConnectedReads.Add((GlobalParameterReadOutput)output.OutputType);
						}
					}

					if (notConnectedReads != null)
					{
						foreach (GlobalParameterReadOutput read in notConnectedReads)
							read.Remove();
					}

					if (instance.Inputs.Count == 0 && instance.Outputs.Count == 0)
					{
						instance.Remove();
						continue;
					}
				}

				// A template instance needs a type argument that is valid and not generic. A
				// non-template instance with an invalid or generic TypeParam also fails here.
				if ((instance.FilterType.IsTemplate && instance.TypeParam == null) || (instance.TypeParam != null && (!instance.TypeParam.IsValid || instance.TypeParam.IsGeneric)))
					throw new CodeGenException(String.Format("Template filter instance \"{0}\" has no type argument specified.", instance.FullLocationDescription));
			}


			for (int i = section.Instances.Count - 1; i >= 0; i--)
			{
				FilterInstance instance = section.Instances[i];

				// Failures in steps 3 to 5' are rethrown with the instance location prepended to
				// the original message.
				try
				{
					// 3) resolve virtual output port connections: create property access items

					foreach (FilterInstanceOutput output in instance.Outputs)
					{
						if (output.IsVirtual && output.IsConnected)
						{
							FilterInstanceVirtualRepoOutput virtualOutput = output.OutputType as FilterInstanceVirtualRepoOutput;
							if (virtualOutput == null)
								throw new CodeGenException(String.Format("Unknown virtual output type \"{0}\" of port \"{1}\".", output.OutputType.GetType(), output.FullLocationDescription));

							// The virtual output's accessor reads from this base output, so an
							// unknown base port name is fatal.
							FilterInstanceOutput baseOutput = instance.FindOutput(virtualOutput.BasePortName);
							if (baseOutput == null)
								throw new CodeGenException(String.Format("Unknown base output port \"{0}\" referenced by virtual output port \"{1}\".", virtualOutput.BasePortName, output.FullLocationDescription));

							// The accessor is created only when CanExcludePropertyAccessItem
							// returns true. It is placed no earlier than right after this
							// instance, which produces the base value.
							if (CanExcludePropertyAccessItem(baseOutput, output))
								CreateOutputPropertyAccess(output, baseOutput, section, output.Connections, instance.FindSectionScopeIndex() + 1);
						}
					}

					// 4) remove unused virtual output ports (unconnected)
					while (true)
					{
						// The search restarts after each removal. IsVirtualOutputUnused looks at
						// dependent status outputs, so removing one output can make another one
						// unused.
						FilterInstanceOutput toRemove = instance.Outputs.FirstOrDefault(o => o.IsVirtual && IsVirtualOutputUnused(o));
						if (toRemove == null)
							break;

						instance.RemoveOutput(toRemove);
					}

					// 5') resolve expanded inputs
					List<FilterInstanceInput> toExpand = null;
					// Expanded inputs are gathered before conversion because
					// CreateInputStructureConstruction collapses ports of this instance. Each
					// construction is inserted at this instance's index, which pushes the instance
					// up by one.
					foreach (FilterInstanceInput item in instance.Inputs)
					{
						if (item.IsExpanded)
						{
							if (toExpand == null)
								toExpand = new List<FilterInstanceInput>();
							toExpand.Add(item);
						}

					}

					if (toExpand != null)
					{
						foreach (FilterInstanceInput input in toExpand)
						{
							CreateInputStructureConstruction(input);
						}
					}
				}
				catch (Exception ex)
				{
					throw new CodeGenException(String.Format("Unable to process expanded ports of instance \"{0}\". {1}", instance.FullLocationDescription, ex.Message), ex);
				}
			}

			#region Create virtual output structure constructions

			foreach (MacrofilterStartPortProperty item in section.ParentMacro.StartPortProperties)
			{
				VariantStartPort virtualPort, basePort;
				// For the fork start port, when the parent variant can drop the fork's
				// nillability, both the property port and its base are taken from the
				// dropped-nullability ports.
				if (item.BasePort == section.ParentMacro.ForkVariantableStartPort && section.HasParentVariant && section.ParentVariant.CanDropForkNillability)
				{
					virtualPort = item.PortWithDroppedNullability;
					basePort = item.BasePort.PortWithDroppedNullability;
				}
				else
				{
					virtualPort = item.Port;
					basePort = item.BasePort.Port;
				}

				if (virtualPort.IsConnected)
				{
					// Only connections whose consumers live in this section are resolved here.
					// Accessors for start ports may go from index 0, since the source is outside
					// the instance list.
					IEnumerable<Connection> connections = GetDestinationSectionOwnedConnections(virtualPort.Connections, section);
					if (connections.Any())
						CreateOutputPropertyAccess(virtualPort, basePort, section, connections, 0);
				}
			}

			#endregion

			// 5) process conversions: create new filter instances at the appropriate places and reconnect ports to these new instances accordingly

			section.RefreshInstanceModes();
			// Step 5 walks instance outputs first, then macro inputs and registers, then program
			// externals. Only instance outputs impose a minimum position, one past the producer.
			for (int i = section.Instances.Count - 1; i >= 0; i--)
			{
				FilterInstance filter = section.Instances[i];

				foreach (FilterInstanceOutput output in filter.Outputs)
				{
					if (output.IsConnected)
						ProcessOutputConversions(output, section, output.Connections, filter.FindSectionScopeIndex() + 1);
				}
			}


			foreach (VariantStartPort startPort in GetMacroBodyStartPorts(section.ParentMacro))
			{
				if (startPort.IsConnected)
				{
					IEnumerable<Connection> connections = GetDestinationSectionOwnedConnections(startPort.Connections, section);
					if (connections.Any())
						ProcessOutputConversions(startPort, section, connections, 0);
				}
			}


			foreach (GlobalParameterBase item in section.ParentProgram.Externals)
			{
				// Externals are global parameters; their converters may go anywhere from index 0.
				IEnumerable<Connection> connections = GetDestinationSectionOwnedConnections(item.Connections, section);
				if (connections.Any())
					ProcessOutputConversions(item, section, connections, 0);
			}

			// 6) exclude unnecessary global parameter read instances
			for (int i = section.Instances.Count - 1; i >= 0; i--)
			{
				// A read block is inserted at the consumer's own index, so it lands directly
				// before the consumer.
				FilterInstance instance = section.Instances[i];

				foreach (FilterInstanceInput input in instance.Inputs)
				{
					if (input.IsConnected)
					{
						GlobalParameterPort gpSource = input.Connection.SourcePort as GlobalParameterPort;
						if (gpSource != null && GlobalParameter.NeedsReadBlock(input.Connection))
							ExcludeGlobalParameterRead(input.Connection, section, instance.FindSectionScopeIndex());
					}
				}
			}

			// 7) filter instance substitutions
			for (int i = section.Instances.Count - 1; i >= 0; i--)
			{
				FilterInstance instance = section.Instances[i];
				// Only native filters whose CodeGenInfo is flagged as special are substituted.
				NativeFilterRepoItem filter = instance.FilterType as NativeFilterRepoItem;
				if (filter != null && FunctionSignature.IsSpecialCodeGenInfo(filter.CodeGenInfo))
					PerformFilterSubstitution(instance, filter.CodeGenInfo, section);
			}
		}

		/// <summary>
		/// Lazy sequence: macro input ports first, then each register's start port.
		/// </summary>
		private IEnumerable<VariantStartPort> GetMacroBodyStartPorts(Macrofilter macro)
		{
			foreach (MacrofilterInput item in macro.Inputs)
				yield return item.Port;

			foreach (MacrofilterRegister item in macro.Registers)
				yield return item.StartPort.Port;
		}

		/// <summary>
		/// Lazy filter re-evaluated on each enumeration. It keeps connections whose destination is
		/// in this section, plus connections into end ports of the same variant when this is the
		/// execute section.
		/// </summary>
		private IEnumerable<Connection> GetDestinationSectionOwnedConnections(IEnumerable<Connection> connections, MacrofilterVariantSection section)
		{
			return connections.Where(con => con.DestinationPort.ParentMacroSection == section || (con.DestinationPort is VariantEndPort && section.IsExecute && con.DestinationPort.ParentMacroVariant == section.ParentVariant));
		}

		/// <summary>
		/// Picks the insertion index for a helper. It starts at Count (append) and lowers it to the
		/// earliest destination instance in this section. Any destination that cannot be placed
		/// precisely sets the result to -1, which defers to minIndex. Step and VariantStep end
		/// ports and destinations in other sections are ignored. For example, minIndex 3 with
		/// destinations at 5 and 7 gives 5; with a finalization destination in a Simple macro it
		/// gives 3. With no in-section destinations it gives Count, and the result is never below
		/// 0.
		/// </summary>
		private int FindHelperInstancePosition(int minIndex, MacrofilterVariantSection section, IEnumerable<InputPort> destinationPorts)
		{
			int compliantIndex = section.Instances.Count;
			foreach (InputPort item in destinationPorts)
			{
				FilterInstanceInput instanceInput = item as FilterInstanceInput;
				if (instanceInput != null)
				{
					FilterInstance instance = instanceInput.ParentFilter;
					if (instance.ParentSection == section)
					{
						compliantIndex = Math.Min(compliantIndex, instance.FindSectionScopeIndex());
					}
					else if (section.ParentMacro.Structure == MacroStructure.Simple && instance.ParentSection.SectionType == MacrofilterVariantSectionType.Finalize)
					{
						// the destination instance belongs to finalization section. we have to insert the helper at the very beginning of the finalization section
						compliantIndex = -1;
						break;
					}
					continue;
				}

				VariantEndPort endPort = item as VariantEndPort;
				if (endPort != null)
				{
					MacroStructure structure = section.ParentMacro.Structure;
					if (structure == MacroStructure.Step || structure == MacroStructure.VariantStep)
					{
						// match ends are processed (directly after conversion helpers) after the execute section 

						// the helper will be connected to MecroEnd port which is the last instance in the macro and the best we can do is to place the helper directly before it
                        continue;
					}
					else
					{
						// the helper will be connected to match's end port, which will become the Conv (Task) macrofilter's end port
						// the helper must be placed at the very beginning of the original section
						compliantIndex = -1;
						break;
					}
                }
				else
				{
					// we don't want to jeopardize the consistency of the FilterInstance model (like GetDependencies methods), so it's better to skip the entire optimization rather than make a generation code exception
					compliantIndex = -1;
					break;
				}
			}

			// Clamping to minIndex keeps the helper after its source even when a destination would
			// sit earlier.
			return Math.Max(0, Math.Max(compliantIndex, minIndex));
		}

		/// <summary>
		/// A virtual output counts as unused when it is unconnected. Unconnected status ports
		/// always count as unused. A non-status output stays in use if a status output exists for
		/// its property or any shorter prefix produced by TrimEnd(1), checked down to the empty
		/// property.
		/// </summary>
		private bool IsVirtualOutputUnused(FilterInstanceOutput output)
		{
			if (!output.IsVirtual || output.IsConnected)
				return false;

			if (!output.IsStatusPort)
			{
				FilterInstanceOutput baseOutput = output.ParentFilter.FindOutput(output.PropertyBaseName);
				PortPropertyName property = output.Property;
				while (true)
				{
					foreach (ProgramAnalysis.OutputProperty statusProp in ProgramAnalysis.PropertyEnumerator.StatusProperties)
					{
						if (output.ParentFilter.FindPropertyOutput(baseOutput, (property + statusProp.Name).ToString()) != null)
							return false; // has dependent connected status ports
					}

					if (property.IsEmpty)
						break;
					property = property.TrimEnd(1);
				}
			}

			return true;
		}


		/// <summary>
		/// Groups destination ports that need the same conversion, so that one converter instance
		/// can serve all of them.
		/// </summary>
		private sealed class ConversionSetDescriptor
		{
			public readonly TypeConversionItem Conversion;
			public readonly List<InputPort> DestPorts;

			public ConversionSetDescriptor(TypeConversionItem conversion)
			{
				this.Conversion = conversion;
				this.DestPorts = new List<InputPort>();
			}
		}

		/// <summary>
		/// Conversions are grouped by input type, output type and converter. For example, an output
		/// feeding three inputs, two of which need the same conversion, gets two converter
		/// instances. All connections are classified before any rewiring, because rewiring changes
		/// the output's connections.
		/// </summary>
		private void ProcessOutputConversions(OutputPort output, MacrofilterVariantSection section, IEnumerable<Connection> connections, int outputParentIndex)
		{
			if (section == null)
				throw new ArgumentNullException("section");
			if (connections == null)
				throw new ArgumentNullException("connections");

			if (!output.IsConnected)
				return;

			List<ConversionSetDescriptor> conversionSets = null;
			foreach (Connection con in connections)
			{
				if (TypesConversion.RequiresConversionInstance(con))
				{
					TypeConversionItem conversion = TypesConversion.CreateConnectionTypeConversionInstance(con);

					ConversionSetDescriptor conDesc = null;
					if (conversionSets == null)
						conversionSets = new List<ConversionSetDescriptor>();

					foreach (ConversionSetDescriptor desc in conversionSets)
					{
						if (desc.Conversion.InputType == conversion.InputType && desc.Conversion.OutputType == conversion.OutputType && desc.Conversion.Converter == conversion.Converter)
						{
							conDesc = desc;
							break;
						}
					}
					if (conDesc == null)
					{
						conDesc = new ConversionSetDescriptor(conversion);
						conversionSets.Add(conDesc);
					}
					conDesc.DestPorts.Add(con.DestinationPort);
				}
			}

			if (conversionSets == null)
				return;

			foreach (ConversionSetDescriptor item in conversionSets)
			{
				int insertPosition = FindHelperInstancePosition(outputParentIndex, section, item.DestPorts);
				// Each converter is placed by FindHelperInstancePosition and fed from the original
				// output through input 0. Every grouped destination is then disconnected and
				// reattached to output 0.
				FilterInstance inst = section.AddInstanceAt(item.Conversion, null, insertPosition, false, PortVisibilityLevel.Full);
				Connection.MakeConnection(output, inst.Inputs[0], section.ParentProgram);
				inst.RefreshInstanceMode();
				inst.RefreshOutputTypes(false); // this is necessary to have proper instance mode calculated

				foreach (InputPort dest in item.DestPorts)
				{
					dest.Disconnect();
					Connection.MakeConnection(inst.Outputs[0], dest, section.ParentProgram);
				}
			}
		}

		/// <summary>
		/// Builds a read access block with a single output for the connection's global parameter
		/// and inserts it at the given index. The old connection is removed before the destination
		/// is reattached to the block, since an input holds one connection.
		/// </summary>
		private void ExcludeGlobalParameterRead(Connection con, MacrofilterVariantSection section, int inputParentIndex)
		{
			GlobalParameterPort gpOutput = con.SourcePort as GlobalParameterPort;
			if (gpOutput == null)
				return;

			GlobalParameterAccessRepoItem access = new GlobalParameterAccessRepoItem(GlobalParameterAccessBlockKind.Read);
			access.AddOutput(gpOutput);
			FilterInstance inst = section.AddInstanceAt(access, null, inputParentIndex, false, PortVisibilityLevel.Full);

			InputPort dest = con.DestinationPort;
			con.Remove();
			Connection.MakeConnection(inst.Outputs[0], dest, section.ParentProgram);
		}

		/// <summary>
		/// Requires a non-empty property and both ports in the section's macro. Destinations are
		/// copied with ToList before rewiring because reconnecting changes the set that connections
		/// enumerates. The accessor is fed from the base output.
		/// </summary>
		private void CreateOutputPropertyAccess(OutputPort virtualOutput, OutputPort baseOutput, MacrofilterVariantSection section, IEnumerable<Connection> connections, int minAccessorInstanceIndex)
		{
			if (section == null)
				throw new ArgumentNullException("section");
			if (connections == null)
				throw new ArgumentNullException("connections");

			PortPropertyName propertyName = virtualOutput.Property;
			if (propertyName.IsEmpty)
				throw new CodeGenException(String.Format("Virtual output port \"{0}\" does not have a property name specified.", virtualOutput.FullLocationDescription));
			if (virtualOutput.ParentMacro != section.ParentMacro || baseOutput.ParentMacro != section.ParentMacro)
				throw new ArgumentException("Ports specified for property accessor creation are not in the same macrofilter.");

			List<InputPort> destinations = connections.Select(con => con.DestinationPort).ToList();
			int insertPosition = FindHelperInstancePosition(minAccessorInstanceIndex, section, destinations);

			IRepoItem poa = CreateOutputPropertyAccessItem(baseOutput, virtualOutput);

			FilterInstance inst = section.AddInstanceAt(poa, null, insertPosition, false, PortVisibilityLevel.Full);
			Connection.MakeConnection(baseOutput, inst.Inputs[0], section.ParentProgram);
			inst.RefreshInstanceMode();
			inst.RefreshOutputTypes(false); // this is necessary to have proper instance mode calculated

			PinDataType originalType = virtualOutput.DataType;
			// The accessor must produce exactly the type the virtual port advertised; otherwise
			// downstream connections and conversions decided earlier would no longer match.
			if (!inst.Outputs[0].DataType.Equals(originalType, PinDataType.TypeEquality.FullTypeEquality))
				throw new CodeGenException(String.Format("Inconsistent output property access processing. Output property \"{0}\" changed type on preprocessing from \"{1}\" to \"{2}\".", virtualOutput.FullLocationDescription, virtualOutput.DataType, inst.Outputs[0].DataType));

			foreach (InputPort dest in destinations)
			{
				dest.Disconnect();
				Connection.MakeConnection(inst.Outputs[0], dest, section.ParentProgram);
			}
		}

		/// <summary>
		/// Status accessors are built only for filter instance outputs. A property ending in
		/// "Status" is tested first, then "ElementStatus", and the property passed on has its last
		/// part removed by TrimEnd(1). All other cases read the full property through
		/// OutputPropertyAccessItem.
		/// </summary>
		private IRepoItem CreateOutputPropertyAccessItem(OutputPort baseOutput, OutputPort virtualOutput)
		{
			FilterInstanceOutput baseFilterOutput = baseOutput as FilterInstanceOutput;
			if (baseFilterOutput != null)
			{
				if (virtualOutput.Property.EndsWith("Status"))
					return new StatusPropertyAccessItem(baseFilterOutput, StatusProperyType.OutputStatus, virtualOutput.Property.TrimEnd(1).ToString());

				if (virtualOutput.Property.EndsWith("ElementStatus"))
					return new StatusPropertyAccessItem(baseFilterOutput, StatusProperyType.ElementStatus, virtualOutput.Property.TrimEnd(1).ToString());
			}

			return new OutputPropertyAccessItem(baseOutput, virtualOutput.Property.ToString());
		}

		/// <summary>
		/// Array instance modes are judged by their item mode. Returns true when the base is
		/// neither conditional nor optional, or when its normal-mode type is not nillable. For a
		/// nillable conditional or optional base, status properties and properties whose first
		/// element is nil-checking return false.
		/// </summary>
		private bool CanExcludePropertyAccessItem(FilterInstanceOutput baseOutput, FilterInstanceOutput virtualOutput)
		{
			ConnectionMode baseMode = baseOutput.ParentFilter.InstanceMode;
			if (baseMode.IsAnyArray)
				baseMode = baseMode.GetArrayItemMode();

			// conditional status property access does not have to be generated, 
			// modal status property access can be omitted if the current method is called during instance creation and base output is nillable.
			if (!baseMode.IsConditionalOrOptional)
				return true;

			if (!baseOutput.FindOutputDataType(ConnectionMode.Normal).IsNillable)
				return true;

			if (virtualOutput.Property.EndsWith("Status"))
				return false;
			if (OutputPropertyCommon.IsNilCheckingProperty(virtualOutput.Property.First()))
				return false;

			return true;
		}

		/// <summary>
		/// Does nothing unless the input is expanded and unconnected. When no virtual input derived
		/// from it is connected, the port is collapsed and given default data computed beforehand.
		/// Otherwise a construction instance is inserted directly before the calling instance and
		/// the connected virtual inputs are moved onto it. The base input is collapsed and then fed
		/// by the construction.
		/// </summary>
		private void CreateInputStructureConstruction(FilterInstanceInput baseInput)
		{
			if (!baseInput.IsExpanded || baseInput.IsConnected)
				return;

			FilterInstance callingInstance = baseInput.ParentFilter;
			List<FilterInstanceInput> allVirtualInputs = new List<FilterInstanceInput>();

			bool isStructUsedDirectly = true;
			foreach (FilterInstanceInput item in callingInstance.Inputs)
			{
				FilterInstanceVirtualRepoInput virtualInput = item.InputType as FilterInstanceVirtualRepoInput;
				if (virtualInput != null && virtualInput.BaseRepo == baseInput.InputType)
				{
					allVirtualInputs.Add(item);
					if (item.IsConnected)
						isStructUsedDirectly = false;
				}
			}

			if (isStructUsedDirectly)
			{
				Data defData = StructInputAnalyzer.GenerateBasePortDefaultData(baseInput); // get default data value before the port is rendered visible

				// have to use internal method because usual method will create structure construction filter
				callingInstance.InternalCollapsePort(baseInput);
				baseInput.DefaultData = defData;

				return;
			}


			InputStructureConstructItem inputDesc = InputStructureConstructItem.FromExpandedInput(baseInput, allVirtualInputs);
			FilterInstance inst = callingInstance.ParentSection.AddInstanceAt(inputDesc, null, callingInstance.FindSectionScopeIndex(), false, PortVisibilityLevel.Full);
			ReconnectInputsToStructureConstruction(inst, inputDesc, allVirtualInputs);
			callingInstance.InternalCollapsePort(baseInput);

			Connection.InternalConnectPorts(inst.Outputs[0], baseInput, callingInstance.ParentProgram);
		}

		/// <summary>
		/// sourcePorts is enumerated several times. Returns false when no source is in a Process
		/// section or any is in Finalize. It also returns false when the first Process section
		/// holding a source contains a loop generator or IO loop generator.
		/// </summary>
		private bool VerifyTaskProcessingOutputStructureConstruction(IEnumerable<OutputPort> sourcePorts)
		{
			MacrofilterVariantSection firstPortOwningSection = sourcePorts.Where(p => p.ParentSectionType == MacrofilterVariantSectionType.Process).Select(p => p.ParentMacroSection).FirstOrDefault();
			if (firstPortOwningSection == null) // there are no ports in Process section
				return false;

			if (sourcePorts.Any(p => p.ParentSectionType == MacrofilterVariantSectionType.Finalize)) // there are any ports in Finalization section
				return false;

			for (int i = 1; i < firstPortOwningSection.Instances.Count; i++) // begins from 1 beacuse 0 is a MatchStart instance
			{
				FilterType genType = firstPortOwningSection.Instances[i].FilterType.FilterType;
				if (genType == FilterType.LoopGenerator || genType == FilterType.IOLoopGenerator)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Un-expands and fills default data when no virtual property is connected. Otherwise it
		/// chooses an owner section, inserts a construction there and connects it to the end port.
		/// An expanded end port that is also connected is rejected.
		/// </summary>
		private void CreateInputStructureConstruction(VariantEndPort basePort)
		{
			if (!basePort.IsExpanded)
				return;

			if (basePort.IsConnected)
				throw new CodeGenException(String.Format("Invalid state of output \"{0}\". Port cannot be expanded and connected at the same time.", basePort.FullLocationDescription));

			List<MacrofilterVariantEndPortProperty> allVirtualOutputs = basePort.VariantProperties;
			if (allVirtualOutputs.All(input => !input.IsConnected))
			{
				Data defData = StructInputAnalyzer.GenerateBasePortDefaultData(basePort); // get default data value before the port is renderred visible
				basePort.ParentMacroVariant.InternalUnExpandEndPort(basePort);
				basePort.DefaultData = defData;
				return;
			}


			// Simple macros use finalization when every source is in Finalize and none in Process.
			// Otherwise processing is used, which is allowed only when
			// VerifyTaskProcessingOutputStructureConstruction passes.
			MacrofilterVariantSection ownerSection;
			if (basePort.ParentMacro.Structure == MacroStructure.Simple)
			{
				IEnumerable<OutputPort> sourcePorts = allVirtualOutputs.Where(i => i.IsConnected).Select(i => i.Connection.SourcePort);
				if (sourcePorts.Any(p => p.ParentSectionType == MacrofilterVariantSectionType.Finalize) && sourcePorts.All(p => p.ParentSectionType != MacrofilterVariantSectionType.Process))
				{
					// all inputs are from finalization section - place the structure construction in the finalization section
					ownerSection = basePort.ParentMacroVariant.SectionFinalization;
				}
				else
				{
					// inputs from the Process section are allowed only if Process section has no instances of generators
					// because the Finalization section is executed after the processing section and data, which is from "crossed" sections is unavailable
					// From the generators we can check only loop generator instances, as Cycle generator for simple variant cannot be set as a connection source, because
					// CheckMacrofilterInstancesConsistency does not allow this.

					if (!VerifyTaskProcessingOutputStructureConstruction(sourcePorts))
						throw new CodeGenException(String.Format("Unable to generate an expanded macrofilter output \"{0}\". Complex expanded outputs of Task macrofilters are not supported. Use structure creating filter instead.", basePort.FullLocationDescription));

					ownerSection = basePort.ParentMacroVariant.SectionProcessing;
				}
			}
			else
			{
				// Task macro generation - everything else is in processing section and cannot be accessed by finalization section.
				ownerSection = basePort.ParentMacroVariant.SectionProcessing;
			}

			// the construction will be insert at the very first position possible in the ownerSection, so it will not
			// break any other connections
			int insertIndex = 0;
			// The construction goes right after the latest source instance inside the owner
			// section; for example, sources at indices 2 and 5 give 6. A source in another section
			// whose type does not order before the owner's is rejected.
			foreach (MacrofilterVariantEndPortProperty input in allVirtualOutputs)
			{
				if (input.IsConnected)
				{
					FilterInstanceOutput sourceFilterInstanceOutput = input.Connection.SourcePort as FilterInstanceOutput;
					if (sourceFilterInstanceOutput != null)
					{
						if (sourceFilterInstanceOutput.ParentMacroSection == ownerSection)
						{
							insertIndex = Math.Max(insertIndex, sourceFilterInstanceOutput.ParentFilter.FindSectionScopeIndex() + 1);
						}
						else if (sourceFilterInstanceOutput.ParentSectionType >= ownerSection.SectionType)
						{
							throw new CodeGenException(String.Format("Unable to generate an expanded macrofilter output \"{0}\". Connection \"{1}\" is invalid for structure construction.", basePort.FullLocationDescription, input.Connection.ShortLocationDescription));
						}
					}
				}
			}

			// Built while the virtual properties are still attached, because FromExpandedInput
			// reads them.
			InputStructureConstructItem outputDesc = InputStructureConstructItem.FromExpandedInput(basePort, allVirtualOutputs);

			FilterInstance inst = ownerSection.AddInstanceAt(outputDesc, null, insertIndex, false, PortVisibilityLevel.Full);
			ReconnectInputsToStructureConstruction(inst, outputDesc, allVirtualOutputs);

			basePort.ParentMacroVariant.InternalUnExpandEndPort(basePort);

			Connection.InternalConnectPorts(inst.Outputs[0], basePort, basePort.ParentProgram);
		}

		/// <summary>
		/// Each virtual input is matched to the construction's input by property name. A connected
		/// input has its source attached to the new input before being disconnected, since the
		/// source is read from input.Connection. An unconnected input passes its default data,
		/// unwrapped from Conditional or Optional when the target is not nillable and the data is
		/// not nil.
		/// </summary>
		private void ReconnectInputsToStructureConstruction(FilterInstance instance, InputStructureConstructItem desc, IEnumerable<AmrTypedInput> inputs)
		{
			foreach (AmrTypedInput input in inputs)
			{
				// there are mo virtual data inputs, so there is no need to check validity
				FilterInstanceInput newInput = instance.FindInput(desc.FindInput(input.Property.ToString()));

				if (input.IsConnected)
				{
					Connection.InternalConnectPorts(input.Connection.SourcePort, newInput, instance.ParentProgram);
					input.Disconnect();
				}
				else
				{
					Data data = input.DefaultData;
					// data can come from conditional or optional (created when a property of unconnected virtual input changes from nil to non-nil)
					// and should be reformatted accordingly to desc.Formats[] item.
					if (!newInput.DataType.IsNillable && !data.IsNil)
					{
						if (data.TypeKind == TypeKind.Conditional)
							data = data.asConditional().Value;
						else if (data.TypeKind == TypeKind.Optional)
							data = data.asOptional().Value;
					}
					newInput.DefaultData = data;
				}
			}
		}


		/// <summary>
		/// After trimming, only the "!formula:" prefix is recognized, case-insensitively, and the
		/// trimmed rest is the formula; "  !FORMULA: a + b " yields "a + b". Every failure,
		/// including an unknown format, is rethrown with the instance location.
		/// </summary>
		private void PerformFilterSubstitution(FilterInstance instance, string codeGenInfo, MacrofilterVariantSection parentSection)
		{
			try
			{
				codeGenInfo = codeGenInfo.Trim();

				const string formulaPrefix = "!formula:";
				if (codeGenInfo.StartsWith(formulaPrefix, StringComparison.InvariantCultureIgnoreCase))
				{
					PerformFilterExpressionSubstitution(instance, codeGenInfo.Substring(formulaPrefix.Length).Trim(), parentSection);
                }
				else
					throw new CodeGenException(String.Format("Unknown filter substitution format: \"{0}\".", codeGenInfo));
			}
			catch (Exception ex)
			{
				throw new CodeGenException(String.Format("Unable to perform filter substitution for instance {0}. {1}", instance.FullLocationDescription, ex.Message), ex);
			}
		}

		/// <summary>
		/// Runs the same parsing and expression build on a repo item without an instance,
		/// discarding the result. Templates are checked with the integer type as type argument, and
		/// any problem surfaces as an exception.
		/// </summary>
		public static void VerifyFilterSubstitution(NativeFilterRepoItem item)
		{
			string info = item.CodeGenInfo.Trim();

			const string formulaPrefix = "!formula:";
			if (info.StartsWith(formulaPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
				PinDataType typeParam = item.IsTemplate ? PinDataType.IntegerType : null;

				CreateExpressionSubstitute(item, typeParam, info.Substring(formulaPrefix.Length).Trim());
			}
			else
				throw new CodeGenException(String.Format("Unknown filter substitution format: \"{0}\".", info));
		}

		/// <summary>
		/// The instance must expose exactly the filter type's declared inputs, none virtual or
		/// invalid, and only valid outputs. It is then resynced to the expression and attached as
		/// its parent instance. Modes are refreshed, and the mode flags before and after must
		/// match, ignoring ArrayPure, so that code generated for consumers keeps the same shape.
		/// </summary>
		private void PerformFilterExpressionSubstitution(FilterInstance instance, string formulaDef, MacrofilterVariantSection parentSection)
		{
			if (instance.Inputs.Count != instance.FilterType.Inputs.Count || instance.Inputs.Any(input => !input.IsValid || input.IsVirtual || !instance.FilterType.Inputs.Contains(input.InputType)))
				throw new CodeGenException("Instance contains invalid or unsupported input.");
			if (instance.Outputs.Any(output => !output.IsValid))
				throw new CodeGenException("Instance contains invalid output.");

			ExpressionRepoItem substitute = CreateExpressionSubstitute(instance.FilterType, instance.TypeParam, formulaDef);

			ConnectionMode lastMode = instance.InstanceMode;
			// the instance will perform the update of ports according to the item and will optimize input types, so the ports will not be changed that much after second update
			instance.ResyncFilterType(substitute, null, false, false);

			// expression making the substitution must belong to a section
			substitute.SetParentInstance(instance, false);

			instance.RefreshInputModes();
			instance.RefreshInstanceMode();

			if (!instance.IsValid)
				throw new CodeGenException("Filter instance became invalid after filter substitution.");

			ConnectionMode.ModeFlags optionsBefore = lastMode.GetFlags() & ~ConnectionMode.ModeFlags.ArrayPure;
			ConnectionMode.ModeFlags optionsAfter = instance.InstanceMode.GetFlags() & ~ConnectionMode.ModeFlags.ArrayPure;

			if (optionsBefore != optionsAfter)
				throw new CodeGenException("Filter instance mode has changed after filter substitution.");
		}

		/// <summary>
		/// Requires at least one input and exactly one output. The expression gets one input per
		/// filter input, with generic types concretized by typeParam, and a single output computed
		/// by the formula.
		/// </summary>
		private static ExpressionRepoItem CreateExpressionSubstitute(IRepoItem item, PinDataType typeParam, string formulaDef)
		{
			// the expression will handle any transmission of ports' structure, optional/conditional properties, etc.
			if (item.Inputs.Count < 1 || item.Outputs.Count != 1)
				throw new CodeGenException("Filter contains invalid number of output or input ports for formula substitution.");

			ExpressionRepoItem expression = new ExpressionRepoItem();
			expression.SuspendInterfaceAutomation();

			foreach (IRepoInput input in item.Inputs)
			{
				// every input of the substituted filter must be handled in the substitute expression
				if (formulaDef.IndexOf(input.Name, StringComparison.InvariantCultureIgnoreCase) < 0)
					throw new CodeGenException(String.Format("Input \"{0}\" is not handled in substituted formula.", input.Name));

				PinDataType type = input.Type;
				if (type.IsGeneric)
					type = type.Concretize(typeParam);

				expression.AddInput(input.Name, type, false, null);
			}

			{
				IRepoOutput singleOutput = item.Outputs[0];
				PinDataType type = singleOutput.Type;
				if (type.IsGeneric)
					type = type.Concretize(typeParam);

				ExpressionOutput outExpr = expression.AddOutput(singleOutput.Name, type, formulaDef, null, true);
				// The formula is verified as the output is added, and only the first verification
				// error is reported.
				if (!outExpr.VerificationResults.IsValid)
					throw new CodeGenException("Resulting substituted formula is invalid. " + outExpr.VerificationResults.Errors[0].Message);
			}

			return expression;
		}
	}
}
