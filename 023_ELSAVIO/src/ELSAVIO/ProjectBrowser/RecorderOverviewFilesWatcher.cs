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
        var ctors = typeof(RecorderOverviewFilesWatcher).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        // Rejects any extra constructor, so the instance can only come from the private
        // parameterless one.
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

    private Dictionary<String, Tuple<FileSystemWatcher, DelegateOnWatcherEvent>> Watchers_ = new Dictionary<String, Tuple<FileSystemWatcher, DelegateOnWatcherEvent>>();
    private Dictionary<String, FileSystemEventArgs> LazyEvents_ = new Dictionary<String, FileSystemEventArgs>();

    public delegate void DelegateOnWatcherEvent(
        String anOverviewPath
        );

    public Boolean Add(
            String aRecorderPath,
            DelegateOnWatcherEvent OnWatcherEvent)
    {
        if (aRecorderPath == null || OnWatcherEvent == null || !File.Exists(aRecorderPath))
        {
            return false;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        // One watcher per overview file; a second Add for the same recording returns false and
        // keeps the first callback.
        if (Watchers_.ContainsKey(overviewPath))
        {
            return false;
        }

        string path = Path.GetDirectoryName(overviewPath);
        string filter = Path.GetFileName(overviewPath);

        FileSystemWatcher watcher = new FileSystemWatcher(path, filter);
        watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
        watcher.Created += OnCreatedOrChangedOrDeleted;
        watcher.Changed += OnCreatedOrChangedOrDeleted;
        watcher.Deleted += OnCreatedOrChangedOrDeleted;
        watcher.EnableRaisingEvents = true;
        Watchers_.Add(overviewPath, new Tuple<FileSystemWatcher, DelegateOnWatcherEvent>(watcher, OnWatcherEvent));

        // Raises one synthetic Changed event straight away, so the caller receives the overview
        // path once at registration, whether or not the file exists yet.
        OnCreatedOrChangedOrDeleted(null, new FileSystemEventArgs(WatcherChangeTypes.Changed, path, filter));

        return true;
    }

    public Boolean Remove(String aRecorderPath)
    {
        if (aRecorderPath == null)
        {
            return false;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        if (!Watchers_.ContainsKey(overviewPath))
        {
            // Removing a path that is not watched still counts as success; only a null path fails.
            return true;
        }

        Watchers_[overviewPath].Item1.Dispose();
        Watchers_.Remove(overviewPath);

        return true;
    }

    public void Clear()
    {
        // Disposing stops each watcher from raising further events before the map is emptied.
        foreach (var entry in Watchers_.Values)
        {
            entry.Item1.Dispose();
        }
        Watchers_.Clear();
    }

    public void LazyEventsAdd(String aRecorderPath)
    {
        if (String.IsNullOrEmpty(aRecorderPath))
        {
            return;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        if (LazyEvents_.ContainsKey(overviewPath))
        {
            return;
        }

        LazyEvents_.Add(overviewPath, null);
    }

    public void LazyEventsRemove(String aRecorderPath)
    {
        if (String.IsNullOrEmpty(aRecorderPath))
        {
            return;
        }

        string overviewPath = GetOverviewPath(aRecorderPath);
        if (!LazyEvents_.ContainsKey(overviewPath))
        {
            return;
        }

        // A null entry means nothing happened while the path was held, so release then raises no
        // notification.
        var e = LazyEvents_[overviewPath];
        LazyEvents_.Remove(overviewPath);

        if (e != null)
        {
            OnCreatedOrChangedOrDeleted(null, e);
        }
    }

    public void LazyEventsClear(String aRecorderPath)
    {
        // The argument is not used; every held path is dropped without delivering its pending
        // event.
        LazyEvents_.Clear();
    }

    private string GetOverviewPath(String aRecorderPath)
    {
        // Maps a recording file to its overview file, for example "C:\rec\run1.rec" to
        // "C:\rec\run1.sov".
        return Path.ChangeExtension(aRecorderPath, ".sov");
    }

    private void OnCreatedOrChangedOrDeleted(Object sender, FileSystemEventArgs e)
    {
        // A held path swallows the event and keeps only the latest one, so a busy file that
        // changes several times is reported once when released.
        if (LazyEvents_.ContainsKey(e.FullPath))
        {
            // Rebuilt FileSystemEventArgs give FullPath as directory plus name, so this lookup
            // only matches when the watcher's path and GetOverviewPath produce the same spelling.
            LazyEvents_[e.FullPath] = e;

            return;
        }

        if (Watchers_.ContainsKey(e.FullPath))
        {
            Watchers_[e.FullPath].Item2(e.FullPath);
        }
    }
}
}
