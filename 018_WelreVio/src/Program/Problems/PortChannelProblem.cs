/*
 * Base for problems about an output's channel binding, passing fixed flags to the port problem
 * base; its helper looks up the output's channel in the parent macro's dataset.
 */
namespace WelreVio.Program.Problems
{
    /// <summary>
    /// Represents problem that is connected to an output's channel.
    /// </summary>
    public abstract class PortChannelProblem : PortProblem
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public PortChannelProblem(FilterInstanceOutput output, string description, bool preventsProgramExecution, ProgramProblemLevel level)
            : base(output, preventsProgramExecution, description, level, null, true, false)
        {
        }

        protected static ChannelInfo FindChannel(FilterInstanceOutput output)
        {
            if (output.ParentMacro.DataSet.HasChannel(output.Channel, out var channel))
            {
                return channel;
            }

            // A channel missing from the dataset yields ChannelInfo.Empty rather than an error.
            return ChannelInfo.Empty;
        }
    }
}
