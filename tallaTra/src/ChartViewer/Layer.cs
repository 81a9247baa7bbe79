/*
 * Represents one chart window created by the hoster and placed inside a Label. Calls about the
 * window itself, such as visibility and the drop-end target, go to the hoster along with the
 * window handle. Chart calls go by late binding to the chart control object, using the type
 * resolved from its ProgID. When the needed object or type is missing, members return null, false
 * or 0 or do nothing. Every member except the Visible setter logs exceptions instead of throwing.
 * Setting OnDropEnd installs a message filter that turns WM_ONDROPEND arriving at the container
 * into the event.
 */
using System;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;

namespace tallaTra.ChartViewer
{
    public class Layer
    {
        #region Consts

        private const int WM_USER = 0x0400;
        private const int WM_ONDROPEND = (WM_USER + 0xDE);

        private const int WM_NCACTIVATE = 0x86;

        #endregion

        #region Members

        private object _chartOcx;
        private Type _chartType;

        private int _chartHandle;

        private Label _container;

        private MessageWindowTrapper _MessageTrapper;

        event EventHandler _onDropEnd;

        private Type _chartHosterType;
        private IChartHoster _chartHoster;

        #endregion

        #region Constructor

        public Layer(Label container, Type chartHosterType, IChartHoster chartHoster, int chartHandle, object chartOcx)
        {
            _chartOcx = chartOcx;
            _chartHandle = chartHandle;
            _container = container;

            // The type is resolved from the chart control's ProgID and used for every InvokeMember
            // on _chartOcx. If the ProgID is not registered, the type is null and all chart
            // members fall back to their defaults.
            _chartType = Type.GetTypeFromProgID("mm_office.chart.1");

            _chartHosterType = chartHosterType;
            _chartHoster = chartHoster;
        }

        #endregion

        #region Dispose

        ~Layer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the message filter if it was activated, then sends WM_NCACTIVATE to the
        /// container. The container is touched only on an explicit Dispose and only while its
        /// window still exists, since the finalizer thread must not use other managed objects.
        /// Afterwards Container is null, so Hoster.Dispose skips this layer, and a second call does
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (_MessageTrapper != null)
            {
                if (_MessageTrapper.Activated)
                    Application.RemoveMessageFilter(_MessageTrapper);

                _MessageTrapper = null;
            }

            if (_container != null)
            {
                if (bDisposing && _container.IsHandleCreated && NativeMethods.IsWindow(_container.Handle))
                    NativeMethods.SendMessage(_container.Handle, WM_NCACTIVATE, 1, 0);

                _container = null;
            }
        }

        private bool IsValidChartOcx()
        {
            if (_chartOcx == null)
                return false;

            return true;
        }

