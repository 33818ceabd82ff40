/*
 * Generates the code for one structure-construction instance. ProcessConnections builds one
 * argument per field: the converted connected source, or null for an unconnected field whose
 * constant default is read later. CreateConstructor then peels the output type recursively. A
 * nillable layer becomes a nil check or a nil assignment, an array layer becomes a length check
 * plus a loop over items, and the core layer becomes a structure constructor call assigned to a
 * variable. All nodes go into one body collection. Each output connection reads the resulting
 * variable, and Emit writes the body after optional debug comments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio;
using WelreVio.Program;
using WelreVio.Repository;
using Amr;

namespace WelreVio.CodeGeneration
{
	internal class InputStructureConstructorNode : CodeNode
	{
		public InputStructureConstructorNode(FilterInstance instance, StructureNode parent)
			: base(parent)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			this.instance = instance;
            // The field list and output type of this item drive all generation below, so any other
            // repository type is rejected.
            this.desc = instance.FilterType as InputStructureConstructItem;
			if (this.desc == null)
			{
				throw new CodeGenException(string.Format("Invalid repo type given for input structure construction for instance \"{0}\".", this.instance.FullLocationDescription));
			}

			this.body = new NodesCollection(this);
		}

		public override void ProcessConnections(ConnectionsState state)
		{
			try
			{
				// Indexed like desc.Fields; a null entry marks an unconnected field.
				Expression[] args = new Expression[this.desc.Fields.Length];

				for (int i = 0; i < this.desc.Fields.Length; ++i)
				{
					var fieldDesc = this.desc.Fields[i];
					var input = this.instance.FindInput(fieldDesc);

					if (input.IsConnected)
					{
						var connection = state.GetConnection(input.Connection);
						connection.AddConsumer(this.body);
						args[i] = TypesConversion.ConvertVariableForInput(connection, input.Connection.DestinationPort);
					}
					else
					{
						args[i] = null;
					}
				}

				var destType = this.desc.OutputType;
				// An existing output assignment variable is used as the destination if there is
				// one; otherwise the constructors create a helper variable.
				var outputVar = state.TryGetOutputAssignment(this.instance.Outputs[0]);
				var constructor = CreateConstructor(state, destType, outputVar, args, this.body);

				foreach (var connection in this.instance.Outputs[0].Connections)
				{
					state.AddConnection(connection, constructor);
				}
			}
			catch (Exception e)
			{
                // Any failure is rethrown with the structure type and block location in front of
                // the original message.
                throw new CodeGenException(string.Format("Unable to generate expanded input structure of type \"{0}\" for expansion block \"{1}\". {2}", this.desc.OutputType.GetTypeName(), this.instance.FullLocationDescription, e.Message));
			}
		}

		/// <summary>
		/// The nillable check comes before the array check, so an optional array of structures gets
		/// nil handling first, then array handling, then the core constructor.
		/// </summary>
		Expression CreateConstructor(ConnectionsState state, PinDataType destType, Expression destVariable, Expression[] args, NodesCollection parent)
		{
			if (destType.IsNillable)
			{
				return CreateNillableConstructor(state, destType, destVariable, args, parent);
			}
			else if (destType.IsArray)
			{
				return CreateArrayConstructor(state, destType, destVariable, args, parent);
			}
			else
			{
				return CreateCoreConstructor(state, destType, destVariable, args, parent);
			}
		}

		/// <summary>
		/// Each argument is either a constant from the field's default data or a variable converted
		/// to the field type, and must be assignable to that field type.
		/// </summary>
		Expression CreateCoreConstructor(ConnectionsState state, PinDataType destType, Expression destVariable, Expression[] args, NodesCollection parent)
		{
            var argsValues = new Expression[args.Length];

			for (int i = 0; i < args.Length; ++i)
			{
				if (args[i] == null)
				{
					var input = instance.FindInput(this.desc.Inputs[i]);
					argsValues[i] = state.CreateConst(input.DefaultData, input.ExternalValue);
				}
				else
				{
					argsValues[i] = TypesConversion.ConvertVariableToType(args[i], this.desc.Fields[i].FieldType);
				}

				if (!TypesConversion.VerifyTypeAssignment(this.desc.Fields[i].FieldType, argsValues[i].Type))
				{
					throw new CodeGenException(string.Format("Unable to assign structure constructor argument \"{0}\" of type \"{1}\" from type \"{2}\".", this.desc.Fields[i].FieldName, this.desc.Fields[i].FieldType, argsValues[i].Type));
				}
			}

			destType = destType.GetBasicType();

            var constructorNode = new StructureConstructorExpression(destType, argsValues, parent);
			// Without a destination, a helper variable is declared and initialized from the
			// constructor; otherwise the constructor is assigned into the given variable or array
			// element.
			if (destVariable == null)
			{
				destVariable = state.CreateHelperVariable(destType, parent);
                var destNode = new VariableDeclarationAssignmentNode(constructorNode, destVariable, parent);
				parent.AppendNode(destNode);
			}
			else
			{
                var destNode = new VariableAssignmentNode(constructorNode, destVariable, parent);
				parent.AppendNode(destNode);
			}

			return destVariable;
		}

		/// <summary>
		/// Builds a loop that constructs each result item from the same-index element of every
		/// argument array.
		/// </summary>
		Expression CreateArrayConstructor(ConnectionsState state, PinDataType destType, Expression destVariable, Expression[] args, NodesCollection parent)
		{
			if (!destType.IsArray)
			{
				throw new CodeGenException("Expanded input structure construction array rank mismatch.");
			}

			var argsValues = new Expression[args.Length];
			var arraysCheckArgs = new List<Expression>(args.Length);
			// The length shared by all constant array defaults; constants of differing lengths
			// throw.
			int? arrayLength = null;

			for (int i = 0; i < args.Length; ++i)
			{
				var input = instance.FindInput(this.desc.Inputs[i]);
				if (args[i] == null)
				{
					Data argAmrData = input.DefaultData;

					if (argAmrData.TypeKind != TypeKind.List)
					{
						throw new CodeGenException("Constant data for array assignment is not an array.");
					}

					var length = argAmrData.asList().Count;

					if (arrayLength != null)
					{
						if (arrayLength != length)
						{
							throw new CodeGenException("Inconsistent const data array lengths on field inputs.");
						}
					}
					else
					{
						arrayLength = length;
					}

					// Constant arrays go into the module-scope constants container so they can be
					// indexed inside the loop like variables.
					argsValues[i] = parent.GetModuleScope().ConstsContainer.CreateConst(argAmrData, input.ExternalValue);
				}
				else
				{
					argsValues[i] = args[i];

					// An argument that is the same expression as an earlier one, or that comes
					// from the same source port at the same rank, is left out of the size check,
					// since its size already matches.
					bool canSkip = false;

					for (int j = 0; !canSkip && j < i; ++j)
					{
						if (args[j] != null)
						{
							if (args[j] == args[i])
							{
								canSkip = true;
							}
							else if (args[j].Type.ArrayRank == args[i].Type.ArrayRank && input.IsConnected)
							{
								var jInput = instance.FindInput(this.desc.Inputs[j]);
								if (jInput.IsConnected && input.Connection.SourcePort == jInput.Connection.SourcePort)
								{
									canSkip = true;
								}
							}
						}
					}

					if (!canSkip)
					{
						arraysCheckArgs.Add(new PropertyGetExpression(args[i], "Size", PinDataType.IntegerType, parent));
					}
				}

				if (!argsValues[i].Type.IsArray)
				{
					throw new CodeGenException("Array assignment mismatch.");
				}

				if (argsValues[i].Type.IsNillable)
				{
					throw new CodeGenException("Nillable array in array assignment.");
				}
			}

			// The constant length joins the check, so runtime sizes are also compared against it.
			if (arrayLength.HasValue)
			{
				arraysCheckArgs.Add(new LiteralConstData(new Int(arrayLength.Value)));
			}

			// If fewer than two distinct sizes remain, the check node emits nothing.
			parent.AppendNode(new StructureArraysCheckNode(arraysCheckArgs.ToArray(), parent));

			var currentDestVariable = destVariable;
			// A still-nillable type marks the given variable non-nil and works on its inner value.
			if (destType.IsNillable)
			{
				destType = destType.GetBasicType();
				if (currentDestVariable != null)
				{
					parent.AppendNode(new NillableAssignNonNilNode(currentDestVariable, parent));
					currentDestVariable = new NillableVariableGet(currentDestVariable, parent);
				}
			}

			if (currentDestVariable == null)
			{
				currentDestVariable = state.CreateHelperVariable(destType, parent);
				destVariable = currentDestVariable;
			}

			if (!TypesConversion.AreTypesSameTypedefs(currentDestVariable.Type, destType))
			{
				throw new CodeGenException("Internal error, bad destination variable type.");
			}

			// The loop runs over the first argument's items; the size check above keeps the others
			// in range. With connected fields a and b of length 3, the code checks a.Size !=
			// b.Size, then builds dest[i] from a[i] and b[i] for i from 0 to 2.
			var loopNode = new ArrayProcessingNode(argsValues[0], currentDestVariable, parent);
			parent.AppendNode(loopNode);

			var subscriptArgValues = new Expression[argsValues.Length];
			for (int i = 0; i < argsValues.Length; ++i)
			{
                subscriptArgValues[i] = new ArraySubscriptExpression(argsValues[i], loopNode.IndexerVariable, loopNode);
			}

			var destItemType = destType.GetArrayItemType();
            var destAssignExpression = new ArraySubscriptExpression(currentDestVariable, loopNode.IndexerVariable, loopNode);

			// Recursing with the loop node as parent places any nested nillable, array or core
			// handling inside the loop body.
			CreateConstructor(state, destItemType, destAssignExpression, subscriptArgValues, loopNode);

			return destVariable;
		}

		Expression CreateNillableConstructor(ConnectionsState state, PinDataType destType, Expression destVariable, Expression[] args, NodesCollection parent)
		{
			if (!destType.IsNillable)
			{
				throw new CodeGenException("Types conversion nillability mismatch.");
			}

			var modifiedArgs = new Expression[args.Length];
			var modifiersDuplicatesProcessingArgs = new List<int>(args.Length);

			for (int i = 0; i < args.Length; ++i)
			{
				var desc = this.desc.Fields[i];
				var input = instance.FindInput(desc);

				// A field counts as nillable only outside an array, as in DropConversion.
				var fieldIsNillable = !destType.IsArray && desc.FieldType.IsNillable;
				if (args[i] == null)
				{
					// A nil constant for a non-nillable field makes the whole structure nil, so
					// nil is assigned and nothing is constructed.
					if (!fieldIsNillable && input.DefaultData.IsNil)
					{
						if (destVariable == null)
						{
							destVariable = state.CreateHelperVariable(destType, parent);
							parent.AppendNode(new VariableDeclarationAssignmentNode(LiteralConstData.Nil, destVariable, parent));
						}
						else
						{
							parent.AppendNode(new VariableAssignmentNode(LiteralConstData.Nil, destVariable, parent));
						}

						return destVariable;
					}

					modifiedArgs[i] = null;
				}
				else if (args[i].Type.IsNillable && !fieldIsNillable)
				{
					// A nillable argument may only feed a destination with the same modifier, so
					// conditional and optional are never mixed.
					if (args[i].Type.NillabilityModifier != destType.NillabilityModifier)
					{
						throw new CodeGenException("Conditional and optional types collision.");
					}

					modifiedArgs[i] = new NillableVariableGet(args[i], parent);

					bool canSkip = false;

					// The same expression or source port is nil-checked only once.
					foreach (var j in modifiersDuplicatesProcessingArgs)
					{
						if (args[j] != null)
						{
							if (args[j] == args[i])
							{
								canSkip = true;
								break;
							}

							var jInput = this.instance.FindInput(this.desc.Inputs[j]);
							if (input.IsConnected && jInput.IsConnected && input.Connection.SourcePort == jInput.Connection.SourcePort)
							{
								canSkip = true;
								break;
							}
						}
					}

					if (!canSkip)
					{
						modifiersDuplicatesProcessingArgs.Add(i);
					}
				}
				else
				{
					modifiedArgs[i] = args[i];
				}
			}

			if (destVariable == null)
			{
				destVariable = state.CreateHelperVariable(destType, parent);
			}

			if (!TypesConversion.AreTypesSameTypedefs(destVariable.Type, destType))
			{
				throw new CodeGenException("Internal error, bad destination variable type.");
			}

			// If any argument may be nil, the main block marks the destination non-nil and
			// constructs the inner value, and the nil block assigns nil. Otherwise the destination
			// is marked non-nil unconditionally.
			if (modifiersDuplicatesProcessingArgs.Count > 0)
			{
				var nillableCheckNode = new NillableProcessingNode(modifiersDuplicatesProcessingArgs.Select(i => args[i]).ToArray(), parent);
				parent.AppendNode(nillableCheckNode);

				nillableCheckNode.MainBlock.AppendNode(new NillableAssignNonNilNode(destVariable, nillableCheckNode.MainBlock));
				nillableCheckNode.NilBlock.AppendNode(new VariableAssignmentNode(LiteralConstData.Nil, destVariable, nillableCheckNode.NilBlock));

				var destNillableBasicVariable = new NillableVariableGet(destVariable, nillableCheckNode.MainBlock);

				CreateConstructor(state, destType.GetBasicType(), destNillableBasicVariable, modifiedArgs, nillableCheckNode.MainBlock);
			}
			else
			{
				parent.AppendNode(new NillableAssignNonNilNode(destVariable, parent));
				var destNillableBasicVariable = new NillableVariableGet(destVariable, parent);
				
				CreateConstructor(state, destType.GetBasicType(), destNillableBasicVariable, modifiedArgs, parent);
			}

			return destVariable;
		}

		public override IEnumerable<CodeNode> Children
		{
			get
			{
				yield return body;
			}
		}

		public override void Emit(CodeBuilder code)
		{
			if (Settings.EmitDebugComments)
			{
				code.AppendStructuringPause();
				code.AppendCommentLines("Expanded input structure construction");

				for (int i = 0; i < this.desc.Fields.Length; ++i)
				{
					var field = this.desc.Fields[i];
                    // Each field line shows source type, port type and field type in that order.
                    code.AppendCommentLines(string.Format("\t{0}: {1} -> {2} -> {3}", field.FieldName, field.SourceType, field.Type, field.FieldType));
				}

				code.AppendCommentLines(string.Format("\tOutput: {0}", this.desc.OutputType));
			}

			this.body.Emit(code);
		}

		NodesCollection body;
		FilterInstance instance;
		InputStructureConstructItem desc;
	}
}
