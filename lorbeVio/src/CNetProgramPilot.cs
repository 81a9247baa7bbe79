/*
 * Collects requests to run a numbered sequence of update steps and carries them out later as one
 * batch when a delay timer fires. StartUpdateProcess widens a pending range, keeping the smallest
 * start and the largest stop seen, and notifies the timer. The timer callback then raises
 * UpdateEventHandler for the start point and, in nested calls, for each next point below the stop.
 * It does this while holding a lock that outside code can reach through LockObject. Handlers steer
 * the chain through the event arguments, and events queued with AddToStoredEvents go to
 * CleanupEventHandler in rounds until none remain.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using System.Windows.Forms;

using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;

namespace lorbeVio
{
    public class CNetProgramPilot : CNetBusinessObjectBase, IDisposable
    {
        #region Events & Properties

        public event EventHandler<UpdateEventArgs> UpdateEventHandler;
        public event EventHandler<CleanupEventArgs> CleanupEventHandler;
        public event EventHandler<WarningEventArgs> WarningEventHandler;
        
        /// <summary>
        /// Pending range of update points, where -1 means unset. CheckUStartAndStop only widens it,
        /// and Reset sets both back to -1.
        /// </summary>
        public int UStart { get; private set; } = -1;
        public int UStop { get; private set; } = -1;
        /// <summary>
        /// Used by StartUpdateProcess when the caller passes -1. It stays -1 with the parameterless
        /// constructor, so a chain then covers only its start point unless an earlier request set a
        /// larger stop.
        /// </summary>
        public int UStopMax { get; private set; } = -1;
        /// <summary>
        /// True from the moment the timer callback begins, including while it waits for the lock,
        /// until the batch has finished.
        /// </summary>
        public bool IsBusy { get; private set; } = false;
        public List<StoredEvent> StoredEvents { get; private set; } = new List<StoredEvent>();

        /// <summary>
        /// Warnings at or above this level stop the update chain; lower levels only notify
        /// subscribers.
        /// </summary>
        public WarningLevel LimitWarningLevel { get; set; } = WarningLevel.WLTYPE_MINOR;

        public string TriggerEventName { get; set; } = "";

        public bool ShowWaitingWindow { get; set; } = true;

        public int DelayInMs { set { userEventTimer.DelayInMs = value; } }

        /// <summary>
        /// Lets other threads Monitor.Wait on the lock; the timer callback holds it for a whole
        /// batch and pulses it when done.
        /// </summary>
        public object LockObject { get { return lockObject; } }

        #endregion
        
        #region Internal Attributes

        private bool disposed = false;

        private readonly CNetUserEventTimer userEventTimer = new CNetUserEventTimer();

        private readonly List<string> comments = new List<string>();

        /// <summary>
        /// Cleared once the first Update returns, which switches the timer to its standard delay
        /// exactly once.
        /// </summary>
        private bool firstRun = true;

        /// <summary>
        /// Set by the first Update of a chain so that nested steps are not treated as initial
        /// again; cleared by that same first call when it returns.
        /// </summary>
        private bool primary = false;

        /// <summary>
        /// Control handed to the initial step of the next chain; cleared as soon as that step has
        /// been raised.
        /// </summary>
        private System.Windows.Forms.Control passedControl = null;
        
        readonly private object lockObject = new object();

        #endregion

        #region Ctor and Dtor

        public CNetProgramPilot()
        {
            userEventTimer.DelayEventHandler += OnTimerElapsed;
        }

        public CNetProgramPilot(int _uStopMax)
        {
            userEventTimer.DelayEventHandler += OnTimerElapsed;
            UStopMax = _uStopMax;
        }

        ~CNetProgramPilot()
        {
            Dispose();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs its body at most once because of disposed; it is also reached from the finalizer.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                StopTimer();

                disposed = true;
            }
        }

        /// <summary>
        /// Nothing in this class subscribes again, so after this call the timer no longer reaches
        /// OnTimerElapsed and pending requests are not run.
        /// </summary>
        public void StopTimer()
        {
            if (userEventTimer != null)
            {
                userEventTimer.DelayEventHandler -= OnTimerElapsed;
                userEventTimer.Stop();
            }
        }

        public System.Windows.Forms.Control PassedControl { get { return passedControl; } }

        /// <summary>
        /// Widens the range without putting UStopMax in place of -1, and does not notify the timer,
        /// so no batch is started here. The control is kept only if this item's start became the
        /// range start.
        /// </summary>
        public void CheckUpdatePointsAndSetControl(UpdateControlItem updateControlItem)
        {
            CheckUStartAndStop(updateControlItem.UStart, updateControlItem.UStop);
            SetActiveControl(updateControlItem.UStart, updateControlItem.Control);
        }

        /// <summary>
        /// Example: starting from -1, the calls (5,8), then (3,6), then (7,-1) leave UStart 3 and
        /// UStop 8. A -1 argument never replaces a set value. Always returns true.
        /// </summary>
        public bool CheckUStartAndStop(int _uStart, int _uStop)
        {
            if (((_uStart < UStart) && (_uStart != -1)) || (UStart == -1)) UStart = _uStart;
            if (((_uStop > UStop) && (_uStop != -1)) || (UStop == -1)) UStop = _uStop;

            return true;
        }

        /// <summary>
        /// Compared after widening, so a control whose point is not the lowest pending start is
        /// dropped and any earlier control stays.
        /// </summary>
        public bool SetActiveControl(int _uPoint, System.Windows.Forms.Control _control)
        {
            bool isSet = false;

            if (_uPoint == UStart)
            {
                passedControl = _control;
                isSet = true;
            }

            return isSet;
        }

        public void ResetUStartAndStop()
        {
            // in dieser Funktion sollten nicht mehr Parameter übergeben werden,
            // wie in den Update-Funktionen und dem Event selbst.
            UStart = -1;
            UStop = -1;
        }

        public void ResetComments()
        {
            comments.Clear();
        }

        public void Reset()
        {
            ResetUStartAndStop();
            ResetComments();
        }

        /// <summary>
        /// CheckUStartAndStop always returns true, so a given control is always stored, replacing
        /// an earlier one even when its point is not the range start.
        /// </summary>
        public void StartUpdateProcess(int _uStart, int _uStop = -1, System.Windows.Forms.Control _control = null, bool _noDelay = false)
        {
            try
            {
                if (CheckUStartAndStop(_uStart, ((_uStop != -1) ? _uStop : UStopMax))
                    && _control != null)
                    passedControl = _control;

                userEventTimer.UpdateForUserAction(_noDelay);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 127, "StartUpdateProcess");
            }
        }

        public void StartUpdateProcess(UpdateControlItem updateControlItem)
        {
            try
            {
                if (CheckUStartAndStop(updateControlItem.UStart, ((updateControlItem.UStop != -1) ? updateControlItem.UStop : UStopMax))
                    && updateControlItem.Control != null)
                    passedControl = updateControlItem.Control;

                userEventTimer.UpdateForUserAction(updateControlItem.NoDelay);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 141, "StartUpdateProcess");
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs one batch: raises the chain for the pending range, clears it, then runs the cleanup
        /// rounds. Reset must come after Update, because the cleanup's own Update reads UStart and
        /// UStop and would otherwise repeat this batch's range.
        /// </summary>
        private void OnTimerElapsed(object sender, EventArgs e)
        {
            IsBusy = true;

            System.Threading.Monitor.Enter(lockObject);
            try
            {
                TryShowWaitingWindow();

                Update(UStart, UStop);
                Reset();
                RunCleanupEvent();

                HideWaitingWindow();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 160, "OnTimerElapsed");
            }
            finally
            {
                // Pulse wakes one thread waiting on LockObject and must come before Exit, since
                // pulsing requires holding the lock.
                System.Threading.Monitor.Pulse(lockObject);
                System.Threading.Monitor.Exit(lockObject);
                IsBusy = false;
            }
        }

        private void TryShowWaitingWindow()
        {
            if (ShowWaitingWindow) WaitingWindow.SetTitleTextAndShow("Update", "Updating...");
        }

        /// <summary>
        /// Called whether or not the window was shown.
        /// </summary>
        private void HideWaitingWindow()
        {
            WaitingWindow.Hide();
        }

        /// <summary>
        /// Raises one step and recurses to the next through CheckUpdateState, so a range from 2 to
        /// 5 raises points 2, 3 and 4 in nested calls.
        /// </summary>
        private void Update(int _uStart, int _uStop = 1000, CallLevel _callLevel = CallLevel.CLTYPE_VOID, System.Windows.Forms.Control _control = null)
        {
            CallLevel primaryLocal = CheckPrimary(_callLevel);

            try
            {
                // CheckPrimary made the first call CLTYPE_INITIAL; a later call passed CLTYPE_VOID
                // while a chain is active raises nothing.
                if (primaryLocal > CallLevel.CLTYPE_VOID)
                {
                    UpdateEventArgs updateEventArgs = new UpdateEventArgs(_control, _uStart, primaryLocal);

                    // Only the initial step gets the control stored by the start methods. Later
                    // steps get whatever the previous step's handlers left in Control.
                    if (primaryLocal == CallLevel.CLTYPE_INITIAL) updateEventArgs.Control = PassedControl;
                    passedControl = null;

                    UpdateEventHandler?.Invoke(this, updateEventArgs);

                    CheckUpdateState(updateEventArgs, _uStart, _uStop, primaryLocal);
                }
                // Every nested frame calls this, but only the initial frame clears primary, after
                // the whole chain has returned.
                ResetPrimary(primaryLocal);
                SetStandardDelayAfterInit();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 206, "Update");
            }
        }

        private void CheckUpdateState(UpdateEventArgs _updateEventArgs, int _uStart, int _uStop = 1999, CallLevel _primary = CallLevel.CLTYPE_VOID)
        {
            // Stops when Flag is cleared or the warning level reaches the limit; otherwise the
            // chain continues only while the next point is below _uStop.
            if (!CheckAndHandleWarningLevel(_updateEventArgs, _uStart)) return;
            
            // _updateEventArgs.Flag: Erst wenn alle Bedingungen des vorherigen Updateschritts erfüllt sind
            // ist der Flag auf TRUE gesetzt. Und dann wird erst der nächste Updateschritt ausgeführt, um z.b. W31R.Rule.tt zu aktualisieren.
            // Der Flag ist standardmäßig auch auf TRUE gesetzt
            if ((_uStart + 1 < _uStop) && _updateEventArgs.Flag)
            {
                CallLevel callLevelLocal;

                // hier wird neu kalkuliert, wenn vorher primär gesetzt
                if (_primary == CallLevel.CLTYPE_INITIAL) callLevelLocal = CallLevel.CLTYPE_UPADTE;
                else callLevelLocal = _primary;

                Update(_uStart + 1, _uStop, callLevelLocal, _updateEventArgs.Control);
            }
        }

        /// <summary>
        /// Returns CLTYPE_INITIAL and sets primary when no chain is active; otherwise returns the
        /// passed level unchanged.
        /// </summary>
        private CallLevel CheckPrimary(CallLevel _primary)
        {
            CallLevel primaryLocal;

            if (primary == false)
            {
                primaryLocal = CallLevel.CLTYPE_INITIAL;
                primary = true;
            }
            else
                primaryLocal = _primary;

            return primaryLocal;
        }

        private void ResetPrimary(CallLevel _callLevel)
        {
            if (_callLevel == CallLevel.CLTYPE_INITIAL) primary = false;
        }

        private void SetStandardDelayAfterInit()
        {
            if (firstRun)
            {
                userEventTimer.SetStandardDelay();
                firstRun = false;
            }
        }

        /// <summary>
        /// The list is replaced before raising, so events stored by the handlers land in the next
        /// round, not in the list being handled. Each round is a nested call, so call depth grows
        /// with the number of rounds.
        /// </summary>
        private void RunCleanupEvent()
        {
            try
            {
                CleanupEventArgs eventArgs = new CleanupEventArgs(StoredEvents);
                StoredEvents = new List<StoredEvent>();
                
                CleanupEventHandler?.Invoke(this, eventArgs);
                
                // Runs the range the cleanup handlers set up, with CallLevel.CLTYPE_VOID. If no chain is
                // active, CheckPrimary still makes this a Primary run.
                Update(UStart, UStop, CallLevel.CLTYPE_VOID);
                Reset();

                //RunCleanupEvent() aufrufen, bis keine Events mehr vorhanden sind.
                if (StoredEvents.Count>0)
                    RunCleanupEvent();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 276, "RunCleanupEvent");
            }
        }

        public void AddToStoredEvents(string _eventKey, object _sender, object _eventArgs)
        {
            StoredEvents.Add(new StoredEvent(_eventKey, _sender, _eventArgs));
        }

        public void AddToStoredEvents(int _eventEnumKey, object _sender, object _eventArgs)
        {
            StoredEvents.Add(new StoredEvent(_eventEnumKey, _sender, _eventArgs));
        }

        /// <summary>
        /// A cleared Flag counts as WLTYPE_BREAK whatever level was set. The method returns true to
        /// let the chain go on.
        /// </summary>
        public bool CheckAndHandleWarningLevel(UpdateEventArgs updateEventArgs, int updatePoint)
        {
            WarningLevel warningLevel = (!updateEventArgs.Flag) ? WarningLevel.WLTYPE_BREAK : updateEventArgs.WarningLevel;
            if (! (warningLevel == WarningLevel.WLTYPE_NONE))
            {
                WarningEventArgs warningEventArgs = new WarningEventArgs(warningLevel, updatePoint, updateEventArgs.WarningMessage, updateEventArgs.ReplaceWaringMessage);
                // BeginInvoke raises the warning asynchronously on a pool thread, so subscribers
                // must not touch controls directly. Each subscriber is raised on its own, since an
                // asynchronous invoke accepts only a single target.
                EventHandler<WarningEventArgs> warningHandler = WarningEventHandler;
                if (warningHandler != null)
                    foreach (EventHandler<WarningEventArgs> handler in warningHandler.GetInvocationList())
                        handler.BeginInvoke(this, warningEventArgs, null, null);
                return CheckWarningLevelLimit(warningLevel);
            }
            else return true;
        }

        /// <summary>
        /// The test is strictly below: with the default limit WLTYPE_MINOR, a WLTYPE_MINOR warning
        /// already stops the chain.
        /// </summary>
        private bool CheckWarningLevelLimit(WarningLevel warningLevel)
        {
            //wenn WarningLevelOfUpdateEventArgs < LimitWarningLevel dann continue
            if (warningLevel < LimitWarningLevel) return true;
            else return false;
        }

        #endregion

    }

    public class UpdateEventArgs : EventArgs
    {
        public CallLevel CallLevel { get; private set; }

        /// <summary>
        /// Setting can only raise the level, so when several handlers report, the highest level is
        /// kept.
        /// </summary>
        public WarningLevel WarningLevel
        {
            get { return warningLevel; }
            set { SetCurrentWarningLevel(value); }
        }

        /// <summary>
        /// The first non-empty message is kept and later ones are ignored. Setting null or empty
        /// leaves the message open for the next setter.
        /// </summary>
        public string WarningMessage
        {
            get { return warningMessage; }
            set { warningMessage = (string.IsNullOrEmpty(warningMessage)) ? value : warningMessage; }
        }

        private WarningLevel warningLevel = WarningLevel.WLTYPE_NONE;
        private string warningMessage = string.Empty;

        public System.Windows.Forms.Control Control { get; set; } = null;
        public int UpdatePoint { get; } = 1000;
        public bool Cancel { get; set; } = false;
        public bool Flag { get; set; } = true;
        public bool ReplaceWaringMessage { get; set; } = false;

        public UpdateEventArgs(Control _control, int _updatepoint, CallLevel _callLevel)
        {
            Control = _control;
            UpdatePoint = _updatepoint;
            CallLevel = _callLevel;
        }

        public void SetCurrentWarningLevel(WarningLevel _warningLevel)
        {
            if (_warningLevel > WarningLevel) warningLevel = _warningLevel;
        }

    }

    public class CleanupEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the list taken from CNetProgramPilot.StoredEvents before that property was
        /// replaced, so new events go to a separate list.
        /// </summary>
        public List<StoredEvent> StoredEvents { get; set; } = new List<StoredEvent>();

        public CleanupEventArgs(List<StoredEvent> _storedEvents)
        {
            StoredEvents = _storedEvents;
        }
    }

    public class WarningEventArgs : EventArgs
    {
        public WarningLevel WarningLevel { get; set; } = WarningLevel.WLTYPE_NONE;
        public int UpdatePoint { get; set; } = 0;
        public string WarningMessage { get; set; }
        public bool ReplaceWaringMessage { get; set; }

        public WarningEventArgs(WarningLevel _warningLevel, int _updatePoint, string _warningMessage, bool _replaceWaringMessage = false)
        {
            WarningLevel = _warningLevel;
            UpdatePoint = _updatePoint;
            WarningMessage = _warningMessage;
            ReplaceWaringMessage = _replaceWaringMessage;
        }
    }

    public class ProgramPilotException : Exception
    {
        /// <summary>
        /// Carries warning details with the exception; only the four-argument constructor sets it.
        /// </summary>
        internal WarningEventArgs WarningEventArgs { get; set; } = null;

        public ProgramPilotException() { }
        public ProgramPilotException(string message) : base(message) { }
        public ProgramPilotException(string message, Exception inner) : base(message, inner) { }

        public ProgramPilotException(string message, Exception inner, WarningEventArgs warningEventArgs) : base(message, inner)
        {
            this.WarningEventArgs = warningEventArgs;
        }
    }

    public class UpdateControlItem : zalteNia.IUpdateControlItem
    {
        public int UStart { get; private set; }
        public int UStop { get; private set; }
        public System.Windows.Forms.Control Control { get; private set; }
        public bool NoDelay { get; private set; }
        public bool RunUpdate { get; private set; }

        /// <summary>
        /// Init does not set this, so it stays false until SetFlag is called.
        /// </summary>
        public bool Flag { get; private set; }

        /// <summary>
        /// Start 1 and stop unset, so UStopMax is used; delay allowed. These defaults differ from
        /// those of Init's own optional parameters.
        /// </summary>
        public UpdateControlItem()
        {
            Init(1, -1, null, false, false);
        }
        
        public void SetFlag(bool newFlagStatus)
        {
            Flag = newFlagStatus;
        }

        public void Init(int uStart, int uStop, System.Windows.Forms.Control control = null, bool noDelay = true, bool runUpdate = true)
        {
            UStart = uStart;
            UStop = uStop;
            Control = control;
            NoDelay = noDelay;
            RunUpdate = runUpdate;
        }
    }

    /// <summary>
    /// Each constructor sets only one of the two keys; the other keeps 0 or an empty string, so
    /// readers must know which key was used.
    /// </summary>
    public class StoredEvent
    {
        public int EventEnumKey { get; } = 0;
        public string EventKey { get; } = "";
        public object Sender { get; }
        public object EventArgument { get; }

        public StoredEvent(string eventKey, object sender, object eventArgs)
        {
            EventKey = eventKey;
            Sender = sender;
            EventArgument = eventArgs;
        }

        public StoredEvent(int eventEnumKey, object sender, object eventArgs)
        {
            EventEnumKey = eventEnumKey;
            Sender = sender;
            EventArgument = eventArgs;
        }
    }
}
