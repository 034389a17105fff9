using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;

namespace DataBackupService
{
    public partial class ServiceJava : ServiceBase
    {
        private const string ExecutorFile = "\\jre\\jre1.8.0_101\\bin\\java.exe";
        private const string WorkingDir = @"C:\PROGRA~1\DATABA~1";
        private const int PollingTimeoutSeconds = 2;
        private const string ExecutorArgs = @"-noverify -Djava.library.path=.\lib -Dcom.igeekinc.indelible.client.guiAppPath=""{0}"" -Djava.rmi.server.hostname=127.0.0.1 -Dfile.encoding=Cp1252 -classpath "".\jre\jre1.8.0_101\*;.\lib\*"" com.igeekinc.indelible.client.executor.Executor";

        /// <summary>
        /// Starts true so no timer tick can act before OnStart has finished.
        /// </summary>
        private bool _ScManagerBusy = true;

        private bool ScManagerBusy
        {
            get { return _ScManagerBusy; }
            set
            {
                lock (_flagLock)
                {
                    _ScManagerBusy = value;
                }
            }
        }

        private bool _IsRunning;

        private bool IsRunning
        {
            get { return _IsRunning; }
            set
            {
                lock (_flagLock)
                {
                    _IsRunning = value;
                }
            }
        }

        private bool _IsStarted;

        private bool IsStarted
        {
            get { return _IsStarted; }
            set
            {
                lock (_flagLock)
                {
                    _IsStarted = value;
                }
            }
        }

        public ServiceJava()
        {
            InitializeComponent();
            // The source is registered once, under the log DataBackupLog. Later starts find it and
            // skip creation.
            if (!System.Diagnostics.EventLog.SourceExists("DataBackupSource"))
            {
                System.Diagnostics.EventLog.CreateEventSource("DataBackupSource", "DataBackupLog");
            }
            eventLogs.Source = "DataBackupSource";
        }

        public Process javaProcess
        {
            get; set;
        }

        private void run(EventLog eLogs)
        {
            // Paths come from the assembly's folder, not the current directory, because the
            // classpath and library path in the arguments are relative to it.
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var processStartInfo = new ProcessStartInfo
            {
                FileName = dir + ExecutorFile,
                Arguments = String.Format(ExecutorArgs, dir),
                WorkingDirectory = dir,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                LoadUserProfile = true
            };
            try
            {
                // Set before Process.Start so the watchdog sees the executor as started and
                // running from here on. Both the success path and the failure path clear IsRunning,
                // which lets the watchdog stop the service.
                IsStarted = true;
                IsRunning = true;
                javaProcess = Process.Start(processStartInfo);
                // A null result means no new process was started. Throwing sends it to the catch,
                // which logs it.
                if (javaProcess == null)
                {
                    throw new InvalidOperationException(processStartInfo.ToString());
                }
                javaProcess.Refresh();
                javaProcess.OutputDataReceived += JavaProcess_OutputDataReceived;
                javaProcess.ErrorDataReceived += JavaProcess_ErrorDataReceived;
                javaProcess.BeginErrorReadLine();
                javaProcess.BeginOutputReadLine();
                javaProcess.WaitForExit();
                IsRunning = false;
            }
            catch (Exception e)
            {
                string msg = "Executer Error:\n";
                msg += e.Message + "\n";
                msg += e.StackTrace + "\n";
                eventLogs.WriteEntry(msg);
            }
            IsRunning = false;
        }

        /// <summary>
        /// Static, so all instances share it. Only the flag setters take it.
        /// </summary>
        private static object _flagLock = new object();

        private void JavaProcess_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Null Data marks the end of that stream and is not logged.
            if (e.Data == null)
            {
                return;
            }
            eventLogs.WriteEntry(e.Data);
        }

