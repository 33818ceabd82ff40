/*
 * Removal of a program module as an undo action: Undo rebuilds the module from the base-class
 * snapshot and returns it, while Redo removes it again and returns null.
 */
namespace WelreVio.Program
{
    internal class ProgramModuleRemoveUndoAction : ProgramModuleCreateRemoveUndoAction
    {
        public ProgramModuleRemoveUndoAction(ProgramModule module) : base(module) { }
        public override string Name
        {
            get { return "Remove Program Module"; }
        }

        public override object Undo()
        {
            return Create();
        }

        public override object Redo()
        {
            Remove();
            return null;
        }
    }
}
