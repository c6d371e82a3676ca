using System.Runtime.CompilerServices;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Reactors.ObjectReactors;

/// <summary>
/// The layer's native reactor on one object: the host's view of it, then the handles of its
/// managed reactor, of the factory that made that one and of the object mapping.
/// </summary>
internal partial struct DbObjectReactor
{
    internal unsafe DbObjectReactor* Construct(ManagedDbObjectReactorFactory managedDbObjectReactorFactory, IObjectMapping objectMapping)
    {
        var managedReactor = managedDbObjectReactorFactory.Create();
        *Slot<long>(0) = 0;
        Module1.SetObjectReactor(Module1.AllocObjectReactorHandle(Slot<ObjectReactorHandle>(1)), managedReactor);
        Module1.AllocObjectReactorFactoryHandle(Slot<ObjectReactorFactoryHandle>(2), managedDbObjectReactorFactory);
        Module1.AllocObjectMappingHandle(Slot<ObjectMappingHandle>(3), objectMapping);
        return (DbObjectReactor*)Unsafe.AsPointer(ref this);
    }

    internal unsafe void AddManagedReactor(IDbObjectReactor reactor)
    {
        Module1.GetObjectReactor(Slot<ObjectReactorHandle>(1)).AddDbObjectReactor(reactor);
    }

    internal unsafe void RemoveManagedReactor(IDbObjectReactor reactor)
    {
        Module1.GetObjectReactor(Slot<ObjectReactorHandle>(1)).RemoveDbObjectReactor(reactor);
    }

    /// <summary>
    /// Hands the managed reactor back to its factory and frees the handles; the memory is the
    /// caller's.
    /// </summary>
    internal unsafe void Dispose()
    {
        Module1.GetObjectReactorFactory(Slot<ObjectReactorFactoryHandle>(2)).Delete(Module1.GetObjectReactor(Slot<ObjectReactorHandle>(1)));
        Module1.FreeObjectReactorHandle(Slot<ObjectReactorHandle>(1));
        Module1.FreeObjectReactorFactoryHandle(Slot<ObjectReactorFactoryHandle>(2));
        Module1.FreeObjectMappingHandle(Slot<ObjectMappingHandle>(3));
    }

    private unsafe T* Slot<T>(int index) where T : unmanaged
    {
        return (T*)((long*)Unsafe.AsPointer(ref this) + index);
    }
}
