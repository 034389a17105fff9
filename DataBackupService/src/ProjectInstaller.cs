using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace DataBackupService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts the service right after installation, so it runs without waiting for delayed
        /// auto-start.
        /// </summary>
        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            ServiceController sc = new ServiceController("DataBackupService", Environment.MachineName);
            sc.Start();
            sc.Dispose();
        }
    }
}
