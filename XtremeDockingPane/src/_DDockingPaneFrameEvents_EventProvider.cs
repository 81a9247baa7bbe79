/*
 * Connects the docking pane frame's COM event interface to .NET delegates. Each add_X call finds
 * the connection point on the container passed to the constructor if it is not yet held. It then
 * creates one sink helper for that handler, advises it, and keeps the helper and its cookie in a
 * list. Each remove_X call finds the first helper holding an equal delegate and unadvises it; when
 * that helper was the last one, it releases the connection point so the next add starts over.
 * Every method locks on the instance because they share the connection point and the list, and
 * Dispose or the finalizer unadvises whatever sinks remain.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;

namespace XtremeDockingPane
{
    /// <summary>
    /// COM Connection Point Event Handlers
    /// COM EventSource Interface Guid: C0DE1920-B0A3-4DB3-A951-8E52DDE888A7
    /// </summary>
    sealed class _DDockingPaneFrameEvents_EventProvider : _DDockingPaneFrameEvents_Event,
        System.IDisposable
    {
        //Reference to the connection point container 
        private IConnectionPointContainer m_ConnectionPointContainer;
        //Reference to array list of active event sinks
        private System.Collections.ArrayList m_aEventSinkHelpers;
        //Reference to the connection point
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        //initialization
        private void Init()
        {
            // This identifier equals the event source interface GUID in the class summary.
            // FindConnectionPoint uses it to pick the outgoing interface that every sink attaches
            // to.
            System.Guid DIID__DDockingPaneFrameEvents = new System.Guid(
                0xC0DE1920, 0xB0A3, 0x4DB3, 0xA9, 0x51, 0x8E, 0x52, 
                0xDD, 0xE8, 0x88, 0xA7);
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Init runs only while m_ConnectionPoint is null: before the first add, and again
            // after the last handler has been removed or after the finalizer has run.
            m_ConnectionPointContainer.FindConnectionPoint(ref 
                DIID__DDockingPaneFrameEvents, out pCP);
            m_ConnectionPoint = pCP;
            // A fresh list is needed on every Init, because removing the last handler and the
            // finalizer both set the list to null.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Subscribes an AttachPane handler. Each call creates its own sink helper and its own
        /// advise cookie, so adding the same delegate twice gives two separate subscriptions that
        /// must be removed separately.
        /// </summary>
        public void add_AttachPane(_DDockingPaneFrameEvents_AttachPaneEventHandler 
            handler)
        {
            // Locking on this makes the lazy Init, the Advise and the list update one step
            // relative to the other add and remove methods and the finalizer, which take the same
            // lock.
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                // Advise registers the helper as a sink and returns a cookie. Storing the cookie
                // on the helper lets remove and the finalizer pass it to Unadvise later.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_AttachPaneDelegate = handler;
                // Only this event's delegate field is set on the new helper. Each remove_X relies
                // on that to tell its own helpers apart from those of other events in the shared
                // list.
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Unsubscribes one AttachPane handler by taking the first helper whose delegate Equals the
        /// given one. Of two equal subscriptions only one goes per call, and a handler that was
        /// never added leaves everything unchanged.
        /// </summary>
        public void remove_AttachPane(
            _DDockingPaneFrameEvents_AttachPaneEventHandler handler)
        {
            lock(this)
            {
                // The list is null before the first add and after the last remove, so a remove at
                // those times does nothing.
                if (m_aEventSinkHelpers == null)
                    return;
                // count is the size before removal. The loop breaks right after RemoveAt, so the
                // shifted indexes are never read.
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    // The null check skips helpers created by the other add_X methods, whose
                    // AttachPane delegate field was never set.
                    if(helper.m_AttachPaneDelegate != null && 
                        helper.m_AttachPaneDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Unadvise uses the cookie kept on the helper, so the COM side stops
                        // calling this sink even though the helper has already left the list.
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // count==1 means the helper just removed was the last one of any event
                        // type. Example: after add_Resize and add_Action the list holds 2, so
                        // removing Resize sees count 2 and keeps the connection; removing Action
                        // then sees count 1 and releases it.
                        if(count==1)
                        {
                            // Releasing the connection point and nulling both fields returns the
                            // provider to its starting state, so the next add runs Init again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes a GetClientBordersWidth handler with the same steps as add_AttachPane: lazy
        /// Init, one new helper, Advise, and the stored cookie.
        /// </summary>
        public void add_GetClientBordersWidth(
            _DDockingPaneFrameEvents_GetClientBordersWidthEventHandler handler)
        {
            // Monitor.Enter paired with Monitor.Exit in finally is the expanded form of
            // lock(this). It takes the same lock as the other methods and releases it even when
            // Advise throws.
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                // If Advise throws, no helper is added to the list, while a connection point
                // already found by Init stays held for the next add.
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_GetClientBordersWidthDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes one GetClientBordersWidth subscription, matched by delegate equality and torn
        /// down the same way as in remove_AttachPane.
        /// </summary>
        public void remove_GetClientBordersWidth(
            _DDockingPaneFrameEvents_GetClientBordersWidthEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_GetClientBordersWidthDelegate != null && 
                        helper.m_GetClientBordersWidthDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes a Resize handler, giving it its own sink helper and cookie on the shared
        /// connection point.
        /// </summary>
        public void add_Resize(_DDockingPaneFrameEvents_ResizeEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ResizeDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes the first Resize subscription whose delegate Equals handler; nothing happens if
        /// there is none.
        /// </summary>
        public void remove_Resize(_DDockingPaneFrameEvents_ResizeEventHandler 
            handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_ResizeDelegate != null && 
                        helper.m_ResizeDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // The list counts helpers of every event type, so the connection point is
                        // kept until no handler of any kind is left.
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes an Action handler with its own sink helper; this is the same pattern as the
        /// other add methods.
        /// </summary>
        public void add_Action(_DDockingPaneFrameEvents_ActionEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ActionDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes the first Action subscription whose delegate Equals handler, and releases the
        /// connection point if it was the last helper.
        /// </summary>
        public void remove_Action(_DDockingPaneFrameEvents_ActionEventHandler 
            handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_ActionDelegate != null && 
                        helper.m_ActionDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes a ResizeClient handler; Init runs first if no connection point is currently
        /// held.
        /// </summary>
        public void add_ResizeClient(
            _DDockingPaneFrameEvents_ResizeClientEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ResizeClientDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes one ResizeClient subscription. Helpers of other events are skipped because their
        /// ResizeClient delegate field is null.
        /// </summary>
        public void remove_ResizeClient(
            _DDockingPaneFrameEvents_ResizeClientEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_ResizeClientDelegate != null && 
                        helper.m_ResizeClientDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes an RClick handler, storing the advise cookie on its helper for later
        /// Unadvise.
        /// </summary>
        public void add_RClick(_DDockingPaneFrameEvents_RClickEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RClickDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes the first matching RClick subscription, then stops scanning.
        /// </summary>
        public void remove_RClick(_DDockingPaneFrameEvents_RClickEventHandler 
            handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_RClickDelegate != null && 
                        helper.m_RClickDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes a PanePopupMenu handler with a separate sink helper and cookie.
        /// </summary>
        public void add_PanePopupMenu(
            _DDockingPaneFrameEvents_PanePopupMenuEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_PanePopupMenuDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes one PanePopupMenu subscription; an empty provider, whose list is null, returns
        /// at once.
        /// </summary>
        public void remove_PanePopupMenu(
            _DDockingPaneFrameEvents_PanePopupMenuEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_PanePopupMenuDelegate != null && 
                        helper.m_PanePopupMenuDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Subscribes a ReCreated handler, creating the connection point first if needed.
        /// </summary>
        public void add_ReCreated(
            _DDockingPaneFrameEvents_ReCreatedEventHandler handler)
        {
            lock(this)
            {
                if (m_ConnectionPoint == null)
                    Init();
                _DDockingPaneFrameEvents_SinkHelper helper = new 
                    _DDockingPaneFrameEvents_SinkHelper();
                int cookie;
                m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReCreatedDelegate = handler;
                m_aEventSinkHelpers.Add(helper);
            }
        }
        /// <summary>
        /// Removes one ReCreated subscription, matched by delegate equality.
        /// </summary>
        public void remove_ReCreated(
            _DDockingPaneFrameEvents_ReCreatedEventHandler handler)
        {
            lock(this)
            {
                if (m_aEventSinkHelpers == null)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index=0; index<count; index++)
                {
                    _DDockingPaneFrameEvents_SinkHelper helper=(
                        _DDockingPaneFrameEvents_SinkHelper)(
                        m_aEventSinkHelpers[index]);
                    if(helper.m_ReCreatedDelegate != null && 
                        helper.m_ReCreatedDelegate.Equals(handler))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // Like every remove_X, this tears down the shared connection only when the
                        // list held this single helper before removal.
                        if(count==1)
                        {
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Only stores the container; no COM connection is made until the first add. The cast
        /// throws InvalidCastException if container does not implement IConnectionPointContainer.
        /// </summary>
        public _DDockingPaneFrameEvents_EventProvider(Object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        /// <summary>
        /// Runs either from the garbage collector or on demand through Dispose, and takes the same
        /// lock as the add and remove methods.
        /// </summary>
        ~_DDockingPaneFrameEvents_EventProvider()
        {
            // Unadvises every remaining sink and releases the connection point. Dispose calls
            // this method through reflection.
            lock(this)
            {
                try
                {
                    // Returning here still runs the finally block, so both fields end up null
                    // either way, and a second run does nothing.
                    if (m_ConnectionPoint == null)
                        return;
                    // Every helper still in the list holds a live cookie, because remove_X takes
                    // helpers out of the list when it unadvises them.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index=0; index<count; index++)
                    {
                        _DDockingPaneFrameEvents_SinkHelper helper=(
                            _DDockingPaneFrameEvents_SinkHelper)(
                            m_aEventSinkHelpers[index]);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    // An exception from any Unadvise skips the rest of the loop and this release,
                    // and the empty catch below swallows it.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Clearing the fields in finally leaves the provider disconnected whatever
                    // happened above, so a later add would run Init again.
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
        #region IDisposable Members
        /// <summary>
        /// Runs the finalizer body now by looking up this class's non-public instance Finalize
        /// method and invoking it on this object.
        /// </summary>
        public void Dispose()
        {
            GetType().GetMethod("Finalize",
                BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // SuppressFinalize stops the garbage collector from running the same cleanup again; a
            // second run would only reach the early return anyway.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
