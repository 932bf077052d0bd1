/*
 * Appends one templated line per entry to a per-day log file, picking the template by the entry's
 * action (created, changed, deleted or renamed), and can also delete day files older than
 * KeepDays. Process only buffers entries under _entriesLock and starts a half-second one-shot
 * timer. The timer callback takes the whole buffer, runs the base processing and writes the batch,
 * then re-arms itself until StopNotifying disposes it. A separate one-minute timer runs the daily
 * cleanup. The settings come from a log XML element, and the nested type converter writes them
 * back into a notification config element.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;

using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

namespace DradaVio.FwdSvc2.StandardNotifications
{
	[Notification(
		"LogNotification_DisplayName",
		"LogNotification_Description",
		NotificationMode.Common,
		BaseName = "DradaVio.FwdSvc2.StandardNotifications.Properties.Resources")]
	[Editor(
		"DradaVio.FwdSvc2.StandardEditors.Notifications.LogConfigEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[TypeConverter(typeof(LogNotification.LogNotificationTypeConverter))]
	internal sealed class LogNotification : NotificationBase
	{
		/// <summary>
		/// Checks every minute, but cleanup runs only once per calendar day.
		/// </summary>
		private Timer _logCleanupTimer;
		private DateTime _logCleanupTimestamp;
		/// <summary>
		/// One-shot batch timer, created by the first Process call. _entriesLock guards it, so
		/// StopNotifying and the callback never race over disposal.
		/// </summary>
		private Timer _logTimer;

		public readonly bool Enabled;

		public readonly int KeepDays;

		public readonly string LogFileNamePrefix;

		public readonly string LogFileNameSuffix;

		public readonly string LogFolder;

		public readonly string TemplateChanged;

		public readonly string TemplateCreated;

		public readonly string TemplateDeleted;

		public readonly string TemplateRenamed;

		/// <summary>
		/// Leaves Enabled false, so no timers start and Process buffers nothing.
		/// </summary>
		public LogNotification()
		{
		}

		public LogNotification(XmlElement configElement, IFilter[] filters) : base(filters)
		{
			// A null element is rejected before deserialization.
			if (configElement == null)
			{
				throw new ArgumentException("<log> element is invalid");
			}
			XmlNodeReader reader = new XmlNodeReader(configElement);
			XmlSerializer<log> serializer = new XmlSerializer<log>();
			log log = serializer.Deserialize(reader);
			Enabled = log.enabled;
			LogFolder = log.logFolder;
			KeepDays = log.keepDays;
			TemplateCreated = log.created;
			TemplateChanged = log.changed;
			TemplateDeleted = log.deleted;
			TemplateRenamed = log.renamed;
			LogFileNamePrefix = log.logPrefix;
			LogFileNameSuffix = log.logSuffix;
			Logger.Info("Log notification configured. Enabled={0} Folder={1}, Name={2}yyyyMMdd{3}",
				Enabled,
				LogFolder,
				LogFileNamePrefix,
				LogFileNameSuffix);
		}

		#region Overrides of NotificationBase

		protected override void StartNotifying()
		{
			// With KeepDays 0, no cleanup timer starts and the folder is not checked. Otherwise an
			// unreachable folder fails the start.
			if (Enabled && (KeepDays > 0))
			{
				if (ServiceController.Instance.IsPathAccessable(LogFolder))
				{
					// A due time of 0 runs the first check immediately, then every 60000 ms.
					_logCleanupTimer = new Timer(OnLogCleanupTimerElapsed, null, 0,
						(int)TimeSpan.FromMinutes(1).TotalMilliseconds);
					_logCleanupTimestamp = DateTime.MinValue;
					Logger.Info("Log cleanup timer started.");
				}
				else
				{
					_logCleanupTimer = null;
					throw new DirectoryNotFoundException(string.Format("Folder {0} is not accessible.", LogFolder));
				}
			}
		}

		#endregion

		private void StartTimer()
		{
			// One timer serves every batch; it re-arms itself after each run.
			if (_logTimer == null)
			{
				// Fires once after 500 ms. The callback schedules each next run itself, so runs
				// never overlap.
				_logTimer = new Timer(OnLogTimerElapsed, null, 500, Timeout.Infinite);
			}
		}

		/// <summary>
		/// Entries waiting from Process, or null when nothing is waiting.
		/// </summary>
		private NotificationEntryList _entries;

		private void OnLogTimerElapsed(object state)
		{
			// A run already queued when Stop disposed the timer finds it null and ends.
			lock (_entriesLock)
			{
				if (_logTimer == null)
				{
					return;
				}
				// Pausing the timer under the lock keeps it from firing again while this batch is
				// written.
				_logTimer.Change(Timeout.Infinite, Timeout.Infinite);
			}
			try
			{
				NotificationEntryList entries;

				lock (_entriesLock)
				{
					// Swapping the buffer out lets Process fill a fresh list while the file is
					// written outside the lock.
					entries = _entries;
					_entries = null;
				}

				// The filters run here, also with nothing buffered, so entries they hold back are
				// released on time.
				if (entries == null)
				{
					entries = new NotificationEntryList();
				}
				base.Process(entries);
				if (entries.Count > 0)
				{
					// The file is opened once per batch in append mode. Its name comes from the
					// date at write time, so a batch written just after midnight goes to the new
					// day's file.
					using (StreamWriter writer = new StreamWriter(GetLogFileName(), true, Encoding.Default, 32768))
					{
						foreach (NotificationEntry entry in entries)
						{
							string template = null;
							// An action outside these four leaves template null.
							switch (entry.Action)
							{
								case Action.Created:
									template = TemplateCreated;
									break;
								case Action.Changed:
									template = TemplateChanged;
									break;
								case Action.Deleted:
									template = TemplateDeleted;
									break;
								case Action.Renamed:
									template = TemplateRenamed;
									break;
							}
							writer.WriteLine(LogFormatter.Format(template, entry));
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including one in the base processing, is logged and the taken batch
				// is dropped. The timer is still re-armed below.
				Logger.Error(ex, "Log file {0} could not be written.", GetLogFileName());
			}
			finally
			{
				lock (_entriesLock)
				{
					if (_logTimer != null)
					{
						// The timer is re-armed for another 500 ms even when nothing was written,
						// so the callback keeps running every half second until StopNotifying
						// clears _logTimer.
						_logTimer.Change(500, Timeout.Infinite);
					}
				}
			}
		}

		protected override void StopNotifying()
		{
			if (Enabled)
			{
				if (_logCleanupTimer != null)
				{
					_logCleanupTimer.Dispose();
					_logCleanupTimer = null;
					Logger.Info("Log cleanup timer stopped.");
				}
				// Disposing and nulling under the lock means a running callback's finally block
				// sees null and leaves the disposed timer alone.
				lock (_entriesLock)
				{
					if (_logTimer != null)
					{
						_logTimer.Dispose();
						_logTimer = null;
						Logger.Info("Log timer stopped.");
					}
				}
			}
		}

		#region NotificationBase Members

		/// <summary>
		/// Guards both _entries and _logTimer.
		/// </summary>
		private readonly object _entriesLock = new object();

		public override void Process(NotificationEntryList entries)
		{
			if (Enabled)
			{
				lock (_entriesLock)
				{
					if (_entries == null)
					{
						_entries = new NotificationEntryList();
					}
					// Entries from each call are appended, so several calls within one 500 ms
					// window are written in a single run. A call after StopNotifying makes
					// StartTimer create a new timer.
					_entries.AddRange(entries);
					StartTimer();
				}
			}
		}

		#endregion

		private string GetLogFileName()
		{
			return GetLogFileName(DateTime.Now);
		}

		private string GetLogFileName(DateTime date)
		{
			// The day's file in LogFolder is prefix, eight yyyyMMdd digits, then suffix. The
			// cleanup pattern depends on this shape.
			string fileName = string.Format("{1}{0:yyyyMMdd}{2}",
				date, LogFileNamePrefix, LogFileNameSuffix);
			return Path.Combine(LogFolder, fileName);
		}

		private void OnLogCleanupTimerElapsed(object state)
		{
			DateTime now = DateTime.Now;
			// Only dates are compared, so the difference is nonzero on the first tick (from
			// MinValue) and after each change of day.
			TimeSpan ts = now.Date - _logCleanupTimestamp.Date;
			if (ts.Days != 0)
			{
				_logCleanupTimestamp = DateTime.Now;
				Logger.Info("Log cleanup started at {0}", _logCleanupTimestamp);
				string logFiles = string.Format("{0}????????{1}", LogFileNamePrefix, LogFileNameSuffix);
				DirectoryInfo info = new DirectoryInfo(LogFolder);
				FileInfo[] files;
				try
				{
					files = info.GetFiles(logFiles, SearchOption.TopDirectoryOnly);
				}
				catch (Exception ex)
				{
					// A folder gone or denied is left until the next day's cleanup.
					Logger.Warn("Can't list log folder {0} because of {1}", LogFolder, ex.Message);
					return;
				}
				foreach (FileInfo file in files)
				{
					// Cuts out the text between prefix and suffix. A 6-character prefix and a
					// 4-character suffix on an 18-character name leave 8 characters.
					string datePart = file.Name.Substring(LogFileNamePrefix.Length,
						file.Name.Length - LogFileNamePrefix.Length - LogFileNameSuffix.Length);
					// Other files may match the name pattern; only names with a date count.
					DateTime checkDate;
					if (datePart.Length == 8 && DateTime.TryParseExact(datePart, "yyyyMMdd", null, DateTimeStyles.None, out checkDate))
					{
						TimeSpan age = _logCleanupTimestamp.Date - checkDate.Date;
						// Age counts whole days from the cleanup day. With KeepDays 3, a file 3
						// days old stays and one 4 days old is deleted.
						if (age.Days > KeepDays)
						{
							try
							{
								File.Delete(file.FullName);
								Logger.Info("Old log file removed: {0}", file.FullName);
							}
							catch (Exception ex)
							{
								// Logged and skipped, and the next day's run tries again.
								Logger.Warn("Can't delete file {0} because of {1}", file.FullName, ex.Message);
							}
						}
					}
				}
			}
		}

		#region Nested type: LogNotificationTypeConverter

		internal sealed class LogNotificationTypeConverter : TypeConverter
		{
			#region Overrides of TypeConverter

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(LogNotification);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				return destinationType == typeof(notification);
			}

			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				return ConvertToConfig((LogNotification)value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				return ConvertToConfig((LogNotification)value);
			}

			public override bool IsValid(ITypeDescriptorContext context, object value)
			{
				return value is LogNotification;
			}

			#endregion

			/// <summary>
			/// Rebuilds a notification element. Its type is the full class name plus the assembly
			/// name, Any is the serialized log settings, and filters go through their own converter
			/// or stay empty when null.
			/// </summary>
			private static notification ConvertToConfig(LogNotification logNotification)
			{
				notification n = new notification();
				n.type = string.Format("{0}, {1}", logNotification.GetType().FullName, logNotification.GetType().Assembly.GetName().Name);
				log log = new log();
				log.enabled = logNotification.Enabled;
				log.logFolder = logNotification.LogFolder;
				log.keepDays = logNotification.KeepDays;
				log.created = logNotification.TemplateCreated;
				log.changed = logNotification.TemplateChanged;
				log.deleted = logNotification.TemplateDeleted;
				log.renamed = logNotification.TemplateRenamed;
				log.logPrefix = logNotification.LogFileNamePrefix;
				log.logSuffix = logNotification.LogFileNameSuffix;
				using (MemoryStream str = new MemoryStream())
				{
					XmlSerializer<Config.Xml.log> serializer = new XmlSerializer<Config.Xml.log>();
					serializer.Serialize(str, log);
					// Serialize leaves the stream at its end, so it is rewound for
					// XmlDocument.Load to read from the start.
					str.Position = 0;
					XmlDocument doc = new XmlDocument();
					doc.Load(str);
					n.Any = doc.DocumentElement;
				}

				if (logNotification.Filters == null)
				{
					n.filters = new filters();
				}
				else
				{
					TypeConverter tcFilters = TypeDescriptor.GetConverter(logNotification.Filters, false);
					n.filters = (filters)tcFilters.ConvertFrom(logNotification.Filters);
				}
				return n;
			}
		}

		#endregion
	}
}
