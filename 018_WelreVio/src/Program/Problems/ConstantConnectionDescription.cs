/*
 * Raises a warning that a connection always transfers the same value.
 */
using System;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class ConstantConnectionDescription : ConnectionProblem {
		public ConstantConnectionDescription(Connection connection)
			: base(connection, ProgramProblemLevel.Warning,
				  Translator.Tr("Connection always transfers the same value"),
				  Translator.TrContext("Constant connection", "Tooltip for icon")) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// Looks up the same connection in the cloned model and throws NullReferenceException
			// when no match exists.
			Connection clonedConnection = Connection.FindSibling(clonedModel);
			if(clonedConnection == null)
				throw new NullReferenceException("Sibling not found");
			return new ConstantConnectionDescription(clonedConnection);
		}
	}
}
