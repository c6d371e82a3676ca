/*
 * Hands out controllers for document manager notifications, all bound to the one native reactor
 * pointer given at construction. The pointer must be non-null. Create refuses to run after
 * disposal and returns a new controller on every call.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Фабрика для создания экземпляров класса <see cref="DocManagerReactorController"/>
    /// </summary>
    internal sealed unsafe class DocManagerReactorControllerFactory : Disposable, IDocManagerReactorControllerFactory
    {
        private Native.IDocManagerReactor* m_reactor;


        internal DocManagerReactorControllerFactory(Native.IDocManagerReactor* reactor)
        {
            m_reactor = reactor;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(reactor, nameof(reactor));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <see cref="IDocManagerReactorControllerFactory.Create()"/>
        public IDocManagerReactorControllerInternal Create()
        {
            ThrowIfDisposed();

            // Every controller shares the same native reactor, and this factory keeps no record of
            // the ones it creates.
            return new DocManagerReactorController(m_reactor);
        }
    }
}
