using System;
using static ZENLEVIO.Common.Translator;

namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Problem that notifies that the channel bound to an output is not found in the dataset.
    /// </summary>
    public class PortChannelNotFound : PortChannelProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="output">Output whose channel is not found.</param>
        public PortChannelNotFound(FilterInstanceOutput output)
            : base(output ?? throw new ArgumentNullException(nameof(output)), Tr("Bound channel '{0}' is not found in the Dataset '{1}'.", output.Channel, output.ParentMacro.DataSet.Name),
                   false, ProgramProblemLevel.Error)
        {
        }

        public override IProgramProblem FindSibling(ProgramModel clonedModel)
        {
            return new PortChannelNotFound(Port.FindSibling(clonedModel) as FilterInstanceOutput);
        }
    }
}
