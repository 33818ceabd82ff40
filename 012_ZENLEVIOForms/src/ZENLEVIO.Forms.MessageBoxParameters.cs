/*
 * Holds the settings for one custom message box: owner window, icon, buttons, texts, checkbox
 * state, links and input text. The constructor pre-fills every button caption with a translated
 * default, and callers change whichever properties they need.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZENLEVIO.Common;

namespace ZENLEVIO.Forms {
  public class MessageBoxParameters {
    public IWin32Window Owner { get; set; }
    public MessageBoxIcon Icon { get; set; }
    public MessageBoxButtons Buttons { get; set; }
    public string Title { get; set; }
    public string Header { get; set; }
    public string Message { get; set; }
    public string Details { get; set; }
    public string InlineDetails { get; set; }
    public string AdditionalDetails { get; set; }
    public string CustomYesText { get; set; }
    public string CustomNoText { get; set; }
    public string CustomOKText { get; set; }
    public string CustomCancelText { get; set; }
    public string CustomAbortText { get; set; }
    public string CustomIgnoreText { get; set; }
    public string CustomRetryText { get; set; }
    public DialogResult AcceptingButton { get; set; }
    public DialogResult CancellingButton { get; set; }
    public string CheckboxText { get; set; }
    public bool CheckboxChecked { get; set; }
    /// <summary>
    /// Not set by the constructor, so this stays null unless the caller assigns a list.
    /// </summary>
    public List<MessageBox.Link> Links { get; set; }
    public string InputText { get; set; }
    public bool TopMost { get; set; }

    /// <summary>
    /// Each default caption goes through Translator.Tr. The "&amp;" marks the access-key letter in
    /// Windows Forms button text. Text properties not set here start as null.
    /// </summary>
    public MessageBoxParameters() {
      this.CustomYesText = Translator.Tr("&Yes");
      this.CustomNoText = Translator.Tr("&No");
      this.CustomAbortText = Translator.Tr("&Abort");
      this.CustomRetryText = Translator.Tr("&Retry");
      this.CustomIgnoreText = Translator.Tr("&Ignore");
      this.CustomCancelText = Translator.Tr("&Cancel");
      this.CustomOKText = Translator.Tr("&OK");
    }

    /// <summary>
    /// Only Header is shown. A null Header gives empty quotes, because concatenating null adds
    /// nothing.
    /// </summary>
    public override string ToString() {
      return "[MessageBoxParameters] Header: \"" + this.Header + "\"";
    }
  }
}
