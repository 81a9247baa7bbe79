/*
 * Watches the ".sov" overview file that sits beside each registered recorder file and passes its
 * path to a per-file callback when the file is created, changed or deleted. Watchers_ maps each
 * overview path to its FileSystemWatcher and callback, and LazyEvents_ holds overview paths whose
 * notifications are deferred. Both maps are shared by the public methods and by the watcher event
 * threads under Lock_. Registering a file with Add fires its callback once at once. A
 * LazyEventsAdd followed by a LazyEventsRemove holds back notifications in between and replays
 * only the latest one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ELSAVIO.ProjectBrowser
{
/// <summary>
/// Lazily created singleton built through its single private constructor.
/// </summary>
public class RecorderOverviewFilesWatcher
{
    private RecorderOverviewFilesWatcher()
    {
    }

    private static readonly Lazy<RecorderOverviewFilesWatcher> Instance_ = new Lazy<RecorderOverviewFilesWatcher>(() =>
    {
        // The factory checks through reflection that exactly one constructor exists and that it is
        // private and parameterless, then invokes it with no arguments; otherwise the first read
        // of Instance throws.
        var ctors = typeof(RecorderOverviewFilesWatcher).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (ctors.Count() != 1)
        {
            throw new InvalidOperationException(string.Format("Type {0} must have exactly one constructor.", typeof(RecorderOverviewFilesWatcher)));
        }
        var ctor = ctors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
        if (ctor == null)
        {
            throw new InvalidOperationException(string.Format("The constructor for {0} must be private and take no parameters.", typeof(RecorderOverviewFilesWatcher)));
        }
        return (RecorderOverviewFilesWatcher)ctor.Invoke(null);
    });

    public static RecorderOverviewFilesWatcher Instance
    {
        get { return Instance_.Value; }
    }

    /// <summary>
    /// Keys are overview paths compared by the default case-sensitive string comparer, so an
    /// event's FullPath must match the key string exactly to reach its callback.
    /// </summary>
    private Dictionary<String, Tuple<FileSystemWatcher, DelegateOnWatcherEvent>> Watchers_ = new Dictionary<String, Tuple<FileSystemWatcher, DelegateOnWatcherEvent>>();
    /// <summary>
    /// A null value means the path is deferred but no event has arrived yet.
    /// </summary>
    private Dictionary<String, FileSystemEventArgs> LazyEvents_ = new Dictionary<String, FileSystemEventArgs>();
    private readonly Object Lock_ = new Object();

    public delegate void DelegateOnWatcherEvent(
        String anOverviewPath
        );

    /// <summary>
    /// Returns false for a null argument, a recorder file that does not exist, or an overview path
    /// that is already watched; the overview file itself need not exist.
    /// </summary>
    public Boolean Add(
            String aRecorderPath,
            DelegateOnWatcherEvent OnWatcherEvent)
    {
        if (aRecorderPath == null || OnWatcherEvent == null || !File.Exists(aRecorderPath))
        {
            return false;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        string path = Path.GetDirectoryName(overviewPath);
        string filter = Path.GetFileName(overviewPath);

        FileSystemWatcher watcher;
        lock (Lock_)
        {
            if (Watchers_.ContainsKey(overviewPath))
            {
                return false;
            }

            watcher = new FileSystemWatcher(path, filter);
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            watcher.Created += OnCreatedOrChangedOrDeleted;
            watcher.Changed += OnCreatedOrChangedOrDeleted;
            watcher.Deleted += OnCreatedOrChangedOrDeleted;
            Watchers_.Add(overviewPath, new Tuple<FileSystemWatcher, DelegateOnWatcherEvent>(watcher, OnWatcherEvent));
        }
        // The watcher is started and disposed outside the lock: its event thread may be waiting
        // for the lock while it holds its own.
        watcher.EnableRaisingEvents = true;

        // Sends a synthetic Changed event so the new callback reports the overview's current state
        // without waiting for a file system change; a deferred path stores it instead.
        OnCreatedOrChangedOrDeleted(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, path, filter));

        return true;
    }

    /// <summary>
    /// Returns false only for a null path; a path that is not watched still counts as removed and
    /// returns true.
    /// </summary>
    public Boolean Remove(String aRecorderPath)
    {
        if (aRecorderPath == null)
        {
            return false;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        FileSystemWatcher watcher;
        lock (Lock_)
        {
            if (!Watchers_.ContainsKey(overviewPath))
            {
                return true;
            }

            watcher = Watchers_[overviewPath].Item1;
            Watchers_.Remove(overviewPath);
        }
        watcher.Dispose();

        return true;
    }

    public void Clear()
    {
        // The map is emptied first, so events still raised before each watcher is disposed find no callback.
        List<Tuple<FileSystemWatcher, DelegateOnWatcherEvent>> entries;
        lock (Lock_)
        {
            entries = new List<Tuple<FileSystemWatcher, DelegateOnWatcherEvent>>(Watchers_.Values);
            Watchers_.Clear();
        }
        foreach (var entry in entries)
        {
            entry.Item1.Dispose();
        }
    }

    /// <summary>
    /// While a path is deferred, each event for it replaces the stored one, so only the last of
    /// several changes survives.
    /// </summary>
    public void LazyEventsAdd(String aRecorderPath)
    {
        if (String.IsNullOrEmpty(aRecorderPath))
        {
            return;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        lock (Lock_)
        {
            if (LazyEvents_.ContainsKey(overviewPath))
            {
                return;
            }

            LazyEvents_.Add(overviewPath, null);
        }
    }

    public void LazyEventsRemove(String aRecorderPath)
    {
        if (String.IsNullOrEmpty(aRecorderPath))
        {
            return;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        FileSystemEventArgs e;
        lock (Lock_)
        {
            if (!LazyEvents_.ContainsKey(overviewPath))
            {
                return;
            }

            e = LazyEvents_[overviewPath];
            LazyEvents_.Remove(overviewPath);
        }

        // Nothing is replayed when no event arrived during the deferral; the replay still finds no
        // callback if the watcher was removed in the meantime.
        if (e != null)
        {
            OnCreatedOrChangedOrDeleted(null, e);
        }
    }

    /// <summary>
    /// Drops every deferred path together with its stored event, without replaying anything.
    /// </summary>
    public void LazyEventsClear(String aRecorderPath)
    {
        lock (Lock_)
        {
            LazyEvents_.Clear();
        }
    }

    private string GetOverviewPath(String aRecorderPath)
    {
        // For example, "C:\rec\a.rec" maps to "C:\rec\a.sov", and a path without an extension
        // simply gains ".sov".
        return Path.ChangeExtension(aRecorderPath, ".sov");
    }

    private void OnCreatedOrChangedOrDeleted(Object sender, FileSystemEventArgs e)
    {
        DelegateOnWatcherEvent callback = null;
        lock (Lock_)
        {
            // Deferral is checked before the watcher lookup, so a deferred path never reaches its
            // callback directly.
            if (LazyEvents_.ContainsKey(e.FullPath))
            {
                LazyEvents_[e.FullPath] = e;

                return;
            }

            if (Watchers_.ContainsKey(e.FullPath))
            {
                callback = Watchers_[e.FullPath].Item2;
            }
        }

        // The callback runs after the lock is released, so other threads can use Add, Remove or
        // the deferral methods while it runs.
        if (callback != null)
        {
            callback(e.FullPath);
        }
    }
}
}
