/*
 * Bridges the layer's native objects to managed objects and drives the add-in's lifecycle. Native
 * objects keep managed objects alive through GCHandles stored in 8-byte slots: Alloc helpers write
 * a new handle's value into a slot as a long, Get helpers read it back and cast the handle's
 * Target, and Free helpers free the handle and zero the slot. InitInterop builds the holder that
 * the other members read from MainApplicationEntryPoint, and LoadMainApplication loads the add-in
 * type and creates an instance of it. Both must run before CallMainApplicationInit and
 * CallMainApplicationUninit, which read the holder and the loaded type. UninitInterop disposes and
 * clears the holder, so it comes after them.
 */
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
    /// <summary>
    /// GCHandle.Alloc with no type makes a normal strong handle, so the reactor stays alive until
    /// the handle is freed. The handle's IntPtr is widened to long to fill the slot, and the same
    /// slot pointer is returned under its own type.
    /// </summary>
    internal static unsafe DatabaseReactorHandle* AllocDatabaseReactorHandle(DatabaseReactorHandle* @h, Galmeria.CadInterop.Reactors.DatabaseReactors.DatabaseReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (DatabaseReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseReactorHandle(DatabaseReactorHandle* @h) {
        // Reads the long back and turns it into a GCHandle. A zeroed slot is not a valid handle
        // and the conversion throws InvalidOperationException, so each slot can be freed once per
        // Alloc. Zeroing after Free leaves no stale handle value in the slot.
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    /// <summary>
    /// Same slot pattern for the caching factory; DestroyCadDatabaseLifetimeReactor frees this slot
    /// through the helper below.
    /// </summary>
    internal static unsafe DatabaseCachingFactoryHandle* AllocDatabaseCachingFactoryHandle(DatabaseCachingFactoryHandle* @h, ICadDatabaseCachingFactory t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (DatabaseCachingFactoryHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseCachingFactoryHandle(DatabaseCachingFactoryHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    /// <summary>
    /// Same slot pattern for the object mapping, freed by DestroyDbObjectLifetimeReactor.
    /// </summary>
    internal static unsafe ObjectMappingHandle* AllocObjectMappingHandle(ObjectMappingHandle* @h, IObjectMapping t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (ObjectMappingHandle*)@h;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectMappingHandle(ObjectMappingHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal GetObjectReactor(ObjectReactorHandle* @h) {
        // Reads the handle without freeing it. While the slot still holds the empty handle from
        // AllocObjectReactorHandle, Target is null and the cast returns null.
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ObjectReactorHandle* SetObjectReactor(ObjectReactorHandle* @h, Galmeria.CadInterop.Reactors.ObjectReactors.DbObjectReactorInternal t) {
        // Keeps the handle already in the slot and only swaps its target, so the slot value does
        // not change. The slot must hold a live handle, normally one from
        // AllocObjectReactorHandle.
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Target = t;
        return (ObjectReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeObjectReactorHandle(ObjectReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ObjectReactorHandle* AllocObjectReactorHandle(ObjectReactorHandle* @h) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(null);
        return (ObjectReactorHandle*)@h;
    }
    [SecuritySafeCritical]
    internal static unsafe ManagedDbObjectReactorFactory GetObjectReactorFactory(ObjectReactorFactoryHandle* @h) {
        // A Target of another type throws InvalidCastException; a null Target gives null.
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ManagedDbObjectReactorFactory)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectReactorFactoryHandle(ObjectReactorFactoryHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe ObjectReactorFactoryHandle* AllocObjectReactorFactoryHandle(ObjectReactorFactoryHandle* @h, ManagedDbObjectReactorFactory t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (ObjectReactorFactoryHandle*)@h;
    }
    /// <summary>
    /// The document manager, editor, quit, view, input context and input point monitor reactors
    /// below use the same alloc and free slot pattern as the database reactor.
    /// </summary>
    internal static unsafe DocManagerReactorHandle* AllocDocManagerReactorHandle(DocManagerReactorHandle* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (DocManagerReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDocManagerReactorHandle(DocManagerReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe EditorReactorHandle* AllocEditorReactorHandle(EditorReactorHandle* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (EditorReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeEditorReactorHandle(EditorReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe QuitReactorHandle* AllocQuitReactorHandle(QuitReactorHandle* @h, Galmeria.CadInterop.Reactors.ApplicationReactors.QuitReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (QuitReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeQuitReactorHandle(QuitReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe ViewReactorHandle* AllocViewReactorHandle(ViewReactorHandle* @h, Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (ViewReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeViewReactorHandle(ViewReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe InputContextReactorHandle* AllocInputContextReactorHandle(InputContextReactorHandle* @h, Galmeria.CadInterop.Reactors.InputContextReactors.InputContextReactorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (InputContextReactorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeInputContextReactorHandle(InputContextReactorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    internal static unsafe InputPointMonitorHandle* AllocInputPointMonitorHandle(InputPointMonitorHandle* @h, Galmeria.CadInterop.Reactors.InputPointMonitoring.InputPointMonitorInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (InputPointMonitorHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeInputPointMonitorHandle(InputPointMonitorHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreePaletteWatcherHandle(PaletteWatcherHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    [SecuritySafeCritical]
    internal static unsafe ICadPaletteStateMonitorWatcher GetPaletteWatcher(PaletteWatcherHandle* @h) {
        // Returns the watcher stored by AllocPaletteWatcherHandle; it must not be called after
        // FreePaletteWatcherHandle has zeroed the slot.
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        return (ICadPaletteStateMonitorWatcher)handle.Target;
    }
    internal static unsafe PaletteWatcherHandle* AllocPaletteWatcherHandle(PaletteWatcherHandle* @h, ICadPaletteStateMonitorWatcher t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (PaletteWatcherHandle*)@h;
    }
    /// <summary>
    /// Whether the host's palette that the monitor watches is still open.
    /// </summary>
    internal static unsafe bool IsPaletteStateMonitorAlive(CadPaletteStateMonitor* monitor) => CadPaletteStateMonitor.CheckIsAlive(monitor);
    internal static unsafe void LoadMainApplication(sbyte* assemblyPath, sbyte* typeName, int localeCodePage)
    {
        // new String(sbyte*) reads up to the first zero byte. GetType returns null for an unknown
        // name, and Activator.CreateInstance then throws ArgumentNullException. The type needs a
        // public parameterless constructor.
        var assembly = Assembly.LoadFrom(new String(assemblyPath));

        MainApplicationEntryPoint.type = assembly.GetType(new String(typeName));
        MainApplicationEntryPoint.instance = Activator.CreateInstance(MainApplicationEntryPoint.type);
        // The code page is kept here until CallMainApplicationInit passes it in InitParameters.
        MainApplicationEntryPoint.localeCodePage = localeCodePage;
    }
    internal static unsafe void CallMainApplicationInit(sbyte* initMethod)
    {
        var logger = MainApplicationEntryPoint.logger;
        LoggerExtensions.Information(logger, "CallMainApplicationInit was called");
        // Queue pumping is started before any add-in code runs in this method;
        // CallMainApplicationUninit stops it before calling uninit.
        MainApplicationEntryPoint.environmentProviderHolder.GetCadContextExecutor().RunQueuePumping();
        var cadEnvProvider = MainApplicationEntryPoint.environmentProviderHolder.GetCadEnvironmentProvider();
        // The environment wrapper placed in InitParameters is disposed when this method returns,
        // after the init method has been invoked.
        using var cadEnv = new Galmeria.CadInterop.CadEnvironment(cadEnvProvider.CadEnvironment, logger, needsOwning: true);
        var cadMainWindowHandlePtr = cadEnvProvider.CadEnvironment.CadWindowManager.GetCadWindowHandler();
        var parameters = new Galmeria.CadInterop.InitParameters(cadEnv, cadEnvProvider.CadEnvironment.CadContextExecutor, cadEnvProvider.CadEnvironment.CadCommandLineManager, cadMainWindowHandlePtr, MainApplicationEntryPoint.localeCodePage);
        object[] args = { parameters };
        // GetMethod finds a public method by name. It returns null when there is none, giving
        // NullReferenceException, and throws AmbiguousMatchException when the name is overloaded.
        // Exceptions thrown by the add-in arrive wrapped in TargetInvocationException.
        MainApplicationEntryPoint.type.GetMethod(new String(initMethod)).Invoke(MainApplicationEntryPoint.instance, args);
    }
    internal static unsafe void CallMainApplicationUninit(sbyte* uninitMethod)
    {
        var logger = MainApplicationEntryPoint.logger;
        LoggerExtensions.Information(logger, "CallMainApplicationUninit was called");
        // Pumping is stopped first, so the add-in's uninit runs without it.
        MainApplicationEntryPoint.environmentProviderHolder.GetCadContextExecutor().StopQueuePumping();
        using var cadEnv = new Galmeria.CadInterop.CadEnvironment(MainApplicationEntryPoint.environmentProviderHolder.GetCadEnvironmentProvider().CadEnvironment, logger, needsOwning: true);
        var parameters = new Galmeria.CadInterop.UninitParameters(cadEnv);
        object[] args = { parameters };
        MainApplicationEntryPoint.type.GetMethod(new String(uninitMethod)).Invoke(MainApplicationEntryPoint.instance, args);
    }
    internal static void UninitInterop()
    {
        LoggerExtensions.Information(MainApplicationEntryPoint.logger, "UninitInterop was called");
        // Because the holder is set to null at the end, a second call throws
        // InvalidOperationException here.
        Guard.ThrowIf.Field.IsNull(MainApplicationEntryPoint.environmentProviderHolder, "MainApplicationEntryPoint::environmentProviderHolder");
        (MainApplicationEntryPoint.environmentProviderHolder as IDisposable)?.Dispose();

        // The 'as' cast disposes the holder only if it implements IDisposable; the field is
        // cleared either way.
        MainApplicationEntryPoint.environmentProviderHolder = null;
    }
    internal static unsafe Galmeria.Common.Logging.LogEventLevel ToLogEventLevel(NativeLogger* logger, CLI.ILogger.LogLevel level)
    {
        // Maps each native level to the managed level of the same name. The logger argument plays
        // no part in the result.
        switch (level)
        {
            case CLI.ILogger.LogLevel.Verbose:
                return Galmeria.Common.Logging.LogEventLevel.Verbose;
            case CLI.ILogger.LogLevel.Debug:
                return Galmeria.Common.Logging.LogEventLevel.Debug;
            case CLI.ILogger.LogLevel.Information:
                return Galmeria.Common.Logging.LogEventLevel.Information;
            case CLI.ILogger.LogLevel.Warning:
                return Galmeria.Common.Logging.LogEventLevel.Warning;
            case CLI.ILogger.LogLevel.Error:
                return Galmeria.Common.Logging.LogEventLevel.Error;
            case CLI.ILogger.LogLevel.Fatal:
                return Galmeria.Common.Logging.LogEventLevel.Fatal;
        }

        // Any other value throws, with its number as the message; for example, level 7 gives the
        // message "7".
        throw new IndexOutOfRangeException(Convert.ToString((int)level));
    }
    internal static unsafe DatabaseProviderHandle* AllocDatabaseProviderHandle(DatabaseProviderHandle* @h, Galmeria.CadInterop.Services.ICadDatabaseProviderInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        // Stored in the third slot of a CadDatabaseLifetimeReactor and freed by
        // DestroyCadDatabaseLifetimeReactor.
        return (DatabaseProviderHandle*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseProviderHandle(DatabaseProviderHandle* @h) { 
        var ptr = new IntPtr(*(long*)@h);
        var handle = (GCHandle)ptr;
        handle.Free();
        *(long*)@h = 0L;
    }
    /// <summary>
    /// Starts the layer on the host's environment: the layer's logger for the host, the host's
    /// exception info provider, and the holder of every service, which Module1's other members
    /// read. The host's managed side has set MainApplicationEntryPoint.logger and .dispatcher.
    /// </summary>
    internal static unsafe void InitInterop(Native.NativeCadEnvironment* environment)
    {
        // A null environment throws ArgumentNullException before any static field is touched.
        Guard.ThrowIf.Argument.IsNullPointer(environment, nameof(environment));
        // The native logger is created only once; later calls keep the existing one.
        if (MainApplicationEntryPoint.nativeLogger == null)
        {
            MainApplicationEntryPoint.nativeLogger = NativeLogger.Create();
        }
        UnknownExceptionInfoProvider.SetNativeProvider(environment->UnknownExceptionInfoProvider);
        // The holder is built from the logger and dispatcher that are already in
        // MainApplicationEntryPoint, and is then read by the Call methods and by UninitInterop.
        MainApplicationEntryPoint.environmentProviderHolder = new CadEnvironmentProviderHolder(environment, MainApplicationEntryPoint.logger, MainApplicationEntryPoint.dispatcher);
        LoggerExtensions.Information(MainApplicationEntryPoint.logger, "InitInterop was called");
    }
    /// <summary>
    /// Releases what the holder's lifetime reactors hold: the database caching factory and the
    /// database provider, or the object mapping.
    /// </summary>
    internal static unsafe void DestroyCadDatabaseLifetimeReactor(CadDatabaseLifetimeReactor* reactor)
    {
        // The reactor is treated as an array of longs: index 1 holds the caching factory handle
        // and index 2 the provider handle. For a reactor at address A, these are A+8 and A+16.
        // Index 0 is not touched.
        FreeDatabaseCachingFactoryHandle((DatabaseCachingFactoryHandle*)((long*)reactor + 1));
        FreeDatabaseProviderHandle((DatabaseProviderHandle*)((long*)reactor + 2));
    }
    internal static unsafe void DestroyDbObjectLifetimeReactor(DbObjectLifetimeReactor* reactor)
    {
        // The object mapping handle is the second long, at reactor address plus 8.
        FreeObjectMappingHandle((ObjectMappingHandle*)((long*)reactor + 1));
    }
    /// <summary>
    /// Frees a native object of the layer; the size is the one it was made with.
    /// </summary>
    internal static unsafe void delete(void* p, ulong size)
    {
        // NativeMemory.Free needs no size, and freeing a null pointer does nothing.
        NativeMemory.Free(p);
    }
} // Module1

/// <summary>
/// The 8-byte slots of the layer's native objects that hold a GCHandle (see the helpers above).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DatabaseCachingFactoryHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ObjectMappingHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DatabaseReactorHandle { }
/// <summary>
/// Between AllocObjectReactorHandle and SetObjectReactor, this slot holds a handle whose target is
/// null.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ObjectReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ObjectReactorFactoryHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DocManagerReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct EditorReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct QuitReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ViewReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct InputContextReactorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct InputPointMonitorHandle { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct PaletteWatcherHandle { }
/// <summary>
/// Size = 8 matches the long that every helper here writes into and reads from a slot.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DatabaseProviderHandle { }
