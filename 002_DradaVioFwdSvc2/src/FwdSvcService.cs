/*
 * Runs a worker process as a Windows service, starting it on start or continue and stopping it on
 * stop or pause. The service subscribes to the worker's Stopped event only while the worker should
 * be running. A worker that ends on its own therefore stops the whole service, while stops the
 * service asks for itself do not call back into Stop.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using DradaVio.FwdSvc2.CommonRuntime.Log;

namespace DradaVio.FwdSvc2
{
    public class FwdSvcService : ServiceBase
    {
        private IContainer components;
        private FwdSvcProcess process;

        public FwdSvcService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            process.Stopped += OnProcessStopped;
            process.Start();
        }

        protected override void OnStop()
        {
            // Unsubscribing before stopping means a Stopped event raised by the worker's Stop does
            // not trigger a second service Stop.
            process.Stopped -= OnProcessStopped;
            process.Stop();
        }

        /// <summary>
        /// Pausing fully stops the worker and drops the subscription, so the service stays paused
        /// rather than stopping.
        /// </summary>
        protected override void OnPause()
        {
            process.Stopped -= OnProcessStopped;
            process.Stop();
        }

        protected override void OnContinue()
        {
            process.Stopped += OnProcessStopped;
            process.Start();
        }

        /// <summary>
        /// ServiceBase.Stop runs OnStop, which unsubscribes and then stops the worker.
        /// </summary>
        private void OnProcessStopped(object sender, EventArgs e)
        {
            Logger.Warn("Service is being self-stopped.");
            Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            process = new FwdSvcProcess(components);
            AutoLog = false;
            CanPauseAndContinue = true;
            ServiceName = "Folder Watchdog Service 2";
        }
    }
}
