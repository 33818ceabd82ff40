namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Controls application bussines-logic, implements it's GUI-operations and is the link between model and view layers.
    /// </summary>
    public interface IClassesEditorController
    {
        // Called when the view has been created and prepares it for use.
        void Initialize();
        // Called when the user has requested a new class from the view.
        void NewClass();
        // Called when the user has requested a class removal from the view.
        void RemoveClass();
        // Called when the user has requested a class renaming from the view.
        void RenameClass();
        // Called when the list selets another class.
        void SelectionChanged();
        // called when the user presses the button for changing class color.
        void ChangeClassColor();
    }
}
