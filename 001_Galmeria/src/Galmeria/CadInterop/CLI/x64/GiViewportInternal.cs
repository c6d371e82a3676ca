/*
 * Holds a native viewport pointer as given, with no null check, behind the disposal-tracked
 * IGiViewport interface.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class GiViewportInternal : Disposable, IGiViewport
    {
        private unsafe Native.IGiViewport* m_viewport;

        internal unsafe GiViewportInternal(Native.IGiViewport* viewport)
        {
            m_viewport = viewport;
        }
    }
}
