/*
 * Writes file-system notification entries as formatted lines to a daily log file and deletes old
 * daily files on a timer. The constructor deserializes a log configuration element into read-only
 * settings. StartNotifying starts a one-minute timer whose callback removes files older than
 * KeepDays at most once per calendar day, and StopNotifying disposes it. Process appends one line
 * per entry, choosing the template by the entry's action. The nested converter turns an instance
 * back into a notification configuration element, serializing the same log settings and the
 * filters.
 */
namespace DradaVio.FwdSvc2.Notification {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Xml;
    using Config.Xml;
    using CommonRuntime.Filter;
    using CommonRuntime.Notification;
    using CommonRuntime.Util;
    using CommonRuntime.Log;
    using Action = CommonRuntime.Notification.Action;

    /// <summary>
    /// The attribute lets TypeDescriptor.GetConverter find LogNotificationTypeConverter for this
    /// type.
    /// </summary>
    [TypeConverter(typeof(LogNotificationTypeConverter))]
    internal sealed class LogNotification : NotificationBase {
        /// <summary>
        /// When false, Process writes nothing and neither StartNotifying nor StopNotifying does
        /// anything.
        /// </summary>
        public readonly bool Enabled;
        public readonly string LogFolder;
        /// <summary>
        /// Age limit in days for cleanup; zero or less means no timer is started, so files are
        /// never deleted.
        /// </summary>
        public readonly int KeepDays;
        /// <summary>
        /// Per-action line templates passed to LogFormatter.Format; each comes from the matching
        /// child element and stays null if that element is absent.
        /// </summary>
        public readonly string TemplateCreated;
        public readonly string TemplateChanged;
        public readonly string TemplateDeleted;
        public readonly string TemplateRenamed;
        /// <summary>
        /// The daily file name is the prefix, then the date as eight digits yyyyMMdd, then the
        /// suffix; the cleanup step relies on this exact layout to read the date back.
        /// </summary>
        public readonly string LogFileNamePrefix;
        public readonly string LogFileNameSuffix;

        /// <summary>
        /// Created only when enabled with a positive KeepDays; stays null otherwise.
        /// </summary>
        private Timer _logCleanupTimer;
        /// <summary>
        /// Moment of the last cleanup; only its date is compared, so cleanup runs at most once per
        /// calendar day.
        /// </summary>
        private DateTime _logCleanupTimestamp;

        /// <summary>
        /// Leaves every setting at its default, so Enabled is false and Process writes nothing.
        /// </summary>
        public LogNotification() { }

        public LogNotification(System.Xml.XmlElement configElement,params IFilter[] filters)
            : base(filters) {
            if(configElement==null) {
                throw new ArgumentException("<log> element is invalid");
            }
            
            // The element must be the log root in the log schema namespace, or XmlSerializer
            // throws. Absent attributes keep the defaults set by the log constructor: disabled,
            // keepDays 0, prefix fwdsvc, suffix .log.
            XmlNodeReader reader = new XmlNodeReader(configElement);
            XmlSerializer ser = new XmlSerializer(typeof(Config.Xml.log));
            Config.Xml.log log = (Config.Xml.log)ser.Deserialize(reader);

            Enabled = log.enabled;
            LogFolder = log.logFolder;
            KeepDays = log.keepDays;
            TemplateCreated = log.created;
            TemplateChanged = log.changed;
            TemplateDeleted = log.deleted;
            TemplateRenamed = log.renamed;
            LogFileNamePrefix = log.logPrefix;
            LogFileNameSuffix = log.logSuffix;
            // The yyyyMMdd text is literal here, showing the name layout rather than a real date.
            Logger.Info("Log notification configured. Enabled={0} Folder={1}, Name={2}yyyyMMdd{3}",
                Enabled,LogFolder,LogFileNamePrefix,LogFileNameSuffix);
        }

        protected override void StartNotifying() {
            if(Enabled && KeepDays>0) {
                // Due time 0 runs the first tick at once, then one every 60000 ms; the callback
                // itself limits the work to once a day.
                _logCleanupTimer = new Timer(new TimerCallback(OnLogCleanupTimerElapsed),null,0,Convert.ToInt32(TimeSpan.FromMinutes(1).TotalMilliseconds));
                // MinValue makes the first tick's date differ from today's, so cleanup runs on the
                // first tick.
                _logCleanupTimestamp = DateTime.MinValue;
                Logger.Info("Log cleanup timer started.");
            }
        }

