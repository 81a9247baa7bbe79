/*
 * Two small WinForms dialogs built in code. AboutBox shows the product name, version, build number
 * and binaries path. frmRevisionInfo shows a text file in a read-only monospace box, titled either
 * as revision history or as update notes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ELSAVIO.Common;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// Help > About: the program's name, version and build, and the install folder.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox(bool showAtStartup)
        {
            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // CenterParent only takes effect when the form is shown with an owner, for example
            // through ShowDialog.
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 150);

            // Format argument {1} is Environment.NewLine, which puts name, version, build and path
            // on separate lines.
            Label info = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(356, 90),
                Text = string.Format("{0}{1}Version {2}{1}Build {3}{1}{4}",
                    Application.ProductName, Environment.NewLine, Application.ProductVersion, RegistryItem.BuildNumber, RegistryItem.BinariesPath)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(293, 115) };
            Controls.Add(info);
            Controls.Add(ok);
            AcceptButton = ok;
            // Enter and Esc both press OK, so the box closes with DialogResult.OK either way.
            CancelButton = ok;
        }
    }

    /// <summary>
    /// The revision history (or, after an update, the update notes) read from its text file.
    /// </summary>
    public class frmRevisionInfo : Form
    {
        public frmRevisionInfo(string file, bool update = false)
        {
            // update selects only the window title; the content always comes from file.
            Text = update ? "What's new" : "Revision history";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 420);
            TextBox text = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Text = File.Exists(file) ? File.ReadAllText(file) : string.Format("{0} not found.", file)
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking is laid out from the last-added control first, so the bottom-docked button
            // takes its strip before the Fill text box takes the rest; adding them in the other
            // order would let the text box cover the button.
            Controls.Add(text);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
