/*
 * Holds back notifications until a configured number has built up within a time window, then
 * releases them all at once. Process moves every incoming entry into _postponed and empties the
 * caller's list. A System.Threading.Timer fires once per time frame and zeroes _currentCount. The
 * next Process call reads that zero as an expired window and drops whatever was still held. The
 * type converter writes count and time frame back into a <changeCount> XML element.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using System.ComponentModel;
using System.Threading;
using System.IO;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterChangeCountEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[FilterAttribute("FilterChangeCount_DisplayName", "FilterChangeCount_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	[TypeConverter(typeof(FilterChangeCountTypeConverter))]
	sealed class FilterChangeCount : IFilter, IDisposable
	{
		readonly long _count;	// count of changes from which new events are passed
		readonly TimeSpan _timeFrame;	// time frame in which changes are counted
		readonly Timer _timer;
		long _currentCount;
		readonly NotificationEntryList _postponed = new NotificationEntryList();

		#region Ctor
		public FilterChangeCount()
		{
		}

		public FilterChangeCount(System.Xml.XmlElement configElement)
		{
			if (configElement == null)
				throw new ArgumentException("<changeCount> element is invalid");

			using (System.Xml.XmlNodeReader xnr = new System.Xml.XmlNodeReader(configElement))
			{
				XmlSerializer<changeCount> xs = new XmlSerializer<changeCount>();
				changeCount count = xs.Deserialize(xnr);
				if (count != null)
				{
					_count = count.count;
					// Only the time-of-day part of the configured DateTime is used, so the window
					// is always shorter than 24 hours.
					_timeFrame = count.timeFrame.TimeOfDay;
					_timer = new Timer(OnTimer, null, _timeFrame, _timeFrame);
				}
				else
					throw new ArgumentException("<changeCount> element has invalid data");
			}
		}
		#endregion 

		#region IFilter Members

		public void Process(NotificationEntryList entries)
		{
			// Zero means the timer has ticked or nothing is held yet, so entries from the last
			// window are discarded. Example: with count 3 and one entry per call, two calls in one
			// frame leave 2 held. A tick then resets the count, and the third call starts again
			// from 1 instead of releasing.
			if (Interlocked.Read(ref _currentCount) == 0)
				_postponed.Clear();
			_postponed.AddRange(entries);
			entries.Clear();

			// With the parameterless constructor _count is 0 and there is no timer, so every batch
			// passes straight through.
			if (_postponed.Count >= _count)
			{
				entries.AddRange(_postponed);
				_postponed.Clear();
			}
			else
				Interlocked.Exchange(ref _currentCount, _postponed.Count);
		}

		#endregion 

		void OnTimer(object state)
		{
			Interlocked.Exchange(ref _currentCount, 0);
		}

		#region FilterChangeCountTypeConverter class

		internal sealed class FilterChangeCountTypeConverter : ConfigTypeConverterBase<FilterChangeCount, filter>
		{
			protected override filter ConvertToConfig(FilterChangeCount item)
			{
				filter cf = new filter();
				cf.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);
				changeCount cc = new changeCount();
				cc.count = item._count;
				// Only hours, minutes and seconds are kept, so milliseconds are lost on the round
				// trip.
				cc.timeFrame = new DateTime(1, 1, 1, item._timeFrame.Hours, item._timeFrame.Minutes, item._timeFrame.Seconds, DateTimeKind.Utc);

				// Serializes to memory and reloads as an XmlDocument so that the root element can
				// be attached to the generic filter's Any slot.
				using (MemoryStream ms = new MemoryStream())
				{
					XmlSerializer<changeCount> xs = new XmlSerializer<changeCount>();
					xs.Serialize(ms, cc);
					ms.Position = 0;
					System.Xml.XmlDocument d = new System.Xml.XmlDocument();
					d.Load(ms);
                    cf.Any = d.DocumentElement;
				}

				return cf;
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// The timer is null when the parameterless constructor was used.
			if (_timer != null)
				_timer.Dispose();
		}

		#endregion
	}
}