        private void JavaProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }
            eventLogs.WriteEntry(e.Data);
        }

        /// <summary>
        /// Class to pass arguments
        /// </summary>
        private class OperationsArgs
        {

            public ServiceJava Owner { get; set; }

            public EventLog EventLogs { get; set; }

            public OperationsArgs(ServiceJava owner, EventLog eventLogs)
            {
                Owner = owner;
                EventLogs = eventLogs;
            }
        }

        private static void JavaOperation(object args)
        {
            OperationsArgs operationArgs = (OperationsArgs)args;
            operationArgs.Owner.run(operationArgs.EventLogs);
        }

        private System.Threading.Timer _timer;

        private static bool IsInWatchDog = false;

        /// <summary>
        /// Watchdog run by the timer every 2000 ms. Once Java has exited and OnStart has returned,
        /// it logs the final process state once and asks the service manager to stop this service.
        /// </summary>
        private void WatchDog(object unused)
        {
            // Skip while the executor has not started, is still running, or OnStart is in
            // progress. IsInWatchDog makes the stop request happen at most once per start.
            if (!IsStarted || IsRunning || ScManagerBusy || IsInWatchDog)
            {
                return;
            }
            IsInWatchDog = true;
            if (javaProcess != null)
            {
                javaProcess.Refresh();
                eventLogs.WriteEntry($"{javaProcess.Id} is active: {!javaProcess.HasExited}");
            }
            else
            {
                eventLogs.WriteEntry($"DataBackupServace is active: false");
            }
            ServiceController sc = new ServiceController("DataBackupService", System.Environment.MachineName);
            // Stop throws when the service is not running, so it is only requested from the
            // Running state.
            if (sc.Status == ServiceControllerStatus.Running)
            {
                sc.Stop();
            }
            sc.Dispose();
        }

        protected override void OnStart(string[] args)
        {
            ScManagerBusy = true;
            eventLogs.WriteEntry("ServiceJava.OnStart: Entering");
            IsInWatchDog = false;
            // The first tick fires at once. ScManagerBusy, still true here, keeps the watchdog
            // idle until OnStart ends.
            _timer = new System.Threading.Timer(WatchDog, null, 0, PollingTimeoutSeconds * 1000);
            var serviceStatus = new NativeCode.ServiceStatus
            {
                dwCurrentState = NativeCode.ServiceState.SERVICE_START_PENDING,
                dwWaitHint = 100000
            };
            NativeCode.SetStatus(ServiceHandle, ref serviceStatus);
            // run blocks in WaitForExit, so it gets its own thread and OnStart can return.
            System.Threading.Thread thr = new System.Threading.Thread(JavaOperation);
            thr.Start(new OperationsArgs(this, eventLogs));
            serviceStatus.dwCurrentState = NativeCode.ServiceState.SERVICE_RUNNING;
            NativeCode.SetStatus(ServiceHandle, ref serviceStatus);
            eventLogs.WriteEntry("ServiceJava.OnStart: Exiting");
            ScManagerBusy = false;
        }

        private class NativeCode
        {
            public enum ServiceState
            {
                SERVICE_STOPPED = 0x00000001,
                SERVICE_START_PENDING = 0x00000002,
                SERVICE_STOP_PENDING = 0x00000003,
                SERVICE_RUNNING = 0x00000004,
                SERVICE_CONTINUE_PENDING = 0x00000005,
                SERVICE_PAUSE_PENDING = 0x00000006,
                SERVICE_PAUSED = 0x00000007,
            }

            public struct ServiceStatus
            {
                public int dwServiceType;
                public ServiceState dwCurrentState;
                public int dwControlsAccepted;
                public int dwWin32ExitCode;
                public int dwServiceSpecificExitCode;
                public int dwCheckPoint;
                public int dwWaitHint;
            };

            [System.Runtime.InteropServices.DllImport("advapi32.dll", SetLastError = true)]
            private static extern bool SetServiceStatus(IntPtr handle, ref ServiceStatus serviceStatus);

            public static bool SetStatus(IntPtr handle, ref ServiceStatus serviceStatus)
            {
                return SetServiceStatus(handle, ref serviceStatus);
            }
        }

        protected override void OnStop()
        {
            eventLogs.WriteEntry("ServiceJava.OnStop: Entering");
            var serviceStatus = new NativeCode.ServiceStatus
            {
                dwCurrentState = NativeCode.ServiceState.SERVICE_STOP_PENDING,
                dwWaitHint = 100000
            };
            NativeCode.SetStatus(ServiceHandle, ref serviceStatus);
            // A stop that arrives while Java is still running kills the child process so it does
            // not outlive the service. IsRunning is set just before the process is started, so the
            // process may not be there yet.
            if (IsRunning && javaProcess != null)
            {
                eventLogs.WriteEntry("ServiceJava.OnStop: Is Running");
                javaProcess.Refresh();
                eventLogs.WriteEntry($"{javaProcess.Id} is active: {!javaProcess.HasExited}");
                javaProcess.Kill();
                javaProcess.Refresh();
                eventLogs.WriteEntry($"{javaProcess.Id} is active: {!javaProcess.HasExited}");
            }
            else
            {
                eventLogs.WriteEntry("ServiceJava.OnStop: Is not Running");
            }
            serviceStatus.dwCurrentState = NativeCode.ServiceState.SERVICE_STOPPED;
            NativeCode.SetStatus(ServiceHandle, ref serviceStatus);
            eventLogs.WriteEntry("ServiceJava.OnStop: Exiting");
        }
    }
}
