/*
 * Object-localization editor: sample and instance editing plus a template-edges request carrying a
 * PathsSizePair.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IObjectLocalizationEditor : ISamplesEditor, IEditorWithInstances, IEditorWithClassSelection, IClassManager
    {
        event Action<PathsSizePair> TemplateEdgesRequested;
    }
}
