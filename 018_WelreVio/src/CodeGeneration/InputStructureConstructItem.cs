/*
 * Describes a repository item that builds one structure value from one input per structure field.
 * FromExpandedInput creates an Input for each field of the base port's structure, wrapping each
 * field type in the same conditional, optional and array layers as the base port. It then records
 * each field's source type, taken from a connection or a constant. ProcessTypes requires every
 * field to have exactly one source, then simplifies types. It strips a shared nillable layer, then
 * one array layer, then nillable again, and lets each input adopt its source type where no
 * conversion is needed. Only after this does the single output exist.
 */
using System;
using System.Collections.Generic;
using WelreVio;
using WelreVio.Program;
using WelreVio.Repository;
using Amr;

namespace WelreVio.CodeGeneration
{
	internal sealed class InputStructureConstructItem : DummyRepoItem
	{
		/// <summary>
		/// One field port; keeps the field's own type, the port type (which simplification may
		/// narrow), the source type and whether the source is a connection.
		/// </summary>
		internal class Input : DummyRepoItem.DummyRepoInput
		{
			public Input(string fieldName, PinDataType fieldDataType, PinDataType portDataType)
			{
				this.fieldName = fieldName;
				// The port name is the field name with an "in" prefix, so field "Width" gives port
				// "inWidth".
				this.portName = "in" + fieldName;
				this.fieldType = fieldDataType;
				this.inputType = portDataType;
				this.sourceType = null;
				this.isConnected = false;
			}

			public void SetSourceType(PinDataType sourceType, bool isConnected)
			{
				this.sourceType = sourceType;
				this.isConnected = isConnected;
			}

			/// <summary>
			/// For a connected input whose source type differs from the port type, tries to make
			/// the port type equal to the source type so that no conversion is needed; any failed
			/// check leaves the port type unchanged.
			/// </summary>
			public void DropConversion(PinDataType structType, ConnectionAnalayser connectionAnalyser)
			{
				if (!this.isConnected)
				{
					return;
				}

				PinDataType srcType = this.sourceType.GetNonRangedType();
				PinDataType dstType = this.inputType.GetNonRangedType();

				if (srcType == dstType)
				{
					return;
				}

				var connectionMode = connectionAnalyser.GetConnectionMode(srcType, dstType);
				if (!connectionMode.IsValid)
				{
					return;
				}
				
				if (connectionMode.IsSingleton)
				{
					return;
				}

				// A conditional or optional connection mode compares the source's underlying type;
				// an array mode compares the item type, unwrapped again if the items are
				// conditional or optional.
				if (connectionMode.IsConditionalOrOptional)
				{
					srcType = srcType.GetBasicType();
				}

				if (connectionMode.IsAnyArray)
				{
					srcType = srcType.GetArrayItemType();
					if (connectionMode.IsArrayWithConditionals || connectionMode.IsArrayWithOptionals)
					{
						srcType = srcType.GetBasicType();
					}
				}

				if (srcType == dstType)
				{
					return;
				}

				// Different array ranks mean the source cannot stand in for the port type.
				if (srcType.ArrayRank != dstType.ArrayRank)
				{
					return;
				}

				// Kept before the layer peeling below, so the port type adopted at the end is the
				// whole unwrapped source type, not its inner layer.
				PinDataType sourceReference = srcType;

				// Peels nillable and array layers from source, port and structure type in step,
				// stopping at the first non-array structure layer, or at a nillable layer when the
				// field itself is nillable outside any array.
				while (true)
				{
					if (structType.IsNillable)
					{
						if (!dstType.IsNillable)
						{
							return;
						}

						if (srcType.IsNillable && srcType.NillabilityModifier != dstType.NillabilityModifier)
						{
							return;
						}

						if (!structType.IsArray && this.fieldType.IsNillable)
						{
							break;
						}

						srcType = srcType.GetBasicType();
						dstType = dstType.GetBasicType();
						structType = structType.GetBasicType();
					}

					if (!structType.IsArray)
					{
						break;
					}

					if (!srcType.IsArray || !dstType.IsArray || dstType.IsNillable)
					{
						return;
					}

					srcType = srcType.GetArrayItemType();
					dstType = dstType.GetArrayItemType();
					structType = structType.GetArrayItemType();
				}

				// After peeling, the field must still accept the port's inner type, or the
				// conversion is kept.
				if (!TypesConversion.VerifyTypeAssignment(this.fieldType, dstType))
				{
					return;
				}

				// A non-nillable source can feed a nillable port, so the comparison uses the
				// port's basic type.
				if (dstType.IsNillable && !srcType.IsNillable)
				{
					dstType = dstType.GetBasicType();
				}

				if (srcType != dstType && !TypesConversion.CanStaticCastTypes(srcType, dstType))
				{
					return;
				}

				this.inputType = sourceReference;
			}

			/// <summary>
			/// True when the port has more array layers than the field, or a different nillability
			/// modifier, meaning its outer nillable layer came from the base port rather than from
			/// the field.
			/// </summary>
			bool CanRemoveNilModifier()
			{
				if (this.inputType.ArrayRank > this.fieldType.ArrayRank)
					return true;
				if (this.inputType.NillabilityModifier != this.fieldType.NillabilityModifier)
					return true;
				return false;
			}

