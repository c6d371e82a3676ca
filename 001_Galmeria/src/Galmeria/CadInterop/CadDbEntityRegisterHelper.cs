using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;


namespace Galmeria.CadInterop
{
    //  This class marshals a typed CadDbEntity derived object to its native counterpart which is returned to native code.  
    //  This is a separate template class because of the constructor call in the last function which will use the constructor
    //  of the most-derived type by default.  This means if we had Foo constructed from Bar constructed from CadDbEntityBase, 
    //  the Foo constructor would get called and the chain would not continue up to Bar's constructor since our derived types 
    //  for each of those types behave the same, some of the code got consolidated here to avoid duplication, but this results 
    //  in a separate instance of this type for each type.
    internal sealed class CadDbEntityRegisterHelper<T> where T : CadDbEntityBase
    {
        /// <summary>
        /// Factory used to build instances of T; every closed type
        /// CadDbEntityRegisterHelper&lt;T&gt; keeps its own reference.
        /// </summary>
        Galmeria.CadInterop.Objects.Primitives.ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;

        public CadDbEntityRegisterHelper(Galmeria.CadInterop.Objects.Primitives.ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
        }
    }
}
