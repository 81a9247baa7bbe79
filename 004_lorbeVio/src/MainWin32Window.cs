using System.Windows.Forms;

namespace lorbeVio
{
    /// <summary>
    /// The owner window for message boxes: the active form, else the program's first open form.
    /// </summary>
    internal static class MainWin32Window
    {
        public static IWin32Window Get()
        {
            if (Form.ActiveForm != null) return Form.ActiveForm;
            return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
        }
    }
}
