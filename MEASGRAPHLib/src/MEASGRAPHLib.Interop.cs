#pragma warning disable 1591

namespace MEASGRAPHLib {
    
    
    internal sealed partial class _DMeasGraphEvents_EventProvider : _DMeasGraphEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Weak link to the container given to the constructor, so this provider does not keep the
        /// COM object alive. Init reads Target each time it runs. If the container has been
        /// collected, Target is null and the FindConnectionPoint call throws before any field
        /// changes.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// Every live subscription, one sink helper per successful add_ call, in the order they
        /// were added. It is null before the first add_ and again after the last helper is removed.
        /// The remove_ methods treat null as nothing to remove, and the add_ methods rely on Init
        /// to create it again.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point obtained in Init. It doubles as the flag that every add_ method checks
        /// before calling Init. It is set together with the helper list in Init and cleared
        /// together with it when the last helper goes, right after ReleaseComObject drops the
        /// runtime wrapper's reference.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for one outgoing interface on the container and starts an
        /// empty helper list. Callers run it under the provider's lock and only while
        /// m_ConnectionPoint is null, so a second Init cannot overwrite live subscriptions. If the
        /// lookup throws, neither field is assigned and the next add_ call simply tries again.
        /// </summary>
        private void Init() {
            // Receives the connection point through FindConnectionPoint's out parameter. It is
            // held in a local so the field is written only after the lookup returns.
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
            // The sixteen bytes form the interface identifier passed by ref to
            // FindConnectionPoint. The container matches it against the outgoing interfaces it
            // supports and reports an error, surfaced here as an exception, if it has no such
            // connection point.
            System.Guid tmp2 = new System.Guid(new byte[] {
                        39,
                        248,
                        148,
                        138,
                        63,
                        208,
                        158,
                        (byte)(70),
                        (byte)(168),
                        (byte)(84),
                        (byte)(184),
                        (byte)(99),
                        (byte)(18),
                        (byte)(130),
                        (byte)(47),
                        (byte)(248)});
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmp2, out tmp);
            // The field is written only once the lookup has returned, so a failed lookup leaves
            // the provider unconnected and Init can run again later.
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            // A fresh list is created on every Init. Init only runs after the previous list was
            // discarded together with the connection point, so no listed helpers are lost.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a ReadyStateChange handler. The whole body runs under a monitor on this
        /// provider, so concurrent add_ and remove_ calls for any event are serialized and see a
        /// consistent helper list and connection point.
        /// </summary>
        public void add_ReadyStateChange(_DMeasGraphEvents_ReadyStateChangeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            // Monitor.Enter sets this to true only once the lock is actually held, so the finally
            // block never exits a monitor that was not entered.
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // The connection point is null before the first subscription and after the last
                // one is removed. In both cases Init must run before Advise can be called.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // Each subscription gets its own helper object, so each one is a separate
                // connection with its own cookie at the COM object.
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                // The cookie returned by Advise is the only key Unadvise accepts later, so it is
                // kept on the helper that the remove_ methods will find.
                helper.m_dwCookie = cookie;
                helper.m_ReadyStateChangeDelegate = handler;
                // The helper is listed only after Advise succeeds. If Advise throws, nothing is
                // added and the finally block still releases the lock.
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one ReadyStateChange handler. It scans the shared list for the first helper
        /// whose ReadyStateChange delegate equals the handler, drops that helper and unadvises its
        /// cookie. If that helper was the only one of any kind, it also releases the connection
        /// point.
        /// </summary>
        public void remove_ReadyStateChange(_DMeasGraphEvents_ReadyStateChangeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // A null list means no subscriptions exist, either because nothing was added yet
                // or because everything was removed, so the call returns without doing anything.
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    // The count is read once before the loop. At a match it also tells whether the
                    // list held just that one helper.
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The null test skips helpers whose ReadyStateChange slot holds no
                            // delegate. Equals on delegates compares target and method, so a newly
                            // created delegate for the same method on the same object still finds
                            // its helper.
                            if (((helper.m_ReadyStateChangeDelegate != null) 
                                        && helper.m_ReadyStateChangeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // n_Events was read before RemoveAt, so 1 means the list has just
                                // become empty. For example, a single ReadyStateChange
                                // subscription and nothing else gives n_Events 1, and the
                                // connection point is released.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaving right after RemoveAt means the shifted indices of the
                                // remaining items are never used. Only one matching helper is
                                // removed per call.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers an ActiveCursorChange handler through its own sink helper. Calling it twice
        /// with the same handler advises twice and lists two helpers, and it then takes two
        /// remove_ActiveCursorChange calls to undo both.
        /// </summary>
        public void add_ActiveCursorChange(_DMeasGraphEvents_ActiveCursorChangeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Only the first subscription after construction, or after a full teardown,
                // reaches Init. Later calls reuse the connection point already found.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ActiveCursorChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Takes back one ActiveCursorChange subscription. Worked case: helpers [A, B, C] with the
        /// handler in B gives n_Events 3. Index 0 misses and index 1 matches, so B is removed and
        /// unadvised. Since 3 is not 1, the connection point stays and the list becomes [A, C].
        /// </summary>
        public void remove_ActiveCursorChange(_DMeasGraphEvents_ActiveCursorChangeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ActiveCursorChangeDelegate != null) 
                                        && helper.m_ActiveCursorChangeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Only a list that held exactly one helper triggers teardown.
                                // While other subscriptions remain, the connection point must stay
                                // advised for them.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            // The loop advances only past helpers that do not match. If none
                            // match, the call finishes without removing anything and without an
                            // error.
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a Click handler. Advise is called while the lock is held, so the helper is already
        /// listed before any other thread can try to remove the same handler.
        /// </summary>
        public void add_Click(_DMeasGraphEvents_ClickEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                // The connection point is given the helper, not the handler, as its sink. The
                // handler is attached to the helper only after Advise returns.
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                // Only the Click slot is assigned here, and remove_Click searches by this slot
                // alone.
                helper.m_ClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose Click delegate equals the given handler. A null handler
        /// never matches, because the loop requires a non-null delegate before it calls Equals.
        /// </summary>
        public void remove_Click(_DMeasGraphEvents_ClickEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Equals on delegates compares the target object and the method, so a
                            // separately created delegate for the same method on the same object
                            // finds the helper added earlier.
                            if (((helper.m_ClickDelegate != null) 
                                        && helper.m_ClickDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A snapshot count of 1 means this removal emptied the list.
                                // Releasing the connection point and nulling both fields returns
                                // the provider to its unconnected state, and the next add_ call
                                // runs Init again.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CursorClick handler. If Init throws here, for instance because the
        /// container behind the weak reference has been collected, the provider is left unchanged
        /// and the lock is still released.
        /// </summary>
        public void add_CursorClick(_DMeasGraphEvents_CursorClickEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                // The starting 0 is replaced by the cookie that Advise writes through its out
                // parameter.
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorClickDelegate = handler;
                // The list grows by exactly one helper per successful call. Its count later
                // decides when the connection point is released.
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes one CursorClick subscription. The list and connection point are changed only
        /// inside the lock, as on the add_ side, so a removal never sees a helper that an add_ call
        /// is still filling in.
        /// </summary>
        public void remove_CursorClick(_DMeasGraphEvents_CursorClickEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorClickDelegate != null) 
                                        && helper.m_CursorClickDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Breaking here leaves a duplicate subscription of the same
                                // handler in place. A second remove_CursorClick call is needed to
                                // take it out too.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a CursorDblClick handler. The lock is taken with the lockTaken overload, so an
        /// exception thrown while acquiring it cannot lead the finally block into an unmatched
        /// Monitor.Exit.
        /// </summary>
        public void add_CursorDblClick(_DMeasGraphEvents_CursorDblClickEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                // The cookie is stored on the helper right after Advise. remove_CursorDblClick
                // passes it back to Unadvise to end exactly this connection.
                helper.m_dwCookie = cookie;
                helper.m_CursorDblClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper holding an equal CursorDblClick delegate and unadvises it. When
        /// nothing has been subscribed, or everything has been removed, the list is null and the
        /// method does nothing.
        /// </summary>
        public void remove_CursorDblClick(_DMeasGraphEvents_CursorDblClickEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorDblClickDelegate != null) 
                                        && helper.m_CursorDblClickDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: the list holds two helpers, one for CursorDblClick and
                                // one for Click. Removing the CursorDblClick one sees n_Events 2,
                                // so the shared connection point stays for the Click helper.
                                // Teardown applies only when the count before removal is 1.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CursorDown handler through a new sink helper and appends it to the shared
        /// list, creating the connection point first if none is held.
        /// </summary>
        public void add_CursorDown(_DMeasGraphEvents_CursorDownEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // The check and the Init call sit inside the lock, so two threads adding their
                // first handlers at once cannot both run Init and leave one list orphaned.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Scans the shared list for a CursorDown helper matching the handler. The list holds
        /// helpers for every event, so the scan may pass many helpers of other kinds before it
        /// finds a match.
        /// </summary>
        public void remove_CursorDown(_DMeasGraphEvents_CursorDownEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    // A list that is empty but not null can exist, for example after Init
                    // succeeded but Advise then threw. This guard keeps the do-while loop from
                    // reading index 0 of it.
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorDownDelegate != null) 
                                        && helper.m_CursorDownDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    // ReleaseComObject drops the runtime wrapper's reference to
                                    // the connection point. The field is nulled right after, so no
                                    // later call uses the released wrapper.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a CursorMove handler. After the first call on a new provider, Init has found the
        /// connection point and the list holds one helper carrying the cookie and the handler.
        /// </summary>
        public void add_CursorMove(_DMeasGraphEvents_CursorMoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                // The delegate is attached after Advise, so the helper already holds both its
                // cookie and its handler when it is listed below.
                helper.m_CursorMoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one CursorMove subscription. The count is read before the loop, so the teardown
        /// test reflects the list size before this removal.
        /// </summary>
        public void remove_CursorMove(_DMeasGraphEvents_CursorMoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorMoveDelegate != null) 
                                        && helper.m_CursorMoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Without this break, the loop would keep comparing against the
                                // old count after RemoveAt shortened the list and could read past
                                // its end.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a CursorUp handler on its own connection. The provider's monitor is this
        /// object itself, so any code that locks the provider instance waits on the same lock.
        /// </summary>
        public void add_CursorUp(_DMeasGraphEvents_CursorUpEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorUpDelegate = handler;
                // Helpers are appended at the end, so removal scans run from the oldest
                // subscription to the newest and take out the oldest matching one first.
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Takes out one CursorUp subscription and unadvises it. If the handler was never added,
        /// the scan ends with index equal to n_Events and nothing changes.
        /// </summary>
        public void remove_CursorUp(_DMeasGraphEvents_CursorUpEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorUpDelegate != null) 
                                        && helper.m_CursorUpDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Reaching here with n_Events 1 also nulls the list. The next
                                // remove_ call for any event then sees null and returns, and the
                                // next add_ call rebuilds everything through Init.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a DblClick handler. A null handler is stored as it is, and remove_DblClick never
        /// matches it, because its match requires a non-null delegate.
        /// </summary>
        public void add_DblClick(_DMeasGraphEvents_DblClickEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Constructing the provider makes no COM calls. The first add_ call to get here is
                // where FindConnectionPoint runs for the first time.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_DblClickDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose DblClick delegate equals the handler. Its cookie is
        /// unadvised before the list-size check decides whether to release the connection point.
        /// </summary>
        public void remove_DblClick(_DMeasGraphEvents_DblClickEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The field check comes first, so Equals is only called on a real
                            // delegate. A helper is passed over unless its DblClick slot matches.
                            if (((helper.m_DblClickDelegate != null) 
                                        && helper.m_DblClickDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a KeyDown handler. Inside the lock it ensures a connection point, creates a
        /// helper, advises it, records the cookie and handler, and appends it. Any exception skips
        /// the remaining steps.
        /// </summary>
        public void add_KeyDown(_DMeasGraphEvents_KeyDownEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_KeyDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one KeyDown subscription. On a match it drops the helper from the list,
        /// unadvises its cookie, and only then releases the connection point if that was the last
        /// helper, so Unadvise runs while the connection point is still held.
        /// </summary>
        public void remove_KeyDown(_DMeasGraphEvents_KeyDownEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_KeyDownDelegate != null) 
                                        && helper.m_KeyDownDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one helper is removed per call, even if several carry the
                                // same KeyDown handler.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a KeyPress handler as a separate advised connection. The cookie identifies it at
        /// the COM object, and the helper's list entry identifies it here.
        /// </summary>
        public void add_KeyPress(_DMeasGraphEvents_KeyPressEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                // Attaching the KeyPress handler to the helper after Advise keeps the cookie and
                // the delegate together in the same list entry.
                helper.m_KeyPressDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one KeyPress subscription. Example with one KeyPress helper only: n_Events is 1
        /// and index 0 matches. The list becomes empty, Unadvise ends the connection, the
        /// connection point is released, and both fields go back to null.
        /// </summary>
        public void remove_KeyPress(_DMeasGraphEvents_KeyPressEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_KeyPressDelegate != null) 
                                        && helper.m_KeyPressDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            // The index is advanced only on a miss. After a hit, the loop has
                            // already left through break.
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a KeyUp handler. It runs Init first when no connection point is held, then
        /// advises a new helper whose cookie and handler are recorded before it is listed.
        /// </summary>
        public void add_KeyUp(_DMeasGraphEvents_KeyUpEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_KeyUpDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes the earliest KeyUp subscription with an equal delegate. With no match, no helper,
        /// cookie or connection point is touched.
        /// </summary>
        public void remove_KeyUp(_DMeasGraphEvents_KeyUpEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_KeyUpDelegate != null) 
                                        && helper.m_KeyUpDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When this was the only helper, the connection point reference is
                                // released and both shared fields are reset. The provider then
                                // holds no COM reference apart from the weak link to its
                                // container.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a MouseDown handler. Each call costs one Advise call and one list entry, whether or
        /// not the handler is already subscribed.
        /// </summary>
        public void add_MouseDown(_DMeasGraphEvents_MouseDownEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_MouseDownDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose MouseDown delegate equals the handler. The linear scan
        /// can compare against every listed helper, of every event.
        /// </summary>
        public void remove_MouseDown(_DMeasGraphEvents_MouseDownEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_MouseDownDelegate != null) 
                                        && helper.m_MouseDownDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Teardown example: after two MouseDown adds, the first remove
                                // sees n_Events 2 and the second sees 1. Only the second remove
                                // releases the connection point.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a MouseMove handler through a new sink helper and records it in the shared
        /// list under the provider lock.
        /// </summary>
        public void add_MouseMove(_DMeasGraphEvents_MouseMoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                // Init sets the connection point and the list together, and the last removal
                // clears them together. So a null connection point here comes with a null list,
                // and Init restores both before they are used below.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_MouseMoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one MouseMove subscription. In both the null-list case and the empty-list case,
        /// the method only releases the lock in the finally block.
        /// </summary>
        public void remove_MouseMove(_DMeasGraphEvents_MouseMoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_MouseMoveDelegate != null) 
                                        && helper.m_MouseMoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // The break also skips the index increment, so the list is not
                                // read again after RemoveAt.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a MouseUp handler. If the weak reference's target is gone, Init's call on a null
        /// container throws NullReferenceException, and no helper is created or listed.
        /// </summary>
        public void add_MouseUp(_DMeasGraphEvents_MouseUpEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_MouseUpDelegate = handler;
                // Listing is the last step, so a helper is added here only after it holds the
                // cookie from a successful Advise.
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one MouseUp subscription. The list removal is paired with an Unadvise of the
        /// helper's cookie, so the connection point no longer holds that helper as a sink.
        /// </summary>
        public void remove_MouseUp(_DMeasGraphEvents_MouseUpEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_MouseUpDelegate != null) 
                                        && helper.m_MouseUpDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The release comes after Unadvise, so the last connection is
                                // closed before the connection point reference is dropped.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers an OperationsChanged handler with its own cookie. Removing it later requires a
        /// delegate equal to this one.
        /// </summary>
        public void add_OperationsChanged(_DMeasGraphEvents_OperationsChangedEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OperationsChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first matching OperationsChanged helper. Worked case with list [X, Y] where
        /// only Y matches: n_Events is 2 and index 0 misses. Index becomes 1, and since 1 &lt; 2 Y
        /// is checked, matches, and is removed and unadvised. The list is [X] and the connection
        /// point stays.
        /// </summary>
        public void remove_OperationsChanged(_DMeasGraphEvents_OperationsChangedEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OperationsChangedDelegate != null) 
                                        && helper.m_OperationsChangedDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Exits after the first match, so the scan never runs with indices
                                // shifted by RemoveAt.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a ChangeBkColor handler. The lock spans the whole sequence, so the null check, the
        /// Init that follows, and the Advise cannot interleave with a remove_ call tearing the
        /// connection point down.
        /// </summary>
        public void add_ChangeBkColor(_DMeasGraphEvents_ChangeBkColorEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ChangeBkColorDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Drops one ChangeBkColor subscription, found by delegate equality, and unadvises its
        /// stored cookie.
        /// </summary>
        public void remove_ChangeBkColor(_DMeasGraphEvents_ChangeBkColorEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ChangeBkColorDelegate != null) 
                                        && helper.m_ChangeBkColorDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A count of 1 before removal means no helper of any event
                                // remains. The connection point is then released instead of being
                                // kept for an empty list.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CursorDialogChange handler. The returned cookie is kept on the helper, so
        /// remove_CursorDialogChange can end this one connection without affecting the others.
        /// </summary>
        public void add_CursorDialogChange(_DMeasGraphEvents_CursorDialogChangeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorDialogChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the earliest CursorDialogChange helper with an equal delegate. With a null list
        /// or no match, it returns without any change.
        /// </summary>
        public void remove_CursorDialogChange(_DMeasGraphEvents_CursorDialogChangeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            // Items are read by position, and the index runs from 0 up to the
                            // count taken before the loop.
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorDialogChangeDelegate != null) 
                                        && helper.m_CursorDialogChangeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an ActiveMarkerChange handler. If Advise throws after Init succeeded, the
        /// connection point and an empty list stay in place, and the next add_ call reuses them
        /// without running Init again.
        /// </summary>
        public void add_ActiveMarkerChange(_DMeasGraphEvents_ActiveMarkerChangeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ActiveMarkerChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one ActiveMarkerChange handler. The empty-list guard covers the state left
        /// behind when an earlier Advise failed after Init.
        /// </summary>
        public void remove_ActiveMarkerChange(_DMeasGraphEvents_ActiveMarkerChangeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ActiveMarkerChangeDelegate != null) 
                                        && helper.m_ActiveMarkerChangeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The release and the two nulls happen together under the lock, so
                                // no other add_ or remove_ call can see a connection point that is
                                // released but still set.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a ScaleChanged handler on a fresh helper. Duplicate registrations are not
        /// detected; each one is a separate Advise.
        /// </summary>
        public void add_ScaleChanged(_DMeasGraphEvents_ScaleChangedEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ScaleChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one ScaleChanged subscription, scanning from the oldest helper. Unadvise is
        /// given the helper's cookie, not the handler.
        /// </summary>
        public void remove_ScaleChanged(_DMeasGraphEvents_ScaleChangedEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ScaleChangedDelegate != null) 
                                        && helper.m_ScaleChangedDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only one match is handled per call, so an equal handler added
                                // twice needs two calls.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a CursorAdd handler. The connection point is created on demand, and the advised
        /// helper is appended to the list that all events share.
        /// </summary>
        public void add_CursorAdd(_DMeasGraphEvents_CursorAddEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                // The helper keeps the handler so that remove_CursorAdd can find it later by
                // delegate equality.
                helper.m_CursorAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Takes back one CursorAdd subscription. The count test before the loop keeps it from
        /// reading index 0 of an empty list.
        /// </summary>
        public void remove_CursorAdd(_DMeasGraphEvents_CursorAddEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorAddDelegate != null) 
                                        && helper.m_CursorAddDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // With three helpers, for comparison, n_Events is 3 here, two
                                // helpers remain, and nothing is released.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a CursorRemove handler. The finally block exits the monitor only when
        /// lockTaken is true, whatever is thrown between Enter and the end of the body.
        /// </summary>
        public void add_CursorRemove(_DMeasGraphEvents_CursorRemoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorRemoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first CursorRemove helper equal to the handler and closes its connection.
        /// Other helpers are left untouched.
        /// </summary>
        public void remove_CursorRemove(_DMeasGraphEvents_CursorRemoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorRemoveDelegate != null) 
                                        && helper.m_CursorRemoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When the last helper goes, the provider returns to its state
                                // after construction. The weak reference, set by the constructor,
                                // is not changed here.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a Pick handler with its own Advise call and its own cookie.
        /// </summary>
        public void add_Pick(_DMeasGraphEvents_PickEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                // Advise has returned by now, so this cookie is the one the COM object assigned to
                // this helper's connection.
                helper.m_dwCookie = cookie;
                helper.m_PickDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one Pick subscription. Helpers are compared through their Pick delegate slot
        /// only.
        /// </summary>
        public void remove_Pick(_DMeasGraphEvents_PickEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_PickDelegate != null) 
                                        && helper.m_PickDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // No subscriptions remain after this removal, so the connection
                                // point is released and the list is discarded rather than kept
                                // empty.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a ReplaceData handler. It runs Init if no connection point is held, and lists
        /// the new helper once Advise has given it a cookie.
        /// </summary>
        public void add_ReplaceData(_DMeasGraphEvents_ReplaceDataEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ReplaceDataDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one ReplaceData subscription. If the same handler was added twice, the first
        /// call removes the older helper and the second call removes the newer one.
        /// </summary>
        public void remove_ReplaceData(_DMeasGraphEvents_ReplaceDataEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ReplaceDataDelegate != null) 
                                        && helper.m_ReplaceDataDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaves at once after a hit. Continuing would compare further
                                // helpers against the count from before the removal.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an Optimize handler. The helper object is both the sink passed to Advise and the
        /// record kept in the list.
        /// </summary>
        public void add_Optimize(_DMeasGraphEvents_OptimizeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OptimizeDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one Optimize handler, unadvising the cookie that add_Optimize stored.
        /// </summary>
        public void remove_Optimize(_DMeasGraphEvents_OptimizeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OptimizeDelegate != null) 
                                        && helper.m_OptimizeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A count of 1 taken before RemoveAt shows this was the provider's
                                // only subscription.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a ScrollAxis handler. Init runs under the lock only when no connection point
        /// is held, and later additions skip it.
        /// </summary>
        public void add_ScrollAxis(_DMeasGraphEvents_ScrollAxisEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ScrollAxisDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one ScrollAxis subscription, and releases the connection point if no
        /// subscription of any event remains.
        /// </summary>
        public void remove_ScrollAxis(_DMeasGraphEvents_ScrollAxisEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ScrollAxisDelegate != null) 
                                        && helper.m_ScrollAxisDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Ends the scan after the single removal, so any later helper
                                // holding the same ScrollAxis handler stays advised.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an OnDrop handler through a new helper advised to the connection point. A failure
        /// in Init or Advise leaves the list as it was.
        /// </summary>
        public void add_OnDrop(_DMeasGraphEvents_OnDropEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDropDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first helper whose OnDrop delegate equals the handler, stepping over helpers
        /// that do not match.
        /// </summary>
        public void remove_OnDrop(_DMeasGraphEvents_OnDropEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnDropDelegate != null) 
                                        && helper.m_OnDropDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Once released here, a later add_OnDrop or any other add_ call
                                // must look the connection point up again through Init.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a CopyData handler as one more helper in the shared list, with its own cookie
        /// from Advise.
        /// </summary>
        public void add_CopyData(_DMeasGraphEvents_CopyDataEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                // The handler goes into the CopyData slot only, and remove_CopyData searches by
                // that slot.
                helper.m_CopyDataDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes one CopyData subscription. A handler that was never added leaves the list and the
        /// connection untouched.
        /// </summary>
        public void remove_CopyData(_DMeasGraphEvents_CopyDataEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CopyDataDelegate != null) 
                                        && helper.m_CopyDataDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops after one removal, so duplicates need one call each.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an OnResetCursor handler with its own connection. The monitor serializes the call
        /// against all other add_ and remove_ calls on this provider.
        /// </summary>
        public void add_OnResetCursor(_DMeasGraphEvents_OnResetCursorEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnResetCursorDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one OnResetCursor subscription. Worked case: list [P] where P holds this handler
        /// gives n_Events 1. P is removed and unadvised, then the connection point is released and
        /// both fields become null.
        /// </summary>
        public void remove_OnResetCursor(_DMeasGraphEvents_OnResetCursorEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnResetCursorDelegate != null) 
                                        && helper.m_OnResetCursorDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an HCursorMove handler, creating the connection point on first use and
        /// appending the advised helper.
        /// </summary>
        public void add_HCursorMove(_DMeasGraphEvents_HCursorMoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_HCursorMoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels the earliest HCursorMove subscription with an equal delegate, and unadvises its
        /// cookie.
        /// </summary>
        public void remove_HCursorMove(_DMeasGraphEvents_HCursorMoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_HCursorMoveDelegate != null) 
                                        && helper.m_HCursorMoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The count covers the whole list, not only the HCursorMove
                                // helpers, so the connection point stays while any other
                                // subscription exists.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an HCursorUp handler. The cookie returned by Advise is needed later to end this
        /// connection, so it is kept on the helper.
        /// </summary>
        public void add_HCursorUp(_DMeasGraphEvents_HCursorUpEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_HCursorUpDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one HCursorUp helper and unadvises it. A null list makes it return at once.
        /// </summary>
        public void remove_HCursorUp(_DMeasGraphEvents_HCursorUpEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_HCursorUpDelegate != null) 
                                        && helper.m_HCursorUpDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Break before the index step, so the shortened list is not read
                                // again.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a CopyCursorValues handler. Adding it twice creates two helpers and two
        /// cookies, and each needs its own removal.
        /// </summary>
        public void add_CopyCursorValues(_DMeasGraphEvents_CopyCursorValuesEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CopyCursorValuesDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one CopyCursorValues subscription, taking the oldest matching helper first.
        /// </summary>
        public void remove_CopyCursorValues(_DMeasGraphEvents_CopyCursorValuesEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CopyCursorValuesDelegate != null) 
                                        && helper.m_CopyCursorValuesDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a RangeScale handler. Init is skipped whenever a connection point is already held,
        /// even if the list is empty after a failed Advise.
        /// </summary>
        public void add_RangeScale(_DMeasGraphEvents_RangeScaleEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RangeScaleDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unsubscribes one RangeScale handler. It matches the handler by delegate equality and
        /// ends that helper's connection with its cookie.
        /// </summary>
        public void remove_RangeScale(_DMeasGraphEvents_RangeScaleEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_RangeScaleDelegate != null) 
                                        && helper.m_RangeScaleDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: add RangeScale, add Print, then remove RangeScale gives
                                // n_Events 2, so nothing is released. A later remove of Print
                                // gives n_Events 1 and releases the connection point.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a Print handler through a new sink helper under the provider lock.
        /// </summary>
        public void add_Print(_DMeasGraphEvents_PrintEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_PrintDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one Print subscription, searching the list in the order the helpers were added.
        /// </summary>
        public void remove_Print(_DMeasGraphEvents_PrintEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_PrintDelegate != null) 
                                        && helper.m_PrintDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Teardown happens only when this Print helper was the single
                                // entry in the list.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a PickMove handler. The helper is appended only after both the cookie and the
        /// handler are stored on it.
        /// </summary>
        public void add_PickMove(_DMeasGraphEvents_PickMoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_PickMoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one PickMove subscription. A null handler cannot match, because the loop
        /// requires a stored delegate before it calls Equals.
        /// </summary>
        public void remove_PickMove(_DMeasGraphEvents_PickMoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_PickMoveDelegate != null) 
                                        && helper.m_PickMoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a ZoomRectDataChanged handler as its own advised connection, running Init
        /// first if no connection point is held.
        /// </summary>
        public void add_ZoomRectDataChanged(_DMeasGraphEvents_ZoomRectDataChangedEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ZoomRectDataChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first ZoomRectDataChanged helper whose delegate equals the handler, then
        /// releases the connection point if that removal emptied the list.
        /// </summary>
        public void remove_ZoomRectDataChanged(_DMeasGraphEvents_ZoomRectDataChangedEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ZoomRectDataChangedDelegate != null) 
                                        && helper.m_ZoomRectDataChangedDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an OnDropEnd handler. Its helper is advised on the shared connection point, which
        /// is created by Init when absent.
        /// </summary>
        public void add_OnDropEnd(_DMeasGraphEvents_OnDropEndEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnDropEndDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one OnDropEnd subscription. On a miss, the loop runs up to the count taken
        /// before it and then ends.
        /// </summary>
        public void remove_OnDropEnd(_DMeasGraphEvents_OnDropEndEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnDropEndDelegate != null) 
                                        && helper.m_OnDropEndDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When 1, the list is now empty, so the COM reference is released
                                // and both fields are nulled.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an XUnitChanged handler under the provider lock. Any exception from Init or
        /// Advise propagates after the lock is released.
        /// </summary>
        public void add_XUnitChanged(_DMeasGraphEvents_XUnitChangedEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_XUnitChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes the earliest XUnitChanged subscription with an equal delegate, unadvising its
        /// cookie.
        /// </summary>
        public void remove_XUnitChanged(_DMeasGraphEvents_XUnitChangedEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_XUnitChangedDelegate != null) 
                                        && helper.m_XUnitChangedDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a RemoveAllCursors handler as a new helper with its own cookie. Repeated adds are
        /// kept as separate entries.
        /// </summary>
        public void add_RemoveAllCursors(_DMeasGraphEvents_RemoveAllCursorsEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RemoveAllCursorsDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one RemoveAllCursors subscription by delegate equality. Helpers for other events
        /// keep their connections.
        /// </summary>
        public void remove_RemoveAllCursors(_DMeasGraphEvents_RemoveAllCursorsEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_RemoveAllCursorsDelegate != null) 
                                        && helper.m_RemoveAllCursorsDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // With n_Events 1 this was the only subscription left, so the
                                // connection point goes and the next add_ call must run Init
                                // again.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a FormatApplyToAll handler, first creating the connection point when none is
        /// held.
        /// </summary>
        public void add_FormatApplyToAll(_DMeasGraphEvents_FormatApplyToAllEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatApplyToAllDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one FormatApplyToAll subscription. A null or empty list leads straight to the
        /// finally block.
        /// </summary>
        public void remove_FormatApplyToAll(_DMeasGraphEvents_FormatApplyToAllEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatApplyToAllDelegate != null) 
                                        && helper.m_FormatApplyToAllDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a FormatLoad handler. The cookie and handler are stored on the helper before it
        /// joins the list.
        /// </summary>
        public void add_FormatLoad(_DMeasGraphEvents_FormatLoadEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatLoadDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels the oldest FormatLoad subscription with an equal delegate, and unadvises it.
        /// </summary>
        public void remove_FormatLoad(_DMeasGraphEvents_FormatLoadEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatLoadDelegate != null) 
                                        && helper.m_FormatLoadDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // The count from before removal decides teardown, so other
                                // subscriptions keep the connection point alive.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a FormatSave handler with one Advise call. Registering the same handler again
        /// advises a second time.
        /// </summary>
        public void add_FormatSave(_DMeasGraphEvents_FormatSaveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatSaveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one FormatSave subscription. The list shrinks by one entry and the matching
        /// cookie is unadvised.
        /// </summary>
        public void remove_FormatSave(_DMeasGraphEvents_FormatSaveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatSaveDelegate != null) 
                                        && helper.m_FormatSaveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a FormatSaveAsDefault handler through a new helper, with Init run first if the
        /// connection point is missing.
        /// </summary>
        public void add_FormatSaveAsDefault(_DMeasGraphEvents_FormatSaveAsDefaultEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatSaveAsDefaultDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one FormatSaveAsDefault subscription. If the handler is not found, the method
        /// returns with nothing changed.
        /// </summary>
        public void remove_FormatSaveAsDefault(_DMeasGraphEvents_FormatSaveAsDefaultEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatSaveAsDefaultDelegate != null) 
                                        && helper.m_FormatSaveAsDefaultDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: the list holds only this FormatSaveAsDefault helper, so
                                // n_Events is 1 and the connection point is released after
                                // Unadvise.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a FormatResetDefault handler. Under the lock, the connection point check,
        /// Advise and the append happen as one step.
        /// </summary>
        public void add_FormatResetDefault(_DMeasGraphEvents_FormatResetDefaultEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatResetDefaultDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the earliest FormatResetDefault helper equal to the handler, and unadvises its
        /// cookie.
        /// </summary>
        public void remove_FormatResetDefault(_DMeasGraphEvents_FormatResetDefaultEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatResetDefaultDelegate != null) 
                                        && helper.m_FormatResetDefaultDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an OpenClientWindow handler on its own connection, keyed by the cookie Advise
        /// returns.
        /// </summary>
        public void add_OpenClientWindow(_DMeasGraphEvents_OpenClientWindowEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OpenClientWindowDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one OpenClientWindow subscription. It compares only the OpenClientWindow slot of
        /// each helper.
        /// </summary>
        public void remove_OpenClientWindow(_DMeasGraphEvents_OpenClientWindowEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OpenClientWindowDelegate != null) 
                                        && helper.m_OpenClientWindowDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Releasing and nulling here make the next add_ call start again
                                // from Init.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a FixedMeasurementsDropped handler. The helper is appended only after Advise
        /// succeeds.
        /// </summary>
        public void add_FixedMeasurementsDropped(_DMeasGraphEvents_FixedMeasurementsDroppedEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FixedMeasurementsDroppedDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one FixedMeasurementsDropped subscription, stopping at the first helper whose
        /// delegate is equal.
        /// </summary>
        public void remove_FixedMeasurementsDropped(_DMeasGraphEvents_FixedMeasurementsDroppedEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FixedMeasurementsDroppedDelegate != null) 
                                        && helper.m_FixedMeasurementsDroppedDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a FormatLoadDefault handler. Each add grows the shared list by one, which affects
        /// when the last removal releases the connection point.
        /// </summary>
        public void add_FormatLoadDefault(_DMeasGraphEvents_FormatLoadDefaultEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatLoadDefaultDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one FormatLoadDefault subscription, and releases the connection point when no
        /// helper of any event is left.
        /// </summary>
        public void remove_FormatLoadDefault(_DMeasGraphEvents_FormatLoadDefaultEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatLoadDefaultDelegate != null) 
                                        && helper.m_FormatLoadDefaultDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a PrintAll handler on a fresh helper, creating the connection point on demand.
        /// </summary>
        public void add_PrintAll(_DMeasGraphEvents_PrintAllEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_PrintAllDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Undoes one PrintAll subscription. The do-while loop runs only when the count taken
        /// before it is above zero.
        /// </summary>
        public void remove_PrintAll(_DMeasGraphEvents_PrintAllEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_PrintAllDelegate != null) 
                                        && helper.m_PrintAllDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // When the count is 1, the only remaining helper has just been
                                // removed, so the connection point is released.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a FormatAutoApply handler as its own advised connection in the shared list.
        /// </summary>
        public void add_FormatAutoApply(_DMeasGraphEvents_FormatAutoApplyEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatAutoApplyDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the first FormatAutoApply helper with an equal delegate. The delegate comparison
        /// uses Equals, so a new delegate for the same target and method also matches.
        /// </summary>
        public void remove_FormatAutoApply(_DMeasGraphEvents_FormatAutoApplyEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatAutoApplyDelegate != null) 
                                        && helper.m_FormatAutoApplyDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes a SetCalc handler. Init is called only when the connection point is null, and
        /// the helper is listed after Advise.
        /// </summary>
        public void add_SetCalc(_DMeasGraphEvents_SetCalcEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_SetCalcDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one SetCalc subscription and unadvises it. The connection point is kept while
        /// other helpers remain.
        /// </summary>
        public void remove_SetCalc(_DMeasGraphEvents_SetCalcEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_SetCalcDelegate != null) 
                                        && helper.m_SetCalcDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an HCursorAdd handler through a new helper whose cookie comes from Advise.
        /// </summary>
        public void add_HCursorAdd(_DMeasGraphEvents_HCursorAddEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_HCursorAddDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one HCursorAdd subscription. Only the first equal delegate found is removed.
        /// </summary>
        public void remove_HCursorAdd(_DMeasGraphEvents_HCursorAddEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_HCursorAddDelegate != null) 
                                        && helper.m_HCursorAddDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // A count of 1 before removal means the list is empty now, so
                                // teardown runs.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers an HCursorRemove handler. The finally block releases the lock whether or not
        /// Advise succeeds.
        /// </summary>
        public void add_HCursorRemove(_DMeasGraphEvents_HCursorRemoveEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_HCursorRemoveDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the earliest HCursorRemove helper with an equal delegate and ends its
        /// connection.
        /// </summary>
        public void remove_HCursorRemove(_DMeasGraphEvents_HCursorRemoveEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_HCursorRemoveDelegate != null) 
                                        && helper.m_HCursorRemoveDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a RemoveAllHCursors handler. Init supplies the connection point and list when
        /// neither is held.
        /// </summary>
        public void add_RemoveAllHCursors(_DMeasGraphEvents_RemoveAllHCursorsEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_RemoveAllHCursorsDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one RemoveAllHCursors subscription. With no match, it leaves the list and
        /// connection point as they were.
        /// </summary>
        public void remove_RemoveAllHCursors(_DMeasGraphEvents_RemoveAllHCursorsEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_RemoveAllHCursorsDelegate != null) 
                                        && helper.m_RemoveAllHCursorsDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Releasing only on the last removal keeps the connection point
                                // for any helpers of other events that are still listed.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an ActiveHCursorChange handler through its own helper and cookie.
        /// </summary>
        public void add_ActiveHCursorChange(_DMeasGraphEvents_ActiveHCursorChangeEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_ActiveHCursorChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one ActiveHCursorChange subscription by delegate equality, oldest first.
        /// </summary>
        public void remove_ActiveHCursorChange(_DMeasGraphEvents_ActiveHCursorChangeEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_ActiveHCursorChangeDelegate != null) 
                                        && helper.m_ActiveHCursorChangeDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an HCursorsDoubleState handler. Repeated calls create separate helpers, and each
        /// one is advised.
        /// </summary>
        public void add_HCursorsDoubleState(_DMeasGraphEvents_HCursorsDoubleStateEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_HCursorsDoubleStateDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one HCursorsDoubleState subscription, and releases the connection point if it
        /// was the last helper of any event.
        /// </summary>
        public void remove_HCursorsDoubleState(_DMeasGraphEvents_HCursorsDoubleStateEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_HCursorsDoubleStateDelegate != null) 
                                        && helper.m_HCursorsDoubleStateDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Registers a FormatSaveForReporting handler, creating the connection point with Init if
        /// needed.
        /// </summary>
        public void add_FormatSaveForReporting(_DMeasGraphEvents_FormatSaveForReportingEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_FormatSaveForReportingDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes the earliest FormatSaveForReporting helper whose delegate equals the handler,
        /// and unadvises its cookie.
        /// </summary>
        public void remove_FormatSaveForReporting(_DMeasGraphEvents_FormatSaveForReportingEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_FormatSaveForReportingDelegate != null) 
                                        && helper.m_FormatSaveForReportingDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: two helpers listed gives n_Events 2, so the connection
                                // point stays. The next removal that finds one helper left
                                // releases it.
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds a CursorLinkEvent handler on its own advised connection, appending the helper once
        /// it holds its cookie.
        /// </summary>
        public void add_CursorLinkEvent(_DMeasGraphEvents_CursorLinkEventEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_CursorLinkEventDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Cancels one CursorLinkEvent subscription. A null list means there is nothing to cancel.
        /// </summary>
        public void remove_CursorLinkEvent(_DMeasGraphEvents_CursorLinkEventEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_CursorLinkEventDelegate != null) 
                                        && helper.m_CursorLinkEventDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Subscribes an OnCopyEnhancedMetafiles handler through a new helper under the provider
        /// lock.
        /// </summary>
        public void add_OnCopyEnhancedMetafiles(_DMeasGraphEvents_OnCopyEnhancedMetafilesEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCopyEnhancedMetafilesDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one OnCopyEnhancedMetafiles subscription, unadvising the cookie recorded when it
        /// was added.
        /// </summary>
        public void remove_OnCopyEnhancedMetafiles(_DMeasGraphEvents_OnCopyEnhancedMetafilesEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnCopyEnhancedMetafilesDelegate != null) 
                                        && helper.m_OnCopyEnhancedMetafilesDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Adds an OnCopyBitmaps handler. Init runs first if no connection point is held, and the
        /// helper is listed after a successful Advise.
        /// </summary>
        public void add_OnCopyBitmaps(_DMeasGraphEvents_OnCopyBitmapsEventHandler handler) {
            _DMeasGraphEvents_SinkHelper helper;
            int cookie;
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                helper = new _DMeasGraphEvents_SinkHelper();
                cookie = 0;
                // Advise the connection point
                this.m_ConnectionPoint.Advise(((object)(helper)), out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnCopyBitmapsDelegate = handler;
                this.m_aEventSinkHelpers.Add(((object)(helper)));
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Removes one OnCopyBitmaps subscription. When it was the last helper, the connection
        /// point is released and both shared fields return to null.
        /// </summary>
        public void remove_OnCopyBitmaps(_DMeasGraphEvents_OnCopyBitmapsEventHandler handler) {
            bool lockTaken = false;
            try {
                System.Threading.Monitor.Enter(this, ref lockTaken);
                if ((this.m_aEventSinkHelpers != null)) {
                    int n_Events;
                    int index;
                    n_Events = this.m_aEventSinkHelpers.Count;
                    index = 0;
                    if ((0 < n_Events)) {
                        _DMeasGraphEvents_SinkHelper helper;
                        do {
                            helper = ((_DMeasGraphEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((helper.m_OnCopyBitmapsDelegate != null) 
                                        && helper.m_OnCopyBitmapsDelegate.Equals(handler))) {
                                // remove the element from the list
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise the connection point
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if ((n_Events == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < n_Events));
                    }
                }
            }
            finally {
                if (lockTaken) {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Keeps only a weak reference to the container, so the provider itself does not keep it
        /// alive. No COM call is made until the first add_ method runs Init.
        /// </summary>
        public _DMeasGraphEvents_EventProvider(object container) {
            // The cast throws InvalidCastException if the object is not a connection point
            // container, so a wrong container fails at construction. The false argument means the
            // weak reference does not track the object after finalization.
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Runs finalization now instead of waiting for the garbage collector, then stops the
        /// runtime from running it again.
        /// </summary>
        public void Dispose() {
            // Reflection looks up a non-public instance method named Finalize on the runtime type
            // of this object and invokes it with no arguments.
            this.GetType().GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Takes this object off the finalization queue, so the runtime does not repeat the
            // Finalize call made above.
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
