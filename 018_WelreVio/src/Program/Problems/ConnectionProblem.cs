/*
 * Base class for problems tied to one connection. It passes the connection's location, program and
 * owning variant to ProgramProblem, and derives the fourth base argument from whether the level is
 * Error.
 */
using System;

namespace WelreVio.Program.Problems {
	public abstract class ConnectionProblem : ProgramProblem {
		public Connection Connection { get; }

		protected ConnectionProblem(Connection connection, ProgramProblemLevel level, string description, string tooltip)
			: base(level, description, connection?.FullLocationDescription, level == ProgramProblemLevel.Error,
				  connection?.ParentProgram, FindParentVariant(connection), tooltip, false) {
			Connection = connection ?? throw new ArgumentNullException(nameof(connection));
		}

		/// <summary>
		/// Takes the variant from the first rule that matches. A variant start source gives the
		/// destination's variant, then a source section with a parent variant, then a destination
		/// section with one, then a variant end destination; otherwise the result is null. A null
		/// connection throws here, during the base call, before the constructor's own null check
		/// runs.
		/// </summary>
		private static MacrofilterVariant FindParentVariant(Connection connection) {
			if(connection == null) {
				throw new ArgumentNullException(nameof(connection));
			}
			if(connection.SourcePort is VariantStartPort) {
				return connection.DestinationPort.ParentMacroVariant;
			} else if(connection.SourcePort.ParentMacroSection != null && connection.SourcePort.ParentMacroSection.HasParentVariant) {
				return connection.SourcePort.ParentMacroSection.ParentVariant;
			} else if(connection.DestinationPort.ParentMacroSection != null && connection.DestinationPort.ParentMacroSection.HasParentVariant) {
				return connection.DestinationPort.ParentMacroSection.ParentVariant;
			} else if(connection.DestinationPort is VariantEndPort) {
				return connection.DestinationPort.ParentMacroVariant;
			}
			return null;
		}
	}
}
