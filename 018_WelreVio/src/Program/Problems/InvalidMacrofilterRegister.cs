/*
 * Raises an error for a macrofilter register with an invalid data type. The problem is located by
 * the macrofilter's name and tied to its first variant.
 */
using System;
using System.Linq;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidMacrofilterRegister : ProgramProblem {
		public MacrofilterRegister Register { get; }

		public InvalidMacrofilterRegister(MacrofilterRegister register)
			: base(ProgramProblemLevel.Error, Translator.Tr("Invalid macrofilter register port type '{0}'.", register.DataType.GetTypeName()),
				  register.ParentMacro.Name, true, register.ParentProgram, register.ParentMacro.Variants.FirstOrDefault(),
				  Translator.TrContext("Macrofilter contains invalid register. Fix register type to start the project.", "Tooltip for icon"), false) {
			// The base arguments read the register first, so a null register fails with
			// NullReferenceException before this check is reached.
			Register = register ?? throw new ArgumentNullException(nameof(register));
			// A register with a valid type throws ArgumentException.
			if(register.DataType.IsValid)
				throw new ArgumentException("Valid port not allowed", nameof(register));
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new InvalidMacrofilterRegister(Register.FindSibling(clonedModel));
		}
	}
}
