// Stand-in for the native CAD host: its listener register, which keeps per object the layer's
// reactor and the callback to call when the object goes; its on-idle, document manager, editor,
// quit and view reactor hosts, which record what the layer registers until it is released; and the
// documents' input point managers, which keep input context reactors, monitors and the filter.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StandInCad;

internal sealed unsafe partial class Cad
{
    /// <summary>
    /// What the listener register keeps: the object, the layer's reactor on it and its delete
    /// callback.
    /// </summary>
    public readonly List<(CadObject Object, nint Reactor, nint DeleteCallback)> Listeners = new();

    public readonly List<nint> IdleReactors = new();
    private readonly Dictionary<nint, nint> m_idleCallbacks = new();
    public readonly List<nint> DocManagerReactors = new();
    public readonly List<nint> EditorReactors = new();
    public readonly List<nint> QuitReactors = new();
    public readonly List<nint> ViewReactors = new();

    public Native.IDbObjectReactorListenerRegister* ListenerRegister { get; private set; }
    public Native.IOnIdleReactor* OnIdleReactor { get; private set; }
    public Native.IDocManagerReactor* DocManagerReactor { get; private set; }
    public Native.IEditorReactor* EditorReactor { get; private set; }
    public Native.IQuitReactor* QuitReactor { get; private set; }
    public Native.IViewReactorManager* ViewReactorManager { get; private set; }

    partial void CreateReactorHost()
    {
        ListenerRegister = Keep(HostObject.Create<Native.IDbObjectReactorListenerRegister, Native.IDbObjectReactorListenerRegister.Vtbl>(new() { AddReactor = &AddListener }, this));
        OnIdleReactor = Keep(HostObject.Create<Native.IOnIdleReactor, Native.IOnIdleReactor.Vtbl>(new() { AddReactor = &AddIdleReactor, RemoveReactor = &RemoveIdleReactor }, this));
        DocManagerReactor = NewReactorHost<Native.IDocManagerReactor>(DocManagerReactors);
        EditorReactor = NewReactorHost<Native.IEditorReactor>(EditorReactors);
        QuitReactor = NewReactorHost<Native.IQuitReactor>(QuitReactors);
        ViewReactorManager = NewReactorHost<Native.IViewReactorManager>(ViewReactors);
    }

    /// <summary>
    /// The user erases the object: the listeners on it are called with their reactor and dropped.
    /// </summary>
    public void Erase(CadObject cadObject)
    {
        cadObject.Erased = true;
        foreach (var listener in Listeners.Where(l => l.Object == cadObject).ToList())
        {
            Listeners.Remove(listener);
            ((delegate* unmanaged[Cdecl]<nint, void>)listener.DeleteCallback)(listener.Reactor);
        }
    }

    /// <summary>
    /// The host is idle: it calls each on-idle reactor it keeps.
    /// </summary>
    public void ReportIdle()
    {
        foreach (var reactor in IdleReactors.ToList())
            ((delegate* unmanaged[Cdecl]<nint, void>)m_idleCallbacks[reactor])(reactor);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddIdleReactor(Native.IOnIdleReactor* self, nint reactor, delegate* unmanaged[Cdecl]<nint, void> onIdle)
    {
        var cad = State<Cad>(self);
        cad.m_idleCallbacks[reactor] = (nint)onIdle;
        return Add(cad.IdleReactors, reactor);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveIdleReactor(Native.IOnIdleReactor* self, nint reactor) => Remove(State<Cad>(self).IdleReactors, reactor);

    /// <summary>
    /// What the document's input point manager keeps.
    /// </summary>
    public InputPoints InputPoints(Document document) => State<InputPoints>(document.InputPointManager);

    private Native.IInputPointManager* NewInputPointManager()
    {
        return Keep(HostObject.Create<Native.IInputPointManager, Native.IInputPointManager.Vtbl>(new()
        {
            AddInputContextReactor = &AddInputContextReactor,
            RemoveInputContextReactor = &RemoveInputContextReactor,
            AddInputPointMonitor = &AddInputPointMonitor,
            RemoveInputPointMonitor = &RemoveInputPointMonitor,
            SetInputPointFilter = &SetInputPointFilter,
            RemoveInputPointFilter = &RemoveInputPointFilter,
        }, new InputPoints()));
    }

    /// <summary>
    /// The application reactor hosts share one table: register, then release.
    /// </summary>
    private T* NewReactorHost<T>(List<nint> registered) where T : unmanaged
    {
        return Keep(HostObject.Create<T, ReactorHostVtbl>(new() { Add = &Register, Remove = &Release }, registered));
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddListener(Native.IDbObjectReactorListenerRegister* self, Native.ICadDbObject* @object, Galmeria.CadInterop.CLI.IDbObjectReactor* reactor, nint deleteCallback)
    {
        var cad = State<Cad>(self);
        var cadObject = cad.Objects.Values.FirstOrDefault(o => o.Native == @object);
        if (cadObject == null)
            return Native.ErrorStatus.eKeyNotFound;
        cad.Listeners.Add((cadObject, (nint)reactor, deleteCallback));
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus Register(void* self, nint reactor) => Add(State<List<nint>>(self), reactor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus Release(void* self, nint reactor) => Remove(State<List<nint>>(self), reactor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddInputContextReactor(Native.IInputPointManager* self, InputContextReactor* reactor) => Add(State<InputPoints>(self).ContextReactors, (nint)reactor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveInputContextReactor(Native.IInputPointManager* self, InputContextReactor* reactor) => Remove(State<InputPoints>(self).ContextReactors, (nint)reactor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddInputPointMonitor(Native.IInputPointManager* self, InputPointMonitor* monitor) => Add(State<InputPoints>(self).Monitors, (nint)monitor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveInputPointMonitor(Native.IInputPointManager* self, InputPointMonitor* monitor) => Remove(State<InputPoints>(self).Monitors, (nint)monitor);

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus SetInputPointFilter(Native.IInputPointManager* self, InputPointFilter* filter)
    {
        var inputPoints = State<InputPoints>(self);
        if (inputPoints.Filter != 0)
            return Native.ErrorStatus.eDuplicateKey;
        inputPoints.Filter = (nint)filter;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveInputPointFilter(Native.IInputPointManager* self, InputPointFilter* filter)
    {
        var inputPoints = State<InputPoints>(self);
        if (inputPoints.Filter != (nint)filter)
            return Native.ErrorStatus.eKeyNotFound;
        inputPoints.Filter = 0;
        return Native.ErrorStatus.eOk;
    }

    private static Native.ErrorStatus Add(List<nint> registered, nint reactor)
    {
        if (registered.Contains(reactor))
            return Native.ErrorStatus.eDuplicateKey;
        registered.Add(reactor);
        return Native.ErrorStatus.eOk;
    }

    private static Native.ErrorStatus Remove(List<nint> registered, nint reactor)
    {
        return registered.Remove(reactor) ? Native.ErrorStatus.eOk : Native.ErrorStatus.eKeyNotFound;
    }

    private struct ReactorHostVtbl
    {
        public delegate* unmanaged[Cdecl]<void*, nint, Native.ErrorStatus> Add;
        public delegate* unmanaged[Cdecl]<void*, nint, Native.ErrorStatus> Remove;
    }
}

internal sealed class InputPoints
{
    public readonly List<nint> ContextReactors = new();
    public readonly List<nint> Monitors = new();
    public nint Filter;
}
