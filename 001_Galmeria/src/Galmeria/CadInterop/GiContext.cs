/*
 * Disposable wrapper that keeps the native IGiContext pointer it is given, with no null check.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class GiContext : Disposable, IGiContext
    {
        private Native.IGiContext* m_giContext;

        internal GiContext(Native.IGiContext* giContext)
        {
            m_giContext = giContext;
        }
    }
}
