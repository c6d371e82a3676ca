using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using Galmeria.CadInterop;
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
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal GetObjectReactor(qu* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe qu* SetObjectReactor(qu* @h, Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal t) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (qu*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeObjectReactorHandle(qu* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe qu* AllocObjectReactorHandle(qu* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (qu*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe ManagedDbObjectReactorFactory GetObjectReactorFactory(qv* @h) {
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ManagedDbObjectReactorFactory)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectReactorFactoryHandle(qv* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe qv* AllocObjectReactorFactoryHandle(qv* @h, ManagedDbObjectReactorFactory t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qv*)@h;
    }
    internal static unsafe qx* AllocDocManagerReactorHandle(qx* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qx*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDocManagerReactorHandle(qx* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe qy* AllocEditorReactorHandle(qy* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (qy*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeEditorReactorHandle(qy* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe ri* AllocQuitReactorHandle(ri* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (ri*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeQuitReactorHandle(ri* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe acy* AllocViewReactorHandle(acy* @h, Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (acy*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeViewReactorHandle(acy* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe rg* AllocInputContextReactorHandle(rg* @h, Galmeria.CadInterop.Reactors.InputContextReactors.InputContextReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rg*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeInputContextReactorHandle(rg* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe rh* AllocInputPointMonitorHandle(rh* @h, Galmeria.CadInterop.Reactors.InputPointMonitoring.InputPointMonitorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (rh*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeInputPointMonitorHandle(rh* @h) { 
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
internal struct qu { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qv { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qx { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qy { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ri { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct acy { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct rg { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct rh { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct qg { }
