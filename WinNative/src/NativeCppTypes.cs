using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native C++ and Win32 layouts that Module1 and the WinNative classes use through pointers,
// declared as StructNativeSystem.cs declares its own: only Size counts, and it is the native
// sizeof in a 64-bit Windows build.
namespace std
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ao
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ap
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ay
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct az
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ba
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct bb
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bc
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bd
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ce
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct ch
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 104)]
    internal struct dj
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct el
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct em
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct ep
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eq
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct et
    {
        private long data;

        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct _Bxty
        {
            private long data;
        }
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal struct eu
    {
        private long data;

        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct _Bxty
        {
            private long data;
        }
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ev
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ex
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ff
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct fg
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct kv
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct mq
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct mw
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct mx
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct my
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct mz
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct na
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct nb
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct nc
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct nd
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ne
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct nf
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ng
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Nil
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Container_base0
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct _Container_base12
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Iterator_base0
    {
        private byte data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct _Iterator_base12
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct exception_ptr
    {
        private long data;
    }
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct locale
    {
        private long data;

        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public struct id
        {
            private long data;
        }
        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        public struct _Locimp
        {
            private long data;
        }
        [NativeCppClass]
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct facet
        {
            private long data;
        }
    }
}
namespace msclr.interop.details
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct char_buffer
    {
        private long data;
    }
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct __std_exception_data
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct _s__ThrowInfo
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _Mbstatet
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 120)]
internal struct javaJunctionDataInterface
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct _REPARSE_DATA_BUFFER
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct _jobject
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct _jclass
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct _jstring
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct _jmethodID
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct _jfieldID
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _SECURITY_ATTRIBUTES
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 104)]
internal struct _STARTUPINFOW
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _PROCESS_INFORMATION
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _TOKEN_PRIVILEGES
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _LUID
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 6)]
internal struct _SID_IDENTIFIER_AUTHORITY
{
    private byte data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct _EXPLICIT_ACCESS_W
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 592)]
internal struct _WIN32_FIND_DATAW
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct _OVERLAPPED
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 284)]
internal struct _OSVERSIONINFOEXW
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _LARGE_INTEGER
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _FILETIME
{
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS
{
    private long data;
}
internal enum WELL_KNOWN_SID_TYPE
{
    WinInteractiveSid = 11,
    WinLocalSystemSid = 22,
    WinLocalServiceSid = 23,
    WinBuiltinAdministratorsSid = 26,
    WinBuiltinBackupOperatorsSid = 33
}
internal enum _SECURITY_IMPERSONATION_LEVEL
{
    SecurityAnonymous = 0,
    SecurityIdentification = 1,
    SecurityImpersonation = 2,
    SecurityDelegation = 3
}
internal enum _TOKEN_TYPE
{
    TokenPrimary = 1,
    TokenImpersonation = 2
}
internal enum _SE_OBJECT_TYPE
{
    SE_UNKNOWN_OBJECT_TYPE = 0,
    SE_FILE_OBJECT = 1,
    SE_SERVICE = 2,
    SE_PRINTER = 3,
    SE_REGISTRY_KEY = 4,
    SE_LMSHARE = 5,
    SE_KERNEL_OBJECT = 6
}
internal enum _GET_FILEEX_INFO_LEVELS
{
    GetFileExInfoStandard = 0,
    GetFileExMaxInfoLevel = 1
}
internal enum _FINDEX_INFO_LEVELS
{
    FindExInfoStandard = 0,
    FindExInfoBasic = 1,
    FindExInfoMaxInfoLevel = 2
}
internal enum _FINDEX_SEARCH_OPS
{
    FindExSearchNameMatch = 0,
    FindExSearchLimitToDirectories = 1,
    FindExSearchLimitToDevices = 2
}
internal enum _FILE_INFO_BY_HANDLE_CLASS
{
    FileBasicInfo = 0,
    FileStandardInfo = 1,
    FileNameInfo = 2,
    FileRenameInfo = 3,
    FileDispositionInfo = 4,
    FileAllocationInfo = 5,
    FileEndOfFileInfo = 6,
    FileStreamInfo = 7,
    FileCompressionInfo = 8,
    FileAttributeTagInfo = 9
}
internal enum __scrt_native_startup_state
{
    uninitialized = 0,
    initializing = 1,
    initialized = 2
}
