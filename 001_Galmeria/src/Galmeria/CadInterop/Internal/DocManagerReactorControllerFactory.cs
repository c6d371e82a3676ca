/*
 * Creates document-manager reactor controllers that all share one native reactor pointer, which is
 * checked for null once in the constructor. Each Create call returns a new controller and throws
 * once this factory is disposed.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class DocManagerReactorControllerFactory : Scaffolding.Disposable,
                                                                      IDocManagerReactorControllerFactory
    {
        internal DocManagerReactorControllerFactory(Native.IDocManagerReactor* reactor)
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

        public IDocManagerReactorControllerInternal Create()
        {
            ThrowIfDisposed();

            // Controllers get the pointer itself, so every one of them drives the same native
            // reactor.
            return new DocManagerReactorController(this.m_reactor);
        }

        private Native.IDocManagerReactor* m_reactor;
    }
}
