namespace DradaVio.FwdSvc2 {
    using System;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.Remoting;
    using System.ServiceProcess;
    using System.Security.Principal;

    using CommonRuntime.Log;

    /// <summary>
    /// Entry point: parses one optional switch, configures remoting from the exe config file, then
    /// runs either in console mode or as Windows services.
    /// </summary>
    static class Program {
        internal static readonly string AppConfigPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
        internal static bool ConsoleMode;
        static int s_retCode;

        private static int Main(string[] args) {
            AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;

            // Only a single argument is recognised; any other count or unknown switch falls
            // through to service mode.
            if(args.Length==1) {
                switch(args[0]) {
                    case "-console": // just create FwdSvcProcess instance and start it
                        ConsoleMode=true;
                        Logger.ConsoleOutputEnabled = ConsoleMode;
                        break;
                    case "-start": // start service and exit
                        // "-start" and "-stop" return before remoting is configured, so they only
                        // drive the installed service and exit with 0 on success, 1 otherwise.
                        return SC(true);
                    case "-stop": // stop service and exit
                        return SC(false);
                }
            }

            Logger.Info("Running under {0}", WindowsIdentity.GetCurrent().Name);
            // Remoting must be configured before any service starts so the registered well-known
            // types exist when clients connect.
            RemotingConfiguration.Configure(AppConfigPath, false);
            Logger.Info("Remoting configured.");
            // The notifications ask the controller in-process for path checks and metadata.
            CommonRuntime.ServiceController.Instance = new Controller();

            foreach(WellKnownServiceTypeEntry wktse in RemotingConfiguration.GetRegisteredWellKnownServiceTypes()) {
                Logger.Info("Remotable: {0} {1} {2}", wktse.Mode, wktse.ObjectUri, wktse.ObjectType);
            }

            if(ConsoleMode) {
                Logger.Info("Starting in console mode.");
                // This config is read into a local and not handed to FwdSvcProcess here.
                FwdSvcConfig config = new FwdSvcConfig();
                config.GetCurrent();
                config.EventLog = Logger.s_EventLog;
                FwdSvcProcess fwdSvc = new FwdSvcProcess();
                fwdSvc.Start();
                Console.WriteLine("Press enter to stop.");
                Console.ReadLine();
                fwdSvc.Stop();
            } else {
                ServiceBase[] ServicesToRun;
                ServicesToRun=new ServiceBase[] {
                    new FwdSvcServiceControllerService(),
                    new FwdSvcService()
                    };
                ServiceBase.Run(ServicesToRun);
            }
            // 0: a fault ends the process in the unhandled-exception handler with 1.
            return s_retCode;
        }

        /// <summary>Start/stop service.</summary>
        static int SC(bool start) {
            // The service instance is created only to read its ServiceName for the controller.
            using(ServiceBase sb = new FwdSvcServiceControllerService()) {
                using(ServiceController sc = new ServiceController(sb.ServiceName,".")) {
                    if(start) {
                        sc.Start();
                        // After the 15-second wait the status is checked again, so a slow start
                        // yields exit code 1.
                        Wait(sc,ServiceControllerStatus.Running);
                        return sc.Status==ServiceControllerStatus.Running ? 0 : 1;
                    } else {
                        sc.Stop();
                        Wait(sc,ServiceControllerStatus.Stopped);
                        return sc.Status==ServiceControllerStatus.Stopped ? 0 : 1;
                    }
                }
            }
        }

        /// <summary>Waits up to 15 seconds; a timeout is left to the status check.</summary>
        static void Wait(ServiceController sc,ServiceControllerStatus status) {
            try {
                sc.WaitForStatus(status,new TimeSpan(0,0,0,15));
            } catch(System.ServiceProcess.TimeoutException) {
            }
        }

        /// <summary>
        /// Logs the fault, then ends the process outright so a broken service does not linger.
        /// </summary>
        private static void OnDomainUnhandledException(object sender,UnhandledExceptionEventArgs e) {
            Exception ex = (Exception)e.ExceptionObject;
            Logger.Error(ex,"Application has encountered an unhandled exception!");
            // Unsubscribes first so a failure during logging or exit is not reported again.
            AppDomain.CurrentDomain.UnhandledException -= OnDomainUnhandledException;
            s_retCode = 1;
            // Ends the process at once with s_retCode as its exit code.
            Environment.Exit(s_retCode);
        }
    }
}
