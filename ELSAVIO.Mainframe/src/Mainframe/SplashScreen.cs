using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The window shown while the viewer starts and closes, with the current step as its status.
    /// </summary>
    public class SplashScreen
    {
        private Form _form = null;
        private Label _status = null;

        /// <summary>Set when the start failed; the main window then stays hidden.</summary>
        public bool Error { get; set; }

        public void Start(string status)
        {
            if (_form == null || _form.IsDisposed)
            {
                _form = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    StartPosition = FormStartPosition.CenterScreen,
                    ShowInTaskbar = false,
                    Size = new Size(360, 80),
                    Text = Application.ProductName
                };
                _status = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                _form.Controls.Add(_status);
            }
            _form.Show();
            SetStatus(status);
        }

        public void SetStatus(string status)
        {
            if (_status == null || _status.IsDisposed) return;
            _status.Text = status;
            _status.Refresh();
        }

        public void Stop()
        {
            if (_form != null && !_form.IsDisposed) _form.Close();
            _form = null;
            _status = null;
        }
    }
}
