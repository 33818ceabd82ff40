/*
 * Wires a model, view and controller into one classes editor dialog and re-raises the model's add,
 * remove, rename and color events as its own. The TrainingConfig constructor builds all three
 * parts, links the view back to the controller and disables class creation when the model allows
 * no more classes. The other constructor accepts ready-made parts and does neither of those two
 * steps. Disposing the editor disposes only the view.
 */
using TallaRo.Data.Dialogs.DeepLearning.Config;
using WelreVio.Controls;
using BravaRex;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    public class ClassesEditor : IClassesEditor
    {
        /// <summary>
        /// The editor's model.
        /// </summary>
        readonly IClassesEditorModel model;

        /// <summary>
        /// The editor's controller.
        /// </summary>
        readonly IClassesEditorController controller;

        /// <summary>
        /// The editor's window.
        /// </summary>
        readonly IClassesEditorView view;

        /// <summary>
        /// The controller needs both the view and the model, so it is built last and then handed to
        /// the view.
        /// </summary>
        public ClassesEditor(TrainingConfig config)
        {
            model = new ClassesEditorModel(config);
            view = new ClassesEditorView();
            controller = new ClassesEditorController(view, model);

            view.Controller = controller;
            view.ClassCreationDisabled = !model.CanAddNewClass;

            InitEvents();
        }

        /// <summary>
        /// Parametrized constructor allows to replace model, controller and view with mocks during testing.
        /// </summary>
        public ClassesEditor(IClassesEditorModel model, IClassesEditorController controller, IClassesEditorView view)
        {
            this.model = model;
            this.controller = controller;
            this.view = view;

            InitEvents();
        }

        /// <summary>
        /// Reads straight through to the model, where the controller raises the flag after removals
        /// and color changes.
        /// </summary>
        public bool NeedsThumbnailRepaint => model.NeedsThumbnailRepaint;

        public int SelectedClassIndex => view.SelectedClassIndex;

        public event Action<TrainingClass> ClassRemoved;

        public event Action<TrainingClass, string> ClassRenamed;

        public event Action<TrainingClass> ClassAdded;

        public event Action<TrainingClass, Color> ClassModified;

        public void Dispose()
        {
            view.Dispose();
        }

        public DialogResult ShowDialog(IWin32Window parent)
        {
            return view.ShowDialog(parent);
        }

        private void InitEvents()
        {
            // Each lambda reads the outer event when the model raises, so subscribers added after
            // construction still receive the events; the ?. skips the call when nobody listens.
            model.ClassRemoved += (@class) => { ClassRemoved?.Invoke(@class); };
            model.ClassRenamed += (@class, name) => { ClassRenamed?.Invoke(@class, name); };
            model.ClassAdded += (@class) => { ClassAdded?.Invoke(@class); };
            model.ClassModified += (@class, color) => { ClassModified?.Invoke(@class, color); };
        }
    }
}
