/*
 * Represents a state variable whose default value is a constant expression given to the
 * constructor, with no default source or source property. ProcessName must run before Name or
 * EmitDeclaration, because the name is only assigned there; EmitDeclaration then writes a C++
 * declaration of the translated type and that name.
 */
using System;
using WelreVio;
using WelreVio.Program;
using WelreVio.Repository;
using Amr;
using String = System.String;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// Represents hybrid state variable
	/// </summary>
	class HybridStateVariable : StateVariableBase
	{
		/// <summary>
		/// Constructs state variable
		/// </summary>
		/// <param name="type">Variable type</param>
		/// <param name="defaultValue">Default value for variable</param>
		/// <param name="parentState">Parent macro state</param>
		public HybridStateVariable(PinDataType type, Expression defaultValue, MacroState parentState)
			: base(type, parentState)
		{
			this.defaultValue = defaultValue;
		}

		public override Expression DefaultValueConstData
		{
			get { return this.defaultValue; } 
		}

		public override Expression DefaultValueSource 
		{
			get { return null; }
		}

		public override string DefaultValueSourceProperty 
		{
			get { return null; }
		}

		/// <summary>
		/// Name of the variable
		/// </summary>
		public override string Name
		{
			get
			{
				// Reading the name before ProcessName has run throws, since the name field is
				// still unset.
				if (String.IsNullOrEmpty(this.name))
				{
					throw new CodeGenException("Unable to access state variable. Variable name is not generated.");
				}

				return this.name;
			}
		}

		public override void ProcessName(NameScope scope)
		{
			// The base name is the variable name derived from the type plus "State"; the scope
			// makes it unique and it is then reserved so later names in this scope cannot reuse
			// it.
			this.name = scope.GenerateUniqueName(VariableBase.TypeNameToVariableName(Type) + "State", true);
			scope.ReserveName(this.name);
		}

		public override void EmitDeclaration(CodeBuilder code)
		{
            code.AppendCodeLine(CodeClass.Normal, "{0} {1};",
                TypesTranslator.GetCppTypeName(this.Type), this.Name);
		}

		string name;
		Expression defaultValue;
	}
}
