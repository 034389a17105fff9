namespace WinNative
{
    public partial class FileSystemWatcherManager
    {
        // Each handler hands the event's full path to the block registered for its kind, and does
        // nothing when none is. The block is read and called under _HandlerLock, so a dispose or a
        // new registration waits for a call that is running before it releases the block.
        private unsafe void OnChanged(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(ref OnChangeHandler, e.FullPath);
        }

        private unsafe void OnCreated(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(ref OnCreatedHandler, e.FullPath);
        }

        private unsafe void OnDeleted(object source, System.IO.FileSystemEventArgs e)
        {
            Notify(ref OnDeletedHandler, e.FullPath);
        }

        private unsafe void OnRenamed(object source, System.IO.RenamedEventArgs e)
        {
            Notify(ref OnRenamedHandler, e.FullPath);
        }

        private static unsafe void Notify(ref RegisterCallBack* handler, string path)
        {
            lock (_HandlerLock)
            {
                if (handler == null)
                {
                    return;
                }
                fixed (char* text = path)
                {
                    Module1.InvokeCallBack(handler, text);
                }
            }
        }
    }
}
