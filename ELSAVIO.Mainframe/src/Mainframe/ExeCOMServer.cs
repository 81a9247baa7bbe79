/*
 * Through one shared instance, runs the process as an out-of-process COM server and shares window
 * handles and a process id with other processes. Start registers a class factory for the
 * automation CLSID. It then either performs registration or unregistration from the command line,
 * or runs the main form's message loop until the form closes. Stop revokes the factory and
 * releases the shared memory. Values travel through named memory-mapped files holding a two-byte
 * length followed by the number as ASCII decimal text; the setters write them and the static
 * getters read them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace ELSAVIO.Mainframe
{
    using ELSAVIO.Common;

    sealed class ExeCOMServer
    {
        #region Data members

        private System.Windows.Forms.Timer _gcTimer;
        /// <summary>
        /// Guards only the _bRunning check at the top of Start.
        /// </summary>
        private object syncRoot = new Object();
        private bool _bRunning = false;
        /// <summary>
        /// Thread that registered the class factory, recorded once registration and resume both
        /// succeed.
        /// </summary>
        private uint _nMainThreadID = 0;
        /// <summary>
        /// Changed only through Interlocked in Lock and Unlock.
        /// </summary>
        private int _nLockCnt = 0;
        /// <summary>
        /// Kept open after the first set so the named mapping stays available to readers in other
        /// processes, because a mapping without a backing file exists only while some handle to it
        /// is open. Disposed in Stop.
        /// </summary>
        private MemoryMappedFile _applicationWindowHandleSharedMemory = null;
        private MemoryMappedFile _applicationPidSharedMemory = null;
        /// <summary>
        /// The process id mapping name is the window handle name plus a .pid suffix.
        /// </summary>
        private const string applicationWindowShmName = "1752B261-7B34-4beb-865A-527BD839DD54";
        private const string applicationPidShmName = "1752B261-7B34-4beb-865A-527BD839DD54.pid";
        /// <summary>
        /// This class only opens this mapping and never creates it, so
        /// GetAcquisitionConfigWindowHandle returns IntPtr.Zero until other code creates it.
        /// </summary>
        private const string acquisitionConfigWindowShmName = "1af64085-9613-4a67-91ee-eefec3460e47";
        private const string automationClassId = "36657E45-A5D8-4566-8648-A8F900F6BE4C";
        /// <summary>
        /// Cookie from CoRegisterClassObject; zero means there is nothing to revoke.
        /// </summary>
        private uint _cookieAutomationObj;
        RunningObjectTableWrapper _rotManager = null;
        private AutomationClassFactory _classFactory = null;

        /// <summary>
        /// Created eagerly behind a private constructor, so Instance always returns this one
        /// object.
        /// </summary>
        private static ExeCOMServer _instance = new ExeCOMServer();
        #endregion Data members

        #region Constructor
        private ExeCOMServer()
        {

        }
        #endregion Constructor

        #region Instance Property

        public static ExeCOMServer Instance
        {
            get
            {
                return _instance;
            }
        }
        #endregion Instance Property

        /// <summary>
        /// Has the (object, EventArgs) shape of a timer tick handler and forces a full garbage
        /// collection.
        /// </summary>
        private static void GarbageCollect(object myObject, EventArgs myEventArgs)
        {
            GC.Collect();
        }

        /// <summary>
        /// MULTIPLEUSE lets one factory serve every client, and SUSPENDED keeps COM from activating
        /// it until CoResumeClassObjects succeeds. A nonzero HRESULT becomes an
        /// ApplicationException showing the code in hex; a negative code prints as two's
        /// complement, so -1 appears as FFFFFFFF.
        /// </summary>
        private void RegisterCOMClassFactory()
        {
            Guid clsid = new Guid(automationClassId);
            // Create the .NET class factory that will yield instances of
            // our AutomationBase object.
            if (_classFactory == null)
                _classFactory = new AutomationClassFactory();

            int hr = NativeMethods.CoRegisterClassObject(
                ref clsid, _classFactory, NativeMethods.CLSCTX.LOCAL_SERVER,
                NativeMethods.REGCLS.MULTIPLEUSE | NativeMethods.REGCLS.SUSPENDED, ref _cookieAutomationObj);
            if (hr != 0)
            {
                throw new ApplicationException(
                    "CoRegisterClassObject failed w/err 0x" +
                    hr.ToString("X"));
            }
            //	notify OLE that we are ready to start doing business.
            hr = NativeMethods.CoResumeClassObjects();
            // If resuming fails, the registration is revoked before throwing so the factory does
            // not stay registered.
            if (hr != 0)
            {
                // Something went wrong, so revoke the class factory.
                if (_cookieAutomationObj != 0)
                {
                    NativeMethods.CoRevokeClassObject(_cookieAutomationObj);
                }
                throw new ApplicationException(
                    "CoResumeClassObjects failed w/err 0x" +
                    hr.ToString("X"));
            }
            _nMainThreadID = NativeMethods.GetCurrentThreadId();
            _nLockCnt = 0;
        }

        public void StartGC()
        {
            if (_gcTimer != null)
                return;
            _gcTimer = null;
        }

        public void StopGC()
        {
        }

        /// <summary>
        /// Revokes the factory first so COM hands out no new objects, pauses one second, then
        /// disposes both mappings and the factory, leaving the server ready for another Start.
        /// </summary>
        public void Stop()
        {
            // If we don't think that we're running right now
            // then disregard this call.
            if (!_bRunning)
                return;
            // Disable COM access to the .NET class factory,
            // and make sure that there are no outstanding
            // references to it.
            if (_cookieAutomationObj != 0)
            {
                NativeMethods.CoRevokeClassObject(_cookieAutomationObj);
            }
            Thread.Sleep(1000);
            if (_applicationWindowHandleSharedMemory != null)
            {
                _applicationWindowHandleSharedMemory.Dispose();
                _applicationWindowHandleSharedMemory = null;
            }
            if (_applicationPidSharedMemory != null)
            {
                _applicationPidSharedMemory.Dispose();
                _applicationPidSharedMemory = null;
            }
            if (_classFactory != null)
                _classFactory.Dispose();
            _classFactory = null;
            _bRunning = false;
        }

        /// <summary>
        /// Blocks for the lifetime of the main form. The factory is registered before the arguments
        /// are read, so registration happens on every path.
        /// </summary>
        public void Start()
        {
            
            lock (syncRoot)
            {
                if (_bRunning)
                    return;
            }
            RegisterCOMClassFactory();

            var cmd = Environment.GetCommandLineArgs();
            bool register = false;
            bool unregister = false;
            // Element 0 is the program path. The first /register or /unregister found, compared
            // case-insensitively, ends the search, so "/Unregister /register" only unregisters.
            foreach (var arg in cmd)
            {
                if (string.Equals(arg, "/register", StringComparison.InvariantCultureIgnoreCase))
                {
                    register = true;
                    break;
                }
                else if(string.Equals(arg, "/unregister", StringComparison.InvariantCultureIgnoreCase))
                {
                    unregister = true;
                    break;
                }
            }

            if (register)
            {
                Automation.Register();
            }
            else if (unregister)
            {
                Automation.Unregister();
            }
            else
            {
                // Only this path marks the server running. Application.Run returns when the form
                // closes, and the running object table wrapper is disposed after that.
                _bRunning = true;
                using (RunningObjectTableWrapper rotManager = new RunningObjectTableWrapper())
                {
                    FrmMainViewer.Instance = new FrmMainViewer(rotManager);
                    Application.Run(FrmMainViewer.Instance);
                }
            }
        }

        /// <summary>
        /// Returns the new count, so starting from zero, Lock returns 1 and a following Unlock
        /// returns 0.
        /// </summary>
        public int Lock()
        {
            return Interlocked.Increment(ref _nLockCnt);
        }

        public int Unlock()
        {
            return Interlocked.Decrement(ref _nLockCnt);
        }

        /// <summary>
        /// Plain read of the field, not synchronized with Lock or Unlock.
        /// </summary>
        public int GetLockCount()
        {
            return _nLockCnt;
        }

        /// <summary>
        /// The getter reads back through the shared mapping rather than a field, so it sees
        /// whatever value was last written by any process. It returns 0 when the mapping is absent
        /// or unreadable.
        /// </summary>
        public int MainWindowHandle
        {
            get
            {
                int ret = 0;
                IntPtr hwnd = GetMainWindowHandle();
                if (hwnd != IntPtr.Zero)
                    ret = hwnd.ToInt32();

                return ret;
            }
            set
            {
                int hwnd = value;

                string hwndStr = string.Format($"{hwnd}");
                // For example, 132456 becomes six ASCII bytes stored after the length 6 in bytes 0
                // to 1, filling bytes 2 to 7. The 20-byte capacity leaves 18 bytes for text,
                // enough for any int with its sign (at most 11 characters).
                byte[] hwndStrBuf = Encoding.ASCII.GetBytes(hwndStr);
                // CreateOrOpen attaches to an existing mapping of this name or creates one. The
                // handle is kept so the mapping outlives this call.
                if (_applicationWindowHandleSharedMemory == null)
                    _applicationWindowHandleSharedMemory =
                        MemoryMappedFile.CreateOrOpen(
                            applicationWindowShmName, 20);
                if (_applicationWindowHandleSharedMemory == null)
                    return;

                using (MemoryMappedViewAccessor accessor =
                _applicationWindowHandleSharedMemory.CreateViewAccessor())
                {
                    // Write the length of the string as first two bytes
                    accessor.Write(0, (ushort)hwndStrBuf.Length);
                    // Now write the string itself
                    accessor.WriteArray(2, hwndStrBuf, 0, hwndStrBuf.Length);
                    accessor.Flush();
                }
            }
        }

        /// <summary>
        /// Static, so callers need no instance. OpenExisting throws when no process has created the
        /// mapping, and Convert.ToInt32 throws on empty or non-numeric text; the empty catch turns
        /// every such failure into IntPtr.Zero.
        /// </summary>
        public static IntPtr GetMainWindowHandle()
        {
            IntPtr hwndMainFrame = IntPtr.Zero;
            try
            {
                int hwndIntPtr = 0;
                string hwndStr = "0";
                using (MemoryMappedFile hwndSharedMem =
                                        MemoryMappedFile.OpenExisting(
                                                applicationWindowShmName))
                {
                    using (MemoryMappedViewAccessor accessor =
                                                    hwndSharedMem.CreateViewAccessor())
                    {
                        // The two-byte length prefix written by the setter decides how many text
                        // bytes are read from offset 2.
                        ushort hwndStrLen = accessor.ReadUInt16(0);
                        byte[] hwndStrBuf = new byte[hwndStrLen];
                        accessor.ReadArray(2, hwndStrBuf, 0, hwndStrBuf.Length);
                        hwndStr = Encoding.ASCII.GetString(hwndStrBuf);
                    }
                }
                hwndIntPtr = Convert.ToInt32(hwndStr);
                hwndMainFrame = (IntPtr)hwndIntPtr;
            }
            catch (Exception)
            { }

            return hwndMainFrame;
        }

        /// <summary>
        /// Read-only; returns 0 when the mapping does not exist or its text does not parse.
        /// </summary>
        public int AcquisitionConfigWindowHandle
        {
            get
            {
                int ret = 0;
                IntPtr hwnd = GetAcquisitionConfigWindowHandle();
                if (hwnd != IntPtr.Zero)
                    ret = hwnd.ToInt32();

                return ret;
            }           
        }
        public static IntPtr GetAcquisitionConfigWindowHandle()
        {
            IntPtr hwndAcquisitionConfig = IntPtr.Zero;
            try
            {
                int hwndIntPtr = 0;
                string hwndStr = "0";
                using (MemoryMappedFile hwndSharedMem =
                                        MemoryMappedFile.OpenExisting(
                                                acquisitionConfigWindowShmName))
                {
                    using (MemoryMappedViewAccessor accessor =
                                                    hwndSharedMem.CreateViewAccessor())
                    {
                        ushort hwndStrLen = accessor.ReadUInt16(0);
                        byte[] hwndStrBuf = new byte[hwndStrLen];
                        accessor.ReadArray(2, hwndStrBuf, 0, hwndStrBuf.Length);
                        hwndStr = Encoding.ASCII.GetString(hwndStrBuf);
                    }
                }
                hwndIntPtr = Convert.ToInt32(hwndStr);
                hwndAcquisitionConfig = (IntPtr)hwndIntPtr;
            }
            catch (Exception)
            { }

            return hwndAcquisitionConfig;
        }

        /// <summary>
        /// Same layout and failure handling as MainWindowHandle, under the .pid mapping name; the
        /// getter returns 0 on any failure.
        /// </summary>
        public int AnalyzerPid
        {
            get
            {
                int ret = 0;
                try
                {
                    string pidStr = "0";
                    using (MemoryMappedFile pidSharedMem =
                                            MemoryMappedFile.OpenExisting(
                                                    applicationPidShmName))
                    {
                        using (MemoryMappedViewAccessor accessor =
                                                        pidSharedMem.CreateViewAccessor())
                        {
                            ushort pidStrLen = accessor.ReadUInt16(0);
                            byte[] pidStrBuf = new byte[pidStrLen];
                            accessor.ReadArray(2, pidStrBuf, 0, pidStrBuf.Length);
                            pidStr = Encoding.ASCII.GetString(pidStrBuf);
                        }
                    }
                    ret = Convert.ToInt32(pidStr);
                }
                catch (Exception)
                { }

                return ret;
            }
            set
            {
                int pid = value;

                // Uses the same encoding as the window handle setter: decimal ASCII text after a
                // two-byte length, in a 20-byte mapping kept open by _applicationPidSharedMemory.
                string pidStr = string.Format($"{pid}");
                byte[] pidStrBuf = Encoding.ASCII.GetBytes(pidStr);
                if (_applicationPidSharedMemory == null)
                    _applicationPidSharedMemory =
                        MemoryMappedFile.CreateOrOpen(applicationPidShmName, 20);
                if (_applicationPidSharedMemory == null)
                    return;

                using (MemoryMappedViewAccessor accessor =
                _applicationPidSharedMemory.CreateViewAccessor())
                {
                    // Write the length of the string as first two bytes
                    accessor.Write(0, (ushort)pidStrBuf.Length);
                    // Now write the string itself
                    accessor.WriteArray(2, pidStrBuf, 0, pidStrBuf.Length);
                    accessor.Flush();
                }
            }
        }
    }
}
