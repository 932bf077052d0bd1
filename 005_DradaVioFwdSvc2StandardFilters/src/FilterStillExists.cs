/*
 * Delays created, changed and renamed notifications until the file has stayed on disk for a
 * configured time, and drops those whose file disappears first. Process queues each existing path
 * in _watchList and returns only the entries the timer has already moved into _passed. An entry
 * therefore comes out on a later Process call than the one that brought it in. The timer starts
 * with the first queued path, ticks once a minute and counts ticks per path in Data.Units. It is
 * disposed once the list is empty. _lock guards the list, the timer and _passed between Process
 * and timer threads.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using System.ComponentModel;
using System.IO;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using System.Collections.Generic;
using System.Threading;
using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterStillExistsEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[FilterAttribute("FilterStillExists_DisplayName", "FilterStillExists_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	[TypeConverter(typeof(FilterStillExistsTypeConverter))]
	sealed class FilterStillExists : IFilter, IDisposable
	{
		readonly ComparableInterval _interval;
        Dictionary<string, Data> _watchList = new Dictionary<string, Data>();
        Timer _timer;
        NotificationEntryList _passed;
        readonly object _lock = new object();

		#region Ctor
		public FilterStillExists()
		{
		}

		public FilterStillExists(System.Xml.XmlElement configElement)
		{
			if (configElement == null)
				throw new ArgumentException("<modifiedOnly> element is invalid");

			using (System.Xml.XmlNodeReader xnr = new System.Xml.XmlNodeReader(configElement))
			{
				XmlSerializer<stillExists> xs = new XmlSerializer<stillExists>();
				stillExists mt = xs.Deserialize(xnr);
                // Without a ttl the interval stays null, and each file that still exists is
                // released on its first tick.
                if (mt != null && mt.ttl != null)
					_interval = new ComparableInterval(mt.ttl);
			}
		}
		#endregion

		#region IFilter Members

		public void Process(NotificationEntryList entries)
		{
			for (int i = 0; i < entries.Count; i++)
			{
				NotificationEntry entry = entries[i];
				switch (entry.Action)
				{
					case Action.Created:
					case Action.Changed:
                    case Action.Renamed:
                        Process(entry);
						break;
                }
			}

            // Every incoming entry is removed here; whether it comes back depends on later timer
            // ticks.
            entries.Clear();
            lock (_lock)
            {
                if (_passed != null)
                {
                    entries.AddRange(_passed);
                    _passed = null;
                }
            }
		}

        private void Process(NotificationEntry entry)
        {
            // Only files are watched: FileInfo.Exists is false for directories, so folder
            // notifications are dropped.
            string path = System.IO.Path.Combine(entry.Path, entry.Name);
            FileInfo fi = new FileInfo(path);
            try
            {
                if (fi.Exists)
                    Enqueue(path, entry);
            }
            catch (Exception exc)
            {
                Logger.Error(exc, "While checking for existence of {0}", path);
            }
        }

        private void Enqueue(string fullPath, NotificationEntry entry)
        {
            lock (_lock)
            {
                // A path already being watched keeps its first entry, so repeated notifications
                // for it are dropped until it is released.
                if (!_watchList.ContainsKey(fullPath))
                {
                    _watchList.Add(fullPath, new Data(entry));
                    if (_timer == null)
                    {
                        // Due time 0 makes the first tick run at once, so the first path's Units
                        // reaches 1 almost immediately.
                        _timer = new Timer(OnTimer, null, 0, 60000);
                    }
                }
            }
        }

        private void OnTimer(object state)
        {
            lock (_lock)
            {
                Queue<string> q = new Queue<string>();
                foreach (KeyValuePair<string, Data> kv in _watchList)
                {
                    FileInfo fi = new FileInfo(System.IO.Path.Combine(kv.Value.Entry.Path, kv.Value.Entry.Name));
                    if (fi.Exists)
                    {
                        kv.Value.Units++;
                        // Example: with TotalMinutes 5, the entry is released on the tick where
                        // Units becomes 6, about five minutes after its first tick.
                        if ((_interval == null) || (kv.Value.Units > _interval.TotalMinutes))
                        {
                            if (_passed == null)
                                _passed = new NotificationEntryList();
                            _passed.Add(kv.Value.Entry);
                            q.Enqueue(kv.Key);
                        }
                    }
                    else
                    {
                        // file disappeared, remove from the queue
                        q.Enqueue(kv.Key);
                    }
                }
                // Keys are removed after the loop because a Dictionary cannot be changed while it
                // is being enumerated.
                while (q.Count > 0)
                {
                    _watchList.Remove(q.Dequeue());
                }

                // The timer stops when nothing is watched; Enqueue creates a new one for the next
                // path.
                if (_watchList.Count == 0)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
            lock (_lock)
            {
                if (_timer != null)
                    _timer.Dispose();
            }
		}

		#endregion

		#region FilterStillExistsTypeConverter class

		internal sealed class FilterStillExistsTypeConverter : ConfigTypeConverterBase<FilterStillExists, filter>
		{
			protected override filter ConvertToConfig(FilterStillExists item)
			{
				filter cf = new filter();
				cf.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);
                if (item._interval != null)
                {
                    stillExists mt = new stillExists();
                    mt.ttl = new interval();
                    // Value and unit are copied back so that the ttl is written in the form it was
                    // read.
                    mt.ttl.value = item._interval.Value;
                    mt.ttl.unit = item._interval.Unit;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        XmlSerializer<stillExists> xs = new XmlSerializer<stillExists>();
                        xs.Serialize(ms, mt);
                        ms.Position = 0;
                        System.Xml.XmlDocument d = new System.Xml.XmlDocument();
                        d.Load(ms);
                        cf.Any = d.DocumentElement;
                    }
				}

				return cf;
			}
		}

		#endregion 
    }

    /// <summary>
    /// Watch state for one path: the entry to release, and the number of timer ticks during which
    /// its file was found.
    /// </summary>
    class Data
    {
        public NotificationEntry Entry;
        public int Units;

        public Data(NotificationEntry entry)
        {
            Entry = entry;
            Units = 0;
        }
    }
}
