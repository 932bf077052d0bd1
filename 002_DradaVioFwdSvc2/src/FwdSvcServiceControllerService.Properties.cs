/*
 * Holds the controller service's designer-built parts: a ServiceController aimed at the service
 * named "Folder Watchdog Service 2" and a FwdSvcConfig created on the shared components container.
 * AutoLog is off, so ServiceBase writes no automatic start or stop entries and the Logger calls
 * are the only record.
 */
using System.ComponentModel;
using System.ServiceProcess;

using DradaVio.FwdSvc2.CommonRuntime.Log;

namespace DradaVio.FwdSvc2
{
    partial class FwdSvcServiceControllerService
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.ServiceProcess.ServiceController serviceController;

        /// <summary>
        /// Created in InitializeComponent; OnStart later hands it this service's event log.
        /// </summary>
        private FwdSvcConfig fwdSvcConfig;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // The name is given to the constructor: Mono cannot set it afterwards.
            this.serviceController = new System.ServiceProcess.ServiceController("Folder Watchdog Service 2");
            this.fwdSvcConfig = new FwdSvcConfig(this.components);

            // 
            // 'FwdSvcServiceControllerService'
            // 
            this.AutoLog = false;
            this.ServiceName = "Folder Watchdog Service 2 Controller";
        }
        #endregion Component Designer generated code
    }
}
