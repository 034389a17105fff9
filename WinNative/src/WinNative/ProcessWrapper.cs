/*
 * Gives native callers process utilities that report success as 1 and failure as 0: launching a
 * program through ProcessAsUser, restarting or shutting down the machine with the shutdown
 * command, checking for well-known privileged SIDs and looking up running processes by name.
 * runProcess keeps the reason for its last failure for GetErrorMSG.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;

namespace WinNative
{
    public partial class ProcessWrapper
    {
        //--------------------------------------------------
        private String LastError;

        //--------------------------------------------------
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public unsafe int runProcess(sbyte* pathName, sbyte* value)
        {

            String strFileName;
            String strArguments;
            // Cleared on every call, so GetErrorMSG reports only the latest failure.
            LastError = String.Empty;
            try
            {
                // new String(sbyte*) reads bytes up to the terminating zero and decodes them with
                // the system's default ANSI code page.
                strFileName = new String(pathName);
                strArguments = null;
                // A null pointer means no arguments and is passed on as null.
                if (value != null)
                {
                    strArguments = new String(value);
                }
                if (ProcessAsUser.Launch(strFileName, strArguments) == 0)
                {
                    LastError = ProcessAsUser.GetErrorMSG();
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while decoding the strings, becomes a 0
                // return with its message kept.
                LastError = ex.Message;
                return 0;
            }
            return 1;
        }

        public String GetErrorMSG()
        {
            return this.LastError;
        }

        //--------------------------------------------------
        public void RestartSystem()
        {
            // -t 10 delays the restart by ten seconds and -d records a reason; the returned
            // Process, if any, is disposed at once.
            System.Diagnostics.Process.Start("Shutdown", "-r -t 10 -d up:125:1")?.Dispose();
        }

        public void ShutdownSystem()
        {
            System.Diagnostics.Process.Start("Shutdown", "-s -t 10 -d up:125:1")?.Dispose();
        }

        public int IsCurrentUserAdmin()
        {
            // Returns 1 if any of these SIDs matches, so backup operators also count here, not
            // only administrators.
            if (CheckSidIsAdmin(WELL_KNOWN_SID_TYPE.WinLocalSystemSid))
            {
                return 1;
            }
            if (CheckSidIsAdmin(WELL_KNOWN_SID_TYPE.WinLocalServiceSid))
            {
                return 1;
            }
            if (CheckSidIsAdmin(WELL_KNOWN_SID_TYPE.WinBuiltinAdministratorsSid))
            {
                return 1;
            }
            if (CheckSidIsAdmin(WELL_KNOWN_SID_TYPE.WinBuiltinBackupOperatorsSid))
            {
                return 1;
            }
            return 0;
        }

        public unsafe int IsAppRuning(sbyte* appName)
        {
            // GetProcessesByName matches names given without the .exe extension; any match returns
            // 1.
            Process[] processesByName = Process.GetProcessesByName(new String(appName));
            if (processesByName.Length > 0)
            {
                return 1;
            }
            return 0;
        }
    }
}
