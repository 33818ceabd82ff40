using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Drawing;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// Stores and manipulates application data.
    /// </summary>
    public interface IClassesEditorModel
    {
        /// <summary>
        /// Represents the training configuration (classes).
        /// </summary>
        TrainingConfig Config { get; }

        /// <summary>
        /// Indicates if the thumbnails must be redrawn after changes.
        /// </summary>
        bool NeedsThumbnailRepaint { get; set; }

        /// <summary>
        /// Gets value indicating if new classes can be added.
        /// </summary>
        bool CanAddNewClass { get; }

        /// <summary>
        /// Called when the class has been removed.
        /// </summary>
        event Action<TrainingClass> ClassRemoved;

        /// <summary>
        /// Called when the class has been renamed.
        /// </summary>
        event Action<TrainingClass, string> ClassRenamed;

        /// <summary>
        /// Called when the class has been added.
        /// </summary>
        event Action<TrainingClass> ClassAdded;

        /// <summary>
        /// Called when the class color has been changed.
        /// </summary>
        event Action<TrainingClass, Color> ClassModified;

        /// <summary>
        /// Removes the specified class.
        /// </summary>
        /// <param name="classToRemove">The class to be removed.</param>
        void RemoveClass(TrainingClass classToRemove);

        /// <summary>
        /// Renames the class.
        /// </summary>
        /// <param name="toRename">The class to rename.</param>
        /// <param name="newName">The new name of the class.</param>
        void RenameClass(TrainingClass toRename, string newName);

        /// <summary>
        /// Adds a new class.
        /// </summary>
        /// <param name="newClass">The new class to add.</param>
        void AddClass(TrainingClass newClass);

        /// <summary>
        /// Changes class color.
        /// </summary>
        /// <param name="configClass">The class to modify.</param>
        /// <param name="color">The chosen color.</param>
        void ModifyClass(TrainingClass configClass, Color color);
    }
}
