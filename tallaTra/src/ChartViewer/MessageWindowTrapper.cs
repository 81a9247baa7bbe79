/*
 * This message filter runs inside the application's message loop once Application.AddMessageFilter
 * registers it. A message is handled only if it is addressed to OwnerWindow and its id is a key in
 * Messages. In that case the mapped action runs and the message is consumed. PreFilterMessage
 * itself never reads Activated; only Layer.Dispose uses it to decide whether to unregister.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace tallaTra.ChartViewer
{
    class MessageWindowTrapper : IMessageFilter
    {
        #region Members
        bool _Activated;
        #endregion

        #region Properties
        public bool Activated
        {
            get { return _Activated; }
            set { _Activated = value; }
        }

        IntPtr _OwnerWindow = IntPtr.Zero;

        public IntPtr OwnerWindow
        {
            get { return _OwnerWindow; }
            set { _OwnerWindow = value; }
        }

        Dictionary<int, OnAction> _Messages = new Dictionary<int, OnAction>();

        public Dictionary<int, OnAction> Messages
        {
            get { return _Messages; }
        }

        #endregion

        #region Methods
        public delegate bool OnAction();
        #endregion

        #region IMessageFilter Implementation

        /// <summary>
        /// This is the callback from the application
        /// </summary>
        public bool PreFilterMessage(ref Message aMessage)
        {
            var bReturn = false;

            try
            {
                OnAction oAction = null;

                if (_OwnerWindow == IntPtr.Zero)
                    return bReturn;

                if (aMessage.HWnd != _OwnerWindow)
                    return bReturn;

                if (!Messages.Keys.Contains(aMessage.Msg))
                    return bReturn;

                oAction = Messages[aMessage.Msg];

                if (oAction == null)
                    return bReturn;

                oAction();

                bReturn = true;
            }
            catch (Exception e)
            {
                Logger.Error(e, 79, "PreFilterMessage");
            }

            return bReturn;
        }
        #endregion
    }
}
