/*
 * Filters that each edit a NotificationEntryList in place. Most drop entries by action, lock state
 * or repetition, one rewrites timestamps from the file on disk, one keeps entries whose file
 * write-after-creation span fits a configured range, and one holds back whole batches until every
 * configured name mask has matched. The configurable filters read settings from an XmlElement
 * through generated config types and write them back as a filter element through a nested type
 * converter. FilterDownloadCompleted keeps state between Process calls, so its output depends on
 * the order in which batches arrive.
 */
namespace DradaVio.FwdSvc2.StandardFilters
{
	using System;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Xml;
	using System.Collections.Generic;
	using System.ComponentModel;
	using DradaVio.FwdSvc2.CommonRuntime;
	using DradaVio.FwdSvc2.CommonRuntime.Log;
	using DradaVio.FwdSvc2.CommonRuntime.Filter;
	using DradaVio.FwdSvc2.CommonRuntime.Util;
	using DradaVio.FwdSvc2.CommonRuntime.Notification;
	using DradaVio.FwdSvc2.CommonRuntime.Generic;
	using DradaVio.FwdSvc2.Config.Xml;
	using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

	/// <summary>
	/// Display name and description are resource keys looked up under BaseName, not literal text.
	/// </summary>
	[FilterAttribute("FilterExceptDeleted_DisplayName", "FilterExceptDeleted_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterExceptDeleted : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			// Walks from the end so that RemoveAt(j) only shifts entries already visited; the same
			// backward pattern recurs in the other removing filters.
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				if (entries[j].Action == Action.Deleted)
				{
					entries.RemoveAt(j);
				}
			}
		}
	}

	[FilterAttribute("FilterExceptCreated_DisplayName", "FilterExceptCreated_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterExceptCreated : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				if (entries[j].Action == Action.Created)
				{
					entries.RemoveAt(j);
				}
			}
		}
	}

	[TypeConverter(typeof (FilterModifiedOnly.FilterModifiedOnlyTypeConverter))]
	[FilterAttribute("FilterModifiedOnly_DisplayName", "FilterModifiedOnly_Description",
		BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources"),
	Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterModifiedOnlyEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	sealed class FilterModifiedOnly : IFilter
	{
		/// <summary>
		/// Null when built by the parameterless constructor or when the config has no timeStamp;
		/// Process then keeps every entry.
		/// </summary>
		readonly FilterByTimeStamp _ft;

		public FilterModifiedOnly()
		{
		}

		public FilterModifiedOnly(XmlElement configElement)
		{
			if (configElement == null)
			{
				// A null element throws instead of yielding a pass-all filter.
				throw new ArgumentException("<modifiedOnly> element is invalid");
			}
			using (var reader = new XmlNodeReader(configElement))
			{
				var xs1 = new XmlSerializer<modifiedOnly>();
				var mod = xs1.Deserialize(reader);

				if ((mod != null) && (mod.timeStamp != null))
				{
					_ft = new FilterByTimeStamp(mod.timeStamp.from, mod.timeStamp.to);
				}
			}
		}

		public void Process(NotificationEntryList entries)
		{
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				// Match returns true for files it cannot find or examine, so only an existing file
				// whose span falls outside the range is dropped.
				var hit = (_ft == null) || (_ft.Match(entries[j]));
				if (!hit)
				{
					entries.RemoveAt(j);
				}
			}
		}

		#region FilterModifiedOnlyTypeConverter class

		internal sealed class FilterModifiedOnlyTypeConverter : ConfigTypeConverterBase<FilterModifiedOnly, filter>
		{
			protected override filter ConvertToConfig(FilterModifiedOnly item)
			{
				var ret = new filter();
				// The type is recorded as the full type name, a comma, then the assembly's simple
				// name.
				ret.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);

				if (item._ft != null)
				{
					var mod = new modifiedOnly();
					mod.timeStamp = new modifiedOnlyParams();
					// Each bound is written only when set, so an open side of the range stays open
					// in the output.
					if (item._ft.From != null)
					{
						mod.timeStamp.from = new interval {value = item._ft.From.Value, unit = item._ft.From.Unit};
					}
					if (item._ft.To != null)
					{
						mod.timeStamp.to = new interval { value = item._ft.To.Value, unit = item._ft.To.Unit };
					}
					
					using (var ms = new MemoryStream())
					{
						var xs1 = new XmlSerializer<modifiedOnly>();
						xs1.Serialize(ms, mod);
						// Rewinds after Serialize so that Load reads the XML from its start rather
						// than from the end of the stream.
						ms.Position = 0;
						var xd1 = new XmlDocument();
						xd1.Load(ms);
						ret.Any = xd1.DocumentElement;
					}
				}
				return ret;
			}
		}

		#endregion
	}

	/// <summary>
	/// Keeps the configured value and unit so they can be written back, plus the same length in
	/// minutes for comparisons.
	/// </summary>
	class ComparableInterval
	{
		readonly int _value;
		readonly unit _unit;
		readonly double _minutes;

		public ComparableInterval(interval interval)
		{
			_value = interval.value;
			_unit = interval.unit;
			switch (_unit)
			{
				case unit.minute:
					_minutes = _value;
					break;
				case unit.hour:
					// For example, 2 hours gives 120 minutes and 3 days gives 4320; the double
					// literal keeps the product out of int arithmetic.
					_minutes = _value * 60d;
					break;
				case unit.day:
					_minutes = _value * 1440d;
					break;
				default:
					// Any unit other than minute, hour or day fails at construction.
					throw new ArgumentOutOfRangeException("interval");
			}
		}

		public int Value
		{
			get { return _value; }
		}

		public unit Unit
		{
			get { return _unit; }
		}

		public double TotalMinutes
		{
			get { return _minutes; }
		}
	}

	class FilterByTimeStamp
	{
		readonly ComparableInterval _from;
		readonly ComparableInterval _to;

		/// <summary>
		/// Either bound may be null, meaning no limit on that side.
		/// </summary>
		public FilterByTimeStamp(interval from, interval to)
		{
			if (from != null)
			{
				_from = new ComparableInterval(from);
			}
			if (to != null)
			{
				_to = new ComparableInterval(to);
			}
		}

		public ComparableInterval From
		{
			get { return _from; }
		}

		public ComparableInterval To
		{
			get { return _to; }
		}

		public bool Match(NotificationEntry entry)
		{
			var ret = true;
			try
			{
				// A deleted or moved file does not exist, so the entry keeps the initial true
				// result.
				var f = new FileInfo(Path.Combine(entry.Path, entry.Name));
				if (f.Exists)
				{
					// Measures how long after creation the file was last written. For example,
					// created 10:00 and written 10:05 gives 5 minutes, which passes from = 1
					// minute and to = 10 minutes; both ends are inclusive.
					var span = f.LastWriteTime - f.CreationTime;
					if (_from != null)
					{
						ret = ret && (_from.TotalMinutes <= span.TotalMinutes);
					}
					if (_to != null)
					{
						ret = ret && (_to.TotalMinutes >= span.TotalMinutes);
					}
				}
			}
			catch (Exception exc)
			{
				// Exceptions can only arise before ret is changed, so a file that cannot be
				// examined is logged and kept.
				Logger.Warn(exc.Message);
			}
			return ret;
		}
	}

	[FilterAttribute("FilterCreatedOnly_DisplayName", "FilterCreatedOnly_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterCreatedOnly : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				// Keeps only Created entries, the opposite of FilterExceptCreated.
				if (entries[j].Action != Action.Created)
				{
					entries.RemoveAt(j);
				}
			}
		}
	}

	[TypeConverter(typeof (FilterDownloadCompleted.FilterDownloadCompletedTypeConverter))]
	[FilterAttribute("FilterDownloadCompleted_DisplayName", "FilterDownloadCompleted_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	[Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterDownloadCompletedEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	sealed class FilterDownloadCompleted : IFilter
	{
		/// <summary>
		/// Null only through the parameterless constructor; the XML constructor always assigns an
		/// array, possibly empty.
		/// </summary>
		readonly Mask[] _masks;
		/// <summary>
		/// Indices of masks matched so far, accumulated across batches; the Contains check keeps
		/// each index at most once.
		/// </summary>
		readonly List<int> _hit = new List<int>();
		/// <summary>
		/// Entries from earlier batches held back until every mask has been hit.
		/// </summary>
		readonly NotificationEntryList _postponed = new NotificationEntryList();

		public FilterDownloadCompleted()
		{
		}

		public FilterDownloadCompleted(XmlElement configElement)
		{
			if (configElement == null)
			{
				throw new ArgumentException("<downloadCompleted> element is invalid");
			}
			using (var reader = new XmlNodeReader(configElement))
			{
				var xs1 = new XmlSerializer<downloadCompleted>();

				var dc = xs1.Deserialize(reader);

				if ((dc != null) && (dc.mask != null) && (dc.mask.Length > 0))
				{
					_masks = new Mask[dc.mask.Length];

					for (var j = 0; j < dc.mask.Length; j++)
					{
						var cm = dc.mask[j];

						Mask m;

						// The mode picks the matcher class; any other mode aborts construction.
						switch (cm.mode)
						{
							case actionType.regex:
								m = new RegexMask(cm.value);
								break;
							case actionType.wildcard:
								m = new WildcardMask(cm.value);
								break;
							default:
								throw new ArgumentOutOfRangeException("configElement", "Mask type can be either Regex or Wildcard");
						}

						_masks[j] = m;
					}
				}
				else
				{
					// With no masks, AllWereHit is 0 == 0 from the start, so every batch passes
					// straight through.
					_masks = new Mask[0];
				}
			}
		}

		abstract class Mask
		{
			public abstract bool Match(string fileName);
		}

		sealed class RegexMask : Mask
		{
			public readonly Regex Re;
			public RegexMask(string value)
			{
				// Compiled trades construction time for faster repeated matching; Singleline lets
				// '.' match newlines. Only the entry name is tested, never its path.
				Re = new Regex(value, RegexOptions.Compiled | RegexOptions.Singleline);
			}

			public override bool Match(string fileName)
			{
				return Re.IsMatch(fileName);
			}

			public override string ToString()
			{
				return Re.ToString();
			}
		}

		sealed class WildcardMask : Mask
		{
			public readonly String Wildcard;
			public WildcardMask(string value)
			{
				Wildcard = value;
			}

			public override bool Match(string fileName)
			{
				return PatternMatcher.MatchWildcard(Wildcard, fileName);
			}

			public override string ToString()
			{
				return Wildcard;
			}
		}

		bool AllWereHit
		{
			// A null mask array counts as complete, so that instance passes every batch without
			// testing names.
			get { return (_masks == null) || (_hit.Count == _masks.Length); }
		}

		public void Process(NotificationEntryList entries)
		{
			foreach (var e in entries)
			{
				// Once all masks are hit, the remaining names in the batch cannot change the
				// outcome, so scanning stops.
				if (!AllWereHit)
				{
					CheckIfEntryHit(e.Name);
				}
				else
				{
					break;
				}
			}

			// The last entry of a batch can complete the set, so the state is read after the loop.
			if (!AllWereHit)
			{
				// Incomplete set: the whole batch moves into _postponed and the caller's list is
				// emptied, so nothing goes further yet.
				_postponed.AddRange(entries);
				entries.Clear();
			}
			else
			{
				// Held entries go in front, keeping arrival order. For example, with masks A and
				// B, batch [a] hits A and is held; the next batch [x, b] hits B and becomes [a, x,
				// b]. Clearing both collections then starts a fresh set.
				entries.InsertRange(0, _postponed);
				_postponed.Clear();
				_hit.Clear();
			}
		}

		void CheckIfEntryHit(string fileName)
		{
			// One name can hit several masks, so every mask is tested until the set is complete.
			for (var j = 0; j < _masks.Length; j++)
			{
				var mask = _masks[j];

				if (mask.Match(fileName))
				{
					if (!_hit.Contains(j))
					{
						_hit.Add(j);
						Logger.Info("Mask #{0} ({1}) was hit by {2}.", j, mask, fileName);
					}
					if (AllWereHit)
					{
						return;
					}
				}
			}
		}

		#region FilterDownloadCompletedTypeConverter class

		internal sealed class FilterDownloadCompletedTypeConverter : ConfigTypeConverterBase<FilterDownloadCompleted, filter>
		{
			protected override filter ConvertToConfig(FilterDownloadCompleted item)
			{
				var ret = new filter();
				ret.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);

				if (item._masks != null)
				{
					var downloadCompleted = new downloadCompleted();
					var masks = new List<mask>();
					foreach (var x in item._masks)
					{
						// The mask kind comes from the runtime type, and ToString returns the
						// pattern text: the regex pattern or the wildcard string.
						var m = new mask {mode = x.GetType() == typeof (WildcardMask) ? actionType.wildcard : actionType.regex, value = x.ToString()};
						masks.Add(m);
					}
					downloadCompleted.mask = masks.ToArray();
					
					using (var ms = new MemoryStream())
					{
						var xs1 = new XmlSerializer<downloadCompleted>();
						xs1.Serialize(ms, downloadCompleted);
						ms.Position = 0;
						var xd1 = new XmlDocument();
						xd1.Load(ms);
						ret.Any = xd1.DocumentElement;
					}
				}
				return ret;
			}
		}

		#endregion
	}

	[FilterAttribute("FilterRealLastWriteTimeStamp_DisplayName", "FilterRealLastWriteTimeStamp_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterRealLastWriteTimeStamp : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			// Only actions that leave a file on disk are refreshed; other entries keep their
			// stamps.
			foreach (var e in entries)
			{
				switch (e.Action)
				{
					case Action.Created:
					case Action.Changed:
					case Action.Renamed:
						UpdateTimeStamp(e);
						break;
				}
			}
		}

		static void UpdateTimeStamp(NotificationEntry entry)
		{
			// Any failure is swallowed, and the entry keeps its original stamps.
			try
			{
				var f = new FileInfo(Path.Combine(entry.Path, entry.Name));
				if (f.Exists)
				{
					// Copying the ticks into Unspecified kind keeps each clock value but drops the
					// Local or Utc tag.
					entry.TimeStamp = new DateTime(f.LastWriteTime.Ticks, DateTimeKind.Unspecified);
					entry.UTCTimeStamp = new DateTime(f.LastWriteTimeUtc.Ticks, DateTimeKind.Unspecified);
				}
			}
			catch
			{
			}
		}
	}

	[FilterAttribute("FilterSuppressLockedFiles_DisplayName", "FilterSuppressLockedFiles_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterSuppressLockedFiles : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				// Entries in any state other than Locked are kept.
				if (entries[j].Locked == LockState.Locked)
				{
					entries.RemoveAt(j);
				}
			}
		}
	}

	[FilterAttribute("FilterSuppressSequentialRepetitiveEvents_DisplayName", "FilterSuppressSequentialRepetitiveEvents_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	class FilterSuppressSequentialRepetitiveEvents : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			// Compares each entry with its neighbour just before it, so only adjacent duplicates
			// go. [A, A, A] becomes [A], while [A, B, A] stays unchanged.
			for (var j = entries.Count - 1; (j >= 1) && (entries.Count > 1); j--)
			{
				var curr = entries[j];
				var prev = entries[j - 1];
				if (AreRepetitive(curr, prev))
				{
					Logger.Warn("Removed: {0} {1}", curr.Action, curr.Name);
					entries.RemoveAt(j);
				}
			}
		}

		protected static bool AreRepetitive(NotificationEntry e1, NotificationEntry e2)
		{
			// Name, path and action must all be equal; timestamps and lock state are ignored.
			return (e1.Name == e2.Name) && (e1.Path == e2.Path) && (e1.Action == e2.Action);
		}
	}

	[FilterAttribute("FilterSuppressRepetitiveEvents_DisplayName", "FilterSuppressRepetitiveEvents_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterSuppressRepetitiveEvents : FilterSuppressSequentialRepetitiveEvents
	{
		public override void Process(NotificationEntryList entries)
		{
			// Keeps the last occurrence of each name, path and action and removes all earlier ones
			// anywhere in the list. For example, [A, B, A] becomes [B, A].
			for (var j = entries.Count - 1; (j >= 1) && (entries.Count > 1); j--)
			{
				var curr = entries[j];
				var toRemove = 0;
				for (var k = j - 1; (k >= 0) && (entries.Count > 1); k--)
				{
					var prev = entries[k];
					if (AreRepetitive(curr, prev))
					{
						Logger.Warn("Removed: {0} {1}", prev.Action, prev.Name);
						entries.RemoveAt(k);
						toRemove++;
					}
				}
				// Each removal before curr shifts it left by one, so j is moved back by the same
				// count to keep pointing at curr before the loop steps on.
				j -= toRemove;
			}
		}
	}

	[FilterAttribute("FilterSuppressUnlockedFiles_DisplayName", "FilterSuppressUnlockedFiles_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	sealed class FilterSuppressUnlockedFiles : ParameterlessFilterBase
	{
		public override void Process(NotificationEntryList entries)
		{
			for (var j = entries.Count - 1; (j >= 0) && (entries.Count > 0); j--)
			{
				// Locked entries and any other state are kept.
				if (entries[j].Locked == LockState.Unlocked)
				{
					entries.RemoveAt(j);
				}
			}
		}
	}
}
