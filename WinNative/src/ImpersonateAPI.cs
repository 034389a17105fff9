using System;
using System.Runtime.InteropServices;

/// <summary>
/// Impersonation for the calling thread. The one shared instance holds the token being
/// impersonated until Revert closes it. Each call returns 1 on success and 0 on failure.
/// </summary>
internal unsafe class ImpersonateAPI
{
    private const uint LOGON32_LOGON_INTERACTIVE = 2;
    private const uint LOGON32_PROVIDER_DEFAULT = 0;
    private const uint TOKEN_DUPLICATE = 0x0002;
    private const uint TOKEN_QUERY = 0x0008;
    private const uint MAXIMUM_ALLOWED = 0x02000000;

    public static readonly ImpersonateAPI Instance = new ImpersonateAPI();

    private void* token;

    public int ImpersonateUser(string user, string password)
    {
        // "." names the local account database.
        IntPtr userName = Marshal.StringToHGlobalAnsi(user);
        IntPtr domain = Marshal.StringToHGlobalAnsi(".");
        IntPtr userPassword = Marshal.StringToHGlobalAnsi(password);
        try
        {
            void* logonToken;
            if (Module1.LogonUserA((sbyte*)userName, (sbyte*)domain, (sbyte*)userPassword, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, &logonToken) == 0)
            {
                return 0;
            }
            return Impersonate(logonToken);
        }
        finally
        {
            Marshal.FreeHGlobal(userName);
            Marshal.FreeHGlobal(domain);
            Marshal.FreeHGlobal(userPassword);
        }
    }

    public int ImpersonateCurrentUser()
    {
        void* processToken;
        void* impersonationToken;
        if (Module1.OpenProcessToken(Module1.GetCurrentProcess(), TOKEN_DUPLICATE | TOKEN_QUERY, &processToken) == 0)
        {
            return 0;
        }
        int duplicated = Module1.DuplicateTokenEx(processToken, MAXIMUM_ALLOWED, null, _SECURITY_IMPERSONATION_LEVEL.SecurityImpersonation, _TOKEN_TYPE.TokenImpersonation, &impersonationToken);
        Module1.CloseHandle(processToken);
        return duplicated == 0 ? 0 : Impersonate(impersonationToken);
    }

    public int Revert()
    {
        int reverted = Module1.RevertToSelf();
        if (token != null)
        {
            Module1.CloseHandle(token);
            token = null;
        }
        return reverted != 0 ? 1 : 0;
    }

    private int Impersonate(void* newToken)
    {
        // A token that cannot be impersonated is closed at once; one that is replaces the token
        // held before.
        if (Module1.ImpersonateLoggedOnUser(newToken) == 0)
        {
            Module1.CloseHandle(newToken);
            return 0;
        }
        if (token != null)
        {
            Module1.CloseHandle(token);
        }
        token = newToken;
        return 1;
    }
}
