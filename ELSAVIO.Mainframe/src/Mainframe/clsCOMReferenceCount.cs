using System;
using System.Runtime.InteropServices;
namespace ELSAVIO.Mainframe
{

    /// <summary>
    /// Class factory handed to COM for the automation server; each successful CreateInstance yields
    /// a new Automation object bound to the main window's manager.
    /// </summary>
    internal class AutomationClassFactory : ELSAVIO.Common.NativeMethods.IClassFactory, IDisposable
    {
        // unique key identifying Automation server for startup-mode
        // (should be the same as the key used by native processes)
        private const string _automationModeKey = "5651000a-1e19-4ca6-ad1e-2c830f911c28";

        public int CreateInstance(System.IntPtr pUnkOuter, ref System.Guid riid, out System.IntPtr ppvObject)
        {
            ppvObject = System.IntPtr.Zero;
            // A non-zero outer unknown means the caller asked for aggregation, which is refused
            // with CLASS_E_NOAGGREGATION.
            if (pUnkOuter != System.IntPtr.Zero)
            {
                // aggregation not supported in .NET
                Marshal.ThrowExceptionForHR(ELSAVIO.Common.NativeMethods.CLASS_E_NOAGGREGATION);
            }
            // Accepts the automation interface, IDispatch and IUnknown; any other requested
            // interface fails with E_NOINTERFACE.
            if (riid == new System.Guid("36657E45-A5D8-4566-8648-A8F900F6BE4C") ||
                riid == new System.Guid("00020400-0000-0000-C000-000000000046") ||
                riid == new System.Guid("00000000-0000-0000-C000-000000000046"))
            {
                // hook up automation object's lifetime to server
                System.Threading.EventWaitHandle asmEvent = null;
                Automation objAutomation = new Automation();
                // create or open named event to support startup-mode detection
                if (!System.Threading.EventWaitHandle.TryOpenExisting(_automationModeKey, out asmEvent))
                    asmEvent = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.ManualReset, _automationModeKey);
                // set the automation mode to "remote" by signalling a named event
                objAutomation.EventAutomationMode = asmEvent;
                // Requires the main viewer window to exist already, since its manager is read
                // here.
                objAutomation.Manager = FrmMainViewer.Instance.Manager;
                // return a reference to the corresponding COM interface
                ppvObject = Marshal.GetComInterfaceForObject(objAutomation, typeof(zalteNia.IAutomation));
            }
            else
            {
                // E_NOINTERFACE
                Marshal.ThrowExceptionForHR(ELSAVIO.Common.NativeMethods.E_NOINTERFACE);
            }
            return ELSAVIO.Common.NativeMethods.S_OK;
        }

        public void Dispose()
        {
            // Nothing to do
        }

        /// <summary>
        /// Server locks are not counted here; lifetime is tracked by ReferenceCountedObject
        /// instead.
        /// </summary>
        public int LockServer(bool fLock)
        {
            return ELSAVIO.Common.NativeMethods.S_OK;
        }
    }

    /// <summary>
    /// Base type whose instances keep the executable server alive: construction locks it and
    /// finalization unlocks it.
    /// </summary>
    [ComVisible(false)]
    public class ReferenceCountedObject
    {
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, so the unlock can come well
        /// after the last COM reference is released.
        /// </summary>
        ~ReferenceCountedObject()
        {
            ExeCOMServer.Instance.Unlock();
            return;
        }
        public ReferenceCountedObject()
        {
            ExeCOMServer.Instance.Lock();
            return;
        }
    }
}
