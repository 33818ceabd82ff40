/*
 * Editor for object instances. It raises add, select, reclassify, remove and update requests for
 * TrainingObject items, and selects an object on demand. It adds classes-editor, import and export
 * events to class selection and management.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IEditorWithInstances : IEditorWithClassSelection, IClassManager
    {
        event Action<TrainingObjectData> AddNewObjectRequested;
        event Action<TrainingObject> SelectedObjectChanged;
        event Action<TrainingClass> SetCurrentObjectClassRequested;
        event Action<TrainingObject> RemoveSelectedObjectRequested;
        void SelectObject(TrainingObject mask);
        event Action<TrainingObjectData, TrainingObject> ObjectUpdateRequested;

        event EventHandler ClassesEditorButtonPressed;

        event Action ImportButtonClicked;
        event Action<ExportSelectionType> ExportButtonClicked;
    }
}
