/*
 * Parses a filter's code generator info string into a description of the library function to call.
 * The string is a function name, an optional generic token, a ';'-separated argument list and
 * optional modifiers. ParseCodeGenInfo fills the private fields directly; the public constructor
 * sets only name, arguments and type. The Argument structs map filter inputs, outputs, state,
 * cache and name references to call arguments. VerifyWith then checks that mapping against a
 * repository item's inputs and outputs. The two exception classes at the end report malformed info
 * and filters with no info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreVio.Repository;
using System.Text.RegularExpressions;
using System.Globalization;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// This class stores a parsed signature of a library function used for a filter.
	/// </summary>
	class FunctionSignature
	{
		//==========================================================================================
		#region Types

		public enum ArgumentType
		{
			/// <summary>
			/// Parsed from the argument prefixes "in", "out", "optout", "stateout", "io", "state",
			/// "cache" and "nameof" respectively.
			/// </summary>
			Input,
			Output,
			OptionalOutput,
			StateOutput,
			IO,
			State,
			Cache,
			NameOf
		}

		public enum FunctionType
		{
			/// <summary>
			/// Normal unless a "loopgen" or "loopcontroller" modifier is given; at most one of the
			/// two is accepted.
			/// </summary>
			Normal,
			LoopGenerator,
			LoopController
		}

		/// <summary>
		/// Structure descibing argument for a library function.
		/// </summary>
		public struct Argument
		{
			/// <summary>
			/// Only "io" arguments pass a second name; for every other kind secondName equals name.
			/// </summary>
			public Argument( ArgumentType type, string name, string secondName = null )
			{
				this.type = type;
				this.name = name;
				this.secondName = secondName ?? name;
			}

			public ArgumentType Type {
				get {
					return type;
				}
			}
			/// <summary>
			/// IO counts as both input and output, so one "io" argument can cover a filter input
			/// and a filter output at once.
			/// </summary>
			public bool IsInput {
				get {
					return type == ArgumentType.Input || type == ArgumentType.IO;
				}
			}
			public bool IsOutput {
				get {
					switch( type ) {
						case ArgumentType.Output:
						case ArgumentType.OptionalOutput:
						case ArgumentType.StateOutput:
						case ArgumentType.IO:
							return true;
						default:
							return false;
					}
				}
			}
			/// <summary>
			/// Cache is not a state here, so HasState ignores cache arguments.
			/// </summary>
			public bool IsState {
				get {
					return type == ArgumentType.State || type == ArgumentType.StateOutput;
				}
			}
			public string InputName {
				get {
					if( !IsInput ) {
						throw new InvalidOperationException( "Argument type has no input name." );
					}
					return name;
				}
			}
			/// <summary>
			/// For "io:a|b" this returns "b", while InputName returns "a"; for other output kinds
			/// both names are the single field.
			/// </summary>
			public string OutputName {
				get {
					if( !IsOutput ) {
						throw new InvalidOperationException( "Argument type has no output name." );
					}
					return secondName;
				}
			}
			public string EntityName {
				get {
					if( type != ArgumentType.NameOf ) {
						throw new InvalidOperationException( "Argument type has no entity name." );
					}
					return secondName;
				}
			}
			/// <summary>
			/// For state and cache arguments the single field is a type name, taken as written; the
			/// parser does not check it as an identifier.
			/// </summary>
			public string GetStateTypeName()
			{
				if( type != ArgumentType.State && type != ArgumentType.Cache ) {
					throw new InvalidOperationException( "Argument type has no state type name." );
				}
				return name;
			}
			public string GetGenericStateTypeName( string argumentName, PinDataType argumentValue )
			{
				if( type != ArgumentType.State && type != ArgumentType.Cache ) {
					throw new InvalidOperationException( "Argument type has no state type name." );
				}
				if( string.IsNullOrEmpty( argumentName ) || argumentValue == null ) {
					throw new CodeGenException( "No template arguments specified for generic state type." );
				}
				// The generic parameter named argumentName is substituted inside the type text
				// with the C++ name of argumentValue.
				return ReplaceTemplateArgument( name, argumentName, TypesTranslator.GetCppTypeName( argumentValue ) );
			}

			/// <summary>
			/// Rebuilds a template type text with every whole token equal to find replaced,
			/// recursing into each template argument. Example: text "Buf&lt;T&gt;", find "T", to
			/// "int": start is 3, result becomes "Buf&lt; ", the token "T" found before '&gt;' is
			/// replaced by "int", and the result is "Buf&lt; int &gt;". A text with no '&lt;' that
			/// differs from find is returned unchanged.
			/// </summary>
			private static string ReplaceTemplateArgument( string text, string find, string to )
			{
				if( text == find ) {
					return to;
				}
				int start = text.IndexOf( '<' );
				if( start == -1 ) {
					return text;
				}
				// '<' may not be the first character and must have at least one character after
				// it.
				if( start < 1 || start > text.Length - 2 ) {
					throw new CodeGenInfoSyntaxError();
				}
				string result = text.Substring( 0, start ).TrimEnd() + "< ";
				start++;
				for( int end = start; end < text.Length; end++ ) {
					// A nested '<' is skipped up to its matching '>' so that commas inside it do
					// not split the outer argument; the nested text is handled by the recursive
					// call on the whole token.
					if( text[end] == '<' ) {
						int balance = 1;
						while( balance > 0 ) {
							end++;
							if( end >= text.Length ) {
								throw new CodeGenInfoSyntaxError();
							}
							if( text[end] == '<' ) {
								balance++;
							} else if( text[end] == '>' ) {
								balance--;
							}
						}
					} else if( text[end] == '>' || text[end] == ',' ) {
						string token = text.Substring( start, end - start ).Trim();
						if( token == string.Empty ) {
							throw new CodeGenInfoSyntaxError();
						}
						result += ReplaceTemplateArgument( token, find, to );
						if( text[end] == '>' ) {
							// The closing '>' must be the last character, so trailing text after
							// the template is a syntax error.
							if( end != text.Length - 1 ) {
								throw new CodeGenInfoSyntaxError();
							}
							result += " >";
							return result;
						} else {
							result += ", ";
							start = end + 1;
						}
					}
				}
				// Reached when the text ends before the top-level closing '>'.
				throw new CodeGenInfoSyntaxError();
			}

			// ArgumentType
			ArgumentType type;

			// argumnet name
			string name;

			// second argument name
			string secondName;
		}
		
		/// <summary>
		/// Names a filter input and output that the library function may process in place; both are
		/// checked by VerifyWith.
		/// </summary>
		public struct InplacePair
		{
			public string Input;
			public string Output;
		}

		#endregion //Types
		//==========================================================================================

		private FunctionSignature()
		{
		}

		/// <summary>
		/// Builds a non-generic signature with no header, comment or in-place pairs; those fields
		/// stay null.
		/// </summary>
		public FunctionSignature( string functionName,
			Argument[] arguments, FunctionType functionType )
		{
			this.functionName = functionName;
			this.arguments = arguments;
			this.functionType = functionType;
		}

		//==========================================================================================
		#region Properties

		public string Name {
			get {
				return functionName;
			}
		}

		public bool IsGeneric {
			get {
				// Only ParseCodeGenInfo sets the generic name, from the token between '<' and '>'
				// after the function name.
				return ( null != genericArgumentName );
			}
		}

		public string GenericArgumentName {
			get {
				if( string.IsNullOrEmpty( genericArgumentName ) ) {
					throw new InvalidOperationException( "Request for generic argument name on non generic function." );
				}
				return genericArgumentName;
			}
		}

		public bool IsControllingLoop {
			get {
				return ( functionType == FunctionType.LoopGenerator || functionType == FunctionType.LoopController );
			}
		}

		/// <summary>
		/// True when any argument is State or StateOutput.
		/// </summary>
		public bool HasState {
			get {
				return arguments.Any( arg => arg.IsState );
			}
		}


		public FunctionType Type {
			get {
				return functionType;
			}
		}

		public string HeaderFileName {
			get {
				return headerFileName;
			}
		}

		/// <summary>
		/// Parsed signatures hold a read-only array here; the public constructor stores the
		/// caller's array as given.
		/// </summary>
		public IList<Argument> Arguments {
			get {
				return arguments;
			}
		}

		/// <summary>
		/// Null when no "inplace" modifier was given, never an empty list from the parser.
		/// </summary>
		public IList<InplacePair> InPlacePairs {
			get {
				return inPlacePairs;
			}
		}

		public string Comment {
			get {
				return comment;
			}
		}
		#endregion //Properties
		//==========================================================================================

		//==========================================================================================
		#region Public functions

		public Argument GetInputArgument( string inputName )
		{
			// Returns the first matching argument in declaration order and throws if none matches.
			foreach( Argument arg in arguments ) {
				if( arg.IsInput && arg.InputName == inputName ) {
					return arg;
				}
			}
			throw new CodeGenException( string.Format("Argument for input \"{0}\" not found in signature of function \"{1}\".",
				inputName, functionName ) );
		}

		public Argument GetOutputArgument( string outputName )
		{
			foreach( Argument arg in arguments ) {
				if( arg.IsOutput && arg.OutputName == outputName ) {
					return arg;
				}
			}
			throw new CodeGenException( string.Format("Argument for output \"{0}\" not found in signature of function \"{1}\".",
				outputName, functionName ) );
		}

		public string GetFunctionName()
		{
			if( IsGeneric ) {
				throw new InvalidOperationException("Request for generic function signature name without template argument specified.");
			}
			return functionName;
		}

		public string GetFunctionName( PinDataType templateArgument )
		{
			if( !IsGeneric ) {
				throw new InvalidOperationException( "Request for signature name with template argument specified on non generic function." );
			}
			// Produces "name< cppType >", with the spaces used for C++ template syntax.
			return string.Format( "{0}< {1} >", functionName, TypesTranslator.GetCppTypeName( templateArgument ) );
		}

		/// <summary>
		/// Checks in both directions that the argument list and the item's pins match one to one:
		/// each input or output argument names exactly one existing pin, and each pin is covered by
		/// exactly one argument. A missing pin throws CodeGenInfoSyntaxError, while an uncovered
		/// pin throws CodeGenException.
		/// </summary>
		public void VerifyWith( IRepoItem item )
		{
			foreach( Argument arg in arguments ) {
				if( arg.IsInput && 1 != item.Inputs.Count( input => input.Name == arg.InputName ) ) {
					throw new CodeGenInfoSyntaxError( string.Format(
						"Bad signature of code generator info for filter \"{0}\". Filter input \"{1}\" does not exist.",
						item.Name, arg.InputName ) );
				}
				if( arg.IsOutput && 1 != item.Outputs.Count( output => output.Name == arg.OutputName ) ) {
					throw new CodeGenInfoSyntaxError( string.Format(
						"Bad signature of code generator info for filter \"{0}\". Filter output \"{1}\" does not exist.",
						item.Name, arg.OutputName ) );
				}
			}
			foreach( IRepoInput input in item.Inputs ) {
				if( 1 != arguments.Count( arg => ( arg.IsInput && arg.InputName == input.Name ) ) ) {
					throw new CodeGenException( string.Format(
						"Bad signature of code generator info for filter \"{0}\". Input \"{1}\" not covered in library function.",
						item.Name, input.Name ) );
				}
			}
			foreach( IRepoOutput output in item.Outputs ) {
				if( 1 != arguments.Count( arg => ( arg.IsOutput && arg.OutputName == output.Name ) ) ) {
					throw new CodeGenException( string.Format(
						"Bad signature of code generator info for filter \"{0}\". Output \"{1}\" not covered in library function.",
						item.Name, output.Name ) );
				}
			}
			if( null != inPlacePairs ) {
				foreach( InplacePair pair in inPlacePairs ) {
					// An in-place pair needs exactly one input argument and exactly one output
					// argument of a kind other than StateOutput.
					if( 1 != arguments.Count( arg => ( arg.IsInput && arg.InputName == pair.Input ) ) ||
						1 != arguments.Count( arg => ( arg.IsOutput && arg.OutputName == pair.Output && arg.Type != ArgumentType.StateOutput ) ) ) {
						throw new CodeGenException( string.Format(
							"Bad signature of code generator info for filter \"{0}\". Invalid in-place input-output pair specified: \"{1}\" - \"{2}\".",
							item.Name, pair.Input, pair.Output ) );
					}
				}
			}
		}

		/// <summary>
		/// Skips leading whitespace and reports whether the first character after it is '!'.
		/// ParseCodeGenInfo rejects strings that start with '!'.
		/// </summary>
		public static bool IsSpecialCodeGenInfo( string info )
		{
			if( string.IsNullOrEmpty( info ) ) {
				return false;
			}

			int pos = 0;
			while( char.IsWhiteSpace( info, pos ) ) {
				pos++;
				if( pos >= info.Length - 1 ) {
					return false;
				}
			}
			return ( info[pos] == '!' );
		}

		/// <summary>
		/// Example: "Add(in:a; out:b) include (\"h.h\") inplace (a, b)" gives function "Add" and
		/// arguments Input a and Output b. It also sets header h.h and the in-place pair a-b. A
		/// blank string throws CodeGenNotSupported instead of a syntax error.
		/// </summary>
		public static FunctionSignature ParseCodeGenInfo( string info )
		{
			if( string.IsNullOrWhiteSpace( info ) ) {
				throw new CodeGenNotSupported();
			}
			info = info.Trim();
			if( info[0] == '!' ) {
				throw new CodeGenInfoSyntaxError( "Filter code generation info is a special command that has not been resolved." );
			}

			// function name: [name](<generic_token>)
			// isolate function name from the rest
			int funcNameEnd = info.IndexOf( '(' );
			// '(' must follow at least one character and must have one after it; the first ')'
			// after it closes the argument list.
			if( funcNameEnd < 1 || funcNameEnd > info.Length - 2 ) {
				throw new CodeGenInfoSyntaxError();
			}
			int argumentsEnd = info.IndexOf( ')', funcNameEnd );
			// IndexOf returns -1 when there is no ')'; starting at '(' it cannot return
			// funcNameEnd itself, so this catches only the missing case.
			if( argumentsEnd <= funcNameEnd ) {
				throw new CodeGenInfoSyntaxError();
			}
			string funcname = info.Substring( 0, funcNameEnd ).Trim();
			if( funcname == string.Empty ) {
				throw new CodeGenInfoSyntaxError();
			}
			// parse generic type token
			string generic_token = null;
			// For "f<T>", generic_token becomes "T" and funcname becomes "f". '>' must be the last
			// character, and the token must be a valid identifier.
			if( funcname.Contains( '<' ) || funcname.Contains( '>' ) ) {
				int genericStart = funcname.IndexOf( '<' );
				if( genericStart < 1 || genericStart > funcname.Length - 2 ) {
					throw new CodeGenInfoSyntaxError();
				}
				int genericEnd = funcname.LastIndexOf( '>' );
				if( genericEnd != funcname.Length - 1 ) {
					throw new CodeGenInfoSyntaxError();
				}
				generic_token = funcname.Substring( genericStart + 1, genericEnd - genericStart - 1 ).Trim();
				funcname = funcname.Substring( 0, genericStart ).TrimEnd();
				if( funcname == string.Empty || generic_token == string.Empty || !NameProcessor.IsValidIdentifier( generic_token ) ) {
					throw new CodeGenInfoSyntaxError();
				}
			}
			// verify function name
			for( int i = 0; i < funcname.Length; i++ ) {
				char c = funcname[i];
				if( !char.IsLetter( c ) && c != '_' ) {
					if( !char.IsDigit( c ) || i <= 0 || funcname[i - 1] == ':' ) {
						if( c == ':' && i < funcname.Length - 2 && funcname[i + 1] == ':' ) {
							i++;
							continue;
						}
						throw new CodeGenInfoSyntaxError();
					}
				}
			}
			// isolate arguments
			string[] args = info.Substring( funcNameEnd + 1, argumentsEnd - funcNameEnd - 1 ).Split( ';' );
			// More than 256 arguments is rejected.
			if( args.Length > 256 ) {
				throw new CodeGenInfoSyntaxError();
			}
			// parse each argument
			Argument[] parsedArgs;
			// "f()" and "f(  )" give an empty argument list, but an empty entry between semicolons
			// throws.
			if( args.Length == 0 || (args.Length == 1 && string.IsNullOrWhiteSpace( args[0] )) ) {
				parsedArgs = new Argument[] { };
			} else {
				parsedArgs = new Argument[args.Length];
				for( int i = 0; i < args.Length; i++ ) {
					string buffer = args[i].Trim();
					if( buffer == string.Empty ) {
						throw new CodeGenInfoSyntaxError();
					}
					// type:fields
					int typeEnd = buffer.IndexOf( ':' );
					// Each argument is "kind:fields", with a kind of at least one character and at
					// least one character after the colon.
					if( typeEnd < 1 || typeEnd > buffer.Length - 2 ) {
						throw new CodeGenInfoSyntaxError();
					}
					// extract type
					string type = buffer.Substring( 0, typeEnd ).Trim();
					// extract fields
					string[] fields = buffer.Substring( typeEnd + 1 ).Split( '|' );
					for( int j = 0; j < fields.Length; j++ ) {
						fields[j] = fields[j].Trim();
					}
					switch( type ) {
						case "in":
							if( fields.Length != 1 || !NameProcessor.IsValidIdentifier( fields[0] ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.Input, fields[0] );
							break;
						case "out":
							if( fields.Length != 1 || !NameProcessor.IsValidIdentifier( fields[0] ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.Output, fields[0] );
							break;
						case "optout":
							if( fields.Length != 1 || !NameProcessor.IsValidIdentifier( fields[0] ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.OptionalOutput, fields[0] );
							break;
						case "stateout":
							if( fields.Length != 1 || !NameProcessor.IsValidIdentifier( fields[0] ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.StateOutput, fields[0] );
							break;
						case "io":
							if( fields.Length != 2 || !NameProcessor.IsValidIdentifier( fields[0] ) || !NameProcessor.IsValidIdentifier( fields[1] ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.IO, fields[0], fields[1] );
							break;
						case "state":
							// State, cache and nameof fields are not checked as identifiers, so
							// they can hold type text such as templates.
							if( fields.Length != 1 ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.State, fields[0] );
							break;
						case "cache":
							if( fields.Length != 1 ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.Cache, fields[0] );
							break;
						case "nameof":
							if( fields.Length != 1 ) {
								throw new CodeGenInfoSyntaxError();
							}
							parsedArgs[i] = new Argument( ArgumentType.NameOf, fields[0] );
							break;
						default:
							throw new CodeGenInfoSyntaxError();
					}
				}
			}

			// Filled through private fields because the parsed header, comment, generic name and
			// in-place pairs have no public constructor path.
			FunctionSignature fs = new FunctionSignature();
			fs.functionName = funcname;
			fs.genericArgumentName = generic_token;
			fs.arguments = Array.AsReadOnly( parsedArgs );
			fs.functionType = FunctionType.Normal;

			// parse filter modifiers
			List<string> specialTokens = null;

			// separate tokens
			int modifierPos = argumentsEnd + 1;
			// Splits the text after ')' into tokens: a quoted string, a balanced parenthesized
			// group, or a bare word that ends at whitespace, a quote or '('.
			while( modifierPos < info.Length ) {
				while( modifierPos < info.Length && char.IsWhiteSpace( info, modifierPos ) ) {
					modifierPos++;
				}
				if( modifierPos >= info.Length ) {
					break;
				}
				int nextTokenBegin = modifierPos;
				if( info[modifierPos] == '"' ) {
					modifierPos = SkipString( info, modifierPos ) + 1;
				} else if( info[modifierPos] == '(' ) {
					modifierPos = SkipBalanceParethesis( info, modifierPos ) + 1;
				} else {
					while( modifierPos < info.Length && !char.IsWhiteSpace( info, modifierPos )
						&& info[modifierPos] != '"' && info[modifierPos] != '(' ) {
						modifierPos++;
					}
				}
				// Guards against a position that did not advance, so the loop cannot spin forever.
				if( nextTokenBegin == modifierPos ) {
					break;
				}
				string nextToken = info.Substring( nextTokenBegin, modifierPos - nextTokenBegin ).Trim();
				if( string.IsNullOrEmpty( nextToken ) ) {
					break;
				}
				if( specialTokens == null ) {
					specialTokens = new List<string>();
				}
				specialTokens.Add( nextToken );
			}

			// parse tokens
			if( specialTokens != null && specialTokens.Count > 0 ) {
				List<InplacePair> inPlacePairs = null;

				for( int i = 0; i < specialTokens.Count; i++ ) {
					// Modifier keywords are case-insensitive; the values after them keep their
					// case.
					string specialToken = specialTokens[i].ToLower( CultureInfo.InvariantCulture );
					switch( specialToken ) {
						case "loopgen":
							if( fs.functionType != FunctionType.Normal ) {
								throw new CodeGenInfoSyntaxError( "Bad filter code generator info signature. Redundant LoopGen modifier." );
							}
							fs.functionType = FunctionType.LoopGenerator;
							break;
						case "loopcontroller":
							if( fs.functionType != FunctionType.Normal ) {
								throw new CodeGenInfoSyntaxError( "Bad filter code generator info signature. Redundant LoopController modifier." );
							}
							fs.functionType = FunctionType.LoopController;
							break;
						case "include":
							// "include" consumes the next token, which must be a parenthesized
							// group. Surrounding quotes are stripped, and only one include is
							// allowed.
							i++;
							if( i >= specialTokens.Count ) {
								throw new CodeGenInfoSyntaxError();
							}
							if( !specialTokens[i].StartsWith( "(" ) || !specialTokens[i].EndsWith( ")" ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							if( !string.IsNullOrEmpty( fs.headerFileName ) ) {
								throw new CodeGenInfoSyntaxError( "Bad filter code generator info signature. Redundant Include modifier." );
							}
							fs.headerFileName = specialTokens[i].Substring( 1, specialTokens[i].Length - 2 ).Trim().Trim( '"' ).Trim();
							if( string.IsNullOrEmpty( fs.headerFileName ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							break;
						case "comment":
							// Unlike include, a repeated comment modifier is accepted and the last
							// one wins; an empty comment becomes null.
							i++;
							if( i >= specialTokens.Count ) {
								throw new CodeGenInfoSyntaxError();
							}
							if( !specialTokens[i].StartsWith( "(" ) || !specialTokens[i].EndsWith( ")" ) ) {
								throw new CodeGenInfoSyntaxError();
							}
							fs.comment = specialTokens[i].Substring( 1, specialTokens[i].Length - 2 ).Trim().Trim( '"' ).Trim();
							if( fs.comment == string.Empty ) {
								fs.comment = null;
							}
							break;
						case "inplace":
							i++;
							if( i >= specialTokens.Count ) {
								throw new CodeGenInfoSyntaxError();
							}
							// The pair must be "(input, output)" with two C-style identifiers.
							// Names not in the argument list are only caught later by VerifyWith.
							Match inplaceMatch = Regex.Match( specialTokens[i], @"\A\s*\(\s*([a-zA-Z_][a-zA-Z0-9_]*)\s*\,\s*([a-zA-Z_][a-zA-Z0-9_]*)\s*\)\s*\z" );
							if( !inplaceMatch.Success || inplaceMatch.Groups.Count != 3 ) {
								throw new CodeGenInfoSyntaxError();
							}
							string inputName = inplaceMatch.Groups[1].Value;
							string outputName = inplaceMatch.Groups[2].Value;
							FunctionSignature.InplacePair pair;
							pair.Input = inputName;
							pair.Output = outputName;
							if( inPlacePairs == null ) {
								inPlacePairs = new List<InplacePair>();
							}
							// Repeating the same pair is ignored rather than rejected.
							if( !inPlacePairs.Exists( p => ( p.Input == inputName && p.Output == outputName ) ) ) {
								inPlacePairs.Add( pair );
							}
							break;
						default:
							throw new CodeGenInfoSyntaxError();
					}
				}

				if( inPlacePairs != null && inPlacePairs.Count > 0 ) {
					fs.inPlacePairs = inPlacePairs.AsReadOnly();
				}
			}

			return fs;
		}

		//==========================================================================================
		#endregion //Public functions
		//==========================================================================================

		//==========================================================================================
		#region Impl functions

		/// <summary>
		/// Returns position of closing parenthesis. Parenthesis may be balanced and may contain string.
		/// </summary>
		private static int SkipBalanceParethesis( string text, int pos )
		{
			// Starts on an opening parenthesis and counts nesting. Quoted strings are skipped
			// whole, so parentheses inside quotes do not count.
			if( pos < 0 || pos >= text.Length || text[pos] != '(' ) {
				throw new CodeGenInfoSyntaxError();
			}

			int balance = 1;	// opened: "(" (current char), no closed
			while( ( ++pos ) < text.Length ) {
				if( text[pos] == '"' ) {
					pos = SkipString( text, pos );
				} else if( text[pos] == '(' ) {
					balance++;
				} else if( text[pos] == ')' ) {
					balance--;
					if( balance <= 0 ) {
						return pos;
					}
				}
			}
			throw new CodeGenInfoSyntaxError( "Syntax error in filter code generator info. Unclosed parenthesis encountered." );
		}

		/// <summary>
		/// Returns position of closing double-quote character.
		/// </summary>
		private static int SkipString( string text, int pos )
		{
			// The first following double quote ends the string; nothing is treated as an escape.
			if( pos < 0 || pos >= text.Length || text[pos] != '"' ) {
				throw new CodeGenInfoSyntaxError();
			}
			while( ( ++pos ) < text.Length ) {
				if( text[pos] == '"' ) {
					return pos;
				}
			}
			throw new CodeGenInfoSyntaxError( "Syntax error in filter code generator info. Unclosed string encountered." );
		}

		#endregion //Impl functions
		//==========================================================================================

		//==========================================================================================
		#region Impl members

		// function name
		string functionName;

		// tells whether the function is generic
		string genericArgumentName;

		/// <summary>
		/// Set only by the "include" modifier; null otherwise.
		/// </summary>
		string headerFileName;

		FunctionType functionType;

		// arguments
		IList<Argument> arguments;

		/// <summary>
		/// Read-only list of distinct pairs, or null when none were parsed.
		/// </summary>
		IList<InplacePair> inPlacePairs;

		// comment to add at function call site
		string comment;

		#endregion //Impl members
		//==========================================================================================
	}

	/// <summary>
	/// Derives from FormatException, so handlers for FormatException also catch it.
	/// </summary>
	class CodeGenInfoSyntaxError : FormatException
	{
		public CodeGenInfoSyntaxError()
			: base( "Syntax error in filter code generator info signature." )
		{
		}

		public CodeGenInfoSyntaxError( string message )
			: base( message )
		{
		}

		public CodeGenInfoSyntaxError( string message, Exception innerException )
			: base( message, innerException )
		{
		}
	}

	/// <summary>
	/// Thrown by ParseCodeGenInfo when the info string is null, empty or whitespace.
	/// </summary>
	class CodeGenNotSupported : NotSupportedException
	{
		public CodeGenNotSupported()
			: base( "Filter does not support code generation. No appropriate library function specified." )
		{
		}

		public CodeGenNotSupported( string message )
			: base( message )
		{
		}

		public CodeGenNotSupported( string message, Exception innerException )
			: base( message, innerException )
		{
		}
	}
}
