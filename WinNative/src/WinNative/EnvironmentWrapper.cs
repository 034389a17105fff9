using System;
using System.Runtime.InteropServices;

namespace WinNative
{
    /// <summary>
    /// Facts about the current user: the profile folder, and how long the user has been idle.
    /// </summary>
    public class EnvironmentWrapper
    {
        [DllImport("user32.dll")]
        private static extern unsafe int GetLastInputInfo(uint* plii);

        public String GetCurrentUserHome()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        }

        /// <summary>
        /// Milliseconds since the last user input, or 0 when the system cannot tell.
        /// </summary>
        public unsafe uint GetSystemIdleTime()
        {
            // LASTINPUTINFO: cbSize (8 bytes), then dwTime, the tick count of the last input.
            uint* lastInput = stackalloc uint[2];
            lastInput[0] = 8;
            lastInput[1] = 0;
            if (GetLastInputInfo(lastInput) == 0)
            {
                return 0;
            }
            return Module1.GetTickCount() - lastInput[1];
        }
    }
}
