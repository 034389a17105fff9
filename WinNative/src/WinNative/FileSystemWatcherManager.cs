/*
 * Keeps a process-wide list of FileSystemWatcher objects in a lazily created singleton and lets
 * callers address each watcher by the index AddWatcher returned. Every index-based accessor goes
 * through GetInstance and op_Subscript, which throws ArgumentOutOfRangeException past the end of
 * the list. Native callers hand over pointers to RegisterCallBack blocks, one per event kind, and
 * ReplaceHandler and Dispose work on them under _HandlerLock. ReleaseResources stops and disposes
 * every watcher, frees the blocks and drops the singleton, so the next GetInstance starts afresh.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace WinNative
{
    [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
    public partial class FileSystemWatcherManager : System.IDisposable
    {
        //--------------------------------------------------
        private static FileSystemWatcherManager _Inst = null;
        /// <summary>
        /// A watcher's index is its position here; AddWatcher only appends and only
        /// ReleaseResources removes, so an index stays valid until release.
        /// </summary>
        private System.Collections.Generic.List<System.IO.FileSystemWatcher> _Watchers;

        /// <summary>
        /// Raw native pointers to 72-byte RegisterCallBack blocks; ReleaseResources passes each one
        /// to Module1.CleanUpCallBack and then deletes it, so a block must not be registered for
        /// two events.
        /// </summary>
        public unsafe RegisterCallBack* OnChangeHandler;
        public unsafe RegisterCallBack* OnCreatedHandler;
        public unsafe RegisterCallBack* OnDeletedHandler;
        public unsafe RegisterCallBack* OnRenamedHandler;
        /// <summary>
        /// Held while a block is called, released or replaced, so none is freed while in use.
        /// </summary>
        private static readonly object _HandlerLock = new object();

        //--------------------------------------------------
        //must do all release here
        private unsafe void ReleaseResources()
        {
            // Always removes index 0 until the list is empty, so three watchers take three passes.
            if (0 < GetInstance().Count)
            {
                do
                {
                    // Events are turned off before the watcher leaves the list, so no new change
                    // reaches a callback that is about to be freed below, and the watcher's own
                    // handle and buffer are released.
                    GetInstance().op_Subscript(0).EnableRaisingEvents = false;
                    GetInstance().op_Subscript(0).Dispose();
                    GetInstance()._Watchers.RemoveAt(0);
                }
                while (0 < GetInstance().Count);
            }
            var val = GetInstance()._Watchers as System.IDisposable;
            if (val != null)
            {
                val.Dispose();
            }
            // The manager is dropped at the end, so later calls get a new one with an empty list.
            GetInstance()._Watchers = null;
            // Each block is handed to Module1.CleanUpCallBack before its 72 bytes are deleted, and
            // the field is then nulled so a second release skips it.
            if (OnRenamedHandler != null)
            {
                Module1.CleanUpCallBack(OnRenamedHandler);
                Module1.delete(OnRenamedHandler, 72uL);
                OnRenamedHandler = null;
            }

            if (OnDeletedHandler != null)
            {
                Module1.CleanUpCallBack(OnDeletedHandler);
                Module1.delete(OnDeletedHandler, 72uL);
                OnDeletedHandler = null;
            }

            if (OnCreatedHandler != null)
            {
                Module1.CleanUpCallBack(OnCreatedHandler);
                Module1.delete(OnCreatedHandler, 72uL);
                OnCreatedHandler = null;
            }

            if (OnChangeHandler != null)
            {
                Module1.CleanUpCallBack(OnChangeHandler);
                Module1.delete(OnChangeHandler, 72uL);
                OnChangeHandler = null;
            }
            _Inst = null;
        }

        //--------------------------------------------------
        public static FileSystemWatcherManager GetInstance()
        {
            // Created on first use; after ReleaseResources sets _Inst to null, the next call
            // builds a new manager with an empty list.
            if (_Inst == null)
            {
                _Inst = new FileSystemWatcherManager();
            }
            return _Inst;
        }

        /// <summary>
        /// Reads the singleton's list, not this instance's.
        /// </summary>
        public int Count
        {
            get { return GetInstance()._Watchers.Count; }
        }

        // manage _Watchers
        public unsafe FileSystemWatcherManager()
        {
            // Null means no block is registered, which ReplaceHandler and ReleaseResources check
            // before freeing.
            OnRenamedHandler = null;
            OnDeletedHandler = null;
            OnCreatedHandler = null;
            OnChangeHandler = null;
            this._Watchers = new List<System.IO.FileSystemWatcher>();
        }

        public int getNotifyFilter(int index)
        {
            // NotifyFilters flags come back as their int value, so FileName | LastWrite gives 1 |
            // 16 = 17; setNotifyFilter casts the other way without checking the value.
            return (int)(GetInstance().op_Subscript(index)).NotifyFilter;

        }

        public void setNotifyFilter(int index, int value)
        {
            (GetInstance().op_Subscript(index)).NotifyFilter = (System.IO.NotifyFilters)value;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool setEnableRaisingEvents(int index, [MarshalAs(UnmanagedType.U1)] bool value)
        {
            // A new watcher's Path is empty, so this returns false and leaves EnableRaisingEvents
            // unchanged until a path is set; the same holds for an empty Filter.
            if ((GetInstance().op_Subscript(index)).Path.Length == 0)
            {
                return false;
            }
            if ((GetInstance().op_Subscript(index)).Filter.Length == 0)
            {
                return false;
            }
           
            (GetInstance().op_Subscript(index)).EnableRaisingEvents = value;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool getEnableRaisingEvents(int index)
        {
            // Count < index + 1 rejects index >= Count; with Count 2 and index 2 the test is 2 <
            // 3, so it throws.
            if ((GetInstance()._Watchers.Count) < index + 1)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return (GetInstance().op_Subscript(index)).EnableRaisingEvents;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public System.IO.FileSystemWatcher op_Subscript(int index)
        {
            if ((GetInstance()._Watchers.Count) < index + 1)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            return GetInstance()._Watchers[index];
        }

        public static int AddWatcher()
        {
            // Create a new watcher

            System.IO.FileSystemWatcher watcher = new System.IO.FileSystemWatcher();
            // Each event is routed to the handler methods of the current singleton.
            watcher.Changed += new System.IO.FileSystemEventHandler(GetInstance().OnChanged);
            watcher.Created += new System.IO.FileSystemEventHandler(GetInstance().OnCreated);
            watcher.Deleted += new System.IO.FileSystemEventHandler(GetInstance().OnDeleted);
            watcher.Renamed += new System.IO.RenamedEventHandler(GetInstance().OnRenamed);
            GetInstance()._Watchers.Add(watcher);
            // The new watcher is last in the list, so its index is Count - 1, which is 0 for the
            // first watcher.
            return GetInstance()._Watchers.Count - 1;
        }

        //--------------------------------------------------
        public struct FindingFilter
        {
            private System.IO.FileSystemWatcher What;

            public FindingFilter(System.IO.FileSystemWatcher what)
            {
                What = what;
            }

            [return: MarshalAs(UnmanagedType.U1)]
            public bool IsChangeFilter(System.IO.FileSystemWatcher entity)
            {
                // Two watchers match when Filter, IncludeSubdirectories and Path all agree; string
                // == compares ordinally, so paths that differ only in case do not match.
                if (((entity.Filter == What.Filter) && (entity.IncludeSubdirectories == What.IncludeSubdirectories)) && (entity.Path == What.Path))
                {
                    return true;
                }
                return false;
            }
        }

        //--------------------------------------------------
        public unsafe void RegisterOnChangeHandler(RegisterCallBack* regHandler)
        {
            // Stores into this instance's own field, not the singleton's.
            ReplaceHandler(ref this.OnChangeHandler, regHandler);
        }

        public unsafe void RegisterOnCreatedHandler(RegisterCallBack* regHandler)
        {
            ReplaceHandler(ref this.OnCreatedHandler, regHandler);
        }

        public unsafe void RegisterOnDeletedHandler(RegisterCallBack* regHandler)
        {
            ReplaceHandler(ref this.OnDeletedHandler, regHandler);
        }

        public unsafe void RegisterOnRenamedHandler(RegisterCallBack* regHandler)
        {
            ReplaceHandler(ref this.OnRenamedHandler, regHandler);
        }

        // An earlier block for the same event is released once no call to it runs, unless it is
        // the block registered again.
        private static unsafe void ReplaceHandler(ref RegisterCallBack* handler, RegisterCallBack* regHandler)
        {
            lock (_HandlerLock)
            {
                // Re-registering the same pointer keeps it alive; a different earlier block is
                // cleaned up and its 72 bytes deleted while the lock is held.
                if (handler != null && handler != regHandler)
                {
                    Module1.CleanUpCallBack(handler);
                    Module1.delete(handler, 72uL);
                }
                handler = regHandler;
            }
        }

        //--------------------------------------------------
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Holding _HandlerLock keeps a ReplaceHandler call from freeing or swapping a
                // block while release is running.
                lock (_HandlerLock)
                {
                    ReleaseResources();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the garbage collector not to finalize this object, since its resources were
            // released by the call above.
            System.GC.SuppressFinalize(this);
        }
    }
}
