/*
 * Undoable change of the queue that a queue access block points to. The block is found through its
 * filter instance locator and the queue through a queue locator, where null means no queue. The
 * queue given to the constructor is the one restored by the first Undo. Each swap installs the
 * stored queue, keeps a locator for the queue it replaced, and returns the block's description.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using WelreVio.Program;
using System;
using System.Collections.Generic;

namespace WelreVio.Program
{
    internal class QueueAccessPortChangeCreateUndoAction : UndoAction
    {
        private UndoInstanceLocator instance;
        private UndoQueueLocator queue;

        public QueueAccessPortChangeCreateUndoAction(QueueAccessRepoItem desc, QueuePort queue)
        {
            if (desc.Instance == null)
            {
                throw new ArgumentException("Queue access block description without instance passed to undo locator.");
            }

            instance = new UndoInstanceLocator(desc.Instance);

            if (queue == null)
            {
                this.queue = null;
                return;
            }

            this.queue = new UndoQueueLocator(queue);
        }

        protected QueueAccessRepoItem GetDesc()
        {
            // Resolved afresh on every call; if the instance's filter type is no longer a queue
            // access block, the action fails with an exception.
            FilterInstance instance = this.instance.GetInstance();
            QueueAccessRepoItem desc = instance.FilterType as QueueAccessRepoItem;
            if (desc == null)
            {
                throw new InvalidOperationException($"Instance \"{instance.FullLocationDescription}\" is not a queue access block.");
            }

            return desc;
        }

        private object Swap()
        {
            QueueAccessRepoItem desc = GetDesc();
            QueuePort queue = this.queue?.GetQueue();


            UndoQueueLocator currentQueue = desc.Queue != null ? new UndoQueueLocator(desc.Queue) : null;
            desc.InternalSetQueue(queue);
            this.queue = currentQueue;

            return desc;
        }

        public override string Name
        {
            get { return "Change queue port"; }
        }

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
