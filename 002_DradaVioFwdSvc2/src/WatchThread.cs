/*
 * Watches one directory and turns file system events that pass the item's masks into
 * NotificationEntry objects. Those entries are appended to a shared batch under _listLock. A
 * dedicated thread, started by the constructor, wakes every 250 ms, runs the item's filters over
 * the batch, and swaps it out. It then hands a separate copy to each notification. The worker runs
 * until the shared stop event is signaled, and then it deactivates the notifications, disposes the
 * watcher and sets StoppedEvent.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.Config;

namespace DradaVio.FwdSvc2
{
    internal class WatchThread
    {
        /// <summary>
        /// This event is only polled here, and the worker loop ends once it is signaled.
        /// </summary>
        private readonly ManualResetEvent _stopEvent;
        protected readonly Thread _thread;
        private readonly FileSystemWatcher _watcher;
        
        public readonly WatchedItem WatchedItem;
        /// <summary>
        /// Signaled in the finally block, so waiters are released whether the worker exits normally
        /// or after an exception.
        /// </summary>
        public readonly ManualResetEvent StoppedEvent = new ManualResetEvent(false);
        
        /// <summary>
        /// A null value means no pending batch. Event handlers and ShouldNotify create it on
        /// demand, and the worker resets it to null after each poll. Any access must hold
        /// _listLock.
        /// </summary>
        public NotificationEntryList _list;
        public readonly object _listLock = new object();
        
        public WatchThread(WatchedItem watchedItem, ManualResetEvent stopEvent)
        {
            this.WatchedItem = watchedItem;
            this._stopEvent = stopEvent;
            this._list = null;
            
            _watcher = new FileSystemWatcher();
            // The watcher is only configured here, and it raises no events until the worker thread
            // sets EnableRaisingEvents.
            _watcher.BeginInit();
            _watcher.Path = WatchedItem.DirectoryPath;
            _watcher.IncludeSubdirectories = WatchedItem.Recursive;
            _watcher.NotifyFilter = WatchedItem.NotifyFilter;
            _watcher.Changed += new FileSystemEventHandler(OnChanged);
            _watcher.Created += new FileSystemEventHandler(OnCreated);
            _watcher.Deleted += new FileSystemEventHandler(OnDeleted);
            _watcher.Renamed += new RenamedEventHandler(OnRenamed);
            _watcher.Error += new ErrorEventHandler(OnError);
            _watcher.EndInit();

            _thread = new Thread(new ParameterizedThreadStart(ThreadWorker));
            _thread.Name = watchedItem.Label;
            // The thread starts last, after the watcher is fully set up. ThreadWorker ignores the
            // argument passed to it.
            _thread.Start(this);
        }

        private static void OnError(object sender, ErrorEventArgs e)
        {
            // Errors are only logged, and the watcher is not restarted here.
            Logger.Error(e.GetException(), "FileSystemWatcher encountered an error.");
        }

        private void OnCreated(object sender, FileSystemEventArgs e)
        {
            // With no masks every event passes. The entry is built before taking the lock, so the
            // file access below does not block the worker's poll.
            if (WatchedItem.Masks == null || WatchedItem.Masks.IsOk(e.Name))
            {
                Logger.Info("{0}: {1}", e.ChangeType, e.Name);
                NotificationEntry entry = CreateNotificationEntry(e);
                lock (_listLock)
                {
                    if (_list == null)
                        _list = new NotificationEntryList();
                    _list.Add(entry);
                }
            }
        }

        private NotificationEntry CreateNotificationEntry(FileSystemEventArgs e)
        {
            NotificationEntry entry = new NotificationEntry();
            // WatcherChangeTypes is mapped to Action by name, and Enum.Parse throws if Action has
            // no member of the same name.
            entry.Action = (CommonRuntime.Notification.Action)Enum.Parse(typeof(CommonRuntime.Notification.Action), e.ChangeType.ToString());
            entry.Name = e.Name;
            entry.TimeStamp = DateTime.Now;
            // The UTC stamp comes from the same local reading, so both stamps describe one
            // instant.
            entry.UTCTimeStamp = entry.TimeStamp.ToUniversalTime();
            // Path is the watched directory, and with recursive watching the event's Name carries
            // the part below it.
            entry.Path = WatchedItem.DirectoryPath;
            entry.Label = WatchedItem.Label;
            switch (e.ChangeType)
            {
                case WatcherChangeTypes.Created:
                case WatcherChangeTypes.Changed:
                case WatcherChangeTypes.Renamed:
                    // If reading attributes throws, for example because the item has already gone,
                    // the outer catch marks it Unknown and leaves FileSize and Owner unset.
                    try
                    {
                        FileInfo fi = new FileInfo(e.FullPath);
                        if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                        {
                            entry.FileOrFolder = FileOrFolder.Folder;
                            entry.FileSize = -1;
                        }
                        else
                        {
                            entry.FileOrFolder = FileOrFolder.File;
                            entry.FileSize = fi.Length;
                            // Items with lock monitoring tell locked from unlocked files: a file
                            // that cannot be opened for exclusive use is locked.
                            if (WatchedItem.LockMonitor)
                            {
                                try
                                {
                                    // Opening with FileShare.None fails with an IOException while
                                    // another handle is open. An access-denied error leaves Locked
                                    // untouched because it says nothing about locking.
                                    using (new FileStream(e.FullPath, FileMode.Open, FileAccess.Read, FileShare.None))
                                    {
                                    }
                                    entry.Locked = LockState.Unlocked;
                                }
                                catch (IOException)
                                {
                                    entry.Locked = LockState.Locked;
                                }
                                catch (UnauthorizedAccessException)
                                {
                                }
                            }
                        }
                        try
                        {
                            // The owner is read for both files and folders, and a failure only
                            // logs and nulls Owner, so the entry is still reported.
                            FileSecurity fileSecurity = fi.GetAccessControl(AccessControlSections.Owner);
                            NTAccount account = (NTAccount)fileSecurity.GetOwner(typeof (NTAccount));
                            entry.Owner = account.ToString();
                        }
                        catch
                        {
                            Logger.Error("Unable to get access control data for {0}", e.FullPath);
                            entry.Owner = null;
                        }
                    }
                    catch
                    {
                        Logger.Error("Unable to access attributes of {0}", e.FullPath);
                        entry.FileOrFolder = FileOrFolder.Unknown;
                    }
                    break;
                // Deleted events land here because the item no longer exists to be inspected.
                default:
                    entry.FileOrFolder = FileOrFolder.Unknown;
                    entry.Owner = null;
                    entry.FileSize = -1;
                    break;
            }
            // OldName is cleared here and OnRenamed sets it afterwards.
            entry.OldName = null;
            return entry;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            // Changed and Deleted share the Created path, and the event's ChangeType keeps them
            // apart.
            OnCreated(sender, e);
        }

        private void OnDeleted(object sender, FileSystemEventArgs e)
        {
            OnCreated(sender, e);
        }

        private void OnRenamed(object sender, RenamedEventArgs e)
        {
            // A rename passes if either name matches. For example, with an include mask of *.txt,
            // renaming a.tmp to a.txt is reported because of its new name.
            if (WatchedItem.Masks == null || WatchedItem.Masks.IsOk(e.Name) || WatchedItem.Masks.IsOk(e.OldName))
            {
                Logger.Info("{0}: {1} <= {2}", e.ChangeType, e.Name, e.OldName);
                NotificationEntry entry = CreateNotificationEntry(e);
                entry.OldName = e.OldName;
                lock (_listLock)
                {
                    if (_list == null)
                        _list = new NotificationEntryList();
                    _list.Add(entry);
                }
            }
        }

        /// <summary>
        /// Runs the item's filters over the pending batch; the batch is handed on when entries are
        /// left. Filters can remove every entry, and an empty batch is not passed to notifications.
        /// With no new events the filters still run on an empty batch, so entries they hold back
        /// (still exists, change count, download completed) are released on time.
        /// </summary>
        protected virtual bool ShouldNotify()
        {
            // ThreadWorker already holds this lock when it calls here, which works because Monitor
            // locks are re-entrant.
            lock (_listLock)
            {
                if (_list == null)
                    _list = new NotificationEntryList();
                ApplyFiltersTo(_list);
                return _list.Count > 0;
            }
        }

        protected void ApplyFiltersTo(NotificationEntryList list)
        {
            if (WatchedItem.Filters != null)
            {
                foreach (DradaVio.FwdSvc2.CommonRuntime.Filter.IFilter filter in WatchedItem.Filters)
                {
                    filter.Process(list);
                }
            }
        }

        private void ThreadWorker(object obj)
        {
            try
            {
                _watcher.EnableRaisingEvents = true;
                // Notifications are activated on the worker thread before polling starts.
                WatchedItem.Notifications.ForEach(notification => notification.Active = true);
                Logger.Info("Started thread id={0:X} for {1} ({2})", _thread.ManagedThreadId, WatchedItem.Label, WatchedItem.DirectoryPath);
                // The zero timeout makes this a non-blocking check, so a stop is noticed after at
                // most one 250 ms sleep plus processing.
                while (!_stopEvent.WaitOne(0, false))
                {
                    // Events arriving within one sleep are collected into the same batch.
                    Thread.Sleep(250);
                    bool notify;
                    NotificationEntryList list;
                    lock (_listLock)
                    {
                        notify = ShouldNotify();
                        // The batch is taken whether or not notify is true. When notify is false
                        // the list is empty, so dropping it loses no entries.
                        list = _list;
                        // Nulling the field gives the next event a fresh list, so the notifications
                        // here work on a batch that no other thread touches.
                        _list = null;
                    }
                    // Each notification filters its own copy of the batch.
                    if (notify)
                    {
                        // Processing runs outside the lock, so watcher events keep filling a new
                        // list while notifications work.
                        WatchedItem.Notifications.ForEach(notification => notification.Process(new NotificationEntryList(list)));
                    }
                }
                // This step runs only on a normal exit. After an exception the catch logs it, and
                // the notifications are not deactivated here.
                WatchedItem.Notifications.ForEach(notification => notification.Active = false);
                _watcher.EnableRaisingEvents = false;
                Logger.Info("Stopped thread id={0:X}", _thread.ManagedThreadId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "WatchThread encountered unexpected exception");
            }
            finally
            {
                // Also reached after an exception, so the watcher is stopped and released on every
                // exit path.
                if (_watcher.EnableRaisingEvents)
                    _watcher.EnableRaisingEvents = false;
                _watcher.Dispose();
                // Set last, after the watcher is disposed, so anyone waiting on it sees the
                // watcher already released.
                this.StoppedEvent.Set();
            }
        }
    }
}
