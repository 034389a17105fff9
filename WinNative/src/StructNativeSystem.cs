/*
 * Declares value types whose contents are opaque to managed code. Each has one private field at
 * offset zero and takes its whole size from StructLayout.Size, so it can be allocated, copied and
 * passed by pointer to native code while only its first bytes have a managed name. NativeCppClass
 * marks each one as an unmanaged type, and UnsafeValueType, where present, makes the runtime add
 * buffer-overrun checks around locals of that type. The byte counts are part of the contract with
 * native code, such as the 72 bytes of RegisterCallBack that FileSystemWatcherManager gives to
 * Module1.delete.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The 8-byte long covers only the start; the remaining 117 of the 125 bytes exist only as padding
/// declared by Size.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 125)]
internal struct NativeBlock125
{
    // Fields
    private long data;
}
/// <summary>
/// Same scheme with an odd size: the 8-byte field leaves 23 of the 31 bytes that no field names.
/// </summary>
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 31)]
internal struct NativeBlock31
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 35)]
internal struct NativeBlock35
{
    // Fields
    private long data;
}
/// <summary>
/// NativeBlock36A and NativeBlock36B share a size but differ: this one has a long field and
/// UnsafeValueType, while that one has an int field and no overrun checks, so they are not
/// interchangeable.
/// </summary>
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct NativeBlock36A
{
    // Fields
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 37)]
internal struct NativeBlock37
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 38)]
internal struct NativeBlock38
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 39)]
internal struct NativeBlock39
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct NativeBlock40
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 41)]
internal struct NativeBlock41
{
    // Fields
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 42)]
internal struct NativeBlock42
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 43)]
internal struct NativeBlock43
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeBlock44A
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 45)]
internal struct NativeBlock45
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 46)]
internal struct NativeBlock46
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 47)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock47
{
    // Fields
    private long data;
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct NativeBlock48
{
    // Fields
    private long data;
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 49)]
[NativeCppClass]
internal struct NativeBlock49
{
    // Fields
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 50)]
internal struct NativeBlock50
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 51)]
internal struct NativeBlock51
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct NativeBlock52A
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 63)]
internal struct NativeBlock63
{
    // Fields
    private long data;
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 92)]
[NativeCppClass]
internal struct NativeBlock92
{
    // Fields
    private long data;
}

[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 95)]
internal struct NativeBlock95
{
    // Fields
    private long data;
}
/// <summary>
/// This group, through NativeBlock12, names a 4-byte int (here 4 of 20 bytes) and applies no
/// UnsafeValueType, so locals of these types get no overrun checks.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeBlock20A
{
    // Fields
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeBlock28A
{
    // Fields
    private int data;
}

/// <summary>
/// Same size as NativeBlock44A, but with an int field and without overrun checks; NativeBlock44C
/// repeats this layout exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct NativeBlock44B
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeBlock20B
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeBlock28B
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeBlock36B
{
    // Fields
    private int data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct NativeBlock44C
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
internal struct NativeBlock52B
{
    // Fields
    private int data;
}
/// <summary>
/// The smallest padded block: an int at offset zero plus 8 bytes reached only through a pointer.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct NativeBlock12
{
    // Fields
    private int data;
}

/// <summary>
/// A 16-byte block whose long fills half of it.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CQueryContinue
{
    // Fields
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CUserNotificationCallback
{
    // Fields
    private long data;
}
/// <summary>
/// The 64-byte record names only its first 8 bytes; EHParameters is nested only as a type
/// declaration and adds nothing to this layout.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct EHExceptionRecord
{
    // Fields
    private long data;

    /// <summary>
    /// CLSCompliant(false) exempts this public nested type from CLS checks; it is 32 bytes, with a
    /// long at the start.
    /// </summary>
    [NativeCppClass]
    [CLSCompliant(false)]
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    public struct EHParameters
    {
        // Fields
        private long data;
    }
}
/// <summary>
/// Public, unlike most blocks here, so other assemblies can name the 144-byte type.
/// </summary>
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 144)]
[NativeCppClass]
public struct FilePropertyData
{
    // Fields
    private long data;
}
/// <summary>
/// Size 4 equals the size of the int, so the field covers the whole block with no padding.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HDC__
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HICON__
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
    // Fields
    private int data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
    // Fields
    private int data;
}
/// <summary>
/// 8 bytes fully covered by the long, the same layout as every other 8-byte block in this file that
/// has a long field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IBindCtx
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICorRuntimeHost
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IQueryContinue
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IShellItem
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IShellLibrary
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
    private long data;
}
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct IUserNotification
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUserNotification2
{
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUserNotificationCallback
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
public struct JNIEnv_
{
    // Fields
    private long data;
}
/// <summary>
/// 24 bytes, of which the long names the first 8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct JNINativeMethod
{
    private long data;
}
/// <summary>
/// CLSCompliant(false) on this public 192-byte block exempts it from CLS checks for other
/// assemblies.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[CLSCompliant(false)]
[StructLayout(LayoutKind.Sequential, Size = 192)]
public struct JavaFileDataInterface
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct JavaVM_
{
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[CLSCompliant(false)]
[StructLayout(LayoutKind.Sequential, Size = 224)]
public struct JavaVolumeDataInterface
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct JunctionPoint
{
    // Fields
    private long data;
}
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct JunctionPropertyData
{
    // Fields
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct KNOWNFOLDER_DEFINITION
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 88)]
[NativeCppClass]
[UnsafeValueType]
internal struct NOTIFU_PARAM
{
    // Fields
    private long data;
}
/// <summary>
/// Public 72-byte block; FileSystemWatcherManager holds pointers to it, and the three
/// Register*CallBack blocks below share its 72-byte size.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct RegisterCallBack
{
    // Fields
    private long data;
}
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
internal struct RegisterMonitorCallBack
{
    // Fields
    private long data;
}
[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
[UnsafeValueType]
internal struct RegisterMonitorCompletionCallBack
{
    // Fields
    private long data;
}
[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct RegisterNotifyCallBack
{
    // Fields
    private long data;
}
/// <summary>
/// The largest block here at 232 bytes, still with only its first 8 named.
/// </summary>
[UnsafeValueType]
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 232)]
public struct VolumePropertyData
{
    // Fields
    private long data;
}
/// <summary>
/// Unlike the rest, a 2-byte short field starts this 8-byte block, leaving 6 bytes unnamed.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _ACL
{
    // Fields
    private short data;
}
/// <summary>
/// 52 bytes, with a 4-byte int at the start and overrun checks on locals.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
[NativeCppClass]
[UnsafeValueType]
public struct _BY_HANDLE_FILE_INFORMATION
{
    // Fields
    private int data;
}
/// <summary>
/// 16 bytes, the first 8 named by the long.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _Collvec
{
    // Fields
    private long data;
}
