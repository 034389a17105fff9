// Stand-in for the Windows service manager behind System.ServiceProcess.ServiceController,
// which Mono leaves unimplemented on Linux. Compiled into DataBackupService only where the OS
// is not Windows. It works through mono-service, which hosts the service here: the lock file
// /tmp/<assembly file name>.lock holds the id of the process that runs it.
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;

namespace DataBackupService
{
    public class ServiceController
    {
        private readonly string assemblyPath = typeof(ServiceController).Assembly.Location;

        public ServiceController(string name, string machineName)
        {
        }

        private string LockFile
        {
            get { return "/tmp/" + Path.GetFileName(assemblyPath) + ".lock"; }
        }

        private string ProcessId
        {
            get { return File.Exists(LockFile) ? File.ReadAllText(LockFile).Trim() : ""; }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                string id = ProcessId;
                return id.Length > 0 && Directory.Exists("/proc/" + id)
                    ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        public void Stop()
        {
            Process.Start("kill", "-TERM " + ProcessId).WaitForExit();
        }

        public void Start()
        {
            Process.Start("mono-service", "\"" + assemblyPath + "\"").WaitForExit();
        }

        // Holds no service manager handle here, so there is nothing to release.
        public void Dispose()
        {
        }
    }
}
