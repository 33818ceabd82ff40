/*
 * Undoable record of a channel-name change on one filter instance output. The output is held
 * through a locator and found again on each call. Undo and Redo run the same swap, so they must
 * alternate: each call exchanges the two stored names and writes the newly current one to Channel.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;

namespace WelreVio.Program
{
    internal class BindedChannelChangeUndoAction : UndoAction
    {
        private string prevChannelName;
        private string newChannelName;
        private readonly UndoInstanceOutputLocator output;


        public BindedChannelChangeUndoAction(FilterInstanceOutput output, string prevChannelName, string newChannelName)
        {
            this.output = new UndoInstanceOutputLocator(output);

            this.prevChannelName = prevChannelName;
            this.newChannelName = newChannelName;
        }

        private object Swap()
        {
            string tmp = prevChannelName;
            prevChannelName = newChannelName;
            newChannelName = tmp;

            output.GetInstanceOutput().Channel = newChannelName;

            return null;
        }

        public override string Name => "Bind channel";

        public override object Undo()
        {
            return Swap();
        }

        public override object Redo()
        {
            return Swap();
        }
    }
}
