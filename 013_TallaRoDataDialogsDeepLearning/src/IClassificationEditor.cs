/*
 * Editor that requests the classes editor and removal of the current element.
 */
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IClassificationEditor
    {
        event EventHandler ClassesEditorButtonPressed;
        event Action RemoveCurrentElementRequested;
    }
}
