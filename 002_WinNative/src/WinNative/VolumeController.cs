/*
 * Holds one native handle and an error string; CloseVolume passes the handle to
 * Module1.CloseHandle, while Dispose releases nothing, so the handle is closed only by calling
 * CloseVolume.
 */
using System;
using System.Runtime.InteropServices;

namespace WinNative
{
    public class VolumeController : System.IDisposable
    {
        //-------------------------------------------
        private unsafe void* handle;
        private string lastError;
        //-------------------------------------------
        public unsafe void CloseVolume()
        {
            void* intPtr = handle;

            Module1.CloseHandle(intPtr);
        }

        public String GetErrorMessage()
        {
            return this.lastError;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
