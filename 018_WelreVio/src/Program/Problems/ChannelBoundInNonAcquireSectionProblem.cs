using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that an output outside of the ACQUIRE section is bound to a channel.
    /// </summary>
    public class ChannelBoundInNonAcquireSectionProblem : PortProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="port">Output bound to a channel.</param>
        public ChannelBoundInNonAcquireSectionProblem(FilterInstanceOutput port)
            : base(port ?? throw new ArgumentNullException(nameof(port)), true, Tr("Output can only be bound to the filmstrip channel in the ACQUIRE section."),
                ProgramProblemLevel.Error,  Tr("Either unbind the channel or move the parent filter to the ACQUIRE section."), true, false)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            // If the sibling is not a FilterInstanceOutput, the cast gives null and the
            // constructor throws.
            return new ChannelBoundInNonAcquireSectionProblem(Port.FindSibling(clonedModel) as FilterInstanceOutput);
        }
    }
}
