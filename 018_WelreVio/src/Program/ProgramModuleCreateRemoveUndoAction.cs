/*
 * Shared base for undo actions that add or remove a non-main program module. The constructor
 * snapshots the module's program, path, saved path, exclusion flags and password hash, and whether
 * it is a not-loaded placeholder. Create rebuilds a module from that snapshot and adds it to the
 * program. Remove finds the module by the stored path and removes it, so the path links both
 * directions.
 */
using Amr.AsLibrary;
using WelreVio.UndoEngine;
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreVio.Program
{
    internal abstract class ProgramModuleCreateRemoveUndoAction : UndoAction
    {
        private ProgramModel program;
        private string path;
        private bool notLoaded;
        /// <summary>
        /// Protected so a subclass can refresh these from the module it just removed, as
        /// ProgramModuleCreateUndoAction does, before a later Create rebuilds it.
        /// </summary>
        protected bool excludeFromExecutable;
        protected bool excludeFromGeneratedCode;
        protected string lastSavedPath;
        protected string passwordHash;

        public ProgramModuleCreateRemoveUndoAction(ProgramModule module)
        {
            if (module == null)
            {
                throw new ArgumentNullException(nameof(module));
            }
            if (module.ParentProgram == null || module.IsMain)
            {
                throw new ArgumentException("Invalid module for create remove undo action.");
            }

            program = module.ParentProgram;
            path = module.Path;
            lastSavedPath = module.LastFullPath;
            excludeFromExecutable = module.ExcludeFromExecutable;
            excludeFromGeneratedCode = module.ExcludeFromGeneratedCode;
            passwordHash = module.PasswordHash;

            notLoaded = module is NotLoadedProgramModuleDummy;
        }

        protected object Create()
        {
            ProgramModule mod;
            if (notLoaded)
            {
                // A placeholder is rebuilt from program and path only; the other snapshotted
                // settings are used just for real modules.
                mod = new NotLoadedProgramModuleDummy(program, path);
            }
            else
            {
                mod = new ProgramModule(program, path, lastSavedPath, excludeFromExecutable, excludeFromGeneratedCode, passwordHash);
            }

            program.AddModule(mod);
            return mod;
        }

        protected ProgramModule Remove()
        {
            ProgramModule mod = program.FindModuleByPath(path);
            if (mod == null)
            {
                throw new InvalidOperationException($"Unable to locate program module \"{path}\".");
            }
            mod.Remove();
            return mod;
        }
    }
}
