/*
 * Undoable change of a non-main program module's path. The module is always looked up by the path
 * it should currently have, so by the first Undo it must already sit at newPath. Each swap moves
 * it back to prevPath and exchanges the stored paths. With prev "a" and new "b", Undo finds "b"
 * and sets "a", then stores prev "b" and new "a".
 */
using WelreVio.UndoEngine;
using System;

namespace WelreVio.Program
{
    internal class ProgramModulePathChangeUndoAction : UndoAction
    {
        private ProgramModel program;
        private string prevPath;
        private string newPath;

        public ProgramModulePathChangeUndoAction(ProgramModule module, string newPath)
        {
            if (module == null || module.ParentProgram == null || module.IsMain || string.IsNullOrEmpty(module.Path))
            {
                throw new ArgumentException("Invalid module passed to module change undo action.");
            }
            if (string.IsNullOrEmpty(newPath))
            {
                throw new ArgumentException("Invalid new path passed to module change undo action.");
            }

            program = module.ParentProgram;
            prevPath = module.Path;
            this.newPath = newPath;
        }

        private object Swap()
        {
            ProgramModule module = program.FindModuleByPath(newPath);
            if (module == null || module.IsMain)
            {
                throw new InvalidOperationException($"Unable to locate program module \"{newPath}\".");
            }

            module.SetPath(prevPath);
            prevPath = newPath;
            // Taken from the module after SetPath, so the next lookup uses the path exactly as the
            // module stores it.
            newPath = module.Path;

            return module;
        }

        public override string Name
        {
            get { return "Change Program Module"; }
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
