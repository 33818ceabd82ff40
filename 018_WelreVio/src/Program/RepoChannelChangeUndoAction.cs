/*
 * Undoable change of the channel chosen on a channel access block. The previous channel is passed
 * in and the new one is read from the block, so the action is built after the change. Undo and
 * Redo share a swap that exchanges the two values and assigns the now-current one to the block,
 * found again through its instance locator.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System;

namespace WelreVio.Program
{
    internal class RepoChannelChangeUndoAction : UndoAction
    {
        private ChannelInfo prevChannel;
        private ChannelInfo newChannel;
        private readonly UndoInstanceLocator instanceLocator;

        /// <summary>
        /// Throws when the located instance's filter type is not a channel access block, so a swap
        /// never writes to an unrelated filter.
        /// </summary>
        private ChannelAccessRepoItem GetChannelAccessItem() =>
            instanceLocator.GetInstance().FilterType as ChannelAccessRepoItem ??
                throw new InvalidOperationException("Filter instance is not a channel accessor");

        public RepoChannelChangeUndoAction(ChannelAccessRepoItem channelAccessItem, ChannelInfo prevChannel)
        {
            instanceLocator = new UndoInstanceLocator(channelAccessItem.Instance);
            this.prevChannel = prevChannel;
            newChannel = channelAccessItem.Channel;
        }

        private object Swap()
        {
            ChannelInfo tmp = prevChannel;
            prevChannel = newChannel;
            newChannel = tmp;

            GetChannelAccessItem().Channel = newChannel;

            return null;
        }

        public override string Name => "Select channel";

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
