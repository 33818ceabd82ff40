using System.Runtime.CompilerServices;

// The tests reach the editor's internal classes (configs, training manager, importers).
[assembly: InternalsVisibleTo("ProgramTests")]