        protected override void StopNotifying() {
            // There is nothing to dispose when cleanup was never started.
            if(Enabled && _logCleanupTimer!=null) {
                _logCleanupTimer.Dispose();
                Logger.Info("Log cleanup timer stopped.");
            }
        }

        public override void Process(NotificationEntryList entries) {
            if(Enabled) {
                // The count is checked after base.Process, so a list that is empty at that point
                // opens no file.
                base.Process(entries);
                if(entries.Count>0) {
                    // Opens the current day's file in append mode, creating it if absent, with
                    // Encoding.Default and a 32 KB buffer. The using block flushes and closes it
                    // after each batch, so every batch reopens the file by the current date and
                    // entries written after midnight go to the new day's file.
                    using(StreamWriter sw = new StreamWriter(GetLogFileName(),true,Encoding.Default,32 * 1024)) {
                        foreach(NotificationEntry ne in entries) {
                            string template = null;
                            // An action other than these four leaves template null, and it is
                            // passed to LogFormatter.Format as is.
                            switch(ne.Action) {
                                case Action.Created: template = TemplateCreated; break;
                                case Action.Changed: template = TemplateChanged; break;
                                case Action.Deleted: template = TemplateDeleted; break;
                                case Action.Renamed: template = TemplateRenamed; break;
                            }
                            sw.WriteLine(LogFormatter.Format(template,ne));
                        }
                    }
                }
            }
        }

        private string GetLogFileName() {
            // Uses local time, so the file name switches at local midnight.
            return GetLogFileName(DateTime.Now);
        }
        private string GetLogFileName(DateTime date) {
            // Argument 1 is the prefix, 0 the date and 2 the suffix; with prefix fwdsvc and suffix
            // .log the name is fwdsvc, eight date digits, then .log.
            string logFileName = string.Format("{1}{0:yyyyMMdd}{2}",
                date,
                LogFileNamePrefix,
                LogFileNameSuffix);
            // A relative LogFolder resolves against the process's current directory.
            return Path.Combine(LogFolder,logFileName);
        }

