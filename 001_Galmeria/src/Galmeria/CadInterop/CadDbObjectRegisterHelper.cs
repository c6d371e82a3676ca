using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    //  This class marshals a typed CadDbObject derived object to its native counterpart which is returned to native code.  
    //  This is a separate template class because of the constructor call in the last function which will use the constructor
    //  of the most-derived type by default.  This means if we had Foo constructed from Bar constructed from CadDbObjectBase, 
    //  the Foo constructor would get called and the chain would not continue up to Bar's constructor since our derived types 
    //  for each of those types behave the same, some of the code got consolidated here to avoid duplication, but this results 
    //  in a separate instance of this type for each type.
    internal sealed unsafe class CadDbObjectRegisterHelper<T> where T : CadDbObjectBase
    {
        Galmeria.CadInterop.Objects.Primitives.ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;

        public CadDbObjectRegisterHelper(Galmeria.CadInterop.Objects.Primitives.ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
        }

        /// <summary>
        /// Builds a fresh managed T through the factory and hands native code its native
        /// counterpart. One call makes one new object; nothing is cached.
        /// </summary>
        public Native.ICadDbObject* CreateCadDbObject()
        {
            return m_cadPrimitivesFactoryInternal.CreateObject<T>().ToCadDbObject();
        }
    }
}
