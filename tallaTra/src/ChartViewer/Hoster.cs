/*
 * Starts or finds an out-of-process COM server for the chart hoster, creates the hoster object
 * through late binding, and asks it for one child window per chart. Create puts each window inside
 * a WinForms Label, wraps it in a Layer and records the Layer under the window handle.
 * CreateChartHoster locates the server executable through the ProgID's registered LocalServer32
 * path and waits for the server to signal a named event before the instance is made. The stored
 * type and hoster are those of the most recent successful Create, and Dispose uses them. Dispose
 * removes each tracked window, releases the COM object, and stops the server process once it
 * reports no windows left.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;

namespace tallaTra.ChartViewer
{
    public class Hoster
    {
        #region Consts

        /// <summary>
        /// The ProgID is used both to find the server executable and to create the COM instance,
        /// and ProgId returns it.
        /// </summary>
        private const string ChartHosterProgId = "norroVia.layer";

        /// <summary>
        /// Sent with wParam 1 to the container after reparenting so that the container's non-client
        /// area is drawn as active.
        /// </summary>
        private const int WM_NCACTIVATE = 0x86;
        private const int WM_ACTIVATEAPP = 0x1C;
        private const int WM_ACTIVATE = 0x0006;
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int WM_SYSCOMMAND = 0x112;

        private const int WM_USER = 0x0400;
        private const int WM_ONDROPEND = (WM_USER + 0xDE);

        #endregion

        #region BorderStyles

        /// <summary>
        /// Values passed to the hoster's SetWindowBorderStyle; vbBSNone (0) makes the reparented
        /// window show no frame.
        /// </summary>
        private enum eBorderSyles
        {
            vbBSNone = 0,
            vbFixedSingle,
            vbSizable,
            vbFixedDouble,
            vbFixedToolWindow,
            vbSizableToolWindow,
        }

        #endregion

        #region Members

        private Type _chartHosterType = null;
        private IChartHoster _chartHoster = null;
        /// <summary>
        /// Keyed by the handle that CreateWindow returned. The first Layer stored for a handle is
        /// kept.
        /// </summary>
        private Dictionary<int, Layer> _charts = new Dictionary<int, Layer>(); 

        #endregion

        #region Constructor

        /// <summary>
        /// Only clears the fields. No server is started and no COM object is created until Create
        /// is called.
        /// </summary>
        public Hoster()
        {
            Initialize();
        }

        public bool Initialize()
        {
            _chartHoster = null;
            _chartHosterType = null;
            return true;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// The finalizer also does the full COM cleanup, because Dispose(bool) does not check its
        /// flag.
        /// </summary>
        ~Hoster()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The steps run in this order: remove and dispose the tracked windows, clear the map, read
        /// HandleCount and ProcessId, release the COM object, then decide whether to end the
        /// process. Any exception is logged and the remaining steps are skipped.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            try
            {
                if (IsValidChartHoster() && _chartHosterType != null)
                {
                    var iProcessID = -1;

                    foreach (var oLayer in _charts.Values)
                    {
                        // Layers that were already disposed have a null Container and are skipped
                        // here, but Clear still drops them from the map.
                        if (oLayer.Container != null && oLayer.Handle != 0)
                        {
                            _chartHosterType.InvokeMember("RemoveWindow", BindingFlags.InvokeMethod, null, _chartHoster, new object[] { oLayer.Handle });
                            oLayer.Dispose();
                        }
                    }

                    _charts.Clear();

                    // Both values are read before ReleaseActiveXExe, because _chartHoster is set
                    // to null right after the release and can no longer be queried.
                    var iActiveHandles = (int)_chartHosterType.InvokeMember("HandleCount", BindingFlags.GetProperty, null, _chartHoster, null);
  
                    iProcessID = (int)_chartHosterType.InvokeMember("ProcessId", BindingFlags.GetProperty, null, _chartHoster, null);

                    CNetComFunctions.ReleaseActiveXExe(_chartHoster);

                    _chartHoster = null;

                    // The server is killed only when it reports zero open windows. For example, if
                    // HandleCount is 2 because other clients still use it, the process keeps
                    // running.
                    if (iActiveHandles == 0 && iProcessID != -1)
                    {
                        var p = Process.GetProcessById(iProcessID);

                        if (p != null)
                            p.Kill();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 131, "Dispose");
            }
        }
        #endregion
         
        #region Properties

        public string ProgId
        {
            get
            {
                return ChartHosterProgId;
            }
        }

        /// <summary>
        /// Returns null before the first successful Create and after Dispose.
        /// </summary>
        public IChartHoster ChartHoster
        {
            get
            {
                try
                {
                    return _chartHoster;
                }
                catch(Exception e)
                {
                    Logger.Error(e, 153, "ChartHoster");
                    return null;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null when the container is null, when CreateWindow gives a negative handle, or
        /// when any later step throws (the error is logged). It throws InvalidComObjectException
        /// only when the hoster itself cannot be obtained.
        /// </summary>
        public Layer Create(Label container)
        {
            var oLayer = (Layer)null;
            var lHandler = IntPtr.Zero;

            if (container == null)
                return oLayer;

            var oResult = CreateChartHoster(ChartHosterProgId);

            if (oResult == null)
                throw new InvalidComObjectException("norroVia.layer: can not be created");

            var chartHosterType = oResult.Item1;

            if (chartHosterType == null)
                throw new InvalidComObjectException("norroVia.layer: type can not be resolved");

            var chartHoster = oResult.Item2;

            if (chartHoster == null)
                throw new InvalidComObjectException("norroVia.layer: interface can not be retrieved");

            try
            {
                // The hoster reports the new window as an int handle, and a negative value means
                // it could not create one.
                var iChildHandle = (int)chartHosterType.InvokeMember("CreateWindow", BindingFlags.InvokeMethod, null, chartHoster, null);

                if (iChildHandle < 0)
                    return oLayer;

                var oChartInstance = chartHosterType.InvokeMember("Control", BindingFlags.InvokeMethod, null, chartHoster, new object[] { iChildHandle });

                lHandler = new IntPtr(iChildHandle);

                // Screen updates are locked while the border is removed and the window is
                // reparented. Passing IntPtr.Zero at the end releases the lock.
                NativeMethods.LockWindowUpdate(lHandler);

                chartHosterType.InvokeMember("SetWindowBorderStyle", BindingFlags.InvokeMethod, null, chartHoster, new object[] { iChildHandle, eBorderSyles.vbBSNone });

                // Makes the server's window a child of the Label, so it is drawn inside that
                // label's area.
                NativeMethods.SetParent(lHandler, container.Handle);
                NativeMethods.SendMessage(container.Handle, WM_NCACTIVATE, 1, 0);
                NativeMethods.SetForegroundWindow(container.Handle);
                NativeMethods.LockWindowUpdate(IntPtr.Zero);

                // The fields are assigned only after the window has been reparented, so a failure
                // before this point leaves the previous hoster in place.
                _chartHosterType = chartHosterType;
                _chartHoster = chartHoster;

                oLayer = new Layer(container, _chartHosterType, _chartHoster, iChildHandle, oChartInstance);

                // If the handle is already a key, the new Layer is still returned but is not
                // tracked, so Dispose will not remove its window.
                if (!_charts.Keys.Contains(iChildHandle))
                    _charts.Add(iChildHandle, oLayer);
            }
            catch (Exception e)
            {
                Logger.Error(e, 217, "Create");
            }

            return oLayer;
        }

        /// <summary>
        /// Returns the resolved type and instance, or null if the server is not running after the
        /// launch attempt or if any step throws. An already running process with the same file name
        /// counts as the server, and no launch happens in that case.
        /// </summary>
        private Tuple<Type, IChartHoster> CreateChartHoster(string componentProgId)
        {
            var result = (Tuple<Type, IChartHoster>)null;

            var bFound = false;
            var sLocalServer32 = String.Empty;
            var sProcessName = String.Empty;
            // Each call uses a fresh GUID, so every launch waits on its own event.
            var sEventGuid = Guid.NewGuid().ToString();

            EventWaitHandle newEvent = null;

            IChartHoster chartHoster = null;

            try
            {
                sLocalServer32 = CNet64BitComActivator.FindLocalServer32(CNet64BitComActivator.FindGuidFromProgID(componentProgId));
                // Processes are matched by executable file name without the extension. For
                // example, a path ending in srv.exe is looked up as "srv".
                sProcessName = Path.GetFileNameWithoutExtension(sLocalServer32);

                if (Process.GetProcessesByName(sProcessName).Length != 0)
                    bFound = true;

                if (!bFound)
                {
                    // The event is created unsignaled before the launch, so a signal from the
                    // server cannot arrive before the event exists.
                    newEvent = CNetNamedEvents.OpenOrCreate(sEventGuid, false, EventResetMode.ManualReset);

                    var psi = new ProcessStartInfo
                    {
                        FileName = sLocalServer32,
                        Arguments = sEventGuid, //name of event
                        RedirectStandardOutput = true,
                        RedirectStandardError = true,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };

                    var process = new Process
                    {
                        StartInfo = psi
                    };

                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.EnableRaisingEvents = true;
                    // The wait after this has no timeout; the call blocks until the server sets
                    // the event named in Arguments or the server process exits.
                    process.Start();
                    // The redirected output and error streams are drained asynchronously, so the
                    // server does not block on full pipes.
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();

                    //give the exe time to initialize
                    using (var processExited = new ManualResetEvent(false) { SafeWaitHandle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(process.Handle, false) })
                    {
                        WaitHandle.WaitAny(new WaitHandle[] { newEvent, processExited });
                    }

                    //returns true if process name found, false if not
                    if (Process.GetProcessesByName(sProcessName).Length != 0)
                        bFound = true;
                }

                //create the object instance
                if (bFound)
                {
                    var type = Type.GetTypeFromProgID(componentProgId);

                    chartHoster = (IChartHoster)Activator.CreateInstance(type);
                    result = new Tuple<Type, IChartHoster>(type, chartHoster);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 285, "CreateChartHoster");
            }
            finally
            {
                // Runs on both success and failure, so the named event is always closed here.
                if (newEvent != null)
                {
                    newEvent.Close();
                    newEvent.Dispose();
                }
            }

            return result;
        }

        private bool IsValidChartHoster()
        {
            if (_chartHoster == null)
                return false;

            return true;
        }

        #endregion
    }
}
