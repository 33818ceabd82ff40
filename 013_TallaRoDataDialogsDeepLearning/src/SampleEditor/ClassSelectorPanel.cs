using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TallaRo.Data.Dialogs.DeepLearning.Config;
using ZENLEVIO.Common;

namespace TallaRo.Data.Dialogs.DeepLearning.SampleEditor
{
    /// <summary>
    /// The strip above a sample editor that picks the class the user marks with, and opens the
    /// classes editor.
    /// </summary>
    public class ClassSelectorPanel : Panel
    {
        private readonly ComboBox classesCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Left, Width = 200 };
        private readonly List<TrainingClass> classes = new List<TrainingClass>();

        public ClassSelectorPanel()
        {
            var editButton = new Button { Text = Translator.Tr("Edit classes..."), Dock = DockStyle.Left, AutoSize = true };
            editButton.Click += (s, e) => ClassesEditorButtonPressed?.Invoke(this, EventArgs.Empty);
            Controls.Add(editButton);
            Controls.Add(classesCombo);
            classesCombo.SelectedIndexChanged += (s, e) =>
            {
                if (classesCombo.SelectedIndex >= 0)
                {
                    var selected = classes[classesCombo.SelectedIndex];
                    ClassChanged?.Invoke(selected.Name, selected.AsColor);
                }
            };
        }

        public event EventHandler ClassesEditorButtonPressed;

        public event Action<string, Color> ClassChanged;

        public void AddClasses(IEnumerable<TrainingClass> classesToAdd)
        {
            classes.Clear();
            classes.AddRange(classesToAdd);
            classesCombo.Items.Clear();
            classesCombo.Items.AddRange(classes.Select(c => (object)c.Name).ToArray());
            Enabled = true;
        }

        public bool CanSelectClass(int index) => index >= 0 && index < classes.Count;

        public void SelectClassByIndex(int index)
        {
            if (CanSelectClass(index))
            {
                classesCombo.SelectedIndex = index;
            }
        }

        public Color GetSelectedColor() => classesCombo.SelectedIndex >= 0 ? classes[classesCombo.SelectedIndex].AsColor : Color.Empty;
    }
}
