/*
 * Drives the classes editor dialog: it reads classes from the model's TrainingConfig and fills the
 * view's colored list. For new, remove, rename and recolor commands it asks the user through
 * view-created dialogs, validates the input and reports the change to the model. The model only
 * raises events, so every refresh that follows relies on subscribers having updated Config.Classes
 * before the model call returns. Selection is an index into Config.Classes, so the list order must
 * match the config order.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using BravaRex;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    class ClassesEditorController : IClassesEditorController
    {
        readonly IClassesEditorView view;
        readonly IClassesEditorModel model;

        public ClassesEditorController(IClassesEditorView view, IClassesEditorModel model)
        {
            this.view = view;
            this.model = model;
        }

        /// <summary>
        /// Rebuilds the list inside a begin/end update pair. The old index is read before clearing
        /// and restored only on request, so callers passing false set the selection themselves
        /// afterwards.
        /// </summary>
        private void UpdateComboBox(bool preserveSelection = false)
        {
            view.ClassesListBeginUpdate();
            var selection = view.SelectedClassIndex;

            view.ClassesList.Clear();

            foreach (var modelClass in model.Config.Classes)
            {
                ListBoxWithColors.ColorTextPair pair = new ListBoxWithColors.ColorTextPair(modelClass.AsColor, modelClass.Name);
                view.ClassesList.Add(pair);
            }
            if (preserveSelection)
            {
                view.SelectedClassIndex = selection;
            }
            view.ClassesListEndUpdate();
        }

        /// <summary>
        /// Selects the first entry whose text equals the current class name, or -1 when none
        /// matches; with an empty list, the enabled state and selection are left untouched.
        /// </summary>
        public void Initialize()
        {
            UpdateComboBox(false);

            if (view.ClassesList.Count != 0)
            {
                view.ClassesListEnabled = true;

                var item = view.ClassesList
                    .OfType<ListBoxWithColors.ColorTextPair>()
                    .FirstOrDefault(it => it.Text == model.Config.CurrentClass.Name);

                if (item == null)
                {
                    view.SelectedClassIndex = -1;
                }
                else
                {
                    view.SelectedClassIndex = view.ClassesList.IndexOf(item);
                }
            }

            UpdateRemoveButtonState();
        }

        /// <summary>
        /// Warns and returns false on the first rule that fails: characters rejected by
        /// IsClassNameValid, then an empty name, then an exact, case-sensitive match with any
        /// existing class. A class therefore cannot keep its own current name.
        /// </summary>
        private bool ValidateName(string text)
        {
            if (!TrainingClass.IsClassNameValid(text))
            {
                view.ShowMessageBox(Translator.Tr("Invalid characters in name"), Translator.Tr("Class name can only contain alphanumeric characters."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (string.IsNullOrEmpty(text))
            {
                view.ShowMessageBox(Translator.Tr("Name is empty"), Translator.Tr("Class name cannot be empty"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (model.Config.Classes.Any(c => c.Name == text))
            {
                view.ShowMessageBox(Translator.Tr("Name already in use"), Translator.Tr("Select different one."), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a class with the least used suggested color and a free default name, then lets
        /// the user edit the name. After that it hands the class to the model and selects the last
        /// list entry, which assumes the new class ends up last in Config.Classes.
        /// </summary>
        public void NewClass()
        {
            if (!model.CanAddNewClass)
            {
                return;
            }

            TrainingClass mClass = new TrainingClass();

            //use suggested color, but with counter
            int[] examplesCounter = new int[TrainingClass.SuggestedColors.Length];
            // Classes are counted per suggested color by exact Color equality; a color that is not
            // in the table adds to no counter.
            foreach (var modelClass in model.Config.Classes)
            {
                for (int i = 0; i < examplesCounter.Length; i++)
                {
                    if (modelClass.AsColor == TrainingClass.SuggestedColors[i])
                    {
                        examplesCounter[i]++;
                        break;
                    }
                }
            }

            // Only a strictly smaller count replaces the pick, so ties go to the first color;
            // counts {2, 1, 1} yield index 1.
            var classIndex = 0;
            var counter = examplesCounter[0];
            for (int i = 1; i < examplesCounter.Length; i++)
            {
                if (counter > examplesCounter[i])
                {
                    classIndex = i;
                    counter = examplesCounter[i];
                }
            }

            var suggestedColor = TrainingClass.SuggestedColors[classIndex];
            // Alpha is forced to 255 whatever the suggested color's alpha is.
            mClass.Color = new Pixel(suggestedColor.R, suggestedColor.G, suggestedColor.B, 255);

            // First free name tries suffix "1", then "1", "2", "3"... since suffixNumber lags suffix; e.g.
            // with Class1 taken the result is Class2.
            string suffix = "1";
            int suffixNumber = 1;
            while (model.Config.Classes.Any(c => c.Name == $"{model.Config.NewClassNameTemplate}{suffix}"))
            {
                suffix = $"{suffixNumber}";
                ++suffixNumber;
            }
            
            mClass.Name = $"{model.Config.NewClassNameTemplate}{suffix}";

            using (IInputTextMessageBox messageBox = view.CreateInputBox())
            {
                messageBox.Text = Translator.Tr("Creating new class");
                messageBox.EditedText = mClass.Name;
                messageBox.Label = Translator.Tr("Enter a new class name");
                // Loops until ValidateName passes; any dialog result other than OK returns before
                // the model is told anything.
                do
                {
                    if (messageBox.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                } while (!ValidateName(messageBox.EditedText));

                mClass.Name = messageBox.EditedText;
                view.ClassesListInvalidate();
            }

            model.AddClass(mClass);

            UpdateRemoveButtonState();
            UpdateComboBox(false);
            view.SelectedClassIndex = view.ClassesList.Count - 1;
            view.ClassesListEnabled = true;

            UpdateTools();
        }

        /// <summary>
        /// Refuses to remove the last remaining class and does nothing without a selection. After
        /// confirmation, the selection moves to the same index clamped to the new last entry;
        /// removing index 3 of 4 classes selects index 2.
        /// </summary>
        public void RemoveClass()
        {
            if (model.Config.Classes.Count <= 1)
            {
                return;
            }

            int selection = view.SelectedClassIndex;
            if (selection == -1)
            {
                return;
            }

            TrainingClass tClass = model.Config.Classes[selection];

            // Only an explicit Cancel aborts; any other result goes on to the removal.
            if (view.ShowMessageBox(new ZENLEVIO.Forms.MessageBoxParameters()
            {
                Header = Translator.Tr("Are you sure to remove class?"),
                Message = Translator.Tr("Class \"{0}\" will be removed.", tClass.Name),
                Buttons = MessageBoxButtons.OKCancel,
                Icon = MessageBoxIcon.Warning,
                CustomOKText = Translator.Tr("&Remove"),
            }) == DialogResult.Cancel)
            {
                return;
            }

            model.RemoveClass(tClass);

            UpdateComboBox(false);
            UpdateRemoveButtonState();
            view.SelectedClassIndex = Math.Min(selection, view.ClassesList.Count - 1);
            if (view.SelectedClassIndex == -1)
            {
                view.ClassesListEnabled = false;
            }

            UpdateTools();

            model.NeedsThumbnailRepaint = true;
        }

        public void SelectionChanged()
        {
            UpdateTools();
        }

        /// <summary>
        /// A pick equal in ARGB to pure black or pure white is nudged to (1,1,1) or (254,254,254),
        /// so this dialog never assigns exactly those two colors.
        /// </summary>
        public void ChangeClassColor()
        {
            using (IColorDialog dialog = view.CreateColorDialog())
            {
                dialog.Color = model.Config.Classes[view.SelectedClassIndex].AsColor;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                Color selectedColor = dialog.Color;
                if (selectedColor.ToArgb() == Color.Black.ToArgb())
                {
                    selectedColor = Color.FromArgb(1, 1, 1);
                }

                if (selectedColor.ToArgb() == Color.White.ToArgb())
                {
                    selectedColor = Color.FromArgb(254, 254, 254);
                }

                model.ModifyClass(model.Config.Classes[view.SelectedClassIndex], selectedColor);

                view.ClassesListInvalidate();
            }
            // The list is rebuilt with the previous index kept, so the recolored entry stays
            // selected.
            UpdateComboBox(true);
            model.NeedsThumbnailRepaint = true;
        }

        public void RenameClass()
        {
            if (view.SelectedClassIndex == -1)
            {
                return;
            }

            using (IInputTextMessageBox messageBox = view.CreateInputBox())
            {
                messageBox.Text = Translator.Tr("Editing class name");
                messageBox.EditedText = model.Config.Classes[view.SelectedClassIndex].Name;
                messageBox.Label = Translator.Tr("Enter a new class name");
                do
                {
                    if (messageBox.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                } while (!ValidateName(messageBox.EditedText));

                model.RenameClass(model.Config.Classes[view.SelectedClassIndex], messageBox.EditedText);

                view.ClassesListInvalidate();
            }
            UpdateComboBox(true);
        }

        /// <summary>
        /// Removal stays disabled while at most one class exists, matching the guard in
        /// RemoveClass.
        /// </summary>
        private void UpdateRemoveButtonState()
        {
            view.RemoveButtonEnabled = model.Config.Classes.Count > 1;
        }

        /// <summary>
        /// Rename and color change require a non-empty list with a selected entry; the remove
        /// button is set separately by UpdateRemoveButtonState.
        /// </summary>
        private void UpdateTools()
        {
            var enableDelete = view.ClassesList.Count > 0 && view.SelectedClassIndex != -1;
            view.RenameButtonEnable = enableDelete;
            view.ChangeColorButtonEnabled = enableDelete;
        }
    }
}
