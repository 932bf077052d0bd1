/*
 * Converts between the serializable fwdsvc tree and the configurator's WatchedItemCollection
 * through the collection's type converter. It checks that attributes, masks, filters,
 * notifications and schedule intervals survive an XmlSerializer round trip and that an item's
 * empty parts are left out. The remaining tests check the Error texts that model objects give
 * through IDataErrorInfo, and how a watched item gathers its children's errors under numbered
 * prefixes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.Configurator.Config;
using Xunit;

namespace DradaVio.FwdSvc2.Tests
{
	using Notification = DradaVio.FwdSvc2.Configurator.Config.Notification;

	/// <summary>
	/// The configurator's model: config.xml to watched items and back, and the errors the editors
	/// show (IDataErrorInfo).
	/// </summary>
	public class ConfiguratorModelTests
	{
		/// <summary>
		/// One item with attributes, notify filters, masks, a filter, a notification and a schedule
		/// interval; filter and notification settings live in their own namespaces and must pass
		/// through unchanged.
		/// </summary>
		private const string Xml = @"<fwdsvc xmlns=""http://mirazo.com/fwdsvc2/ServiceConfig.xsd"">
  <watchedItems>
    <watchedItem label=""L"" path=""/srv/in"" recursive=""true"" mode=""NoEvent"" lockMonitor=""true"" recoveryInterval=""300"">
      <notifyFilter>fileName</notifyFilter>
      <notifyFilter>size</notifyFilter>
      <masks><mask action=""exclude"" mode=""Regex"" value=""^tmp"" /><mask value=""*.txt"" /></masks>
      <filters><filter type=""F, StandardFilters""><x xmlns=""urn:f"" a=""1"" /></filter></filters>
      <notifications>
        <notification type=""N, StandardNotifications""><log xmlns=""urn:n"" keepDays=""3"" /></notification>
      </notifications>
      <schedule enabled=""true""><interval begin=""08:00:00"" end=""17:00:00"" period=""01:00:00"" daysOfWeek=""Monday Friday"" daysOfMonth=""1 15"" /></schedule>
    </watchedItem>
  </watchedItems>
</fwdsvc>";

		/// <summary>
		/// The converter registered for the collection type works both ways: ConvertFrom takes
		/// fwdsvc, and ConvertTo produces it.
		/// </summary>
		private static TypeConverter Converter
		{
			get { return TypeDescriptor.GetConverter(typeof(WatchedItemCollection)); }
		}

		[Fact]
		public void ConfigXmlConvertsToWatchedItemsAndBack()
		{
			var stored = (fwdsvc)new XmlSerializer(typeof(fwdsvc)).Deserialize(new StringReader(Xml));
			var items = (WatchedItemCollection)Converter.ConvertFrom(stored);
			WatchedItem item = Assert.Single(items);
			Assert.Equal(WatchMode.NoEvent, item.Mode);
			// The two notifyFilter elements set only their own flags; LastWrite was not listed and
			// stays off.
			Assert.True(item.Changes.FileName && item.Changes.Size && !item.Changes.LastWrite);
			Assert.Equal(MaskMode.Regex, item.Masks[0].Mode);
			Assert.Equal(MaskAction.Exclude, item.Masks[0].Action);
			Assert.Equal(new TimeSpan(8, 0, 0), item.Schedule.ScheduleIntervals[0].Begin);

			// Back to fwdsvc, then through serialized text and read again, so the test sees what
			// would actually be stored.
			var back = (fwdsvc)Converter.ConvertTo(items, typeof(fwdsvc));
			var text = new StringWriter();
			new XmlSerializer(typeof(fwdsvc)).Serialize(text, back);
			var again = (fwdsvc)new XmlSerializer(typeof(fwdsvc)).Deserialize(new StringReader(text.ToString()));
			watchedItem w = Assert.Single(again.watchedItems);
			Assert.Equal(new object[] { "L", "/srv/in", true, watchMode.NoEvent, true, 300 },
				new object[] { w.label, w.path, w.recursive, w.mode, w.lockMonitor, w.recoveryInterval });
			Assert.Equal(new[] { notifyFilter.fileName, notifyFilter.size }, w.notifyFilter);
			// The second mask had no action attribute and comes back as include.
			Assert.Equal(new[] { action.exclude, action.include }, new[] { w.masks.mask[0].action, w.masks.mask[1].action });
			Assert.Equal(new[] { actionType.Regex, actionType.Wildcard }, new[] { w.masks.mask[0].mode, w.masks.mask[1].mode });
			Assert.Equal("1", w.filters.filter[0].Any.GetAttribute("a"));
			Assert.Equal("N, StandardNotifications", w.notifications.notification[0].type);
			Assert.Equal("3", w.notifications.notification[0].Any.GetAttribute("keepDays"));
			interval i = w.schedule.interval[0];
			// periodSpecified must be true, or the serializer would leave the period out.
			Assert.True(w.schedule.enabled && i.periodSpecified);
			// The times come back as date-time values, so only their hours are compared: 08:00,
			// 17:00 and 01:00 give 8, 17 and 1.
			Assert.Equal(new[] { 8, 17, 1 }, new[] { i.begin.Hour, i.end.Hour, i.period.Hour });
			Assert.Equal(new[] { dayOfWeek.Monday, dayOfWeek.Friday }, i.daysOfWeek);
			Assert.Equal(new[] { "1", "15" }, i.daysOfMonth);
		}

		[Fact]
		public void AnEmptyItemLeavesOptionalPartsOut()
		{
			var items = new WatchedItemCollection();
			items.Add(new WatchedItem { Path = "/srv/in" });
			watchedItem w = ((fwdsvc)Converter.ConvertTo(items, typeof(fwdsvc))).watchedItems[0];
			// An item holding only a path yields nulls, so no empty elements are written for the
			// missing parts.
			Assert.Null(w.label);
			Assert.Null(w.notifyFilter);
			Assert.Null(w.masks);
			Assert.Null(w.filters);
			Assert.Null(w.notifications);
			Assert.Null(w.schedule);
		}

		/// <summary>
		/// The object-level IDataErrorInfo text; null or empty means no error.
		/// </summary>
		private static string Error(object o)
		{
			return ((IDataErrorInfo)o).Error;
		}

		private static Notification LogNotification()
		{
			var doc = new XmlDocument();
			doc.LoadXml("<log xmlns=\"urn:n\" />");
			return new Notification { Type = "N, StandardNotifications", NotificationConfig = doc.DocumentElement };
		}

		[Fact]
		public void AWatchedItemNeedsAPathAChangeAndANotification()
		{
			var item = new WatchedItem();
			string error = Error(item);
			// A new item breaks three rules at once, and all three show in one text.
			Assert.Contains("folder to watch must be given", error);
			Assert.Contains("At least one kind of change", error);
			Assert.Contains("At least one notification", error);

			item.Path = "/srv/in";
			item.Changes.LastWrite = true;
			item.Notifications.Add(LogNotification());
			Assert.True(string.IsNullOrEmpty(Error(item)), Error(item));

			// A notification's errors appear under its 1-based number, here #1.
			item.Notifications[0].NotificationConfig = null;
			Assert.Contains("Notification #1:", Error(item));
			Assert.Contains("settings must be edited", Error(item));
			item.Notifications[0].Type = null;
			Assert.Contains("type must be chosen", Error(item));
		}

		[Fact]
		public void MasksAreCheckedAsTheirModeReadsThem()
		{
			// In Wildcard mode * and ? pass, while a colon is refused as a file-name character.
			var mask = new Mask { Mode = MaskMode.Wildcard, Value = "*.t?t" };
			Assert.Null(Error(mask));
			mask.Value = "a:b";
			Assert.Contains("not allowed in a file name", Error(mask));
			mask.Value = "";
			Assert.Contains("must be given", Error(mask));
			// The mode is switched before the value, so ( is read as a regular expression, where
			// an unclosed group fails.
			mask.Mode = MaskMode.Regex;
			mask.Value = "(";
			Assert.Contains("regular expression", Error(mask));
			mask.Value = "^tmp.*$";
			Assert.Null(Error(mask));

			var item = new WatchedItem();
			item.Masks.Add(new Mask { Value = "ok" });
			// The second mask's error reaches the item under Mask #2; the first mask, ok, adds
			// none.
			item.Masks.Add(new Mask { Value = "a|b" });
			Assert.Contains("Mask #2:", Error(item));
		}

		[Fact]
		public void AnIntervalEndsAfterItBeginsAndHoldsItsPeriod()
		{
			// A 9-hour period fits 08:00 to 17:00 exactly, so a period equal to the window is
			// accepted.
			var interval = new Interval { Begin = new TimeSpan(8, 0, 0), End = new TimeSpan(17, 0, 0), Period = new TimeSpan(9, 0, 0) };
			Assert.True(string.IsNullOrEmpty(Error(interval)));
			interval.End = new TimeSpan(7, 0, 0);
			Assert.Contains("after the begin", Error(interval));
			Assert.Contains("period must not be longer", Error(interval));
			// An End of one day and eight hours is larger than Begin as a TimeSpan, yet it still
			// gives the not-after-begin text.
			interval.End = new TimeSpan(1, 8, 0, 0);
			Assert.Contains("after the begin", Error(interval));

			var item = new WatchedItem();
			item.Schedule.ScheduleIntervals.Add(interval);
			Assert.Contains("Interval #1:", Error(item));
		}
	}
}
