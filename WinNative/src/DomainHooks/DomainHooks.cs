/*
 * Runs registered EventHandler callbacks when the application domain unloads or the process exits.
 * ModuleUninitializer is a single instance, created by its static constructor, that subscribes
 * itself to both AppDomain events and keeps the callbacks on a stack guarded by one static lock.
 * Because a Stack enumerates from its top, callbacks run in the reverse of the order they were
 * added. The other types are exceptions raised when the module fails to load, plus small types
 * that describe load progress and state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

namespace DomainHooks
{
    internal class ModuleUninitializer : System.Collections.Stack
    {
        /// <summary>
        /// Shared by AddHandler and SingletonDomainUnload, so no callback is pushed while the stack
        /// is being walked.
        /// </summary>
        private static object @lock;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            // Marks the following try as a constrained execution region, so the finally that
            // releases the lock is prepared in advance and still runs under resource pressure.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // lockTaken becomes true only once the lock is actually held, and the finally
                // exits the lock only in that case.
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // Prepares the callback ahead of time, so calling it during unload does not need
                // to compile it then.
                RuntimeHelpers.PrepareDelegate(handler);
                checked
                {
                    base.Push(handler);
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        internal static ModuleUninitializer _ModuleUninitializer;

        [SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                // Enumerates from the most recently pushed handler: handlers added as A then B run
                // as B then A. Each one receives the event's own source and arguments.
                System.Collections.IEnumerator enumerator = GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    // The non-generic enumerator is disposed only if it implements IDisposable.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
    }

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt from serialized data.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
            : base()
        {
        }
    }

    /// <summary>
    /// How far the module's startup or shutdown has come.
    /// </summary>
    internal enum Progress
    {
        NotStarted = 0,
        Started = 1,
        Finished = 2
    }

    /// <summary>
    /// The native loading context: one slot holding the GCHandle of the message that a load
    /// failure reports.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct LanguageSupport
    {
        private long data;
    }

    /// <summary>
    /// Marks this module, so its handle can be found through typeof(ThisModule).Module.
    /// </summary>
    internal class ThisModule
    {
    }

    /// <summary>
    /// Thrown when the module fails to load; the message names the last stage reached.
    /// </summary>
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message)
            : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when undoing a failed load fails too: the inner exception is the first failure,
    /// NestedException the one raised while undoing it.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; }
    }
}
