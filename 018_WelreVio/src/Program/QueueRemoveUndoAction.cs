/*
 * Undoable removal of a queue, the mirror of QueueCreateUndoAction: Redo removes the queue through
 * the base class and Undo creates it again, each returning that step's result.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System.Collections.Generic;

namespace WelreVio.Program
{
    internal class QueueRemoveUndoAction : QueueCreateRemoveUndoAction
    {
        public QueueRemoveUndoAction(QueuePort parameter) : base(parameter) { }

        public override string Name
        {
            get { return "Remove Queue"; }
        }

        public override object Redo()
        {
            return Remove();
        }

        public override object Undo()
        {
            return Create();
        }
    }
}
