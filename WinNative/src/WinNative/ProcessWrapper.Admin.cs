namespace WinNative
{
    public partial class ProcessWrapper
    {
        private const int SECURITY_MAX_SID_SIZE = 68;

        /// <summary>
        /// Builds the well-known SID and tells whether the caller's token holds it.
        /// </summary>
        private unsafe bool CheckSidIsAdmin(WELL_KNOWN_SID_TYPE sidType)
        {
            byte* sid = stackalloc byte[SECURITY_MAX_SID_SIZE];
            uint sidSize = SECURITY_MAX_SID_SIZE;
            int isMember = 0;
            if (Module1.CreateWellKnownSid(sidType, null, sid, &sidSize) == 0)
            {
                return false;
            }
            // A null token checks the thread's impersonation token, or else the process's.
            return Module1.CheckTokenMembership(null, sid, &isMember) != 0 && isMember != 0;
        }
    }
}
