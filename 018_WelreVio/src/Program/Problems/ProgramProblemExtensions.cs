/*
 * Classifies problems for filtering: whether a problem arises only in offline mode or only in
 * online mode, and whether it concerns an unused port. The mode checks dispatch on the problem
 * kind and read the filter or connection behind it.
 */
namespace WelreVio.Program.Problems {
	public static class ProgramProblemExtensions {
		/// <summary>
		/// Cases are tried in order, so OutputChannelNotSet is always offline-only. For
		/// filter-instance port problems and filter problems, a filter flagged offline-only wins;
		/// otherwise a valid instance mode decides, and an invalid mode gives false. Connections
		/// follow their mode in the same way. Port problems on other kinds of ports are checked
		/// against the later cases.
		/// </summary>
		public static bool IsOfflineOnlyProblem(this IProgramProblem problem) {
			switch(problem) {
				case OutputChannelNotSet _:
					return true;
				case PortProblem portProblem when portProblem.Port is IFilterInstancePort filterInstancePort:
					if(filterInstancePort.ParentFilter.IsOfflineOnly)
						return true;
					if(filterInstancePort.ParentFilter.InstanceMode.IsValid)
						return filterInstancePort.ParentFilter.InstanceMode.IsOfflineOnly;
					return false;
				case FilterProblem filterProblem:
					if(filterProblem.Filter.IsOfflineOnly)
						return true;
					if(filterProblem.Filter.InstanceMode.IsValid)
						return filterProblem.Filter.InstanceMode.IsOfflineOnly;
					return false;
				case ConnectionProblem connectionProblem:
					if(connectionProblem.Connection.Mode.IsValid) {
						return connectionProblem.Connection.Mode.IsOfflineOnly;
					}
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Mirrors IsOfflineOnlyProblem using the online flags, but has no special case for
		/// OutputChannelNotSet.
		/// </summary>
		public static bool IsOnlineOnlyProblem(this IProgramProblem problem) {
			switch(problem) {
				case PortProblem portProblem when portProblem.Port is IFilterInstancePort filterInstancePort:
					if(filterInstancePort.ParentFilter.IsOnlineOnly)
						return true;
					if(filterInstancePort.ParentFilter.InstanceMode.IsValid)
						return filterInstancePort.ParentFilter.InstanceMode.IsOnlineOnly;
					return false;
				case FilterProblem filterProblem:
					if(filterProblem.Filter.IsOnlineOnly)
						return true;
					if(filterProblem.Filter.InstanceMode.IsValid)
						return filterProblem.Filter.InstanceMode.IsOnlineOnly;
					return false;
				case ConnectionProblem connectionProblem:
					if(connectionProblem.Connection.Mode.IsValid) {
						return connectionProblem.Connection.Mode.IsOnlineOnly;
					}
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// The ignorable unused-port problems are the formula output and property output ones.
		/// DataSourceLabelNotUsed counts as unused in IsUnusedPortProblem but is not ignorable.
		/// </summary>
		public static bool IsIgnorableUnusedPortProblem(this IProgramProblem problem) {
			return problem is ExpressionOutputNotUsed || problem is PropertyOutputNotUsed;
		}

		public static bool IsUnusedPortProblem(this IProgramProblem problem) {
			return problem is DataSourceLabelNotUsed || problem is ExpressionOutputNotUsed || problem is PropertyOutputNotUsed;
		}
	}
}
