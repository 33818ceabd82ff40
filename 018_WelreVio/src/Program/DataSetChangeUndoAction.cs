/*
 * Undoable change of a macrofilter's DataSet. The constructor reads the current DataSet as the new
 * value, so it is built after the change, with the old value passed in. Undo and Redo share one
 * swap that exchanges the two values, assigns the now-current one to the macrofilter found again
 * through its locator, and returns that macrofilter.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;

namespace WelreVio.Program
{
    internal class DataSetChangeUndoAction : UndoAction
    {
        private DataSetInfo prevDataSet;
        private DataSetInfo newDataSet;
        private readonly UndoMacroLocator macrofilter;

        public DataSetChangeUndoAction(Macrofilter macrofilter, DataSetInfo prevDataSet)
        {
            this.macrofilter = new UndoMacroLocator(macrofilter);
            this.prevDataSet = prevDataSet;
            newDataSet = macrofilter.DataSet;
        }

        private object Swap()
        {
            DataSetInfo tmp = prevDataSet;
            prevDataSet = newDataSet;
            newDataSet = tmp;

            macrofilter.GetMacro().DataSet = newDataSet;
            return macrofilter.GetMacro();
        }

        public override string Name
        {
            get { return "Set DataSet"; }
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
