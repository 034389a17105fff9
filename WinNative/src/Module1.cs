/*
 * Bridges Java callers to Windows through native code. It declares a long table of native imports
 * and a set of pointer-level helpers that reproduce C++ string, list, allocator and iterator steps
 * over raw memory. Many of these helpers treat the first 8 bytes of a struct as a pointer. JNI
 * entry points forward each call to a WinNative wrapper object and turn its result into a 1 or 0
 * byte for Java. Loading goes through LoadLanguageSupport, which counts the load in loadCount and
 * keeps the current stage's error text in a GC handle; OnProcessExit or HandleUnloadFailure undo
 * that count and tear the native side down when it reaches zero. A per-fiber object with a depth
 * counter guards setup of the at-exit pointer lists.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
  /// <summary>
  /// Set to 1 by the atomic exchange in OnProcessExit, so that handler's body runs at most once
  /// until ResetExitHandlerFlag puts it back to 0. FixedAddressValueType keeps each static marked
  /// with it at one address for its lifetime, so native code can hold a pointer to it.
  /// </summary>
  [FixedAddressValueType]
  internal static int exitHandlerFlag;
  /// <summary>
  /// Holds a DomainHooks.Progress stage value; ResetStartupProgress puts it back to NotStarted.
  /// </summary>
  [FixedAddressValueType]
  internal static DomainHooks.Progress startupProgress;
  /// <summary>
  /// Holds a DomainHooks.Progress stage value for unload; ResetUnloadProgress puts it back to
  /// NotStarted.
  /// </summary>
  [FixedAddressValueType]
  internal static DomainHooks.Progress unloadProgress;
  /// <summary>
  /// Gate for OnProcessExit: while this is 0 the handler returns at once, before touching
  /// exitHandlerFlag or loadCount.
  /// </summary>
  [FixedAddressValueType]
  internal static int exitRegistered;
  /// <summary>
  /// Cleared to false by ResetStartupFailed.
  /// </summary>
  [FixedAddressValueType]
  internal static bool startupFailed;
  /// <summary>
  /// Stage value that ResetModuleStartupProgress puts back to NotStarted.
  /// </summary>
  [FixedAddressValueType]
  internal static DomainHooks.Progress moduleStartupProgress;
  /// <summary>
  /// Stage value that ResetModuleShutdownProgress puts back to NotStarted.
  /// </summary>
  [FixedAddressValueType]
  internal static DomainHooks.Progress moduleShutdownProgress;
  /// <summary>
  /// Reverses EncodePointer. A value stored in encoded form, such as __onexitbegin_m, has to pass
  /// through this in the same process before it can be used as an address.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  public static extern void* DecodePointer(void* _Ptr);

  /// <summary>
  /// Mixes a process-specific secret into a pointer, so the stored value is not the raw address;
  /// _initatexit_m and _initatexit_app_domain keep the at-exit list start in this encoded form.
  /// </summary>
  [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
  [SecurityCritical]
  [SuppressUnmanagedCodeSecurity]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  public static extern void* EncodePointer(void* _Ptr);

  /// <summary>
  /// Builds an environment block for a user token and returns it through the first argument. The
  /// third argument says whether the current process environment is inherited. The block has to be
  /// freed with DestroyEnvironmentBlock.
  /// </summary>
  [DllImport("userenv.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CreateEnvironmentBlock(void** p0, void* p1, int p2);

  /// <summary>
  /// Reports an invalid argument to the C runtime and does not return to the caller.
  /// </summary>
  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _invalid_parameter_noinfo_noreturn();

  /// <summary>
  /// Turns privileges in a token on or off. A nonzero result can still leave a last error saying
  /// that not all privileges were assigned, so the last error is worth reading even on success.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int AdjustTokenPrivileges(void* p0, int p1, _TOKEN_PRIVILEGES* p2, uint p3, _TOKEN_PRIVILEGES* p4, uint* p5);

  /// <summary>
  /// Drops any impersonation on the calling thread, so the thread runs under the process token
  /// again.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RevertToSelf();

  /// <summary>
  /// Turns a message or system error code into ANSI text. When the caller asks the call to allocate
  /// the text buffer, that buffer is released with LocalFree.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint FormatMessageA(uint p0, void* p1, uint p2, uint p3, sbyte* p4, uint p5, sbyte** p6);

  /// <summary>
  /// Converts UTF-16 to a multibyte code page. An output size of 0 returns only the number of bytes
  /// needed.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxQueryExceptionSize();

  /// <summary>
  /// Frees memory that came from the local heap, such as a buffer allocated by FormatMessageA; it
  /// returns null on success.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* LocalFree(void* p0);

  /// <summary>
  /// Raises a native C++ exception described by its throw-info table; control does not come back to
  /// the caller.
  /// </summary>
  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

  /// <summary>
  /// Carries no DllImport, so its body is unmanaged code inside this module rather than an export
  /// of a named DLL. HasReparseTag and initialize call it with a byte count.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* AllocateMemory(ulong p0);

  /// <summary>
  /// Maps a privilege name to its locally unique id, which AdjustTokenPrivileges needs; a null
  /// system name means the local machine.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int LookupPrivilegeValueA(sbyte* p0, sbyte* p1, _LUID* p2);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int __CxxDetectRethrow(void* p0);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

  /// <summary>
  /// Closes a kernel handle such as a token or a file handle. Search handles from the FindFirstFile
  /// calls go to FindClose instead.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CloseHandle(void* p0);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

  /// <summary>
  /// Frees a block made by CreateEnvironmentBlock.
  /// </summary>
  [DllImport("userenv.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int DestroyEnvironmentBlock(void* p0);

  /// <summary>
  /// Reads the calling thread's last Win32 error code; the JNI GetLastError export hands this value
  /// to Java.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetLastError();

  /// <summary>
  /// Destroys a std::exception_ptr in place; DestroyExceptionPtr forwards to it.
  /// </summary>
  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

  /// <summary>
  /// Converts multibyte text to UTF-16. An output size of 0 returns the number of characters
  /// needed.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

  /// <summary>
  /// This two-argument overload is bound to the C runtime entry point free. The Destroy methods
  /// pass it a block together with a byte count.
  /// </summary>
  [DllImport("ucrtbase.dll", EntryPoint = "free", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void delete(void* p0, ulong p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void delete(void* p0);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

  /// <summary>
  /// Makes the calling thread act under the given token until RevertToSelf is called.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int ImpersonateLoggedOnUser(void* p0);

  /// <summary>
  /// The destination size p1 counts UTF-16 characters, not bytes.
  /// </summary>
  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int wcscpy_s(char* p0, ulong p1, char* p2);

  /// <summary>
  /// Checks a user name, domain and password and, on success, returns a token through the last
  /// argument. That token has to be closed with CloseHandle.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int LogonUserA(sbyte* p0, sbyte* p1, sbyte* p2, uint p3, uint p4, void** p5);

  /// <summary>
  /// Opens a process's access token with the access mask in p1 and returns the handle through p2.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int OpenProcessToken(void* p0, uint p1, void** p2);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseNativeString(sbyte* p0);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseNativeBuffer(sbyte* p0);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ReleaseNativeHandle();

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

  /// <summary>
  /// Starts a process under a user token. The second char* is the command line, which the call may
  /// write to, so it must point to writable memory. The process and thread handles returned in
  /// _PROCESS_INFORMATION have to be closed.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CreateProcessAsUserW(void* p0, char* p1, char* p2, _SECURITY_ATTRIBUTES* p3, _SECURITY_ATTRIBUTES* p4, int p5, uint p6, void* p7, char* p8, _STARTUPINFOW* p9, _PROCESS_INFORMATION* p10);

  /// <summary>
  /// Carries no DllImport, so its body is unmanaged code in this module.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* AllocateRawMemory(ulong p0);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

  /// <summary>
  /// Copies a token and chooses the copy's impersonation level and whether it is a primary or
  /// impersonation token. CreateProcessAsUserW needs a primary token.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int DuplicateTokenEx(void* p0, uint p1, _SECURITY_ATTRIBUTES* p2, _SECURITY_IMPERSONATION_LEVEL p3, _TOKEN_TYPE p4, void** p5);

  /// <summary>
  /// Returns a pseudo-handle for this process that is not closed with CloseHandle.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* GetCurrentProcess();

  /// <summary>
  /// Copies p2 bytes between areas that may overlap. wmemmove, MoveChars and MoveBytes build on it.
  /// </summary>
  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

  /// <summary>
  /// Has no DllImport; it takes a pointer together with its byte size.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseSizedMemory(void* p0, ulong p1);

  /// <summary>
  /// The counterpart of AllocateMemory: destroy on a char_buffer and HasReparseTag release through
  /// it.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseMemory(void* p0);

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

  /// <summary>
  /// Returns the byte length of a security descriptor.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetSecurityDescriptorLength(void* p0);

  /// <summary>
  /// Maps a path on a redirected drive to its network form. p1 picks the info level, and p3 carries
  /// the buffer size in and the needed size out.
  /// </summary>
  [DllImport("mpr.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint WNetGetUniversalNameW(char* p0, uint p1, void* p2, uint* p3);

  /// <summary>
  /// Writes the temp directory path and returns its length in characters. A return larger than the
  /// buffer size p0 is the size that is needed.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetTempPathW(uint p0, char* p1);

  /// <summary>
  /// p1 reports whether a SACL is present and p3 whether it came from a default. A present ACL with
  /// a null pointer is not the same as an absent one.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetSecurityDescriptorSacl(void* p0, int* p1, _ACL** p2, int* p3);

  /// <summary>
  /// Same output pattern as GetSecurityDescriptorSacl, for the discretionary ACL.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetSecurityDescriptorDacl(void* p0, int* p1, _ACL** p2, int* p3);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetSecurityDescriptorGroup(void* p0, void** p1, int* p2);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* GlobalFree(void* p0);

  /// <summary>
  /// Deletes a file; DeleteFile is a thin wrapper over it.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int DeleteFileW(char* p0);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* GlobalAlloc(uint p0, ulong p1);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetFileAttributesExW(char* p0, _GET_FILEEX_INFO_LEVELS p1, void* p2);

  /// <summary>
  /// Returns a Win32 error code directly, 0 on success, instead of a BOOL plus last error. The same
  /// holds for GetNamedSecurityInfoW, SetSecurityInfo, GetSecurityInfo and SetEntriesInAclW.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint SetNamedSecurityInfoW(char* p0, _SE_OBJECT_TYPE p1, uint p2, void* p3, void* p4, _ACL* p5, _ACL* p6);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetSecurityDescriptorControl(void* p0, ushort* p1, uint* p2);

  /// <summary>
  /// The descriptor returned through the last slot is allocated by the system and freed with
  /// LocalFree. The owner, group and ACL pointers returned with it point inside that descriptor and
  /// become invalid once it is freed.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetNamedSecurityInfoW(char* p0, _SE_OBJECT_TYPE p1, uint p2, void** p3, void** p4, _ACL** p5, _ACL** p6, void** p7);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int SetFileAttributesW(char* p0, uint p1);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetSecurityDescriptorOwner(void* p0, void** p1, int* p2);

  /// <summary>
  /// On failure this returns INVALID_HANDLE_VALUE, with all bits set, not null, so a null check
  /// alone does not detect failure.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

  /// <summary>
  /// Closes search handles from FindFirstFileW, FindFirstFileExW and FindFirstFileNameW.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int FindClose(void* p0);

  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int iswspace(ushort p0);

  /// <summary>
  /// When p2 is non-null, it carries the high 32 bits of the move in and the high 32 bits of the
  /// new position out. Failure is a return with all bits set together with a nonzero last error.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint SetSecurityInfo(void* p0, _SE_OBJECT_TYPE p1, uint p2, void* p3, void* p4, _ACL* p5, _ACL* p6);

  /// <summary>
  /// A null time pointer leaves that file time unchanged.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int SetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

  /// <summary>
  /// If the buffer is too small, the return is the size needed including the terminator; otherwise
  /// it is the length written without it. p3 receives a pointer to the last path component.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetFullPathNameW(char* p0, uint p1, char* p2, char** p3);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* FindFirstFileExW(char* p0, _FINDEX_INFO_LEVELS p1, void* p2, _FINDEX_SEARCH_OPS p3, void* p4, uint p5);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetFileSizeEx(void* p0, _LARGE_INTEGER* p1);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetFileInformationByHandleEx(void* p0, _FILE_INFO_BY_HANDLE_CLASS p1, void* p2, uint p3);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetSecurityInfo(void* p0, _SE_OBJECT_TYPE p1, uint p2, void** p3, void** p4, _ACL** p5, _ACL** p6, void** p7);

  /// <summary>
  /// The result is not a real instance handle: values greater than 32 mean success.
  /// </summary>
  [DllImport("shell32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe HINSTANCE__* ShellExecuteW(HWND__* p0, char* p1, char* p2, char* p3, char* p4, int p5);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int LookupPrivilegeValueW(char* p0, char* p1, _LUID* p2);

  /// <summary>
  /// Builds a SID from an authority and up to eight sub-authorities, of which only the number given
  /// in p1 are used. The SID is freed with FreeSid.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int AllocateAndInitializeSid(_SID_IDENTIFIER_AUTHORITY* p0, byte p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8, uint p9, void** p10);

  /// <summary>
  /// Merges explicit access entries into the ACL in p2, which may be null to start empty, and
  /// returns a new ACL through p3 that is freed with LocalFree.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint SetEntriesInAclW(uint p0, _EXPLICIT_ACCESS_W* p1, _ACL* p2, _ACL** p3);

  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* FreeSid(void* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseJniEnv(JNIEnv_* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ThrowNew(JNIEnv_* p0, sbyte* p1);

  /// <summary>
  /// A global reference keeps a Java object alive across native calls and threads until
  /// DeleteGlobalRef is called.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jobject* NewGlobalRef(JNIEnv_* p0, _jobject* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DeleteGlobalRef(JNIEnv_* p0, _jobject* p1);

  /// <summary>
  /// Frees a local reference before the native method returns, which keeps the JVM's local
  /// reference table from filling up in long loops.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DeleteLocalRef(JNIEnv_* p0, _jobject* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jclass* GetObjectClass(JNIEnv_* p0, _jobject* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jmethodID* GetMethodID(JNIEnv_* p0, _jclass* p1, sbyte* p2, sbyte* p3);

  /// <summary>
  /// Gets the JavaVM behind an environment, so that a later thread can attach through
  /// AttachCurrentThread.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetJavaVM(JNIEnv_* p0, JavaVM_** p1);

  /// <summary>
  /// Returns nonzero while a Java exception is pending; most JNI calls must not be made in that
  /// state.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe byte ExceptionCheck(JNIEnv_* p0);

  /// <summary>
  /// Attaches a native thread to the JVM and returns its JNIEnv through p1. A thread that did not
  /// come from Java needs this before it calls into Java.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int AttachCurrentThread(JavaVM_* p0, void** p1, void* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ao* ConcatenateStrings(std.ao* p0, sbyte* p1, std.ao* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ao* ConcatenateStrings(std.ao* p0, std.ao* p1, sbyte* p2);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int DeleteVolumeMountPointW(char* p0);

  /// <summary>
  /// The mount point path has to end with a backslash; the output volume path is written into p1,
  /// which holds up to p2 characters.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetVolumeNameForVolumeMountPointW(char* p0, char* p1, uint p2);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetVolumeInformationW(char* p0, char* p1, uint p2, uint* p3, uint* p4, uint* p5, char* p6, uint p7);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int _vsnwprintf(char* p0, ulong p1, char* p2, sbyte* p3);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe ulong GetLocaleId(std.locale.id* p0);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void _Incref_facet(std.locale._Locimp* p0, std.locale.facet* p1, ulong p2);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int ConvertMultiByteString(std.ch* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, char* p5, char* p6, char** p7);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ch* AdvanceCharTraits(std.ch* p0, ulong p1);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyCharTraits(std.ch* p0);

  /// <summary>
  /// Takes the class name in slash-separated JNI form.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jclass* FindClass(JNIEnv_* p0, sbyte* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int RegisterNatives(JNIEnv_* p0, _jclass* p1, sbyte* p2);

  /// <summary>
  /// Takes a field name and a JNI type signature; the returned id stays valid while the class is
  /// loaded.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jfieldID* GetFieldID(JNIEnv_* p0, _jclass* p1, sbyte* p2, sbyte* p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe _jobject* GetObjectField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2);

  /// <summary>
  /// Returns the Java boolean as a byte, 1 or 0.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe byte GetBooleanField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetIntField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe long GetLongField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetObjectField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2, _jobject* p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetBooleanField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2, byte p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetIntField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2, int p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void SetLongField(JNIEnv_* p0, _jobject* p1, _jfieldID* p2, long p3);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.dj* AppendStringLiteral(std.dj* p0, sbyte* p1);

  /// <summary>
  /// p3 carries the buffer size in and the needed size out. p1 is the domain SID and may be null
  /// for SIDs that do not need one.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CreateWellKnownSid(WELL_KNOWN_SID_TYPE p0, void* p1, void* p2, uint* p3);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.locale._Locimp* CreateLocaleImpl([MarshalAs(UnmanagedType.U1)] bool p0);

  [DllImport("msvcp140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.locale._Locimp* CloneLocaleImpl(std.locale._Locimp* p0);

  /// <summary>
  /// With a null token, it checks the calling thread's effective token. The membership answer is
  /// written to p2, while the return value only tells whether the check itself ran.
  /// </summary>
  [DllImport("advapi32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CheckTokenMembership(void* p0, void* p1, int* p2);

  /// <summary>
  /// Each successful CoInitialize on a thread needs a matching call to this on the same thread.
  /// </summary>
  [DllImport("ole32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void CoUninitialize();

  /// <summary>
  /// Sends control code p1 to a handle. p6 receives the number of bytes returned, and a null p7
  /// makes the call synchronous.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int DeviceIoControl(void* p0, uint p1, void* p2, uint p3, void* p4, uint p5, uint* p6, _OVERLAPPED* p7);

  /// <summary>
  /// Also returns a nonzero success value when COM was already set up on the thread; that case
  /// still needs CoUninitialize.
  /// </summary>
  [DllImport("ole32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CoInitialize(void* p0);

  /// <summary>
  /// Milliseconds since boot in 32 bits. The value wraps after about 49.7 days, so intervals must
  /// be taken as unsigned differences.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetTickCount();

  [DllImport("ole32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int FindNextFileW(void* p0, _WIN32_FIND_DATAW* p1);

  /// <summary>
  /// Returns INVALID_HANDLE_VALUE on failure; a valid handle has to be closed with FindClose.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* FindFirstFileW(char* p0, _WIN32_FIND_DATAW* p1);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetFileInformationByHandle(void* p0, _BY_HANDLE_FILE_INFORMATION* p1);

  /// <summary>
  /// Returns INVALID_FILE_ATTRIBUTES, with all bits set, on failure rather than 0.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetFileAttributesW(char* p0);

  /// <summary>
  /// The path can start with a long-path prefix. When the buffer is too small, the return is the
  /// size needed in characters.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe uint GetFinalPathNameByHandleW(void* p0, char* p1, uint p2, uint p3);

  /// <summary>
  /// Starts listing the hard-link names of a file. p2 carries the buffer size in characters in and
  /// the needed size out.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* FindFirstFileNameW(char* p0, uint p1, uint* p2, char* p3);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int GetVolumePathNameW(char* p0, char* p1, uint p2);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int FindNextFileNameW(void* p0, uint* p1, char* p2);

  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int wcscat_s(char* p0, ulong p1, char* p2);

  /// <summary>
  /// Removes only an empty directory. For a junction it removes the link itself, not the target.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int RemoveDirectoryW(char* p0);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int FlushFileBuffers(void* p0);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CreateDirectoryW(char* p0, _SECURITY_ATTRIBUTES* p1);

  /// <summary>
  /// The new link name comes first and the existing file second; both have to be on the same
  /// volume.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int CreateHardLinkW(char* p0, char* p1, _SECURITY_ATTRIBUTES* p2);

  /// <summary>
  /// p0 is the new link and p1 its target; flags in p2 choose a directory link. The result comes
  /// back as a byte rather than an int.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe byte CreateSymbolicLinkW(char* p0, char* p1, uint p2);

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int VerifyVersionInfoW(_OSVERSIONINFOEXW* p0, uint p1, ulong p2);

  /// <summary>
  /// Adds one field comparison to the condition mask that VerifyVersionInfoW reads; it is called
  /// once for each field being compared.
  /// </summary>
  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern ulong VerSetConditionMask(ulong p0, uint p1, byte p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* _getFiberPtrId();

  /// <summary>
  /// Runs the C runtime's exit-time cleanup, such as registered atexit functions, without ending
  /// the process. ShutdownNativeRuntime calls it only while nativeRuntimeStarted is set.
  /// </summary>
  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _cexit();

  [DllImport("kernel32.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void Sleep(uint p0);

  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void abort();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __security_init_cookie();

  [DllImport("vcruntime140.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

  [DllImport("ucrtbase.dll", ExactSpelling = false, PreserveSig = true, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void terminate();

  /// <summary>
  /// Takes an element count and an element size: the allocate methods pass 1 for bytes, 2 for
  /// UTF-16 chars and 48 for list nodes.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void* AllocateElements(ulong p0, ulong p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  /// <summary>
  /// Takes the pointer, the count and the element size, in the same order as AllocateElements. Each
  /// deallocate method passes the same element size as its matching allocate.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DeallocateElements(void* p0, ulong p1, ulong p2);

  /// <summary>
  /// resize calls this with 0 as the fill character.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ResizeString(std.ao* p0, ulong p1, sbyte p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseStringStorage(std.ap* p0, [MarshalAs(UnmanagedType.U1)] bool p1, ulong p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ap* AssignRange(std.ap* p0, std.ap* p1, ulong p2, ulong p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void TakeStorage(std.ap* p0, std.ap* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void ReleaseStringStorage(std.ao* p0, [MarshalAs(UnmanagedType.U1)] bool p1, ulong p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ao* AssignRange(std.ao* p0, std.ao* p1, ulong p2, ulong p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void TakeStorage(std.ao* p0, std.ao* p1);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanUpMonitorCallBack(RegisterMonitorCallBack* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanUpMonitorCompletionCallBack(RegisterMonitorCompletionCallBack* p0);

  // A block's first 8 bytes hold its function's address and the rest is the glue's: WinNative has nothing in it to release.
  internal static unsafe void CleanUpCallBack(RegisterCallBack* p0)
  {
  }

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanUpNotifyCallBack(RegisterNotifyCallBack* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanUpFilePropertyData(FilePropertyData* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void CleanUpVolumePropertyData(VolumePropertyData* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe javaJunctionDataInterface* InitJunctionDataInterface(javaJunctionDataInterface* p0, JNIEnv_* p1, _jobject* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ap* AppendRange(std.ap* p0, std.ap* p1, ulong p2, ulong p3);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.ap* bjt(std.ap* p0, ulong p1, ulong p2, std.ap* p3, ulong p4, ulong p5);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool bkh(CQueryContinue* p0);

  /// <summary>
  /// Fills the given buffer with reparse data for the path and returns false when it cannot.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool ReadReparseData(JunctionPoint* p0, std.ap* p1, _REPARSE_DATA_BUFFER* p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void DestroyList(std.mw* p0);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe std.na* BuyNode(std.nc* p0, long p1, long p2);

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool bpu();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool bpv();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void SetUpDefaultDomain();

  /// <summary>
  /// Runs the load stages after LoadLanguageSupport has counted the load. An exception thrown here
  /// reaches LoadLanguageSupport's catch blocks.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void RunLoadStages(DomainHooks.LanguageSupport* p0);

  /// <summary>
  /// Runs only after loadCount reaches zero, from OnProcessExit or from HandleUnloadFailure.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void RunFinalNativeTeardown();

  /// <summary>
  /// SetFiberValue calls this after clearing fiberHandle.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StoreFiberValue(object p0);

  /// <summary>
  /// IsFiberInitialized and the lock methods read the per-fiber object through this; a null result
  /// means no fiber state exists yet.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern object GetFiberObject();

  /// <summary>
  /// ExitFiberScope calls this once initDepth drops to zero.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ReleaseFiberState();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe int IsEqualGUID(_GUID* p0, _GUID* p1);

  /// <summary>
  /// IsWindows10OrGreater calls this with major 10 and minor and service pack 0.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool IsWindowsVersionOrGreater(ushort p0, ushort p1, ushort p2);

  /// <summary>
  /// RunAppExitCallback is the only caller here and is itself called from both unload paths.
  /// </summary>
  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _app_exit_callback();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _exit_callback();

  [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern unsafe void __ehvec_dtor(void* p0, ulong p1, ulong p2, delegate*<void*, void> p3);

  /// <summary>
  /// Counts in UTF-16 units, so the byte count is doubled: 5 characters move 10 bytes. Overlapping
  /// ranges work because memmove is used, and the destination pointer is returned.
  /// </summary>
  internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
  {
    return (char*)Module1.memmove(_S1, _S2, _N * 2UL);
  }

  internal static unsafe void DestroyExceptionPtr(std.exception_ptr* utmp)
  {
    Module1.__ExceptionPtrDestroy(utmp);
  }

  /// <summary>
  /// Copy-assignment form: _this takes _Rhs's exception and is returned, so calls can be chained.
  /// </summary>
  [SpecialName]
  internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* _this, std.exception_ptr* _Rhs)
  {
    Module1.__ExceptionPtrCopy(_this, _Rhs);
    return _this;
  }

  /// <summary>
  /// Placement form: nothing is allocated and _Where comes back unchanged, so the caller's memory
  /// has to hold _Size bytes already.
  /// </summary>
  internal static unsafe void* @new(ulong _Size, void* _Where)
  {
    return _Where;
  }

  /// <summary>
  /// A zero count returns the destination without calling memmove. Otherwise the count is doubled
  /// for 2-byte units: 3 characters move 6 bytes.
  /// </summary>
  internal static unsafe char* MoveChars(char* _First1, char* _First2, ulong _Count)
  {
    if (_Count == 0UL)
      return _First1;
    return (char*)Module1.memmove(_First1, _First2, _Count * 2UL);
  }

  /// <summary>
  /// Copies one 16-bit unit through ushort pointers.
  /// </summary>
  internal static unsafe void AssignChar(char* _Left, char* _Right)
  {
    *(ushort*) _Left = *(ushort*) _Right;
  }

  /// <summary>
  /// Same zero-count shortcut as MoveChars, but one byte per unit, so 3 units move 3 bytes.
  /// </summary>
  internal static unsafe sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count)
  {
    if (_Count == 0UL)
      return _First1;
    return (sbyte*)Module1.memmove(_First1, _First2, _Count);
  }

  internal static unsafe void AssignByte(sbyte* _Left, sbyte* _Right)
  {
    *_Left = *_Right;
  }

  /// <summary>
  /// Writes 0 into the first 8 bytes of the target and reads nothing from _Right, so the target
  /// keeps no link from the source.
  /// </summary>
  [SpecialName]
  internal static unsafe std._Container_base12* AssignContainer(std._Container_base12* _this, std._Container_base12* _Right)
  {
    *(long*) _this = 0L;
    return _this;
  }

  /// <summary>
  /// Copies the parent container's first 8 bytes into the iterator; a null parent leaves the
  /// iterator unchanged.
  /// </summary>
  internal static unsafe void AdoptContainer(std._Iterator_base12* _this, std._Container_base12* _Parent)
  {
    if (_Parent == null)
      return;
    *(long*) _this = *(long*) _Parent;
  }

  /// <summary>
  /// Returns the target untouched; there is nothing to copy.
  /// </summary>
  [SpecialName]
  internal static unsafe std.ce* AssignTrivial(std.ce* _this, std.ce* _Right)
  {
    return _this;
  }

  /// <summary>
  /// Bit 0 of A_0 decides whether the block is freed after cleanup: with flags 1,
  /// CleanUpMonitorCallBack runs and then 72 bytes go to delete; with flags 0, only the cleanup
  /// runs. The pointer is returned in both cases.
  /// </summary>
  internal static unsafe void* DestroyMonitorCallBack(RegisterMonitorCallBack* c, uint A_0)
  {
    Module1.CleanUpMonitorCallBack(c);
    if ((A_0 & 1U) != 0U)
      Module1.delete(c, 72UL);
    return c;
  }

  /// <summary>
  /// Same flag rule as DestroyMonitorCallBack: cleanup always runs, and bit 0 adds a 72-byte free.
  /// </summary>
  internal static unsafe void* DestroyMonitorCompletionCallBack(RegisterMonitorCompletionCallBack* _this, uint flags)
  {
    Module1.CleanUpMonitorCompletionCallBack(_this);
    if ((flags & 1U) != 0U)
      Module1.delete(_this, 72UL);
    return _this;
  }

  /// <summary>
  /// Hands over ownership: the pointer is read, then the buffer's slot is zeroed, so a later
  /// destroy on this buffer passes 0 to ReleaseMemory instead of the pointer the caller now owns.
  /// </summary>
  internal static unsafe sbyte* release(msclr.interop.details.char_buffer* utmp)
  {
    long num = *(long*) utmp;
    *(long*) utmp = 0L;
    return (sbyte*) num;
  }

  /// <summary>
  /// Reads the stored pointer without giving up ownership; destroy will still release it.
  /// </summary>
  internal static unsafe sbyte* get(msclr.interop.details.char_buffer* utmp)
  {
    return (sbyte*) *(long*) utmp;
  }

  /// <summary>
  /// Releases whatever pointer the buffer still holds, which is 0 after release.
  /// </summary>
  internal static unsafe void destroy(msclr.interop.details.char_buffer* _this)
  {
    Module1.ReleaseMemory((void*) *(long*) _this);
  }

  /// <summary>
  /// Stores a newly allocated block of _size bytes in the buffer's first 8 bytes and returns the
  /// buffer so calls can be chained.
  /// </summary>
  internal static unsafe msclr.interop.details.char_buffer* initialize(msclr.interop.details.char_buffer* byteptr, ulong _size)
  {
    *(long*) byteptr = (long) Module1.AllocateMemory(_size);
    return byteptr;
  }

  /// <summary>
  /// New positions are filled with the zero character.
  /// </summary>
  internal static unsafe void resize(std.ao* _this, ulong _Newsize)
  {
    Module1.ResizeString(_this, _Newsize, (sbyte) 0);
  }

  /// <summary>
  /// Empty body, as are the other destroy overloads that take a single storage pointer: calling
  /// them has no effect.
  /// </summary>
  internal static unsafe void destroy(std.el* _this)
  {
  }

  internal static unsafe void destroy(std.em* _this)
  {
  }

  internal static unsafe void destroy(std.ep* _this)
  {
  }

  internal static unsafe void destroy(std.eq* _this)
  {
  }

  internal static unsafe void destroy(std.et* _this)
  {
  }

  internal static unsafe void destroy(std.eu* _this)
  {
  }

  internal static unsafe void destroy(std.et._Bxty* _this)
  {
  }

  /// <summary>
  /// Returns the same address under another type, so the allocator is treated as sitting at offset
  /// 0 of the object.
  /// </summary>
  internal static unsafe std.ev* GetAllocator(std.el* _this)
  {
    return (std.ev*) _this;
  }

  internal static unsafe void destroy(std.eu._Bxty* _this)
  {
  }

  /// <summary>
  /// Returns _Other rather than _this.
  /// </summary>
  internal static unsafe std.ex* CopyAllocator(std.ex* _this, std.ex* _Other, std._Nil _Tag)
  {
    return _Other;
  }

  internal static unsafe std.ex* GetAllocator(std.em* _this)
  {
    return (std.ex*) _this;
  }

  internal static unsafe std.ex* GetConstAllocator(std.em* _this)
  {
    return (std.ex*) _this;
  }

  internal static unsafe std.ev* GetAllocator(std.ep* _this)
  {
    return (std.ev*) _this;
  }

  /// <summary>
  /// Element size 2 because the elements are UTF-16 characters; freeing 4 characters covers 8
  /// bytes.
  /// </summary>
  internal static unsafe void deallocate(std.ev* _this, char* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 2UL);
  }

  internal static unsafe std.ev* CopyAllocator(std.ev* _this, std.ev* _Other, std._Nil _Tag)
  {
    return _Other;
  }

  /// <summary>
  /// Same address, seen as the string's storage union.
  /// </summary>
  internal static unsafe std.et._Bxty* GetStorage(std.el* _this)
  {
    return (std.et._Bxty*) _this;
  }

  internal static unsafe std.et* GetValue(std.el* _this)
  {
    return (std.et*) _this;
  }

  internal static unsafe std.et* GetConstValue(std.el* _this)
  {
    return (std.et*) _this;
  }

  internal static unsafe std.ev* GetConstAllocator(std.el* _this)
  {
    return (std.ev*) _this;
  }

  internal static unsafe std.ex* GetAllocator(std.eq* _this)
  {
    return (std.ex*) _this;
  }

  internal static unsafe std.ex* GetConstAllocator(std.eq* _this)
  {
    return (std.ex*) _this;
  }

  /// <summary>
  /// Returns _this and ignores _Al, so rebinding copies nothing.
  /// </summary>
  internal static unsafe std.ff* RebindAllocator(std.ff* _this, std.ff* _Al)
  {
    return _this;
  }

  /// <summary>
  /// Element size 1 for byte strings, matching allocate on the same allocator type.
  /// </summary>
  internal static unsafe void deallocate(std.ex* _this, sbyte* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 1UL);
  }

  internal static unsafe std.eu._Bxty* GetStorage(std.em* _this)
  {
    return (std.eu._Bxty*) _this;
  }

  internal static unsafe std.eu* GetValue(std.em* _this)
  {
    return (std.eu*) _this;
  }

  internal static unsafe std.eu* GetConstValue(std.em* _this)
  {
    return (std.eu*) _this;
  }

  internal static unsafe std.et* GetValue(std.ep* _this)
  {
    return (std.et*) _this;
  }

  internal static unsafe std.et* GetConstValue(std.ep* _this)
  {
    return (std.et*) _this;
  }

  internal static unsafe std.ev* GetConstAllocator(std.ep* _this)
  {
    return (std.ev*) _this;
  }

  internal static unsafe std.fg* RebindAllocator(std.fg* _this, std.fg* _Al)
  {
    return _this;
  }

  internal static unsafe std.eu* GetValue(std.eq* _this)
  {
    return (std.eu*) _this;
  }

  internal static unsafe std.eu* GetConstValue(std.eq* _this)
  {
    return (std.eu*) _this;
  }

  /// <summary>
  /// One less than ulong.MaxValue / 2 (9223372036854775807), the largest count of 2-byte characters
  /// whose byte size still fits in 64 bits.
  /// </summary>
  internal static unsafe ulong max_size(std.ap* _this)
  {
    return 9223372036854775806UL;
  }

  /// <summary>
  /// One less than ulong.MaxValue, for 1-byte characters.
  /// </summary>
  internal static unsafe ulong max_size(std.ao* _this)
  {
    return 18446744073709551614UL;
  }

  internal static unsafe void deallocate(std.fg* _this, char* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 2UL);
  }

  [SpecialName]
  internal static unsafe std.fg* AssignAllocator(std.fg* _this, std.fg* _Al)
  {
    return _this;
  }

  internal static unsafe void deallocate(std.ff* _this, sbyte* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 1UL);
  }

  [SpecialName]
  internal static unsafe std.ff* AssignAllocator(std.ff* _this, std.ff* _Al)
  {
    return _this;
  }

  /// <summary>
  /// ulong.MaxValue / 2 rounded down: any larger count of 2-byte elements would overflow when
  /// multiplied by 2.
  /// </summary>
  internal static unsafe ulong max_size(std.ev* _this, std._Nil _Tag)
  {
    return 9223372036854775807UL;
  }

  /// <summary>
  /// Requests _Count elements of 2 bytes each, so 4 characters ask for 8 bytes.
  /// </summary>
  internal static unsafe char* allocate(std.ev* _this, ulong _Count)
  {
    return (char*) Module1.AllocateElements(_Count, 2UL, true);
  }

  /// <summary>
  /// With 1-byte elements, every 64-bit count is a valid byte size.
  /// </summary>
  internal static unsafe ulong max_size(std.ex* _this, std._Nil _Tag)
  {
    return ulong.MaxValue;
  }

  /// <summary>
  /// Requests _Count single bytes.
  /// </summary>
  internal static unsafe sbyte* allocate(std.ex* _this, ulong _Count)
  {
    return (sbyte*) Module1.AllocateElements(_Count, 1UL, true);
  }

  internal static unsafe ulong max_size(std.fg* _Al)
  {
    return 9223372036854775807UL;
  }

  internal static unsafe ulong max_size(std.ff* _Al)
  {
    return ulong.MaxValue;
  }

  internal static unsafe char* allocate(std.fg* _this, ulong _Count)
  {
    return (char*) Module1.AllocateElements(_Count, 2UL, true);
  }

  internal static unsafe sbyte* allocate(std.ff* _this, ulong _Count)
  {
    return (sbyte*) Module1.AllocateElements(_Count, 1UL, true);
  }

  internal static unsafe ulong GetMaxSize(std.fg* _this)
  {
    return 9223372036854775807UL;
  }

  internal static unsafe ulong GetMaxSize(std.ff* _this)
  {
    return ulong.MaxValue;
  }

  internal static unsafe std.ev* fancy(std.ev* _Val)
  {
    return _Val;
  }

  internal static unsafe std.ap* fancy(std.ap* _Val)
  {
    return _Val;
  }

  internal static unsafe std.ex* fancy(std.ex* _Val)
  {
    return _Val;
  }

  internal static unsafe std.ao* fancy(std.ao* _Val)
  {
    return _Val;
  }

  /// <summary>
  /// Returns _this without reading _Right.
  /// </summary>
  internal static unsafe std.ex* ConvertAllocator(std.ex* _this, std.ff* _Right)
  {
    return _this;
  }

  internal static unsafe char** unfancy(char** _Val)
  {
    return _Val;
  }

  internal static unsafe void destroy(std.ev* _this, char** _Ptr)
  {
  }

  internal static unsafe char* unfancy(char* _Ptr)
  {
    return _Ptr;
  }

  /// <summary>
  /// A null _Ptr is skipped; otherwise the 8-byte pointer stored at copy_ptr is written to _Ptr.
  /// </summary>
  internal static unsafe void construct(std.ev* _this, char** _Ptr, char** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  internal static unsafe sbyte** unfancy(sbyte** _Val)
  {
    return _Val;
  }

  internal static unsafe void destroy(std.ex* _this, sbyte** _Ptr)
  {
  }

  internal static unsafe sbyte* unfancy(sbyte* _Ptr)
  {
    return _Ptr;
  }

  /// <summary>
  /// Same null-skip and 8-byte copy as the char overload, for byte pointers.
  /// </summary>
  internal static unsafe void construct(std.ex* _this, sbyte** _Ptr, sbyte** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  internal static unsafe std.ev* ConvertAllocator(std.ev* _this, std.fg* _Right)
  {
    return _this;
  }

  internal static unsafe std.ev* SelectAllocator(std.ev* _this) => _this;

  internal static unsafe std.ex* SelectAllocator(std.ex* _this) => _this;

  internal static unsafe std.fg* SelectAllocator(std.fg* _this) => _this;

  internal static unsafe std.ff* SelectAllocator(std.ff* _this) => _this;

  internal static unsafe std.et._Bxty* AsStorage(std.et._Bxty* _this) => _this;

  internal static unsafe std.eu._Bxty* AsStorage(std.eu._Bxty* _this) => _this;

  internal static unsafe std.ev* addressof(std.ev* _Arg) => _Arg;

  internal static unsafe std.ex* addressof(std.ex* _Arg) => _Arg;

  internal static unsafe std.ff* addressof(std.ff* _Arg) => _Arg;

  internal static unsafe void destroy(std.fg* _Al, char** _Ptr)
  {
  }

  internal static unsafe char** to_address(char** _Arg) => _Arg;

  internal static unsafe void construct(std.fg* _Al, char** _Ptr, char** _Other_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) _Other_ptr;
  }

  internal static unsafe void destroy(std.ff* _Al, sbyte** _Ptr)
  {
  }

  internal static unsafe sbyte** to_address(sbyte** _Arg) => _Arg;

  internal static unsafe void construct(std.ff* _Al, sbyte** _Ptr, sbyte** _Other_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) _Other_ptr;
  }

  internal static unsafe std.fg* addressof(std.fg* _Arg) => _Arg;

  internal static unsafe std.ev* AssignAllocator(std.ev* _this, std.ev* _Right) => _this;

  internal static unsafe std.ex* AssignAllocator(std.ex* _this, std.ex* _Right) => _this;

  internal static unsafe void destroy_pointer(std.fg* _this, char** _Ptr)
  {
  }

  /// <summary>
  /// Same rule as construct: nothing happens for a null _Ptr.
  /// </summary>
  internal static unsafe void construct_pointer(std.fg* _this, char** _Ptr, char** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  internal static unsafe void destroy_pointer(std.ff* _this, sbyte** _Ptr)
  {
  }

  internal static unsafe void construct_pointer(std.ff* _this, sbyte** _Ptr, sbyte** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  /// <summary>
  /// Nonzero on success; when it returns 0 the reason is in GetLastError.
  /// </summary>
  internal static unsafe int DeleteFile(char* lpFileName)
  {
    return Module1.DeleteFileW(lpFileName);
  }

  /// <summary>
  /// The self-check skips the copy when both pointers are the same. Otherwise the whole of _Right
  /// is copied, from offset 0 with the largest possible count.
  /// </summary>
  internal static unsafe std.ao* AssignString(std.ao* _this, std.ao* _Right)
  {
    if (_this != _Right)
      Module1.AssignRange(_this, _Right, 0UL, ulong.MaxValue);
    return _this;
  }

  internal static unsafe void destroy(std.em* _this, std.ex* _Al)
  {
  }

  /// <summary>
  /// Copies all of _Right through the same range call as AssignString, without the self-check.
  /// </summary>
  internal static unsafe std.ao* assign(std.ao* _this, std.ao* _Right)
  {
    return Module1.AssignRange(_this, _Right, 0UL, ulong.MaxValue);
  }

  /// <summary>
  /// No allocator of this kind orders before another, which matches equal always returning true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool less(std.ex* _Left, std.ex* _Right)
  {
    return false;
  }

  internal static unsafe void swap(std.ex* _Left, std.ex* _Right)
  {
  }

  /// <summary>
  /// Every allocator of this kind compares equal, so memory taken through one can be returned
  /// through another.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.ex* _Left, std.ex* _Right)
  {
    return true;
  }

  internal static unsafe void swap(std.ex* _Left, std.ex* _Right, std.bd _Tag)
  {
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.ff* _Left, std.ff* _Right)
  {
    return true;
  }

  /// <summary>
  /// Empty: iterators of this base keep no link to their container.
  /// </summary>
  internal static unsafe void Adopt(std._Iterator_base0* _this, void* _Pcont)
  {
  }

  /// <summary>
  /// The self-check matters: without it, _this would release its own storage and then take that
  /// already released storage from itself. Otherwise the old buffer is freed first and _Right's
  /// storage is then moved over.
  /// </summary>
  internal static unsafe std.ao* MoveAssignString(std.ao* _this, std.ao* _Right)
  {
    if (_this != _Right)
    {
      Module1.ReleaseStringStorage(_this, true, 0UL);
      Module1.TakeStorage(_this, _Right);
    }
    return _this;
  }

  /// <summary>
  /// The iterator holds the raw byte pointer in its first 8 bytes.
  /// </summary>
  internal static unsafe sbyte* GetPointer(std.bb* _This)
  {
    return (sbyte*) *(long*) _This;
  }

  internal static unsafe void destroy_storage(std.em* _this, std.ex* _Al)
  {
  }

  internal static unsafe sbyte* GetPointer(std.az* _This)
  {
    return (sbyte*) *(long*) _This;
  }

  /// <summary>
  /// Only _Parg is stored in the iterator; _Pstring is not read.
  /// </summary>
  internal static unsafe std.bb* Seek(std.bb* _This, sbyte* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) _This = (long) _Parg;
    return _This;
  }

  internal static unsafe sbyte* address(std.ex* _this, sbyte* _Val)
  {
    return _Val;
  }

  internal static unsafe sbyte* to_address(sbyte* _Val)
  {
    return _Val;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.az* _Left, std.az* _Right)
  {
    // Two iterators are equal when they hold the same address.
    return *(long*) _Left == *(long*) _Right;
  }

  internal static unsafe std.az* Seek(std.az* _This, sbyte* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) _This = (long) _Parg;
    return _This;
  }

  /// <summary>
  /// Empty: no compatibility check is made.
  /// </summary>
  internal static unsafe void compat(std.az* _Left, std.az* _Right)
  {
  }

  internal static unsafe void verify_range(std.ex* _Left, std.ex* _Right)
  {
  }

  internal static unsafe sbyte* addressof(sbyte* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Byte iterators, so the difference in addresses is the element count: 0x1010 minus 0x1000 gives
  /// 16.
  /// </summary>
  internal static unsafe long difference(std.az* _Left, std.az* _Right)
  {
    return *(long*) _Left - *(long*) _Right;
  }

  internal static unsafe long difference(std.bb* _Left, std.az* _Right)
  {
    return *(long*) _Left - *(long*) _Right;
  }

  internal static unsafe void verify_range(std.ex* _Left, std.ex* _Right, std.bc _Tag)
  {
  }

  internal static unsafe std.ex* CopyAssign(std.ex* _this, std.ex* _Right)
  {
    return _this;
  }

  /// <summary>
  /// Returns true unconditionally.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShellStop()
  {
    return true;
  }

  /// <summary>
  /// Same flag rule as the other Destroy methods: cleanup always, plus a 72-byte free when bit 0 is
  /// set.
  /// </summary>
  internal static unsafe void* DestroyNotifyCallBack(RegisterNotifyCallBack* c, uint A_0)
  {
    Module1.CleanUpNotifyCallBack(c);
    if ((A_0 & 1U) != 0U)
      Module1.delete(c, 72UL);
    return c;
  }

  /// <summary>
  /// Because CleanUpCallBack does nothing, the only effect with bit 0 set is freeing the 72 bytes.
  /// </summary>
  internal static unsafe void* DestroyCallBack(RegisterCallBack* _this, uint flags)
  {
    Module1.CleanUpCallBack(_this);
    if ((flags & 1U) != 0U)
      Module1.delete(_this, 72UL);
    return _this;
  }

  internal static unsafe void InvokeCallBack(RegisterCallBack* _this, char* text)
  {
    // The block's first 8 bytes hold the address of its cdecl function, which takes the block and
    // a null-terminated UTF-16 text.
    ((delegate* unmanaged[Cdecl]<RegisterCallBack*, char*, void>) *(long*) _this)(_this, text);
  }

  /// <summary>
  /// Same dispatch as InvokeCallBack, with the monitor block as the function's first argument.
  /// </summary>
  internal static unsafe void InvokeMonitorCallBack(RegisterMonitorCallBack* _this, char* text)
  {
    ((delegate* unmanaged[Cdecl]<RegisterMonitorCallBack*, char*, void>) *(long*) _this)(_this, text);
  }

  /// <summary>
  /// The stored function has to accept a null text argument.
  /// </summary>
  internal static unsafe void InvokeMonitorCompletionCallBack(RegisterMonitorCompletionCallBack* _this)
  {
    // A completion carries no text, so null is passed.
    ((delegate* unmanaged[Cdecl]<RegisterMonitorCompletionCallBack*, char*, void>) *(long*) _this)(_this, null);
  }

  /// <summary>
  /// Returns 0 for a usable size and a negative failure code otherwise. With cchMax 5, a cchDest of
  /// 5 passes, while 0 or 10 fail. pszDest is not read.
  /// </summary>
  internal static unsafe int ValidateBufferSize(char* pszDest, ulong cchDest, ulong cchMax)
  {
    int result = 0;
    if (cchDest == 0UL || cchDest > cchMax)
      result = -2147024809;
    return result;
  }

  /// <summary>
  /// Both Java strings are converted before the call. A wrapper result of exactly 1 becomes 1 for
  /// Java, and any other value, such as 0 or 2, becomes 0.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateUser(JNIEnv_* env, _jobject* jobj, _jstring* user, _jstring* password)
  {
    return (byte) (ImpersonateAPI.Instance.ImpersonateUser(Tools.StringConverters.GetStringFromJava(env, user), Tools.StringConverters.GetStringFromJava(env, password)) == 1 ? 1 : 0);
  }

  /// <summary>
  /// Only a wrapper result of 1 reports success to Java.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_ImpersonateCurrentUser(JNIEnv_* jn, _jobject* jobj)
  {
    return (byte) (ImpersonateAPI.Instance.ImpersonateCurrentUser() == 1 ? 1 : 0);
  }

  /// <summary>
  /// Only a wrapper result of 1 reports success to Java.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RevertToSelf(JNIEnv_* jn, _jobject* jobj)
  {
    return (byte) (ImpersonateAPI.Instance.Revert() == 1 ? 1 : 0);
  }

  /// <summary>
  /// A new ProcessWrapper is created for each call, and nothing is returned to Java.
  /// </summary>
  internal static unsafe void Java_com_lorreza_util_windows_WindowsProcess_ShutdownSystem(JNIEnv_* jn, _jobject* jobj)
  {
    new WinNative.ProcessWrapper().ShutdownSystem();
  }

  /// <summary>
  /// A new ProcessWrapper for each call; only a result of 1 maps to true.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_IsCurrentUserAdmin(JNIEnv_* jn, _jobject* jobj)
  {
    return (byte) (new WinNative.ProcessWrapper().IsCurrentUserAdmin() == 1 ? 1 : 0);
  }

  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsProcessNative_RestartSystem(JNIEnv_* jn, _jobject* jobj)
  {
    new WinNative.ProcessWrapper().RestartSystem();
  }

  /// <summary>
  /// The .NET string from the wrapper is copied into a new Java string through CopyDotNetString,
  /// and that Java string is returned.
  /// </summary>
  internal static unsafe _jstring* Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetCurrentUserHome(JNIEnv_* jn, _jobject* jobj)
  {
    WinNative.EnvironmentWrapper environment = new WinNative.EnvironmentWrapper();
    return Tools.StringConverters.CopyDotNetString(jn, environment.GetCurrentUserHome());
  }

  /// <summary>
  /// The wrapper's value is returned to Java unchanged as a long.
  /// </summary>
  internal static unsafe long Java_com_lorreza_util_windows_nativeifs_WindowsInfoNative_GetSystemIdleTime(JNIEnv_* jn, _jobject* jobj)
  {
    return new WinNative.EnvironmentWrapper().GetSystemIdleTime();
  }

  /// <summary>
  /// Returns the manager's int result to Java unchanged.
  /// </summary>
  internal static unsafe int Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_AddWatcher(JNIEnv_* jn, _jobject* jobj)
  {
    return WinNative.FileSystemWatcherManager.AddWatcher();
  }

  /// <summary>
  /// Looks up the shared manager on each call and passes the index straight through.
  /// </summary>
  internal static unsafe int Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetNotifyFilter(JNIEnv_* jn, _jobject* jobj, int index)
  {
    return WinNative.FileSystemWatcherManager.GetInstance().getNotifyFilter(index);
  }

  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetNotifyFilter(JNIEnv_* jn, _jobject* jobj, int index, int value)
  {
    WinNative.FileSystemWatcherManager.GetInstance().setNotifyFilter(index, value);
  }

  /// <summary>
  /// The watcher at index is fetched with op_Subscript, and its bool becomes 1 or 0.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetIncludeSubdirectories(JNIEnv_* jn, _jobject* jobj, int index)
  {
    return (byte) (WinNative.FileSystemWatcherManager.GetInstance().op_Subscript(index).IncludeSubdirectories ? 1 : 0);
  }

  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_SetIncludeSubdirectories(JNIEnv_* jn, _jobject* jobj, int index, byte value)
  {
    // Only exactly 1 counts as true: a Java byte of 2 sets the property to false.
    bool include = value == 1;
    WinNative.FileSystemWatcherManager.GetInstance().op_Subscript(index).IncludeSubdirectories = include;
  }

  /// <summary>
  /// The manager's bool becomes 1 or 0 for Java.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WindowsFileWatcherNative_GetEnableRaisingEvents(JNIEnv_* jn, _jobject* jobj, int index)
  {
    return (byte) (WinNative.FileSystemWatcherManager.GetInstance().getEnableRaisingEvents(index) ? 1 : 0);
  }

  /// <summary>
  /// Same flag rule as the other Destroy methods, but the free covers 144 bytes.
  /// </summary>
  internal static unsafe void* DestroyFilePropertyData(FilePropertyData* c, uint A_0)
  {
    Module1.CleanUpFilePropertyData(c);
    if ((A_0 & 1U) != 0U)
      Module1.delete(c, 144UL);
    return c;
  }

  /// <summary>
  /// The six date and time parts are passed unchanged to a new FileTools, and its long result is
  /// returned.
  /// </summary>
  internal static unsafe long Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_TestGetTime(JNIEnv_* env, _jobject* @object, int year, int month, int day, int hours, int min, int secounds)
  {
    return new WinNative.FileTools().TestGetTime(year, month, day, hours, min, secounds);
  }

  /// <summary>
  /// The 32-bit unsigned code is widened to long, so it stays non-negative in Java: a code of 5
  /// arrives as 5.
  /// </summary>
  internal static unsafe long Java_com_lorreza_util_windows_nativeifs_WinFilePropertiesNative_GetLastError(JNIEnv_* env, _jobject* @object)
  {
    return Module1.GetLastError();
  }

  /// <summary>
  /// Same flag rule as the other Destroy methods, with a 232-byte free.
  /// </summary>
  internal static unsafe void* DestroyVolumePropertyData(VolumePropertyData* c, uint A_0)
  {
    Module1.CleanUpVolumePropertyData(c);
    if ((A_0 & 1U) != 0U)
      Module1.delete(c, 232UL);
    return c;
  }

  /// <summary>
  /// The Java string is converted first; only a result of exactly 1 becomes true.
  /// </summary>
  internal static unsafe byte Java_com_lorreza_util_windows_nativeifs_WinVolumePropertiesNative_GetIsBiosBoot(JNIEnv_* env, _jobject* @object, _jstring* jdriveIndex)
  {
    return (byte) (new WinNative.VolumeTools().isBiosBoot(Tools.StringConverters.GetStringFromJava(env, jdriveIndex)) == 1 ? 1 : 0);
  }

  /// <summary>
  /// Goes through the Moniter.inst() instance, so start and stop act on the same object.
  /// </summary>
  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStart(JNIEnv_* env, _jobject* @object)
  {
    Moniter.inst().MoniterStart();
  }

  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_MoniterStop(JNIEnv_* env, _jobject* @object)
  {
    Moniter.inst().MoniterStop();
  }

  /// <summary>
  /// Asks the same instance to list drives; nothing comes back to Java through this call.
  /// </summary>
  internal static unsafe void Java_com_lorreza_util_windows_nativeifs_WindowsWMINative_GetAllDrives(JNIEnv_* env, _jobject* @object)
  {
    Moniter.inst().ListAllDrives();
  }

  /// <summary>
  /// Runs the native initializer on the caller's block and returns that block.
  /// </summary>
  internal static unsafe javaJunctionDataInterface* CreateJunctionDataInterface(javaJunctionDataInterface* c, JNIEnv_* env, _jobject* @object)
  {
    Module1.InitJunctionDataInterface(c, env, @object);
    return c;
  }

  /// <summary>
  /// Returns 0 unconditionally.
  /// </summary>
  internal static unsafe int GetEncoding(std.kv* _this)
  {
    return 0;
  }

  /// <summary>
  /// Returns 6 unconditionally.
  /// </summary>
  internal static unsafe int GetMaxLength(std.kv* _this)
  {
    return 6;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsAlwaysNoConversion(std.kv* _this)
  {
    return false;
  }

  /// <summary>
  /// Sets *_Mid2 to _First2, so no bytes are written. It returns 0 when the state's first 16-bit
  /// value is 0 or 1, and 2 otherwise: a state of 3 gives 2.
  /// </summary>
  internal static unsafe int Unshift(std.kv* _this, _Mbstatet* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
  {
    *_Mid2 = _First2;
    if (1U >= *(ushort*) _State)
      return 0;
    return 2;
  }

  /// <summary>
  /// Same self-check and whole-string copy as the other AssignString overload, for this string
  /// type.
  /// </summary>
  internal static unsafe std.ap* AssignString(std.ap* _this, std.ap* _Right)
  {
    if (_this != _Right)
      Module1.AssignRange(_this, _Right, 0UL, ulong.MaxValue);
    return _this;
  }

  /// <summary>
  /// Same order as the other MoveAssignString: release own storage, then take _Right's, skipped
  /// when both are the same string.
  /// </summary>
  internal static unsafe std.ap* MoveAssignString(std.ap* _this, std.ap* _Right)
  {
    if (_this != _Right)
    {
      Module1.ReleaseStringStorage(_this, true, 0UL);
      Module1.TakeStorage(_this, _Right);
    }
    return _this;
  }

  /// <summary>
  /// The char iterator holds its raw pointer in its first 8 bytes.
  /// </summary>
  internal static unsafe char* GetPointer(std.ba* _This)
  {
    return (char*) *(long*) _This;
  }

  internal static unsafe void destroy(std.el* _this, std.ev* _Al)
  {
  }

  internal static unsafe void destroy_storage(std.el* _this, std.ev* _Al)
  {
  }

  internal static unsafe std.ap* assign(std.ap* _this, std.ap* _Right)
  {
    return Module1.AssignRange(_this, _Right, 0UL, ulong.MaxValue);
  }

  internal static unsafe char* GetPointer(std.ay* _This)
  {
    return (char*) *(long*) _This;
  }

  /// <summary>
  /// Stores _Parg and ignores _Pstring, like the byte version.
  /// </summary>
  internal static unsafe std.ba* Seek(std.ba* _This, char* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) _This = (long) _Parg;
    return _This;
  }

  internal static unsafe char* address(std.ev* _this, char* _Val)
  {
    return _Val;
  }

  internal static unsafe char* to_address(char* _Val)
  {
    return _Val;
  }

  /// <summary>
  /// Equality compares the stored addresses.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.ay* _Left, std.ay* _Right)
  {
    return *(long*) _Left == *(long*) _Right;
  }

  internal static unsafe std.ay* Seek(std.ay* _This, char* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) _This = (long) _Parg;
    return _This;
  }

  internal static unsafe void compat(std.ay* _Left, std.ay* _Right)
  {
  }

  internal static void NoOperation()
  {
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool less(std.ev* _Left, std.ev* _Right)
  {
    return false;
  }

  internal static unsafe void verify_range(std.ev* _Left, std.ev* _Right)
  {
  }

  internal static unsafe void swap(std.ev* _Left, std.ev* _Right)
  {
  }

  internal static unsafe char* addressof(char* _Val)
  {
    return _Val;
  }

  /// <summary>
  /// The address gap in bytes is halved to count UTF-16 characters: 0x1010 minus 0x1000 gives 16
  /// bytes, which is 8 characters. Subtraction binds tighter than the shift.
  /// </summary>
  internal static unsafe long difference(std.ay* _Left, std.ay* _Right)
  {
    return *(long*) _Left - *(long*) _Right >> 1;
  }

  /// <summary>
  /// Same halving as the other char difference, taken between two iterator types.
  /// </summary>
  internal static unsafe long difference(std.ba* _Left, std.ay* _Right)
  {
    return *(long*) _Left - *(long*) _Right >> 1;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.ev* _Left, std.ev* _Right)
  {
    return true;
  }

  internal static unsafe void verify_range(std.ev* _Left, std.ev* _Right, std.bc _Tag)
  {
  }

  internal static unsafe void swap(std.ev* _Left, std.ev* _Right, std.bd _Tag)
  {
  }

  internal static unsafe std.ev* CopyAssign(std.ev* _this, std.ev* _Right)
  {
    return _this;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.fg* _Left, std.fg* _Right)
  {
    return true;
  }

  internal static unsafe IQueryContinue* AsQueryContinue(IQueryContinue* _this) => _this;

  internal static unsafe IUnknown* AsUnknown(IUnknown* _this) => _this;

  /// <summary>
  /// Fixed counts: AddRef reports 1 and Release reports 0, and neither changes anything, so the
  /// object's lifetime does not follow COM reference counting.
  /// </summary>
  internal static unsafe uint AddRef(CQueryContinue* _this) => 1;

  internal static unsafe uint Release(CQueryContinue* _this) => 0;

  /// <summary>
  /// Returns 1 when bkh reports true and 0 when it reports false.
  /// </summary>
  internal static unsafe int QueryContinue(CQueryContinue* _this)
  {
    int result = 0;
    if (Module1.bkh(_this))
      result = 1;
    return result;
  }

  /// <summary>
  /// Turns IsEqualGUID's int into a bool: any nonzero result means equal.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GuidsEqual(_GUID* guidOne, _GUID* guidOther)
  {
    return Module1.IsEqualGUID(guidOne, guidOther) != 0;
  }

  internal static unsafe IUserNotificationCallback* AsUserNotificationCallback(IUserNotificationCallback* _this) => _this;

  /// <summary>
  /// Same fixed reference counts as the CQueryContinue pair.
  /// </summary>
  internal static unsafe uint AddRef(CUserNotificationCallback* _this) => 1;

  internal static unsafe uint Release(CUserNotificationCallback* _this) => 0;

  /// <summary>
  /// Passes result, _Off, _N0 and _Right, followed by 0 and ulong.MaxValue, to bjt, and returns
  /// what bjt returns.
  /// </summary>
  internal static unsafe std.ap* substr(std.ap* result, ulong _Off, ulong _N0, std.ap* _Right)
  {
    return Module1.bjt(result, _Off, _N0, _Right, 0UL, ulong.MaxValue);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsWindows10OrGreater()
  {
    return Module1.IsWindowsVersionOrGreater(10, 0, 0);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool HasReparseTag(JunctionPoint* _this, std.ap* path, uint reparse_tag)
  {
    // Reads up to 4096 bytes of reparse data. The first 32-bit field of the buffer is the reparse
    // tag, which is compared with the requested tag. If the read fails, the result is false. The
    // buffer is released either way.
    _REPARSE_DATA_BUFFER* reparseDataBuffer = (_REPARSE_DATA_BUFFER*) Module1.AllocateMemory(4096UL);
    bool hasTag = Module1.ReadReparseData(_this, path, reparseDataBuffer) && *(int*) reparseDataBuffer == (int) reparse_tag;
    Module1.ReleaseMemory(reparseDataBuffer);
    return hasTag;
  }

  /// <summary>
  /// The string lives 16 bytes past the start of the node that the iterator points at.
  /// </summary>
  internal static unsafe std.ap* GetValue(std.mx* _This)
  {
    return (std.ap*) (*(long*) _This + 16L);
  }

  /// <summary>
  /// Iterators differ when they hold different node addresses.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NotEqual(std.my* _Left, std.my* _Right)
  {
    return *(long*) _Left != *(long*) _Right;
  }

  /// <summary>
  /// Copies the list's first 8 bytes, the head node pointer, into the iterator.
  /// </summary>
  internal static unsafe std.mx* MakeIterator(std.mw* _This, std.mx* _Mycont)
  {
    *(long*) _Mycont = *(long*) _This;
    return _Mycont;
  }

  /// <summary>
  /// Frees one 48-byte node whose address is held in the first 8 bytes of _This.
  /// </summary>
  internal static unsafe void FreeNode(std.mz* _This)
  {
    Module1.DeallocateElements((void*) *(long*) _This, 1UL, 48UL);
  }

  /// <summary>
  /// Stores only the node pointer; _Plist is not read.
  /// </summary>
  internal static unsafe std.mx* InitIterator(std.mx* _This, std.na* _Pnode, std.nb* _Plist)
  {
    *(long*) _This = (long) _Pnode;
    return _This;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(std.my* _Left, std.my* _Right)
  {
    return *(long*) _Left == *(long*) _Right;
  }

  internal static unsafe std.ap* GetValue(std.my* _This)
  {
    return (std.ap*) (*(long*) _This + 16L);
  }

  /// <summary>
  /// The head node pointer sits at offset 0 of the list, so the list's own address serves as a
  /// pointer to it.
  /// </summary>
  internal static unsafe std.na** GetHeadPointer(std.nc* _This)
  {
    return (std.na**) _This;
  }

  internal static unsafe std.nb* GetList(std.nc* _This)
  {
    return (std.nb*) _This;
  }

  /// <summary>
  /// Frees one 48-byte node whose address is held at the start of the list, which is the head node.
  /// </summary>
  internal static unsafe void FreeNode(std.nc* _This)
  {
    Module1.DeallocateElements((void*) *(long*) _This, 1UL, 48UL);
  }

  /// <summary>
  /// The next-node link is at offset 0 of each node.
  /// </summary>
  internal static unsafe std.na** GetNextNode(std.na* _Pnode)
  {
    return (std.na**) _Pnode;
  }

  internal static unsafe void destroy(std.mw* _This)
  {
    Module1.DestroyList(_This);
  }

  /// <summary>
  /// Moves by _Off characters, 2 bytes each: an offset of 3 adds 6 bytes, and a negative offset
  /// moves back.
  /// </summary>
  internal static unsafe std.ba* Advance(std.ba* _This, long _Off)
  {
    *(long*) _This = *(long*) _This + _Off * 2L;
    return _This;
  }

  internal static unsafe std.nb* GetList(std.ne* _This)
  {
    return (std.nb*) _This;
  }

  internal static unsafe std.nd* InitIterator(std.nd* _This, std.na* _Pnode, std.nb* _Plist)
  {
    *(long*) _This = (long) _Pnode;
    return _This;
  }

  internal static unsafe std.my* InitIterator(std.my* _This, std.na* _Pnode, std.nb* _Plist)
  {
    *(long*) _This = (long) _Pnode;
    return _This;
  }

  internal static unsafe std.na** GetNodeLink(std.na* _Pnode)
  {
    return (std.na**) _Pnode;
  }

  /// <summary>
  /// Frees the given node as one 48-byte element.
  /// </summary>
  internal static unsafe void FreeNode(std.nc* _This, std.na* _Pnode)
  {
    Module1.DeallocateElements(_Pnode, 1UL, 48UL);
  }

  /// <summary>
  /// Same doubling as the other Advance: an offset of 3 adds 6 bytes.
  /// </summary>
  internal static unsafe std.ay* Advance(std.ay* _This, long _Off)
  {
    *(long*) _This = *(long*) _This + _Off * 2L;
    return _This;
  }

  internal static unsafe std.mq* InitIterator(std.mq* _This, std.na* _Pnode, std.nb* _Plist)
  {
    *(long*) _This = (long) _Pnode;
    return _This;
  }

  /// <summary>
  /// Frees _Count nodes of 48 bytes each.
  /// </summary>
  internal static unsafe void deallocate(std.nf* _This, std.na* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 48UL);
  }

  internal static unsafe std.nf* GetAllocator(std.nc* _This)
  {
    return (std.nf*) _This;
  }

  /// <summary>
  /// Passes 0 for both link arguments.
  /// </summary>
  internal static unsafe std.na* BuyHeadNode(std.nc* _This)
  {
    return Module1.BuyNode(_This, 0L, 0L);
  }

  internal static unsafe std.nf* GetAllocator(std.ne* _This)
  {
    return (std.nf*) _This;
  }

  internal static unsafe void deallocate(std.ng* _This, std.na* _Ptr, ulong _Count)
  {
    Module1.DeallocateElements(_Ptr, _Count, 48UL);
  }

  /// <summary>
  /// Requests _Count nodes of 48 bytes each, so 2 nodes take 96 bytes.
  /// </summary>
  internal static unsafe std.na* allocate(std.nf* _This, ulong _Count)
  {
    return (std.na*) Module1.AllocateElements(_Count, 48UL, true);
  }

  internal static unsafe std.na* allocate(std.ng* _This, ulong _Count)
  {
    return (std.na*) Module1.AllocateElements(_Count, 48UL, true);
  }

  internal static unsafe std.na** unfancy(std.na** _Val)
  {
    return _Val;
  }

  internal static unsafe void destroy(std.nf* _Al, std.na** _Ptr)
  {
  }

  internal static unsafe std.ap* forward(std.ap* _Val)
  {
    return _Val;
  }

  /// <summary>
  /// Skips a null _Ptr; otherwise copies the 8-byte node pointer.
  /// </summary>
  internal static unsafe void construct(std.nf* _This, std.na** _Ptr, std.na** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  /// <summary>
  /// Reads the node address held in the iterator's first 8 bytes.
  /// </summary>
  internal static unsafe std.na* GetNode(std.mq* _This)
  {
    return (std.na*) *(long*) _This;
  }

  internal static unsafe std.nf* SelectAllocator(std.nf* _This)
  {
    return _This;
  }

  internal static unsafe std.ng* SelectAllocator(std.ng* _This)
  {
    return _This;
  }

  /// <summary>
  /// ulong.MaxValue / 48 rounded down, so that the count times the 48-byte node size still fits in
  /// 64 bits.
  /// </summary>
  internal static unsafe ulong max_size(std.mw* _This)
  {
    return 384307168202282325UL;
  }

  internal static unsafe ulong max_size(std.nf* _This, std._Nil _Tag)
  {
    return 384307168202282325UL;
  }

  internal static unsafe std.nf* GetConstAllocator(std.nc* _Other)
  {
    return (std.nf*) _Other;
  }

  internal static unsafe std.nf* GetConstAllocator(std.ne* allocator)
  {
    return (std.nf*) allocator;
  }

  internal static unsafe ulong max_size(std.ng* _Al)
  {
    return 384307168202282325UL;
  }

  internal static unsafe ulong GetMaxSize(std.ng* _This)
  {
    return 384307168202282325UL;
  }

  internal static unsafe void destroy(std.ng* _Al, std.na** _Ptr)
  {
  }

  internal static unsafe std.na** to_address(std.na** _Arg)
  {
    return _Arg;
  }

  internal static unsafe void construct(std.ng* _Al, std.na** _Ptr, std.na** _Other_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) _Other_ptr;
  }

  /// <summary>
  /// Returns the raw character pointer held in the iterator.
  /// </summary>
  internal static unsafe char* unwrapped(std.ba* _This)
  {
    return (char*) *(long*) _This;
  }

  internal static unsafe char* forward(char* _Ptr)
  {
    return _Ptr;
  }

  internal static unsafe void destroy_pointer(std.ng* _This, std.na** _Ptr)
  {
  }

  internal static unsafe void construct_pointer(std.ng* _Al, std.na** _Ptr, std.na** copy_ptr)
  {
    if (_Ptr == null)
      return;
    *(long*) _Ptr = *(long*) copy_ptr;
  }

  /// <summary>
  /// Appends the whole of _Right: from offset 0 with the largest possible count.
  /// </summary>
  internal static unsafe std.ap* append(std.ap* _This, std.ap* _Right)
  {
    return Module1.AppendRange(_This, _Right, 0UL, ulong.MaxValue);
  }

  /// <summary>
  /// Same whole-string append as append.
  /// </summary>
  internal static unsafe std.ap* AppendString(std.ap* _This, std.ap* _Right)
  {
    return Module1.AppendRange(_This, _Right, 0UL, ulong.MaxValue);
  }

  internal static unsafe std.ex* ConstructAllocator(std.ex* _This, std.ff* _Right)
  {
    return _This;
  }

  internal static unsafe std.ff* forward(std.ff* _Arg)
  {
    return _Arg;
  }

  internal static unsafe std.ev* ConstructAllocator(std.ev* _This, std.fg* _Right)
  {
    return _This;
  }

  internal static unsafe std.fg* forward(std.fg* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Compares one UTF-16 unit, not whole strings.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool equal(char* _Left, char* _Right)
  {
    return *(ushort*) _Left == *(ushort*) _Right;
  }

  /// <summary>
  /// Returns result unchanged; _This is not read.
  /// </summary>
  internal static unsafe std.fg* GetStringAllocator(std.ap* _This, std.fg* result)
  {
    return result;
  }

  /// <summary>
  /// Nonzero on success; when it returns 0 the reason is in GetLastError.
  /// </summary>
  internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
  {
    return Module1.CreateDirectoryW(lpPathName, lpSecurityAttributes);
  }

  internal static void NoOperationStub()
  {
  }

  /// <summary>
  /// Carries both exceptions, the first failure and the one raised while undoing it;
  /// HandleUnloadFailure uses this when its cleanup throws.
  /// </summary>
  internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
  {
    throw new DomainHooks.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }

  internal static void ThrowModuleLoadException(string errorMessage)
  {
    throw new DomainHooks.ModuleLoadException(errorMessage);
  }

  /// <summary>
  /// LoadLanguageSupport calls this with the stage message read from the GC handle, so the message
  /// tells at which stage loading failed.
  /// </summary>
  internal static void ThrowModuleLoadExceptionWithInner(string errorMessage, Exception innerException)
  {
    throw new DomainHooks.ModuleLoadException(errorMessage, innerException);
  }

  /// <summary>
  /// Adds the handler to the ModuleUninitializer; InitializeUninitializer registers OnProcessExit
  /// here.
  /// </summary>
  internal static void RegisterUninitializeHandler(EventHandler handler)
  {
    DomainHooks.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }

  /// <summary>
  /// True only when the stored reason is greater than 1; reasons 0 and 1 give false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool __scrt_is_safe_for_managed_code()
  {
    return Module1.__scrt_native_dllmain_reason > 1U;
  }

  /// <summary>
  /// Returns 0 unconditionally; the cookie is not read.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe int KeepManagedAlive(void* cookie)
  {
    GC.KeepAlive(int.MaxValue);
    return 0;
  }

  /// <summary>
  /// After ShutdownNativeRuntime has cleared aum and aus and reset the startup state to
  /// uninitialized, this reduces to bpu() or bpv().
  /// </summary>
  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ShouldRunNativeExit()
  {
    // Native exit is needed when one flag is set and its guard is clear, or when the other flag is
    // set, its guard is clear and native startup has not begun.
    return Module1.bpu() && !Module1.aum || Module1.bpv() && !Module1.aus && Module1.__scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsStartupComplete()
  {
    // Reads the flag as is; nothing in this class sets it to true.
    return Module1.startupComplete;
  }

  /// <summary>
  /// While this stays 0, the next OnProcessExit call returns at once.
  /// </summary>
  internal static void ResetExitRegistered()
  {
    Module1.exitRegistered = 0;
  }

  /// <summary>
  /// Lets OnProcessExit's exchange see 0 again, so its body can run once more.
  /// </summary>
  internal static void ResetExitHandlerFlag()
  {
    Module1.exitHandlerFlag = 0;
  }

  internal static void ResetStartupFailed()
  {
    Module1.startupFailed = false;
  }

  internal static void ResetModuleStartupProgress()
  {
    Module1.moduleStartupProgress = DomainHooks.Progress.NotStarted;
  }

  internal static void ResetStartupProgress()
  {
    Module1.startupProgress = DomainHooks.Progress.NotStarted;
  }

  internal static void ResetModuleShutdownProgress()
  {
    Module1.moduleShutdownProgress = DomainHooks.Progress.NotStarted;
  }

  internal static void ResetUnloadProgress()
  {
    Module1.unloadProgress = DomainHooks.Progress.NotStarted;
  }

  /// <summary>
  /// The message is stored before SetUpDefaultDomain runs, so any code that reads the handle's
  /// target after a failure here gets this stage's text.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe void InitializeDefaultDomain(DomainHooks.LanguageSupport* loadingContext)
  {
    // Replaces the handle's current message with this stage's message.
    Module1.SetGcHandleTarget((gcroot*) loadingContext, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.SetUpDefaultDomain();
  }

  /// <summary>
  /// The message is stored first; then OnProcessExit is registered as the uninitialize handler,
  /// which is what makes it run at unload.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe void InitializeUninitializer(DomainHooks.LanguageSupport* loadingContext)
  {
    Module1.SetGcHandleTarget((gcroot*) loadingContext, "The C++ module failed to load during registration for the unload events.\n");
    Module1.RegisterUninitializeHandler(new EventHandler(Module1.OnProcessExit));
  }

  [SecurityCritical]
  internal static void RunAppExitCallback()
  {
    Module1._app_exit_callback();
  }

  /// <summary>
  /// Order matters: the exit callback runs first, then _cexit and the state reset only if the
  /// native runtime was started. The state is set back to uninitialized and nativeRuntimeStarted is
  /// cleared so a second call skips _cexit. The cookie is not read.
  /// </summary>
  [SecurityCritical]
  internal static unsafe int ShutdownNativeRuntime(void* cookie)
  {
    Module1._exit_callback();
    Module1.aum = false;
    if (Module1.nativeRuntimeStarted)
    {
      Module1._cexit();
      Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
      Module1.nativeRuntimeStarted = false;
    }
    Module1.aus = false;
    return 0;
  }

  [SecurityCritical]
  [PrePrepareMethod]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static void OnProcessExit(object sender, EventArgs e)
  {
    // Both checks guard the body: nothing happens unless exit was registered, and the exchange
    // lets only the first caller through, even across threads.
    if (Module1.exitRegistered == 0 || Interlocked.Exchange(ref Module1.exitHandlerFlag, 1) != 0)
      return;
    // The decrement and the test are one atomic step, so exactly one unloader sees the count reach
    // zero: with two loads, the first exit leaves 1 and skips teardown, and the second leaves 0
    // and runs it.
    bool lastUnload = Interlocked.Decrement(ref Module1.loadCount) == 0;
    // The app exit callback runs on every unload; only the final native teardown waits for the
    // count to reach zero.
    Module1.RunAppExitCallback();
    if (lastUnload)
      Module1.RunFinalNativeTeardown();
  }

  /// <summary>
  /// Undoes the count taken in LoadLanguageSupport, using the same decrement, callback and
  /// last-unload rule as OnProcessExit.
  /// </summary>
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DebuggerStepThrough]
  internal static unsafe void HandleUnloadFailure(DomainHooks.LanguageSupport* loadingContext, Exception innerException)
  {
    try
    {
      bool lastUnload = Interlocked.Decrement(ref Module1.loadCount) == 0;
      Module1.RunAppExitCallback();
      if (lastUnload)
        Module1.RunFinalNativeTeardown();
    }
    catch (Exception ex1)
    {
      Module1.ThrowNestedLoadException(innerException, ex1);
    }
    catch
    {
      Module1.ThrowNestedLoadException(innerException, null);
    }
  }

  /// <summary>
  /// Allocates an empty GC handle in the context's first 8 bytes; SetGcHandleTarget later fills it
  /// with stage messages.
  /// </summary>
  [SecurityCritical]
  internal static unsafe DomainHooks.LanguageSupport* ConstructLanguageSupport(DomainHooks.LanguageSupport* gcHandle)
  {
    Module1.AllocGcHandle((gcroot*) gcHandle);
    return gcHandle;
  }

  /// <summary>
  /// Frees the handle and zeroes the slot; the context must not be used for messages afterwards.
  /// </summary>
  [SecurityCritical]
  internal static unsafe void DestructLanguageSupport(DomainHooks.LanguageSupport* loadingContext)
  {
    Module1.FreeGcHandle((gcroot*) loadingContext);
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void LoadLanguageSupport(DomainHooks.LanguageSupport* loadingContext)
  {
    // Tracks whether loadCount was raised, so the catch blocks undo the count only when it was
    // actually taken.
    bool unloadCounted = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      Module1.SetGcHandleTarget((gcroot*) loadingContext, "The C++ module failed to load.\n");
      // Setting the count and the flag inside a finally of a constrained region keeps a thread
      // abort from landing between them, so loadCount and unloadCounted always agree.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        Interlocked.Increment(ref Module1.loadCount);
        unloadCounted = true;
      }
      Module1.RunLoadStages(loadingContext);
    }
    catch (Exception ex)
    {
      // Undo the load count first, then rethrow with the stage message as the text, so the caller
      // sees where loading stopped.
      if (unloadCounted)
        Module1.HandleUnloadFailure(loadingContext, ex);
      Module1.ThrowModuleLoadExceptionWithInner(Module1.GetGcHandleTarget((gcroot*) loadingContext), ex);
    }
    catch
    {
      // Same steps for throws that are not Exception objects, passed on with a null inner
      // exception.
      if (unloadCounted)
        Module1.HandleUnloadFailure(loadingContext, null);
      Module1.ThrowModuleLoadExceptionWithInner(Module1.GetGcHandleTarget((gcroot*) loadingContext), null);
    }
  }

  /// <summary>
  /// The context's first 8 bytes hold a GCHandle as a 64-bit integer, and its target is read as a
  /// string.
  /// </summary>
  [SecuritySafeCritical]
  internal static unsafe string GetGcHandleTarget(gcroot* gcHandle)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*) gcHandle);
    return (string) handle.Target;
  }

  /// <summary>
  /// Replaces the handle's target in place and returns the same context, so it can be chained.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe gcroot* SetGcHandleTarget(gcroot* gcHandle, string target)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(long*) gcHandle);
    handle.Target = target;
    return gcHandle;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void FreeGcHandle(gcroot* gcHandle)
  {
    // After Free the slot is zeroed, so the old handle value is not left behind for a later read.
    GCHandle gcHandle1 = (GCHandle) new IntPtr(*(long*) gcHandle);
    gcHandle1.Free();
    *(long*) gcHandle = 0L;
  }

  /// <summary>
  /// Allocates a handle whose target is null and stores it as a 64-bit integer in the slot.
  /// </summary>
  [SecuritySafeCritical]
  [DebuggerStepThrough]
  internal static unsafe gcroot* AllocGcHandle(gcroot* target)
  {
    *(long*) target = (long) (IntPtr) GCHandle.Alloc(null);
    return target;
  }

  /// <summary>
  /// Widens the int count to ulong and forwards to the native vector destructor helper.
  /// </summary>
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
  {
    Module1.__ehvec_dtor(ptr, size, (ulong) count, destructor);
  }

  /// <summary>
  /// Returns the handle value held in fiberHandle, boxed as a GCHandle, or null when none is held.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe ValueType GetFiberValue()
  {
    if (Module1.fiberHandle != null)
      return GCHandle.FromIntPtr(new IntPtr(Module1.fiberHandle));
    return null;
  }

  /// <summary>
  /// fiberHandle is cleared before the new value is stored, so GetFiberValue returns null from then
  /// on.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe void SetFiberValue(object value)
  {
    Module1.fiberHandle = null;
    Module1.StoreFiberValue(value);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static bool IsFiberInitialized()
  {
    return Module1.GetFiberObject() != null;
  }

  /// <summary>
  /// The first entry creates the fiber object and sets the depth to 0; every entry then adds one.
  /// Two entries give a depth of 2.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void EnterFiberScope()
  {
    if (!Module1.IsFiberInitialized())
    {
      Module1.SetFiberValue(new object());
      Module1.initDepth = 0;
    }
    Module1.initDepth = Module1.initDepth + 1;
  }

  /// <summary>
  /// Each exit subtracts one, and the fiber state is released only at zero: from depth 2, the first
  /// exit leaves 1 and keeps the state, the second releases it. Calls have to be paired with
  /// EnterFiberScope.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void ExitFiberScope()
  {
    Module1.initDepth = Module1.initDepth - 1;
    if (Module1.initDepth != 0)
      return;
    Module1.ReleaseFiberState();
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void LockFiberValue()
  {
    // Locks on the per-fiber object, so LockFiberValue and UnlockFiberValue have to be paired on
    // the same thread.
    Monitor.Enter(Module1.GetFiberObject());
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void UnlockFiberValue()
  {
    Monitor.Exit(Module1.GetFiberObject());
  }

  /// <summary>
  /// Takes the lock only when fiber state exists, and reports whether it did, so the caller knows
  /// whether to unlock.
  /// </summary>
  [SecurityCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  [DebuggerStepThrough]
  internal static bool TryLockFiberValue()
  {
    bool flag = false;
    if (Module1.IsFiberInitialized())
    {
      Module1.LockFiberValue();
      flag = true;
    }
    return flag;
  }

  /// <summary>
  /// Unlocks only when fiber state exists; the result tells whether Monitor.Exit ran.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryUnlockFiberValue()
  {
    bool flag = false;
    if (Module1.IsFiberInitialized())
    {
      Module1.UnlockFiberValue();
      flag = true;
    }
    return flag;
  }

  /// <summary>
  /// Enters a scope, which raises initDepth even when the result is false, so each call needs a
  /// matching ReleaseFiberScope.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool EnsureFiberInitialized()
  {
    Module1.EnterFiberScope();
    return Module1.IsFiberInitialized();
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ReleaseFiberScope()
  {
    Module1.ExitFiberScope();
  }

  /// <summary>
  /// Sets up the module's at-exit list: 256 bytes hold 32 slots of 8 bytes each. Begin and end
  /// start equal, which marks the list as empty. It returns 1 on setup and 0 when fiber state could
  /// not be set up.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe int _initatexit_m()
  {
    int num = 0;
    if (Module1.EnsureFiberInitialized())
    {
      IntPtr p0 = Marshal.AllocHGlobal(256);
      Module1.__onexitbegin_m = (delegate*<void>*) Module1.EncodePointer(p0.ToPointer());
      Module1.__onexitend_m = Module1.__onexitbegin_m;
      Module1.__exit_list_size = 32UL;
      num = 1;
    }
    return num;
  }

  /// <summary>
  /// Same 256-byte, 32-slot setup for the app-domain list; begin equal to end marks it empty.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_app_domain()
  {
    if (Module1.EnsureFiberInitialized())
    {
      IntPtr p0 = Marshal.AllocHGlobal(256);
      Module1.__onexitbegin_app_domain = (delegate*<void>*) Module1.EncodePointer(p0.ToPointer());
      Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
      Module1.__exit_list_size_app_domain = 32UL;
    }
    return 1;
  }

  [DebuggerStepThrough]
  internal static ModuleHandle GetThisModuleHandle()
  {
    // Takes the module of DomainHooks.ThisModule, which is the module that contains this code.
    return typeof (DomainHooks.ThisModule).Module.ModuleHandle;
  }

  /// <summary>
  /// Treats the pointer's value as a metadata token, cut down to 32 bits, resolves it as a method
  /// in this module and returns that method's native entry address.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
  {
    ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
    return (delegate*<void*>) moduleHandle.ResolveMethodHandle((int) (nint) methodToken).GetFunctionPointer().ToPointer();
  }

  /// <summary>
  /// End of the app-domain at-exit list; equal to the begin pointer when the list is empty.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitend_app_domain;
  /// <summary>
  /// Handle value read by GetFiberValue and cleared by SetFiberValue.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe void* fiberHandle;
  /// <summary>
  /// Nesting depth of fiber scopes: raised by EnterFiberScope and lowered by ExitFiberScope, with
  /// the state released when it returns to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int initDepth;
  /// <summary>
  /// Slot capacity of the app-domain list, set to 32 when the list is created.
  /// </summary>
  [FixedAddressValueType]
  internal static ulong __exit_list_size_app_domain;
  /// <summary>
  /// Start of the app-domain at-exit list, kept in EncodePointer form.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitbegin_app_domain;
  /// <summary>
  /// Cleared by ShutdownNativeRuntime and read by ShouldRunNativeExit.
  /// </summary>
  [FixedAddressValueType]
  internal static bool aum;
  /// <summary>
  /// Number of live loads: raised by LoadLanguageSupport and lowered by OnProcessExit and
  /// HandleUnloadFailure; final teardown runs when it reaches 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int loadCount;
  /// <summary>
  /// When set, ShutdownNativeRuntime calls _cexit and then clears this flag.
  /// </summary>
  [FixedAddressValueType]
  internal static bool nativeRuntimeStarted;
  /// <summary>
  /// Cleared by ShutdownNativeRuntime and read by ShouldRunNativeExit.
  /// </summary>
  [FixedAddressValueType]
  internal static bool aus;
  /// <summary>
  /// Returned as is by IsStartupComplete.
  /// </summary>
  [FixedAddressValueType]
  internal static bool startupComplete;
  /// <summary>
  /// Start of the module's at-exit list, stored in EncodePointer form by _initatexit_m.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitbegin_m;
  /// <summary>
  /// Slot capacity of the module's at-exit list, set to 32 by _initatexit_m.
  /// </summary>
  [FixedAddressValueType]
  internal static ulong __exit_list_size;
  /// <summary>
  /// End of the module's at-exit list; it starts equal to the begin pointer, which marks the list
  /// as empty.
  /// </summary>
  [FixedAddressValueType]
  internal static unsafe delegate*<void>* __onexitend_m;
  /// <summary>
  /// Compared with 1 by __scrt_is_safe_for_managed_code.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __scrt_native_dllmain_reason;
  /// <summary>
  /// Set back to uninitialized by ShutdownNativeRuntime, and tested by ShouldRunNativeExit.
  /// </summary>
  [FixedAddressValueType]
  internal static __scrt_native_startup_state __scrt_current_native_startup_state;
}
