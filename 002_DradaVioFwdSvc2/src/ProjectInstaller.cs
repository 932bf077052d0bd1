/*
 * Registers two services that share one process running as LocalSystem: the watchdog and its
 * controller. Both start automatically, and the watchdog depends on the controller, so Windows
 * starts the controller first.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace DradaVio.FwdSvc2
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller serviceInstaller2;
        private System.ServiceProcess.ServiceInstaller controllerServiceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Username and Password stay null because the LocalSystem account needs no credentials.
        /// </summary>
        private void InitializeComponent()
        {
            this.controllerServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller2 = new System.ServiceProcess.ServiceInstaller();
            // 
            // controllerServiceInstaller
            // 
            this.controllerServiceInstaller.ServiceName = "Folder Watchdog Service 2 Controller";
            this.controllerServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.controllerServiceInstaller,
            this.serviceInstaller2});
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller2
            // 
            this.serviceInstaller2.ServiceName = "Folder Watchdog Service 2";
            this.serviceInstaller2.ServicesDependedOn = new string[] {
            "Folder Watchdog Service 2 Controller"};
            this.serviceInstaller2.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller});

        }
    }
}
