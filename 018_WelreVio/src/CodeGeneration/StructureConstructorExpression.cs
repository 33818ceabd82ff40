/*
 * Produces a C++ structure construction expression: the translated type name followed by the
 * argument expressions in order, comma-separated in parentheses. Arguments x and y give "T(x, y)",
 * where T is the translated type name.
 */
using System;
using System.Linq;
using System.Text;
using Amr;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	internal class StructureConstructorExpression : Expression
	{
		public StructureConstructorExpression(PinDataType type, Expression[] args, StructureNode parentScope)
			:base(type, parentScope)
		{
			this.args = args;

			// Only plane core types are accepted; any nillable or array layer must already have
			// been removed.
			if (!type.IsPlaneCoreType)
			{
				throw new CodeGenException("Invalid type for structure constructor.");
			}
		}

		public override string EmitExpression()
		{
            var code = new StringBuilder();
			code.Append(TypesTranslator.GetCppTypeName(this.Type));
            code.Append("(");

			for (int i = 0; i < this.args.Length; ++i)
			{
				if (i > 0)
				{
					code.Append(", ");
				}

				code.Append(this.args[i].EmitExpression());
			}

			code.Append(")");

			return code.ToString();
		}

		Expression[] args;
	}
}
