/*
 * Generates C++ for one formula-block instance by driving CodeGenerationContext, which returns
 * code text in which variables appear as tags of the form "@name#". ProcessConnections has to run
 * first: it decides which outputs and inputs are kept, binds each to an expression in the
 * connections state, registers them and the used global parameters with the context under unique
 * tags, and stores the resulting text and the item arrays in fields. ProcessNames then names the
 * context's helper variables. Emit checks those fields, replaces every tag with the emitted
 * expression of its variable, writes the code, and finishes by updating previous-value variables,
 * copying intermediates to destinations and emitting property reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Amr;
using WelreVio.Expressions;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	internal class ExpressionsInstanceNode : CodeNode
	{

		/// <summary>
		/// The value already contains the quotes, so it is handed over as a complete quoted include
		/// name.
		/// </summary>
		public const string RuntimeHeaderName = @"""ExpressionsRuntime/ExpressionsRuntime.h""";
		/// <summary>
		/// Tag that stands for the first-iteration flag variable in the generated text; it is
		/// replaced only when some output needs a previous value.
		/// </summary>
		const string PrevFlagVariableId = "@prev_flag#";

		readonly FilterInstance instance;
		/// <summary>
		/// The item arrays are null until ProcessConnections completes; Validate rejects emitting
		/// before that.
		/// </summary>
		InputItem[] inputs;
		GlobalItem[] globals;
		OutputItem[] outputs;
		bool hasPrevVariables;
		/// <summary>
		/// Program variable "IsFirstIter" that starts as true and is set to false after every run
		/// of the emitted formula code.
		/// </summary>
		ProgramStateVariable prevFlagVariable;
		/// <summary>
		/// Created on demand through PrecedingCode; holds declarations and reads that must be
		/// emitted before the formula text.
		/// </summary>
		NodesCollection precedingCode;
		CodeNode propertiesRead;
		/// <summary>
		/// Stays null when the context reports no helper variables; names are filled in by
		/// ProcessNames.
		/// </summary>
		HelperVariableItem[] helperVariables;

		/// <summary>
		/// Generated code with unresolved tags, with trailing whitespace trimmed so that Emit can
		/// test its last character.
		/// </summary>
		string expressionsText;

		public ExpressionsInstanceNode( FilterInstance instance, CodeNode parent )
			: base( parent )
		{
			if ( instance == null ) throw new ArgumentNullException( "instance" );
			if ( !( instance.FilterType is ExpressionRepoItem ) )
				throw new InvalidOperationException( "Filter instance specified for expressions generation is not an expressions filter." );

			this.instance = instance;
		}

		/// <summary>
		/// Yields only the parts that were actually created, with preceding code before property
		/// reads.
		/// </summary>
		public override IEnumerable<CodeNode> Children
		{
			get
			{
				if ( precedingCode != null ) yield return precedingCode;
				if ( propertiesRead != null ) yield return propertiesRead;
			}
		}

		/// <summary>
		/// Scalar root kinds that can appear as a literal inside a formula; for any other constant,
		/// ProcessConnections declares a helper variable instead.
		/// </summary>
		static bool IsConstUsableInExpression( PinDataType constType )
		{
			var type = constType.ToAmrType().GetRootType();
			switch ( type.Kind )
			{
			case TypeKind.Bool:
			case TypeKind.Int32:
			case TypeKind.Real:
			case TypeKind.Double:
			case TypeKind.Enum:
				return true;
			default:
				return false;
			}
		}
		/// <summary>
		/// Recursive check of whether a default value can be passed to the context as serialized
		/// constant data. A nil conditional or optional always qualifies, and a non-nil one
		/// qualifies when its inner value does. A struct needs the RawData setting, a literal form
		/// and every field qualifying, while arrays and other kinds return false.
		/// </summary>
		static bool IsConstUsableInInput( Data value )
		{
			switch ( value.TypeKind )
			{
			case TypeKind.Void:
			case TypeKind.Bool:
			case TypeKind.Int32:
			case TypeKind.Int64:
			case TypeKind.Real:
			case TypeKind.Double:
			case TypeKind.String:
			case TypeKind.Enum:
				return true;
			case TypeKind.Conditional:
				return value.IsNil || IsConstUsableInInput( value.asConditional().Value );
			case TypeKind.Optional:
				return value.IsNil || IsConstUsableInInput( value.asOptional().Value );
			case TypeKind.Struct:
				{
					var type = value.Type;
					if ( !type.GetSetting( TypeSettings.RawData ) || !ConstGenerator.CanEmitLiteralConstFor( type ) )
						return false;
					var data = value.asStruct();
					for ( int i = 0; i < data.FieldCount; ++i )
						if ( !IsConstUsableInInput( data[i] ) )
							return false;
					return true;
				}
			default:
				return false;
			}
		}

		/// <summary>
		/// Only Real outputs need a separate intermediate, because GetUnwrappedType gives them a
		/// Double one.
		/// </summary>
		static bool OutputTypeRequiresIntermediate( PinDataType type )
		{
			var amrType = type.GetBasicType().ToAmrType().GetRootType();
			switch ( amrType.Kind )
			{
			case TypeKind.Real:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// A nillable type is unwrapped, converted recursively and made conditional again, so a
		/// nillable Real becomes a conditional Double; arrays are returned unchanged and a plain
		/// Real becomes Double.
		/// </summary>
		static PinDataType GetUnwrappedType( PinDataType type )
		{
			if ( type.IsNillable )
				return GetUnwrappedType( type.GetBasicType() ).MakeConditionalType();
			if ( type.IsArray )
				return type;
			var amrType = type.ToAmrType().GetRootType();
			if ( amrType.Kind == TypeKind.Real )
				return new PinDataType( "Double" );

			return type;
		}

		/// <summary>
		/// Scans the variable use points of every output formula of the filter type, including the
		/// output's own, so a true result means some formula reads the name.
		/// </summary>
		bool IsUsingVariable( string name )
		{
			foreach ( ExpressionOutput output in ( (ExpressionRepoItem)(object)instance.FilterType ).Outputs )
				foreach ( var usePoint in output.VerificationResults.VariableUsePoints )
					if ( usePoint.Name == name )
						return true;
			return false;
		}

		public override void ProcessConnections( ConnectionsState state )
		{
			// Registers the runtime header before anything else, so the include is present even
			// when processing later throws.
			GetModuleScope().AddIncludeHeder( RuntimeHeaderName, false );

			var optimizationEnabled = Settings.EnableExpressionsOptimization;
			// A single counter numbers outputs, inputs and globals, which keeps every tag
			// distinct: two kept outputs, one input and one global give @var_prev1#, @var_prev2#,
			// @var3# and @var_global4#.
			int idCounter = 1;
			try
			{
				using ( var generationContext = new CodeGenerationContext() )
				{
					generationContext.EnablePostprocessing( optimizationEnabled );
					generationContext.SetPrevFlagId( PrevFlagVariableId );

					// Iterate over instance outputs, process them, create intermediate and destination variables and pass to generation context processing
					var processedOutputs = new List<OutputItem>();
					var globalsUsed = new HashSet<string>();
					// May be null; each use below is guarded.
					var outputsPropertyCreator = InstancePropertyOutputCreator.TryCreate( instance );
					foreach ( FilterInstanceOutput output in instance.Outputs )
					{
						// In-place processing is rejected for outputs here and for inputs below.
						if ( state.InplaceMap.FindInplaceSibling( output ) != null )
							throw new InplaceProcessingException( output );
						// Virtual outputs get no tag and no variables at all.
						if ( output.IsVirtual )
							continue;
						var exprOutput = output.OutputType as ExpressionOutput;
						if ( exprOutput == null )
							throw new CodeGenException( string.Format( "Unsupported output type in expressions filter instance for port \"{0}\".", output.FullLocationDescription ) );

						var connected = output.IsConnected || ( outputsPropertyCreator != null && outputsPropertyCreator.RequiresDataSource( output ) );
						bool alwaysPostprocess = IsUsingVariable( exprOutput.AliasOrName );
						// An output is dropped only when optimization is on, nothing consumes it
						// and no formula reads it; with optimization off every non-virtual
						// expression output is computed.
						if ( !connected && !alwaysPostprocess && optimizationEnabled )
							continue;

						// The previous-value tag is reserved for every kept output, even though a
						// previous-value variable is created later only when the context asks for
						// one.
						var item = new OutputItem { Output = output, PrevVarId = string.Format( "@var_prev{0}#", idCounter++ ) };

						// When connected, the destination itself serves as the intermediate, so
						// the formula writes straight into it and nothing has to be copied
						// afterwards.
						if ( connected )
						{
							var dest = state.TryGetOutputAssignment( output );
							if ( dest == null )
								// Create helper variable that will be the one that calculations will write result to without any need for postprocessing
								dest = state.CreateHelperVariable( exprOutput.Type, this );
							dest.AddConsumer( this );
							foreach ( var connection in output.Connections )
								state.AddConnection( connection, dest );

							if ( outputsPropertyCreator != null )
								outputsPropertyCreator.SetDataSource( output, dest );

							item.DestinationVariable = dest;
							item.IntermediateVariable = dest;
						}

						// Create intermediate variable that will be used in formula
						if ( item.IntermediateVariable == null || ( alwaysPostprocess && OutputTypeRequiresIntermediate( exprOutput.Type ) ) )
						{
							item.IntermediateVariable = state.CreateHelperVariable( GetUnwrappedType( exprOutput.Type ), this );
							item.IntermediateVariable.AddConsumer( this );
							item.HasInternalIntermediate = true;
						}

						processedOutputs.Add( item );
						generationContext.AddOutput( exprOutput.AliasOrName, item.PrevVarId, exprOutput.Type.GetTypeName(), item.HasInternalIntermediate );

						// Only globals used by kept outputs are collected; the set removes names
						// used by several formulas.
						foreach ( var up in exprOutput.VerificationResults.GlobalUsePoints )
							globalsUsed.Add( up.Name );
					}

					// Iterate over instance inputs and register them in generator
					var inputItems = new List<InputItem>();
					foreach ( FilterInstanceInput input in instance.Inputs )
					{
						if ( state.InplaceMap.FindInplaceSibling( input ) != null )
							throw new InplaceProcessingException( input );

						var exprInput = input.InputType as ExpressionInput;
						if ( exprInput == null )
							throw new CodeGenException( string.Format( "Unsupported input type in expressions filter instance for port \"{0}\".", input.FullLocationDescription ) );

						// Check if this input is still used after calcs in other outputs are eliminated
						bool skip = true;
						foreach ( var p in processedOutputs )
						{
							if ( ( (ExpressionOutput)p.Output.OutputType ).VerificationResults.VariableUsePoints.Any( up => up.Name == exprInput.AliasOrName ) )
							{
								skip = false;
								break;
							}
						}
						if ( skip )
							continue;

						// If input is not connected we might directly use the value of input chosen in data context (it might be a const)
						if ( optimizationEnabled && !input.IsConnected && IsConstUsableInInput( input.DefaultData ) )
						{
							Amr.Data data = exprInput.Type.ToAmrType().NewData();
							data.AssignFrom( input.DefaultData );
							var serializedData = DataHelper.SerializeAmr( data );
							generationContext.AddConstInput( exprInput.AliasOrName, exprInput.Type.GetTypeName(), serializedData );
							continue;
						}

						Expression inputExpression;
						if ( input.IsConnected )
						{
							// A connected input takes the connection's expression, registers this
							// node as its consumer, and may be wrapped in a type conversion for
							// the input.
							inputExpression = state.FinishConnection( input.Connection );
							inputExpression.AddConsumer( this );
							inputExpression = TypesConversion.ConvertVariableForInput( inputExpression, input );
						}
						else
						{
							// Emit default data as plain literal const or as a new variable definition
							var constDef = state.CreateConst( input.DefaultData, input.ExternalValue );
							if ( constDef is VariableBase || IsConstUsableInExpression( constDef.Type ) )
								inputExpression = constDef;
							else
							{
								inputExpression = state.CreateHelperVariable( exprInput.Type, this );
								PrecedingCode.AppendNode( new VariableDeclarationAssignmentNode( constDef, inputExpression, PrecedingCode ) );
							}
							inputExpression.AddConsumer( this );
						}

						// Some special cases of types are assignable in expressions, must check them
						if ( !TypesConversion.VerifyTypeAssignment( exprInput.Type, inputExpression.Type ) )
							throw new CodeGenException( "Type error. Unable to use variable of type \"" + inputExpression.Type.GetTypeName() + "\" for expression input \"" + exprInput.Name + "\" of type\"" + exprInput.Type.GetTypeName() + "\"." );

						var item = new InputItem { Id = string.Format( "@var{0}#", idCounter++ ), Input = input, SourceVariable = inputExpression };
						// We need to tell expressions generator if we are doing any conversion so it may use intermediate var if needed (for nillable/non-nillable assignments and const references for strings/arrays)
						CodeGenerationVariableFlags flags = 0;
						if ( !TypesConversion.AreTypesSameTypedefs( inputExpression.Type, exprInput.Type ) )
							flags |= CodeGenerationVariableFlags.TypeConversion;
						// Const references require intermediate variables too when constness is removed - const strings and arrays
						if ( inputExpression is FunctionArgument && !inputExpression.IsAssignable && TypesTranslator.IsUsingNonStrictRefType( inputExpression.Type ) )
							flags |= CodeGenerationVariableFlags.ReadOnlyRef;

						generationContext.AddInput( exprInput.AliasOrName, item.Id, exprInput.Type.GetTypeName(), flags );
						inputItems.Add( item );
					}

					// Sized by the number of distinct global names, so a global used by several
					// outputs is read only once.
					globals = new GlobalItem[ globalsUsed.Count ];
					int gcounter = 0;
					foreach ( string name in globalsUsed )
					{
						var inst = GetModuleScope().Module.ParentProgram.FindGlobalParameter( name );
						if ( inst == null )
							throw new CodeGenException( string.Format( "Unable to find global parameter \"{0}\" used in formula block.", name ) );
						var globalVar = GlobalParameter.GetParameter( GetModuleScope(), inst );
						Expression source;
						// A GlobalParameter is read directly, a SimpleRegister is copied into a
						// helper variable in the preceding code, and a ComplexRegister is locked
						// by a node in the preceding code and read through its dereference; any
						// other kind throws.
						if ( globalVar.Kind == GlobalVariableKind.GlobalParameter )
							source = globalVar.AccessExpression;
						else if ( globalVar.Kind == GlobalVariableKind.SimpleRegister )
						{
							source = state.CreateHelperVariable( globalVar.BaseParameter.DataType, this );
							PrecedingCode.AppendNode( new VariableAssignmentNode( globalVar.AccessExpression, source, PrecedingCode ) );
						}
						else if ( globalVar.Kind == GlobalVariableKind.ComplexRegister )
						{
							var glock = new GlobalParameterRefLockNode( globalVar, PrecedingCode );
							PrecedingCode.AppendNode( glock );
							source = new GlobalParameterDerefExpression( glock );
						}
						else
						{
							throw new CodeGenException( string.Format( "Unable to generate global parameter read in the formula block for parameter \"{0}\".", name ) );
						}

						var item = new GlobalItem { Id = string.Format( "@var_global{0}#", idCounter++ ), SourceVariable = source };
						globals[ gcounter++ ] = item;
						generationContext.AddGlobal( inst.Name, item.Id, inst.DataType.GetTypeName() );
					}

					// Formulas are generated in output order, and a failure is rethrown with the
					// output name so the message points at the formula.
					foreach ( var poput in processedOutputs )
					{
						ExpressionOutput exprOutput = poput.Output.OutputType as ExpressionOutput;
						try
						{
							poput.Id = generationContext.ProcessNextOutput( exprOutput.AliasOrName, exprOutput.Formula, poput.HasInternalIntermediate );
						}
						catch ( Exception ex )
						{
							throw new CodeGenException( string.Format( "Formula of output \"{0}\": {1}", exprOutput.Name, ex.Message ), ex );
						}
					}

					hasPrevVariables = false;
					foreach ( var item in processedOutputs )
					{
						// Whether an output needs its previous value is known only after all
						// formulas are processed, which is why these variables are created in a
						// separate pass.
						item.RequiresPrevVariable = generationContext.GetOutputRequiresPrevValue( ( (ExpressionOutput)item.Output.OutputType ).AliasOrName );
						if ( item.RequiresPrevVariable )
						{
							hasPrevVariables = true;
							// The previous value has the type the formula actually computes: the
							// internal intermediate's type (Double for a Real output) or the
							// output type itself.
							var varType = item.HasInternalIntermediate ? item.IntermediateVariable.Type : item.Output.OutputType.Type;
							var pvar = state.FunctionState.AddProgramVariable( varType, string.Format( "Previous_{0}", item.Output.OutputType.Name ) );
							var rootKind = varType.ToAmrType().GetRootType().Kind;
							// Only scalar root kinds receive an initial value, which is new
							// default data of that type; other kinds get no default constant.
							if ( rootKind == TypeKind.Bool || rootKind == TypeKind.Int32 || rootKind == TypeKind.Int64 || rootKind == TypeKind.Real || rootKind == TypeKind.Double || rootKind == TypeKind.Enum )
								pvar.SetDefaultConst( new LiteralConstData( varType.ToAmrType().NewData() ) );
							item.PrevVariable = pvar;
						}
					}

					var helpers = generationContext.GetHelperVariables();
					if ( helpers != null )
					{
						helperVariables = new HelperVariableItem[ helpers.Count ];
						for ( int i = 0; i < helpers.Count; ++i )
							helperVariables[i].Id = helpers[i];
					}

					if ( hasPrevVariables )
					{
						prevFlagVariable = state.FunctionState.AddProgramVariable( PinDataType.BoolType, "IsFirstIter" );
						prevFlagVariable.SetDefaultConst( LiteralConstData.True );
					}

					if ( outputsPropertyCreator != null )
						propertiesRead = outputsPropertyCreator.GeneratePropertyReads( state, this );

					inputs = inputItems.ToArray();
					outputs = processedOutputs.ToArray();

					// The text is read while the context is still inside its using block, before
					// it is disposed.
					expressionsText = generationContext.GetCodeText().TrimEnd();
				}
			}
			catch ( Exception ex )
			{
				throw new CodeGenException( ex.Message + string.Format( " (In processing of instance \"{0}\")", instance.FullLocationDescription ), ex );
			}
		}

		/// <summary>
		/// Lazy creation leaves the field null when nothing has to precede the formula, so Children
		/// and Emit skip it.
		/// </summary>
		NodesCollection PrecedingCode
		{
			get
			{
				if ( precedingCode == null )
					precedingCode = new NodesCollection( this );
				return precedingCode;
			}
		}

		public override void ProcessNames( NameScope scope )
		{
			if ( precedingCode != null )
				precedingCode.ProcessNames( scope );
			if ( helperVariables != null )
			{
				for ( int i = 0; i < helperVariables.Length; ++i )
				{
					string prefix = helperVariables[i].Id.StartsWith( "@@idx" ) ? "idx" : "tmp";
					string name = scope.GenerateUniqueName( prefix, true );
					helperVariables[i].Name = name;
					scope.ReserveName( name );
				}
			}
			if ( propertiesRead != null )
				propertiesRead.ProcessNames( scope );
		}

		/// <summary>
		/// Rechecks what ProcessConnections stored: every input has a source of an assignable type,
		/// every output has an intermediate and, when needed, a previous-value variable, and every
		/// destination matches the output type.
		/// </summary>
		void Validate()
		{
			if ( inputs == null || outputs == null )
				throw new CodeGenException( "Unable to emit expressions instance - inputs or outputs are generated." );
			foreach ( var input in inputs )
			{
				if ( input.SourceVariable == null )
					throw new CodeGenException( "Unable to emit expressions instance - not all input arguments are generated." );
				if ( !TypesConversion.VerifyTypeAssignment( input.Input.InputType.Type, input.SourceVariable.Type ) )
					throw new CodeGenException( string.Format( "Type validation error. Unable to use type \"{0}\" as argument {1} for expressions instance {2}.", input.SourceVariable.Type.GetTypeName(), input.Input.Name, instance.FullLocationDescription ) );
			}
			foreach ( var output in outputs )
			{
				if ( output.IntermediateVariable == null )
					throw new CodeGenException( "Unable to emit expressions instance - not all output variables are generated." );
				if ( output.DestinationVariable != null && !TypesConversion.AreTypesSameTypedefs( output.Output.OutputType.Type, output.DestinationVariable.Type ) )
					throw new CodeGenException( string.Format( "Type validation error. Unable to use type \"{0}\" as output argument {1} for expressions instance {2}.", output.DestinationVariable.Type.GetTypeName(), output.Output.Name, instance.FullLocationDescription ) );
				if ( output.RequiresPrevVariable && output.PrevVariable == null )
					throw new CodeGenException( "Unable to emit expressions instance - not all output previous value variables are generated." );
			}
		}

		/// <summary>
		/// Starts at the opening quote and returns the index of the matching closing one, skipping
		/// any character that follows a backslash; for the text "a\"b" starting at 0 it returns 5.
		/// An unterminated literal throws.
		/// </summary>
		static int SkipString( string text, int pos, char endCharacter )
		{
			while ( ( ++pos ) < text.Length )
			{
				if ( text[pos] == '\\' )
					++pos;
				else if ( text[pos] == endCharacter )
					return pos;
			}
			throw new CodeGenException( "Generated expression text string sequence error." );
		}
		string ReplaceVariableTags( string text, IDictionary<string, string> tags )
		{
			var sb = new StringBuilder( text.Length + text.Length / 5 );
			for ( int i = 0; i < text.Length; ++i )
			{
				if ( text[i] == '"' || text[i] == '\'' )
				{
					int oldi = i;
					i = SkipString( text, i, text[i] );
					sb.Append( text, oldi, i - oldi + 1 );
				}
				else if ( text[i] == '@' )
				{
					int oldi = i;
					i = text.IndexOf( '#', i );
					// IndexOf returns -1 when no '#' follows, which is the case caught here.
					if ( i <= oldi )
						throw new CodeGenException( "Generated expression text tag error." );
					string tag = text.Substring( oldi, i - oldi + 1 );
					if ( !Regex.IsMatch( tag, @"\@[_a-zA-Z][_a-zA-Z0-9]*\#" ) )
						throw new CodeGenException( "Generated expression text tag error." );
					string replacement;
					if ( !tags.TryGetValue( tag, out replacement ) )
						throw new CodeGenException( "Generated expression text error, unknown tag." );
					sb.Append( replacement );
				}
				else
				{
					sb.Append( text[i] );
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Wraps an intermediate expression for storing into a destination of the given type:
		/// "tmp1" stored into a Real becomes "static_cast&lt;float&gt;(tmp1)". Optionals and
		/// conditionals of Real use their own wrappers, other optionals are wrapped with the C++
		/// type of the basic type, and everything else is returned unchanged.
		/// </summary>
		static string EmitVariableStore( string arg, PinDataType destType )
		{
			var destKind = destType.ToAmrType().GetRootType().Kind;
			switch ( destKind )
			{
			case TypeKind.Real:
				return string.Format( "static_cast<float>({0})", arg );
			case TypeKind.Optional:
				{
					var basicType = destType.GetBasicType();
					if ( basicType.ToAmrType().GetRootType().Kind == TypeKind.Real )
						return string.Format( "_avfml_opt_st_real({0})", arg );
					else
						return string.Format( "_avfml_st_opt< {0} >({1})", TypesTranslator.GetCppTypeName( basicType ), arg );
				}
			case TypeKind.Conditional:
				{
					var basicType = destType.GetBasicType();
					if ( basicType.ToAmrType().GetRootType().Kind == TypeKind.Real )
						return string.Format( "_avfml_cnd_st_real({0})", arg );
					else
						return arg;
				}
			default:
				return arg;
			}
		}

		public override void Emit( CodeBuilder code )
		{
			try
			{
				Validate();
			}
			catch ( Exception ex )
			{
				throw new CodeGenException( ex.Message + string.Format( " (In processing of instance \"{0}\")", instance.FullLocationDescription ), ex );
			}

			// Debug comments list the formulas, tag assignments, helpers and the raw text with
			// unresolved tags.
			if ( Settings.EmitDebugComments )
			{
				code.AppendStructuringPause();
				code.AppendCommentLines( instance.FullLocationDescription );
				foreach ( var output in outputs )
					code.AppendCommentLines( string.Format( "  #  Formula: {0}", ( (ExpressionOutput)output.Output.OutputType ).Formula ) );
				foreach ( var output in outputs )
				{
					string text = string.Format( "  #   Output: {0} := {1}", output.Output.OutputType.Name, output.Id );
					if ( output.RequiresPrevVariable )
						text += string.Format( ", prev var: {0} := {1}", output.PrevVariable.EmitExpression(), output.PrevVarId );
					if ( output.HasInternalIntermediate )
						text += string.Format( ", internal intermediate: {0} ({1})", output.IntermediateVariable.EmitExpression(), output.IntermediateVariable.Type );
					code.AppendCommentLines( text );
				}
				if ( helperVariables != null )
					foreach ( var helper in helperVariables )
						code.AppendCommentLines( string.Format( "  #   Helper: {0} := {1}", helper.Name, helper.Id ) );
				code.AppendCommentLines( "  Text:" );
				code.AddIndent();
				code.AppendCommentLines( expressionsText );
				code.RemoveIndent();
			}

			if ( !string.IsNullOrEmpty( instance.Comment ) )
			{
				code.AppendStructuringPause();
				code.AppendCommentLines( instance.Comment );
			}

			if ( precedingCode != null )
				precedingCode.Emit( code );

			// Dictionary.Add throws on a repeated key; the tags stay distinct because of the
			// shared counter and the context-supplied IDs.
			var tags = new Dictionary<string, string>();
			foreach ( var input in inputs )
				tags.Add( input.Id, input.SourceVariable.EmitExpression() );
			foreach ( var globalVar in globals )
				tags.Add( globalVar.Id, globalVar.SourceVariable.EmitExpression() );
			foreach ( var output in outputs )
			{
				if ( output.RequiresPrevVariable && output.PrevVariable != null )
					tags.Add( output.PrevVarId, output.PrevVariable.EmitExpression() );
				tags.Add( output.Id, output.IntermediateVariable.EmitExpression() );
			}
			if ( helperVariables != null )
				foreach ( var helper in helperVariables )
					tags.Add( helper.Id, helper.Name );
			if ( hasPrevVariables && prevFlagVariable != null )
				tags.Add( PrevFlagVariableId, prevFlagVariable.EmitExpression() );

			string codeText = ReplaceVariableTags( expressionsText, tags );

			code.AppendCodeBlock( codeText );

			// A formula block that ends with a closing brace is followed by a structuring pause.
			if ( expressionsText.EndsWith( "}" ) )
				code.AppendStructuringPause();

			// Runs after the formula: each required previous-value variable takes the current
			// intermediate and the first-iteration flag becomes false, so the next run sees both.
			if ( hasPrevVariables )
			{
				foreach ( var output in outputs )
					if ( output.RequiresPrevVariable && output.PrevVariable != null )
						code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", output.PrevVariable.EmitExpression(), output.IntermediateVariable.EmitExpression() );
				code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", prevFlagVariable.EmitExpression(), LiteralConstData.False.EmitExpression() );
			}

			// If we are using destination variable assign to it results of formula from intermediate
			foreach ( var output in outputs )
				if ( output.DestinationVariable != null && output.HasInternalIntermediate )
				{
					var expr = EmitVariableStore( output.IntermediateVariable.EmitExpression(), output.Output.OutputType.Type );
					code.AppendCodeLine( CodeClass.Normal, "{0} = {1};", output.DestinationVariable.EmitExpression(), expr );
				}

			// Assign collection properties after everything is done
			if ( propertiesRead != null )
				propertiesRead.Emit( code );
		}

		class InputItem
		{
			public FilterInstanceInput Input;
			public string Id;
			public Expression SourceVariable;
		}

		class GlobalItem
		{
			public string Id;
			public Expression SourceVariable;
		}

		/// <summary>
		/// Id is returned by ProcessNextOutput; DestinationVariable remains null for outputs that
		/// nothing consumes, and IntermediateVariable then holds the result.
		/// </summary>
		class OutputItem
		{
			public FilterInstanceOutput Output;
			public string Id;
			public string PrevVarId;
			public bool RequiresPrevVariable;
			public bool HasInternalIntermediate;

			public Expression DestinationVariable;
			public Expression IntermediateVariable;
			public Expression PrevVariable;
		}

		/// <summary>
		/// A struct, so ProcessConnections and ProcessNames fill elements through the array index;
		/// a foreach copy would not keep the changes.
		/// </summary>
		struct HelperVariableItem
		{
			public string Id;
			public string Name;
		}
	}
}
