using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreVio.Program
{
    /// <summary>
    /// A problem found in a program: its text, place, level and whether it stops the program from running.
    /// </summary>
    public interface IProgramProblem
    {
        string ProblemDescription { get; }
        string ProblemLocation { get; }
        string ToolTip { get; }
        ProgramProblemLevel Level { get; }
        bool PreventsProgramExecution { get; }
        bool CanBeIgnored { get; }
        bool IsIgnored { get; }
        MacrofilterVariant ParentMacrofilterVariant { get; }
        ProgramModel ParentProgram { get; }
        IProgramProblem FindSibling(ProgramModel clonedModel);
    }

    /// <summary>
    /// An item that finds its counterpart in a deep copy of the program model.
    /// </summary>
    public interface ISiblingFinder<T>
    {
        T FindSibling(ProgramModel clonedModel);
    }

    /// <summary>
    /// The set of problem levels a search asks for.
    /// </summary>
    public class ProgramProblemLevelCollection
    {
        private readonly HashSet<ProgramProblemLevel> levels;

        public ProgramProblemLevelCollection(params ProgramProblemLevel[] levels) { this.levels = new HashSet<ProgramProblemLevel>(levels); }

        public static ProgramProblemLevelCollection All => new ProgramProblemLevelCollection((ProgramProblemLevel[])Enum.GetValues(typeof(ProgramProblemLevel)));

        public static ProgramProblemLevelCollection AtLeast(ProgramProblemLevel level) =>
            new ProgramProblemLevelCollection(((ProgramProblemLevel[])Enum.GetValues(typeof(ProgramProblemLevel))).Where(l => l >= level).ToArray());

        public bool Contains(ProgramProblemLevel level) => levels.Contains(level);
    }
}

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Base of the program's problem classes.
    /// </summary>
    public abstract class ProgramProblem : IProgramProblem
    {
        protected ProgramProblem(ProgramProblemLevel level, string description, string location, bool preventsProgramExecution,
                                 ProgramModel program, MacrofilterVariant variant, string tooltip, bool canBeIgnored)
        {
            Level = level;
            ProblemDescription = description;
            ProblemLocation = location ?? string.Empty;
            PreventsProgramExecution = preventsProgramExecution;
            ParentProgram = program;
            ParentMacrofilterVariant = variant;
            ToolTip = tooltip ?? description;
            CanBeIgnored = canBeIgnored;
        }

        public string ProblemDescription { get; }
        public string ProblemLocation { get; }
        public string ToolTip { get; }
        public ProgramProblemLevel Level { get; }
        public bool PreventsProgramExecution { get; }
        public bool CanBeIgnored { get; }
        public bool IsIgnored { get; set; }
        public MacrofilterVariant ParentMacrofilterVariant { get; }
        public ProgramModel ParentProgram { get; }

        public abstract IProgramProblem FindSibling(ProgramModel clonedModel);

        public override string ToString() => $"{Level}: {ProblemDescription} ({ProblemLocation})";
    }

    /// <summary>
    /// A problem of one port.
    /// </summary>
    public abstract class PortProblem : ProgramProblem
    {
        protected PortProblem(Port port, bool preventsProgramExecution, string description, ProgramProblemLevel level, string tooltip = null, bool canBeIgnored = false, bool isIgnored = false)
            : base(level, description, port?.FullLocationDescription, preventsProgramExecution, port?.ParentProgram,
                   port != null && PortHelpers.IsParentVariantApplicable(port) ? port.ParentMacroVariant : null, tooltip, canBeIgnored)
        {
            Port = port ?? throw new ArgumentNullException(nameof(port));
            IsIgnored = isIgnored;
        }

        public Port Port { get; }
    }

    /// <summary>
    /// A problem of one filter instance.
    /// </summary>
    public abstract class FilterProblem : ProgramProblem
    {
        protected FilterProblem(FilterInstance filter, bool preventsProgramExecution, string description, ProgramProblemLevel level, string tooltip = null)
            : base(level, description, filter?.FullLocationDescription, preventsProgramExecution, filter?.ParentProgram, filter?.ParentVariant, tooltip, false)
        {
            Filter = filter ?? throw new ArgumentNullException(nameof(filter));
        }

        public FilterInstance Filter { get; }
    }
}
