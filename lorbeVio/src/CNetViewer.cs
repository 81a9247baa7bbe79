/*
 * Wraps a viewer object held as dynamic, together with its ProgId, so COM clients can reach it
 * through INetViewer. OnEvent forwards a manager event and up to ten optional by-ref arguments to
 * the wrapped object's own OnEvent. If that call fails, the error is logged and rethrown. hWnd
 * reads the wrapped control's window handle on the thread that owns the control.
 */
using System;
using ELSAVIO.Common.Logging;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// ActiveX/COM exposed CNetViewer class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("220C5B5B-754F-42ed-91CC-2ECB2AFFFC13")]
    public class CNetViewer : INetViewer
    {
        #region Private Members
        
        //Create private members
        private dynamic _dynViewer = null;
        private string _ProgId = string.Empty;
        private string _Name = string.Empty;
        #endregion //Private Members

        #region Public Properties

        /// <summary>
        /// Both values are stored as given, with no checks. With a null viewer, OnEvent does
        /// nothing and hWnd returns 0.
        /// </summary>
        public CNetViewer(object dynViewer, string ProgId)
        {
            _dynViewer = dynViewer;

            _ProgId = ProgId;
        }

        public string Name
        {
            get
            {
                // An empty or null name falls back to the ProgId, and that value is cached.
                // Setting Name to "" makes the next read return the ProgId again.
                if (string.IsNullOrEmpty(_Name))
                    _Name = _ProgId;

                return _Name;
            }
            set
            {
                _Name = value;
            }
        }

        public string ProgId
        {
            get
            {
                return _ProgId;
            }
        }
        #endregion //Public Properties
        #region Public Methods
        public void OnEvent(ManagerEvent managerEvent, [Optional] ref object pvarEvent1,
                [Optional] ref object pvarEvent2, [Optional] ref object pvarEvent3, [Optional] ref object pvarEvent4, [Optional] ref object pvarEvent5, [Optional] ref object pvarEvent6,
                [Optional] ref object pvarEvent7,
                [Optional] ref object pvarEvent8, [Optional] ref object pvarEvent9, [Optional] ref object pvarEvent10)
        {
            try
            {
                if (this._dynViewer == null)
                    return;

                // The call is bound at run time against the wrapped object. The ref arguments pass
                // straight through, so values the viewer writes back reach the COM caller.
                _dynViewer.OnEvent(managerEvent, ref pvarEvent1, ref pvarEvent2, ref pvarEvent3, ref pvarEvent4, ref pvarEvent5,
                    ref pvarEvent6, ref pvarEvent7, ref pvarEvent8, ref pvarEvent9, ref pvarEvent10);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // The bare throw keeps the original stack trace after logging, so the caller still
                // sees the failure.
                throw;
            }
        }

        public int hWnd
        {
            get {
                int iHwnd = 0;
                if (this._dynViewer == null)
                    return iHwnd;

                System.Windows.Forms.UserControl uc = _dynViewer as System.Windows.Forms.UserControl;
                // A control's Handle must be read on its owning thread. Invoke blocks until the
                // delegate has run, so iHwnd is set before it is returned.
                if (uc.InvokeRequired == true)
                {
                        uc.Invoke(new System.Windows.Forms.MethodInvoker(delegate () { iHwnd = ((System.Windows.Forms.UserControl)uc).Handle.ToInt32(); }));

                }
                else
                    iHwnd = ((System.Windows.Forms.UserControl)uc).Handle.ToInt32();
                
                return iHwnd;
            }
        }

        public object Object
        {
            // Returns the wrapped instance itself, so callers can reach members that INetViewer
            // does not expose.
            get { return _dynViewer; }
        }
        #endregion //Public Methods
    }
}
