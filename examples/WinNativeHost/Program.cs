using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using WinNative;

/// <summary>
/// Plays the Java side for WinNative, and no more: reads calls from standard input, one a line
/// (a Java native method's name and its arguments, or one of the native glue's calls), makes the
/// call as the Java side would, through the JVM stand-in, and prints what comes back. Blocks the
/// glue registers print each text they receive.
/// </summary>
internal static unsafe class Program
{
    private static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries makes runs of spaces count as one, so no single argument can hold
            // a space; runProcess rejoins the words from the third on.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            try
            {
                Console.WriteLine(line + " -> " + Call(words));
            }
            catch (Exception e)
            {
                // A missing word (IndexOutOfRangeException) or a bad number (FormatException,
                // OverflowException) lands here, so one bad line is reported and reading goes on.
                Console.WriteLine(line + " -> " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    private static IntPtr PrintingBlock(string label)
    {
        // Each block prints its label in brackets and the text it is given, indented two spaces,
        // e.g. [created] followed by the path.
        return CallBackBlock.Create(text => Console.WriteLine("  [" + label + "] " + text));
    }

    private static string Call(string[] words)
    {
        // Every Java entry point gets the same JNIEnv from Jvm.Env and null for the Java object or
        // class.
        JNIEnv_* env = Jvm.Env;
        FileSystemWatcherManager watchers = FileSystemWatcherManager.GetInstance();
        // The second word read as a number, or 0 when it is absent or not a number:
        // GetNotifyFilter 3 gives 3, while GetNotifyFilter x and a bare GetNotifyFilter give 0.
        int index = words.Length > 1 && int.TryParse(words[1], out int number) ? number : 0;
        switch (words[0])
        {
            // The Java side's native methods
            case "ImpersonateUser":
                // Needs both a user name word and a password word.
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateUser(env, null, Jvm.NewString(words[1]), Jvm.NewString(words[2])).ToString();
            case "ImpersonateCurrentUser":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateCurrentUser(env, null).ToString();
            case "RevertToSelf":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RevertToSelf(env, null).ToString();
            case "IsCurrentUserAdmin":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_IsCurrentUserAdmin(env, null).ToString();
            case "RestartSystem":
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RestartSystem(env, null);
                return "done";
            case "ShutdownSystem":
                Module1.Java_com_lorreza_util_windows_WindowsProcess_ShutdownSystem(env, null);
                return "done";
            case "GetCurrentUserHome":
                // The Java string that comes back is read into a .NET string for printing.
                return Jvm.ToDotNet(Module1.Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetCurrentUserHome(env, null));
            case "GetSystemIdleTime":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetSystemIdleTime(env, null) + " ms";
            case "AddWatcher":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_AddWatcher(env, null).ToString();
            case "GetNotifyFilter":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetNotifyFilter(env, null, index).ToString();
            case "SetNotifyFilter":
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetNotifyFilter(env, null, index, int.Parse(words[2]));
                return "done";
            case "GetIncludeSubdirectories":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetIncludeSubdirectories(env, null, index).ToString();
            case "SetIncludeSubdirectories":
                // byte.Parse takes 0 to 255; a larger value throws OverflowException, which Main
                // reports.
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetIncludeSubdirectories(env, null, index, byte.Parse(words[2]));
                return "done";
            case "GetEnableRaisingEvents":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetEnableRaisingEvents(env, null, index).ToString();
            case "TestGetTime":
                // Expects six numbers after the name: year, month, day, hour, minute and second;
                // fewer make time[n] throw, extras are ignored, and a non-number throws
                // FormatException.
                int[] time = words.Skip(1).Select(int.Parse).ToArray();
                return Module1.Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_TestGetTime(env, null, time[0], time[1], time[2], time[3], time[4], time[5]).ToString();
            case "GetLastError":
                return Module1.Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_GetLastError(env, null).ToString();
            case "GetIsBiosBoot":
                // The drive number goes over as a Java string, so GetIsBiosBoot 1 asks about
                // PhysicalDrive1.
                return Module1.Java_com_lorreza_util_windows_nativeifs_WinVolumePropertiesNative_GetIsBiosBoot(env, null, Jvm.NewString(words[1])).ToString();
            case "GetAllDrives":
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_GetAllDrives(env, null);
                return "done";
            case "MoniterStart":
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStart(env, null);
                return "done";
            case "MoniterStop":
                Module1.Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStop(env, null);
                return "done";
            // The native glue's calls
            case "Path":
                // op_Subscript(index) selects the watcher; the path must be a single word.
                watchers.op_Subscript(index).Path = words[2];
                return "done";
            case "Filter":
                watchers.op_Subscript(index).Filter = words[2];
                return "done";
            case "EnableRaisingEvents":
                // bool.Parse takes true or false in any letter case; the printed value is whatever
                // setEnableRaisingEvents returns.
                return watchers.setEnableRaisingEvents(index, bool.Parse(words[2])).ToString();
            case "RegisterOnChangeHandler":
                watchers.RegisterOnChangeHandler((RegisterCallBack*)PrintingBlock("changed"));
                return "done";
            case "RegisterOnCreatedHandler":
                watchers.RegisterOnCreatedHandler((RegisterCallBack*)PrintingBlock("created"));
                return "done";
            case "RegisterOnDeletedHandler":
                watchers.RegisterOnDeletedHandler((RegisterCallBack*)PrintingBlock("deleted"));
                return "done";
            case "RegisterOnRenamedHandler":
                watchers.RegisterOnRenamedHandler((RegisterCallBack*)PrintingBlock("renamed"));
                return "done";
            // Both Moniter blocks are set at once, so a later GetAllDrives prints one drive line
            // per ready drive root and then one line from the drives complete block, the order
            // Moniter.Report keeps.
            case "RegisterMonitorHandlers":
                Moniter.inst().RegisterOnDriveHandler((RegisterMonitorCallBack*)PrintingBlock("drive"));
                Moniter.inst().RegisterOnCompletionHandler((RegisterMonitorCompletionCallBack*)PrintingBlock("drives complete"));
                return "done";
            case "Dispose":
                watchers.Dispose();
                return "done";
            // ProcessWrapper's and VolumeController's public calls
            case "runProcess":
                IntPtr path = Marshal.StringToHGlobalAnsi(words[1]);
                // The words from the third on, joined by single spaces, form the argument string:
                // runProcess app.exe -a -b passes -a -b.
                IntPtr arguments = Marshal.StringToHGlobalAnsi(string.Join(" ", words.Skip(2)));
                var process = new ProcessWrapper();
                int started = process.runProcess((sbyte*)path, (sbyte*)arguments);
                // On 0, the system's error text is added in parentheses.
                return started + (started == 0 ? " (" + process.GetErrorMSG() + ")" : "");
            case "IsAppRuning":
                return new ProcessWrapper().IsAppRuning((sbyte*)Marshal.StringToHGlobalAnsi(words[1])).ToString();
            case "CloseVolume":
                new VolumeController().CloseVolume();
                return "done";
            // Gives events time to arrive.
            case "Wait":
                // Sleeps index milliseconds, 0 when the argument is absent or not a number.
                Thread.Sleep(index);
                return "done";
            default:
                // A name that matches no case is reported as a result, not thrown.
                return "unknown call";
        }
    }
}
