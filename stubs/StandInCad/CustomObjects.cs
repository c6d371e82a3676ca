// Stand-in for the native CAD host: its register of the add-ins' own classes, its primitives
// factory that makes their counterparts, its MText cookie factory, and its 3D parts manipulator
// and flatten service, which the layer does not call through.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StandInCad;

internal sealed unsafe partial class Cad
{
    /// <summary>
    /// The registered class names, in order; a class's descriptor is its place here, from 1.
    /// </summary>
    public readonly List<string> RegisteredClasses = new();

    /// <summary>
    /// The callback that makes an object of each registered class.
    /// </summary>
    public readonly Dictionary<string, nint> CreateCallbacks = new();

    public Native.ICadDbObjectInheritorRegister* InheritorRegister { get; private set; }
    public Native.ICadPrimitivesFactory* PrimitivesFactory { get; private set; }
    public Native.IDbMTextCookieFactory* MTextCookieFactory { get; private set; }
    public Native.IMc3DPartsManipulator* PartsManipulator { get; private set; }
    public Native.IMcFlattenService* FlattenService { get; private set; }

    private void CreateCustomObjectHost()
    {
        InheritorRegister = Keep(HostObject.Create<Native.ICadDbObjectInheritorRegister, Native.ICadDbObjectInheritorRegister.Vtbl>(new() { Register = &Register }, this));
        PrimitivesFactory = Keep(HostObject.Create<Native.ICadPrimitivesFactory, Native.ICadPrimitivesFactory.Vtbl>(new() { Create = &CreateCounterpart }, this));
        MTextCookieFactory = Keep(HostObject.Create<Native.IDbMTextCookieFactory>(this));
        PartsManipulator = Keep(HostObject.Create<Native.IMc3DPartsManipulator>(this));
        FlattenService = Keep(HostObject.Create<Native.IMcFlattenService>(this));
    }

    /// <summary>
    /// The host makes an object of a registered class through the class's callback, as when it
    /// reads one from a drawing.
    /// </summary>
    public CadObject CreateInstance(string className)
    {
        var create = (delegate* unmanaged[Cdecl]<Native.ICadDbObject*>)CreateCallbacks[className];
        var created = create();
        return Objects.Values.Single(o => o.Native == created);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus Register(Native.ICadDbObjectInheritorRegister* self, char* className, nint createCallback, Native.CadObjectDescriptor* descriptor)
    {
        var cad = State<Cad>(self);
        var name = new string(className);
        if (cad.CreateCallbacks.ContainsKey(name))
            return Native.ErrorStatus.eDuplicateKey;
        cad.RegisteredClasses.Add(name);
        cad.CreateCallbacks.Add(name, createCallback);
        descriptor->Handle = (void*)cad.RegisteredClasses.Count;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreateCounterpart(Native.ICadPrimitivesFactory* self, Native.CadObjectDescriptor descriptor, Native.ICadDbObject** created)
    {
        var cad = State<Cad>(self);
        var index = (int)descriptor.Handle - 1;
        if (index < 0 || index >= cad.RegisteredClasses.Count)
        {
            *created = null;
            return Native.ErrorStatus.eInvalidInput;
        }
        *created = cad.AddObject(null, cad.RegisteredClasses[index]).Native;
        return Native.ErrorStatus.eOk;
    }
}
