using System.Collections.Generic;
using System.Linq;
using Amr;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// A container of compile time constants. Used to group global constant variables definitions.
	/// </summary>
	internal class ConstsContainer
	{
		/// <summary>
		/// Constructor sets parent
		/// </summary>
		/// <param name="parent">Module node scope containing this node.</param>
		public ConstsContainer(ModuleNode parent)
		{
			this.parent = parent;
		}

		/// <value>Returns the parent node of this node.</value>
		public ModuleNode Parent
		{
			get { return parent; }
		}

		/// <value>Returns whether the variable requires an initialization function.</value>
		public bool RequiresInitFunction
		{
			// True when any stored variable needs runtime initialization; EmptyStaticConstVariable
			// never does.
			get { return variables.Any( v => v.RequiresInitFunction ); }
		}

		/// <summary>
		/// Creates a static const variable for a given AMR constant Data object.
		/// </summary>
		/// <param name="data">An AMR constant.</param>
		/// <param name="hash">An optional seed randomness hash for file names.</param>
		/// <returns>The variable for given data.</returns>
		/// <exception cref="CodeGenException">Thrown in case of compilation exception.</exception>
		public Expression CreateConst(Data data, string hash = null)
		{
			// Nil data and literal-emittable types without kind-6 parts become inline literals
			// with no global variable; null data also takes this path.
			if (data == null ||
					data.IsNil ||
					(ConstGenerator.CanEmitLiteralConstFor(data.Type) && !ConstGenerator.ContainsTypeOfKind(data.Type, (TypeKind)6)))
			{
				ConstGenerator.PrepareModuleForConstInitialization(data, parent);
				return new LiteralConstData(data);
			}

			// if is conditional or data is explicitly nillable, wrap basic type
			if (data.TypeKind == TypeKind.Conditional)
			{
				// Conditional and Optional wrappers are stripped here, so the stored global holds
				// only the inner value.
				data = data.asConditional().Value;
			}
			else if (data.TypeKind == TypeKind.Optional)
			{
				data = data.asOptional().Value;
			}

			// ConstData kind deduplicates, so equal constants share one global.
			return CreateVariableConst(data, null, hash, null, GlobalVariableKind.ConstData, false);
		}

		/// <summary>
		/// Creates a global variable that stores a static copy of given data.
		/// </summary>
		/// <param name="data">The static data to store in the variable.</param>
		/// <param name="name">An optional name of the variable. If not given, a name is generated accorgind to the content.</param>
		/// <param name="hash">An optional seed randomness hash for file names.</param>
		/// <param name="parentScope">An optional parent structural node. If not given the default const container parent node is used.</param>
		/// <param name="kind">Variable kind.</param>
		/// <param name="isPublic">The name visibility indicator.</param>
		/// <exception cref="CodeGenException">Thrown in case of compilation exception.</exception>
		public GlobalVariableBase CreateVariableConst(Data data, string name, string hash, StructureNode parentScope, GlobalVariableKind kind, bool isPublic)
		{
			if (data == null || data.TypeKind == TypeKind.None)
			{
				throw new CodeGenException("Invalid null data for variable global const.");
			}

			// find existing variable
			if (kind == GlobalVariableKind.ConstData)
			{
				// Linear scan; only ConstData is shared, and registers and parameters always get
				// their own variable.
				foreach (GlobalVariableBase v in variables)
				{
					if (v.Kind == GlobalVariableKind.ConstData && v.IsEqualTo(data))
					{
						return v;
					}
				}
			}

			if (parentScope == null)
			{
				parentScope = Parent;
			}

			// if can emit fast simple variable with static initialization
			if (ConstGenerator.IsDefaultEmptyData(data) || ConstGenerator.CanInitConstVariableWith(data))
			{
				ConstGenerator.PrepareModuleForConstInitialization(data, parent);

				// create variable descendant
				GlobalVariableBase result;
				// Empty default data of a non-literal type needs no init code, as the C++ default
				// constructor already produces it.
				if (kind == GlobalVariableKind.ConstData && EmptyStaticConstVariable.IsEmptyConst(data))
				{
					// const data in global container could be optimized to static variable
					result = new EmptyStaticConstVariable(data, name, isPublic, this, parentScope);
				}
				else
				{
					// const data in global container could be optimized to static variable
					if (kind == GlobalVariableKind.ConstData || kind == GlobalVariableKind.GlobalParameter)
					{
						// Inline initialization also requires the setting to be enabled; otherwise
						// the initializer function assigns the value.
						if (InlineInitStaticConstVariable.CanInitInline(data) && parent.Settings.EnableInlineConstInitialization)
						{
							// static inline initialized variable
							result = new InlineInitStaticConstVariable(data, name, kind, isPublic, this, parentScope);
						}
						else
						{
							// static local const init variable
							result = new LocalStaticConstVariable(data, name, kind, isPublic, this, parentScope);
						}
					} 
					else
					{
						// static local const init variable
						result = new LocalStaticConstVariable(data, name, kind, isPublic, this, parentScope);
					}
				}

				// Definition and initialization follow the order of creation.
				variables.Add(result);
				return result;
			}
			else
			{
				// const data in global container has to be initialized from binary
				PinDataType type = PinDataType.FromAmr(data.Type);

				// access data in module
				RootNode root = Parent.GetModuleScope().Parent;
				string programName = root.Settings.ProgramName;

				// create avdata helper resource file
				if (string.IsNullOrEmpty(hash))
				{
					// With no hash given, a random one is used, so the file name changes from run
					// to run.
					hash = DataHelper.GetRandomHash();
				}
				string fileName = CreateExternalConstFileName(programName, hash);
				// Compared case-insensitively so names that differ only in letter case cannot
				// clash on Windows file systems; regenerates until unique.
				while (root.ResourceFiles.Exists(file => file.Name.Equals(fileName, System.StringComparison.InvariantCultureIgnoreCase)))
				{
					hash = DataHelper.GetRandomHash();
					fileName = CreateExternalConstFileName(programName, hash);
				}
				root.ResourceFiles.Add(new FileItem(fileName, DataHelper.CreateAvdataFile(data)));

				// change external file reference with relevant to build setup
				string dir = parent.Settings.ConstsSourceDir;
				if (!string.IsNullOrEmpty(dir))
				{
					// The data file itself keeps the bare name; only the path in the generated
					// code gets the directory prefix.
					fileName = System.IO.Path.Combine(dir, fileName);
				}

				// create variable descendant
				return CreateExternalFileConst(fileName, type, name, parentScope, kind, isPublic);
			}
		}

		/// <summary>
		/// Creates a file in a module file resource group that stores binary data to deserialize the constant object from.
		/// </summary>
		/// <param name="path">Path to avdata resource file.</param>
		/// <param name="type">Data type of the expression for which i a variable is created.</param>
		/// <param name="name">An optional name of the variable. If not given, a name is generated accorgind to the content.</param>
		/// <param name="parentScope">The parent scope structural node.</param>
		/// <param name="kind">Variable kind.</param>
		/// <param name="isPublic">The name visibility indicator.</param>
		/// <exception cref="System.ArgumentException">Thrown when one of arguments is an empty string, null or invalid.</exception>
		public ExternalFileStaticConstVariable CreateExternalFileConst( string path, PinDataType type, string name, StructureNode parentScope, GlobalVariableKind kind, bool isPublic )
		{
			// Rejects null or empty path, null type and null scope alike with one
			// ArgumentException.
			if( string.IsNullOrEmpty( path ) || type == null || parentScope == null )
			{
				throw new System.ArgumentException();
			}

			// create variable descendant
			var result = new ExternalFileStaticConstVariable( path, type, name, kind, isPublic, this, parentScope );
			variables.Add( result );
			return result;
		}

		/// <summary>
		/// A method that creates a unique file name string.
		/// </summary>
		/// <param name="fileName">Base file name.</param>
		/// <param name="hash">A string hash of randomness used to make the name unique.</param>
		private string CreateExternalConstFileName( string fileName, string hash )
		{
			// For program "Prog" and hash "ab12" this gives "Prog.ab12.avdata".
			return string.Format( "{0}.{1}.avdata", fileName, hash );
		}

		/// <summary>
		/// Generates variable names.
		/// </summary>
		/// <param name="scope">The scope of names of variables to generate.</param>
		public void ProcessNames( NameScope scope )
		{
			foreach( GlobalVariableBase v in variables )
			{
				v.ProcessName( scope );
			}
		}

		/// <summary>
		/// Emits public references to all global variables.
		/// </summary>
		public void EmitPublicDeclarations( CodeBuilder code )
		{
			foreach( GlobalVariableBase v in variables )
			{
				if( v.IsPublic )
				{
					v.EmitDeclaration( code );
				}
			}
		}

		/// <summary>
		/// Emits global constants variable declarations at the current location.
		/// </summary>
		/// <param name="code">CodeBuilder object to emit code to.</param>
		public void EmitDefinition( CodeBuilder code )
		{
			foreach( GlobalVariableBase v in variables )
			{
				v.EmitDefinition( code );
			}
		}

		/// <summary>
		/// Emit global const data variables initialization.
		/// </summary>
		public void EmitInitialization( NameScope localNameScope, CodeBuilder code )
		{
			// Each variable writes its own init code after a blank line, in creation order.
			foreach( GlobalVariableBase v in variables )
			{
				code.AppendStructuringPause();
				if( parent.Settings.EmitDebugComments )
				{
					code.AppendCommentLines( string.Format( "Init {0} [{1}]", v.Name, v.ToString() ) );
				}
				v.EmitVariableInit( code, localNameScope );
			}
		}

		private ModuleNode parent;
		private List<GlobalVariableBase> variables = new List<GlobalVariableBase>();
	}
}
