/*
 * Holds the service's configuration as a single process-wide instance that loads the XML config
 * file on first use and caches it until Reset clears it. The constructor registers itself as that
 * instance, so one must be created before CurrentConfig, GetCurrent or Reset is used; a second
 * instance throws. GetCurrent loads under a per-instance lock, and Reset clears the cache under
 * the same lock so the next read goes back to the file. The instance also carries the EventLog
 * that the controller reads entries from.
 */
namespace DradaVio.FwdSvc2
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Principal;
    using DradaVio.FwdSvc2.CommonRuntime.Util;
    using System.Threading;
    using DradaVio.FwdSvc2.CommonRuntime.Log;
    using DradaVio.FwdSvc2.Config.Xml;
    using System.Windows.Forms;
    using System.Configuration;

    public class FwdSvcConfig : Component
    {
        /// <summary>
        /// Set by the first constructor and never cleared in this class; read through CurrentConfig
        /// under s_lock.
        /// </summary>
        static volatile FwdSvcConfig s_instance = null;

        /// <summary>
        /// Null means not yet loaded or reset; GetCurrent fills it from the file.
        /// </summary>
        private Configuration _config;
        private System.Diagnostics.EventLog _eventLog;

        static volatile object s_lock = new object();

        /// <summary>
        /// Guards both loading and clearing of _config for this instance.
        /// </summary>
        volatile object _lock = new object();

        private System.ComponentModel.IContainer components;

        public FwdSvcConfig()
        {
            InitializeComponent();

            // The check and the assignment share one lock, so two constructors running at once
            // cannot both become the instance.
            lock (s_lock)
            {
                if (s_instance != null)
                {
                    throw new NotImplementedException("Concurrent FwdSvcConfig instances are not supported.");
                }
                s_instance = this;
            }
        }

        public FwdSvcConfig(IContainer container)
            : this()
        {
            // The this() call has already registered the instance, so if it throws, the container
            // never receives the component.
            container.Add(this);
        }

        #region Properties

        #region Public

        public static FwdSvcConfig CurrentConfig
        {
            get
            {
                FwdSvcConfig config;
                lock (s_lock)
                {
                    config = s_instance;
                }
                return config;
            }
        }

        public System.Diagnostics.EventLog EventLog
        {
            get
            {
                return _eventLog;
            }
            set
            {
                _eventLog = value;
            }
        }


        #endregion

        #endregion

        #region Implementation
        private void LoadConfig()
        {
            Logger.Info("Configuration thread is running under {0}",
                Thread.CurrentPrincipal.Identity.IsAuthenticated ? Thread.CurrentPrincipal.Identity.Name : "Anonymous");

            try
            {
                string configFileName = Controller.GetConfigFileName;

                // A missing file is not an error: it gives an empty Configuration, so the service
                // runs with no watches. Opening with FileShare.None makes the read fail while the
                // file is being written, and that exception is logged and rethrown.
                if (File.Exists(configFileName))
                {
                    using (FileStream fstream = new FileStream(configFileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        _config = new Configuration(fstream);
                    }
                    Logger.Info("Configuration was read.");
                }
                else
                {
                    Logger.Info("Configuration file '{0}'was not found. Falling back to empty configuration. No watch will be started.", configFileName);
                    _config = new Configuration();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Configuration failed to load");
                throw;
            }
        }

        internal Configuration GetCurrent()
        {
            // The outer test skips the lock once the config is loaded; the inner test stops a
            // waiting thread from reloading after the first thread finished. If LoadConfig throws,
            // _config stays null and the next call tries again.
            if(_config == null)
            {
                lock(_lock)
                {
                    if(_config == null)
                    {
                        LoadConfig();
                    }
                }
            }
            return _config;
        }
        public static void Reset()
        {
            // Takes the same lock as GetCurrent, so a load already in progress finishes before the
            // cache is cleared.
            lock (CurrentConfig._lock)
            {
                CurrentConfig._config = null;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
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
        #endregion
    }
}
