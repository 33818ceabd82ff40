/*
 * Generates the code that converts a value for one type conversion filter instance that has
 * exactly one input and one output. ProcessConnections must run first: it takes the input
 * expression from the connection state, reuses or creates the output variable, and builds the
 * conversion tree through GenerateConversion and the recursive CreateConversion. The resulting
 * node is stored in conversionCode, exposed as the only child, and written out by Emit. Emit
 * throws if it is called before ProcessConnections has built that node. The output variable is
 * then registered for every outgoing connection so that downstream nodes read the converted value.
 */
using System;
using System.Collections.Generic;
using WelreVio.Program;


namespace WelreVio.CodeGeneration
{
	class TypeConversionNode : CodeNode
	{
		private FilterInstance instance;
		private TypeConversionItem desc;
		/// <summary>
		/// Stays null until GenerateConversion runs during ProcessConnections.
		/// </summary>
		private CodeNode conversionCode;

		public TypeConversionNode(FilterInstance instance, StructureNode parent)
			: base(parent)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");

			// Later code reads only Inputs[0] and Outputs[0], so instances with any other port
			// count are rejected here.
			desc = instance.FilterType as TypeConversionItem;
			if (desc == null || instance.Inputs.Count != 1 || instance.Outputs.Count != 1)
				throw new InvalidOperationException("Invalid type conversion filter item description in converter instance.");

			this.instance = instance;
		}

		/// <summary>
		/// <para>If <see cref="conversionCode"/> is not null, <see cref="CodeNode.Children"/> will always return
		/// the conversion code as only child.</para>
		/// </summary>
		public override IEnumerable<CodeNode> Children
		{
			get
			{
				if (conversionCode != null)
					yield return conversionCode;
			}
		}

		/// <summary>
		/// Builds the conversion recursively. Nillability is peeled off first, then the item's
		/// converter or a numeric cast is tried, then arrays are converted element by element.
		/// Because each case recurses on unwrapped expressions, the converter check only ever
		/// compares types with the nillable layers already removed.
		/// </summary>
		private CodeNode CreateConversion(Expression source, Expression destination, CodeNode parentNode)
		{
			PinDataType sourceType = source.Type.GetNonRangedType();
			PinDataType destType = destination.Type.GetNonRangedType();
			
			// Generate no conversion code if types have same type definitions (ignoring type ranges).
			if (TypesConversion.AreTypesSameTypedefs(sourceType, destType))
				return new VariableAssignmentNode(source, destination, parentNode);

			// Nillable source type conversion.
			if (sourceType.IsNillable)
			{
				// A nillable source needs a nillable destination with the same modifier, so a
				// Conditional source into an Optional destination throws.
				if (!destType.IsNillable || destType.NillabilityModifier != sourceType.NillabilityModifier)
				{
					throw new CodeGenException(string.Format("Type nillability error. Unable to generate conversion from \"{0}\" to \"{1}\".",
						sourceType.GetTypeName(), destType.GetTypeName()));
				}

				// The main block marks the destination non-nil and converts the unwrapped values.
				// The nil block assigns Nil to the destination.
				NillableProcessingNode nillableProcessing = new NillableProcessingNode(source, parentNode);
				nillableProcessing.MainBlock.AppendNode(new NillableAssignNonNilNode(destination, nillableProcessing.MainBlock));
				nillableProcessing.NilBlock.AppendNode(new VariableAssignmentNode(LiteralConstData.Nil, destination, nillableProcessing.NilBlock));

				Expression nonNilSource = new NillableVariableGet(source, nillableProcessing);
				Expression assignmentDestination = new NillableVariableGet(destination, parentNode);
				nillableProcessing.MainBlock.AppendNode(CreateConversion(nonNilSource, assignmentDestination, nillableProcessing.MainBlock));

				return nillableProcessing;
			}

			// Conversion from non-nillable to nillable. Execute conversion from base (source -> base(destination)).
			if (destType.IsNillable)
			{
				// A non-nillable source into a nillable destination first marks the destination
				// non-nil, then converts into its unwrapped value.
				NodesCollection collection = new NodesCollection(parentNode);
				collection.AppendNode(new NillableAssignNonNilNode(destination, collection));

				Expression nonNilDestination = new NillableVariableGet(destination, parentNode);
				collection.AppendNode(CreateConversion(source, nonNilDestination, collection));

				return collection;
			}


			// Check whether converter is defined for pair of types.
			if (desc.Converter != null)
			{
				// Both sides must equal the converter's port types exactly, ranges aside.
				// Otherwise control falls through to the array case.
				PinDataType converterSourceType = desc.Converter.Inputs[0].Type.GetNonRangedType();
				PinDataType converterDestType = desc.Converter.Outputs[0].Type.GetNonRangedType();

				// Check whether converter type pair matches conversion item types.
				if (sourceType == converterSourceType && destType == converterDestType)
				{
					// Check whether cast should be used instead of converter.
					if (TypesConversion.CanStaticCastTypes(converterSourceType, converterDestType))
					{
						// A numeric pair such as Integer to Real becomes a plain static cast
						// assignment, and the converter is not called.
						var sourceCasted = new StaticCastVariableConversion(source, converterDestType);
						return new VariableAssignmentNode(sourceCasted, destination, parentNode);
					}
					else
					{
						return new BasicConversionNode(source, destination, desc.Converter, parentNode);
					}
				}
			}

			// Check for array conversion.
			if (sourceType.IsArray && destType.IsArray)
			{
				// Element-wise loop. For example, Integer[] to Real[] with an Integer-to-Real
				// converter does not match the converter at array level, so each element recurses
				// and ends up as a cast assignment.
				ArrayProcessingNode arrayProcessing = new ArrayProcessingNode(source, destination, parentNode);
				Expression indexedSource = new ArraySubscriptExpression(source, arrayProcessing.IndexerVariable, arrayProcessing);
				Expression indexedDest = new ArraySubscriptExpression(destination, arrayProcessing.IndexerVariable, arrayProcessing);
				arrayProcessing.AppendNode(CreateConversion(indexedSource, indexedDest, arrayProcessing));
				return arrayProcessing;
			}


			// Reached when no rule matched, for example a struct-to-struct pair with no matching
			// converter.
			throw new CodeGenException(string.Format("Unable to generate conversion from \"{0}\" to \"{1}\".",
				sourceType.GetFullTypeExpression(), destType.GetFullTypeExpression()));
		}

