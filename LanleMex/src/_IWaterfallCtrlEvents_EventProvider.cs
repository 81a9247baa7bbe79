/*
 * Connects .NET delegates to a COM event source. Each add_ method creates a sink helper, registers
 * it with the source's connection point through Advise, and keeps the returned cookie. Each
 * remove_ method finds the first helper holding an equal delegate, unregisters it with Unadvise
 * and drops it. The connection point and the helper list are shared by all event kinds and are set
 * up lazily by Init on the first add, either after construction or after a teardown. Every add and
 * remove runs under a monitor lock on this instance. When a remove takes out the only remaining
 * helper, the connection point is released and both shared fields are reset to null.
 */
namespace LanleMex {
    using System;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// Event source helper classes
    internal sealed partial class _IWaterfallCtrlEvents_EventProvider : IDisposable {

        /// <summary>
        /// Looks up the connection point for the event interface whose ID is built from the byte
        /// array below, then starts an empty helper list. It is called only from the add_ methods,
        /// inside the lock, and only when m_ConnectionPoint is null. It overwrites
        /// m_aEventSinkHelpers without checking it.
        /// </summary>
        private void Init() {
            // Init reads the container from the weak reference once. If the container has been
            // collected, Target is null and the call on it throws NullReferenceException, so
            // registering needs the source alive. A failing result from FindConnectionPoint also
            // surfaces as an exception, which leaves both fields as they were.
            IConnectionPoint tmpConnectionPoint = null;

            // {90BC0614-AF37-4057-9381-127D6540AA77}
            Guid tmpInterfaceID = new Guid(new byte[] {
                0x14, 0x06, 0xBC, 0x90, 0x37, 0xAF, 0x57, 0x40,
                0x93, 0x81, 0x12, 0x7D, 0x65, 0x40, 0xAA, 0x77});
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpInterfaceID, out tmpConnectionPoint);
            // The connection point is stored before the list is created. The add_ method that
            // called Init goes on to call Advise on it straight away.
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            // A fresh, empty list. Any helpers from before a teardown were already unadvised, and
            // the old list was dropped with them.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// Event _IWaterfallCtrlEvents_ClickEventHandler.Click
        public void add_Click(_IWaterfallCtrlEvents_ClickEventHandler handler) {
            // Registers handler for Click by giving it a sink helper of its own, connected to the
            // COM source. Calling this twice with the same handler makes two helpers and two
            // Advise connections, and each one needs its own remove_Click.
            bool tmpLockTaken = false;
            try {
                // Monitor.Enter with a ref flag sets tmpLockTaken only once the lock is held. The
                // finally block therefore exits the monitor only when it was entered, even if an
                // exception follows right after acquiring it. The lock object is this instance,
                // shared by every add_ and remove_ method here.
                Monitor.Enter(this, ref tmpLockTaken);
                // A null connection point means one of two things: no handler has been added yet,
                // or the last helper was removed and the connection torn down. In both cases Init
                // looks the point up again and starts a new list.
                if (m_ConnectionPoint == null) {
                    Init();
                }
                // Each registration gets its own helper with only one delegate slot set, so during
                // removal a helper can be matched by just one event kind.
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise connects the helper as a sink on the source's connection point and
                // returns the cookie that identifies this connection. If Advise throws, the helper
                // is never stored in the list. A connection point obtained by Init just before
                // stays in place.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                // The cookie is the only key Unadvise accepts, so remove_Click reads it back from
                // this helper.
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ClickDelegate = handler;
                // The helper is listed only after Advise succeeded. Its position matters only for
                // the oldest-first linear search done by the remove_ methods.
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Disconnects the first helper, in insertion order, whose Click delegate equals handler.
        /// If none matches, or nothing was ever added, nothing changes and no error is raised. A
        /// null handler never matches, because helpers with a null Click slot are skipped.
        /// </summary>
        public void remove_Click(_IWaterfallCtrlEvents_ClickEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                // The list is null before the first add and after the teardown below. Both cases
                // are treated as nothing to remove.
                if (m_aEventSinkHelpers != null) {
                    // tmpCount counts helpers of every event kind, not only Click ones. Reading it
                    // once works because the loop breaks right after RemoveAt, so the shortened
                    // list is never indexed again.
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        // This is delegate equality, not reference identity: a new delegate built
                        // from the same method and target as the one added will match.
                        if ((tmpSinkHelper.m_ClickDelegate != null) && tmpSinkHelper.m_ClickDelegate.Equals(handler)) {
                            // The helper leaves the list before Unadvise runs. If Unadvise throws,
                            // the helper stays out of the list and the exception leaves the method
                            // after the finally block releases the lock.
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // Example: helpers [Click A, KeyDown B] and a handler equal to A.
                            // tmpCount is 2, so A is removed and unadvised. Since 2 > 1, the loop
                            // ends with B still connected through the same connection point.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // Reached only when the matched helper was the sole entry (tmpCount
                            // 1), so the list is now empty. This reference to the connection point
                            // is released and both fields are cleared, which makes the next add_
                            // call run Init again.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_DblClickEventHandler.DblClick
        public void add_DblClick(_IWaterfallCtrlEvents_DblClickEventHandler handler) {
            // Takes the same registration steps as add_Click, but stores the handler in the
            // DblClick slot of a new helper. The helper's other slots stay null, which stops the
            // remove_ methods for other events from matching it.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                // The cookie is written to the helper before the helper is listed, and the lock
                // keeps other add_ and remove_ calls out meanwhile. No remove_ method can
                // therefore meet a helper without its cookie.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DblClickDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one DblClick registration. Example: if add_DblClick(h) ran twice, the list holds
        /// two helpers with equal delegates. The first call here removes only the earlier one at
        /// index 0, and a second call is needed for the other.
        /// </summary>
        public void remove_DblClick(_IWaterfallCtrlEvents_DblClickEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_DblClickDelegate != null) && tmpSinkHelper.m_DblClickDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // With two DblClick helpers for h, tmpCount is 2 on the first removal,
                            // so the connection stays. On the second removal tmpCount is 1 and the
                            // teardown below runs.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_KeyDownEventHandler.KeyDown
        public void add_KeyDown(_IWaterfallCtrlEvents_KeyDownEventHandler handler) {
            // Registers handler for KeyDown. Init runs under the same lock as the remove_ methods,
            // so a concurrent remove that tears the connection down cannot null the connection
            // point between the check below and Advise.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_KeyDownDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the first KeyDown registration equal to handler. Helpers added for other events
        /// are passed over by the null check on their KeyDown slot.
        /// </summary>
        public void remove_KeyDown(_IWaterfallCtrlEvents_KeyDownEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        // The null test comes first because each helper has only one slot set.
                        // Calling Equals on an unset slot would throw NullReferenceException.
                        if ((tmpSinkHelper.m_KeyDownDelegate != null) && tmpSinkHelper.m_KeyDownDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // Example: the list holds only [KeyDown h]. tmpCount is 1, so this
                            // test fails and the code below releases the connection point.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_KeyUpEventHandler.KeyUp
        public void add_KeyUp(_IWaterfallCtrlEvents_KeyUpEventHandler handler) {
            // Registers handler for KeyUp. The connection point is set only through Init, and only
            // when it is null, so all helpers share one connection point until a teardown.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise is called with the helper created just above, so each registration gets
                // its own cookie from the source.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_KeyUpDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one KeyUp registration. Example: list [Click a, KeyUp h, KeyUp h]. tmpCount is
        /// 3, index 0 fails the null check, and index 1 matches and is removed. That leaves [Click
        /// a, KeyUp h], and the connection is kept.
        /// </summary>
        public void remove_KeyUp(_IWaterfallCtrlEvents_KeyUpEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_KeyUpDelegate != null) && tmpSinkHelper.m_KeyUpDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // The release happens only after Unadvise, so the last sink is
                            // disconnected before this reference to the connection point is
                            // dropped.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_KeyPressEventHandler.KeyPress
        public void add_KeyPress(_IWaterfallCtrlEvents_KeyPressEventHandler handler) {
            // Registers handler for KeyPress. A null handler is accepted: the helper is still
            // advised and listed with every slot null, so no remove_ method matches it.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_KeyPressDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the first KeyPress registration equal to handler. A handler that was never added
        /// leaves the list, the connection point and all cookies untouched.
        /// </summary>
        public void remove_KeyPress(_IWaterfallCtrlEvents_KeyPressEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_KeyPressDelegate != null) && tmpSinkHelper.m_KeyPressDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // After this, m_aEventSinkHelpers is null, so later remove_ calls
                            // return at the null check until an add_ call rebuilds the list
                            // through Init.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_MouseDownEventHandler.MouseDown
        public void add_MouseDown(_IWaterfallCtrlEvents_MouseDownEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                // The lock guards the shared list and connection point. ArrayList does no locking
                // of its own, so each access to it in the add_ and remove_ methods happens inside
                // this monitor.
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_MouseDownDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one MouseDown registration. The search runs from the start of the list, so the
        /// oldest equal registration goes first.
        /// </summary>
        public void remove_MouseDown(_IWaterfallCtrlEvents_MouseDownEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_MouseDownDelegate != null) && tmpSinkHelper.m_MouseDownDelegate.Equals(handler)) {
                            // Removal by index works here because tmpIndex was just used to read
                            // this very helper, and nothing has changed the list since.
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_MouseMoveEventHandler.MouseMove
        public void add_MouseMove(_IWaterfallCtrlEvents_MouseMoveEventHandler handler) {
            // Registers handler for MouseMove. Each call costs one Advise on the connection point
            // and one list entry, and remove_MouseMove undoes them one registration at a time.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_MouseMoveDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one MouseMove registration. The search is linear over the helpers of all events,
        /// so its cost grows with the total number registered.
        /// </summary>
        public void remove_MouseMove(_IWaterfallCtrlEvents_MouseMoveEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_MouseMoveDelegate != null) && tmpSinkHelper.m_MouseMoveDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            // Unadvise uses the cookie that add_MouseMove saved in this helper,
                            // cutting exactly that connection and no other.
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_MouseUpEventHandler.MouseUp
        public void add_MouseUp(_IWaterfallCtrlEvents_MouseUpEventHandler handler) {
            // Registers handler for MouseUp. If Init throws, for example because the container has
            // been collected, no helper is created. The exception passes out after the finally
            // block releases the lock.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_MouseUpDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one MouseUp registration. Example with the single entry [MouseUp h]: tmpCount is
        /// 1 and index 0 matches. The list becomes empty and Unadvise runs. Since 1 &gt; 1 is
        /// false, the connection point is released and both fields are set to null.
        /// </summary>
        public void remove_MouseUp(_IWaterfallCtrlEvents_MouseUpEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_MouseUpDelegate != null) && tmpSinkHelper.m_MouseUpDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_ContextClickEventHandler.ContextClick
        public void add_ContextClick(_IWaterfallCtrlEvents_ContextClickEventHandler handler) {
            // Registers handler for ContextClick with the same sequence as the other add_ methods:
            // lock, lazy Init, new helper, Advise, store cookie and delegate, then list the
            // helper.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise comes before the Add below. Listing the helper first would leave an entry
                // with no cookie from the source if Advise threw.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ContextClickDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one ContextClick registration. Only the ContextClick slot is compared, so a
        /// handler equal to one added for a different event is not removed here.
        /// </summary>
        public void remove_ContextClick(_IWaterfallCtrlEvents_ContextClickEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_ContextClickDelegate != null) && tmpSinkHelper.m_ContextClickDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // The break is needed in both branches. After RemoveAt the list is
                            // shorter than tmpCount, so continuing the loop could index past its
                            // end.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_CursorEventHandler.Cursor
        public void add_Cursor(_IWaterfallCtrlEvents_CursorEventHandler handler) {
            // Registers handler for Cursor. The helper passed to Advise is the object the source
            // holds as its sink, and the handler itself is stored only in that helper's Cursor
            // slot.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CursorDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one Cursor registration. Repeated calls with the same handler take registrations
        /// off one at a time, oldest first.
        /// </summary>
        public void remove_Cursor(_IWaterfallCtrlEvents_CursorEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_CursorDelegate != null) && tmpSinkHelper.m_CursorDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // ReleaseComObject is applied to the connection point only. The
                            // container behind the weak reference is not released here.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_CursorDownEventHandler.CursorDown
        public void add_CursorDown(_IWaterfallCtrlEvents_CursorDownEventHandler handler) {
            // Registers handler for CursorDown. The helper list is a non-generic ArrayList, and
            // the add_ methods are the only code shown that inserts into it. That is what lets the
            // remove_ methods cast every element to the sink helper type.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CursorDownDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one CursorDown registration, matched by delegate equality on the CursorDown slot
        /// alone.
        /// </summary>
        public void remove_CursorDown(_IWaterfallCtrlEvents_CursorDownEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_CursorDownDelegate != null) && tmpSinkHelper.m_CursorDownDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // Example: list [CursorDown h, Cursor k, View v]. tmpCount is 3 and
                            // index 0 matches. The list becomes [Cursor k, View v], and the shared
                            // connection point stays in use by those two.
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_CursorUpEventHandler.CursorUp
        public void add_CursorUp(_IWaterfallCtrlEvents_CursorUpEventHandler handler) {
            // Registers handler for CursorUp. The method returns nothing, so the caller holds no
            // cookie and removal goes only through remove_CursorUp with an equal delegate.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CursorUpDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one CursorUp registration. When it was the last helper of any kind, the
        /// connection to the source is closed altogether.
        /// </summary>
        public void remove_CursorUp(_IWaterfallCtrlEvents_CursorUpEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_CursorUpDelegate != null) && tmpSinkHelper.m_CursorUpDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_CursorMoveEventHandler.CursorMove
        public void add_CursorMove(_IWaterfallCtrlEvents_CursorMoveEventHandler handler) {
            // Registers handler for CursorMove. Init is called here rather than in the
            // constructor, so constructing the provider alone makes no COM calls on the container.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CursorMoveDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one CursorMove registration. A call that finds m_aEventSinkHelpers null, because
        /// nothing was added or the connection was already torn down, returns without touching
        /// m_ConnectionPoint.
        /// </summary>
        public void remove_CursorMove(_IWaterfallCtrlEvents_CursorMoveEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_CursorMoveDelegate != null) && tmpSinkHelper.m_CursorMoveDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_AxisEventHandler.Axis
        public void add_Axis(_IWaterfallCtrlEvents_AxisEventHandler handler) {
            // Registers handler for Axis. After a teardown, this call obtains a new connection
            // point through Init instead of reusing the one that was released.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_AxisDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one Axis registration. Example: list [Axis h, Axis h]. The first call sees
        /// tmpCount 2, removes index 0 and keeps the connection. The second call sees tmpCount 1,
        /// removes the remaining entry and tears the connection down.
        /// </summary>
        public void remove_Axis(_IWaterfallCtrlEvents_AxisEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_AxisDelegate != null) && tmpSinkHelper.m_AxisDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_ViewEventHandler.View
        public void add_View(_IWaterfallCtrlEvents_ViewEventHandler handler) {
            // Registers handler for View. Like each add_ method, it sets one delegate slot and
            // leaves the rest null.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ViewDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one View registration. If Unadvise throws, the release and field reset below are
        /// skipped for that call.
        /// </summary>
        public void remove_View(_IWaterfallCtrlEvents_ViewEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_ViewDelegate != null) && tmpSinkHelper.m_ViewDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            // Clearing m_ConnectionPoint after the release keeps later calls from
                            // using the released wrapper. The next add_ call goes through Init.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler.SelectAxisXType
        public void add_SelectAxisXType(_IWaterfallCtrlEvents_SelectAxisXTypeEventHandler handler) {
            // Registers handler for SelectAxisXType with its own helper and its own Advise
            // connection.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SelectAxisXTypeDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the first helper whose SelectAxisXType slot equals handler, then closes the
        /// connection if that helper was the only one left.
        /// </summary>
        public void remove_SelectAxisXType(_IWaterfallCtrlEvents_SelectAxisXTypeEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_SelectAxisXTypeDelegate != null) && tmpSinkHelper.m_SelectAxisXTypeDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler.SelectAxisYType
        public void add_SelectAxisYType(_IWaterfallCtrlEvents_SelectAxisYTypeEventHandler handler) {
            // Registers handler for SelectAxisYType. The delegate is stored after the cookie, and
            // both are in place before the helper is listed.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SelectAxisYTypeDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one SelectAxisYType registration. Example: list [SelectAxisXType x,
        /// SelectAxisYType y]. Passing y finds index 1, and since tmpCount 2 &gt; 1, x stays
        /// connected.
        /// </summary>
        public void remove_SelectAxisYType(_IWaterfallCtrlEvents_SelectAxisYTypeEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_SelectAxisYTypeDelegate != null) && tmpSinkHelper.m_SelectAxisYTypeDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler.SelectAxisZType
        public void add_SelectAxisZType(_IWaterfallCtrlEvents_SelectAxisZTypeEventHandler handler) {
            // Registers handler for SelectAxisZType under the shared instance lock, using a helper
            // whose other slots stay null.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SelectAxisZTypeDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one SelectAxisZType registration. Helpers for the X and Y variants are not
        /// matched, because each uses its own slot.
        /// </summary>
        public void remove_SelectAxisZType(_IWaterfallCtrlEvents_SelectAxisZTypeEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_SelectAxisZTypeDelegate != null) && tmpSinkHelper.m_SelectAxisZTypeDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_DropDataEventHandler.DropData
        public void add_DropData(_IWaterfallCtrlEvents_DropDataEventHandler handler) {
            // Registers handler for DropData. It does not check whether an equal handler is
            // already listed, so duplicates are accepted and each gets its own cookie.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DropDataDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one DropData registration by delegate equality. A second equal registration, if
        /// any, stays connected until another call.
        /// </summary>
        public void remove_DropData(_IWaterfallCtrlEvents_DropDataEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_DropDataDelegate != null) && tmpSinkHelper.m_DropDataDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_DataChangedEventHandler.DataChanged
        public void add_DataChanged(_IWaterfallCtrlEvents_DataChangedEventHandler handler) {
            // Registers handler for DataChanged. A new helper is made even when other helpers
            // exist, and all of them share the connection point from the first Init.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_DataChangedDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one DataChanged registration. tmpCount reflects helpers of all kinds, so the
        /// teardown waits until no helper of any event is left.
        /// </summary>
        public void remove_DataChanged(_IWaterfallCtrlEvents_DataChangedEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_DataChangedDelegate != null) && tmpSinkHelper.m_DataChangedDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler.SelectAxisYScaling
        public void add_SelectAxisYScaling(_IWaterfallCtrlEvents_SelectAxisYScalingEventHandler handler) {
            // Registers handler for SelectAxisYScaling. Its slot is separate from the
            // SelectAxisYType slot.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_SelectAxisYScalingDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one SelectAxisYScaling registration. Only the first equal entry is removed per
        /// call.
        /// </summary>
        public void remove_SelectAxisYScaling(_IWaterfallCtrlEvents_SelectAxisYScalingEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_SelectAxisYScalingDelegate != null) && tmpSinkHelper.m_SelectAxisYScalingDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_CopyDataWSEventHandler.CopyDataWS
        public void add_CopyDataWS(_IWaterfallCtrlEvents_CopyDataWSEventHandler handler) {
            // Registers handler for CopyDataWS through a fresh helper and Advise cookie.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_CopyDataWSDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one CopyDataWS registration. Example: list [Print p, CopyDataWS c]. tmpCount is
        /// 2 and index 0 fails the null check on its CopyDataWS slot. Index 1 matches and is
        /// removed, and the connection stays for p.
        /// </summary>
        public void remove_CopyDataWS(_IWaterfallCtrlEvents_CopyDataWSEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_CopyDataWSDelegate != null) && tmpSinkHelper.m_CopyDataWSDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_PrintEventHandler.Print
        public void add_Print(_IWaterfallCtrlEvents_PrintEventHandler handler) {
            // Registers handler for Print. Monitor.Enter has no timeout here, so the thread waits
            // for as long as another add_ or remove_ call holds the lock.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_PrintDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one Print registration. The search, Unadvise and possible release all happen
        /// while the lock is held.
        /// </summary>
        public void remove_Print(_IWaterfallCtrlEvents_PrintEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_PrintDelegate != null) && tmpSinkHelper.m_PrintDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatApplyToAllEventHandler.FormatApplyToAll
        public void add_FormatApplyToAll(_IWaterfallCtrlEvents_FormatApplyToAllEventHandler handler) {
            // Registers handler for FormatApplyToAll. If the connection was torn down earlier,
            // Init first rebuilds the connection point and the list.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatApplyToAllDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes the first FormatApplyToAll registration equal to handler. Later equal
        /// registrations remain.
        /// </summary>
        public void remove_FormatApplyToAll(_IWaterfallCtrlEvents_FormatApplyToAllEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatApplyToAllDelegate != null) && tmpSinkHelper.m_FormatApplyToAllDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatLoadEventHandler.FormatLoad
        public void add_FormatLoad(_IWaterfallCtrlEvents_FormatLoadEventHandler handler) {
            // Registers handler for FormatLoad with one new helper and one Advise call.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatLoadDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one FormatLoad registration. Example: list [FormatLoad h]. tmpCount 1 leads to
        /// Unadvise, then release of the connection point and null fields.
        /// </summary>
        public void remove_FormatLoad(_IWaterfallCtrlEvents_FormatLoadEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatLoadDelegate != null) && tmpSinkHelper.m_FormatLoadDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatSaveEventHandler.FormatSave
        public void add_FormatSave(_IWaterfallCtrlEvents_FormatSaveEventHandler handler) {
            // Registers handler for FormatSave. The shared list grows by exactly one entry on
            // success.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatSaveDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one FormatSave registration. Its FormatSave slot alone decides the match.
        /// </summary>
        public void remove_FormatSave(_IWaterfallCtrlEvents_FormatSaveEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatSaveDelegate != null) && tmpSinkHelper.m_FormatSaveDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatSaveAsDefaultEventHandler.FormatSaveAsDefault
        public void add_FormatSaveAsDefault(_IWaterfallCtrlEvents_FormatSaveAsDefaultEventHandler handler) {
            // Registers handler for FormatSaveAsDefault, independent of any FormatSave
            // registration.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatSaveAsDefaultDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one FormatSaveAsDefault registration. A handler registered for FormatSave is not
        /// matched here even if it is the same delegate.
        /// </summary>
        public void remove_FormatSaveAsDefault(_IWaterfallCtrlEvents_FormatSaveAsDefaultEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatSaveAsDefaultDelegate != null) && tmpSinkHelper.m_FormatSaveAsDefaultDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatResetDefaultEventHandler.FormatResetDefault
        public void add_FormatResetDefault(_IWaterfallCtrlEvents_FormatResetDefaultEventHandler handler) {
            // Registers handler for FormatResetDefault with its own cookie.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatResetDefaultDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one FormatResetDefault registration. Helpers of other kinds keep the connection
        /// point alive when tmpCount exceeds 1.
        /// </summary>
        public void remove_FormatResetDefault(_IWaterfallCtrlEvents_FormatResetDefaultEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatResetDefaultDelegate != null) && tmpSinkHelper.m_FormatResetDefaultDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// Event _IWaterfallCtrlEvents_FormatLoadDefaultEventHandler.FormatLoadDefault
        public void add_FormatLoadDefault(_IWaterfallCtrlEvents_FormatLoadDefaultEventHandler handler) {
            // Registers handler for FormatLoadDefault. Like every add_ method here, it relies on
            // Init to have produced a connection point before Advise.
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = new _IWaterfallCtrlEvents_SinkHelper();
                int tmpCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_FormatLoadDefaultDelegate = handler;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Removes one FormatLoadDefault registration. If it was the only helper of any kind, the
        /// connection point is released and both shared fields become null.
        /// </summary>
        public void remove_FormatLoadDefault(_IWaterfallCtrlEvents_FormatLoadDefaultEventHandler handler) {
            bool tmpLockTaken = false;
            try {
                Monitor.Enter(this, ref tmpLockTaken);
                if (m_aEventSinkHelpers != null) {
                    int tmpCount = m_aEventSinkHelpers.Count;
                    for (int tmpIndex = 0; (tmpIndex < tmpCount); tmpIndex = (tmpIndex + 1)) {
                        _IWaterfallCtrlEvents_SinkHelper tmpSinkHelper = ((_IWaterfallCtrlEvents_SinkHelper)(m_aEventSinkHelpers[tmpIndex]));
                        if ((tmpSinkHelper.m_FormatLoadDefaultDelegate != null) && tmpSinkHelper.m_FormatLoadDefaultDelegate.Equals(handler)) {
                            m_aEventSinkHelpers.RemoveAt(tmpIndex);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount > 1)) {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
            finally {
                if (tmpLockTaken) {
                    Monitor.Exit(this);
                }
            }
        }
        /// <summary>
        /// Holds the event source only through a weak reference with trackResurrection false, so
        /// this provider does not keep the source alive. The cast throws InvalidCastException at
        /// once if the object does not implement IConnectionPointContainer. A null argument passes
        /// the cast, and the failure shows only when Init reads Target. No connection point is
        /// looked up until the first add_ call.
        /// </summary>
        public _IWaterfallCtrlEvents_EventProvider(Object contextConnectionPointContainer) {
            m_wkConnectionPointContainer = new WeakReference(((IConnectionPointContainer)(contextConnectionPointContainer)), false);
        }

        /// <summary>
        /// Calls Finalize directly, then GC.SuppressFinalize so the garbage collector does not run
        /// this object's finalizer afterwards. Calling Dispose more than once calls Finalize each
        /// time.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }
}
