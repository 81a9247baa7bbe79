/*
 * Sends start and stop acquisition commands to a network manager as action events on one named
 * channel, and logs an error when the reply reports failure. Each method builds the event
 * parameters, passes them by ref, and then reads Data2 back as the result. A null manager returns
 * silently after the parameters are built, and any exception is caught and logged, not rethrown.
 */
using System;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;
using syraRio;
using zalteNia;


namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {
        public static void StartAcquisition(INetManager manager, bool updateViewers = true, INetRequests netRequests = null)
        {
            try
            {
                Logger.Info("Send start acquisition event");
                // The first parameter carries the integer command code; StopAcquisition sends 5 on
                // the same channel.
                object Data1 = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER, Value = 4 };
                object Data2 = new CEventParameter();
                object Data3 = new CEventParameter { Type = netEventParameterType.EVENT_BOOLEAN, Value = updateViewers };
                object Data4 = new CEventParameter { Type = netEventParameterType.EVENT_OBJECT, Value = netRequests };
                object Data5 = new CEventParameter();
                if (manager == null) return;
                Logger.Info(string.Empty);
                // The single empty Data5 fills all six trailing slots, so those arguments share
                // one object.
                manager.SendEvent("mp_soa_cmd_acquisition.application", ManagerEvent.MM_EVENT_ACTION, ref Data1, ref Data2, ref Data3, ref Data4, ref Data5, ref Data5, ref Data5, ref Data5, ref Data5, ref Data5);
                // An error is logged only if Data2 is a boolean parameter holding false; null,
                // another type, or true logs nothing. If Value is not a bool, the dynamic negation
                // throws and the catch below logs it.
                if (((dynamic)Data2) != null)
                    if (((dynamic)Data2).Type == netEventParameterType.EVENT_BOOLEAN)
                        if (!((dynamic)Data2).Value)
                            Logger.Error("Acquisition could not be started");
            }
            catch (Exception err)
            {
                Logger.Error(err, 921, "StartAcquisition");
            }
        }

        public static void StopAcquisition(INetManager manager, bool bSendActionStatus = true)
        {
            try
            {
                object Data1 = new CEventParameter { Type = netEventParameterType.EVENT_INTEGER, Value = 5 };
                object Data2 = new CEventParameter();
                object Data3 = new CEventParameter { Type = netEventParameterType.EVENT_BOOLEAN, Value = bSendActionStatus };
                object Data4 = new CEventParameter();
                if (manager == null) return;
                Logger.Info(string.Empty);
                // Here Data4 fills the fourth slot and all trailing slots.
                manager.SendEvent("mp_soa_cmd_acquisition.application", ManagerEvent.MM_EVENT_ACTION, ref Data1, ref Data2, ref Data3, ref Data4, ref Data4, ref Data4, ref Data4, ref Data4, ref Data4, ref Data4);
                if (((dynamic)Data2) != null)
                    if (((dynamic)Data2).Type == netEventParameterType.EVENT_BOOLEAN)
                        if (!((dynamic)Data2).Value)
                            Logger.Error("Acquisition could not be stopped");
            }
            catch (Exception err)
            {
                Logger.Error(err, 960, "StopAcquisition");
            }
        }
    }
}
