/*
 * Runs the folder watch as one process object. Start reads the current configuration from
 * FwdSvcConfig, starts one WatchThread per valid item, all sharing one stop event, and arms a
 * one-second timer that checks whether the threads have signaled that they stopped. Stop disposes
 * the timer, signals the shared event, waits for each thread, disposes the items' filters and
 * notifications, clears the cached configuration and raises Stopped. Every early exit
 * in Start goes through Stop, so Stopped is raised whenever watching cannot begin.
 */
using DradaVio.FwdSvc2.CommonRuntime.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace DradaVio.FwdSvc2
{
    public class FwdSvcProcess : Component
    {
        #region Singleton implementation stuff

        /// <summary>
        /// Set by the constructor and read through CurrentProcess; guarded by s_lock, so a second
        /// instance cannot register.
        /// </summary>
        private static volatile FwdSvcProcess s_instance = null;

        private static volatile object s_lock = new object();

        public static FwdSvcProcess CurrentProcess
        {
            get
            {
                FwdSvcProcess result;
                lock (s_lock)
                {
                    result = s_instance;
                }
                return result;
            }
        }

        #endregion Singleton implementation stuff

        private Configuration _config;

        /// <summary>
        /// Manual-reset, so one Set in Stop releases every WatchThread waiting on it, and it stays
        /// signaled until Start resets it.
        /// </summary>
        private readonly ManualResetEvent _stopEvent = new ManualResetEvent(false);

        public FwdSvcProcess()
        {
            lock (s_lock)
            {
                if (s_instance != null)
                {
                    throw new NotImplementedException(
                        "Concurrent FwdSvcProcess instances are not supported.");
                }

                s_instance = this;
            }

            InitializeComponent();
        }
        #region Container constructor

        public FwdSvcProcess(IContainer container)
            : this()
        {
            container.Add(this);
        }

        #endregion Container constructor

        #region Public API

        #region Event: Stopped

        public event EventHandler Stopped;

        #endregion Event: Stopped

        public void Start()
        {
            // Configuration must be loaded before Start; without it Start goes straight to Stop,
            // which finds no threads but still raises Stopped.
            if (FwdSvcConfig.CurrentConfig == null)
            {
                Logger.Error("Configuration must be read prior to watch is started. Quitting.");

                Stop();

                return;
            }

            _config = FwdSvcConfig.CurrentConfig.GetCurrent();

            if (_config.Items.Count == 0)
            {
                Logger.Error("No folders to be watched are configured. Quitting.");

                Stop();

                return;
            }

            // Cleared before any thread is created, so a signal left by an earlier Stop does not
            // make the new threads exit at once.
            _stopEvent.Reset();

            _threads = new List<WatchThread>();

            for (int i = 0; i < _config.Items.Count; i++)
            {
                Config.WatchedItem item = _config.Items[i];

                // Invalid items are only logged: with three items where #1 is invalid, threads are
                // made for #0 and #2.
                if (item.IsValid)
                {
                    Logger.Warn("Watch thread for item #{0} (zero-based) is started,", i);

                    _threads.Add(item.Mode == Config.Xml.watchMode.NoEvent ? new WatchNoChangesThread(item, _stopEvent) : new WatchThread(item, _stopEvent));
                }
                else
                {
                    Logger.Warn("Item #{0} (zero-based) is invalid!", i);
                }
            }

            if (_threads.Count > 0)
            {
                // First check after 1000 ms, then every 1000 ms; the callback never reads its
                // state argument.
                _threadsAliveTimer = new Timer(OnThreadsAliveTimerElapsed, 0, 1000, 1000);

                Logger.Info("Watch started.");
            }
            else
            {
                Logger.Warn("No watch threads were started. Self-requesting stop.");

                Stop();
            }
        }

        /// <summary>
        /// True from a Start that began watching until the next Stop.
        /// </summary>
        public bool IsWatching
        {
            get { return _threads != null && _threads.Count > 0; }
        }

        public void Stop()
        {
            Logger.Info("Stop watch request received.");

            // Taken from the field, so an alive-timer callback running now neither disposes it
            // again nor stops a second time.
            Timer aliveTimer = Interlocked.Exchange(ref _threadsAliveTimer, null);
            if (aliveTimer != null)
            {
                aliveTimer.Dispose();

                Logger.Info("'Threads are alive' timer stopped.");
            }

            // _threads is null before the first Start and after a finished Stop, so a repeated
            // Stop skips the waiting but still raises Stopped.
            if (_threads != null && _threads.Count > 0)
            {
                _stopEvent.Set();

                Logger.Info("Watch threads signal is set.");

                foreach (WatchThread thread in _threads)
                {
                    // Waits run one after another for up to 10 seconds each, so three unresponsive
                    // threads hold Stop for about 30 seconds; a timeout is only logged.
                    if (!thread.StoppedEvent.WaitOne(10000, true))
                    {
                        Logger.Error("Watch thread for '{0}' can't be stopped timely.", thread.WatchedItem.Label);
                    }
                }

                _threads = null;

                // Filters and notifications holding timers end with the watch; the next Start
                // reads the configuration anew.
                foreach (Config.WatchedItem item in _config.Items)
                {
                    if (item.Filters != null)
                        item.Filters.ForEach(filter => { IDisposable d = filter as IDisposable; if (d != null) d.Dispose(); });
                    item.Notifications.ForEach(notification => { IDisposable d = notification as IDisposable; if (d != null) d.Dispose(); });
                }
                FwdSvcConfig.Reset();

                Logger.Info("Watch threads are stopped.");

                Logger.Info("Watch stopped.");
            }
            else
            {
                Logger.Warn("No watch threads running were found. Nothing was stopped.");
            }

            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate to invoke.
            EventHandler ePtr = Stopped;

            if (ePtr != null)
            {
                ePtr(this, EventArgs.Empty);
            }
        }

        #endregion Public API

        #region Watch threads aliveness control

        private List<WatchThread> _threads;

        private Timer _threadsAliveTimer;

        private void OnThreadsAliveTimerElapsed(Object state)
        {
            // Read once: Stop on another thread may null the field meanwhile.
            List<WatchThread> threads = _threads;
            if (threads != null)
            {
                // Turns true at the first thread whose StoppedEvent is not yet signaled; null
                // threads or null events are passed over.
                bool allThreadsExited = false;

                foreach (WatchThread thread in threads)
                {
                    if (thread != null && thread.StoppedEvent != null &&
                            !thread.StoppedEvent.WaitOne(0, false))
                    {
                        allThreadsExited = true;

                        break;
                    }
                }

                // The flag is still false only when every listed thread has signaled; the timer is
                // taken from the field before Stop, so only the caller that gets it disposes it and
                // stops.
                Timer aliveTimer;
                if (!allThreadsExited && (aliveTimer = Interlocked.Exchange(ref _threadsAliveTimer, null)) != null)
                {
                    Logger.Info("Stopping because of all threads are dead.");

                    aliveTimer.Dispose();

                    Stop();
                }
            }
        }

        #endregion Watch threads aliveness control


        #region Properties

        #region Designer's part part
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion Designer's part part
        #endregion Properties
    }
}
