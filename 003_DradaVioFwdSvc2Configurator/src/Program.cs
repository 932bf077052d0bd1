/*
 * Starts the configurator: it sets up .NET Remoting from the executable's own configuration file
 * and then runs MainForm on an STA thread with visual styles.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Security;
using DradaVio.FwdSvc2.Configurator.Config;
using System.ComponentModel;
using DradaVio.FwdSvc2.Configurator.Generic;
using System.Xml.Schema;

namespace DradaVio.FwdSvc2.Configurator
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Remoting is configured before the form starts; false turns off the security check on
            // the channels it sets up.
            RemotingConfiguration.Configure(Program.AppConfigPath, false);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        static Program()
        {
            // The static constructor resolves the path of the executable's configuration file
            // before Main reads it.
            AppConfigPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
        }

        public static readonly string AppConfigPath;
    }
}
