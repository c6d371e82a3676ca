/*
 * Produces controllers for quit notifications, each built around the single native quit reactor
 * pointer passed at construction. A null pointer is rejected up front. Create checks for disposal
 * and returns a new controller every time, keeping no list of them.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Фабрика для создания экземпляров класса <see cref="QuitReactorController"/>
    /// </summary>
    internal sealed unsafe class QuitReactorControllerFactory : Disposable, IQuitReactorControllerFactory
    {
        private Native.IQuitReactor* m_reactor;


        internal QuitReactorControllerFactory(Native.IQuitReactor* reactor)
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


        /// <see cref="IQuitReactorControllerFactory.Create()"/>
        public IQuitReactorControllerInternal Create()
        {
            ThrowIfDisposed();

            return new QuitReactorController(m_reactor);
        }
    }
}