        private bool IsValidChartHoster()
        {
            if (_chartHoster == null)
                return false;

            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the hoster-assigned handle from CreateWindow. It serves as the Layer's key in
        /// Hoster and as the first argument to hoster calls.
        /// </summary>
        public int Handle
        {
            get
            {
                return _chartHandle;
            }
        }

        public Label Container
        {
            get
            {
                return _container;
            }  
        }

        /// <summary>
        /// The getter returns false when there is no hoster or type, or when the call fails. The
        /// setter has no try/catch, so COM errors reach the caller.
        /// </summary>
        public bool Visible      
        {
            get
            {
                var bVisible = false;

                if (!IsValidChartHoster())
                    return bVisible;

                try
                {
                    if (_chartHosterType == null)
                        return bVisible;

                    bVisible = (bool)_chartHosterType.InvokeMember("GetVisible", System.Reflection.BindingFlags.InvokeMethod, null, _chartHoster, new object[] { _chartHandle });      
                }
                catch (Exception e)
                {
                    Logger.Error(e, 132, "Visible");
                    bVisible = false;
                }

                return bVisible;
            }
            set
            {
                if (!IsValidChartHoster())
                    return;

                if (_chartHosterType == null)
                    return;

                _chartHosterType.InvokeMember("SetVisible", System.Reflection.BindingFlags.InvokeMethod, null, _chartHoster, new object[] { _chartHandle, value });
            }
        }

        /// <summary>
        /// Tells the hoster which window should receive WM_ONDROPEND. Returns true only when the
        /// call completes without an exception.
        /// </summary>
        private bool SetDropEndReceiver(int chartHandle, int targetWindow)
        {
            var bSuccess = false;

            try
            {
                if (IsValidChartHoster())
                {
                    _chartHosterType.InvokeMember("SetDropEndReceiver", System.Reflection.BindingFlags.InvokeMethod, null, _chartHoster, new object[] { _chartHandle, targetWindow });
                    bSuccess = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 176, "SetDropEndReceiver");
            }

            return bSuccess;
        }

        public object PrimaryAxis
        {
            get
            {
                object oPrimaryAxis = null;

                if (!IsValidChartOcx())
                    return oPrimaryAxis;

                try
                {
                    if (_chartType == null)
                        return oPrimaryAxis;

                    oPrimaryAxis = _chartType.InvokeMember("PrimaryAxis", System.Reflection.BindingFlags.GetProperty, null, _chartOcx, null);
                }
                catch (Exception e)
                {
                    Logger.Error(e, 200, "PrimaryAxis");
                }

                return oPrimaryAxis;
            }
        }

        public object Measurements
        {
            get
            {
                object oMeasurements = null;

                if (!IsValidChartOcx())
                    return oMeasurements;

                try
                {
                    if (_chartType == null)
                        return oMeasurements;

                    oMeasurements = _chartType.InvokeMember("Measurements", System.Reflection.BindingFlags.GetProperty, null, _chartOcx, null);
                }
                catch (Exception e)
                {
                    Logger.Error(e, 226, "Measurements");
                }

                return oMeasurements;
            }
        }

        public bool Online
        {
            get
            {
                var bOnline = false;

                if (!IsValidChartOcx())
                    return bOnline;

                try
                {
                    if (_chartType == null)
                        return bOnline;

                    // Convert.ToBoolean accepts whatever boolean-like value the COM property
                    // returns.
                    bOnline = Convert.ToBoolean(_chartType.InvokeMember("Online", System.Reflection.BindingFlags.GetProperty, null, _chartOcx, null));
                }
                catch (Exception e)
                {
                    Logger.Error(e, 251, "Online");
                }

                return bOnline;
            }
            set
            {
                try
                {
                    if (!IsValidChartOcx())
                        return;

                    if (_chartType == null)
                        return;
                    
                    bool bOnline = value;

                    _chartType.InvokeMember("Online", System.Reflection.BindingFlags.SetProperty, null, _chartOcx, new object[] { bOnline });
                }
                catch (Exception e)
                {
                    Logger.Error(e, 273, "Online");
                }
            }
        }

        public void Refresh()
        {     
            if (!IsValidChartOcx())
                return;

            try
            {
                if (_chartType == null)
                    return;

                _chartType.InvokeMember("Refresh", System.Reflection.BindingFlags.InvokeMethod, null, _chartOcx, null);
            }
            catch (Exception e)
            {
                Logger.Error(e, 293, "Refresh");
            }
        }

        /// <summary>
        /// This handle comes from the chart control's own hWnd property and returns 0 on any
        /// failure. It is separate from Handle, which the hoster assigned.
        /// </summary>
        private int ChartHandle
        {
            get
            {
                int iHandle = 0;

                if (!IsValidChartOcx())
                    return iHandle;

                try
                {
                    if (_chartType == null)
                        return iHandle;

                    iHandle = (int)_chartType.InvokeMember("hWnd", System.Reflection.BindingFlags.GetProperty, null, _chartOcx, null);
                }
                catch (Exception e)
                {
                    Logger.Error(e, 315, "ChartHandle");
                }

                return iHandle;
            }
        }

        #endregion

        #region Methods

        public void Redraw()
        {
            if (!IsValidChartOcx())
                return;

            try
            {
                if (_chartType == null)
                    return;

                var bRedraw = true;

                // Redraw is set as a property to true rather than invoked as a method.
                _chartType.InvokeMember("Redraw", System.Reflection.BindingFlags.SetProperty, null, _chartOcx, new object[] { bRedraw });
            }
            catch (Exception e)
            {
                Logger.Error(e, 338, "Redraw");
            }
        }

        /// <summary>
        /// On failure, or when the chart object or type is missing, oboout is left unchanged.
        /// </summary>
        public void DoCutChartArbitraryData(int measIndex, ref object oboout)
        {
            if (!IsValidChartOcx())
                return;

            try
            {
                if (_chartType == null)
                    return;

                var obj = new object();

                var args = new object[] { measIndex, obj };
                var mods = new System.Reflection.ParameterModifier(2);
                // Marks the second argument as by-reference, so the COM call writes its output
                // into args[1], which is then copied to oboout.
                mods[1] = true;

                _chartType.InvokeMember("DoCutChartArbitraryData", System.Reflection.BindingFlags.InvokeMethod, null, _chartOcx, args, new[] { mods }, null, null);

                oboout = args[1];
            }
            catch (Exception e)
            {
                Logger.Error(e, 362, "DoCutChartArbitraryData");
            }
        }

        /// <summary>
        /// The first non-null handler, on a container whose handle is non-zero, creates and
        /// registers a filter that maps WM_ONDROPEND on the container to DoOnDropEnd, and points
        /// the hoster's drop-end messages at the container. Later assignments only replace the
        /// handler. Assigning null leaves the filter registered, so drops are still consumed but
        /// nothing is raised.
        /// </summary>
        public EventHandler OnDropEnd
        {
            get
            {
                return _onDropEnd;
            }
            set
            {
                _onDropEnd = value;

                if (_onDropEnd != null)
                {
                    if (_container != null)
                    {
                        if (_container.Handle != IntPtr.Zero)
                        {
                            if (_MessageTrapper == null)
                            {
                                // Converted to int because the hoster takes window handles as int.
                                var iHandle = _container.Handle.ToInt32();

                                if (iHandle != 0)
                                {
                                    _MessageTrapper = new MessageWindowTrapper()
                                    {
                                        Activated = true,
                                        Messages = { { WM_ONDROPEND, DoOnDropEnd } },
                                        OwnerWindow = new IntPtr(iHandle)
                                    };

                                    Application.AddMessageFilter(_MessageTrapper);

                                    SetDropEndReceiver(_chartHandle, _container.Handle.ToInt32());
                                }
                            }                             
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the handler with this Layer as sender and empty EventArgs.
        /// </summary>
        private bool DoOnDropEnd()
        {     
            if (_onDropEnd != null)
                _onDropEnd(this, new EventArgs());

            return true;
        }
        #endregion
    }
}
