/*
 * Undoable creation of a queue, using the Create and Remove steps of QueueCreateRemoveUndoAction:
 * Undo removes the queue and Redo creates it again, each returning that step's result.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System.Collections.Generic;

namespace WelreVio.Program
{
    internal class QueueCreateUndoAction : QueueCreateRemoveUndoAction
    {
        public QueueCreateUndoAction(QueuePort parameter) : base(parameter) { }

        public override string Name
        {
            get { return "Create Queue"; }
        }

        public override object Undo()
        {
            return Remove();
        }

        public override object Redo()
        {
            return Create();
        }
    }
}
