namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The point location editor: its annotations are points of classes.
    /// </summary>
    interface IPointLocalizationEditor : ISamplesEditor, IEditorWithInstances, IEditorWithClassSelection, IClassManager
    {
    }
}