			/// <summary>
			/// The structure-level nillable layer may be removed for this input if it is connected,
			/// its source is not nillable, or the source's rank and modifier match the field's own;
			/// &amp;&amp; binds tighter than || here.
			/// </summary>
			public bool CanDropCondition()
			{
				return this.isConnected || !this.sourceType.IsNillable ||
					this.fieldType.ArrayRank == this.sourceType.ArrayRank &&
					this.fieldType.NillabilityModifier == this.sourceType.NillabilityModifier;
			}

			public void DropCondition()
			{
				// Only a nillable layer added by wrapping is removed; a field that is nillable by
				// itself keeps its type.
				if (CanRemoveNilModifier())
				{
					this.inputType = this.inputType.GetBasicType();
					this.sourceType = this.sourceType.GetBasicType();
				}
			}

			/// <summary>
			/// An array layer can be dropped only for a connected, non-nillable input whose port
			/// has more array layers than the field and the same rank as its source, and whose
			/// connection mode is valid and uses no array or singleton handling.
			/// </summary>
			public bool CanDropArray(ConnectionAnalayser connectionAnalyser)
			{
				if (!this.isConnected)
				{
					return false;
				}

				if (this.inputType.IsNillable)
				{
					return false;
				}

				if (this.inputType.ArrayRank <= this.fieldType.ArrayRank)
				{
					return false;
				}

				if (this.inputType.ArrayRank != this.sourceType.ArrayRank)
				{
					return false;
				}

				var connectionMode = connectionAnalyser.GetConnectionMode(this.sourceType, this.inputType);

				if (!connectionMode.IsValid || connectionMode.IsAnyArray || connectionMode.IsSingleton)
				{
					return false;
				}

				return true;
			}

			public void DropArray()
			{
				this.inputType = this.inputType.GetArrayItemType();
				this.sourceType = this.sourceType.GetArrayItemType();
			}

			/// <summary>
			/// Used to detect a missing source in ProcessTypes and a duplicate one in
			/// SetSourceType.
			/// </summary>
			public bool IsSourceSet
			{
                get { return this.sourceType != null; }
			}

			public string FieldName
			{
				get { return this.fieldName; }
			}

			public override string Name
			{
				get { return this.portName; }
			}

			public PinDataType SourceType
			{
				get { return this.sourceType; }
			}

			public override PinDataType Type
			{
				get { return this.inputType; }
			}

			public PinDataType FieldType
			{
				get { return this.fieldType; }
			}

			string fieldName;
			string portName;
			PinDataType fieldType;
			PinDataType inputType;

			PinDataType sourceType;
			bool isConnected;
		}

		private class Output : DummyRepoItem.DummyRepoOutput
		{
			public Output(PinDataType type)
			{
				this.type = type;
			}

			public override string Name
			{
				get { return "outStructure"; }
			}

			public override PinDataType Type
			{
				get { return this.type; }
			}

			PinDataType type;
		}

		/// <summary>
		/// Only structure core types are accepted. Input i is built from field i, so Inputs and
		/// Fields follow the structure's field order, the order in which constructor arguments are
		/// later emitted.
		/// </summary>
		private InputStructureConstructItem(PinDataType basePortType)
		{
			var basicType = basePortType.GetCoreType().ToAmrType();

			if (basicType.GetRootType().Kind != TypeKind.Struct)
			{
				throw new CodeGenException("Base type of expanded structure port is not a structure.");
			}

			this.outputType = basePortType;

			var structType = basicType.GetRootType().asStructType();

			this.inputs = new Input[structType.FieldCount];

			for (int i = 0; i < structType.FieldCount; ++i)
			{
				var fieldName = structType.GetFieldName(i);
				var fieldType = PinDataType.FromAmr(structType.GetFieldType(i));
				var portDataType = GetFieldPortType(basePortType, fieldType);
				this.inputs[i] = new Input(fieldName, fieldType, portDataType);
			}
		}

		/// <summary>
		/// The base input must exist and be unconnected. Connected property inputs supply their
		/// source port's type; unconnected ones supply the type of their default data.
		/// </summary>
		public static InputStructureConstructItem FromExpandedInput(InputPort baseInput, IEnumerable<AmrTypedInput> propertyInputs)
		{
			if (baseInput == null || baseInput.IsConnected)
			{
				throw new ArgumentException("Invalid base expanded input for input structure construct item.");
			}
			
			var result = new InputStructureConstructItem(baseInput.DataType);

			foreach (var input in propertyInputs)
			{
				if (input.IsConnected)
				{
					result.SetSource(input.Property.ToString(), input.Connection);
				}
				else
				{
					result.SetSource(input.Property.ToString(), input.DefaultData);
				}
			}

			result.ProcessTypes(baseInput.ParentProgram);

			return result;
		}

