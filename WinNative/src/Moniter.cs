using System.IO;
using System.Linq;
using System.Threading;

/// <summary>
/// Reports the ready drives to the monitor blocks that the Java side's glue registers: the root
/// of each drive, then a completion. One shared instance.
/// </summary>
internal unsafe class Moniter
{
    private const int PollingMilliseconds = 1000;

    private static Moniter _Inst = null;

    private RegisterMonitorCallBack* OnDriveHandler;
    private RegisterMonitorCompletionCallBack* OnCompletionHandler;
    private Timer _Timer;
    private string[] _Drives = new string[0];

    public static Moniter inst()
    {
        if (_Inst == null)
        {
            _Inst = new Moniter();
        }
        return _Inst;
    }

    public void RegisterOnDriveHandler(RegisterMonitorCallBack* regHandler)
    {
        OnDriveHandler = regHandler;
    }

    public void RegisterOnCompletionHandler(RegisterMonitorCompletionCallBack* regHandler)
    {
        OnCompletionHandler = regHandler;
    }

    public void ListAllDrives()
    {
        Report(ReadyDrives());
    }

    /// <summary>
    /// Watches for drives coming and going, and reports the new list on each change. Mono has no
    /// WMI, so the drive list is compared on a timer.
    /// </summary>
    public void MoniterStart()
    {
        _Drives = ReadyDrives();
        _Timer = new Timer(CheckDrives, null, PollingMilliseconds, PollingMilliseconds);
    }

    public void MoniterStop()
    {
        if (_Timer != null)
        {
            _Timer.Dispose();
            _Timer = null;
        }
    }

    private void CheckDrives(object unused)
    {
        string[] drives = ReadyDrives();
        if (!drives.SequenceEqual(_Drives))
        {
            Report(drives);
        }
    }

    private static string[] ReadyDrives()
    {
        return DriveInfo.GetDrives().Where(drive => drive.IsReady).Select(drive => drive.RootDirectory.FullName).ToArray();
    }

    private void Report(string[] drives)
    {
        _Drives = drives;
        if (OnDriveHandler != null)
        {
            foreach (string drive in drives)
            {
                fixed (char* root = drive)
                {
                    Module1.InvokeMonitorCallBack(OnDriveHandler, root);
                }
            }
        }
        if (OnCompletionHandler != null)
        {
            Module1.InvokeMonitorCompletionCallBack(OnCompletionHandler);
        }
    }
}
