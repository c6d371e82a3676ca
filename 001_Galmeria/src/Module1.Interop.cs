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
    /// <summary>
    /// Loads the add-in assembly from a path and creates one instance of the named type. The type,
    /// the instance and the locale code page are kept in MainApplicationEntryPoint statics, so this
    /// must run before CallMainApplicationInit or CallMainApplicationUninit. If the type name is
    /// not found, GetType returns null and CreateInstance then throws, which leaves the type set to
    /// null.
    /// </summary>
    internal static unsafe void LoadMainApplication(sbyte* assemblyPath, sbyte* typeName, int localeCodePage)
    {
        var assembly = Assembly.LoadFrom(new String(assemblyPath));

        MainApplicationEntryPoint.type = assembly.GetType(new String(typeName));
        MainApplicationEntryPoint.instance = Activator.CreateInstance(MainApplicationEntryPoint.type);
        // The code page is only stored here. It reaches the add-in later through InitParameters.
        MainApplicationEntryPoint.localeCodePage = localeCodePage;
    }
    /// <summary>
    /// Starts the add-in. The init method is looked up by name on the loaded type and invoked with
    /// a single InitParameters argument. If no method has that name, GetMethod returns null and the
    /// call fails. An exception thrown inside the add-in arrives wrapped by reflection.
    /// </summary>
    internal static unsafe void CallMainApplicationInit(sbyte* initMethod)
    {
        var logger = MainApplicationEntryPoint.logger;
        LoggerExtensions.Information(logger, "CallMainApplicationInit was called");
        // Queue pumping starts before the add-in's init method runs, so work that init posts to
        // the context executor can be processed.
        MainApplicationEntryPoint.environmentProviderHolder.GetCadContextExecutor().RunQueuePumping();
        var cadEnvProvider = MainApplicationEntryPoint.environmentProviderHolder.GetCadEnvironmentProvider();
        // The CadEnvironment wrapper is disposed when this method returns, so the add-in must not
        // keep it beyond the init call.
        using var cadEnv = new Galmeria.CadInterop.CadEnvironment(cadEnvProvider.CadEnvironment, logger, needsOwning: true);
        var cadMainWindowHandlePtr = cadEnvProvider.CadEnvironment.CadWindowManager.GetCadWindowHandler();
        var parameters = new Galmeria.CadInterop.InitParameters(cadEnv, cadEnvProvider.CadEnvironment.CadContextExecutor, cadEnvProvider.CadEnvironment.CadCommandLineManager, cadMainWindowHandlePtr, MainApplicationEntryPoint.localeCodePage);
        object[] args = { parameters };
        MainApplicationEntryPoint.type.GetMethod(new String(initMethod)).Invoke(MainApplicationEntryPoint.instance, args);
    }
    /// <summary>
    /// Mirror of CallMainApplicationInit. Pumping stops first, then the uninit method is invoked by
    /// name with a single UninitParameters argument.
    /// </summary>
    internal static unsafe void CallMainApplicationUninit(sbyte* uninitMethod)
    {
        var logger = MainApplicationEntryPoint.logger;
        LoggerExtensions.Information(logger, "CallMainApplicationUninit was called");
        // Pumping stops before uninit runs, so the add-in's shutdown code no longer competes with
        // queued work.
        MainApplicationEntryPoint.environmentProviderHolder.GetCadContextExecutor().StopQueuePumping();
        using var cadEnv = new Galmeria.CadInterop.CadEnvironment(MainApplicationEntryPoint.environmentProviderHolder.GetCadEnvironmentProvider().CadEnvironment, logger, needsOwning: true);
        var parameters = new Galmeria.CadInterop.UninitParameters(cadEnv);
        object[] args = { parameters };
        MainApplicationEntryPoint.type.GetMethod(new String(uninitMethod)).Invoke(MainApplicationEntryPoint.instance, args);
    }
    /// <summary>
    /// Releases the environment provider holder. Call it after CallMainApplicationUninit, because
    /// both init calls read this holder. It throws if the holder is already null, so a second call
    /// fails rather than doing nothing.
    /// </summary>
    internal static void UninitInterop()
    {
        LoggerExtensions.Information(MainApplicationEntryPoint.logger, "UninitInterop was called");
        Guard.ThrowIf.Field.IsNull(MainApplicationEntryPoint.environmentProviderHolder, "MainApplicationEntryPoint::environmentProviderHolder");
        (MainApplicationEntryPoint.environmentProviderHolder as IDisposable)?.Dispose();

        // The field is cleared so that a later access fails the null guard instead of using a
        // disposed holder.
        MainApplicationEntryPoint.environmentProviderHolder = null;
    }
    /// <summary>
    /// Maps log levels one to one. An unknown value throws with the numeric level as its message,
    /// rather than falling back to a default.
    /// </summary>
    internal static unsafe Galmeria.Common.Logging.LogEventLevel ToLogEventLevel(NativeLogger* logger, CLI.ILogger.LogLevel level)
    {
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

        throw new IndexOutOfRangeException(Convert.ToString((int)level));
    }
    internal static unsafe pm* AllocDatabaseProviderHandle(pm* @h, Galmeria.CadInterop.Services.ICadDatabaseProviderInternal t) { 
        *(long*)@h = (long)(IntPtr)GCHandle.Alloc(t);
        return (pm*)@h;
    }
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeDatabaseProviderHandle(pm* @h) { 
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
        Guard.ThrowIf.Argument.IsNullPointer(environment, nameof(environment));
        if (MainApplicationEntryPoint.nativeLogger == null)
        {
            MainApplicationEntryPoint.nativeLogger = NativeLogger.Create();
        }
        UnknownExceptionInfoProvider.SetNativeProvider(environment->UnknownExceptionInfoProvider);
        MainApplicationEntryPoint.environmentProviderHolder = new CadEnvironmentProviderHolder(environment, MainApplicationEntryPoint.logger, MainApplicationEntryPoint.dispatcher);
        LoggerExtensions.Information(MainApplicationEntryPoint.logger, "InitInterop was called");
    }
    /// <summary>
    /// Releases what the holder's lifetime reactors hold: the database caching factory and the
    /// database provider, or the object mapping.
    /// </summary>
    internal static unsafe void DestroyCadDatabaseLifetimeReactor(CadDatabaseLifetimeReactor* reactor)
    {
        FreeDatabaseCachingFactoryHandle((pl*)((long*)reactor + 1));
        FreeDatabaseProviderHandle((pm*)((long*)reactor + 2));
    }
    internal static unsafe void DestroyDbObjectLifetimeReactor(DbObjectLifetimeReactor* reactor)
    {
        FreeObjectMappingHandle((pw*)((long*)reactor + 1));
    }
    /// <summary>
    /// Frees a native object of the layer; the size is the one it was made with.
    /// </summary>
    internal static unsafe void delete(void* p, ulong size)
    {
        NativeMemory.Free(p);
    }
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
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct pm { }
