namespace ELSAVIO.Mainframe
{
    using zalteNia;
    using System;
    using System.IO;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.AutoDual),
      ComVisible(true),
      Guid("449CE66F-0AEC-487c-B176-B7A37B58DF7C"),
    ]
    public class CNetProjectWatcher : INetProjectWatcher
    {
        #region Member Variables ==========================================================
        private FileSystemWatcher _Watcher = null;
        private bool _bIsWatching = false;
        private bool _bDirty = false;
        private string _TargetFilename = string.Empty;
        private bool _IncludeSubdirectories = false;
        private Common.Enums.netProjectWatcherStatus _Status =
            Common.Enums.netProjectWatcherStatus.UNKNOWN;

        #endregion
        #region Member Functions ==========================================================
        public CNetProjectWatcher()
        {
            _Watcher = null;
            _bIsWatching = false;
            _bDirty = false;
            _Status = Common.Enums.netProjectWatcherStatus.UNKNOWN;
            _TargetFilename = string.Empty;
            _IncludeSubdirectories = false;
        }
        /// <summary>
        /// Stop raises DirtyFlagChanged, so subscribers can be invoked on the finalizer thread when
        /// this object is collected while still watching.
        /// </summary>
        ~CNetProjectWatcher()
        {
            this.Stop();
        }
        protected virtual void OnDirtyFlagChanged(EventArgs e)
        {
            EventHandler ev = DirtyFlagChanged;
            ev?.Invoke(this, e);
        }

        public event EventHandler DirtyFlagChanged;
        /// <summary>
        /// Returns false when no target filename is set. A watcher that is already running is
        /// stopped first, which clears the dirty flag and raises DirtyFlagChanged before the new
        /// watch begins.
        /// </summary>
        public bool Start()
        {
            bool bRet = false;

            // If we are already running a watcher, stop it...
            if (_bIsWatching) Stop();

            // Make sure we have a target file...
            if (string.IsNullOrEmpty(_TargetFilename)) return bRet;

            // Since we are now watching, set the flag accordingly...
            _bIsWatching = true;

            // Create a new watcher object instance...
            _Watcher = new FileSystemWatcher();
            if (_Watcher == null) return bRet;

            // We just want the filename part of the project name for the filter...
            _Watcher.Filter = _TargetFilename.Substring(_TargetFilename.LastIndexOf('\\') + 1);

            // Calculate the path from the filename as FSW needs the path and filter seperately...
            _Watcher.Path = _TargetFilename.Substring(0, _TargetFilename.Length - _Watcher.Filter.Length);
            _Watcher.IncludeSubdirectories = _IncludeSubdirectories;

            // This is the notification cases we are interested in...
            _Watcher.NotifyFilter = NotifyFilters.FileName |
                                    NotifyFilters.DirectoryName |
                                    NotifyFilters.LastWrite |
                                    NotifyFilters.LastAccess;

            // Setup the standard event references...
            _Watcher.Changed += new FileSystemEventHandler(OnChanged);
            _Watcher.Created += new FileSystemEventHandler(OnCreated);
            _Watcher.Deleted += new FileSystemEventHandler(OnDeleted);
            _Watcher.Renamed += new RenamedEventHandler(OnRenamed);

            // Now that we have everything setup, we can enable the watcher...
            _Watcher.EnableRaisingEvents = true;

            // ...and make sure the status and dirty flags reflect the true state of things...
            _bDirty = false;

            // Raised on every start even if the flag was already false, so listeners always
            // resync.
            OnDirtyFlagChanged(EventArgs.Empty);

            // We are running, good...
            bRet = true;

            return bRet;
        }
        public bool IsWatching => _bIsWatching;

        /// <summary>
        /// Safe to call repeatedly; a second call returns true without raising DirtyFlagChanged.
        /// </summary>
        public bool Stop()
        {
            // Is this watcher even running?
            if (!_bIsWatching) return true;

            // Since we are now stopping, set the flag accordingly...
            _bIsWatching = false;

            // Destroy the watch object instance...
            if (_Watcher != null)
            {
                _Watcher.EnableRaisingEvents = false;
                _Watcher.Dispose();
                _Watcher = null;
            }

            // Since we are no longer watching, we can clear the dirty flag...
            _bDirty = false;

            // Nothing is happening, so clear the status...
            _Status = Common.Enums.netProjectWatcherStatus.UNKNOWN;

            OnDirtyFlagChanged(EventArgs.Empty);

            // Since this always works, it should always return 'true'...
            return true;
        }
        public string TargetFilename
        {
            set => _TargetFilename = value;
            get => _TargetFilename;
        }
        public bool IncludeSubdirectories
        {
            set => _IncludeSubdirectories = value;
            get => _IncludeSubdirectories;
        }
        public bool IsDirty => _bDirty;
        public Common.Enums.netProjectWatcherStatus Status => _Status;

        /// <summary>
        /// Status becomes Created only when the target file exists, otherwise Normal. The dirty
        /// flag is cleared and the event raised unconditionally.
        /// </summary>
        public bool Reset()
        {
            // Reset the status...
            _Status = Common.Enums.netProjectWatcherStatus.UNKNOWN;

            // Re-set the 'dirty-flag'...
            _bDirty = false;

            // We are watching for a project file to be loaded into this open database...
            if (!string.IsNullOrEmpty(_TargetFilename))
            {
                // Since the file exists...
                if (File.Exists(_TargetFilename))
                    _Status = Common.Enums.netProjectWatcherStatus.CREATED;
            }

            OnDirtyFlagChanged(EventArgs.Empty);

            return true;
        }
        /// <summary>
        /// The status is always overwritten with wS, but DirtyFlagChanged fires only on the
        /// clean-to-dirty transition.
        /// </summary>
        public void SetDirty(Common.Enums.netProjectWatcherStatus wS)
        {
            try
            {
                // If we are already 'dirty', then nothing to do...
                bool bWasDirty = _bDirty;

                // Dirty this open database...
                _Status = wS;
                _bDirty = true;

                if(bWasDirty != _bDirty)
                    OnDirtyFlagChanged(EventArgs.Empty);
            }
            catch (Exception Ex)
            {
                Common.Logging.Logger.Error(Ex, 185, "SetDirty");
            }
        }


        /// <summary>
        /// FileSystemWatcher raises these handlers on thread-pool threads when no
        /// SynchronizingObject is set, so DirtyFlagChanged from here arrives off the UI thread.
        /// </summary>
        private void OnChanged(Object sender, FileSystemEventArgs e)
        {
            // If we are already 'dirty', then nothing to do...
            bool bWasDirty = _bDirty;

            // Since this change was for the targeted project/database item, dirty the database...
            _Status = Common.Enums.netProjectWatcherStatus.CHANGED;

            _bDirty = true;

            if (bWasDirty != _bDirty)
                OnDirtyFlagChanged(EventArgs.Empty);
        }
        private void OnCreated(Object sender, FileSystemEventArgs e)
        {
            // If we are already 'dirty', then nothing to do...
            bool bWasDirty = _bDirty;

            // Since this change was for the targeted project/database item, dirty the database...
            _Status = Common.Enums.netProjectWatcherStatus.CREATED;

            _bDirty = true;

            if (bWasDirty != _bDirty)
                OnDirtyFlagChanged(EventArgs.Empty);
        }
        private void OnDeleted(Object sender, FileSystemEventArgs e)
        {
            // If we are already 'dirty', then nothing to do...
            bool bWasDirty = _bDirty;

            // Since this change was for the targeted project/database item, dirty the database...
            _Status = Common.Enums.netProjectWatcherStatus.DELETED;

            _bDirty = true;

            if (bWasDirty != _bDirty)
                OnDirtyFlagChanged(EventArgs.Empty);
        }
        /// <summary>
        /// A rename is reported as Modified; there is no separate renamed status.
        /// </summary>
        private void OnRenamed(Object sender, RenamedEventArgs e)
        {
            // If we are already 'dirty', then nothing to do...
            bool bWasDirty = _bDirty;

            // Since this change was for the targeted project/database item, dirty the database...
            _Status = Common.Enums.netProjectWatcherStatus.CHANGED;

            _bDirty = true;

            if (bWasDirty != _bDirty)
                OnDirtyFlagChanged(EventArgs.Empty);
        }

        public void SetNotifyFilter(NotifyFilters notifyFilters)
        {
            // Only valid while watching; _Watcher is null before Start and after Stop.
            _Watcher.NotifyFilter = notifyFilters;
        }
        #endregion
    }
}
