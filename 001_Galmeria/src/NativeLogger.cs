using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Galmeria.CadInterop;

/// <summary>
/// The layer's native logger: the host logs through it, and each line reaches
/// MainApplicationEntryPoint.logger with its level mapped by Module1.ToLogEventLevel.
/// </summary>
internal unsafe struct NativeLogger
{
    private static readonly CLI.ILogger.Vtbl* s_vtbl = CreateVtbl();

    public CLI.ILogger.Vtbl* vtbl;

    internal static NativeLogger* Create()
    {
        var logger = (NativeLogger*)NativeMemory.Alloc((nuint)sizeof(NativeLogger));
        logger->vtbl = s_vtbl;
        return logger;
    }

    private static CLI.ILogger.Vtbl* CreateVtbl()
    {
        var vtbl = (CLI.ILogger.Vtbl*)NativeMemory.Alloc((nuint)sizeof(CLI.ILogger.Vtbl));
        vtbl->Log = &Log;
        return vtbl;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void Log(CLI.ILogger* logger, CLI.ILogger.LogLevel level, char* message)
    {
        MainApplicationEntryPoint.logger.Write(Module1.ToLogEventLevel((NativeLogger*)logger, level), new string(message));
    }
}
