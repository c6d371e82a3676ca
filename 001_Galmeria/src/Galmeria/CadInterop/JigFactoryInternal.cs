/*
 * Holds a native jig-factory pointer alongside the primitives factory, exposed as a disposable
 * IJigFactory. A null primitives factory makes the constructor dispose the instance and throw.
 */
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class JigFactoryInternal :
        Disposable,
        IJigFactory
    {
        /// <summary>
        /// Only cadPrimitivesFactoryInternal is checked. The jigFactory pointer is stored as given,
        /// including when it is null.
        /// </summary>
        internal unsafe JigFactoryInternal(Native.IJigFactory* jigFactory, ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            m_jigFactory = jigFactory;
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    Dispose();
                }
            }
        }

        private unsafe Native.IJigFactory* m_jigFactory;
        private ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
    }
}
