using System;
using System.Runtime.InteropServices;
using System.Threading;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The automation object the class factory hands to COM clients: it gives them the viewer's
    /// manager. Its lifetime keeps the server alive (ReferenceCountedObject).
    /// </summary>
    [ComVisible(true)]
    [Guid("36657E45-A5D8-4566-8648-A8F900F6BE4C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Automation : ReferenceCountedObject, IAutomation
    {
        /// <summary>
        /// The named event signalled while a client automates the viewer (startup-mode detection).
        /// </summary>
        public EventWaitHandle EventAutomationMode { get; set; }

        public INetManager Manager { get; set; }

        public string Info()
        {
            return string.Format("{0} {1}", System.Windows.Forms.Application.ProductName, System.Windows.Forms.Application.ProductVersion);
        }

        /// <summary>Registers the viewer as local COM server (/register).</summary>
        public static void Register()
        {
            COMHelper.RegasmRegisterLocalServer();
        }

        /// <summary>Removes the local COM server registration (/unregister).</summary>
        public static void Unregister()
        {
            COMHelper.RegasmUnregisterLocalServer();
        }
    }
}
