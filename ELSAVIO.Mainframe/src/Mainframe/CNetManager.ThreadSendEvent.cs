/*
 * Carries out a manager event on a worker thread by passing the event and its ten values to
 * DoMainWindowActions, then signals the first reset event once that call returns.
 */
using System;
using zalteNia;
using ELSAVIO.Common.Logging;


namespace ELSAVIO.Mainframe
{
    public partial class CNetManager : IDisposable, INetManager
    {
        protected void DoThreadSendEvent(object param)
        {
            // Any param that is not an EventData makes this cast throw before the event is ever
            // set.
            EventData eventParam = (EventData)param;
            Logger.Trace("DoThreadSendEvent - Begin");
            // Passing by ref lets DoMainWindowActions write results back into the event's fields.
            DoMainWindowActions(
                eventParam.ManagerEvent, 
                ref eventParam._varEvent1,
                ref eventParam._varEvent2,
                ref eventParam._varEvent3,
                ref eventParam._varEvent4,
                ref eventParam._varEvent5,
                ref eventParam._varEvent6,
                ref eventParam._varEvent7,
                ref eventParam._varEvent8,
                ref eventParam._varEvent9,
                ref eventParam._varEvent10);

            //set our event, which will release the Main thread to continue
            eventParam.ResetEvents[0].Set();
            Logger.Trace("DoThreadSendEvent - End");
        }
    }
}
