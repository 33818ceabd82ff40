using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ProgramTests")]
