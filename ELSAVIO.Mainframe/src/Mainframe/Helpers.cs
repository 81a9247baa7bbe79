/*
 * Two small helpers: a path quoter for command lines, and a fixed-size modal question with a check
 * box and OK and Cancel buttons. The caller reads IsChecked after ShowDialog returns, whichever
 * button closed it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Command lines for Process.Start: a path with blanks is quoted.
    /// </summary>
    internal static class ProcessCreator
    {
        public static string AddQuotesIfRequired(string path)
        {
            // Returned unchanged when null, empty, without a blank or already starting with a
            // quote. C:\Program Files\a.exe comes back wrapped in double quotes.
            if (string.IsNullOrEmpty(path) || !path.Contains(" ") || path.StartsWith("\"")) return path;
            return "\"" + path + "\"";
        }
    }
}

namespace ELSAVIO.Project
{
    /// <summary>
    /// A question with a "don't show this message again" check box and two buttons.
    /// </summary>
    internal class CheckMessageBox : Form
    {
        private readonly CheckBox _check = new CheckBox();

        public CheckMessageBox(string title, string text, string checkText, string okText, string cancelText)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 130);
            Label label = new Label { Text = text, Location = new Point(12, 12), Size = new Size(396, 50) };
            _check.Text = checkText;
            _check.Location = new Point(12, 66);
            _check.AutoSize = true;
            // When shown with ShowDialog, each button's DialogResult closes the form and becomes
            // the result. AcceptButton and CancelButton tie Enter and Esc to the two buttons.
            Button ok = new Button { Text = okText, DialogResult = DialogResult.OK, Location = new Point(252, 96) };
            Button cancel = new Button { Text = cancelText, DialogResult = DialogResult.Cancel, Location = new Point(333, 96) };
            Controls.AddRange(new Control[] { label, _check, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool IsChecked
        {
            // Reads the check box's state, which does not depend on which button closed the
            // dialog.
            get { return _check.Checked; }
        }
    }
}
