namespace ELSAVIO.Common
{
    /// <summary>
    /// The main window's handle, registered once by the main form, as owner of dialogs and message
    /// boxes.
    /// </summary>
    public class MainWin32Window : System.Windows.Forms.IWin32Window
    {
        public static readonly MainWin32Window Instance = new MainWin32Window();

        private System.IntPtr _handle = System.IntPtr.Zero;

        public System.IntPtr Handle
        {
            get { return _handle; }
        }

        public void Set(System.IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// The registered main window, or null (no owner) before it is registered.
        /// </summary>
        public static System.Windows.Forms.IWin32Window Get()
        {
            if (Instance._handle == System.IntPtr.Zero) return null;
            return (System.Windows.Forms.IWin32Window)System.Windows.Forms.Control.FromHandle(Instance._handle) ?? Instance;
        }
    }
}
