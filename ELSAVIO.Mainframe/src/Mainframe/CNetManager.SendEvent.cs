/*
 * Delivers a manager event with ten in/out parameters to the component or components named by a
 * ProgId, then writes the values left by the receivers back into the caller's arguments.
 * Main-window actions aimed at a target for which IsInsideComponent holds are packed into an
 * EventData object and handed to DoThreadSendEvent, either inline when IsAnalyzerViewer is set or
 * on a separate STA thread that the caller waits for. All other events go directly through the
 * shared components collection, calling OnEvent on each match. On both routes the receivers work
 * on copies (EventData fields or fresh CEventParameter objects), whose contents are copied back
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Dynamic;
using mpNetDispatch;
using zalteNia;
using alroTia;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;

namespace ELSAVIO.Mainframe
{
	public partial class CNetManager : INetManager, IDisposable
	{
        #region Functions
        /// <summary>
        /// Returns false when strProgId is empty or, on the direct route, when there are no
        /// components; otherwise it returns true, even if no component matched.
        /// </summary>
        public bool SendEvent(string strProgId, ManagerEvent managerEvent, ref object varEvent1, ref object varEvent2, ref object varEvent3, ref object varEvent4, ref object varEvent5, ref object varEvent6, ref object varEvent7, ref object varEvent8, ref object varEvent9, ref object varEvent10)
        {
            Logger.Debug($"{strProgId}, Event: {managerEvent.ToString()}, {Events.GetParametersString(varEvent1, varEvent2, varEvent3, varEvent4, varEvent5, varEvent6, varEvent7, varEvent8, varEvent9, varEvent10)}");
            bool result = false;
            IComponentInterface netComponent = null;
            int i = 0;
            dynamic listItem = null;
            string progId = "";
            long hWnd = 0;

            bool thread = false;

            // An empty ProgId skips all dispatch, and the method returns false.
            if (strProgId == string.Empty) goto Exit_function;

            // The threaded route is chosen only when both checks hold; every other combination
            // falls through to the direct loop below.
            if (IsInsideComponent(strProgId, "", "", "", ""))
            {
                if (IsMainWindowActions(managerEvent))
                    thread = true;
            }

            if (thread)
            {
                EventData eventData = new EventData();
                // A single AutoResetEvent, created unsignalled, is the handle the caller waits on
                // after the worker thread, so that wait returns only once the event has been set.
                eventData.ResetEvents = new System.Threading.AutoResetEvent[1];
                eventData.ResetEvents[0] = new System.Threading.AutoResetEvent(false);

                eventData.ManagerEvent = managerEvent;

                // The `as` casts hand Copy a null for any argument that is not an IEventParameter.
                eventData._varEvent1.Copy(varEvent1 as IEventParameter);
                eventData._varEvent2.Copy(varEvent2 as IEventParameter);
                eventData._varEvent3.Copy(varEvent3 as IEventParameter);
                eventData._varEvent4.Copy(varEvent4 as IEventParameter);
                eventData._varEvent5.Copy(varEvent5 as IEventParameter);
                eventData._varEvent6.Copy(varEvent6 as IEventParameter);
                eventData._varEvent7.Copy(varEvent7 as IEventParameter);
                eventData._varEvent8.Copy(varEvent8 as IEventParameter);
                eventData._varEvent9.Copy(varEvent9 as IEventParameter);
                eventData._varEvent10.Copy(varEvent10 as IEventParameter);

                if (IsAnalyzerViewer)
                {
                    // Called when the Viewer is sending events.
                    DoThreadSendEvent(eventData);
                }
                else
                {
                    // The worker runs in a single-threaded apartment, as Windows Forms and
                    // apartment-threaded COM code require, and Join blocks the caller until
                    // DoThreadSendEvent returns, so the send stays synchronous.
                    System.Threading.Thread thSend = new System.Threading.Thread(DoThreadSendEvent);
                    thSend.SetApartmentState(System.Threading.ApartmentState.STA);
                    thSend.Start(eventData);
                    thSend.Join();

                    // After Join, this wait also blocks until ResetEvents[0] has been set; the
                    // Viewer branch above does no such wait.
                    System.Threading.WaitHandle[] waitHandle = eventData.ResetEvents;
                    System.Threading.WaitHandle.WaitAll(waitHandle);
                }

                // This establishes the values of the ten
                // event variables that are sent "to caller" in the Out action.
                if (varEvent1 != null) ((dynamic)varEvent1).Copy(eventData._varEvent1);
                if (varEvent2 != null) ((dynamic)varEvent2).Copy(eventData._varEvent2);
                if (varEvent3 != null) ((dynamic)varEvent3).Copy(eventData._varEvent3);
                if (varEvent4 != null) ((dynamic)varEvent4).Copy(eventData._varEvent4);
                if (varEvent5 != null) ((dynamic)varEvent5).Copy(eventData._varEvent5);
                if (varEvent6 != null) ((dynamic)varEvent6).Copy(eventData._varEvent6);
                if (varEvent7 != null) ((dynamic)varEvent7).Copy(eventData._varEvent7);
                if (varEvent8 != null) ((dynamic)varEvent8).Copy(eventData._varEvent8);
                if (varEvent9 != null) ((dynamic)varEvent9).Copy(eventData._varEvent9);
                if (varEvent10 != null) ((dynamic)varEvent10).Copy(eventData._varEvent10);

                // Dropping the references lets the wait handle and the copied parameters be
                // collected once the results have been copied out.
                eventData.ResetEvents[0] = null;
                eventData.ResetEvents = null;
                eventData = null;
            }
            else
            {
                // Without any registered component there is no receiver, and the method returns
                // false.
                if (components == null || components.Count() <= 0)
                    goto Exit_function;

                dynamic v1 = null, v2 = null, v3 = null, v4 = null, v5 = null,
                        v6 = null, v7 = null, v8 = null, v9 = null, v10 = null;

                // One set of fresh parameter objects is shared by every matching component, so a
                // value that one component writes is what the next matching component receives.
                v1 = new CEventParameter();
                v2 = new CEventParameter();
                v3 = new CEventParameter();
                v4 = new CEventParameter();
                v5 = new CEventParameter();
                v6 = new CEventParameter();
                v7 = new CEventParameter();
                v8 = new CEventParameter();
                v9 = new CEventParameter();
                v10 = new CEventParameter();

                v1.Copy(varEvent1 as IEventParameter);
                v2.Copy(varEvent2 as IEventParameter);
                v3.Copy(varEvent3 as IEventParameter);
                v4.Copy(varEvent4 as IEventParameter);
                v5.Copy(varEvent5 as IEventParameter);
                v6.Copy(varEvent6 as IEventParameter);
                v7.Copy(varEvent7 as IEventParameter);
                v8.Copy(varEvent8 as IEventParameter);
                v9.Copy(varEvent9 as IEventParameter);
                v10.Copy(varEvent10 as IEventParameter);

                // The collection is indexed from 1 through Count inclusive; with three components
                // the loop asks Item for 1, 2 and 3, passing the index as a boxed object by
                // reference.
                for (i = 1; i <= components.Count(); i++)
                {
                    listItem = i;
                    netComponent = components.Item(ref listItem);
                    if (netComponent != null)
                    {
                        progId = netComponent.ProgId;
                        // Matching ignores case by upper-casing both sides, so a component with
                        // ProgId "app.viewer" matches a request for "APP.Viewer", since both
                        // become "APP.VIEWER".
                        progId = progId.ToUpper();
                        if (progId == strProgId.ToUpper())
                        {
                            hWnd = netComponent.hWnd;
                            // The stored handle is converted to IntPtr, and the window is enabled
                            // only if IsWindow still reports it as a window, before the component
                            // is given the event.
                            if (NativeMethods.IsWindow(new IntPtr(hWnd))) NativeMethods.EnableWindow(new IntPtr(hWnd), true);
                            // Every matching component is called, not just the first.
                            netComponent.OnEvent(managerEvent, ref v1, ref v2, ref v3, ref v4, ref v5, ref v6, ref v7, ref v8, ref v9, ref v10);
                        }
                        netComponent = null;
                    }
                }

                // Results are copied back only into arguments that are non-null IEventParameter
                // objects; any other argument is left as it was.
                if (varEvent1 != null) ((dynamic)(varEvent1 as IEventParameter))?.Copy(v1);
                if (varEvent2 != null) ((dynamic)(varEvent2 as IEventParameter))?.Copy(v2);
                if (varEvent3 != null) ((dynamic)(varEvent3 as IEventParameter))?.Copy(v3);
                if (varEvent4 != null) ((dynamic)(varEvent4 as IEventParameter))?.Copy(v4);
                if (varEvent5 != null) ((dynamic)(varEvent5 as IEventParameter))?.Copy(v5);
                if (varEvent6 != null) ((dynamic)(varEvent6 as IEventParameter))?.Copy(v6);
                if (varEvent7 != null) ((dynamic)(varEvent7 as IEventParameter))?.Copy(v7);
                if (varEvent8 != null) ((dynamic)(varEvent8 as IEventParameter))?.Copy(v8);
                if (varEvent9 != null) ((dynamic)(varEvent9 as IEventParameter))?.Copy(v9);
                if (varEvent10 != null) ((dynamic)(varEvent10 as IEventParameter))?.Copy(v10);
            }
            // Both routes reach this line after dispatch, whether or not any component matched;
            // the two early exits jump past it with result still false.
            result = true;

        Exit_function:
            return result;
        }
        #endregion Functions

    }
}
