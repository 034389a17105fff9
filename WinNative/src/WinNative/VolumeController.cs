using System;
using System.Runtime.InteropServices;

namespace WinNative
{
    public class VolumeController : System.IDisposable
    {
        //-------------------------------------------
        private unsafe void* handle;
        /// <summary>
        /// Is never set in the code shown, so GetErrorMessage returns null.
        /// </summary>
        private string lastError;
        //-------------------------------------------
        public unsafe void CloseVolume()
        {
            // The handle is cleared after closing, so a later Dispose does not close it again.
            Module1.CloseHandle(handle);
            handle = null;
        }

        public String GetErrorMessage()
        {
            return this.lastError;
        }

        /// <summary>
        /// Closes the volume handle if CloseVolume has not.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (handle != null)
            {
                CloseVolume();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
