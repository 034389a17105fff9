namespace WinNative
{
    /// <summary>
    /// Starts a program as the user whose token this process holds, in that user's environment.
    /// Launch returns 0 on failure, and GetErrorMSG then gives the system's text for the error.
    /// </summary>
    internal static unsafe class ProcessAsUser
    {
        private const uint TOKEN_ASSIGN_PRIMARY = 0x0001;
        private const uint TOKEN_DUPLICATE = 0x0002;
        private const uint TOKEN_QUERY = 0x0008;
        private const uint MAXIMUM_ALLOWED = 0x02000000;
        private const uint CREATE_UNICODE_ENVIRONMENT = 0x00000400;
        private const uint FORMAT_MESSAGE_ALLOCATE_BUFFER = 0x00000100;
        private const uint FORMAT_MESSAGE_IGNORE_INSERTS = 0x00000200;
        private const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        private static string errorMessage;

        public static int Launch(string fileName, string arguments)
        {
            void* processToken = null;
            void* userToken = null;
            void* environment = null;
            _STARTUPINFOW startupInfo = default;
            _PROCESS_INFORMATION processInformation = default;
            // STARTUPINFOW starts with cb, its own size.
            *(uint*)&startupInfo = (uint)sizeof(_STARTUPINFOW);
            // CreateProcessAsUserW may write to the command line, so it gets a copy of its own.
            char[] commandLine = ("\"" + fileName + "\"" + (arguments == null ? "" : " " + arguments) + "\0").ToCharArray();
            int started = 0;
            if (Module1.OpenProcessToken(Module1.GetCurrentProcess(), TOKEN_ASSIGN_PRIMARY | TOKEN_DUPLICATE | TOKEN_QUERY, &processToken) != 0
                && Module1.DuplicateTokenEx(processToken, MAXIMUM_ALLOWED, null, _SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation, _TOKEN_TYPE.TokenPrimary, &userToken) != 0
                && Module1.CreateEnvironmentBlock(&environment, userToken, 0) != 0)
            {
                fixed (char* line = commandLine)
                {
                    started = Module1.CreateProcessAsUserW(userToken, null, line, null, null, 0, CREATE_UNICODE_ENVIRONMENT, environment, null, &startupInfo, &processInformation);
                }
            }
            uint error = Module1.GetLastError();
            if (started != 0)
            {
                // PROCESS_INFORMATION starts with the process and thread handles.
                Module1.CloseHandle(((void**)&processInformation)[0]);
                Module1.CloseHandle(((void**)&processInformation)[1]);
            }
            if (environment != null)
            {
                Module1.DestroyEnvironmentBlock(environment);
            }
            if (userToken != null)
            {
                Module1.CloseHandle(userToken);
            }
            if (processToken != null)
            {
                Module1.CloseHandle(processToken);
            }
            if (started == 0)
            {
                errorMessage = ErrorText(error);
            }
            return started;
        }

        public static string GetErrorMSG()
        {
            return errorMessage;
        }

        private static string ErrorText(uint error)
        {
            sbyte* buffer = null;
            uint length = Module1.FormatMessageA(FORMAT_MESSAGE_ALLOCATE_BUFFER | FORMAT_MESSAGE_FROM_SYSTEM | FORMAT_MESSAGE_IGNORE_INSERTS, null, error, 0, (sbyte*)&buffer, 0, null);
            if (length == 0)
            {
                return "Error " + error;
            }
            string text = new string(buffer, 0, (int)length).TrimEnd();
            Module1.LocalFree(buffer);
            return text;
        }
    }
}