        private void OnLogCleanupTimerElapsed(object state) {
            DateTime now = DateTime.Now;
            // Compares calendar dates only: later ticks on the same day as a cleanup do nothing,
            // and the first tick on a new day runs it.
            if((now.Date-_logCleanupTimestamp.Date).Days!=0) {
                // should do cleanup
                _logCleanupTimestamp = DateTime.Now;
                Logger.Info("Log cleanup started at {0}",_logCleanupTimestamp);

                // Each ? stands for one character, selecting names with eight characters between
                // prefix and suffix.
                string pattern = string.Format("{0}????????{1}",
                    LogFileNamePrefix,
                    LogFileNameSuffix);
                DirectoryInfo di = new DirectoryInfo(LogFolder);
                FileInfo[] files;
                // A log folder that cannot be read (missing, no access) is only logged: an
                // exception leaving this timer callback would end the process.
                try {
                    files = di.GetFiles(pattern,SearchOption.TopDirectoryOnly);
                } catch(Exception exc) {
                    Logger.Warn("Can't list log folder {0} because of {1}",LogFolder,exc.Message);
                    return;
                }
                foreach(FileInfo fi in files) {
                    // Cuts prefix and suffix off by length to leave the middle part; with fwdsvc
                    // and .log, a name of 18 characters leaves 8.
                    string s = fi.Name.Substring(LogFileNamePrefix.Length,fi.Name.Length-LogFileNamePrefix.Length-LogFileNameSuffix.Length);
                    DateTime dt;
                    // Requires exactly eight characters forming a valid yyyyMMdd date; other files
                    // caught by the pattern are left alone.
                    if(s.Length==8 && DateTime.TryParseExact(s,"yyyyMMdd",null,DateTimeStyles.None,out dt)) {
                        // Age is measured in whole days from the cleanup day, ignoring times of
                        // day.
                        TimeSpan ts = _logCleanupTimestamp.Date-dt.Date;
                        // Strictly greater: with KeepDays 7, a file dated 7 days before is kept
                        // and one dated 8 days before is deleted.
                        if(ts.Days>KeepDays) {
                            // A file that cannot be deleted is only logged, and the loop goes on
                            // with the next one.
                            try {
                                File.Delete(fi.FullName);
                                Logger.Info("Old log file removed: {0}",fi.FullName);
                            } catch(Exception exc) {
                                Logger.Warn("Can't delete file {0} because of {1}",fi.FullName,exc.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Provides conversion from logNotification objects to notification configuration data.</summary>
        internal sealed class LogNotificationTypeConverter : TypeConverter {

            /// <summary>Is conversion supported from this type?</summary>
            /// <param name="context">Context object.</param>
            /// <param name="sourceType">Type being tested.</param>
            /// <returns>True if conversion is supported, false otherwise.</returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
                // Only a LogNotification is accepted as a source, and only a notification object
                // as a target.
                return sourceType==typeof(LogNotification);
            }

            /// <summary>Is conversion supported to this type?</summary>
            /// <param name="context">Context object.</param>
            /// <param name="destinationType">Type being tested.</param>
            /// <returns>True if conversion is supported, false otherwise.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
                return destinationType==typeof(notification);
            }

            /// <summary>Converts log notification to log notification configuration section.</summary>
            /// <param name="context">Context object.</param>
            /// <param name="culture">Culture in which to convert.</param>
            /// <param name="value">Object to convert.</param>
            /// <returns>Converted object.</returns>
            public override object ConvertFrom(ITypeDescriptorContext context,CultureInfo culture,object value) {
                // ConvertFrom and ConvertTo both produce the configuration object; the requested
                // destination type is not consulted.
                return ConvertToConfig((LogNotification)value);
            }

            /// <summary>Converts log notification to log notification configuration section.</summary>
            /// <param name="context">Context object.</param>
            /// <param name="culture">Culture in which to convert.</param>
            /// <param name="value">Value to convert.</param>
            /// <param name="destinationType">Type to convert to.</param>
            /// <returns>Converted object.</returns>
            public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,Type destinationType) {
                return ConvertToConfig((LogNotification)value);
            }

            /// <summary>Checks whether the value is a log notification.</summary>
            /// <param name="context">Context object.</param>
            /// <param name="value">Value to test.</param>
            /// <returns>True if conversion possible, false otherwise.</returns>
            public override bool IsValid(ITypeDescriptorContext context,object value) {
                return value is LogNotification;
            }

            /// <summary>Converts log notification to log notification configuration section.</summary>
            /// <param name="logNotification">Log notification to convert from.</param>
            /// <returns>Converted configuration section.</returns>
            private static notification ConvertToConfig(LogNotification logNotification) {
                notification n = new notification();

                // The type is written as full name plus short assembly name, so it can be resolved
                // again when the configuration is loaded.
                n.type = string.Format("{0}, {1}",logNotification.GetType().FullName,logNotification.GetType().Assembly.GetName().Name);
                log l = new log();
                l.enabled = logNotification.Enabled;
                l.logFolder = logNotification.LogFolder;
                l.keepDays = logNotification.KeepDays;
                l.created = logNotification.TemplateCreated;
                l.changed = logNotification.TemplateChanged;
                l.deleted = logNotification.TemplateDeleted;
                l.renamed = logNotification.TemplateRenamed;
                l.logPrefix = logNotification.LogFileNamePrefix;
                l.logSuffix = logNotification.LogFileNameSuffix;
                using(MemoryStream ms = new MemoryStream()) {
                    XmlSerializer ser = new XmlSerializer(typeof(Config.Xml.log));
                    ser.Serialize(ms,l);
                    // Serialize leaves the position at the end, so without rewinding Load would
                    // read nothing.
                    ms.Position = 0;
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(ms);
                    // The serialized log root element becomes the notification's Any content, the
                    // same shape the constructor deserializes.
                    n.Any = doc.DocumentElement;
                }

                if(logNotification.Filters!=null) {
                    // The filter list's converter is looked up through TypeDescriptor; a null
                    // Filters yields an empty filters element instead.
                    TypeConverter converterFilters = TypeDescriptor.GetConverter(logNotification.Filters);
                    n.filters = (filters)converterFilters.ConvertFrom(logNotification.Filters);
                } else {
                    n.filters = new filters();
                }

                return n;
            }
        }
    }
}
