/*
 * Builds an add-in's object with its parameterless constructor, then has the host's primitives
 * factory make the native counterpart from the descriptor kept for the object's runtime type, and
 * attaches that pointer to the object. The generic and type-based paths share this step.
 */
using Galmeria.CadInterop.Objects.CustomObjects;

namespace Galmeria.CadInterop.Objects.Primitives.Internal
{
    /// <summary>
    /// Makes an add-in's object and has the host make its counterpart, of the class registered for
    /// the object's type.
    /// </summary>
    internal sealed unsafe partial class CadPrimitivesFactoryInternal
    {
        public T CreateObject<T>() where T : CadDbObjectBase
        {
            ThrowIfDisposed();
            return CreateCounterpart((T)Activator.CreateInstance(typeof(T)));
        }

        private CadDbEntityBase CreateEntityInternal(Type type)
        {
            return CreateCounterpart((CadDbEntityBase)Activator.CreateInstance(type));
        }

        private T CreateCounterpart<T>(T managedObject) where T : CadDbObjectBase
        {
            Native.ICadDbObject* nativeObject = null;
            // Looks up by runtime type, not by T, so each subclass needs its own kept descriptor;
            // an unregistered type throws KeyNotFoundException.
            var descriptor = m_cadObjectDescriptorKeeper.Get(managedObject.GetType());
            Throw.IfFail(m_cadPrimitivesFactory->vtbl->Create(m_cadPrimitivesFactory, descriptor, &nativeObject));
            managedObject.SetCadDbObject(nativeObject);
            return managedObject;
        }
    }
}
