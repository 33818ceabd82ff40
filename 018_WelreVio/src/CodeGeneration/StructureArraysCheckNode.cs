/*
 * Emits a runtime check that several array-size expressions are equal, throwing a DomainError in
 * the generated C++ when any of them differs from the first.
 */
using System.Linq;
using WelreVio.Program;

namespace WelreVio.CodeGeneration
{
	class StructureArraysCheckNode : CodeNode
	{
		public StructureArraysCheckNode(Expression[] args, CodeNode parent)
			: base(parent)
		{
            // Distinct drops repeated entries under the expressions' default equality.
            this.args = args.Distinct().ToArray();
		}

		public override void Emit(CodeBuilder code)
		{
			if (this.args.Length < 2)
			{
				return;
			}

			code.AppendIndent(CodeClass.Structuring);
			code.Append("if (");
			for (int i = 1; i < this.args.Length; ++i)
			{
				if (i > 1)
					code.Append(" || ");
				// Each later entry is compared with the first; entries s0, s1 and s2 give "if (s0
				// != s1 || s0 != s2)".
				code.Append("{0} != {1}", this.args[0].EmitExpression(), this.args[i].EmitExpression());
			}
			code.AppendLine(")");
			code.AppendCodeLine(CodeClass.Structuring, "{");

			code.AddIndent();
			code.AppendCodeLine(CodeClass.Normal, "throw atl::DomainError(u\"Inconsistent array lengths on field inputs.\");");
			code.RemoveIndent();

			code.AppendCodeLine(CodeClass.Structuring, "}");
		}

		Expression[] args;
	}
}
