/*
 * Undoable move of a queue to another program module. The queue is found by name each time, and
 * the stored module locator holds the module to move it to. The constructor records the queue's
 * module before the move, so the first Undo moves it back. Each swap exchanges the stored module
 * with the current one and reports the change through the program's change service.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System;
using System.Collections.Generic;

namespace WelreVio.Program
{
    internal class QueueInternalModuleChangeUndoAction : UndoAction
    {
        private UndoProgramModuleLocator module;
        private readonly string queueName;

        public QueueInternalModuleChangeUndoAction(QueuePort queuePort)
        {
            module = new UndoProgramModuleLocator(queuePort.ParentModule);
            queueName = queuePort.Name;
        }

        private object Swap()
        {
            QueuePort queuePort = module.GetProgram().FindQueue(queueName);
            if (queuePort == null)
            {
                throw new InvalidOperationException($"Unable to locate queue \"{queueName}\".");
            }

            UndoProgramModuleLocator newModule = new UndoProgramModuleLocator(queuePort.ParentModule);

            queuePort.InternalSetModule(module.GetModule());
            module = newModule;

            queuePort.ParentProgram.ChangeService.OnQueueChanged(queuePort);

            return queuePort;
        }

        public override string Name
        {
            get { return "Change Queue Parent Module"; }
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
