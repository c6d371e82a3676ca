/*
 * Creates quit reactor controllers that share one native quit reactor pointer, which is checked
 * for null at construction. Every Create call builds a new controller around that same pointer and
 * throws once the factory has been disposed.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class QuitReactorControllerFactory : Scaffolding.Disposable,
                                                                IQuitReactorControllerFactory
    {
        internal QuitReactorControllerFactory(Native.IQuitReactor* reactor)
        {
            this.m_reactor = reactor;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(reactor, nameof(reactor));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public IQuitReactorControllerInternal Create()
        {
            ThrowIfDisposed();

            return new QuitReactorController(this.m_reactor);
        }

        private Native.IQuitReactor* m_reactor;
    }
}
