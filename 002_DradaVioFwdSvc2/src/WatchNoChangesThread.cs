/*
 * Sends a no-change signal once per schedule interval in which nothing survived filtering, and
 * keeps the interval pair in a per-item file across restarts. The constructor restores that pair
 * through Load, or starts both at the interval for now. Each ShouldNotify call filters the shared
 * list under _listLock, reads and saves the current interval, and on a change queues a NoEvent
 * entry and reports whether the finished interval stayed empty.
 */
namespace DradaVio.FwdSvc2 {
    using System;
    using System.IO;
    using System.Text;
    using System.Threading;
    using DradaVio.FwdSvc2.CommonRuntime.Log;
    using DradaVio.FwdSvc2.CommonRuntime.Notification;
    using DradaVio.FwdSvc2.Config;

    sealed class WatchNoChangesThread : WatchThread {
        ulong _currentInterval;
        ulong _previousInterval;
        /// <summary>
        /// Starts true for each interval; cleared once filtering leaves any entry, and stays
        /// cleared until the interval changes.
        /// </summary>
        bool _shouldNotify;
        string _settingsFileName;
        WatchNoChangesThreadState _lastSavedState;

        internal WatchNoChangesThread(WatchedItem watchedItem, ManualResetEvent stopEvent)
            : base(watchedItem, stopEvent) {
            if (!Load()) {
                _previousInterval = _currentInterval = WatchedItem.Schedule.GetInterval(DateTime.Now);
            }
            _shouldNotify = true;
        }

        /// <summary>
        /// Built once and cached: keeps only the letters and digits of the label, or of the
        /// directory path when the label is empty, so a label "Inbox #2" gives a file "Inbox2"
        /// under the data path.
        /// </summary>
        string GetSettingsFileName(WatchedItem wi) {
            if (_settingsFileName == null) {
                string s = wi.Label;
                if (string.IsNullOrEmpty(s)) {
                    s = wi.DirectoryPath;
                }
                StringBuilder sb = new StringBuilder();
                Array.ForEach(s.ToCharArray(), (c) => {
                    if (char.IsLetterOrDigit(c)) {
                        sb.Append(c);
                    }
                });
                _settingsFileName = Path.Combine(Controller.GetDataPath(), sb.ToString());
            }
            return _settingsFileName;
        }

        /// <summary>
        /// Any exception, such as a missing file or one shorter than the two 8-byte values, returns
        /// false and leaves both fields unchanged.
        /// </summary>
        bool Load() {
            bool result;
            try {
                WatchNoChangesThreadState state;
                using (Stream s = new FileStream(GetSettingsFileName(WatchedItem), FileMode.Open, FileAccess.Read, FileShare.None, 4096, FileOptions.SequentialScan))
                using (BinaryReader reader = new BinaryReader(s)) {
                    ulong currentInterval = reader.ReadUInt64();
                    ulong previousInterval = reader.ReadUInt64();
                    state = new WatchNoChangesThreadState(currentInterval, previousInterval);
                }
                _previousInterval = state.PreviousInterval;
                _currentInterval = state.CurrentInterval;
                result = true;
            }
            catch {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes the two intervals in the order Load reads them; any error is swallowed so the
        /// watch keeps running.
        /// </summary>
        void Save() {
            try {
                WatchNoChangesThreadState current = new WatchNoChangesThreadState(_currentInterval, _previousInterval);
                if (_lastSavedState == null || current != _lastSavedState) {
                    string s = GetSettingsFileName(WatchedItem);
                    using (FileStream stream = new FileStream(s, FileMode.Create, FileAccess.Write, FileShare.None))
                    using (BinaryWriter writer = new BinaryWriter(stream)) {
                        writer.Write(current.CurrentInterval);
                        writer.Write(current.PreviousInterval);
                    }
                    // Only a finished write counts as saved; a failed one is tried again next time.
                    _lastSavedState = current;
                }
            }
            catch {
            }
        }

        protected override bool ShouldNotify() {
            // Filtering runs only while nothing has survived yet this interval; a list left empty
            // keeps the flag true.
            if (_shouldNotify) {
                lock (_listLock) {
                    if (_list != null) {
                        ApplyFiltersTo(_list);
                        _shouldNotify = _list.Count == 0;
                    }
                }
            }

            _currentInterval = WatchedItem.Schedule.GetInterval(DateTime.Now);
            // Saving before the comparison stores the new current with the old previous, so a
            // restart before the change is handled still sees the two differ.
            Save();
            // Example: previous 5 and the schedule now gives 6, so the flag built during interval
            // 5 is returned, the flag resets for interval 6 and a NoEvent entry is queued; an
            // unchanged interval returns false.
            if (_currentInterval != _previousInterval) {
                Logger.Info("{0}: Interval changed: {1} => {2}", _thread.ManagedThreadId, _previousInterval, _currentInterval);
                bool result = _shouldNotify;
                _shouldNotify = true;
                _previousInterval = _currentInterval;
                lock (_listLock) {
                    if (_list == null) {
                        _list = new NotificationEntryList();
                    }
                    _list.Add(CreateNoEventNotificationEntry());
                }
                return result;
            }
            else {
                return false;
            }
        }

        NotificationEntry CreateNoEventNotificationEntry() {
            return new NotificationEntry {
                Action = CommonRuntime.Notification.Action.NoEvent,
                Name = string.Empty,
                TimeStamp = new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified),
                UTCTimeStamp = new DateTime(DateTime.UtcNow.Ticks, DateTimeKind.Unspecified),
                Path = WatchedItem.DirectoryPath,
                Label = WatchedItem.Label
            };
        }
    }
}
