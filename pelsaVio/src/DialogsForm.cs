/*
 * Shows a small modal text-input dialog and returns the pressed button with the entered text. Get
 * builds the form and runs it with ShowDialog; the buttons close it through their DialogResult,
 * and OnFormClosing keeps it open while the validation callback rejects the text of an OK close.
 */
using System;
using System.Windows.Forms;

namespace ELSAVIO.Common.Dialogs
{
    /// <summary>What a dialog's validation callback says about the entered text.</summary>
    public enum DialogValidationResult
    {
        Success,
        InvalidInput
    }

    /// <summary>
    /// Small input dialogs. Get shows one modally and returns the button pressed and the text;
    /// OK is refused while the validation callback reports invalid input.
    /// </summary>
    public class DialogsForm : Form
    {
        public enum Dialog
        {
            TextBoxDialog
        }

        private readonly TextBox _textBox = new TextBox { Dock = DockStyle.Top };
        /// <summary>
        /// May be null; with no callback every OK close is accepted.
        /// </summary>
        private readonly Func<string, DialogValidationResult> _onValidating;

        private DialogsForm(string title, Func<string, DialogValidationResult> onValidating)
        {
            _onValidating = onValidating;
            Text = title;
            // The text box starts out holding the title, so pressing OK at once returns the title
            // as the entered text.
            _textBox.Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 60);
            MinimizeBox = MaximizeBox = false;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            Controls.Add(_textBox);
            // Enter presses OK and Escape presses Cancel; each button's DialogResult closes the
            // modal form and becomes ShowDialog's result.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only an OK close is validated: Cancel, Escape or the close box pass without the
            // callback, and setting e.Cancel keeps the dialog shown so the user can correct the
            // text.
            if (DialogResult == DialogResult.OK && _onValidating != null && _onValidating(_textBox.Text) != DialogValidationResult.Success)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        public static (DialogResult, string) Get(Dialog dialog, string title = "", Func<string, DialogValidationResult> onValidating = null)
        {
            using (var form = new DialogsForm(title, onValidating))
            {
                DialogResult result = form.ShowDialog();
                // The text is read before the using block disposes the form; any result but OK
                // gives an empty string.
                return (result, result == DialogResult.OK ? form._textBox.Text : string.Empty);
            }
        }
    }
}
