using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using WinNative;
using Xunit;

namespace Program.Tests
{
    // Each test calls WinNative as the Java side does: a Java_... entry point through the JVM
    // stand-in, or for watchers, processes and volumes the public calls its native glue makes.
    public unsafe class WinNativeTests
    {
        private static readonly JNIEnv_* Env = Jvm.Env;

        private static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "winnative-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 50 && !condition(); i++)
            {
                Thread.Sleep(200);
            }
            return condition();
        }

        private static sbyte* Ansi(string text)
        {
            return (sbyte*)Marshal.StringToHGlobalAnsi(text);
        }

        private static uint LastError()
        {
            return (uint)Module1.Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_GetLastError(Env, null);
        }

        private static byte IsCurrentUserAdmin()
        {
            return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_IsCurrentUserAdmin(Env, null);
        }

        private static byte ImpersonateUser(string user)
        {
            return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateUser(Env, null, Jvm.NewString(user), Jvm.NewString("password"));
        }

        private static byte RevertToSelf()
        {
            return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RevertToSelf(Env, null);
        }

        // Tests and CI run as root, which holds the administrator SID; nobody does not, and its
        // interactive logon's interactive SID gives no administrator rights.
        [Fact]
        public void ImpersonatingAKnownUserChangesWhoIsCheckedUntilReverted()
        {
            Assert.Equal(1, IsCurrentUserAdmin());
            Assert.Equal(1, ImpersonateUser("nobody"));
            Assert.Equal(0, IsCurrentUserAdmin());
            Assert.Equal(1, RevertToSelf());
            Assert.Equal(1, IsCurrentUserAdmin());
        }

        [Fact]
        public void ImpersonatingAnUnknownUserFailsWithTheLogonError()
        {
            Assert.Equal(0, ImpersonateUser("no-such-user"));
            Assert.Equal(1326u, LastError());
        }

        [Fact]
        public void ImpersonatingTheCurrentUserKeepsItsRights()
        {
            Assert.Equal(1, Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateCurrentUser(Env, null));
            Assert.Equal(1, IsCurrentUserAdmin());
            Assert.Equal(1, RevertToSelf());
        }

