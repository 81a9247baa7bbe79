/*
 * Bridges COM connection-point events from the progress bar and tag cloud controls to .NET
 * delegates. Each provider is built around the control's runtime callable wrapper, and nothing
 * connects until the first handler is added: that add runs Init, which finds the event interface's
 * connection point and starts a list of sink helpers. Each add creates one helper, advises it and
 * keeps its cookie and delegate. Each remove unadvises the first helper holding an equal delegate,
 * and once the list empties the connection point is released, so the next add runs Init again. All
 * accessors lock on the instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace XtremeSuiteControls
{
    internal sealed partial class _DProgressBarEvents_EventProvider : _DProgressBarEvents_Event, IDisposable
    {
        /// <summary>
        /// Set by the constructor. Init asks it for the connection point, so it must exist before
        /// any handler is added.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds one sink helper per added handler, for all four events together. It is null before
        /// the first add and again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null means not connected: add runs Init when it finds null, and the final remove
        /// releases the point and sets it back to null.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Looks up the connection point for the event interface whose IID is built below, then
        /// starts an empty helper list. It is called only from add accessors while the lock is
        /// held.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // These sixteen bytes form the event interface's IID, which must be one the control
            // exposes or no connection point is found.
            Guid riid = new Guid(new byte[]
            {
                32,
                25,
                222,
                192,
                247,
                214,
                96,
                74,
                188,
                128,
                107,
                77,
                88,
                17,
                42,
                151
            });
            // If the lookup throws, m_ConnectionPoint stays null and no list is created, so the
            // next add tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out point);
            this.m_ConnectionPoint = (IConnectionPoint)point;
            // The list is created after the point is stored, so a non-null m_ConnectionPoint
            // always comes with a list for add to append to.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each handler gets its own sink and COM connection. Adding the same delegate twice
        /// therefore advises twice and needs two removes.
        /// </summary>
        public event _DProgressBarEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                // Locking on the instance serializes every add and remove, so the connection
                // point, the list and the cookies change together across threads.
                Monitor.Enter(this);
                try
                {
                    // This is the first subscription, or the first one after the last handler was
                    // removed, so connect now.
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // This helper carries only the MouseDown delegate; its other delegate fields
                    // stay null, which is how remove tells helpers apart.
                    _DProgressBarEvents_SinkHelper sinkHelper = new _DProgressBarEvents_SinkHelper();
                    int dwCookie = 0;
                    // Advise gives the sink to the control and returns a cookie naming this
                    // connection, the value Unadvise later needs.
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    // The cookie and delegate are stored only after Advise returns, so if Advise
                    // throws, no helper is added to the list.
                    sinkHelper.m_dwCookie = dwCookie;
                    sinkHelper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    // Exit runs in finally, so an exception from Init or Advise cannot leave the
                    // instance locked.
                    Monitor.Exit(this);
                }
            }
            // Removes the first helper whose MouseDown delegate equals value. If the delegate is
            // unknown or the list is null, nothing changes.
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // The list is null before any add or after the last handler was removed, and
                    // then there is nothing to unadvise.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count is taken before removal and includes helpers for every event. With
                        // three helpers and a match at index 1, that helper is removed and
                        // unadvised, count stays 3, and the loop stops.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DProgressBarEvents_SinkHelper sinkHelper = (_DProgressBarEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Helpers for other events hold null here and are skipped.
                                // Delegate equality needs the same target and method.
                                if (sinkHelper.m_MouseDownDelegate != null && sinkHelper.m_MouseDownDelegate.Equals(value))
                                {
                                    // The helper leaves the list before Unadvise, so it is gone
                                    // even if Unadvise throws.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // count > 1 means other helpers remain, possibly for other
                                    // events, so the shared connection point stays open.
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // count was 1, so the list is now empty: the connection point
                                    // is released and both fields are reset, which makes the next
                                    // add call Init.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                // No match at this index, so move on; a delegate never added
                                // leaves the loop after count steps.
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the MouseDown pattern, keyed on the MouseMove delegate field.
        /// </summary>
        public event _DProgressBarEvents_MouseMoveEventHandler MouseMove
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DProgressBarEvents_SinkHelper sinkHelper = new _DProgressBarEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    // Only the MouseMove field is set, so remove for other events skips this
                    // helper.
                    sinkHelper.m_MouseMoveDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // Because count spans all events, removing the last MouseMove handler
                        // keeps the connection while, for example, a MouseDown handler remains.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DProgressBarEvents_SinkHelper sinkHelper = (_DProgressBarEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (sinkHelper.m_MouseMoveDelegate != null && sinkHelper.m_MouseMoveDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // Released only when this was the only helper of any event.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the MouseDown pattern, keyed on the MouseUp delegate field.
        /// </summary>
        public event _DProgressBarEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DProgressBarEvents_SinkHelper sinkHelper = new _DProgressBarEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    // Only the MouseUp field is set, which marks this helper as a MouseUp
                    // subscription.
                    sinkHelper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count is taken before removal, so count > 1 below means other helpers
                        // survive this removal.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DProgressBarEvents_SinkHelper sinkHelper = (_DProgressBarEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                if (sinkHelper.m_MouseUpDelegate != null && sinkHelper.m_MouseUpDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // The last helper is gone, so the connection point is released
                                    // and Init runs again on the next add.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the MouseDown pattern, keyed on the ReCreated delegate field.
        /// </summary>
        public event _DProgressBarEvents_ReCreatedEventHandler ReCreated
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DProgressBarEvents_SinkHelper sinkHelper = new _DProgressBarEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    // Only the ReCreated field is set, so this helper matches only ReCreated
                    // removals.
                    sinkHelper.m_ReCreatedDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DProgressBarEvents_SinkHelper sinkHelper = (_DProgressBarEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // The first equal ReCreated delegate wins; a second copy of the
                                // same delegate needs a second remove.
                                if (sinkHelper.m_ReCreatedDelegate != null && sinkHelper.m_ReCreatedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // Runs only when count was 1, so helpers for other events are
                                    // never disconnected here.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Takes the control's runtime callable wrapper. The cast throws InvalidCastException if
        /// the object lacks IConnectionPointContainer, and nothing connects until the first add.
        /// </summary>
        public _DProgressBarEvents_EventProvider(object RCW)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)RCW;
        }

        /// <summary>
        /// Calls Finalize directly, then suppresses finalization so the garbage collector does not
        /// run it a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }

    internal sealed partial class _DTagCloudEvents_EventProvider : _DTagCloudEvents_Event, IDisposable
    {
        /// <summary>
        /// Same fields and lifecycle as the progress bar provider, here for the tag cloud's event
        /// interface: the container comes from the constructor, and the point and list are null
        /// until the first add.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Same as the progress bar's Init, but with the tag cloud event interface's IID; it runs
        /// under the lock from an add accessor.
        /// </summary>
        private void Init()
        {
            IConnectionPoint point = null;
            // This IID differs from the progress bar's, so each provider finds its own control's
            // connection point.
            Guid riid = new Guid(new byte[]
            {
                32,
                25,
                222,
                192,
                163,
                38,
                6,
                77,
                152,
                176,
                67,
                230,
                82,
                232,
                81,
                27
            });
            // If this throws, the point stays null and the next add tries again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out point);
            this.m_ConnectionPoint = (IConnectionPoint)point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each RClick handler gets its own sink and cookie, as in the progress bar provider.
        /// </summary>
        public event _DTagCloudEvents_RClickEventHandler RClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DTagCloudEvents_SinkHelper sinkHelper = new _DTagCloudEvents_SinkHelper();
                    int dwCookie = 0;
                    // The cookie from Advise is the only way to disconnect this sink later.
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    sinkHelper.m_RClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            // Removes the first helper whose RClick delegate equals value; an unknown delegate
            // changes nothing.
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // count includes helpers for all three tag cloud events and is taken
                        // before removal.
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DTagCloudEvents_SinkHelper sinkHelper = (_DTagCloudEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Helpers for DoubleClick or SelectionChanged hold null here and
                                // are skipped.
                                if (sinkHelper.m_RClickDelegate != null && sinkHelper.m_RClickDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    // Other helpers remain, so the shared connection stays open.
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // This was the only helper of any kind, so the connection is
                                    // released and the next add reconnects through Init.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the RClick pattern, keyed on the DoubleClick delegate field.
        /// </summary>
        public event _DTagCloudEvents_DoubleClickEventHandler DoubleClick
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DTagCloudEvents_SinkHelper sinkHelper = new _DTagCloudEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    // Only the DoubleClick field is set on this helper.
                    sinkHelper.m_DoubleClickDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DTagCloudEvents_SinkHelper sinkHelper = (_DTagCloudEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matches on the DoubleClick field only; the first equal delegate
                                // is removed.
                                if (sinkHelper.m_DoubleClickDelegate != null && sinkHelper.m_DoubleClickDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // Reached only when count was 1, leaving the provider as it
                                    // was before any add.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the RClick pattern, keyed on the SelectionChanged delegate field.
        /// </summary>
        public event _DTagCloudEvents_SelectionChangedEventHandler SelectionChanged
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DTagCloudEvents_SinkHelper sinkHelper = new _DTagCloudEvents_SinkHelper();
                    int dwCookie = 0;
                    this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                    sinkHelper.m_dwCookie = dwCookie;
                    // Only the SelectionChanged field is set on this helper.
                    sinkHelper.m_SelectionChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(sinkHelper);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if (0 < count)
                        {
                            do
                            {
                                _DTagCloudEvents_SinkHelper sinkHelper = (_DTagCloudEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                                // Matches on the SelectionChanged field only; the first equal
                                // delegate is removed.
                                if (sinkHelper.m_SelectionChangedDelegate != null && sinkHelper.m_SelectionChangedDelegate.Equals(value))
                                {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                    if (count > 1)
                                    {
                                        break;
                                    }
                                    // The list was emptied by this removal, so the point is
                                    // released and both fields are reset.
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index++;
                            }
                            while (index < count);
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Takes the tag cloud's runtime callable wrapper. The cast fails if it lacks
        /// IConnectionPointContainer, and connection waits for the first add.
        /// </summary>
        public _DTagCloudEvents_EventProvider(object RCW)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)RCW;
        }

        /// <summary>
        /// Calls Finalize directly, then suppresses finalization so it does not run a second time.
        /// </summary>
        public void Dispose()
        {
            this.Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
