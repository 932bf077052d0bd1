/*
 * Lets remote admin tools read and replace the service's XML configuration, start and stop the
 * watchers, check folder access, validate notification settings, and read registration and event
 * log data. Configuration reads use the cached copy held by the FwdSvcConfig single instance.
 * Saves and stops clear that cache, so the next read reloads from the file named by
 * GetConfigFileName. Start and stop either drive the installed Windows service through a
 * ServiceController and wait up to ServiceTimeout, or, in console mode, act directly on
 * FwdSvcProcess.CurrentProcess. Path and notification checks run inside an impersonation block
 * that also swaps Thread.CurrentPrincipal and restores it in finally.
 */
namespace DradaVio.FwdSvc2
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security.Principal;
    using System.ServiceProcess;
    using System.Threading;
    using DradaVio.FwdSvc2.CommonRuntime;
    using DradaVio.FwdSvc2.CommonRuntime.Log;
    using DradaVio.FwdSvc2.CommonRuntime.Notification;
    using DradaVio.FwdSvc2.CommonRuntime.Registration;
    using DradaVio.FwdSvc2.CommonRuntime.Util;
    using DradaVio.FwdSvc2.Config.Xml;
    using DradaVio.FwdSvc2.Notification;
    using System.Security;
    using System.Windows.Forms;
    using System.Configuration;

    /// <summary>
    /// ObjRef-marshalable.
    /// </summary>
    internal sealed class Controller : Component, IServiceController, IServiceMetadataProvider
    {
#region Strings

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Bound to the service name in InitializeComponent, and used for every status, start and
        /// stop call when not in console mode.
        /// </summary>
        private System.ServiceProcess.ServiceController serviceController;
        /// <summary>
        /// Set once in the constructor to 15 seconds; it limits how long StartWatchers and
        /// StopWatchers wait for the service to reach its target status.
        /// </summary>
        private readonly TimeSpan ServiceTimeout;

        /// <summary>
        /// Records the machine name and the running account when it is built. Its custom
        /// serialization writes only those two values and sets the type to the base
        /// ServiceMetadata, so a remote client receives a plain ServiceMetadata and never needs
        /// this private nested type.
        /// </summary>
        [Serializable]
        private sealed class ServerServiceMetadata : ServiceMetadata, ISerializable
        {
            public ServerServiceMetadata()
            {
                _serviceMachineName = Environment.MachineName;
                _serviceAccount = WindowsIdentity.GetCurrent().Name;
            }
            
                void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
                {
                    // These two entries are the whole payload; the receiver rebuilds a
                    // ServiceMetadata from them alone.
                    info.AddValue("serviceAccount", _serviceAccount);
                    info.AddValue("serviceMachineName", _serviceMachineName);
                    info.SetType(typeof(ServiceMetadata));//Do not transmit ServerServiceMetadata type info!
                }
            
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Standard dispose routine.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // The name is given to the constructor: Mono cannot set it afterwards.
            this.serviceController = new System.ServiceProcess.ServiceController("Folder Watchdog Service 2");
        }
#endregion

        /// <summary>
        /// The timeout is assigned here because the field is readonly; InitializeComponent then
        /// creates the ServiceController used by IsWatching, StartWatchers and StopWatchers.
        /// </summary>
        public Controller()
        {		

            ServiceTimeout = TimeSpan.FromSeconds(15);
            InitializeComponent();
        }
        #region Properties

        /// <summary>
        /// Returns the path to config file.
        /// </summary>
        public static string GetConfigFileName
        {
            // Reads the configfile app setting and falls back to config.xml when it is missing or
            // empty. The name is combined with the program folder (that of fwdsvc2.exe.config, as
            // for the key file; under mono-service Application.StartupPath is mono-service's own
            // folder), so a relative value such as cfg\a.xml becomes <program>\cfg\a.xml, while a
            // rooted value replaces the folder, as Path.Combine does with a rooted second argument.
            get
            {
                string configFileSetting;
                // Any exception while reading app settings is treated the same as an unset value.
                try
                {
                    configFileSetting = ConfigurationManager.AppSettings["configfile"];
                }
                catch
                {
                    configFileSetting = null;
                }
                if (string.IsNullOrEmpty(configFileSetting))
                {
                    configFileSetting = "config.xml";
                }
                return Path.Combine(Path.GetDirectoryName(Program.AppConfigPath), configFileSetting);
            }
        }

        /// <summary>
        /// Folder of the service's own data, such as the NoEvent state of each watched item: the
        /// folder of the config file.
        /// </summary>
        public static string GetDataPath()
        {
            return Path.GetDirectoryName(GetConfigFileName);
        }

        public bool IsWatching
        {
            get
            {
                // True in console mode while the FwdSvcProcess watches; otherwise true only
                // when the Windows service reports Running, so pending states such as
                // StartPending count as not watching.
                if (Program.ConsoleMode)
                {
                    return FwdSvcProcess.CurrentProcess != null && FwdSvcProcess.CurrentProcess.IsWatching;
                }
                // The controller keeps the status it last read until it is refreshed.
                serviceController.Refresh();
                return serviceController.Status == ServiceControllerStatus.Running;
            }

        }
        /// <summary>
        /// Remoting method.
        /// </summary>
        /// <param name="configuration"></param>
        public void GetServiceConfiguration(out fwdsvc configuration)
        {
            Logger.Info("Query for configuration from {0}", Thread.CurrentPrincipal.Identity.Name);
            Logger.Info("Config file: {0}", GetConfigFileName);
            try
            {
                // Served from the cached configuration, which is loaded from disk on first use or
                // after a Reset.
                Configuration sourceConfig = FwdSvcConfig.CurrentConfig.GetCurrent();
                // The type converter for the Configuration instance produces the fwdsvc transfer
                // object that is handed back to the client.
                configuration = (fwdsvc)TypeDescriptor.GetConverter(sourceConfig).ConvertFrom(sourceConfig);

                Logger.Info("Configuration query has been fulfilled.");
            }
            catch(Exception ex)
            {
                configuration = null;
                // Logs the exception type and message, then rethrows the original exception so the
                // remote caller still sees the failure.
                Logger.Error("Failure! {0} - {1}", ex.GetType().FullName, ex.Message);
                throw;   
            }

        }
        /// <summary>
        /// Remoting method.
        /// </summary>
        /// <param name="configuration"></param>
        public void SetServiceConfiguration(fwdsvc configuration)
        {
            Logger.Info("Save configuration initiated by {0}", Thread.CurrentPrincipal.Identity.Name);
            Logger.Info("Config file: {0}", GetConfigFileName);
            // The cache is cleared before the write, so the next GetCurrent call reloads from disk
            // and picks up the new file.
            FwdSvcConfig.Reset();

            try
            {
                // FileMode.Create truncates an existing file or creates a new one. FileShare.None
                // makes any other open of the file, including LoadConfig's, fail until this stream
                // closes.
                using (FileStream fstream = new FileStream(GetConfigFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // Serializes the received fwdsvc object with the serializer that Configuration
                    // supplies for config files.
                    Configuration.GetXmlSerializerForConfig().Serialize(fstream, configuration);
                }
                Logger.Info("Config has been written successfully");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "New config saving failed.");
                throw;
            }
        }
        /// <summary>
        /// Remoting method.
        /// </summary>
        public void StopWatchers()
        {
            Logger.Info("Stop request received from {0}", Thread.CurrentPrincipal.Identity.Name);
            Logger.Info("Current identity: {0}", WindowsIdentity.GetCurrent().Name);

            bool success;
            // Stop only sends the request, and the wait below decides success. A timeout sets
            // success to false instead of throwing at once, so the config reset and the collection
            // still run before the error is raised.
            if (!Program.ConsoleMode)
            {
                serviceController.Stop();
                try
                {
                    serviceController.WaitForStatus(ServiceControllerStatus.Stopped, ServiceTimeout);
                    success = true;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    success = false;
                }
            }
            else 
            {
                // In console mode the in-process watcher is stopped directly and counts as
                // finished when Stop returns.
                FwdSvcProcess.CurrentProcess.Stop();
                success = true;
            }

            // Runs on both paths, whether or not the stop timed out, so the next configuration
            // read comes from the file.
            FwdSvcConfig.Reset();

            GC.Collect();
            if (!success)
            {
                throw new InvalidOperationException("Service can not be stopped in time.");
            }
            else 
            {
                // GetTotalMemory(true) waits for a collection before it measures, unlike the false
                // call in StartWatchers.
                Logger.Info("Memory used: {0}", GC.GetTotalMemory(true));
                Logger.Info("Stop request is fulfilled. Configuration was reset.");
            }
        }
        /// <summary>
        /// Remoting method.
        /// </summary>
        public void StartWatchers()
        {
            Logger.Info("Start request was received from {0}", Thread.CurrentPrincipal.Identity.Name);
            Logger.Info("Current identity: {0}", WindowsIdentity.GetCurrent().Name);

            if (!Program.ConsoleMode)
            {
                serviceController.Start();
                bool success;
                try
                {
                    // Unlike StopWatchers, a timeout here throws without resetting the
                    // configuration or forcing a collection.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, ServiceTimeout);
                    success = true;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    success = false;
                }
                if (!success)
                {
                    throw new InvalidOperationException("Service can not be started in time.");
                }
            }
            else
            {
                // Console mode starts the in-process watcher and reports success without waiting
                // on any status.
                FwdSvcProcess.CurrentProcess.Start();
            }

            Logger.Info("Memory used: {0}", GC.GetTotalMemory(false));
            Logger.Info("Start request is fulfilled");
        }
        /// <summary>
        /// Remoting method.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>true if the path is accessible by impersonation - false otherwise.</returns>
        public bool IsPathAccessable(string path)
        {
            Logger.Info("Path check request was received from {0}", Thread.CurrentPrincipal.Identity.Name);
            Logger.Info("Current identity: {0}", WindowsIdentity.GetCurrent().Name);

            bool result;
            // Impersonates whatever Windows identity the thread currently has, and sets
            // Thread.CurrentPrincipal to match, so log lines and checks inside the block see that
            // identity.
            using (WindowsImpersonationContext imp = WindowsIdentity.GetCurrent().Impersonate())
            {
                // The previous principal is saved so finally can restore it even when the check
                // throws.
                IPrincipal previousPrincipal = Thread.CurrentPrincipal;
                try
                {
                    Thread.CurrentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    Logger.Info("Impersonated to {0}", Thread.CurrentPrincipal.Identity.Name);
                    try
                    {
                        // Listing the files is the access test, and the list itself is discarded.
                        // Any exception, such as a missing folder, denied access, or a null or
                        // empty path, gives false; only success gives true.
                        Directory.GetFiles(path);
                        result = true;
                        Logger.Info("Path is OK");
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn("Path check failed for {0} {1} ({2}: {3})", 
                            Thread.CurrentPrincipal.Identity.Name, 
                            path, ex.GetType().Name, ex.Message);
                        result = false;
                    }
                }
                finally
                {
                    Thread.CurrentPrincipal = previousPrincipal;
                    Logger.Info("Impersonation reverted to {0}", Thread.CurrentPrincipal.Identity.Name);
                    // The principal is restored first, then the token is reverted, so both are
                    // back to their earlier state once the block exits.
                    imp.Undo();
                }
            }
            return result;
        }

        /// <summary>
        /// Creates a notification of the named type only to return its metadata; no impersonation
        /// or logging applies here.
        /// </summary>
        public object GetNotificationMetadata(string notificationType)
        {
            return NotificationFactory.CreateNotification(notificationType).GetMetadata();
        }

        /// <summary>
        /// Remoting method.
        /// </summary>
        public void ValidateNotification(notification notification)
        {
            // A null notification, type or Any payload is rejected with NotSupportedException
            // before impersonation starts.
            if(notification == null || notification.type == null ||
                notification.Any == null)
            {
                throw new NotSupportedException("Empty configuration can not be validated.");
            }

            using (WindowsImpersonationContext imp = WindowsIdentity.GetCurrent().Impersonate())
            {
                IPrincipal previousPrincipal = Thread.CurrentPrincipal;
                try
                {
                    Thread.CurrentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                    Logger.Info("Impersonated to {0}", Thread.CurrentPrincipal.Identity.Name);
                    // Creation and Validate both run under the impersonated identity. Any
                    // exception they throw passes to the caller after finally has restored the
                    // principal and reverted the token.
                    INotification instance = NotificationFactory.CreateNotification(notification);
                    instance.Validate();
                }
                finally
                {
                    Thread.CurrentPrincipal = previousPrincipal;
                    Logger.Info("Impersonation reverted to {0}", Thread.CurrentPrincipal.Identity.Name);
                    imp.Undo();
                }
            }
        }

        /// <summary>
        /// Remoting method.
        /// </summary>
        /// <returns></returns>
        public ServiceMetadata GetServiceMetadata()
        {
            // Each call builds fresh metadata, so the machine name and account reflect the moment
            // of the call.
            return new ServerServiceMetadata();
        }
        /// <summary>
        /// Deserializes Info from the key file in the folder of Program.AppConfigPath. Any failure,
        /// including a missing file or malformed XML, is swallowed and yields null, so callers get
        /// null rather than an exception.
        /// </summary>
        public Info RegistrationInfo
        {
            get
            {
                Info info;
                try
                {
                    XmlSerializer serializerHelper = new XmlSerializer(typeof(Info));
                    using (FileStream fsReader = new FileStream(Path.Combine(Path.GetDirectoryName(Program.AppConfigPath), "fwdsvc2.key"), FileMode.Open, FileAccess.Read))
                    {
                        info = (Info)serializerHelper.Deserialize(fsReader);
                    }

                }
                catch
                {
                    info = null;
                }
                return info;
            }
        }

        public bool IsEventLogEnabled
        {
            get
            {
                // Only reports the Logger flag; GetLogEntries depends on the EventLog set on
                // FwdSvcConfig, not on this value.
                return Logger.EventLogEnabled;
            }
        }

        public LogEntry[] GetLogEntries(DateTime after)
        {
            Logger.Info("Retrieving event log entries starting from {0}", after);
            // The log comes from the shared FwdSvcConfig instance. When none has been assigned,
            // the result is an empty array, not null.
            EventLog eventLog = FwdSvcConfig.CurrentConfig.EventLog;
            List<LogEntry> list = new List<LogEntry>();
            if (eventLog != null)
            {
                LogEntry logEntry;
                foreach (EventLogEntry eventLogEntry in eventLog.Entries)
                {
                    // Keeps only entries strictly newer than after that were written by this log's
                    // own source, so other sources in the same log are skipped. For example,
                    // passing the TimeStamp of the newest entry already shown returns only later
                    // entries, and any entry with that exact same time is left out.
                    if (eventLogEntry.TimeGenerated > after &&
                        eventLogEntry.Source == eventLog.Source)
                    {
                        logEntry = new LogEntry();
                        logEntry.EntryType = eventLogEntry.EntryType;
                        logEntry.TimeStamp = eventLogEntry.TimeGenerated;
                        logEntry.Msg = eventLogEntry.Message;
                        list.Add(logEntry);
                    }
                }
            }
            return list.ToArray();
        }
        #endregion
    }
}
