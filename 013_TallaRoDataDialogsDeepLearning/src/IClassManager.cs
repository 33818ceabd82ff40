/*
 * Class-list capability shared by editors: it clears, selects by number and bulk-adds
 * TrainingClass items, and announces selection changes with a string.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using System;
using System.Collections.Generic;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    interface IClassManager
    {
        event Action<string> SelectedClassChanged;

        void ClearClasses(bool invalidate);
        void SelectClass(int no);
        void AddClasses(IEnumerable<TrainingClass> classes);
    }
}
