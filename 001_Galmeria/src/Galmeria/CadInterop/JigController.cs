/*
 * Holds a native IJig pointer and rejects a null one before storing it. Unlike its neighbours, it
 * does not derive from Disposable.
 */
using Galmeria.CadInterop.Jiging;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class JigController : IJigController
    {
        private Native.IJig* m_jig;

        internal JigController(Native.IJig* jig)
        {
            Guard.ThrowIf.Argument.IsNullPointer(jig, nameof(jig));
            m_jig = jig;
        }
    }
}
