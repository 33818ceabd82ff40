/*
 * A search field built from a prompt label, a text box, a cancel button and an optional
 * advanced-search button. Enter in the box, or DoSearch, trims the text. If text remains, it
 * stores the text, enables cancel and raises Search; if nothing remains, it falls through to
 * cancellation. Escape, the cancel button or CancelSearch clear the box and disable cancel, and
 * raise SearchCancel only if a search was active. The searchActive and searchText fields carry the
 * state between these paths, and OnLayout places every child by hand on each layout pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZENLEVIO.Common;
using ZENLEVIO.Controls.Properties;

namespace ZENLEVIO.Controls
{
    public class SearchBox : UserControl, ITranslatableControl
    {
        #region Private Fields

        /// <summary>
        /// True from a successful OnDoSearch until the next OnCancelSearch; it gates both the
        /// SearchText getter and whether SearchCancel is raised.
        /// </summary>
        protected bool searchActive;
        /// <summary>
        /// The trimmed text of the last started search, set to null on cancel; the edit box may
        /// meanwhile hold newer text that has not been searched.
        /// </summary>
        private string searchText;

        private IContainer components;
        protected Label lblPrompt;
        protected TextBox txSearch;
        protected SearchBoxButton btCancel;
        protected ToolTip toolTip;
        protected SearchBoxButton btAdvancedSearch;

        #endregion

        #region SearchEventHandler Delegate/EventArgs

        public delegate void SearchEventHandler(object sender, SearchEventArgs e);

        /// <summary>
        /// Carries the already trimmed text that started the search.
        /// </summary>
        public class SearchEventArgs : EventArgs
        {
            public SearchEventArgs(string text)
            {
                SearchText = text;
            }

            public string SearchText { get; set; }
        }

        #endregion
        #region Public Events

        public event SearchEventHandler Search;

        public event EventHandler SearchCancel;

        /// <summary>
        /// Handlers are attached directly to the advanced-search button's Click, so the sender they
        /// receive is that button, not this control.
        /// </summary>
        public event EventHandler AdvancedSeach_Click {
            add { btAdvancedSearch.Click += value; }
            remove { btAdvancedSearch.Click -= value; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchBox()
        {
            InitializeComponent();
            // Both button images are scaled for the current DPI here and disposed again in
            // Dispose.
            btCancel.Image = TallaRo.Controls.HighDPIHelper.ScaleImage(Resources.cancel);
            btAdvancedSearch.Image = TallaRo.Controls.HighDPIHelper.ScaleImage(Resources.advancedSearch);
            // Registers this control for translation; the localized tool tips and prompt are
            // applied in Retranslate.
            Translator.RegisterTranslation(this);
        }
        #endregion
        #region Retranslation
        public void Retranslate()
        {
            toolTip.SetToolTip(btCancel, Translator.Tr("Cancel current search"));
            toolTip.SetToolTip(btAdvancedSearch, Translator.Tr("Advanced Search Options..."));
            lblPrompt.Text = Translator.Tr("Search") + ":";
            // The prompt label auto-sizes to its new text, so the text box and buttons must be
            // placed again.
            PerformLayout();
        }

        public bool IsTranslatableControlDisposed()
        {
            return IsDisposed;
        }
        #endregion
        #region Properties

        [DefaultValue(false)]
        [Category("Behavior")]
        public bool AdvancedSearchButtonVisible {
            get { return btAdvancedSearch.Visible; }
            set
            {
                btAdvancedSearch.Visible = value;
                // Showing or hiding this button moves the cancel button and the right end of the
                // text box, so layout is redone.
                PerformLayout();
            }
        }

        /// <summary>
        /// Gets whether or not a search is currently active
        /// </summary>
        public bool IsSearchActive
        {
            get { return searchActive; }
        }

        /// <summary>
        /// Gets or sets the text that is being searched
        /// </summary>
        public string SearchText
        {
            get
            {
                // Returns empty while no search is active, even if the edit box holds text, so
                // callers only see text that was actually searched.
                if (!searchActive)
                    return string.Empty;

                return searchText ?? string.Empty;
            }
            set
            {
                // Only fills the edit box; the search state and searchText change only on Enter or
                // DoSearch.
                txSearch.Text = value ?? string.Empty;
                txSearch.SelectionLength = 0;
                // Clears any selection and puts the caret after the last character.
                txSearch.SelectionStart = txSearch.Text.Length;
            }
        }

        /// <summary>
        /// Gets or sets the text in the edit control
        /// </summary>
        public string EditorText
        {
            // Raw box contents, untrimmed and independent of whether a search is active.
            get { return txSearch.Text; }
            set { txSearch.Text = value; }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Starts a search on the content of the edit control
        /// </summary>
        public void DoSearch()
        {
            // Uses the same trimming path as Enter, so blank text cancels instead of searching.
            OnDoSearch(txSearch.Text);
        }

        /// <summary>
        /// Cancels the current search
        /// </summary>
        public void CancelSearch()
        {
            OnCancelSearch();
        }

        /// <summary>
        /// Focus the editor control and select all the current content
        /// </summary>
        public void FocusSearch()
        {
            txSearch.Focus();
            txSearch.SelectAll();
        }
        #endregion
        #region Protected Properties

        /// <summary>
        /// Called when the control is resized or it's font has changed
        /// </summary>
        /// <param name="e">See MSDN</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Get client area, without padding
            int availableWidth = ClientRectangle.Width - Padding.Horizontal;
            int availableHeight = ClientRectangle.Height - Padding.Vertical;

            // Re-align text-lines
            lblPrompt.Top = Padding.Top + (availableHeight - lblPrompt.Height) / 2;
            // Each child is centred vertically; with 20 pixels available, a 20-high text box gets
            // Top 0 and an 18-high button gets Top 1.
            txSearch.Top = Padding.Top + (availableHeight - txSearch.Height) / 2;
            btCancel.Top = Padding.Top + (availableHeight - btCancel.Height) / 2;
            btAdvancedSearch.Top = Padding.Top + (availableHeight - btAdvancedSearch.Height) / 2;

            // Re-align label and buttons
            lblPrompt.Left = ClientRectangle.Left + Padding.Left + lblPrompt.Margin.Left;
            if (btAdvancedSearch.Visible)
            {
                // The narrowest width that still fits the label, both buttons and one spare pixel;
                // below it the buttons stop moving left and spill past the right edge rather than
                // covering the label.
                int minRightMargin = lblPrompt.Width + lblPrompt.Margin.Horizontal
                    + btCancel.Width + btCancel.Margin.Horizontal
                    + btAdvancedSearch.Width + btAdvancedSearch.Margin.Horizontal
                    + 1;
                btAdvancedSearch.Left = Math.Max(availableWidth, minRightMargin) - btAdvancedSearch.Width - btAdvancedSearch.Margin.Right;
                btCancel.Left = btAdvancedSearch.Left - btAdvancedSearch.Margin.Left - btCancel.Width - btCancel.Margin.Right;
            }
            else
            {
                int minRightMargin = lblPrompt.Width + lblPrompt.Margin.Horizontal
                                     + btCancel.Width + btCancel.Margin.Horizontal
                                     + 1;
                // Example with the designer sizes and the advanced button hidden: a 44-wide label
                // with margins 1 and 3 plus an 18-wide cancel button with no margins gives a
                // minimum of 67, and at width 265 the cancel button lands at Left 247.
                btCancel.Left = Math.Max(availableWidth, minRightMargin) - btCancel.Width - btCancel.Margin.Right;
            }

            // Resize edit control so it doesn't overlap the the buttons
            txSearch.Left = lblPrompt.Right + lblPrompt.Margin.Right + txSearch.Margin.Left;
            // Continuing that example, the label sits at Left 1 and ends at 45, so the text box
            // starts at 48 and is 247 - 0 - 48 - 1 = 198 wide; the floor of 2 keeps the width
            // positive when the control is very narrow.
            txSearch.Width = Math.Max(2, btCancel.Left - btCancel.Margin.Left - txSearch.Left - txSearch.Margin.Right);
        }
        #endregion
        #region Virtual methods

        /// <summary>
        /// Called when the search should be performed
        /// </summary>
        /// <param name="text">The text to search</param>
        protected virtual void OnDoSearch(string text)
        {
            // Trim and report nothing?  Then cancel out
            if (text != null)
                text = text.Trim();
            // Null or whitespace-only text, such as three spaces, counts as a cancel request
            // rather than a search.
            if (String.IsNullOrEmpty(text))
            {
                OnCancelSearch();
                return;
            }

            // Activate the search
            searchActive = true;
            // Search is raised on every call with non-empty text, including a repeat of the search
            // already active.
            btCancel.Enabled = true;
            searchText = text;

            // Notify the application
            if (Search != null)
                Search(this, new SearchEventArgs(text));
        }

        /// <summary>
        /// Called when the search should be cancelled
        /// </summary>
        protected virtual void OnCancelSearch()
        {
            // Clear the edit control and deactivate the search
            txSearch.Text = String.Empty;
            // The box is cleared and cancel disabled even when no search is active, but
            // SearchCancel fires only on the change from active to inactive, so repeated Escape
            // presses raise it once.
            searchText = null;
            btCancel.Enabled = false;
            if (searchActive == false)
                return;
            searchActive = false;

            // Notify the application
            if (SearchCancel != null)
                SearchCancel(this, EventArgs.Empty);
        }
        #endregion
        #region Events

        /// <summary>
        /// Called when the user clicks the cancel button
        /// </summary>
        /// <param name="sender">See MSDN</param>
        /// <param name="e">See MSDN</param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            OnCancelSearch();
        }

        /// <summary>
        /// Called when the editor key is pressed
        /// </summary>
        /// <param name="sender">See MSDN</param>
        /// <param name="e">See MSDN</param>
        private void txSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape; marking it handled keeps the character from reaching the
            // text box.
            if (e.KeyChar == (char) 27)
            {
                OnCancelSearch();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called just before a key-down message is interpreted and dispatched
        /// </summary>
        /// <param name="sender">See MSDN</param>
        /// <param name="e">See MSDN</param>
        private void txSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // We need this to intercept keys before the parent form's ProcessDialogkey does
            if (e.KeyCode == Keys.Escape && e.Alt == false && e.Control == false)
                e.IsInputKey = true;
        }

        /// <summary>
        /// Called when a key is pressed
        /// </summary>
        /// <param name="sender">See MSDN</param>
        /// <param name="e">See MSDN</param>
        private void txSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs a search on the current text, and SuppressKeyPress stops the Enter
            // character from producing a KeyPress in the box.
            if (e.KeyCode == Keys.Return)
            {
                OnDoSearch(txSearch.Text);
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            else
            {
                // Other keys are re-raised as this control's own KeyDown, so handlers on the
                // SearchBox see keys typed into the inner text box; key-up is forwarded the same
                // way below.
                OnKeyDown(e);
            }
        }

        private void txSearch_KeyUp(object sender, KeyEventArgs e)
        {
            OnKeyUp(e);
        }




        #endregion

        /// <summary>
        /// The container owns the tool tip; the button images were created by ScaleImage in the
        /// constructor, so they are released here as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            btAdvancedSearch?.Image.Dispose();
            btCancel?.Image.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the children with the cancel button disabled and the advanced-search button
        /// hidden; the positions set here are overwritten by OnLayout.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            lblPrompt = new Label();
            txSearch = new TextBox();
            btCancel = new SearchBoxButton();
            toolTip = new ToolTip(components);
            btAdvancedSearch = new SearchBoxButton();
            SuspendLayout();

            lblPrompt.AutoSize = true;
            lblPrompt.Location = new Point(0, 3);
            lblPrompt.Margin = new Padding(1, 0, 3, 0);
            lblPrompt.Name = "lblPrompt";
            lblPrompt.Size = new Size(44, 13);
            lblPrompt.TabIndex = 0;
            lblPrompt.Text = "Search:";

            txSearch.Location = new Point(50, 0);
            txSearch.Margin = new Padding(0, 0, 1, 0);
            txSearch.Name = "txSearch";
            txSearch.Size = new Size(161, 20);
            txSearch.TabIndex = 1;
            txSearch.WordWrap = false;
            txSearch.KeyDown += new KeyEventHandler(txSearch_KeyDown);
            txSearch.KeyPress += new KeyPressEventHandler(txSearch_KeyPress);
            txSearch.KeyUp += new KeyEventHandler(txSearch_KeyUp);
            txSearch.PreviewKeyDown += new PreviewKeyDownEventHandler(txSearch_PreviewKeyDown);

            btCancel.Enabled = false;
            btCancel.Location = new Point(218, 1);
            btCancel.Margin = new Padding(0);
            btCancel.Name = "btCancel";
            btCancel.Size = new Size(18, 18);
            btCancel.TabIndex = 2;
            btCancel.TabStop = false;
            btCancel.Click += new EventHandler(btCancel_Click);

            btAdvancedSearch.Location = new Point(236, 1);
            btAdvancedSearch.Margin = new Padding(0);
            btAdvancedSearch.Name = "btAdvancedSearch";
            btAdvancedSearch.Size = new Size(18, 18);
            btAdvancedSearch.TabIndex = 3;
            btAdvancedSearch.TabStop = false;
            btAdvancedSearch.Visible = false;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(btAdvancedSearch);
            Controls.Add(btCancel);
            Controls.Add(txSearch);
            Controls.Add(lblPrompt);
            Name = "SearchBox";
            Size = new Size(265, 20);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
