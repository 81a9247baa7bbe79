/*
 * Debounces user actions. Each Update restarts a one-shot System.Threading.Timer, and
 * DelayEventHandler fires only once the delay passes with no further Update. IsBusy marks a
 * pending cycle, from Start until Stop. The timer callback runs on a thread-pool thread, ends the
 * cycle and then calls the handler under a lock.
 */
using System;
using System.Threading;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    public class CNetUserEventTimer
    {
        public event EventHandler DelayEventHandler;
        const int standardDelayInMs = 500;
        private System.Threading.Timer timer = null;
        public bool IsBusy { get; private set; } = false;
        /// <summary>
        /// Starts at zero, which means the timer fires at once, until SetStandardDelay sets 500 ms
        /// or a caller assigns another value.
        /// </summary>
        public int DelayInMs { get; set; } = 0;

        private readonly object lockObject = new object();

        public CNetUserEventTimer() { }
        /// <summary>
        /// If a cycle is still pending, the finalizer disarms the timer.
        /// </summary>
        ~CNetUserEventTimer()
        {
            if (IsBusy)
                Stop();
        }

        public Timer Timer
        {
            get
            {
                if (timer == null)
                    timer = new System.Threading.Timer(Timer_Elapsed, null, Timeout.Infinite, 1);
                return timer;
            }
            set { timer = value; }
        }

        private void Timer_Elapsed(object myObject)
        {
            // The lock makes callbacks run one at a time: a second elapse waits until the previous
            // handler returns.
            Monitor.Enter(lockObject);
            try
            {
                // Stopping before the handler clears IsBusy, so an Update during the handler starts
                // a new cycle.
                this.Stop();
                DelayEventHandler?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                Monitor.Pulse(lockObject);
                Monitor.Exit(lockObject);
            }
        }

        public void Start(bool _noDelay)
        {
            try
            {
                IsBusy = true;
                ChangeTimer(_noDelay);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                IsBusy = false;
            }
        }
        public void Update(bool _noDelay)
        {
            try
            {
                if (IsBusy)
                {
                    // While a cycle is pending, the due time is pushed back to DelayInMs and
                    // _noDelay is not used. Example: with a 500 ms delay, Updates at 0 and 300 ms
                    // produce one fire at about 800 ms.
                    this.ChangeTimer();
                }
                else
                    this.Start(_noDelay);
            }
            catch (Exception e)
            {
                Logger.Error(e);
                this.Stop();
            }
        }

        private void ChangeTimer(bool _noDelay = false)
        {
            if (_noDelay)
                Timer.Change(0, Timeout.Infinite);
            else
                Timer.Change(DelayInMs, Timeout.Infinite);
        }

        public void Stop()
        {
            // Disarms the timer; touching the Timer property creates it first if it does not yet
            // exist.
            Timer.Change(Timeout.Infinite, Timeout.Infinite);
            IsBusy = false;
        }

        public void UpdateForUserAction(bool _noDelay)
        {
            Update(_noDelay);
        }

        public void SetStandardDelay()
        {
            DelayInMs = standardDelayInMs;
        }
    }
}