		/// <summary>
		/// Works out how many array levels the destination adds beyond those the converter accounts
		/// for. Example: source rank 1, destination rank 2, converter ports rank 0 and 0 gives 1
		/// and 2, so the difference is 1 and the value is wrapped in a singleton array.
		/// </summary>
		private void GenerateConversion(Expression source, Expression dest)
		{
			// Determine array rank of converter input and output ports.
			PinDataType oryginalSrcType = source.Type;
			PinDataType oryginalDstType = dest.Type;
			int arrayRankDiff;
			if (desc.Converter != null)
			{
				PinDataType converterSrcType = desc.Converter.Inputs[0].Type;
				PinDataType converterDstType = desc.Converter.Outputs[0].Type;
				int srcFromConverter = oryginalSrcType.ArrayRank - converterSrcType.ArrayRank;
				int dstFromConverter = oryginalDstType.ArrayRank - converterDstType.ArrayRank;
				if (srcFromConverter < 0 || dstFromConverter < 0)
					throw new CodeGenException(string.Format("Type conversion item array rank to converter array rank mismatch. Unable to convert type \"{0}\" to \"{1}\".", oryginalSrcType, oryginalDstType));
				arrayRankDiff = dstFromConverter - srcFromConverter;
			}
			else
			{
				arrayRankDiff = oryginalDstType.ArrayRank - oryginalSrcType.ArrayRank;
			}

			// Only two outcomes are allowed: no extra level, or one wrapping level.
			if (arrayRankDiff < 0 || arrayRankDiff > 1)
				throw new CodeGenException(string.Format("Type conversion item array rank mismatch. Unable to convert type \"{0}\" to \"{1}\".", oryginalSrcType, oryginalDstType));

			
			// Treat any destination as single-value destination. If destination type is indeed singleton array, generate array wrapping code.
			if (arrayRankDiff == 1)
			{
				// Singleton wrapping writes straight into the array, so a nillable array
				// destination is rejected.
				if (oryginalDstType.IsNillable)
					throw new CodeGenException(string.Format("Type conversion nillability mismatch. Unable to convert type \"{0}\" to \"{1}\".", oryginalSrcType, oryginalDstType));
				
				// The destination is resized to one element, and the conversion then targets
				// element zero.
				NodesCollection collection = new NodesCollection(this);

				collection.AppendNode(new SingletonArrayResizeNode(dest, collection));

				ArraySubscriptExpression destAsArray = new ArraySubscriptExpression(dest, LiteralConstData.IntZero, collection);
				collection.AppendNode(CreateConversion(source, destAsArray, collection));

				conversionCode = collection;
			}
			else
			{
				conversionCode = CreateConversion(source, dest, this);
			}
		}

		/// <summary>
		/// A conversion writes into its own variable, so the node refuses to join inplace
		/// processing if either port has an inplace sibling.
		/// </summary>
		public override void ProcessConnections(ConnectionsState state)
		{
			// Verify inplace processing.
			if (state.InplaceMap.FindInplaceSibling(instance.Inputs[0]) != null)
				throw new InplaceProcessingException(instance.Inputs[0]);
			if (state.InplaceMap.FindInplaceSibling(instance.Outputs[0]) != null)
				throw new InplaceProcessingException(instance.Outputs[0]);


			Expression inputExpression = state.FinishConnection(instance.Inputs[0].Connection);

			// An output variable already assigned by the state is reused. Otherwise a helper
			// variable of the item's output type is created. Either way it must match that type in
			// full, ranges included.
			Expression outputExpressiton = state.TryGetOutputAssignment(instance.Outputs[0]);

			if (outputExpressiton == null)
				outputExpressiton = state.CreateHelperVariable(desc.OutputType, this);
			if (!outputExpressiton.Type.Equals(desc.OutputType, PinDataType.TypeEquality.FullTypeEquality))
				throw new CodeGenException(string.Format("Type conversion destination variable type mismatch. Expected \"{0}\" but \"{1}\" encountered.",
					desc.OutputType, outputExpressiton.Type));

			// The node registers as a consumer of the output variable before the conversion code
			// that writes into it is generated.
			outputExpressiton.AddConsumer(this);

			GenerateConversion(inputExpression, outputExpressiton);

			// Perform final assignments of outputs.
			foreach (var outputConnection in instance.Outputs[0].Connections)
				state.AddConnection(outputConnection, outputExpressiton);
		}

		public override void Emit(CodeBuilder code)
		{
			if (conversionCode == null)
				throw new CodeGenException("Type conversion node code is not generated.");

			// The debug comment names both types and the converter, or "-" when the conversion
			// needs no converter.
			if (Settings.EmitDebugComments)
			{
				code.AppendStructuringPause();
				code.AppendCommentLines(string.Format("Type conversion helper instance (\"{0}\" -> \"{1}\") [{2}]: {3}",
					desc.InputType, desc.OutputType, (desc.Converter != null) ? desc.Converter.Name : "-", instance.FullLocationDescription));
			}

			conversionCode.Emit(code);
		}
	}
}
