using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using Galmeria.Common.Logging;

/// <summary>
/// The members of Module1 that the layer runs with: moved unchanged from Module1.cs, which stays
/// out of the build, and the ones that the built code calls on Module1.
/// </summary>
internal static partial class Module1
{
    internal static unsafe qq* AllocDatabaseReactorHandle(qq* @h, Galmeria.CadInterop.Reactors.DatabaseReactors.DatabaseReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qq*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseReactorHandle(qq* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe pl* AllocDatabaseCachingFactoryHandle(pl* @h, ICadDatabaseCachingFactory t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (pl*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseCachingFactoryHandle(pl* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        // The slot is zeroed after Free. A stale copy of the integer would otherwise still look
        // like a live handle.
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe pw* AllocObjectMappingHandle(pw* @h, IObjectMapping t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (pw*)@h;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectMappingHandle(pw* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreePaletteWatcherHandle(qg* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe ICadPaletteStateMonitorWatcher GetPaletteWatcher(qg* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ICadPaletteStateMonitorWatcher)handle.Target;
    }
    internal static unsafe qg* AllocPaletteWatcherHandle(qg* @h, ICadPaletteStateMonitorWatcher t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qg*)@h;
    }
    /// <summary>
    /// Whether the host's palette that the monitor watches is still open.
    /// </summary>
    internal static unsafe bool IsPaletteStateMonitorAlive(CadPaletteStateMonitor* monitor) => CadPaletteStateMonitor.CheckIsAlive(monitor);
} // Module1

/// <summary>
/// The 8-byte slots of the layer's native objects that hold a GCHandle (see the helpers above).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct pl { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct pw { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qq { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qg { }
