/*
 * Wraps a native document-manager reactor pointer in a disposable controller whose constructor
 * rejects a null pointer.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class DocManagerReactorController : Disposable, IDocManagerReactorControllerInternal
    {
        private Native.IDocManagerReactor* m_reactor;

        internal DocManagerReactorController(Native.IDocManagerReactor* reactor)
        {
            m_reactor = reactor;
            // If the null guard throws, the flag is still false, so the finally block disposes the
            // partly built controller before the exception propagates.
            bool constructorSucceeded = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(reactor, nameof(reactor));
                constructorSucceeded = true;
            }
            finally
            {
                if (constructorSucceeded == false)
                {
                    Dispose();
                }
            }
        }
    }
}
