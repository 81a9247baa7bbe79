/*
 * Broadcasts a manager event with ten by-reference parameters in up to two stages. For events that
 * IsMainWindowActions accepts, the parameters are first copied into an EventData. That EventData
 * is handed to DoThreadSendEvent on a separate STA thread, and the call blocks until that thread
 * finishes. The results are then copied back into the caller's objects. Next, if any components
 * are registered, each one in turn receives the same set of working copies through OnEvent. The
 * final values are written back to the caller.
 */
using System;
using System.Threading;
using System.Linq;
using mpNetDispatch;
using zalteNia;
using lorbeVio;
using sylaZo;
using alroTia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;

namespace ELSAVIO.Mainframe
{
    public partial class CNetManager : INetManager, IDisposable
    {
        /// <summary>
        /// Always returns true. Results reach the caller only through the ref parameters, and only
        /// those that are IEventParameter instances are updated.
        /// </summary>
        public bool SendAll(ManagerEvent managerEvent, ref object varEvent1, ref object varEvent2, ref object varEvent3, ref object varEvent4, ref object varEvent5, ref object varEvent6, ref object varEvent7, ref object varEvent8, ref object varEvent9, ref object varEvent10)
        {
            IComponentInterface pComp = null;
            int i;
            long hWnd = 0;

            if (IsMainWindowActions(managerEvent))
            {
                //Ejecutar los eventos de forma sincrona.
                EventData veThread;
                // EventData carries the event and private copies of the ten parameters to the
                // worker thread. It also holds one AutoResetEvent, created unsignaled, for the
                // wait below.
                veThread = new EventData();
                veThread.ResetEvents = new AutoResetEvent[1];
                veThread.ResetEvents[0] = new AutoResetEvent(false);
                veThread.ManagerEvent = managerEvent;
                // Snapshot copies are made so the worker thread never touches the caller's objects
                // directly. The as-cast yields null for arguments that are not IEventParameter,
                // and that null is what Copy receives.
                veThread._varEvent1.Copy(varEvent1 as IEventParameter);
                veThread._varEvent2.Copy(varEvent2 as IEventParameter);
                veThread._varEvent3.Copy(varEvent3 as IEventParameter);
                veThread._varEvent4.Copy(varEvent4 as IEventParameter);
                veThread._varEvent5.Copy(varEvent5 as IEventParameter);
                veThread._varEvent6.Copy(varEvent6 as IEventParameter);
                veThread._varEvent7.Copy(varEvent7 as IEventParameter);
                veThread._varEvent8.Copy(varEvent8 as IEventParameter);
                veThread._varEvent9.Copy(varEvent9 as IEventParameter);
                veThread._varEvent10.Copy(varEvent10 as IEventParameter);
                // The worker thread is set to single-threaded apartment before Start, since the
                // apartment state must be chosen before the thread runs.
                Thread oThread = new Thread(DoThreadSendEvent);
                oThread.SetApartmentState(ApartmentState.STA);
                oThread.Start(veThread);
                // Join blocks the calling thread until DoThreadSendEvent returns. This makes the
                // dispatch synchronous even though it runs on another thread.
                oThread.Join();
                WaitHandle[] threadsToWaitFor = veThread.ResetEvents;
                // WaitAll returns only after the AutoResetEvent in ResetEvents has been signaled,
                // so this is a second point at which the caller blocks.
                WaitHandle.WaitAll(threadsToWaitFor);
                // Worker results are copied back only into arguments that are IEventParameter
                // instances. Because of this, the component stage below starts from the values the
                // worker produced.
                if (varEvent1 != null)
                {
                    if ((varEvent1 as IEventParameter) != null)
                        ((dynamic)varEvent1).Copy(veThread._varEvent1);
                }
                if (varEvent2 != null)
                {
                    if ((varEvent2 as IEventParameter) != null)
                        ((dynamic)varEvent2).Copy(veThread._varEvent2);
                }
                if (varEvent3 != null)
                {
                    if ((varEvent3 as IEventParameter) != null)
                        ((dynamic)varEvent3).Copy(veThread._varEvent3);
                }
                if (varEvent4 != null)
                {
                    if ((varEvent4 as IEventParameter) != null)
                        ((dynamic)varEvent4).Copy(veThread._varEvent4);
                }
                if (varEvent5 != null)
                {
                    if ((varEvent5 as IEventParameter) != null)
                        ((dynamic)varEvent5).Copy(veThread._varEvent5);
                }
                if (varEvent6 != null)
                {
                    if ((varEvent6 as IEventParameter) != null)
                        ((dynamic)varEvent6).Copy(veThread._varEvent6);
                }
                if (varEvent7 != null)
                {
                    if ((varEvent7 as IEventParameter) != null)
                        ((dynamic)varEvent7).Copy(veThread._varEvent7);
                }
                if (varEvent8 != null)
                {
                    if ((varEvent8 as IEventParameter) != null)
                        ((dynamic)varEvent8).Copy(veThread._varEvent8);
                }
                if (varEvent9 != null)
                {
                    if ((varEvent9 as IEventParameter) != null)
                        ((dynamic)varEvent9).Copy(veThread._varEvent9);
                }
                if (varEvent10 != null)
                {
                    if ((varEvent10 as IEventParameter) != null)
                        ((dynamic)varEvent10).Copy(veThread._varEvent10);
                }
                // The EventData and its wait handle are released only after all ten results have
                // been copied out.
                veThread.ResetEvents[0] = null;
                veThread.ResetEvents = null;
                veThread = null;
            }

            // This stage runs for every event, whether or not the main-window stage ran before it.
            if (components.Count() > 0)
            {
                object n;
                // Ten fresh CEventParameter objects act as working copies shared by all
                // components. OnEvent can therefore replace or modify them without touching the
                // caller's objects until the loop ends.
                object e1 = new CEventParameter();
                object e2 = new CEventParameter();
                object e3 = new CEventParameter();
                object e4 = new CEventParameter();
                object e5 = new CEventParameter();
                object e6 = new CEventParameter();
                object e7 = new CEventParameter();
                object e8 = new CEventParameter();
                object e9 = new CEventParameter();
                object e10 = new CEventParameter();
                ((dynamic)e1).Copy(varEvent1 as IEventParameter);
                ((dynamic)e2).Copy(varEvent2 as IEventParameter);
                ((dynamic)e3).Copy(varEvent3 as IEventParameter);
                ((dynamic)e4).Copy(varEvent4 as IEventParameter);
                ((dynamic)e5).Copy(varEvent5 as IEventParameter);
                ((dynamic)e6).Copy(varEvent6 as IEventParameter);
                ((dynamic)e7).Copy(varEvent7 as IEventParameter);
                ((dynamic)e8).Copy(varEvent8 as IEventParameter);
                ((dynamic)e9).Copy(varEvent9 as IEventParameter);
                ((dynamic)e10).Copy(varEvent10 as IEventParameter);
                n = null;

                // Component indexing is one-based and passed as a boxed object. For a count of 3,
                // Item receives 1, 2 and then 3. Null entries are skipped.
                for (i = 1; i <= components.Count(); i++)
                {
                    n = i;
                    pComp = components.Item(ref n);
                    if (pComp != null)
                    {
                        hWnd = pComp.hWnd;

                        // A component's window is enabled only if its stored handle still names an
                        // existing window.
                        if (NativeMethods.IsWindow(new IntPtr(hWnd)))
                            NativeMethods.EnableWindow(new IntPtr(hWnd), true);

                        // The same e1 to e10 are passed to every component in index order. Any
                        // change made by component 1 is therefore what component 2 receives.
                        pComp.OnEvent(managerEvent, ref e1, ref e2, ref e3, ref e4, ref e5, ref e6, ref e7, ref e8, ref e9, ref e10);
                        pComp = null;
                    }
                }
                // After all components have run, the accumulated values are copied into each
                // caller argument that is an IEventParameter. Other arguments are left unchanged.
                if ((varEvent1 as IEventParameter) != null) ((dynamic)varEvent1).Copy(e1);
                if ((varEvent2 as IEventParameter) != null) ((dynamic)varEvent2).Copy(e2);
                if ((varEvent3 as IEventParameter) != null) ((dynamic)varEvent3).Copy(e3);
                if ((varEvent4 as IEventParameter) != null) ((dynamic)varEvent4).Copy(e4);
                if ((varEvent5 as IEventParameter) != null) ((dynamic)varEvent5).Copy(e5);
                if ((varEvent6 as IEventParameter) != null) ((dynamic)varEvent6).Copy(e6);
                if ((varEvent7 as IEventParameter) != null) ((dynamic)varEvent7).Copy(e7);
                if ((varEvent8 as IEventParameter) != null) ((dynamic)varEvent8).Copy(e8);
                if ((varEvent9 as IEventParameter) != null) ((dynamic)varEvent9).Copy(e9);
                if ((varEvent10 as IEventParameter) != null) ((dynamic)varEvent10).Copy(e10);
            }
            return true;
        }
    }
}
