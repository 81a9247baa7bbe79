/*
 * Runs a System.Timers.Timer whose Elapsed callbacks are serialized through one static lock shared
 * by all instances. Lock and Release let other code hold that same lock. A tick that finds the
 * lock already taken is skipped rather than queued. Interval and AutoReset take effect only when
 * Enabled is assigned, which rebuilds the timer.
 */
using System.Timers;
using System.Threading;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    public class SynchronizedTimer
    {
        private static object _locker = new object();
        private static System.Timers.Timer _timer = null;
		private bool _enabled = false;
		private double _interval = 0;
		private System.Timers.Timer _ownTimer = null;

        public SynchronizedTimer(double interval) 
        { 
            _interval = interval;
			Elapsed = null; 
        }

        ~SynchronizedTimer() 
        { 
            System.Timers.Timer timer = _timer;
            if (timer != null && timer == _ownTimer) timer.Dispose(); 
        }

        /// <summary>
        /// Polls the lock every 20 ms while pumping Windows messages, so a UI thread keeps handling
        /// events while it waits; each Lock needs a matching Release.
        /// </summary>
        public void Lock()
        {
            bool lockTaken = false;
            while (!lockTaken)
            {
                Monitor.TryEnter(_locker, ref lockTaken);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public bool AutoReset { get; set; }

        public double Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // _timer is static, so this disposes the timer last built by any instance, not
                // only this one.
                if (_timer != null) _timer.Dispose();
                _enabled = value;
				_timer = new System.Timers.Timer();
				_ownTimer = _timer;
				_timer.Elapsed += new ElapsedEventHandler(Callback);
				_timer.Interval = _interval;
				_timer.AutoReset = AutoReset;
				_timer.Enabled = _enabled;
            }
        }

        public event ElapsedEventHandler Elapsed;

        private void Callback(object source, ElapsedEventArgs e)
        {
            bool lockTaken = false;

            // A tick already queued when Enabled became false still arrives here and is dropped.
            if (!Enabled) return;

            try
            {
				Monitor.TryEnter(_locker, ref lockTaken);
				if (!lockTaken) return;

                if (Elapsed != null) Elapsed(source, e);
            }
			finally { if (lockTaken) Release(); }
        }

        public void Release()
        {
            Monitor.Exit(_locker);
        }
    }
}
