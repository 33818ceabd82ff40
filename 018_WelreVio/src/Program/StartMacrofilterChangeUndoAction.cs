/*
 * Undoable change of the program's start macrofilter. Locators for the old and new start
 * macrofilters are stored. Undo makes the old one the start macrofilter of its parent program,
 * Redo makes the new one, and each returns the macrofilter it set.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;

namespace WelreVio.Program
{
    internal class StartMacrofilterChangeUndoAction : UndoAction
    {
        private UndoMacroLocator prevMacro;
        private UndoMacroLocator newMacro;

        public StartMacrofilterChangeUndoAction(Macrofilter prevMacro, Macrofilter newMacro)
        {
            this.prevMacro = new UndoMacroLocator(prevMacro);
            this.newMacro = new UndoMacroLocator(newMacro);
        }

        public override string Name
        {
            get { return "Change Start Macrofilter"; }
        }

        public override object Undo()
        {
            Macrofilter macrofilter = prevMacro.GetMacro();
            macrofilter.ParentProgram.SetStartMacrofilter(macrofilter);
            return macrofilter;
        }

        public override object Redo()
        {
            Macrofilter macrofilter = newMacro.GetMacro();
            macrofilter.ParentProgram.SetStartMacrofilter(macrofilter);
            return macrofilter;
        }
    }
}
