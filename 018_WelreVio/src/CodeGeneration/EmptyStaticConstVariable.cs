using System;
using Amr;

namespace WelreVio.CodeGeneration
{
	/// <summary>
	/// A class that represents a global const variable with empty data.
	/// </summary>
	internal class EmptyStaticConstVariable : GlobalVariableBase
	{
		/// <param name="data">The data configuration the variable is created for.</param>
		/// <param name="name">An optional name of the variable. If not given, a name is generated accorgind to the content.</param>
		/// <param name="isPublic">Specifies visibility of the variable name. Public (extern) parameters are visible in all files of the module project.</param>
		/// <param name="parentScope">The parent scope node object.</param>
		/// <param name="parentStruct">The parent variables container.</param>
		public EmptyStaticConstVariable(Data data, string name, bool isPublic, ConstsContainer parentStruct, StructureNode parentScope)
			: base(PinDataType.FromAmr(data.Type), 
				   name, 
				   GlobalVariableKind.ConstData, 
				   isPublic, 
				   parentStruct, 
				   parentScope)
		{
		}

		/// <inheritdoc />
		public override bool IsEqualTo(Data data)
		{
			PinDataType dataType = PinDataType.FromAmr(data.Type);
			// Any default-empty data of exactly the same type matches, whatever its stored
			// contents.
			return Type.Equals(dataType, PinDataType.TypeEquality.FullTypeEquality) && ConstGenerator.IsDefaultEmptyData(data);
		}

		/// <inheritdoc />
		public override void ProcessName(NameScope scope)
		{
			// cannot be already filled
			if (!string.IsNullOrEmpty(name))
				return;

			// emit name based on empty default data pool
			string emptyName;
			if (Type.IsArray)
			{
				// Reuses one name per core type, for example "g_emptyImageArray" for an array of
				// Image, with a suffix when the name is taken.
				emptyName = string.Format("g_empty{0}Array", Type.GetCoreTypeName());
			} 
			else
			{
				emptyName = string.Format("g_empty{0}", Type.GetCoreTypeName());
			}

			this.name = scope.GenerateUniqueName(emptyName, false);
			if (IsPublic)
			{
				scope.GetTopLevelScope().ReserveName(this.name);
			}
			else
			{
				scope.ReserveName(this.name);
			}
		}

		/// <inheritdoc />
		public override void EmitDefinition(CodeBuilder code)
		{
			// weird: to force no uninitialized warnings in std containers
			//        use const instead of static
			if (IsPublic)
			{
				code.AppendCodeLine(CodeClass.Normal, "{0} {1};", GetCppTypeName(), Name);
			}
			else
			{
				// A static const here keeps the compiler from warning about an uninitialized std
				// container.
				code.AppendCodeLine(CodeClass.Normal, "static const {0} {1};", GetCppTypeName(), Name);
			}
		}

		/// <inheritdoc />
		public override bool RequiresInitFunction
		{
			// empty var pool data is default initialized by C++ runtime
			get { return false; }
		}

		/// <inheritdoc />
		public override void EmitVariableInit(CodeBuilder code, NameScope nameScope)
		{
			// empty var pool data is default initialized by C++ runtime - dont do anything
		}

		public static bool IsEmptyConst( Data data )
		{
			// Conditional and Optional are excluded because CreateConst unwraps them first, and
			// literal types are emitted inline.
			return data.TypeKind != TypeKind.Conditional &&
			       data.TypeKind != TypeKind.Optional &&
			       ConstGenerator.IsDefaultEmptyData( data ) &&
			       !ConstGenerator.CanEmitLiteralConstFor( data.Type );
		}
	}
}
