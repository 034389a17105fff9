/* Stand-in for the Windows API on other systems: the few Win32 functions that
 * DataBackupService and WinNative call, each doing its work with this system's
 * own calls. Built into a shared library by each project's build where the OS
 * is not Windows (see README). */

/* advapi32: the service manager records the status a service reports; with no
 * service manager here there is nothing to tell, so the report succeeds. */
int SetServiceStatus(void *handle, void *status)
{
    return 1;
}
