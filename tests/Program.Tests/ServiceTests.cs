using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using DataBackupService;
using Xunit;

namespace Program.Tests
{
    // The service runs under mono-service, which allows one instance at a time per lock file,
    // so these tests run one after another (one class, one collection).
    public class ServiceTests
    {
        private const string LockFile = "/tmp/DataBackupService.exe.lock";
        private static readonly string ServiceExe = typeof(ServiceJava).Assembly.Location;

        private static string NewLogDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "eventlog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static string Log(string dir)
        {
            string logDir = Path.Combine(dir, "DataBackupLog");
            return Directory.Exists(logDir)
                ? string.Join("\n", Directory.GetFiles(logDir).Select(File.ReadAllText)) : "";
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 150 && !condition(); i++)
            {
                Thread.Sleep(200);
            }
            return condition();
        }

        private static string StartService(int javaSeconds, string serviceExe = null)
        {
            Assert.True(WaitFor(() => !File.Exists(LockFile)), "another service instance runs");
            string logDir = NewLogDir();
            var startInfo = new ProcessStartInfo("mono-service", "\"" + (serviceExe ?? ServiceExe) + "\"") { UseShellExecute = false };
            startInfo.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + logDir;
            startInfo.EnvironmentVariables["JAVA_STUB_SECONDS"] = javaSeconds.ToString();
            Process.Start(startInfo).WaitForExit();
            Assert.True(WaitFor(() => Log(logDir).Contains("ServiceJava.OnStart: Exiting")), Log(logDir));
            return logDir;
        }

        // A stop of a running service comes once its executor runs: its first line is in the log.
        private static void StopService(string logDir)
        {
            Assert.True(WaitFor(() => Log(logDir).Contains("java.exe -noverify")), Log(logDir));
            Process.Start("kill", "-TERM " + File.ReadAllText(LockFile).Trim()).WaitForExit();
            Assert.True(WaitFor(() => !File.Exists(LockFile)));
        }

        [Fact]
        public void StartRelaysTheExecutorsArgumentsAndBothStreamsToTheEventLog()
        {
            string logDir = StartService(0);
            Assert.True(WaitFor(() => Log(logDir).Contains("executor: error stream")), Log(logDir));
            string log = Log(logDir);
            Assert.Contains("-classpath .\\jre\\jre1.8.0_101\\*;.\\lib\\*", log);
            Assert.Contains("-Djava.library.path=", log);
            Assert.Contains("com.igeekinc.indelible.client.executor.Executor", log);
            Assert.Contains("Source: DataBackupSource", log);
            Assert.True(WaitFor(() => !File.Exists(LockFile)));
        }

        [Fact]
        public void WatchdogStopsTheServiceOnceTheExecutorHasExited()
        {
            string logDir = StartService(1);
            string pid = File.ReadAllText(LockFile).Trim();
            Assert.True(WaitFor(() => !Directory.Exists("/proc/" + pid)), "the service did not stop itself");
            Assert.Matches(@"\d+ is active: False", Log(logDir));
            Assert.Contains("ServiceJava.OnStop: Is not Running", Log(logDir));
        }

        [Fact]
        public void AnExecutorThatCannotStartIsLoggedAndTheServiceStopsItself()
        {
            // A copy of the service with no jre folder beside it.
            string dir = NewLogDir();
            string serviceExe = Path.Combine(dir, "DataBackupService.exe");
            File.Copy(ServiceExe, serviceExe);
            File.Copy(Path.Combine(Path.GetDirectoryName(ServiceExe), "libadvapi32.so"), Path.Combine(dir, "libadvapi32.so"));
            string logDir = StartService(0, serviceExe);
            Assert.True(WaitFor(() => !File.Exists(LockFile)), "the service did not stop itself");
            Assert.Contains("Executer Error:", Log(logDir));
            Assert.Contains("DataBackupServace is active: false", Log(logDir));
        }

        [Fact]
        public void StopWhileTheExecutorRunsKillsIt()
        {
            string logDir = StartService(60);
            StopService(logDir);
            string log = Log(logDir);
            Assert.Contains("ServiceJava.OnStop: Is Running", log);
            Assert.Contains("ServiceJava.OnStop: Exiting", log);
            string executorId = Regex.Match(log, @"(\d+) is active: True").Groups[1].Value;
            Assert.NotEqual("", executorId);
            Assert.True(WaitFor(() => !Directory.Exists("/proc/" + executorId)));
        }

        // OnStart and OnStop report the service's state through NativeCode.SetStatus.
        [Fact]
        public void TheStatusSetterPassesAStateTheServiceManagerAccepts()
        {
            Type nativeCode = typeof(ServiceJava).GetNestedType("NativeCode", BindingFlags.NonPublic);
            Type statusType = nativeCode.GetNestedType("ServiceStatus");
            object status = Activator.CreateInstance(statusType);
            statusType.GetField("dwCurrentState").SetValue(status, Enum.Parse(nativeCode.GetNestedType("ServiceState"), "SERVICE_RUNNING"));
            Assert.True((bool)nativeCode.GetMethod("SetStatus").Invoke(null, new object[] { IntPtr.Zero, status }));
        }

        [Fact]
        public void InstallerHoldsTheSettingsAndStartsTheServiceAfterInstalling()
        {
            var installer = new ProjectInstaller();
            var process = installer.Installers.OfType<ServiceProcessInstaller>().Single();
            var service = installer.Installers.OfType<ServiceInstaller>().Single();
            Assert.Equal(ServiceAccount.LocalSystem, process.Account);
            Assert.Equal("DataBackupService", service.ServiceName);
            Assert.Equal("Data-Backup 4 Service", service.DisplayName);
            Assert.Equal("Data-Backup 4 Executer Service", service.Description);
            Assert.Equal(new[] { "Tcpip", "Dhcp", "Dnscache" }, service.ServicesDependedOn);
            Assert.Equal(ServiceStartMode.Automatic, service.StartType);
            Assert.True(service.DelayedAutoStart);

            Assert.True(WaitFor(() => !File.Exists(LockFile)), "another service instance runs");
            string logDir = NewLogDir();
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + logDir);
            Environment.SetEnvironmentVariable("JAVA_STUB_SECONDS", "60");
            typeof(Installer).GetMethod("OnAfterInstall", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(installer, new object[] { new Hashtable() });
            Assert.True(WaitFor(() => File.Exists(LockFile)));
            Assert.True(WaitFor(() => Log(logDir).Contains("ServiceJava.OnStart: Exiting")), Log(logDir));
            StopService(logDir);
        }
    }
}
