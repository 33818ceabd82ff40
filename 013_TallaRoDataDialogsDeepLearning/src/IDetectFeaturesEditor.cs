/*
 * Feature-detection editor that combines class selection, sample editing and class management. It
 * adds tool, display-mode, import/export and classes-editor events, a patch size with an
 * indicator, integer threshold and tolerance, and the current layer region.
 */
using BravaRex;
using System;
using TallaRo.Data.Dialogs.DeepLearning.Config;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IDetectFeaturesEditor : IEditorWithClassSelection, ISamplesEditor, IClassManager
    {
        event Action ToolChangeCommitted;
        event EventHandler DisplayModeChanged;

        event Action ImportButtonClicked;
        event Action<ExportSelectionType> ExportButtonClicked;

        int PatchSize { get; set; }
        bool PatchSizeIndicatorVisible { get; set; }
        int Threshold { get; set; }
        int Tolerance { get; set; }

        Region GetCurrentLayer();

        event EventHandler ClassesEditorButtonPressed;
    }
}
