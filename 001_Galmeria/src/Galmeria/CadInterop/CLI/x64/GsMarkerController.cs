/*
 * Holds a native sub-entity traits pointer as given, without a null check, behind the
 * marker-controller interface.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class GsMarkerController : Disposable, IGsMarkerController
    {
        private unsafe Native.IGiSubEntityTraits* m_giSubEntityTraits;

        internal unsafe GsMarkerController(Native.IGiSubEntityTraits* giSubEntityTraits)
        {
            m_giSubEntityTraits = giSubEntityTraits;
        }
    }
}
