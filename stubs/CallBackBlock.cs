// Stand-in for the callback blocks that the Java side's native glue makes and hands in
// (RegisterCallBack, RegisterMonitorCallBack, RegisterMonitorCompletionCallBack), shared by
// examples/WinNativeHost and the tests: 72 bytes whose first 8 hold the address of a cdecl
// function that takes the block and a null-terminated UTF-16 text (null for a completion).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe class CallBackBlock
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void BlockFunction(IntPtr block, char* text);

    private static readonly Dictionary<IntPtr, Action<string>> Receivers = new Dictionary<IntPtr, Action<string>>();
    private static readonly BlockFunction Function = Receive;
    private static readonly IntPtr FunctionAddress = Marshal.GetFunctionPointerForDelegate(Function);

    /// <summary>
    /// A new block that hands each text it is called with to receive.
    /// </summary>
    public static IntPtr Create(Action<string> receive)
    {
        IntPtr block = Marshal.AllocHGlobal(72);
        Marshal.WriteIntPtr(block, FunctionAddress);
        lock (Receivers)
        {
            Receivers[block] = receive;
        }
        return block;
    }

    private static void Receive(IntPtr block, char* text)
    {
        Action<string> receive;
        lock (Receivers)
        {
            receive = Receivers[block];
        }
        receive(text == null ? null : new string(text));
    }
}
