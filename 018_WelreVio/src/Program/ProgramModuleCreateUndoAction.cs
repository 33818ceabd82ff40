namespace WelreVio.Program
{
    internal class ProgramModuleCreateUndoAction : ProgramModuleCreateRemoveUndoAction
    {
        public ProgramModuleCreateUndoAction(ProgramModule module) : base(module) { }

        public override string Name
        {
            get { return "Add Program Module"; }
        }

        /// <summary>
        /// Recreates the module with the settings saved by the latest undo, not only those from
        /// when it was created.
        /// </summary>
        public override object Redo()
        {
            return Create();
        }

        public override object Undo()
        {
            ProgramModule mod = Remove();

            // In order to properly redo this action, we need to remember the props of removed module
            excludeFromExecutable = mod.ExcludeFromExecutable;
            excludeFromGeneratedCode = mod.ExcludeFromGeneratedCode;
            lastSavedPath = mod.LastFullPath;
            passwordHash = mod.PasswordHash;
            return null;
        }
    }
}
