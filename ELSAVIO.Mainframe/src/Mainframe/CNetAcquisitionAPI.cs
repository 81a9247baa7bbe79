/*
 * Sends commands to an acquisition application through a network manager and reports its boolean
 * reply. The two core methods put an integer command value into an event parameter, pass it to
 * SendEvent together with a reply parameter, and read the reply's value only when it comes back
 * typed as boolean. The other two methods just forward to them, and no state is shared between
 * calls.
 */
using System;
using Enums = ELSAVIO.Common.Enums;

// ReSharper disable once CheckNamespace

namespace ELSAVIO.Mainframe
{
    public static class CNetAcquisitionAPI
    {
        /// <summary>
        /// Returns false when Manager is null, when the reply comes back null, or when the reply is
        /// not boolean; otherwise it returns the reply's value.
        /// </summary>
        public static bool CloseAcquisitionProcAsync(zalteNia.INetManager Manager)
        {
            bool val = false;
            object netEventParam = new mpNetDispatch.CEventParameter();
            object netEventType = new mpNetDispatch.CEventParameter();
            // One placeholder object fills all eight trailing ref slots of SendEvent.
            object unassigned = new mpNetDispatch.CEventParameter();
            if (Manager is null)
                return val;
            // The parameters are typed object so they can be passed by ref, and dynamic lets their
            // members be set without a cast.
            dynamic m = netEventType;
            m.Type = Enums.netEventParameterType.EVENT_INTEGER;
            dynamic m1 = netEventType;
            m1.Value = 40;
            // The reply is passed by ref, so SendEvent can replace it, which is why it is checked
            // for null afterwards.
            Manager.SendEvent("mp_soa_cmd_acquisition.application", Enums.ManagerEvent.MM_EVENT_REMOTE_CMD, ref netEventType, ref netEventParam, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned);
            if (netEventParam is null)
                return val;
            dynamic m2 = netEventParam;
            if (m2.Type == Enums.netEventParameterType.EVENT_BOOLEAN)
            {
                dynamic m3 = netEventParam;
                val = m3.Value;
            }

            return val;
        }

        /// <summary>
        /// Follows the same path as CloseAcquisitionProcAsync and differs only in sending 43
        /// instead of 40.
        /// </summary>
        public static bool KillAcquisitionProcessAsync(zalteNia.INetManager Manager)
        {
            bool val = false;
            object netEventParam = new mpNetDispatch.CEventParameter();
            object netEventType = new mpNetDispatch.CEventParameter();
            object unassigned = new mpNetDispatch.CEventParameter();
            if (Manager is null)
                return val;
            dynamic m = netEventType;
            m.Type = Enums.netEventParameterType.EVENT_INTEGER;
            dynamic m1 = netEventType;
            m1.Value = 43;
            Manager.SendEvent("mp_soa_cmd_acquisition.application", Enums.ManagerEvent.MM_EVENT_REMOTE_CMD, ref netEventType, ref netEventParam, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned, ref unassigned);
            if (netEventParam is null)
                return val;
            dynamic m2 = netEventParam;
            if (m2.Type == Enums.netEventParameterType.EVENT_BOOLEAN)
            {
                dynamic m3 = netEventParam;
                val = m3.Value;
            }

            return val;
        }

        public static bool CloseAcquisitionProc(zalteNia.INetManager Manager)
        {
            return CloseAcquisitionProcAsync(Manager);
        }

        public static bool KillAcquisitionProcess(zalteNia.INetManager Manager)
        {
            return KillAcquisitionProcessAsync(Manager);
        }
    }
}