		/// <summary>
		/// Copies the structure type's wrapping, outermost layer first, onto the field type. For an
		/// optional array of a structure and an integer field, the result is an optional array of
		/// integer. Nesting conditional and optional layers throws.
		/// </summary>
		PinDataType GetFieldPortType(PinDataType structType, PinDataType fieldType)
		{
			if (structType.IsConditional)
			{
				var types = GetFieldPortType(structType.GetBasicType(), fieldType);
				if (types.IsOptional)
				{
					throw new CodeGenException("Unable to expand input port structure. Conditional and optional types collision.");
				}

				return types.MakeConditionalType();
			}
			if (structType.IsOptional)
			{
				var types = GetFieldPortType(structType.GetBasicType(), fieldType);
				if (types.IsConditional)
				{
					throw new CodeGenException("Unable to expand input port structure. Optional and conditional types collision.");
				}

				return types.MakeOptionalType();
			}
			if (structType.IsArray)
			{
				return GetFieldPortType(structType.GetArrayItemType(), fieldType).MakeArrayType();
			}
			
			return fieldType;
		}

		/// <summary>
		/// Linear search by field name; an unknown name throws rather than returning null.
		/// </summary>
		public Input FindInput(string name)
		{
			for (int i = 0; i < this.inputs.Length; ++i)
			{
                if (this.inputs[i].FieldName == name)
				{
					return this.inputs[i];
				}
			}

			throw new CodeGenException(string.Format("No field \"{0}\" exists in expanded port structure of type \"{1}\".", name, this.outputType.GetCoreTypeName()));
		}

		void SetSourceType(string fieldName, PinDataType type, bool isConnected)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			var input = FindInput(fieldName);

			// A second source for the same property throws.
			if (input.IsSourceSet)
			{
				throw new CodeGenException(string.Format("Inconsistent expanded input structure for input. Property \"{0}\" is defined more than once.", fieldName));
			}

            input.SetSourceType(type, isConnected);
		}

		public void SetSource(string fieldName, Connection source)
		{
			if (source == null)
			{
				throw new ArgumentNullException("source");
			}

            SetSourceType(fieldName, source.SourcePort.DataType, true);
		}

		public void SetSource(string fieldName, Data constData)
		{
			if (constData == null)
			{
				throw new ArgumentNullException("constData");
			}

			// For a constant that is not nil, GetBasicType is applied to its type; a nil constant
			// keeps the type read from the data.
			var type = PinDataType.FromAmr(constData.Type);
			if (!constData.IsNil)
			{
				type = type.GetBasicType();
			}

            SetSourceType(fieldName, type, false);
		}

		public void ProcessTypes(ProgramModel model)
		{
            foreach (var input in this.inputs)
			{
				if (!input.IsSourceSet)
				{
					throw new CodeGenException(string.Format("Inconsistent expanded input structure. Input for property \"{0}\" is missing.", input.FieldName));
				}
			}

			// DropArray refuses a nillable output, so the nillable layer goes first; dropping an
			// array layer may expose another nillable layer, hence the second DropCondition.
			DropCondition();
			if (DropArray(model.ConnectionAnalyser))
			{
				DropCondition();
			}
            // Runs after simplification, so each input compares against the final output type.
            foreach (var input in this.inputs)
			{
				input.DropConversion(this.outputType, model.ConnectionAnalyser);
			}

			// Outputs is only filled here, so it is null until ProcessTypes has run.
			this.outputs = new Output[1];
            this.outputs[0] = new Output(this.outputType);
		}

		/// <summary>
		/// All or nothing: the output's nillable layer is removed only if every input allows it,
		/// and then every input is adjusted.
		/// </summary>
		void DropCondition()
		{
            if (!this.outputType.IsNillable)
			{
				return;
			}

            foreach (var input in this.inputs)
			{
				if (!input.CanDropCondition())
				{
					return;
				}
			}

            this.outputType = this.outputType.GetBasicType();

            foreach (var input in this.inputs)
			{
				input.DropCondition();
			}
		}

		/// <summary>
		/// Likewise all or nothing for one array layer of a non-nillable output; returns whether
		/// the layer was dropped.
		/// </summary>
		bool DropArray(ConnectionAnalayser connectionAnalyser)
		{
			if (!this.outputType.IsArray || this.outputType.IsNillable)
			{
				return false;
			}

            foreach (var input in this.inputs)
			{
				if (!input.CanDropArray(connectionAnalyser))
				{
					return false;
				}
			}

            this.outputType = this.outputType.GetArrayItemType();

            foreach (var input in this.inputs)
			{
				input.DropArray();
			}
            
			return true;
		}

		public Input[] Fields
		{
			get { return this.inputs; }
		}

		public PinDataType OutputType
		{
			get { return this.outputType; }
		}

		public override IList<IRepoInput> Inputs
		{
			get { return this.inputs; }
		}

		public override IList<IRepoOutput> Outputs
		{
			get { return this.outputs; }
		}

		public override string Name
		{
			get { return "StructureConstruction"; }
		}

		public override CodeNode GenerateInstance(FilterInstance instance, StructureNode parent)
		{
			return new InputStructureConstructorNode(instance, parent);
		}

		Input[] inputs;
		Output[] outputs;
		PinDataType outputType;
	}
}
