namespace DataBackupService
{
    partial class ProjectInstaller
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.ServiceProcess.ServiceInstaller ExecuterServiceInstaller;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.ExecuterServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            System.ServiceProcess.ServiceProcessInstaller ExecuterProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            // 
            // ExecuterProcessInstaller
            // 
            ExecuterProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            ExecuterProcessInstaller.Password = null;
            ExecuterProcessInstaller.Username = null;
            // 
            // ExecuterServiceInstaller
            //
            ExecuterServiceInstaller.DelayedAutoStart = true;
            ExecuterServiceInstaller.Description = "Data-Backup 4 Executer Service";
            ExecuterServiceInstaller.DisplayName = "Data-Backup 4 Service";
            ExecuterServiceInstaller.ServiceName = "DataBackupService";
            ExecuterServiceInstaller.ServicesDependedOn = new string[] {
            "Tcpip", "Dhcp", "Dnscache"};
            ExecuterServiceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            ExecuterProcessInstaller,
            this.ExecuterServiceInstaller});
            this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.ProjectInstaller_AfterInstall);
        }

        #endregion
    }
}
