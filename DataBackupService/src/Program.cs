using System.ServiceProcess;

namespace DataBackupService
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        static void Main()
        {
            // The process hosts one service, registered under the name DataBackupService.
            ServiceBase[] ServicesToRun = new ServiceBase[] 
            { 
                new ServiceJava() 
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
