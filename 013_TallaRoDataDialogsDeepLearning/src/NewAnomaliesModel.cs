/*
 * Holds the TrainingConfig and a repaint flag for the classes editor, and turns each edit request
 * into an event without changing Config itself, so subscribers must apply the change.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ClassesEditorModel : IClassesEditorModel
    {
        public TrainingConfig Config { get; }

        /// <summary>
        /// Raised by the controller after removals and color changes; nothing here clears it.
        /// </summary>
        public bool NeedsThumbnailRepaint { get; set; }

        /// <summary>
        /// Read from the config on each access rather than cached.
        /// </summary>
        public bool CanAddNewClass => Config.CanAddNewClass;

        public event Action<TrainingClass> ClassRemoved;

        public event Action<TrainingClass, string> ClassRenamed;

        public event Action<TrainingClass> ClassAdded;

        public event Action<TrainingClass, Color> ClassModified;

        public ClassesEditorModel(TrainingConfig config)
        {
            Config = config;
        }

        public void RemoveClass(TrainingClass classToRemove)
        {
            ClassRemoved?.Invoke(classToRemove);
        }

        public void RenameClass(TrainingClass toRename, string newName)
        {
            ClassRenamed?.Invoke(toRename, newName);
        }

        public void AddClass(TrainingClass newClass)
        {
            ClassAdded?.Invoke(newClass);
        }

        public void ModifyClass(TrainingClass configClass, Color color)
        {
            ClassModified?.Invoke(configClass, color);
        }
    }
}