        [Fact]
        public void RestartAndShutdownRunTheShutdownCommandWithTheirArguments()
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(stubs, "stubs", "Shutdown")))
            {
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }
            string record = Path.Combine(NewDir(), "shutdown.log");
            Environment.SetEnvironmentVariable("PATH", Path.Combine(stubs, "stubs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("SHUTDOWN_RECORD", record);

            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RestartSystem(Env, null);
            Assert.True(WaitFor(() => File.Exists(record)));
            Assert.Equal("-r -t 10 -d up:125:1\n", File.ReadAllText(record));
            Module1.Java_com_lorreza_util_windows_WindowsProcess_ShutdownSystem(Env, null);
            Assert.True(WaitFor(() => File.ReadAllText(record).Contains("-s -t 10 -d up:125:1\n")));
        }

        [Fact]
        public void UserFactsAreTheHomeFolderAndAnIdleTimeWithinTheUptime()
        {
            string home = Jvm.ToDotNet(Module1.Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetCurrentUserHome(Env, null));
            Assert.Equal(Environment.GetEnvironmentVariable("HOME"), home);
            long idle = Module1.Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetSystemIdleTime(Env, null);
            Assert.InRange(idle, 0L, (long)(uint)Environment.TickCount);
        }

        [Fact]
        public void TestGetTimeGivesTheWindowsFileTimeOfThatMomentInUtc()
        {
            Assert.Equal(132223104000000000L, Module1.Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_TestGetTime(Env, null, 2020, 1, 1, 0, 0, 0));
            Assert.Equal(0L, Module1.Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_TestGetTime(Env, null, 1601, 1, 1, 0, 0, 0));
        }

        [Fact]
        public void ClosingAVolumeThatHoldsNoHandleLeavesTheInvalidHandleError()
        {
            new VolumeController().CloseVolume();
            Assert.Equal(6u, LastError());
        }

        [Fact]
        public void BiosBootIsTrueForAnMbrDiskAndFalseForGptOrNoDisk()
        {
            string disks = NewDir();
            Environment.SetEnvironmentVariable("WINNATIVE_DISK_DIR", disks);
            byte[] mbr = new byte[1024];
            mbr[510] = 0x55;
            mbr[511] = 0xAA;
            File.WriteAllBytes(Path.Combine(disks, "PhysicalDrive0"), mbr);
            byte[] gpt = (byte[])mbr.Clone();
            System.Text.Encoding.ASCII.GetBytes("EFI PART").CopyTo(gpt, 512);
            File.WriteAllBytes(Path.Combine(disks, "PhysicalDrive1"), gpt);

            Func<string, byte> isBiosBoot = drive => Module1.Java_com_lorreza_util_windows_nativeifs_WinVolumePropertiesNative_GetIsBiosBoot(Env, null, Jvm.NewString(drive));
            Assert.Equal(1, isBiosBoot("0"));
            Assert.Equal(0, isBiosBoot("1"));
            Assert.Equal(0, isBiosBoot("2"));
        }

        [Fact]
        public void GetAllDrivesHandsTheReadyDrivesToTheBlockThenCompletes()
        {
            var received = new List<string>();
            Moniter.inst().RegisterOnDriveHandler((RegisterMonitorCallBack*)CallBackBlock.Create(received.Add));
            Moniter.inst().RegisterOnCompletionHandler((RegisterMonitorCompletionCallBack*)CallBackBlock.Create(text => received.Add("complete:" + text)));

            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_GetAllDrives(Env, null);
            var drives = DriveInfo.GetDrives().Where(drive => drive.IsReady).Select(drive => drive.RootDirectory.FullName);
            Assert.Equal(drives.Concat(new[] { "complete:" }), received);

            // While no drive comes or goes, the monitor reports nothing.
            received.Clear();
            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStart(Env, null);
            Thread.Sleep(1500);
            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStop(Env, null);
            Assert.Empty(received);
        }

        [Fact]
        public void RunProcessStartsTheProgramWithItsArgumentsAndIsAppRuningFindsIt()
        {
            string dir = NewDir();
            string file = Path.Combine(dir, "out file");
            string sleeper = Path.Combine(dir, "wn-sleeper");
            File.Copy("/bin/sleep", sleeper);
            var process = new ProcessWrapper();
            Assert.Equal(0, process.IsAppRuning(Ansi("wn-sleeper")));
            Assert.Equal(1, process.runProcess(Ansi("/bin/sh"), Ansi("-c \"echo started > '" + file + "'; exec " + sleeper + " 3\"")));
            Assert.True(WaitFor(() => File.Exists(file) && File.ReadAllText(file) == "started\n"));
            Assert.True(WaitFor(() => process.IsAppRuning(Ansi("wn-sleeper")) == 1));
        }

        [Fact]
        public void RunProcessFailsForAMissingProgramWithTheSystemsText()
        {
            var process = new ProcessWrapper();
            Assert.Equal(0, process.runProcess(Ansi("/no/such/program"), null));
            Assert.Equal("The system cannot find the file specified.", process.GetErrorMSG());
            // A null path reads as an empty name, which names no program either.
            Assert.Equal(0, process.runProcess(null, null));
            Assert.Equal("The system cannot find the file specified.", process.GetErrorMSG());
        }
    }

    // The watchers live in one shared manager: each test starts from a new one.
    public unsafe class FileWatcherTests : IDisposable
    {
        private static readonly JNIEnv_* Env = Jvm.Env;

        public FileWatcherTests()
        {
            ResetManager();
        }

        public void Dispose()
        {
            ResetManager();
        }

        private static void ResetManager()
        {
            typeof(FileSystemWatcherManager).GetField("_Inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        private static int AddWatcher()
        {
            return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_AddWatcher(Env, null);
        }

        [Fact]
        public void ACreatedFileInAWatchedFolderReachesTheRegisteredBlock()
        {
            string dir = Path.Combine(Path.GetTempPath(), "watched-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var manager = FileSystemWatcherManager.GetInstance();
            var created = new List<string>();
            Assert.Equal(0, AddWatcher());
            manager.op_Subscript(0).Path = dir;
            manager.op_Subscript(0).Filter = "*";
            manager.RegisterOnCreatedHandler((RegisterCallBack*)CallBackBlock.Create(path => { lock (created) created.Add(path); }));
            Assert.True(manager.setEnableRaisingEvents(0, true));
            Assert.Equal(1, Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetEnableRaisingEvents(Env, null, 0));

            File.WriteAllText(Path.Combine(dir, "new.txt"), "x");
            Func<bool> arrived = () => { lock (created) return created.Contains(Path.Combine(dir, "new.txt")); };
            for (int i = 0; i < 50 && !arrived(); i++)
            {
                Thread.Sleep(200);
            }
            Assert.True(arrived(), string.Join(", ", created));
            manager.setEnableRaisingEvents(0, false);
        }

        [Fact]
        public void NotifyFilterAndSubdirectoriesAreSetAndReadByIndex()
        {
            AddWatcher();
            Assert.Equal(1, AddWatcher());
            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetNotifyFilter(Env, null, 1, (int)(NotifyFilters.FileName | NotifyFilters.Size));
            Assert.Equal((int)(NotifyFilters.FileName | NotifyFilters.Size), Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetNotifyFilter(Env, null, 1));
            Assert.NotEqual((int)(NotifyFilters.FileName | NotifyFilters.Size), Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetNotifyFilter(Env, null, 0));

            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetIncludeSubdirectories(Env, null, 1, 1);
            Assert.Equal(1, Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetIncludeSubdirectories(Env, null, 1));
            // Only the Java boolean 1 counts as true.
            Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetIncludeSubdirectories(Env, null, 1, 2);
            Assert.Equal(0, Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetIncludeSubdirectories(Env, null, 1));
        }

        [Fact]
        public void AnIndexPastTheWatchersOrAWatcherWithoutAPathIsRefused()
        {
            AddWatcher();
            Assert.Throws<ArgumentOutOfRangeException>(() => Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetEnableRaisingEvents(Env, null, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => FileSystemWatcherManager.GetInstance().op_Subscript(1));
            Assert.False(FileSystemWatcherManager.GetInstance().setEnableRaisingEvents(0, true));
            Assert.Equal(0, Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetEnableRaisingEvents(Env, null, 0));
        }

        [Fact]
        public void DisposeWaitsForARunningHandlerThenStopsAndRemovesEveryWatcher()
        {
            string dir = Path.Combine(Path.GetTempPath(), "watched-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AddWatcher();
            var watcher = FileSystemWatcherManager.GetInstance().op_Subscript(0);
            watcher.Path = dir;
            Assert.True(FileSystemWatcherManager.GetInstance().setEnableRaisingEvents(0, true));
            // One block for each event, each freed by the dispose; the one for created files is
            // still running when the dispose begins.
            var running = new ManualResetEventSlim();
            bool finished = false;
            FileSystemWatcherManager.GetInstance().RegisterOnChangeHandler((RegisterCallBack*)CallBackBlock.Create(_ => { }));
            FileSystemWatcherManager.GetInstance().RegisterOnCreatedHandler((RegisterCallBack*)CallBackBlock.Create(_ => { running.Set(); Thread.Sleep(1000); finished = true; }));
            FileSystemWatcherManager.GetInstance().RegisterOnDeletedHandler((RegisterCallBack*)CallBackBlock.Create(_ => { }));
            FileSystemWatcherManager.GetInstance().RegisterOnRenamedHandler((RegisterCallBack*)CallBackBlock.Create(_ => { }));
            File.WriteAllText(Path.Combine(dir, "new.txt"), "x");
            Assert.True(running.Wait(10000));

            FileSystemWatcherManager.GetInstance().Dispose();
            Assert.True(finished);
            Assert.False(watcher.EnableRaisingEvents);
            Assert.Equal(0, FileSystemWatcherManager.GetInstance().Count);
        }
    }
}
