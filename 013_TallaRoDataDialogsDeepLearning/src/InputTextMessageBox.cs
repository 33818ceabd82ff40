/*
 * Wraps the custom message box as a text-input dialog: ShowDialog shows Text as the title, Label
 * as the header and EditedText in the edit field, with OK and Cancel buttons.
 */
using System.Windows.Forms;
using ZENLEVIO.Forms;

namespace TallaRo.Data.Dialogs.DeepLearning
{
    internal class InputTextMessageBox : IInputTextMessageBox
    {
        public string Label { get; set; }
        public string EditedText { get; set; }
        public string Text { get; set; }
        public void Dispose()
        {
        }

        public DialogResult ShowDialog()
        {
            var param = new MessageBoxParameters();
            param.Title = Text;
            param.Header = Label;
            param.InputText = EditedText;
            param.Buttons = MessageBoxButtons.OKCancel;
            param.Icon = MessageBoxIcon.Question;

            DialogResult result = ZENLEVIO.Forms.MessageBox.ShowCustom(param);
            // The box writes the user's input back into the parameters object, so EditedText is
            // copied from it whichever button closed the box.
            EditedText = param.InputText;
            return result;
        }
    }
}
