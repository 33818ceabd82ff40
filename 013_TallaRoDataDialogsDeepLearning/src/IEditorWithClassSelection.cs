/*
 * Editors implementing this accept a request to select a class by index.
 */
namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IEditorWithClassSelection
    {
        void TrySelectClass(int index);
    }
}
