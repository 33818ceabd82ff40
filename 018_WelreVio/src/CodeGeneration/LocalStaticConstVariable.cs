using System;
using Amr;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Variable for static data inited in global initialization function using static data as a copy source.
	/// </summary>
	internal class LocalStaticConstVariable : GlobalVariableBase
	{
		/// <param name="data">The data configuration the variable is created for.</param>
		/// <param name="name">An optional name of the variable. If not given, a name is generated accorgind to the content.</param>
		/// <param name="kind">The kind of module variable.</param>
		/// <param name="parentStruct">The parent variables container.</param>
		/// <param name="parentScope">The parent scope node object.</param>
		/// <param name="isPublic">Specifies visibility of the variable name. Public (extern) parameters are visible in all files of the module project.</param>
		public LocalStaticConstVariable(Data data, string name, GlobalVariableKind kind, bool isPublic, ConstsContainer parentStruct, StructureNode parentScope)
			: base(PinDataType.FromAmr(data.Type), name, kind, isPublic, parentStruct, parentScope)
		{
			this.data = data;

			// Only complex registers whose init emits std::move on a temporary need the <utility>
			// header.
			if (kind == GlobalVariableKind.ComplexRegister &&
					data != null &&
					!data.IsNil &&
					!ConstGenerator.CanEmitLiteralConstFor(data.Type) &&
					!ConstGenerator.IsDefaultEmptyData(data))
			{
				parentStruct.Parent.AddIncludeHeder("<utility>", false);
			}
		}

		/// <value>Returns the data that is stored in the variable.</value>
		public Data Data
		{
			get { return data; }
		}

		/// <inheritdoc />
		public override bool IsEqualTo(Data data)
		{
			// Needs both a full type match and equal data; the type check guards typedef variants
			// whose values compare equal.
			PinDataType dataType = PinDataType.FromAmr(data.Type);
			return Type.Equals(dataType, PinDataType.TypeEquality.FullTypeEquality) && this.data.Equals(data);
		}

		/// <inheritdoc />
		public override bool RequiresInitFunction
		{
			get { return true; }
		}

		/// <inheritdoc />
		public override void EmitVariableInit(CodeBuilder code, NameScope nameScope)
		{
			switch( Kind )
			{
			case GlobalVariableKind.ConstData:
			case GlobalVariableKind.GlobalParameter:
				// emit static initialization code
				ConstGenerator.EmitConstVariableInit( Name, data, code );
				break;
			case GlobalVariableKind.SimpleRegister:
				// emit simple atomic initialization
				code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", Name, ConstGenerator.EmitLiteralConst( data ) );
				break;
			case GlobalVariableKind.ComplexRegister:
				// emit complex atomic by value initialization
				EmitComplexRegisterInit( code, nameScope );
				break;
			default:
				throw new CodeGenException( string.Format( "Unable to generate variable initialization of kind \"{0}\" for variable \"{1}\".", Kind, Name ) );
			}
		}

		private void EmitComplexRegisterInit( CodeBuilder code, NameScope nameScope )
		{
			// Nil data leaves the register in its default-constructed state.
			if( data == null || data.IsNil )
			{
				// nothing to do
				return;
			}

			// emit literal construction from value
			if( ConstGenerator.CanEmitLiteralConstFor( data.Type ) )
			{
				code.AppendCodeLine( CodeClass.Normal, "{0}.SetValue({1});", Name, ConstGenerator.EmitLiteralConst( data ) );
				return;
			}

			// different handling required
			{
				// empty tuples are omited since the module register container is default created that way
				if( !ConstGenerator.IsDefaultEmptyData( data ) )
				{
				// emit a temporary local variable
				string tmpName = string.Format( "tmp_{0}{1}", char.ToLower( Name[0] ), Name.Substring( 1 ) );
				tmpName = nameScope.GenerateUniqueName( tmpName, false );
				nameScope.ReserveName( tmpName );
				code.AppendCodeLine( CodeClass.Normal, "{0} {1};", TypesTranslator.GetCppTypeName( Type ), tmpName );
				ConstGenerator.EmitConstVariableInit( tmpName, data, code );
				// The temporary is moved into the container so large data is not copied.
				code.AppendCodeLine( CodeClass.Normal, "{0}.SetValue(std::move({1}));", Name, tmpName );
				}
			}
		}

		private Data data;
	}
}
