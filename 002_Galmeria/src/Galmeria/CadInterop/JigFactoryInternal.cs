/*
 * Keeps the native jig factory pointer and the primitives factory together for building jigs. The
 * constructor checks only the primitives factory for null and stores the native pointer as passed.
 * If the check fails, the object disposes itself and rethrows.
 */
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{

    internal unsafe sealed class JigFactoryInternal : Disposable, IJigFactory
    {
        private Native.IJigFactory* m_jigFactory;
        private ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;


        internal JigFactoryInternal(Native.IJigFactory* jigFactory, ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            m_jigFactory = jigFactory;
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;

            try
            {
                Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
