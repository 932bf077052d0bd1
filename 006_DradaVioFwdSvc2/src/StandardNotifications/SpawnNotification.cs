/*
 * Buffers incoming notification entries and, on each tick of a one-shot timer, passes the buffered
 * batch to base.Process, writes what remains as tab-separated lines to a randomly named file in a
 * trace folder, runs an external module with that file's path as its argument, logs its exit code
 * and output, and deletes the file. Settings are read once from a <spawn> XML element, and the
 * nested converter writes them back into a notification config element. Process and the timer
 * callback share the buffer through _entriesLock. StartNotifying must run before anything is
 * spawned, and StopNotifying disposes the timer so later re-arm attempts do nothing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Xml;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.CommonRuntime;
using DradaVio.FwdSvc2.CommonRuntime.Log;

namespace DradaVio.FwdSvc2.StandardNotifications {
    [NotificationAttribute("SpawnNotification_DisplayName", "SpawnNotification_Description", NotificationMode.Both,
        BaseName = "DradaVio.FwdSvc2.StandardNotifications.Properties.Resources")]
    [TypeConverter(typeof(SpawnNotificationTypeConverter))]
    [System.ComponentModel.Editor("DradaVio.FwdSvc2.StandardEditors.Notifications.SpawnConfigEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
    internal class SpawnNotification : NotificationBase {
        /// <summary>
        /// LogFormatter.Format turns each entry into one trace-file line using these placeholders.
        /// </summary>
        const String cLineFormat = "{date}\t{time}\t{x_change_type}\t{c_uri}\t{bytes}\t{s_uri}";

        /// <summary>
        /// Null while nothing is buffered; Process creates it lazily, and the timer callback takes
        /// it and resets it to null.
        /// </summary>
        private NotificationEntryList _entries;
        /// <summary>
        /// Created in StartNotifying and re-armed once per tick by StartTimer; StopNotifying
        /// disposes it and sets it to null.
        /// </summary>
        private Timer _timer;

        public readonly Boolean Enabled;
        public readonly String Module;
        public readonly TimeSpan SpawnInterval;
        public readonly String TraceFolder;
        public readonly Boolean AllowManyInstances;

        /// <summary>
        /// Guards both _entries and _timer.
        /// </summary>
        private readonly object _entriesLock = new Object();

        /// <summary>
        /// Leaves every readonly setting at its default, so Enabled is false and the timer is never
        /// created.
        /// </summary>
        public SpawnNotification() { }

        public SpawnNotification(XmlElement configElement, IFilter[] filters)
            : base(filters) {
            if (configElement == null) {
                throw new ArgumentException("<spawn> element is invalid");
            }
            XmlNodeReader reader = new XmlNodeReader(configElement);
            XmlSerializer<spawn> serializer =
                new XmlSerializer<spawn>();
            spawn config = serializer.Deserialize(reader);
            Enabled = config.enabled;
            Module = config.module;
            // Only the directory part of Module is checked here; whether the file itself exists
            // shows up only when Start runs.
            if (!ServiceController.Instance.IsPathAccessable(Path.GetDirectoryName(Module))) {
                throw new ArgumentException("<spawn> element has invalid 'module' attribute");
            }
            TraceFolder = config.traceFolder;
            // A folder containing '%' is checked only by use, after expansion at spawn time.
            if (!TraceFolder.Contains("%") && !ServiceController.Instance.IsPathAccessable(TraceFolder)) {
                throw new ArgumentException("<spawn> element has invalid 'traceFolder' attribute");
            }
            try {
                // TimeSpan.Parse reads values such as "00:05:00"; anything it rejects falls back
                // to DateTime.Parse and keeps its time of day, so "2:30 PM" becomes 14:30:00. If
                // both fail, the DateTime.Parse exception escapes the constructor.
                SpawnInterval = TimeSpan.Parse(config.spawnInterval);
            } catch {
                DateTime spawnIntervalDateTime = DateTime.Parse(config.spawnInterval);
                SpawnInterval = spawnIntervalDateTime.TimeOfDay;
            }
            AllowManyInstances = config.allowManyInstances;
            Logger.Info(
                "Spawn notification configured. Enabled={0} Module={1}, Trace Folder={2}",
                Enabled,
                Module,
                TraceFolder);
        }

        public override void Process(NotificationEntryList entries) {
            Logger.Info("Entries count={0}", entries.Count);
            // Only an enabled notification has a timer that takes the entries away.
            if (Enabled && entries.Count > 0) {
                // Because AddRange runs under the same lock as the swap in OnTimerElapsed, each
                // batch lands whole in one buffer and is never split between two spawns.
                lock (_entriesLock) {
                    if (_entries == null) {
                        _entries = new NotificationEntryList();
                    }
                    _entries.AddRange(entries);
                }
            }
        }

        protected override void StartNotifying() {
            if (Enabled) {
                // Created without a due time, so it does not fire until StartTimer calls Change.
                _timer = new Timer(OnTimerElapsed);
                StartTimer();
            }
        }

        private void OnTimerElapsed(Object state) {
            Boolean timerStarted = false;
            NotificationEntryList entries;
            lock (_entriesLock) {
                // Entries that arrive while the module runs go into a fresh buffer for the next
                // tick.
                entries = _entries;
                _entries = null;
            }
            // The filters run here, once per spawn interval, also with nothing buffered, so
            // entries they hold back are released on time.
            if (entries == null) {
                entries = new NotificationEntryList();
            }
            // The count is checked after base.Process, so the module runs only if entries remain
            // after that call.
            base.Process(entries);
            if (entries.Count > 0) {
                String tempLogFile = null;
                try {
                    String traceFolder = TraceFolder;
                    if (traceFolder.Contains("%")) {
                        // TEMP is not set on every system; the default %TEMP% is the temp path.
                        traceFolder = Environment.ExpandEnvironmentVariables(traceFolder.Replace("%TEMP%", Path.GetTempPath()));
                    }
                    // A random name keeps overlapping spawns from writing to the same file.
                    tempLogFile = Path.Combine(
                        traceFolder,
                        Path.GetRandomFileName());
                    try {
                        using (FileStream traceFile = new FileStream(tempLogFile, FileMode.Create, FileAccess.Write)) {
                            using (StreamWriter writer = new StreamWriter(traceFile)) {
                                foreach (NotificationEntry entry in entries) {
                                    String line = LogFormatter.Format(cLineFormat, entry);
                                    writer.WriteLine(line);
                                }
                            }
                        }
                    } catch (Exception exc) {
                        // The module is not run on a missing or partial trace file.
                        Logger.Error(exc, "Error writing temp log file");
                        throw;
                    }
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = Module;
                    startInfo.WorkingDirectory = traceFolder;
                    // The path is quoted so that spaces in the folder stay inside one argument.
                    startInfo.Arguments = "\"" + tempLogFile + "\"";
                    startInfo.RedirectStandardError = true;
                    startInfo.RedirectStandardOutput = true;
                    // Redirecting the standard streams requires UseShellExecute to be false.
                    startInfo.UseShellExecute = false;
                    Logger.Info(
                        "Spawning {0} with {1}",
                        startInfo.FileName,
                        startInfo.Arguments);
                    using (Process spawn = new Process()) {
                        spawn.StartInfo = startInfo;
                        spawn.EnableRaisingEvents = true;
                        if (!spawn.Start()) {
                            Logger.Error("Unable to spawn {0}", startInfo.FileName);
                        }
                        // With AllowManyInstances the next interval counts from the module's
                        // start, so runs may overlap. Otherwise the timer is re-armed at the end
                        // of the callback and the interval counts from the module's exit.
                        if (AllowManyInstances) {
                            timerStarted = true;
                            StartTimer();
                        }
                        // The output is read before waiting, or a full pipe would block the module.
                        var spawnErrTask = spawn.StandardError.ReadToEndAsync();
                        String spawnOut = spawn.StandardOutput.ReadToEnd();
                        // Blocks until the module closes its error stream.
                        String spawnErr = spawnErrTask.Result;
                        spawn.WaitForExit();
                        Int32 exitCode = spawn.ExitCode;
                        Logger.Info("Error code: {0}", exitCode);
                        Logger.Info("Stdout: {0}", spawnOut);
                        Logger.Info("Stderr: {0}", spawnErr);
                    }
                } catch (Exception exc) {
                    Logger.Error(exc, "Error spawning {0}", Module);
                } finally {
                    // In the normal path this runs after WaitForExit, so the module can read the
                    // file for its whole run.
                    if (tempLogFile != null) {
                        try {
                            File.Delete(tempLogFile);
                        } catch (Exception exc) {
                            Logger.Warn("Can't delete file {0} because of {1}", tempLogFile, exc.Message);
                        }
                    }
                }
            }
            // timerStarted makes sure each callback re-arms the timer exactly once.
            if (!timerStarted) {
                StartTimer();
            }
        }

        protected override void StopNotifying() {
            // Taking the lock keeps this from racing StartTimer, which checks _timer under the
            // same lock.
            lock (_entriesLock) {
                if (_timer != null) {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private void StartTimer() {
            // The interval has a floor of one second: 250 ms or zero both become 1000, so the
            // timer never fires again immediately.
            long interval = (long)SpawnInterval.TotalMilliseconds;
            if (interval < 1000) {
                interval = 1000;
            }
            // After Stop the timer is null: a spawn still running then does not re-arm it.
            lock (_entriesLock) {
                if (_timer != null) {
                    // Timeout.Infinite makes each tick one-shot, so callbacks overlap only when
                    // AllowManyInstances re-arms the timer early.
                    _timer.Change(interval, Timeout.Infinite);
                }
            }
        }

        /// <summary>
        /// Turns a SpawnNotification into the notification config element; ConvertFrom and
        /// ConvertTo give the same result.
        /// </summary>
        internal sealed class SpawnNotificationTypeConverter : TypeConverter {

            public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                return sourceType == typeof(SpawnNotification);
            }

            public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                return destinationType == typeof(notification);
            }

            public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value) {
                // Any value that is not a SpawnNotification makes this cast throw.
                return ConvertToConfig((SpawnNotification)value);
            }

            public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType) {
                return ConvertToConfig((SpawnNotification)value);
            }

            public override Boolean IsValid(ITypeDescriptorContext context, Object value) {
                return (value is SpawnNotification);
            }

            private static notification ConvertToConfig(SpawnNotification spawnNotification) {
                notification result = new notification();
                // Written as the type's full name, a comma, and its assembly's simple name.
                result.type = String.Format("{0}, {1}", spawnNotification.GetType().FullName, spawnNotification.GetType().Assembly.GetName().Name);
                spawn config = new spawn();
                config.enabled = spawnNotification.Enabled;
                config.module = spawnNotification.Module;
                config.traceFolder = spawnNotification.TraceFolder;
                // TimeSpan.ToString gives forms such as "00:05:00", which TimeSpan.Parse in the
                // constructor reads back unchanged.
                config.spawnInterval = spawnNotification.SpawnInterval.ToString();
                config.allowManyInstances = spawnNotification.AllowManyInstances;
                // The settings are serialized to memory and loaded into an XmlDocument so that its
                // root element can be stored in Any.
                using (MemoryStream ms = new MemoryStream()) {
                    XmlSerializer<spawn> serializer = new XmlSerializer<spawn>();
                    serializer.Serialize(ms, config);
                    ms.Position = 0;
                    XmlDocument configDoc = new XmlDocument();
                    configDoc.Load(ms);
                    result.Any = configDoc.DocumentElement;
                }
                if (spawnNotification.Filters != null) {
                    // The filters use their own registered converter; without filters an empty
                    // filters element is written.
                    TypeConverter fc = TypeDescriptor.GetConverter(spawnNotification.Filters);
                    result.filters = (filters)fc.ConvertFrom(spawnNotification.Filters);
                } else {
                    result.filters = new filters();
                }
                return (result);
            }

        }

    }
}
