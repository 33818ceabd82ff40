/*
 * Undoable edit of a queue port's name, parent module, access, data type, default data and maximum
 * size. The constructor snapshots the port before the edit and takes the new name; afterwards the
 * port is found by its current name through the program's FindExternal. Undo and Redo share one
 * swap. It captures the port's present properties, applies the stored ones through SetProperties,
 * then keeps the captured set for the next call.
 */
using WelreVio.UndoEngine;
using WelreVio.UndoEngine.Locator;
using System;
using System.Collections.Generic;

namespace WelreVio.Program
{
    internal class QueueChangeUndoAction : UndoAction
    {
        private string prevName;
        private string newName;
        private UndoProgramModuleLocator parentModule;
        private GlobalParameterAccess access;
        private string dataType;
        private Amr.Data defaultData;
        private int maxQueueSize;

        public QueueChangeUndoAction(QueuePort port, string newName)
        {
            prevName = port.Name;
            this.newName = newName;
            parentModule = new UndoProgramModuleLocator(port.ParentModule);
            access = port.Access;
            // The type is kept as its full type expression string and rebuilt as a PinDataType
            // when applied.
            dataType = port.DataType.GetFullTypeExpression();
            defaultData = port.DefaultData.Clone();
            maxQueueSize = port.MaxQueueSize;
        }

        private object Swap()
        {
            // When "Q1" was renamed to "Q2", Undo finds "Q2" and restores "Q1" and the old
            // settings. It then stores "Q2" as prevName and "Q1" as newName, so Redo looks up "Q1"
            // next.
            QueuePort port = parentModule.GetProgram().FindExternal(newName) as QueuePort;
            if (port == null)
            {
                throw new InvalidOperationException($"Unable to locate queue \"{newName}\".");
            }

            UndoProgramModuleLocator newParentModule = new UndoProgramModuleLocator(port.ParentModule);
            GlobalParameterAccess newAccess = port.Access;
            string newDataType = port.DataType.GetFullTypeExpression();
            Amr.Data newDefaultData = port.DefaultData.Clone();
            int newMaxQueueSize = port.MaxQueueSize;

            port.SetProperties(
                prevName, parentModule.GetModule(), access,
                new PinDataType(dataType), defaultData, maxQueueSize);

            prevName = newName;
            newName = port.Name;
            parentModule = newParentModule;
            access = newAccess;
            dataType = newDataType;
            defaultData = newDefaultData;
            maxQueueSize = newMaxQueueSize;

            return port;
        }

        public override string Name
        {
            get { return "Edit Queue"; }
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
