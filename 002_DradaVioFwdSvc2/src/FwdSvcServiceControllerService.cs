/*
 * Controller service whose start and stop only log a message; on start it also gives the
 * FwdSvcConfig component this service's EventLog, which nothing else assigns before
 * OnStart runs.
 */
using System.Diagnostics;
using System.ServiceProcess;

using DradaVio.FwdSvc2.CommonRuntime.Log;

namespace DradaVio.FwdSvc2
{
    //
    // For data elements, please, look into FwdSvcServiceControllerService.Properties.cs
    //
    
    internal partial class FwdSvcServiceControllerService : ServiceBase
    {
        public FwdSvcServiceControllerService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            Logger.Info("Controller service started.");

            fwdSvcConfig.EventLog = EventLog;
        }

        protected override void OnStop()
        {
            Logger.Info("Controller service stopped.");
        }
    }
}
