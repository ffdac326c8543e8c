/*
 * Callback types the simulator library calls back through. Gasket registers a screen-message
 * handler, a tool-check handler and an analog-data handler with set_handlers, and a pair of trace
 * handlers with set_trace_handler. Each signature is that of the method bound to it.
 */
using System.Runtime.InteropServices;

namespace System.Windows.Forms.GasketWindowsForms
{
    /// <summary>
    /// Shows msg; type is a GasketMsgMake and font a GasketMsgFont. Returns the GasketMsgRtn.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FuncPtrType_ScreenMessageHandler(string msg, string title, int type, int font);

    /// <summary>
    /// Checks the target's compiler tool against a minimum version. Returns the PASSFAIL.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate int FuncPtrType_ChkDevToolHandler(string targetStr, int minVerHi, int minVerLo, int minBuildChar);

    /// <summary>
    /// One trace record; logType is a TraceType and the time is in femtoseconds.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void TraceLogMain(int logType, int targetIndex, int eTpuChanNum,
        uint timeMost, uint timeMiddle, uint timeLeast, uint p0, uint p1, uint p2, uint p3);

    /// <summary>
    /// One printed trace line.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void TraceLogPrint(string printStr, int targetIndex, int eTpuChanNum,
        uint timeMost, uint timeMiddle, uint timeLeast, uint addr);

    /// <summary>
    /// One analog sample of a node instance at a femtosecond time.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FuncPtrType_StoreNewAnalogData(ANALOG_NODE_NUM nodeNum, int instance,
        uint most, uint middle, uint least, float value);
}
