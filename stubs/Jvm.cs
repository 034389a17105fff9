// Stand-in for the Java VM's side of JNI, shared by examples/WinNativeHost and the tests: a
// JNIEnv whose function table holds just the string functions that Tools.StringConverters calls,
// in the slots JNI gives them. A Java string is a GCHandle to a .NET string.
using System;
using System.Runtime.InteropServices;

internal static unsafe class Jvm
{
    private const int FunctionTableSize = 235;

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate IntPtr NewStringFunction(IntPtr env, char* chars, int length);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate int GetStringLengthFunction(IntPtr env, IntPtr value);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate char* GetStringCharsFunction(IntPtr env, IntPtr value, byte* isCopy);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ReleaseStringCharsFunction(IntPtr env, IntPtr value, char* chars);

    // Held here so that the collector keeps the functions the table points at.
    private static readonly Delegate[] Functions =
    {
        new NewStringFunction((env, chars, length) => (IntPtr)NewString(new string(chars, 0, length))),
        new GetStringLengthFunction((env, value) => ToDotNet((_jstring*)value).Length),
        new GetStringCharsFunction((env, value, isCopy) => (char*)Marshal.StringToHGlobalUni(ToDotNet((_jstring*)value))),
        new ReleaseStringCharsFunction((env, value, chars) => Marshal.FreeHGlobal((IntPtr)chars)),
    };

    public static readonly JNIEnv_* Env = CreateEnv();

    private static JNIEnv_* CreateEnv()
    {
        // NewString, GetStringLength, GetStringChars and ReleaseStringChars are slots 163 to 166.
        IntPtr* table = (IntPtr*)Marshal.AllocHGlobal(FunctionTableSize * IntPtr.Size);
        for (int slot = 0; slot < FunctionTableSize; slot++)
        {
            table[slot] = IntPtr.Zero;
        }
        for (int i = 0; i < Functions.Length; i++)
        {
            table[163 + i] = Marshal.GetFunctionPointerForDelegate(Functions[i]);
        }
        IntPtr* env = (IntPtr*)Marshal.AllocHGlobal(IntPtr.Size);
        *env = (IntPtr)table;
        return (JNIEnv_*)env;
    }

    public static _jstring* NewString(string value)
    {
        return (_jstring*)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    public static string ToDotNet(_jstring* value)
    {
        return (string)GCHandle.FromIntPtr((IntPtr)value).Target;
    }
}
