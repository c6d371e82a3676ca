/*
 * Disposable wrapper holding the native IGiSubEntityTraits pointer passed to the constructor. The
 * pointer is stored as given, with no null check.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class GiSubEntityTraitsInternal : Disposable, IGiSubEntityTraitsInternal
    {
        private Native.IGiSubEntityTraits* m_giSubEntityTraits;

        internal GiSubEntityTraitsInternal(Native.IGiSubEntityTraits* giSubEntityTraits)
        {
            m_giSubEntityTraits = giSubEntityTraits;
        }
    }
}
