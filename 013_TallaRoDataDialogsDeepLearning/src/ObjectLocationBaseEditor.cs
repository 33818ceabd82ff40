using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    /// <summary>
    /// The base of the editors whose annotations are object instances of classes (points,
    /// rectangles, instance masks): the class selector and the requests for objects that the
    /// controller answers.
    /// </summary>
    class ObjectLocationBaseEditor : SampleEditorBase
    {
        /// <summary>
        /// The classes the objects may take, as the controller last handed them.
        /// </summary>
        protected readonly List<ClassComboBoxItem> classesItems = new List<ClassComboBoxItem>();

        public event Action<TrainingObjectData> AddNewObjectRequested;
        public event Action<TrainingObject> SelectedObjectChanged;
        public event Action<TrainingClass> SetCurrentObjectClassRequested;
        public event Action<TrainingObject> RemoveSelectedObjectRequested;
        public event Action<TrainingObjectData, TrainingObject> ObjectUpdateRequested;
        public event EventHandler ClassesEditorButtonPressed;
        public event Action ImportButtonClicked;
        public event Action<ExportSelectionType> ExportButtonClicked;
        public event Action<string> SelectedClassChanged;

        protected void OnAddNewObjectRequested(TrainingObjectData data) => AddNewObjectRequested?.Invoke(data);

        protected void OnSelectedObjectChanged(TrainingObject trainingObject) => SelectedObjectChanged?.Invoke(trainingObject);

        protected void OnSetCurrentObjectClassRequested(TrainingClass trainingClass) => SetCurrentObjectClassRequested?.Invoke(trainingClass);

        protected internal void OnRemoveSelectedObjectRequested(TrainingObject trainingObject) => RemoveSelectedObjectRequested?.Invoke(trainingObject);

        protected void OnObjectUpdateRequested(TrainingObjectData data, TrainingObject trainingObject) => ObjectUpdateRequested?.Invoke(data, trainingObject);

        protected void OnClassesEditorButtonPressed(object sender, EventArgs e) => ClassesEditorButtonPressed?.Invoke(sender, e);

        protected void OnImportButtonClicked() => ImportButtonClicked?.Invoke();

        protected void OnExportButtonClicked(ExportSelectionType selection) => ExportButtonClicked?.Invoke(selection);

        protected void OnSelectedClassChanged(string name) => SelectedClassChanged?.Invoke(name);

        public void ClearClasses(bool invalidate)
        {
            classesItems.Clear();
            if (invalidate)
            {
                UpdateToolsPanelState();
                classSelector.Enabled = false;
            }
        }

        public void AddClasses(IEnumerable<TrainingClass> classes)
        {
            classesItems.Clear();
            classesItems.AddRange(classes.Select(c => new ClassComboBoxItem(c.Name, c.AsColor)));
            classSelector.AddClasses(classes);
        }

        /// <summary>
        /// "Change class" with one item a class; a click asks for the selected objects to take it.
        /// </summary>
        protected ToolStripMenuItem CreateChangeClassToolStripMenuItem()
        {
            var item = new ToolStripMenuItem(Translator.Tr("Change class"));
            foreach (var classItem in classesItems)
            {
                var trainingClass = new TrainingClass(classItem.Name, classItem.Color, false);
                item.DropDownItems.Add(classItem.Name, null, (s, e) => OnSetCurrentObjectClassRequested(trainingClass));
            }
            return item;
        }

        public void SelectClass(int no)
        {
            UpdateToolsPanelState();
            classSelector.SelectClassByIndex(no);
        }

        public void TrySelectClass(int index)
        {
            if (classSelector.CanSelectClass(index))
            {
                classSelector.SelectClassByIndex(index);
            }
        }
    }
}
