/*
 * Raises an Info-level notice that a property output is connected to no input and can be removed.
 */
using System;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class PropertyOutputNotUsed : PortProblem {
		public PropertyOutputNotUsed(Port propertyPort)
			: base(propertyPort, false, Translator.Tr("Property output {0} is not connected to any input port and can be removed.", propertyPort.Name),
				  ProgramProblemLevel.Info, null, true, true) {
			// A port without a property throws ArgumentException after the base constructor has
			// run, so no object is returned.
			if(propertyPort.Property.IsEmpty)
				throw new ArgumentException("Cannot create PropertyOutputNotUsed issue for port that is not a property.", nameof(propertyPort));
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			return new PropertyOutputNotUsed(Port.FindSibling(clonedModel));
		}
	}
}
