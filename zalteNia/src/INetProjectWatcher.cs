using ELSAVIO.Common.Enums;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Class to detect external modification on current mpp file.
    /// </summary>
    /// <remarks>This class detect external change on the netmanager filename from external software like </remarks>
    [Guid("9DB3E4F8-E41F-4a8b-A3EE-8F15DC7F2EFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetProjectWatcher
    {
        /// <summary>
        /// Starts the watcher. Nothing is watched if not active.
        /// </summary>
        bool Start();

        /// <summary>
        /// Return true if the watcher is active
        /// </summary>
        bool IsWatching { get; }

        /// <summary>
        /// Stops the currently activetd watching
        /// </summary>
        /// <returns></returns>
        bool Stop();

        /// <summary>
        /// Specifies the filename to watch.
        /// </summary>
        string TargetFilename { get; set; }

        /// <summary>
        ///  Specifies if to include the subdirectory
        /// </summary>
        /// <remarks>True by default.Not really used</remarks>
        bool IncludeSubdirectories { get; set; }
        
        /// <summary>
        /// EventHandler fired when a watched file has changed
        /// </summary>
        /// <remarks>EventArgs is currently null</remarks>
        event EventHandler DirtyFlagChanged;

        /// <summary>
        /// return true if change detected has been fired, until Reset is not false.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Returns the current status
        /// </summary>
        netProjectWatcherStatus Status { get; }

        /// <summary>
        /// Resets the watcher
        /// </summary>
        bool Reset();

        /// <summary>
        /// Notify if this project is considered as dirty
        /// </summary>
        /// <param name="wS">the watcher status</param> 
        void SetDirty(netProjectWatcherStatus wS);

        /// <summary>
        /// Sets the type of changes to watch for.
        /// </summary>
        /// <param name="notifyFilters">change to watch</param>
        void SetNotifyFilter(NotifyFilters notifyFilters);
    }
}
