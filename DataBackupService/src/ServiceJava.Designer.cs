using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;

namespace DataBackupService
{
    partial class ServiceJava
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private IContainer components = null;
        private EventLog eventLogs;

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
            this.eventLogs = new System.Diagnostics.EventLog();
            ((System.ComponentModel.ISupportInitialize)(this.eventLogs)).BeginInit();
            // 
            // ServiceJava
            // 
            this.AutoLog = false;
            this.CanShutdown = true;
            this.ServiceName = "DataBackupService";
            ((System.ComponentModel.ISupportInitialize)(this.eventLogs)).EndInit();

        }

        #endregion

    }
}
