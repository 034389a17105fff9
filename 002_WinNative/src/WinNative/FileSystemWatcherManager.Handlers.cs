/*
 * Handlers for FileSystemWatcher events, each passing the event's path to Notify, which pins the
 * string and hands its characters to Module1.InvokeCallBack along with the block set by the
 * matching Register...Handler call.
 */
namespace WinNative
{
    public partial class FileSystemWatcherManager
    {
        // Each handler hands the event's full path to the block registered for its kind, and does
        // nothing when none is.
        private unsafe void OnChanged(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(OnChangeHandler, e.FullPath);
        }

        private unsafe void OnCreated(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(OnCreatedHandler, e.FullPath);
        }

        private unsafe void OnDeleted(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(OnDeletedHandler, e.FullPath);
        }

        private unsafe void OnRenamed(object source, System.IO.RenamedEventArgs e)
        {
            // RenamedEventArgs.FullPath is the new name; the old path is not passed on.
            Notify(OnRenamedHandler, e.FullPath);
        }

        private static unsafe void Notify(RegisterCallBack* handler, string path)
        {
            if (handler == null)
            {
                return;
            }
            // The pointer is valid only inside fixed, while the call runs.
            fixed (char* text = path)
            {
                Module1.InvokeCallBack(handler, text);
            }
        }
    }
}
