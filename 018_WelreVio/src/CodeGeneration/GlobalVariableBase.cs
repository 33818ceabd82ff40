using Amr;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Abstract base for variable declared at the global scope defining initialization functions.
	/// </summary>
	internal abstract class GlobalVariableBase : VariableBase
	{
		/// <param name="type">Type of data stored in the variable.</param>
		/// <param name="name">An optional name of the variable to be emitted.</param>
		/// <param name="kind">The kind of variable (storage type).</param>
		/// <param name="parentStruct">The parent variables container.</param>
		/// <param name="parentScope">The parent scope node object.</param>
		/// <param name="isPublic">Specifies visibility of the variable name. Public (extern) parameters are visible in all files of the module project.</param>
		public GlobalVariableBase(PinDataType type, string name, GlobalVariableKind kind, bool isPublic, ConstsContainer parentStruct, StructureNode parentScope)
			: base(type, parentScope)
		{
			this.name = name;
			this.parentStruct = parentStruct;
			this.kind = kind;
			this.isPublic = isPublic;
		}

		/// <value>Returns whether the variable requires an initialization function.</value>
		public abstract bool RequiresInitFunction
		{
			get;
		}

		/// <inheritdoc />
		public override string Name
		{
			get
			{
				// The name is read only after ProcessName has run; an empty name before that is an
				// error.
				if (string.IsNullOrEmpty(name))
				{
					throw new CodeGenException("Static const variable name is not generated.");
				}
				return name;
			}
		}

		/// <value>Returns the variable name visibility indicator.</value>
		public bool IsPublic
		{
			get { return isPublic; }
		}

		/// <value>Returns the variable kind indicator.</value>
		public GlobalVariableKind Kind
		{
			get { return kind; }
		}

		/// <inheritdoc />
		public override void ProcessName(NameScope scope)
		{
			if (string.IsNullOrEmpty(name))
			{
				// create name if not given
				name = scope.GenerateUniqueName("g_constData", true);
				if (IsPublic)
				{
					// Public names are reserved at the top level so no scope in any module file
					// can reuse them for an extern symbol.
					scope.GetTopLevelScope().ReserveName(name);
				}
				else
				{
					scope.ReserveName(name);
				}
			}
		}

		/// <summary>
		/// Compares data stored in the variable to a given data object.
		/// </summary>
		/// <param name="data">The constant data to compare to.</param>
		/// <returns><c>true</c> if data stored in the variable equals the given data, <c>false</c> otherwise.</returns>
		public virtual bool IsEqualTo(Data data)
		{
			// By default nothing matches, so a subclass that does not override this is never
			// reused by deduplication.
			return false;
		}

		/// <summary>
		/// Used internally to get DotNET C++ code type name of variable.
		/// </summary>
		protected string GetCppTypeName()
		{
			switch (kind)
			{
				case GlobalVariableKind.ConstData:
				case GlobalVariableKind.GlobalParameter:
					return TypesTranslator.GetCppTypeName(Type);
				case GlobalVariableKind.SimpleRegister:
					// Simple registers are atomics, so they cannot be read by name; EmitExpression
					// rejects that.
					return string.Format("std::atomic<{0}>", TypesTranslator.GetCppTypeName(Type));
				case GlobalVariableKind.ComplexRegister:
					return string.Format("avs::GlobalParameterContainer<{0}>", TypesTranslator.GetCppTypeName(Type));
				default:
					throw new CodeGenException(string.Format("Unable to generate global variable \"{0}\". Variable kind \"{1}\" is not supported.", Name, Kind));
			}
		}

		/// <inheritdoc />
		public override void EmitDeclaration(CodeBuilder code)
		{
			code.AppendCodeLine(CodeClass.Normal, "extern {0} {1};", GetCppTypeName(), Name);
		}

		/// <summary>
		/// Emits the definition of the variable.
		/// </summary>
		/// <param name="code">Code builder.</param>
		public virtual void EmitDefinition(CodeBuilder code)
		{
			if (IsPublic)
			{
				code.AppendCodeLine(CodeClass.Normal, "{0} {1};", GetCppTypeName(), Name);
			}
			else
			{
				// Non-public variables are given internal linkage in the generated C++ file.
				code.AppendCodeLine(CodeClass.Normal, "static {0} {1};", GetCppTypeName(), Name);
			}
		}

		/// <inheritdoc />
		public override string EmitExpression()
		{
			// Register kinds are wrapped in atomic or container types, so direct access by name is
			// refused.
			if (kind != GlobalVariableKind.ConstData && 
					kind != GlobalVariableKind.GlobalParameter)
			{
				throw new CodeGenException(string.Format("Unable to generate direct access to the variable of kind \"{0}\".", kind));
			}
			return Name;
		}

		/// <summary>
		/// Emits variable initialization statements to code builder.
		/// </summary>
		/// <param name="code">Code builder.</param>
		/// <param name="nameScope">An optional variable name scope that allows to generate local helper variables.</param>
		public abstract void EmitVariableInit(CodeBuilder code, NameScope nameScope);

		protected string name;
		protected ConstsContainer parentStruct;
		private GlobalVariableKind kind;
		private bool isPublic;
	}
}
