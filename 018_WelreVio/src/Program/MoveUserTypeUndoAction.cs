/*
 * Undoable move of a module user type between two program modules. Only the type's name and
 * locators for both modules are stored. Each call looks the type up again in UserTypeRepository
 * and asks the target module's program to move it. Unlike the swap-based actions, Redo always
 * targets the new module and Undo the previous one.
 */
using WelreVio.Repository;
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System;

namespace WelreVio.Program
{
    internal class MoveUserTypeUndoAction : UndoAction
    {
        private string userTypeName;
        private UndoProgramModuleLocator prevModule;
        private UndoProgramModuleLocator newModule;

        public MoveUserTypeUndoAction(
            ModuleUserType userType,
            ProgramModule prevModule, ProgramModule newModule)
        {
            userTypeName = userType.Name;
            this.prevModule = new UndoProgramModuleLocator(prevModule);
            this.newModule = new UndoProgramModuleLocator(newModule);
        }

        public override string Name
        {
            get { return "Move User Type"; }
        }

        private ModuleUserType GetUserType()
        {
            // The as-cast yields null both when no type has this name and when the found type is
            // not a ModuleUserType, so in either case the move is refused with an exception.
            ModuleUserType type = UserTypeRepository.GetUserType(userTypeName) as ModuleUserType;
            if (type == null)
            {
                throw new InvalidOperationException($"Unable to locate user type \"{userTypeName}\".");
            }
            return type;
        }

        public override object Redo()
        {
            ModuleUserType type = GetUserType();
            newModule.GetProgram().MoveModuleUserType(type, newModule.GetModule());
            return type;
        }

        public override object Undo()
        {
            ModuleUserType type = GetUserType();
            prevModule.GetProgram().MoveModuleUserType(type, prevModule.GetModule());
            return type;
        }
    }
}
