/*
 * Instance-segmentation editor: the instance editor plus events for a newly created instance and
 * for splitting the current one.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IInstanceSegmentationEditor : IEditorWithInstances, IEditorWithClassSelection, IClassManager
    {

        event Action<TrainingObjectData> NewInstanceCreated;
        event Action CurrentInstanceSplitRequested;
    }
}
