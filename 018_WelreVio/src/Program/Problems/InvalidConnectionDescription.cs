/*
 * Raises an error for an invalid connection, appending the connection's broken reason when it has
 * one.
 */
using System;
using ZENLEVIO.Common;

namespace WelreVio.Program.Problems {
	public class InvalidConnectionDescription : ConnectionProblem {
		public InvalidConnectionDescription(Connection connection)
			: base(connection, ProgramProblemLevel.Error,
				  Translator.Tr("Invalid connection.{0}", string.IsNullOrEmpty(connection.BrokenReason) ? string.Empty : (" " + connection.BrokenReason)),
				  Translator.TrContext("Invalid connection error", "Tooltip for icon")) {
		}

		public override IProgramProblem FindSibling(ProgramModel clonedModel) {
			// Throws NullReferenceException when the cloned model has no matching connection.
			Connection clonedConnection = Connection.FindSibling(clonedModel);
			if(clonedConnection == null)
				throw new NullReferenceException("Sibling not found");
			return new InvalidConnectionDescription(clonedConnection);
		}
	}
}
