using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace tallaTra.DataGridView.ColorPicker
{
    /// <summary>
    /// Editor service handed to a UITypeEditor outside a property grid: DropDownControl shows the
    /// editor's control below the owner and returns when it closes. Canceled tells whether it was
    /// closed without the editor calling CloseDropDown, e.g. by a click elsewhere.
    /// </summary>
    public class WindowsFormsEditorService : IWindowsFormsEditorService, IServiceProvider
    {
        private readonly Control _owner;
        private ToolStripDropDown _dropDown;

        public WindowsFormsEditorService(Control owner)
        {
            _owner = owner;
        }

        public bool Canceled { get; private set; }

        public void DropDownControl(Control control)
        {
            Canceled = true;
            _dropDown = new ToolStripDropDown { AutoClose = true, Padding = Padding.Empty };
            _dropDown.Items.Add(new ToolStripControlHost(control) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = control.Size });
            _dropDown.Show(_owner, new Point(0, _owner.Height));
            while (_dropDown.Visible)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            _dropDown.Items.Clear();
            _dropDown.Dispose();
            _dropDown = null;
        }

        public void CloseDropDown()
        {
            if (_dropDown == null)
                return;
            Canceled = false;
            _dropDown.Close();
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return dialog.ShowDialog(_owner);
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }
    }
}
