/*
 * Writes one formatted line to a per-day log file for each batch that still holds entries after
 * the base processing, and can also delete older day files. The constructor reads the settings
 * from a logNoEvent XML element. StartNotifying starts a cleanup timer only when the notification
 * is enabled and KeepDays is positive, and StopNotifying disposes that timer. Process runs the
 * base processing, then appends Message, formatted against the first remaining entry, to the file
 * named for today. The nested type converter turns an instance back into a notification config
 * element with the same settings and filters.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Xml;

using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.StandardNotifications
{
	[Notification(
		"LogNoEventNotification_DisplayName",
		"LogNoEventNotification_Description",
		NotificationMode.Good,
		BaseName = "DradaVio.FwdSvc2.StandardNotifications.Properties.Resources")]
	[Editor(
		"DradaVio.FwdSvc2.StandardEditors.Notifications.LogNoEventConfigEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[TypeConverter(typeof(LogNoEventNotification.LogNoEventNotificationTypeConverter))]
	internal sealed class LogNoEventNotification : NotificationBase
	{
		/// <summary>
		/// Ticks every minute from the start, but the callback only does work once per calendar
		/// day.
		/// </summary>
		private Timer _logCleanupTimer;
		/// <summary>
		/// Day of the last cleanup run. Its default of DateTime.MinValue makes the first tick run a
		/// cleanup.
		/// </summary>
		private DateTime _logCleanupTimestamp;
		public readonly bool Enabled;
		public readonly int KeepDays;
		public readonly string LogFileNamePrefix;
		public readonly string LogFileNameSuffix;
		public readonly string LogFolder;
		public readonly string Message;

		/// <summary>
		/// Leaves every setting at its default, so Enabled is false and Process, StartNotifying and
		/// StopNotifying do nothing.
		/// </summary>
		public LogNoEventNotification()
		{
		}

		public LogNoEventNotification(XmlElement configElement, IFilter[] filters)
            : base(filters)
		{
			// A null element is rejected before any deserialization is tried.
			if (configElement == null)
			{
				throw new ArgumentException("<logNoEvent> element is invalid");
			}
			XmlNodeReader reader = new XmlNodeReader(configElement);
			XmlSerializer<logNoEvent> serializer = new XmlSerializer<logNoEvent>();
			logNoEvent logNoEvent = serializer.Deserialize(reader);
			Enabled = logNoEvent.enabled;
			LogFolder = logNoEvent.logFolder;
			KeepDays = logNoEvent.keepDays;
			Message = logNoEvent.message;
			LogFileNamePrefix = logNoEvent.logPrefix;
			LogFileNameSuffix = logNoEvent.logSuffix;
			Logger.Info("LogNoEvent notification configured. Enabled={0} Folder={1}, Name={2}yyyyMMdd{3}",
				Enabled,
				LogFolder,
				LogFileNamePrefix,
				LogFileNameSuffix);
		}

		#region Overrides of NotificationBase

		protected override void StartNotifying()
		{
			// With KeepDays 0, no timer starts and the folder is not checked, so old files are
			// never removed. An unreachable folder fails the start with DirectoryNotFoundException
			// instead.
			if (Enabled && (KeepDays > 0))
			{
				if (ServiceController.Instance.IsPathAccessable(LogFolder))
				{
					// A due time of 0 runs the first check at once, and later ticks follow every
					// 60000 ms.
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

		protected override void StopNotifying()
		{
			if (Enabled && _logCleanupTimer != null)
			{
				_logCleanupTimer.Dispose();
				Logger.Info("Log cleanup timer stopped.");
			}
		}

		public override void Process(NotificationEntryList entries)
		{
			if (Enabled)
			{
				base.Process(entries);
				// Only the first entry feeds the message, so a batch of any size gives exactly one
				// line. The file is opened in append mode and closed after each write.
				if (entries.Count > 0)
				{
					try
					{
						using (StreamWriter writer = new StreamWriter(GetLogFileName(), true, Encoding.Default, 32768))
						{
							writer.WriteLine(LogFormatter.Format(Message, entries[0]));
						}
					}
					catch (Exception ex)
					{
						// Write failures are logged and not rethrown, so the caller's processing
						// goes on.
						Logger.Error(ex, "Log file {0} could not be written.", GetLogFileName());
					}
				}
			}
		}

		#endregion

		private string GetLogFileName()
		{
			return GetLogFileName(DateTime.Now);
		}

		/// <summary>
		/// The name is prefix, then eight yyyyMMdd digits, then suffix, inside LogFolder. The
		/// cleanup pattern depends on this shape.
		/// </summary>
		private string GetLogFileName(DateTime date)
		{
			string fileName = string.Format("{1}{0:yyyyMMdd}{2}",
				date, LogFileNamePrefix, LogFileNameSuffix);
			return Path.Combine(LogFolder, fileName);
		}

		private void OnLogCleanupTimerElapsed(object state)
		{
			DateTime now = DateTime.Now;
			// Only dates are compared, so a change of calendar day, or the MinValue start, gives a
			// nonzero difference. Ticks on the same day return at once.
			TimeSpan ts = now.Date - _logCleanupTimestamp.Date;
			if (ts.Days != 0)
			{
				_logCleanupTimestamp = DateTime.Now;
				Logger.Info("Log cleanup started at {0}", _logCleanupTimestamp);
				// The eight ? wildcards stand between the prefix and the suffix where the date
				// digits sit.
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
					// Cuts out the text between prefix and suffix. For example, a 6-character
					// prefix and a 4-character suffix on an 18-character name leave 8 characters.
					string datePart = file.Name.Substring(LogFileNamePrefix.Length,
						file.Name.Length - LogFileNamePrefix.Length - LogFileNameSuffix.Length);
					// Other files may match the name pattern; only names with a date count.
					DateTime checkDate;
					if (datePart.Length == 8 && DateTime.TryParseExact(datePart, "yyyyMMdd", null, DateTimeStyles.None, out checkDate))
					{
						TimeSpan age = _logCleanupTimestamp.Date - checkDate.Date;
						// Age counts whole days back from the cleanup day. With KeepDays 7, a file
						// 7 days old stays and one 8 days old is deleted.
						if (age.Days > KeepDays)
						{
							try
							{
								File.Delete(file.FullName);
								Logger.Info("Old log file removed: {0}", file.FullName);
							}
							catch (Exception ex)
							{
								// A failed delete is logged and the loop goes on. The file is
								// tried again on the next day's run.
								Logger.Warn("Can't delete file {0} because of {1}", file.FullName, ex.Message);
							}
						}
					}
				}
			}
		}

		#region Nested type: LogNoEventNotificationTypeConverter

		internal sealed class LogNoEventNotificationTypeConverter : TypeConverter
		{
			#region Overrides of TypeConverter

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				return sourceType == typeof(LogNoEventNotification);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				return destinationType == typeof(notification);
			}

			/// <summary>
			/// ConvertFrom and ConvertTo both build the config element from an instance, and they
			/// ignore culture and destination type.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				return ConvertToConfig((LogNoEventNotification)value);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				return ConvertToConfig((LogNoEventNotification)value);
			}

			public override bool IsValid(ITypeDescriptorContext context, object value)
			{
				return value is LogNoEventNotification;
			}

			#endregion

			/// <summary>
			/// Builds the notification element. Its type holds the class's full name and assembly
			/// name, Any holds the serialized logNoEvent settings, and filters go through the
			/// array's own converter or stay empty when null.
			/// </summary>
			private static notification ConvertToConfig(LogNoEventNotification logNoEventNotification)
			{
				notification n = new notification();
				n.type = string.Format("{0}, {1}", logNoEventNotification.GetType().FullName, logNoEventNotification.GetType().Assembly.GetName().Name);
				logNoEvent logNoEvent = new logNoEvent();
				logNoEvent.enabled = logNoEventNotification.Enabled;
				logNoEvent.logFolder = logNoEventNotification.LogFolder;
				logNoEvent.keepDays = logNoEventNotification.KeepDays;
				logNoEvent.message = logNoEventNotification.Message;
				logNoEvent.logPrefix = logNoEventNotification.LogFileNamePrefix;
				logNoEvent.logSuffix = logNoEventNotification.LogFileNameSuffix;
				using (MemoryStream str = new MemoryStream())
				{
					XmlSerializer<logNoEvent> serializer = new XmlSerializer<logNoEvent>();
					serializer.Serialize(str, logNoEvent);
					// Serialize leaves the stream at its end, and Load reads from the current
					// position, so the stream must be rewound first.
					str.Position = 0;
					XmlDocument doc = new XmlDocument();
					doc.Load(str);
					n.Any = doc.DocumentElement;
				}

				if (logNoEventNotification.Filters == null)
				{
					n.filters = new filters();
				}
				else
				{
					TypeConverter tcFilters = TypeDescriptor.GetConverter(logNoEventNotification.Filters, false);
					n.filters = (filters)tcFilters.ConvertFrom(logNoEventNotification.Filters);
				}
				return n;
			}
		}

		#endregion
	}
}
