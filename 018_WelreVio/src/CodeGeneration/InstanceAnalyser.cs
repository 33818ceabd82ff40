/*
 * Analyses one filter instance for code generation. The constructor derives the function signature
 * and function type from the instance's repository item, then caches the connected inputs and
 * outputs that are in array, conditional or optional mode. Callers then strip those modes one step
 * at a time: for an input, the conditional flags must go before the array level, or
 * ResetInputArrayMode throws. CreateInstanceNode only succeeds once no cached input still has
 * either mode. Clone copies only the ports that are still non-normal, so a copy can continue
 * resolving independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Program;
using WelreVio.Repository;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.CodeGeneration
{
	internal class InstanceAnalyser : ICloneable
	{
		/// <summary>
		/// Pairs a connected input with the array and conditional flags still left to resolve on
		/// it; entries with no flags left behave like uncached inputs.
		/// </summary>
		public struct FunctionalInput
		{
			public Connection Connection;
			public ConnectionMode CurrentMode;
		}

		/// <summary>
		/// Output counterpart of FunctionalInput; CurrentMode selects which data type
		/// FindOutputDataType reports for the output.
		/// </summary>
		public struct FunctionalOutput
		{
			public FilterInstanceOutput Output;
			public ConnectionMode CurrentMode;
		}

		private FilterInstance instance;
		private FunctionSignature functionSignature;

		private FunctionalInput[] inputs;
		private FunctionalOutput[] outputs;

		private FunctionType functionType;

		/// <summary>
		/// The arrays are rebuilt by ToArray and the elements are structs, so assigning CurrentMode
		/// on the clone's entries leaves the source's entries unchanged. The cached mode flags are
		/// not copied and are recomputed on first read.
		/// </summary>
		private InstanceAnalyser(InstanceAnalyser other)
		{
			instance = other.instance;
			functionSignature = other.functionSignature;
			//cache only inputs that are still in non-normal mode
			inputs = other.inputs.Where(input => !input.CurrentMode.IsNormal).ToArray();
			//cache only outputs that are still in non-normal mode
			outputs = other.outputs.Where(output => !output.CurrentMode.IsNormal).ToArray();
			functionType = other.functionType;
		}

		/// <summary>
		/// The parent module is needed only for macro filters, whose signature and function type
		/// come from its macro function.
		/// </summary>
		public InstanceAnalyser(FilterInstance instance, ModuleNode parentModule)
		{
			if (instance == null) throw new ArgumentNullException(nameof(instance));

			this.instance = instance;
			functionSignature = GenerateFunctionSignature(instance, parentModule);
			functionType = GetInstanceFunctionType(instance, functionSignature, parentModule);
			// Only the macro branch of GetInstanceFunctionType can yield Undetermined. Such an
			// instance is downgraded to GeneralPureFunction when it feeds macro outputs inside a
			// non-step macro, or reads a global parameter that has writes.
			if (functionType == FunctionType.Undetermined && (!IsMacroStateIndependant(instance) || HasDirectGlobalRegisterDependencies(instance)))
			{
				functionType = FunctionType.GeneralPureFunction;
			}

			//cache conditional inputs and notmal array inputs
			var inputsEnumerable = instance.Inputs
				.Where(input => input.IsConnected && (input.ConnectionMode.IsAnyArray || input.ConnectionMode.IsConditionalOrOptional))
				.Select(input => new { input, mode = new ConnectionMode(input.ConnectionMode.GetConditionalFlags() | input.ConnectionMode.GetArrayModeFlags()) }) //standalone mode might be one of normal/array/optional/conditional as connection might still be of array-type and requires later elimination
				.Select(a => new FunctionalInput() { Connection = a.input.Connection, CurrentMode = a.mode }); //current mode is initialized to standalone mode

			//cache conditional and nonnormal array outputs
			var outputsEnumerable = instance.Outputs
				.Where(output => output.IsConnected)
				.Select(output => new { output, mode = GetOutputMode(output) })
				.Where(a => !a.mode.IsNormal)
				.Select(a => new FunctionalOutput() { Output = a.output, CurrentMode = a.mode });

			// Materialised here so later mode resets act on fixed arrays rather than re-running
			// the queries over the instance's ports.
			inputs = inputsEnumerable.ToArray();
			outputs = outputsEnumerable.ToArray();
		}

		/// <summary>
		/// Computes the standalone mode of an output: the part of its declared type that comes from
		/// the instance mode rather than from the type it has in Normal mode. Any mismatch between
		/// the two throws a CodeGenException. For an array instance, the declared type must be the
		/// normal type's array, one rank higher, with the same basic item type.
		/// </summary>
		private static ConnectionMode GetOutputMode(FilterInstanceOutput output)
		{
			var flags = ConnectionMode.ModeFlags.Normal;

			ConnectionMode instanceMode = output.ParentFilter.InstanceMode;
			PinDataType outputDataType = output.DataType;
			PinDataType outputNormalTypePart = output.FindOutputDataType(ConnectionMode.Normal);

			// Example: an instance in array-with-conditionals mode whose output is a
			// non-conditional int in Normal mode must declare an array of conditional ints. Rank 1
			// minus 1 equals rank 0, so the check passes and the result is ArrayWithConditionals.
			if (instanceMode.IsAnyArray) //determine standalone mode and exptect the specific output type
			{
				//test for array with +1 rank, test consistency of array itme type (except optionality if array optionaly mode is used)
				if (outputDataType.ArrayRank - 1 != outputNormalTypePart.ArrayRank) ThrowOutputStateError(output, "Array mode instance output type with wrong array rank.");
				PinDataType outputArrayItemDataType = outputDataType.GetArrayItemType();
				if (outputArrayItemDataType.GetBasicType() != outputNormalTypePart.GetBasicType())	ThrowOutputStateError(output, "Invalid array mode output type.");
				//check if optionality matches mode optionality
				if (instanceMode.IsArrayWithConditionals)
				{
					if (!outputArrayItemDataType.IsConditional) ThrowOutputStateError(output, "Array conditional mode instance without conditional array item.");
					if (outputNormalTypePart.IsOptional) ThrowOutputStateError(output, "Invalid conditional mode instance with optional output.");
					// If the normal type is already conditional, the conditionality belongs to the
					// output itself, so only the array level (ArrayPure) is left to resolve.
					if (!outputNormalTypePart.IsConditional)
					{
						flags |= ConnectionMode.ModeFlags.ArrayWithConditionals;
					}
					else
					{
						flags |= ConnectionMode.ModeFlags.ArrayPure;
					}
				}
				else if (instanceMode.IsArrayWithOptionals)
				{
					if (!outputArrayItemDataType.IsOptional) ThrowOutputStateError(output, "Array optional mode instance without optional array item.");
					if (outputNormalTypePart.IsConditional) ThrowOutputStateError(output, "Invalid optional mode instance with conditional output.");
					// Same rule for optionals: an output that is optional even in Normal mode
					// contributes only ArrayPure.
					if (!outputNormalTypePart.IsOptional)
					{
						flags |= ConnectionMode.ModeFlags.ArrayWithOptionals;
					}
					else
					{
						flags |= ConnectionMode.ModeFlags.ArrayPure;
					}
				}
				else
				{
					if (outputArrayItemDataType.NillabilityModifier != outputNormalTypePart.NillabilityModifier) ThrowOutputStateError(output, "Invalid array mode output type nillability modifier.");
					flags |= ConnectionMode.ModeFlags.ArrayPure;
				}
				//in addition custom array can be optional or conditional
				if (instanceMode.IsConditional)
				{
					if (!outputDataType.IsConditional) ThrowOutputStateError(output, "Conditional mode instance output not conditional.");
					flags |= ConnectionMode.ModeFlags.Conditional;
				}
				else if (instanceMode.IsOptional)
				{
					if (!outputDataType.IsOptional) ThrowOutputStateError(output, "Optional mode instance output not optional.");
					flags |= ConnectionMode.ModeFlags.Optional;
				}
				//withing typed array can be nillabe(?) and other modifier will not be supported as typed array user as input/output doesn't support it
				else if (outputDataType.IsNillable) ThrowOutputStateError(output, "Non-nillable mode instance output with unexpected nillability modifier.");
			}
			else //determine standalone mode if possible
			{
				//check if there is something like string to int[] conversion
				if (outputDataType.GetBasicType() != outputNormalTypePart.GetBasicType()) ThrowOutputStateError(output, "Invalid output type.");
				// A flag is added only when the normal type lacks the modifier; otherwise the mode
				// stays Normal and the constructor drops the output.
				if (instanceMode.IsConditional)
				{
					if (!outputDataType.IsConditional) ThrowOutputStateError(output, "Conditional mode instance output not conditional.");
					if (outputNormalTypePart.IsOptional) ThrowOutputStateError(output, "Invalid conditional mode instance with optional output.");
					if (!outputNormalTypePart.IsConditional) flags |= ConnectionMode.ModeFlags.Conditional;
				}
				else if (instanceMode.IsOptional)
				{
					if (!outputDataType.IsOptional) ThrowOutputStateError(output, "Optional mode instance output not optional.");
					if (outputNormalTypePart.IsConditional) ThrowOutputStateError(output, "Invalid optional mode instance with conditional output.");
					if (!outputNormalTypePart.IsOptional) flags |= ConnectionMode.ModeFlags.Optional;
				}
				else if (outputDataType.NillabilityModifier != outputNormalTypePart.NillabilityModifier)
				{
					ThrowOutputStateError(output, "Invalid output type nillability modifier.");
				}
			}

			return new ConnectionMode(flags);
		}

		/// <summary>
		/// Inputs that were never cached (for example, unconnected ones) or that have been removed
		/// from a clone report Normal. Lookup is by reference.
		/// </summary>
		public ConnectionMode GetCurrentInputMode(Connection inputConnection)
		{
			if (inputConnection == null) throw new ArgumentNullException(nameof(inputConnection));

			int index = Array.FindIndex(inputs, item => ReferenceEquals(item.Connection, inputConnection));
			if (index < 0) return ConnectionMode.Normal;
			return inputs[index].CurrentMode;
		}

		/// <summary>
		/// Uncached outputs report their Normal-mode type; cached ones report the type for whatever
		/// mode is still unresolved.
		/// </summary>
		public PinDataType GetCurrentOutputType(FilterInstanceOutput output)
		{
			if (output == null) throw new ArgumentNullException(nameof(output));
			if (!output.IsConnected) throw new CodeGenException("Unable to compute intermediate instance output type for not connected output.");

			int index = Array.FindIndex(outputs, item => ReferenceEquals(item.Output, output));
			if (index < 0)
			{
				return output.FindOutputDataType(ConnectionMode.Normal);
			}
			else
			{
				return outputs[index].Output.FindOutputDataType(outputs[index].CurrentMode);
			}
		}

		private static void ThrowOutputStateError(FilterInstanceOutput output, string message)
		{
			throw new CodeGenException($"Filter instance output \"{output.FullLocationDescription}\" state consistency error. {message}");
		}

		public InstanceAnalyser Clone()
		{
			return new InstanceAnalyser(this);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public FilterInstance Instance => instance;

		public FunctionType InstanceFunctionType => functionType;

		//conditional mode - cached
		private bool? isInConditionalMode;
		private bool? isInArrayMode;

		private void InvalidateMode()
		{
			isInConditionalMode = default(bool?);
			isInArrayMode = default(bool?);
		}

		/// <summary>
		/// False when the instance has no signature, as for expression filters, access blocks and
		/// dummy items.
		/// </summary>
		public bool IsControllingLoop => functionSignature != null && functionSignature.IsControllingLoop;
		/// <summary>
		/// Gets the control function type. Returns Normal if the instance has no function signature.
		/// </summary>
		public FunctionSignature.FunctionType LoopControlType => functionSignature == null ? FunctionSignature.FunctionType.Normal : functionSignature.Type;

		/// <summary>
		/// True once every cached input has neither array nor conditional/optional flags left;
		/// outputs are not consulted.
		/// </summary>
		public bool IsNormalMode => !IsConditionalMode && !IsArrayMode;

		public bool IsConditionalMode
		{
			get
			{
				if (!isInConditionalMode.HasValue) isInConditionalMode = inputs.Any(input => input.CurrentMode.IsConditionalOrOptional);
				return isInConditionalMode.Value;
			}
		}

		public IEnumerable<Connection> ConditionalInputs => inputs.Where(input => input.CurrentMode.IsConditionalOrOptional).Select(input => input.Connection);

		/// <summary>
		/// Flattens each conditional or optional output into all of its outgoing connections.
		/// </summary>
		public IEnumerable<Connection> ConditionalOutputConnections => outputs.Where(output => output.CurrentMode.IsConditionalOrOptional).SelectMany(output => output.Output.Connections, (output, connection) => connection);

		/// <summary>
		/// Returns false when the connection is not cached or has no conditional flags left.
		/// Otherwise it clears only the conditional flags, keeping any array level, and drops the
		/// cached mode answers.
		/// </summary>
		public bool ResetInputConditionalState(Connection connection)
		{
			int index = Array.FindIndex(inputs, input => ReferenceEquals(input.Connection, connection));
			if (index < 0) return false;

			if (inputs[index].CurrentMode.IsConditionalOrOptional)
			{
				inputs[index].CurrentMode.ResetFlags(inputs[index].CurrentMode.GetConditionalFlags());
				InvalidateMode();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clears the conditional flags on every output in one pass.
		/// </summary>
		public void ResetOutputsConditionalState()
		{
			for (int i = 0; i < outputs.Length; i++)
			{
				if (outputs[i].CurrentMode.IsConditionalOrOptional)
				{
					outputs[i].CurrentMode.ResetFlags(outputs[i].CurrentMode.GetConditionalFlags());
				}
			}
		}

		public bool IsArrayMode
		{
			get
			{
				if (!isInArrayMode.HasValue) isInArrayMode = inputs.Any(input => input.CurrentMode.IsAnyArray);
				return isInArrayMode.Value;
			}
		}

		public IEnumerable<Connection> ArrayInputs => inputs.Where(input => input.CurrentMode.IsAnyArray).Select(input => input.Connection);

		/// <summary>
		/// Steps down one array level via GetArrayItemMode. The input must have no conditional or
		/// optional flags left, so the conditional state has to be reset first.
		/// </summary>
		public bool ResetInputArrayMode(Connection connection)
		{
			int index = Array.FindIndex(inputs, input => ReferenceEquals(input.Connection, connection));
			if (index < 0) return false;

			if (inputs[index].CurrentMode.IsConditionalOrOptional)
			{
				throw new CodeGenException($"Removing array mode of connection \"{inputs[index].Connection.FullLocationDescription}\" without resolving conditional mode first.");
			}
			if (inputs[index].CurrentMode.IsAnyArray)
			{
				inputs[index].CurrentMode = inputs[index].CurrentMode.GetArrayItemMode();
				InvalidateMode();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Unlike the input version, this does not check for conditional flags before stepping down
		/// the array level.
		/// </summary>
		public void ResetOutputsArrayMode()
		{
			for (int i = 0; i < outputs.Length; i++)
			{
				if (outputs[i].CurrentMode.IsAnyArray)
				{
					outputs[i].CurrentMode = outputs[i].CurrentMode.GetArrayItemMode();
				}
			}
		}

		/// <summary>
		/// Access blocks never share storage between ports. Without a signature, or for a virtual
		/// output, any output qualifies; otherwise the matching signature argument must be an
		/// Output, OptionalOutput or IO argument.
		/// </summary>
		public bool CanUseOutputForInplace(FilterInstanceOutput output)
		{
			if (output == null) throw new ArgumentNullException(nameof(output));
			if (!ReferenceEquals(output.ParentFilter, instance)) throw new ArgumentException("Specified output port is not an output of the current filter instance.");

			if (instance.FilterType.FilterKind == FilterKind.ParameterAccessBlock || instance.FilterType.FilterKind == FilterKind.QueueAccessBlock) return false;
			if (functionSignature == null || output.IsVirtual) return true;

			FunctionSignature.Argument outputArg = functionSignature.GetOutputArgument(output.Name);
			return outputArg.Type == FunctionSignature.ArgumentType.Output || outputArg.Type == FunctionSignature.ArgumentType.OptionalOutput || outputArg.Type == FunctionSignature.ArgumentType.IO;
		}

		/// <summary>
		/// Returns null rather than an empty list when there is no signature or no pair qualifies.
		/// IO arguments are collected first. Explicit pairs are then added only if the output is
		/// usable in place and the pair is not already present. Both kinds require the input type
		/// and the output's Normal-mode type to be the same typedef.
		/// </summary>
		public List<InplacePortsPair> GenerateInplacePorts()
		{
			if (functionSignature == null) return null;

			List<InplacePortsPair> inplacePairs = null;

			foreach (FunctionSignature.Argument arg in functionSignature.Arguments)
			{
				if (arg.Type == FunctionSignature.ArgumentType.IO)
				{
					FilterInstanceInput input = instance.FindInput(arg.InputName);
					FilterInstanceOutput output = instance.FindOutput(arg.OutputName);
					if (input != null && output != null && TypesConversion.AreTypesSameTypedefs(input.DataType, output.FindOutputDataType(ConnectionMode.Normal)))
					{
						if (inplacePairs == null) inplacePairs = new List<InplacePortsPair>();
						inplacePairs.Add(new InplacePortsPair(input, output));
					}
				}
			}
			if (functionSignature.InPlacePairs != null)
			{
				foreach (FunctionSignature.InplacePair pair in functionSignature.InPlacePairs)
				{
					FilterInstanceInput input = instance.FindInput(pair.Input);
					FilterInstanceOutput output = instance.FindOutput(pair.Output);
					if (input != null && output != null && TypesConversion.AreTypesSameTypedefs(input.DataType, output.FindOutputDataType(ConnectionMode.Normal)) && CanUseOutputForInplace(output))
					{
						if (inplacePairs == null) inplacePairs = new List<InplacePortsPair>();
						if (!inplacePairs.Exists(p => ReferenceEquals(p.Input, input) && ReferenceEquals(p.Output, output)))
						{
							inplacePairs.Add(new InplacePortsPair(input, output));
						}
					}
				}
			}

			return inplacePairs;
		}

		/// <summary>
		/// Native filters have their signature parsed from repository code-gen info and verified
		/// against the item; any failure is rethrown as a CodeGenException naming the instance.
		/// Macro signatures come from the module. Expressions, access blocks and dummy items get no
		/// signature, and any other kind is not supported.
		/// </summary>
		private static FunctionSignature GenerateFunctionSignature(FilterInstance instance, ModuleNode parentModule)
		{
			IRepoItem repoItem = instance.FilterType;

			if (repoItem.FilterKind == FilterKind.NativeFilter)
			{
				try
				{
					var nativeRepoItem = (NativeFilterRepoItem)repoItem;
					FunctionSignature signature = FunctionSignature.ParseCodeGenInfo(nativeRepoItem.CodeGenInfo); //this will throw if array types mismatch
					signature.VerifyWith(nativeRepoItem);
					return signature;
				}
				catch (Exception ex)
				{
					throw new CodeGenException($"Unable to generate invoke code for native filter instance \"{instance.FullLocationDescription}\". {ex.Message}", ex);
				}
			}
			else if (repoItem.FilterKind == FilterKind.MacroFilter)
			{
				return parentModule.GetMacroFunction((Macrofilter)repoItem).Signature;
			}
			else if (repoItem.FilterKind == FilterKind.ExpressionsFilter || repoItem.FilterKind == FilterKind.ParameterAccessBlock || repoItem.FilterKind == FilterKind.QueueAccessBlock)
			{
				return null;
			}
			else if (repoItem is DummyRepoItem)
			{
				return null;
			}
			else
			{
				throw new NotSupportedException($"Unable to generate code for filter instance \"{instance.FullLocationDescription}\". Unsupported filter kind: \"{instance.FilterType.FilterKind}\".");
			}
		}

		/// <summary>
		/// Returns true for Step or VariantStep macros. Otherwise, a single output connection whose
		/// destination is not a filter instance input (such as a macro output) makes the instance
		/// state dependent. An instance with no parent macro counts as dependent.
		/// </summary>
		private static bool IsMacroStateIndependant(FilterInstance instance)
		{
			Macrofilter parentMacro = instance.ParentMacro;

			if (parentMacro == null) return false; //may not happen
			if (parentMacro.Structure == MacroStructure.Step || parentMacro.Structure == MacroStructure.VariantStep) return true;

			foreach (FilterInstanceOutput output in instance.Outputs)
			{
				foreach (Connection connection in output.Connections)
				{
					//if instance contributes to macro outputs then it is macro state dependent
					if (!(connection.DestinationPort is FilterInstanceInput)) return false;
				}
			}

			return true;
		}

		/// <summary>
		/// True only for connected inputs fed directly by a global parameter port that has writes.
		/// </summary>
		private static bool HasDirectGlobalRegisterDependencies(FilterInstance instance)
		{
			foreach (FilterInstanceInput input in instance.Inputs)
			{
				if (!input.IsConnected) continue;
				if (input.Connection.SourcePort is GlobalParameterPort port && port.HasWrites) return true;
			}
			return false;
		}

		/// <summary>
		/// The order of checks sets precedence. Loop control beats every repository filter type.
		/// Among Undefined types, a signature with state makes the filter stateful before the
		/// purity rules are tried.
		/// </summary>
		private static FunctionType GetInstanceFunctionType(FilterInstance instance, FunctionSignature signature, ModuleNode parentModule)
		{
			var filterRepoItem = instance.FilterType;

			if (filterRepoItem.FilterKind == FilterKind.MacroFilter)
			{
				return parentModule.GetMacroFunction((Macrofilter)filterRepoItem).MacroFunctionType;
			}
			else if (filterRepoItem.FilterKind == FilterKind.ParameterAccessBlock)
			{
				// An access block with inputs counts as OtherFunction, while one without inputs is
				// treated as a general pure function.
				return filterRepoItem.Inputs.Count > 0 ? FunctionType.OtherFunction : FunctionType.GeneralPureFunction;
			}
			else if (filterRepoItem.FilterKind == FilterKind.QueueAccessBlock)
			{
				return FunctionType.OtherFunction;
			}
			else //native and expressions filter have type defined in repository
			{
				FilterType filterType = filterRepoItem.FilterType;

				if (signature != null && signature.IsControllingLoop)
				{
					return FunctionType.LoopController;
				}
				else if (filterType == FilterType.IOFunction)
				{
					// IO functions in this category are reported as OtherFunction instead of
					// IOFunction.
					if (filterRepoItem.Category == "System::Time") return FunctionType.OtherFunction;
					return FunctionType.IOFunction;
				}
				else if (filterType == FilterType.LoopAccumulator || (filterType == FilterType.Undefined && signature != null && signature.HasState))
				{
					return FunctionType.StatefoulFilter;
				}
				else if (filterType == FilterType.Undefined)
				{
					if (filterRepoItem.FilterKind == FilterKind.ExpressionsFilter || filterRepoItem is DummyRepoItem)
					{
						return FunctionType.StrictPureFuction;
					}
					// An Undefined filter with no outputs can only act through side effects, so it
					// is not treated as pure. A conversion is strictly pure only if it is
					// registered among the program's converters.
					if (filterRepoItem.Outputs.Count == 0) return FunctionType.OtherFunction;
					else if (filterRepoItem.Category == "Conversions" && instance.ParentProgram.ConversionsProvider.Converters.Contains(filterRepoItem)) return FunctionType.StrictPureFuction;
					return FunctionType.GeneralPureFunction;
				}
				else
				{
					return FunctionType.OtherFunction;
				}
			}
		}

		/// <summary>
		/// The instance must have every input's array and conditional mode resolved first.
		/// Failures, including an unsupported kind, are wrapped in a CodeGenException naming the
		/// instance.
		/// </summary>
		public CodeNode CreateInstanceNode(CodeNode parent)
		{
			if (IsConditionalMode || IsArrayMode) throw new CodeGenException("Unable to create node for unresolved array/conditional mode instance.");

			try
			{
				switch (instance.FilterType.FilterKind)
				{
					case FilterKind.NativeFilter:
					case FilterKind.MacroFilter:
						// Native and macro instances are the only ones built from the function
						// signature.
						return new FunctionInstanceNode(instance, functionSignature, parent);
					case FilterKind.ExpressionsFilter:
						return new ExpressionsInstanceNode(instance, parent);
					case FilterKind.ParameterAccessBlock:
						return new GlobalParameterAccessNode(instance, parent);
					case FilterKind.QueueAccessBlock:
						return new GlobalQueueAccessNode(instance, parent);
					default:
						if (instance.FilterType is DummyRepoItem dummyRepoItem)
						{
							return dummyRepoItem.GenerateInstance(instance, parent);
						}
						throw new NotSupportedException($"Unsupported filter kind: \"{instance.FilterType.FilterKind}\".");
				}
			}
			catch (Exception ex)
			{
				throw new CodeGenException($"Unable to generate code for filter instance \"{instance.FullLocationDescription}\". {ex.Message}", ex);
			}
		}

		/// <summary>
		/// All is zero, so it is also the default value of the enum.
		/// </summary>
		public enum InputType
		{
			All = 0,
			Conditional = 1,
			Array = 2,
		}
	}
}
